/*
 * Shows the profile's coin and gem counts; UpdateCurrency needs GameProfile.SharedInstance and
 * both labels set.
 */
using UnityEngine;

public class UIPaperViewControllerOz : UIViewControllerOz {
  public UILabel coinLabel;
  public UILabel gemLabel;

  public void UpdateCurrency() {
    coinLabel.text = GameProfile.SharedInstance.Player.coinCount.ToString();
    gemLabel.text = GameProfile.SharedInstance.Player.specialCurrencyCount.ToString();
  }
}
