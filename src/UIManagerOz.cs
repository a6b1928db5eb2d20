using UnityEngine;

public class UIManagerOz : MonoBehaviour {
  public static UIManagerOz SharedInstance;
  public UIPaperViewControllerOz PaperVC;
  // A screen shows while its GameObject is active.
  public UIViewControllerOz inGameVC;
  public UIViewControllerOz idolMenuVC;

  void Awake() {
    SharedInstance = this;
  }
}
