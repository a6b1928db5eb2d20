/*
 * Builds and holds a registry of track piece type definitions, keyed by piece type, in the static
 * PieceTypes dictionary that every instance shares. Awake fills it in a fixed order: tunnel
 * transition pieces and balloon pieces (each switched by a setting), then the pieces of the
 * current environment set, then the segment dictionary. For sets 1, 2 and 4 the pieces are built
 * in code and the whole dictionary is written out as JSON. For set 3 the dictionary is cleared and
 * refilled from a JSON resource instead. Each environment set load ends by resizing
 * AvailablePieceTypes and rebuilding an index-by-enum lookup list from the dictionary.
 */
using System;
using System.Collections.Generic;
using System.IO;
using UnityEngine;
using Utils;
using SharedData.World;
using MiniJSON;

public partial class TrackBuilder : MonoBehaviour
{
  /// <summary>
  /// Environment set tag given to the tunnel middle pieces, separate from the real sets 0 to 4
  /// handled below.
  /// </summary>
  public const int TunnelTransitionEnvironmentSetId = 10;

  /// <summary>
  /// Assigned in Awake, so the last TrackBuilder to wake is the one other code reaches.
  /// </summary>
  public static TrackBuilder SharedInstance;
  public TrackSegment DebugTrackSegment;

  public static Dictionary<TrackPiece.PieceType, TrackPieceTypeDefinition> PieceTypes;
  /// <summary>
  /// Indexed by the integer value of a piece type, with null for types that have no definition;
  /// rebuilt in PopulateEnvironmentSetPieces.
  /// </summary>
  List<TrackPieceTypeDefinition> pieceTypesLookupArray;
  /// <summary>
  /// Sized to the dictionary count when allocated, but every slot starts null here.
  /// </summary>
  TrackPieceTypeDefinition[] AvailablePieceTypes;

  public List<TrackPiece.PieceType> PieceHistory = new List<TrackPiece.PieceType>();

  public int ActiveJunctions;
  public int MaxActiveJunctions;
  public int MaxJunctions = 1;
  float TrackSegmentChance;

  public bool AllowTurns;
  public float MinDistanceBetweenTurns = 30;
  public float MaxDistanceBetweenTurns = 60;
  public float MinDistanceBetweenObstacles = 20;
  public float MaxDistanceBetweenObstacles = 40;
  public float MinDistanceAfterTurnForObstacle = 5f;
  public float MinDistanceBetweenBalloons = 900;
  public float MinDistanceBetweenEnvSetJunctions = 900;
  public float DistanceToTurnSection = 1000;
  public float DistanceToTurnSectionEnd = 100;

  public float MinDistanceBetweenTrackPieces = 250f;

  public bool AllowObstacles;
  public int MaxBackToBackObstacles = 2;
  public int MaxTrackPieceDifficulty;
  public bool IsFastTurnSection;
  public bool AllowTurnAfterObstacle;
  public float DoubleObstaclePercent;
  public float MaxZiplineForce = 2000f;
  public float ZiplinePerSegmentForce = 100f;

  /// <summary>
  /// Prefers the live environment set manager; without one, the "starting-envset" setting wins,
  /// falling back to the player's saved set.
  /// </summary>
  public int CurrentEnvironmentSetId {
    get {
      if(EnvironmentSetManager.SharedInstance) {
        return EnvironmentSetManager.SharedInstance.CurrentEnvironmentSet.SetId;
      }
      // get a good default
      int savedEnvSetId = GameProfile.SharedInstance.Player.savedEnvSet;
      return Settings.GetInt("starting-envset", savedEnvSetId);
    }
  }

  public List<TrackPiece.PieceType> QueuedPiecesToAdd = new List<TrackPiece.PieceType>();

  protected static Notify notify = null;

  void Awake() {
    SharedInstance = this;

    // Created before PopulatePieceTypes so the logger exists for anything that runs during
    // population.
    notify = new Notify(GetType().Name);
    PopulatePieceTypes();
  }

