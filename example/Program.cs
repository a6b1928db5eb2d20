// The start: it plays the engine's part and no more. It builds one scene from the project's
// classes, wires their fields as the inspector would, runs a frame through SendMessage and prints
// what the scripts did.
using System;
using System.IO;
using UnityEngine;

// Resources.Load reads <dataPath>/Resources/<path>.txt, so this folder must hold the shipped data;
// profile.txt is written here too.
Application.dataPath = Path.GetFullPath(args.Length > 0 ? args[0] : "src");
Application.persistentDataPath = Application.dataPath;
// The camera test expects a field of view of 86 at this height.
Screen.height = 1136;

// AddComponent runs Awake at once, so each SharedInstance is set as it is added; WeekRewardManager
// needs its data file here.
var managers = new GameObject("Managers");
managers.AddComponent<GameProfile>();
managers.AddComponent<WeekRewardManager>();
managers.AddComponent<AudioManager>().SoundVolume = 0.5f;
var ui = managers.AddComponent<UIManagerOz>();
ui.inGameVC = Add<UIViewControllerOz>("InGame");
ui.idolMenuVC = Add<UIViewControllerOz>("IdolMenu");
ui.idolMenuVC.gameObject.active = false;
ui.PaperVC = Add<UIPaperViewControllerOz>("Paper");
ui.PaperVC.coinLabel = Add<UILabel>("Coins", ui.PaperVC.transform);
ui.PaperVC.gemLabel = Add<UILabel>("Gems", ui.PaperVC.transform);

// Added after the managers, so its Awake finds GameProfile.SharedInstance when it builds the
// catalogue.
var builder = Add<TrackBuilder>("TrackBuilder");

var list = Add<DialyRewardList>("DailyRewardList");
var grid = new GameObject("Grid").transform;
grid.parent = list.transform;
// Each reward cell needs its three widgets wired before SetAllDailyData fills them.
for (int day = 1; day <= 7; day++) {
    var cell = Add<DailyData>("Day" + day, grid);
    cell.valueLbl = Add<UILabel>("Value", cell.transform);
    cell.iconSprite = Add<UISprite>("Icon", cell.transform);
    cell.markSprite = Add<UISprite>("Mark", cell.transform);
}

var camera = Add<Camera>("Camera");
camera.gameObject.AddComponent<CharacterSelectFOV>();
var root = Add<UIRoot>("UIRoot");
root.manualHeight = 640;
var backdrop = Add<ForceToBack>("Backdrop", root.transform);
var music = Add<AudioSource>("Music");
// Set before UpdateVolume is added, since adding it runs Awake, which scales it at once: 0.8 times
// 0.5 gives 0.4.
music.volume = 0.8f;
music.gameObject.AddComponent<UpdateVolume>();
var door = Add<TriggerLog>("Door");
var trigger = Add<TriggerForward>("DoorTrigger", door.transform);
var cellData = Add<CellData>("CellData");

// Only these objects get the frame's messages, and every one gets Start before any gets Update.
GameObject[] scene = { managers, builder.gameObject, list.gameObject, camera.gameObject, backdrop.gameObject, music.gameObject };
foreach (string message in new[] { "Start", "Update" }) {
    foreach (GameObject go in scene) go.SendMessage(message, null, SendMessageOptions.DontRequireReceiver);
}
list.SetAllDailyData();
list.OnCollecDailyData(1);
// Sent with the default RequireReceiver; TriggerForward passes the collider on to the parent door.
trigger.gameObject.SendMessage("OnTriggerEnter", Add<Collider>("Player"));

Console.WriteLine("Environment set: " + builder.CurrentEnvironmentSetId);
foreach (var piece in TrackBuilder.PieceTypes.Values) {
    Console.WriteLine($"  {piece.TrackType} (set {piece.EnvironmentSet}): {string.Join(", ", TrackSegment.Segments[piece.TrackType])}");
}
foreach (DailyData cell in list.datas) {
    Console.WriteLine($"Day {cell.data.id}: {cell.valueLbl.text} {cell.iconSprite.spriteName}{(cell.markSprite.enabled ? " collected" : "")}");
}
Console.WriteLine($"Coins: {ui.PaperVC.coinLabel.text}, gems: {ui.PaperVC.gemLabel.text}");
Console.WriteLine("Field of view: " + camera.fieldOfView);
Console.WriteLine("Backdrop z: " + backdrop.transform.localPosition.z);
Console.WriteLine("Volume: " + music.volume);
Console.WriteLine("CellData: " + cellData.Data);

static T Add<T>(string name, Transform parent = null) where T : Component, new() {
    var go = new GameObject(name);
    go.transform.parent = parent;
    return go.AddComponent<T>();
}

// The door in the scene: it shows what the trigger passed on to it.
class TriggerLog : MonoBehaviour {
    void OnTriggerEnter(Collider other) { Console.WriteLine("Door triggered by " + other.gameObject.name); }
}
