/*
 * Component holding a string, an int that starts at -1, and a Transform.
 */
using UnityEngine;

public class CellData : MonoBehaviour {

    public string DataString;
    public int Data = -1;
    public Transform cellParent;
}
