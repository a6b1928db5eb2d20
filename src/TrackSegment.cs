using System.Collections.Generic;

public class TrackSegment
{
  // For each piece type, the run of pieces laid for it: its pre pieces, the piece, its post pieces.
  public static Dictionary<TrackPiece.PieceType, List<TrackPiece.PieceType>> Segments;

  public static void PopulateSegmentDictionary() {
    Segments = new Dictionary<TrackPiece.PieceType, List<TrackPiece.PieceType>>();
    foreach(var p in TrackBuilder.PieceTypes) {
      List<TrackPiece.PieceType> pieces = new List<TrackPiece.PieceType>(p.Value.PrePieces);
      pieces.Add(p.Key);
      pieces.AddRange(p.Value.PostPieces);
      Segments.Add(p.Key, pieces);
    }
  }
}
