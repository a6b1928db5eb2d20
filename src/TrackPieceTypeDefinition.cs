/*
 * Describes one track piece type and turns it to and from JSON by reflection over its public
 * fields, so a new public field is saved and loaded with no other change. ToJson writes enums and
 * lists of piece types as names. SetDataFromDictionary reads that same shape back and converts
 * each value to its field's type. Every public field must be present in the text, or the
 * dictionary lookup throws KeyNotFoundException.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using System.Reflection;
using SharedData.World;
using MiniJSON;

public class TrackPieceTypeDefinition
{
  public TrackPiece.PieceType TrackType;
  public TrackPieceTypeCategory TrackCategory;
  public int EnvironmentSet;
  public WorldConstants.Environment Environment;
  public int DifficultyLevel;
  // Unless set, a piece is picked at random like any other.
  public float SelectionOdds = 1;
  public bool AllowInRegularRotation = true;
  public bool IsBalloon;
  public bool IsTransitionTunnel;
  public bool IsCloudsJunction;
  public TrackPiece.PieceType AfterJunctionPiece;
  public TrackPiece.PieceType AlternateAfterJunctionPiece;
  public List<TrackPiece.PieceType> PrePieces = new List<TrackPiece.PieceType>();
  public List<TrackPiece.PieceType> PostPieces = new List<TrackPiece.PieceType>();
  // Art variation names and their values.
  public Dictionary<string, int> Variations = new Dictionary<string, int>();

  public void AddVariation(string name, int value) {
    Variations[name] = value;
  }

  // Every field in one JSON object, enums by name.
  public string ToJson() {
    Dictionary<string, object> dict = new Dictionary<string, object>();
    foreach(FieldInfo field in GetType().GetFields()) {
      object value = field.GetValue(this);
      if(value is Enum) {
        value = value.ToString();
      } else if(value is List<TrackPiece.PieceType> pieces) {
        value = pieces.Select(p => p.ToString()).ToList();
      }
      dict.Add(field.Name, value);
    }
    return Json.Serialize(dict);
  }

  // Sets every field back from the text that ToJson gives.
  public void SetDataFromDictionary(string json) {
    var dict = (Dictionary<string, object>)Json.Deserialize(json);
    foreach(FieldInfo field in GetType().GetFields()) {
      object value = dict[field.Name];
      if(field.FieldType.IsEnum) {
        // A name that is not in the enum makes Enum.Parse throw.
        value = Enum.Parse(field.FieldType, (string)value);
      } else if(value is List<object> pieces) {
        // Order and repeats are kept, so two StraightShort pre pieces come back as two.
        value = pieces.Select(p => Enum.Parse<TrackPiece.PieceType>((string)p)).ToList();
      } else if(value is Dictionary<string, object> variations) {
        // JSON numbers come back as long, so a variation value of 0L becomes the int 0.
        value = variations.ToDictionary(v => v.Key, v => Convert.ToInt32(v.Value));
      } else {
        // Numbers such as SelectionOdds arrive as long or double, so ChangeType turns 1L into 1f;
        // bools pass unchanged.
        value = Convert.ChangeType(value, field.FieldType);
      }
      field.SetValue(this, value);
    }
  }
}
