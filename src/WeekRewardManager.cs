/*
 * Awake reads the weekreward data file into a static list, replacing any earlier list, so all
 * readers share what the last manager to wake loaded. The file holds a JSON array of objects, each
 * with id, rewardType, rewardValue, iconName and unlock.
 */
using System;
using System.Collections.Generic;
using UnityEngine;
using MiniJSON;

public enum WeekRewardType {
  Coin,
  Gem,
  ExtraMultiplierConsumable,
  HeadStartConsumable,
}

public class WeekRewardData {
  public int id;
  public WeekRewardType rewardType;
  public int rewardValue;
  public string iconName;
  // True until the reward is collected.
  public bool unlock;
}

public class WeekRewardManager : MonoBehaviour {
  public static List<WeekRewardData> weekRewardDatas = new List<WeekRewardData>();

  void Awake() {
    TextAsset dataText = Resources.Load("OZGameData/weekreward") as TextAsset;
    weekRewardDatas = new List<WeekRewardData>();
    foreach(Dictionary<string, object> day in (List<object>)Json.Deserialize(dataText.text)) {
      WeekRewardData data = new WeekRewardData();
      // JSON numbers come back as long, so they are converted, not cast.
      data.id = Convert.ToInt32(day["id"]);
      data.rewardType = Enum.Parse<WeekRewardType>((string)day["rewardType"]);
      data.rewardValue = Convert.ToInt32(day["rewardValue"]);
      data.iconName = (string)day["iconName"];
      // A direct cast, so unlock must be JSON true or false, not a number.
      data.unlock = (bool)day["unlock"];
      weekRewardDatas.Add(data);
    }
  }
}
