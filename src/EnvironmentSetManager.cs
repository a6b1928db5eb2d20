/*
 * Publishes the current environment set through a static instance set in Awake; tests show
 * TrackBuilder prefers its id.
 */
using UnityEngine;

public class EnvironmentSet {
  public int SetId;
}

public class EnvironmentSetManager : MonoBehaviour {
  public static EnvironmentSetManager SharedInstance;
  public EnvironmentSet CurrentEnvironmentSet = new EnvironmentSet();

  void Awake() {
    SharedInstance = this;
  }
}
