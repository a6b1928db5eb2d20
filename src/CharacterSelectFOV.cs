/*
 * Each frame, sets the attached camera's field of view to one of two configured values, picking by
 * whether the screen height is exactly 1136 pixels.
 */
using UnityEngine;

public class CharacterSelectFOV : MonoBehaviour {
    private Camera thisCam;
    public float defaultFOV = 75f;
    public float FOVForHeight1136 = 86f;
    public bool OverrideFOV = true;
    // Use this for initialization
    void Start () {
        thisCam = GetComponent<Camera>();
    }
    
    // Update is called once per frame
    void Update () {
        // Without a Camera on this object there is nothing to change, so the frame is skipped.
        if (OverrideFOV && thisCam != null) {
            if (Screen.height == 1136) {
                thisCam.fieldOfView = FOVForHeight1136;
            } else {
                thisCam.fieldOfView = defaultFOV;
            }
        }
    }
}
