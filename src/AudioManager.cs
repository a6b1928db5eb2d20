/*
 * Publishes the sound volume through a static instance that Awake sets.
 */
using UnityEngine;

public class AudioManager : MonoBehaviour {
  public static AudioManager SharedInstance;
  public float SoundVolume = 1f;

  void Awake() {
    SharedInstance = this;
  }
}
