using System;
using System.Collections.Generic;
using UnityEngine;
using MiniJSON;

public static class Settings
{
  // Read on every call, so a change of the file is seen at once; an absent key gives null.
  static object Get(string key) {
    TextAsset dataText = Resources.Load("OZGameData/settings") as TextAsset;
    var dict = dataText == null ? null : Json.Deserialize(dataText.text) as Dictionary<string, object>;
    return dict != null && dict.TryGetValue(key, out object value) ? value : null;
  }

  public static int GetInt(string key, int defaultValue) {
    object value = Get(key);
    return value == null ? defaultValue : Convert.ToInt32(value);
  }

  public static bool GetBool(string key, bool defaultValue) {
    object value = Get(key);
    return value == null ? defaultValue : Convert.ToBoolean(value);
  }
}
