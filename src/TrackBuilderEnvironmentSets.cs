/*
 * Adds pieces of single environment sets to TrackBuilder's PieceTypes catalogue. The DF and EC
 * methods each add one straight flat piece, tagged with set 2 or set 4, a difficulty of 0 and one
 * art variation. The WW method hands the whole work to the simplified builder.
 */
using SharedData.World;

public partial class TrackBuilder
{
  void PopulateWWPieceTypes() {
    PopulateSimplifiedWWPieceTypes();
  }

  void PopulateDFPieceTypes() {
    TrackPieceTypeDefinition piece = new TrackPieceTypeDefinition();

    // The piece type is also the catalogue key, so a second entry for the same type cannot sit
    // beside the first.
    piece.TrackType = TrackPiece.PieceType.kTPDFStraightFlat;
    piece.TrackCategory = TrackPieceTypeCategory.kTrackPieceCategoryNormal;
    piece.EnvironmentSet = 2;
    piece.Environment = WorldConstants.Environment.StandardBrick;
    piece.DifficultyLevel = 0;
    piece.AddVariation("oz_df_straight_a", 0);
    PieceTypes.Add(piece.TrackType, piece);
  }

  void PopulateECPieceTypes() {
    TrackPieceTypeDefinition piece = new TrackPieceTypeDefinition();

    piece.TrackType = TrackPiece.PieceType.kTPECStraightFlat;
    piece.TrackCategory = TrackPieceTypeCategory.kTrackPieceCategoryNormal;
    piece.EnvironmentSet = 4;
    piece.Environment = WorldConstants.Environment.StandardBrick;
    piece.DifficultyLevel = 0;
    piece.AddVariation("oz_ec_straight_a", 0);
    PieceTypes.Add(piece.TrackType, piece);
  }
}