  /// <summary>
  /// The order matters: the tunnel and balloon entries must be in the dictionary before the
  /// environment set step saves or clears it.
  /// </summary>
  void PopulatePieceTypes() {
    if(PieceTypes != null) {
      PieceTypes = null;
    }
    PieceTypes = new Dictionary<TrackPiece.PieceType, TrackPieceTypeDefinition>();

    if(Settings.GetBool("allow-environment-set-transition", true)) {
      PopulateTunnelTransitionPieceTypes();
    }

    if(Settings.GetBool("balloon-enabled", true)) {
      PopulateBalloonPieceTypes();
    }

    PopulateEnvironmentSetPieces(CurrentEnvironmentSetId);

    TrackSegment.PopulateSegmentDictionary();
  }

  public void PopulateEnvironmentSetPieces(int envset) {
    switch(envset) {
      // Set 0, like any id with no case, adds no pieces of its own but still gets the array and
      // lookup rebuild below.
      case 0:
        break;
      case 1: {
          PopulateWWPieceTypes();
          // Writes the whole dictionary, tunnel and balloon entries included, so the saved file
          // holds everything populated so far.
          if(SaveFile("ww")) {
            Debug.Log("ww Load success");
          }
        }
        break;
      case 2: {
          PopulateDFPieceTypes();
          if(SaveFile("df")) {
            Debug.Log("df Load success");
          }
        }
        break;
			
      case 3: {
          // Loading clears the dictionary first, so the tunnel and balloon entries added earlier
          // are lost unless the file holds them.
          if(LoadFile("ybr")) {
            Debug.Log("ybr Load success");
          }
        }
        break;

      case 4: {
        PopulateECPieceTypes();
        if(SaveFile("ec")) {
            Debug.Log("ec Load success");
        }
      }
      break;
    }  // end switch

    if(AvailablePieceTypes != null) {
      AvailablePieceTypes = null;
    }
    // Reallocated on every call so its length tracks the current dictionary count.
    AvailablePieceTypes = new TrackPieceTypeDefinition[PieceTypes.Count];

    var values = System.Enum.GetValues(typeof(TrackPiece.PieceType));
    // Filled with nulls first so any enum value can be assigned by index. For example, with five
    // enum values and definitions for types 1 and 3, the list ends as null, def1, null, def3,
    // null. Casting each type to int as an index needs enum values that run from zero without
    // gaps.
    pieceTypesLookupArray = new List<TrackPieceTypeDefinition>(values.Length);
    for(int i = 0; i < values.Length; i++) {
      pieceTypesLookupArray.Add(null);
    }
    foreach(TrackPiece.PieceType type in PieceTypes.Keys) {
      pieceTypesLookupArray[(int)type] = PieceTypes[type];
    }
  }

  /// <summary>
  /// The resource path has no extension, as Resources.Load expects. A missing asset returns false
  /// with the dictionary untouched. Text that is not a JSON object returns false after the
  /// dictionary is already cleared.
  /// </summary>
  static public bool LoadFile(string code) {
    string sFileName = "OZGameData/EnvironmentTrackPieceSet/" + code;
    TextAsset dataText = Resources.Load(sFileName) as TextAsset;
    if(dataText == null) {
      return false;
    }

    if(PieceTypes != null) {
      PieceTypes.Clear();
    } else {
      PieceTypes = new Dictionary<TrackPiece.PieceType, TrackPieceTypeDefinition>();
    }


    var dict = Json.Deserialize(dataText.text) as Dictionary<string, object>;
    if(dict == null) {
      return false;
    }
    foreach(var p in dict) {
      TrackPieceTypeDefinition def = new TrackPieceTypeDefinition();
      // Each JSON value is cast to a string, which throws if the file stores any other kind of
      // value.
      def.SetDataFromDictionary((string)p.Value);
      // Add throws if two entries parse to the same TrackType.
      PieceTypes.Add(def.TrackType, def);
    }

    return true;
  }

  static public bool SaveFile(string code) {
    // Built under Application.dataPath, so the folder must exist there. File.CreateText replaces
    // any file already at this path.
    string sFileName = Application.dataPath + "/Resources/OZGameData/EnvironmentTrackPieceSet/" + code + ".txt";
    Dictionary<string, object> dict = new Dictionary<string, object>();

    foreach(var p in PieceTypes) {
      // Keys are the enum names; the loader ignores keys and takes the type from each value
      // instead.
      dict.Add(p.Key.ToString(), p.Value.ToJson());
    }
    string s = Json.Serialize(dict);

    bool success = true;
    try {
      using(StreamWriter sw = File.CreateText(sFileName)) {
        sw.WriteLine(s);
        sw.Close();
      }
    } catch(Exception) {
      success = false;
    }
    return success;
  }

