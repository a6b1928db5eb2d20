namespace Utils
{
  // Messages of one owner, made with the owner's name.
  public class Notify
  {
    public string owner;

    public Notify(string owner) {
      this.owner = owner;
    }
  }
}
