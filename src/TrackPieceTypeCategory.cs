/// <summary>
/// Tells whether a piece is ordinary or starts or ends a transition between environments or between
/// environment sets.
/// </summary>
public enum TrackPieceTypeCategory {
  kTrackPieceCategoryNormal,
  kTrackPieceCategoryEnvironmentTransitionStart,
  kTrackPieceCategoryEnvironmentTransitionEnd,
  kTrackPieceCategoryEnvironmentSetTransitionStart,
  kTrackPieceCategoryEnvironmentSetTransitionEnd,
}
