/*
 * Passes trigger entries on this collider to a target object, which defaults to the parent when
 * none is set.
 */
using UnityEngine;

public class TriggerForward : MonoBehaviour {
    public GameObject target;

    void Awake () {
        if (target == null) {
            target = this.transform.parent.gameObject;
        }
    }

    void OnTriggerEnter(Collider other) {
        this.target.SendMessage("OnTriggerEnter", other, SendMessageOptions.DontRequireReceiver);
    }
}
