using UnityEngine;

public class ForceToBack : MonoBehaviour {
	private bool firstUpdate = true;
	// Use this for initialization
	void Start () {
	
	}
	
	// Update is called once per frame
	void Update () {

	if (firstUpdate) {
			// Retries each frame until a UIRoot exists, then places itself once.
			if ( UIRoot.list == null || UIRoot.list.Count == 0) return;
			
			transform.localPosition = new Vector3(0,0,UIRoot.list[0].manualHeight - 1);
			firstUpdate = false;
			
			}
	}
}
