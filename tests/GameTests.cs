/*
 * Runs the scripts against the stub engine under xUnit. Each test gets a temporary data folder,
 * and statics that no Awake replaces are cleared first. In these scenes Awake runs inside
 * AddComponent, so the order of adding is the order of waking: GameProfile must come before
 * TrackBuilder and the managers. The tests cover the piece catalogue, settings, save and load,
 * daily rewards, the camera, the backdrop, triggers and volume.
 */
using System;
using System.IO;
using System.Linq;
using System.Reflection;
using UnityEngine;
using Xunit;
using static TrackPiece.PieceType;

// One class, so that the tests, which share the scripts' static state, run one at a time. Each
// gets a data folder of its own holding the data files that ship in src/Resources.
public class GameTests : IDisposable
{
    readonly string sets;

    public GameTests()
    {
        // Climbs from the test build folder to the folder holding src, where the shipped data
        // lives.
        string shipped = Path.Combine(AppContext.BaseDirectory, "../../../../src/Resources/OZGameData/");
        // Both paths point at one folder, so profile.txt lands there too and Dispose removes it.
        Application.dataPath = Application.persistentDataPath = Directory.CreateTempSubdirectory().FullName;
        // Only ybr.txt is copied into this folder, so any other set file found later was written
        // by TrackBuilder.
        sets = Directory.CreateDirectory(Application.dataPath + "/Resources/OZGameData/EnvironmentTrackPieceSet").FullName;
        foreach (string file in new[] { "settings.txt", "weekreward.txt", "EnvironmentTrackPieceSet/ybr.txt" })
            File.Copy(shipped + file, Application.dataPath + "/Resources/OZGameData/" + file);
        // A manager left over from an earlier test would override the set id in every later test;
        // UIRoot.list would likewise hand ForceToBack a stale root.
        EnvironmentSetManager.SharedInstance = null;
        UIRoot.list.Clear();
    }

    public void Dispose() { Directory.Delete(Application.dataPath, true); }

    static T Add<T>(Transform parent = null) where T : Component, new()
    {
        var go = new GameObject();
        go.transform.parent = parent;
        return go.AddComponent<T>();
    }

    static TrackBuilder Wake(int savedEnvSet = 1)
    {
        // The profile wakes first, so TrackBuilder's Awake already sees the saved set.
        Add<GameProfile>().Player.savedEnvSet = savedEnvSet;
        return Add<TrackBuilder>();
    }

    /// <summary>
    /// Settings reads the file on every call, so a write takes effect at once, even after the
    /// builder has woken.
    /// </summary>
    static void WriteSettings(string json) { File.WriteAllText(Application.dataPath + "/Resources/OZGameData/settings.txt", json); }

    [Fact]
    public void CatalogueIsBuiltWhenTrackBuilderWakes()
    {
        Wake();
        Assert.Equal(9, TrackBuilder.PieceTypes.Count);
        Assert.Equal(1, TrackBuilder.PieceTypes[kTPStraightFlat].EnvironmentSet);
        // The tunnel entrance's segment is one pre piece, the piece itself, then three middle
        // pieces as post pieces.
        Assert.Equal(new[] { kTPBeforeTunnelTransitionEntrance, kTPTransitionTunnelEntrance, kTPTransitionTunnelMiddle, kTPTransitionTunnelMiddle, kTPTransitionTunnelMiddle },
            TrackSegment.Segments[kTPTransitionTunnelEntrance]);
        // The file exists because the catalogue was written out while it was built.
        Assert.True(File.Exists(sets + "/ww.txt"));
    }

    [Fact]
    public void SettingsLeaveTunnelAndBalloonPiecesOut()
    {
        WriteSettings("{\"allow-environment-set-transition\": false, \"balloon-enabled\": false}");
        Wake();
        // With both settings off, only the plain straight piece remains of the nine.
        Assert.Equal(new[] { kTPStraightFlat }, TrackBuilder.PieceTypes.Keys);
    }

    [Fact]
    public void CurrentSetIsTheManagersThenTheSettingThenTheSavedSet()
    {
        // Precedence is checked in rising order: saved set 2 first, then the setting 4 wins over
        // it, then the manager's 3 wins over both.
        TrackBuilder builder = Wake(2);
        Assert.Equal(2, builder.CurrentEnvironmentSetId);
        WriteSettings("{\"starting-envset\": 4}");
        Assert.Equal(4, builder.CurrentEnvironmentSetId);
        Add<EnvironmentSetManager>().CurrentEnvironmentSet.SetId = 3;
        Assert.Equal(3, builder.CurrentEnvironmentSetId);
    }

