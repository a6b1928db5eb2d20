/*
 * Binds DailyData views to week rewards by id and grants a reward when it is collected.
 * SetAllDailyData gathers the views under the first child when none are assigned, then gives each
 * one its reward. OnCollecDailyData adds that reward to the player profile, clears its unlock flag
 * and redraws every view.
 */
using UnityEngine;

public class DialyRewardList : MonoBehaviour {
	public DailyData[] datas;

    public void RefreshAllDialyData() {
        if (datas == null || datas.Length <= 0) { return; }
        for (int i = 0; i < datas.Length; i++) {
            datas[i].Refresh(); 
        }
    }

    public void SetAllDailyData() {
        if (datas == null || datas.Length <= 0) {
            datas = transform.GetChild(0).GetComponentsInChildren<DailyData>();
        }

        for (int i = 0; i < datas.Length; i++) {
            // Ids are 1-based, so view 0 gets reward 1 and view 2 gets reward 3.
            datas[i].SetData(GetDailyDataFromId(i+1)); 
        }
    }

    public void OnCollecDailyData(int id) {
        WeekRewardData data = GetDailyDataFromId(id);
        if (data == null) { return; }
        switch (data.rewardType) {
            case WeekRewardType.Coin:

                GameProfile.SharedInstance.Player.coinCount += data.rewardValue;
                UIManagerOz.SharedInstance.PaperVC.UpdateCurrency();
                // Only the coin and gem cases save the profile here; the consumable cases only
                // call EarnConsumable.
                GameProfile.SharedInstance.Serialize();
                break;
            case WeekRewardType.Gem:

                GameProfile.SharedInstance.Player.specialCurrencyCount += data.rewardValue;
                UIManagerOz.SharedInstance.PaperVC.UpdateCurrency();
                GameProfile.SharedInstance.Serialize();
                break;
            case WeekRewardType.ExtraMultiplierConsumable:
                GameProfile.SharedInstance.Player.EarnConsumable(6, 1);
                break;
            case WeekRewardType.HeadStartConsumable:
                GameProfile.SharedInstance.Player.EarnConsumable(2, 1);
                break;
            default: break; 
        }
        // Clearing unlock makes that view's Refresh turn its mark sprite on.
        data.unlock = false;
        RefreshAllDialyData();
    }

    

    /// <summary>
    /// Searches the shared list in order and returns the first matching reward, or null when no id
    /// matches.
    /// </summary>
    private WeekRewardData GetDailyDataFromId(int id) {
        for (int i = 0; i < WeekRewardManager.weekRewardDatas.Count; i++) {
            if (WeekRewardManager.weekRewardDatas[i].id == id) {
                return  WeekRewardManager.weekRewardDatas[i];  
            }
        }

        return null;  
    }
}
