/*
 * Names the environments that track piece definitions are tagged with.
 */
namespace SharedData.World
{
  public static class WorldConstants
  {
    public enum Environment {
      StandardBrick,
      Balloon,
    }
  }
}
