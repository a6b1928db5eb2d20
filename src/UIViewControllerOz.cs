/*
 * Base class of the game's screens, adding nothing to MonoBehaviour.
 */
using UnityEngine;

public class UIViewControllerOz : MonoBehaviour {
}