  /// <summary>
  /// Reallocates only the array to the current dictionary count; the lookup list is left as it is.
  /// </summary>
  public void FixupForTransitionExit()
  {
    if (AvailablePieceTypes != null)
    {
      AvailablePieceTypes = null;
    }
    AvailablePieceTypes = new TrackPieceTypeDefinition[PieceTypes.Count];
  }

	/// <summary>
	/// Each piece takes the environment set that is current when this runs. Using Add means a later
	/// step that adds the same type throws.
	/// </summary>
	void PopulateBalloonPieceTypes()
	{
		TrackPieceTypeDefinition piece = new TrackPieceTypeDefinition();
		
		piece.TrackType = TrackPiece.PieceType.kTPBalloonEntrance;
		piece.TrackCategory = TrackPieceTypeCategory.kTrackPieceCategoryEnvironmentTransitionStart;
		piece.EnvironmentSet = CurrentEnvironmentSetId;
		piece.Environment = WorldConstants.Environment.Balloon;
		piece.DifficultyLevel = 9;
		piece.IsBalloon = true;
		// Zero odds, together with AllowInRegularRotation false, keeps the entrance out of normal
		// selection.
		piece.SelectionOdds = 0;
		piece.AddVariation("oz_bc_entrance_a", 0);
		piece.AllowInRegularRotation = false;
		PieceTypes.Add(piece.TrackType, piece);
		
		piece = new TrackPieceTypeDefinition();
		piece.TrackType = TrackPiece.PieceType.kTPBalloonExit;
		piece.TrackCategory = TrackPieceTypeCategory.kTrackPieceCategoryEnvironmentTransitionEnd;
		piece.EnvironmentSet = CurrentEnvironmentSetId;
		piece.Environment = WorldConstants.Environment.Balloon;
		piece.DifficultyLevel = 0;
		piece.PostPieces.Add(TrackPiece.PieceType.kTPBalloonFall);
		piece.IsBalloon = true;
		piece.AddVariation("oz_bc_exit_a", 0);
		// Two short straights are placed before the exit, and a fall piece follows it.
		piece.PrePieces.Add(TrackPiece.PieceType.kTPBalloonStraightShort);
		piece.PrePieces.Add(TrackPiece.PieceType.kTPBalloonStraightShort);
		PieceTypes.Add(piece.TrackType, piece);
		
		piece = new TrackPieceTypeDefinition();
		piece.TrackType = TrackPiece.PieceType.kTPBalloonStraight;
		piece.TrackCategory = TrackPieceTypeCategory.kTrackPieceCategoryNormal;
		// Marked as a clouds junction, with the piece to use after the junction and a
		// short-straight alternate.
		piece.AlternateAfterJunctionPiece = TrackPiece.PieceType.kTPBalloonStraightShort;
		piece.AfterJunctionPiece = TrackPiece.PieceType.kTPBalloonFall;
		piece.IsCloudsJunction = true;
		piece.EnvironmentSet = CurrentEnvironmentSetId;
		piece.Environment = WorldConstants.Environment.Balloon;
		piece.DifficultyLevel = 0;
		piece.IsBalloon = true;
		piece.AddVariation("oz_bc_balloon_straight_a", 0);
		PieceTypes.Add(piece.TrackType, piece);
		
		piece = new TrackPieceTypeDefinition();
		piece.TrackType = TrackPiece.PieceType.kTPBalloonStraightShort;
		piece.TrackCategory = TrackPieceTypeCategory.kTrackPieceCategoryNormal;
		piece.IsCloudsJunction = false;
		piece.EnvironmentSet = CurrentEnvironmentSetId;
		piece.Environment = WorldConstants.Environment.Balloon;
		piece.DifficultyLevel = 0;
		piece.IsBalloon = true;
		piece.AddVariation("oz_bc_balloon_straight_short_a", 0);
		PieceTypes.Add(piece.TrackType, piece);
	}

