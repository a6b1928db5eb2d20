using System.Collections.Generic;
using System.IO;
using UnityEngine;
using MiniJSON;

public class PlayerStats {
  public int coinCount;
  public int specialCurrencyCount;
  // A new player starts in the first world set.
  public int savedEnvSet = 1;
  // Held count of each consumable, by id.
  public Dictionary<int, int> consumables = new Dictionary<int, int>();

  public void EarnConsumable(int id, int count) {
    consumables.TryGetValue(id, out int held);
    consumables[id] = held + count;
  }
}

public class GameProfile : MonoBehaviour {
  public static GameProfile SharedInstance;
  public PlayerStats Player = new PlayerStats();

  void Awake() {
    SharedInstance = this;
  }

  // Saves the player's counts to the profile file.
  public void Serialize() {
    Dictionary<string, object> dict = new Dictionary<string, object>();
    dict.Add("coinCount", Player.coinCount);
    dict.Add("specialCurrencyCount", Player.specialCurrencyCount);
    dict.Add("savedEnvSet", Player.savedEnvSet);
    dict.Add("consumables", Player.consumables);
    File.WriteAllText(Application.persistentDataPath + "/profile.txt", Json.Serialize(dict));
  }
}
