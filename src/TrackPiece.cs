public class TrackPiece
{
  // TrackBuilder uses a piece type as an index, so the values run from 0 without gaps.
  public enum PieceType {
    kTPStraightFlat,
    kTPStraightFlatIntro,
    kTPDFStraightFlat,
    kTPYBRStraightFlat,
    kTPECStraightFlat,
    kTPBeforeTunnelTransitionEntrance,
    kTPTransitionTunnelEntrance,
    kTPTransitionTunnelMiddle,
    kTPTransitionTunnelMiddle2,
    kTPTransitionTunnelExit,
    kTPAfterTunnelTransitionExit,
    kTPBalloonEntrance,
    kTPBalloonStraight,
    kTPBalloonStraightShort,
    kTPBalloonExit,
    kTPBalloonFall,
  }
}