    [Fact]
    public void EachSetAddsItsPieces()
    {
        // With saved set 0, eight types are present before any set is added.
        TrackBuilder builder = Wake(0);
        Assert.Equal(8, TrackBuilder.PieceTypes.Count);
        builder.PopulateEnvironmentSetPieces(2);
        builder.PopulateEnvironmentSetPieces(4);
        Assert.Equal(2, TrackBuilder.PieceTypes[kTPDFStraightFlat].EnvironmentSet);
        Assert.Equal(4, TrackBuilder.PieceTypes[kTPECStraightFlat].EnvironmentSet);
        // Adding a set also writes its file.
        Assert.True(File.Exists(sets + "/df.txt") && File.Exists(sets + "/ec.txt"));
        builder.PopulateEnvironmentSetPieces(3);
        Assert.Equal(9, TrackBuilder.PieceTypes.Count);
        Assert.Equal(3, TrackBuilder.PieceTypes[kTPYBRStraightFlat].EnvironmentSet);
    }

    [Fact]
    public void SaveFileThenLoadFileGivesEveryFieldBack()
    {
        Wake();
        // ToJson covers every public field, so comparing it before and after checks the whole
        // round trip.
        var saved = TrackBuilder.PieceTypes.Values.ToDictionary(p => p.TrackType, p => p.ToJson());
        Assert.True(TrackBuilder.SaveFile("test"));
        Assert.True(TrackBuilder.LoadFile("test"));
        Assert.Equal(saved, TrackBuilder.PieceTypes.Values.ToDictionary(p => p.TrackType, p => p.ToJson()));
        TrackPieceTypeDefinition exit = TrackBuilder.PieceTypes[kTPBalloonExit];
        Assert.Equal(new[] { kTPBalloonStraightShort, kTPBalloonStraightShort }, exit.PrePieces);
        Assert.Equal(0, exit.Variations["oz_bc_exit_a"]);
    }

    [Fact]
    public void LoadFileAndSaveFileGiveFalseOnBadFiles()
    {
        Wake();
        // A missing file, text that is not JSON and JSON of the wrong shape all give false instead
        // of throwing.
        Assert.False(TrackBuilder.LoadFile("missing"));
        File.WriteAllText(sets + "/text.txt", "not json");
        Assert.False(TrackBuilder.LoadFile("text"));
        File.WriteAllText(sets + "/list.txt", "[1]");
        Assert.False(TrackBuilder.LoadFile("list"));
        Directory.Delete(sets, true);
        // Saving into a deleted folder gives false too.
        Assert.False(TrackBuilder.SaveFile("ww"));
    }

    [Fact]
    public void FixupForTransitionExitSizesAvailablePiecesToTheCatalogue()
    {
        TrackBuilder builder = Wake();
        TrackBuilder.PieceTypes.Remove(kTPStraightFlat);
        builder.FixupForTransitionExit();
        // AvailablePieceTypes is private, so it is read by reflection; with one piece removed it
        // must hold eight.
        var available = typeof(TrackBuilder).GetField("AvailablePieceTypes", BindingFlags.NonPublic | BindingFlags.Instance).GetValue(builder);
        Assert.Equal(8, ((TrackPieceTypeDefinition[])available).Length);
    }

    /// <summary>
    /// The managers must be in place before SetAllDailyData, and PaperVC's labels must be set
    /// before any collect.
    /// </summary>
    static DialyRewardList RewardScene()
    {
        var managers = new GameObject();
        managers.AddComponent<GameProfile>();
        managers.AddComponent<WeekRewardManager>();
        var ui = managers.AddComponent<UIManagerOz>();
        ui.PaperVC = Add<UIPaperViewControllerOz>();
        ui.PaperVC.coinLabel = Add<UILabel>();
        ui.PaperVC.gemLabel = Add<UILabel>();
        var list = Add<DialyRewardList>();
        Transform grid = new GameObject().transform;
        grid.parent = list.transform;
        for (int i = 0; i < 7; i++)
        {
            var cell = Add<DailyData>(grid);
            cell.valueLbl = Add<UILabel>(cell.transform);
            cell.iconSprite = Add<UISprite>(cell.transform);
            cell.markSprite = Add<UISprite>(cell.transform);
        }
        list.SetAllDailyData();
        return list;
    }

    [Fact]
    public void DailyListShowsEachDay()
    {
        DailyData day4 = RewardScene().datas[3];
        // Day 4 is the fourth cell and shows a gem reward of five; its mark stays hidden until the
        // day is collected.
        Assert.Equal((4, "x5", "icon_gem", false), (day4.data.id, day4.valueLbl.text, day4.iconSprite.spriteName, day4.markSprite.enabled));
    }

