namespace Raldator.LibUtils
{
  /// <summary>
  /// A letterhead the web service holds: a background PDF for the first page and a continuation
  /// PDF for the others, with a version that changes when either does.
  /// </summary>
  public class FenveviaBackgroundInfo
  {
    public string Name { get; set; }
    public int Version { get; set; }

    public static FenveviaBackgroundInfo Find(FenveviaBackgroundInfo[] _aBackgrounds, string _sName)
    {
      foreach(FenveviaBackgroundInfo bi in _aBackgrounds)
        if(bi.Name == _sName)
          return bi;
      return null;
    }

    public override string ToString() { return Name; }
  }
}