  /// <summary>
  /// The entrance is preceded by a before-entrance piece and followed by three middle pieces. The
  /// exit is followed by an after-exit piece and two intro straights.
  /// </summary>
  void PopulateTunnelTransitionPieceTypes()
  {
    TrackPieceTypeDefinition piece = new TrackPieceTypeDefinition();

    piece.TrackType = TrackPiece.PieceType.kTPTransitionTunnelEntrance;
    piece.TrackCategory = TrackPieceTypeCategory.kTrackPieceCategoryEnvironmentSetTransitionStart;
    piece.EnvironmentSet = CurrentEnvironmentSetId;
    piece.Environment = WorldConstants.Environment.StandardBrick;
    piece.DifficultyLevel = 0;
    piece.IsTransitionTunnel = true;
    piece.AddVariation("oz_tt_entrance_a", 0);
    piece.PrePieces.Add(TrackPiece.PieceType.kTPBeforeTunnelTransitionEntrance);
    piece.PostPieces.Add(TrackPiece.PieceType.kTPTransitionTunnelMiddle);
    piece.PostPieces.Add(TrackPiece.PieceType.kTPTransitionTunnelMiddle);
    piece.PostPieces.Add(TrackPiece.PieceType.kTPTransitionTunnelMiddle);
    PieceTypes.Add(piece.TrackType, piece);
    
    piece = new TrackPieceTypeDefinition();
    piece.TrackType = TrackPiece.PieceType.kTPTransitionTunnelExit;
    piece.TrackCategory = TrackPieceTypeCategory.kTrackPieceCategoryEnvironmentSetTransitionEnd;
    // Minus one ties the exit to no environment set, unlike the entrance, which takes the current
    // one.
    piece.EnvironmentSet = -1;
    piece.Environment = WorldConstants.Environment.StandardBrick;
    piece.DifficultyLevel = 0;
    piece.IsTransitionTunnel = true;
    piece.AllowInRegularRotation = false;
    piece.AddVariation("oz_tt_exit_a", 0);
    piece.PostPieces.Add(TrackPiece.PieceType.kTPAfterTunnelTransitionExit);
    piece.PostPieces.Add(TrackPiece.PieceType.kTPStraightFlatIntro);
    piece.PostPieces.Add(TrackPiece.PieceType.kTPStraightFlatIntro);
    PieceTypes.Add(piece.TrackType, piece);

    piece = new TrackPieceTypeDefinition();
    piece.TrackType = TrackPiece.PieceType.kTPTransitionTunnelMiddle;
    piece.TrackCategory = TrackPieceTypeCategory.kTrackPieceCategoryNormal;
    // Both middle variants carry the tunnel set id rather than the current set.
    piece.EnvironmentSet = TunnelTransitionEnvironmentSetId;
    piece.Environment = WorldConstants.Environment.StandardBrick;
    piece.DifficultyLevel = 0;
    piece.IsTransitionTunnel = true;
    piece.AddVariation("oz_tt_slightleft_down_a", 0);
    PieceTypes.Add(piece.TrackType, piece);
    
    piece = new TrackPieceTypeDefinition();
    piece.TrackType = TrackPiece.PieceType.kTPTransitionTunnelMiddle2;
    piece.TrackCategory = TrackPieceTypeCategory.kTrackPieceCategoryNormal;
    piece.EnvironmentSet = TunnelTransitionEnvironmentSetId;
    piece.Environment = WorldConstants.Environment.StandardBrick;
    piece.DifficultyLevel = 0;
    piece.IsTransitionTunnel = true;
    piece.AddVariation("oz_tt_slightright_up_a", 0);
    PieceTypes.Add(piece.TrackType, piece);
  }
  
	/// <summary>
	/// Adds a single flat straight tagged for environment set 1.
	/// </summary>
	void PopulateSimplifiedWWPieceTypes ()
	{
		TrackPieceTypeDefinition piece = new TrackPieceTypeDefinition();

		piece.TrackType = TrackPiece.PieceType.kTPStraightFlat;
		piece.TrackCategory = TrackPieceTypeCategory.kTrackPieceCategoryNormal;
		piece.EnvironmentSet = 1;
		piece.Environment = WorldConstants.Environment.StandardBrick;
		piece.DifficultyLevel = 0;
		piece.AddVariation("oz_ww_cliffs_straight_a", 0);
		PieceTypes.Add(piece.TrackType, piece);
	}
}
