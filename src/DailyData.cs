/*
 * Shows one week reward: SetData stores it, and Refresh writes its value as "x" plus the amount,
 * its icon name, and shows the mark while unlock is false.
 */
using UnityEngine;

public class DailyData : MonoBehaviour {
    public WeekRewardData data;
	public UILabel valueLbl; 
	public UISprite markSprite;  
	public UISprite iconSprite;  

	public void SetData(WeekRewardData _data) {
        data = _data; 
		Refresh(); 
    }
	public void Refresh() {
		valueLbl.text = "x"+data.rewardValue;
        iconSprite.spriteName = data.iconName;
        markSprite.enabled = !data.unlock;
	}
	
}