    [Fact]
    public void CollectingARewardPaysItOut()
    {
        DialyRewardList list = RewardScene();
        PlayerStats player = GameProfile.SharedInstance.Player;
        UIPaperViewControllerOz paper = UIManagerOz.SharedInstance.PaperVC;
        list.OnCollecDailyData(1);
        Assert.Equal((500, "500"), (player.coinCount, paper.coinLabel.text));
        // Collecting also saves the profile, so the count appears in profile.txt.
        Assert.Contains("\"coinCount\":500", File.ReadAllText(Application.persistentDataPath + "/profile.txt"));
        Assert.True(list.datas[0].markSprite.enabled);
        list.OnCollecDailyData(4);
        Assert.Equal((5, "5"), (player.specialCurrencyCount, paper.gemLabel.text));
        list.OnCollecDailyData(2);
        list.OnCollecDailyData(5);
        // Days 2 and 5 each give one consumable, of ids 6 and 2.
        Assert.Equal((1, 1), (player.consumables[6], player.consumables[2]));
        // Day 9 has no entry, so collecting it changes no count.
        list.OnCollecDailyData(9);
        Assert.Equal((500, 5, 2), (player.coinCount, player.specialCurrencyCount, player.consumables.Count));
    }

    [Fact]
    public void CameraFieldOfViewFollowsTheScreenHeight()
    {
        var camera = Add<Camera>();
        var fov = camera.gameObject.AddComponent<CharacterSelectFOV>();
        camera.gameObject.SendMessage("Start");
        Screen.height = 1136;
        camera.gameObject.SendMessage("Update");
        // A height of 1136 gives a field of view of 86, and 768 gives 75.
        Assert.Equal(86, camera.fieldOfView);
        Screen.height = 768;
        camera.gameObject.SendMessage("Update");
        Assert.Equal(75, camera.fieldOfView);
        fov.OverrideFOV = false;
        Screen.height = 1136;
        camera.gameObject.SendMessage("Update");
        // With OverrideFOV off, Update leaves the field of view as it was.
        Assert.Equal(75, camera.fieldOfView);
    }

    [Fact]
    public void BackdropWaitsForAUIRootThenMovesBackOnce()
    {
        var backdrop = Add<ForceToBack>();
        backdrop.gameObject.SendMessage("Update");
        // With no UIRoot yet, Update leaves the backdrop where it was.
        Assert.Equal(0, backdrop.transform.localPosition.z);
        var root = Add<UIRoot>();
        root.manualHeight = 640;
        backdrop.gameObject.SendMessage("Update");
        root.manualHeight = 100;
        backdrop.gameObject.SendMessage("Update");
        // A manualHeight of 640 gave 639; the later change to 100 has no effect, so the move
        // happens only once.
        Assert.Equal(639, backdrop.transform.localPosition.z);
    }

    class Receiver : MonoBehaviour
    {
        public Collider other;
        /// <summary>
        /// Records the collider it was handed, for the test to compare.
        /// </summary>
        void OnTriggerEnter(Collider other) { this.other = other; }
    }

    [Fact]
    public void TriggerIsPassedOnToTheParent()
    {
        var parent = Add<Receiver>();
        var trigger = Add<TriggerForward>(parent.transform);
        var other = Add<Collider>();
        // Sent with RequireReceiver, so this throws unless TriggerForward handles the message.
        trigger.gameObject.SendMessage("OnTriggerEnter", other);
        Assert.Same(other, parent.other);
    }

    [Fact]
    public void VolumeFollowsTheScreensAndTheSetting()
    {
        var managers = new GameObject();
        managers.AddComponent<AudioManager>().SoundVolume = 0.5f;
        var ui = managers.AddComponent<UIManagerOz>();
        ui.inGameVC = Add<UIViewControllerOz>();
        ui.idolMenuVC = Add<UIViewControllerOz>();
        ui.idolMenuVC.gameObject.active = false;
        var source = Add<AudioSource>();
        source.volume = 0.8f;
        source.gameObject.AddComponent<UpdateVolume>();
        // Adding the component already scales the volume: 0.8 times 0.5 gives 0.4.
        Assert.Equal(0.4f, source.volume);
        ui.inGameVC.gameObject.active = false;
        source.gameObject.SendMessage("Update");
        // With both screens hidden, the volume drops to zero.
        Assert.Equal(0, source.volume);
        ui.idolMenuVC.gameObject.active = true;
        source.gameObject.SendMessage("Update");
        // The volume comes back to 0.4 rather than 0, so the source's first volume of 0.8 is kept
        // as the base and not read back from the current value.
        Assert.Equal(0.4f, source.volume);
    }
}
