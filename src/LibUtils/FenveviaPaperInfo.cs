using System;
using System.Drawing;

namespace Raldator.LibUtils
{
  /// <summary>
  /// TALL is a page wider than high (Form2's "tall mail fix").
  /// </summary>
  public enum FenveviaPaperOrientation { NORMAL, TALL }

  /// <summary>
  /// The size of a page the product posts, in points. Only the papers in m_aKnown are posted.
  /// </summary>
  public class FenveviaPaperInfo
  {
    private const float TOLERANCE = 3f;  // points either way, for rounding in PDF writers

    // name, value sent to the web service, width and height upright in points
    private static readonly object[][] m_aKnown = { new object[] { "A4", 1, 595.28f, 841.89f } };

    public float Width { get; set; }
    public float Height { get; set; }

    public FenveviaPaperInfo() { }

    /// <summary>
    /// A page size in points; one that is none of the known papers, upright or turned, throws
    /// FenveviaUnsupportedPaperException.
    /// </summary>
    public FenveviaPaperInfo(float _fWidth, float _fHeight)
    {
      Width = _fWidth;
      Height = _fHeight;
      if(IntValue == 0)
        throw new FenveviaUnsupportedPaperException(string.Format("Unsupported page size {0:0} x {1:0} mm", Pt2Mm(_fWidth), Pt2Mm(_fHeight)));
    }

    /// <summary>
    /// A known paper by name, with "L" after it for landscape: "A4", "A4L".
    /// </summary>
    public static FenveviaPaperInfo FromName(string _sName)
    {
      foreach(object[] a in m_aKnown)
      {
        if(string.Equals(_sName, (string)a[0], StringComparison.OrdinalIgnoreCase))
          return new FenveviaPaperInfo((float)a[2], (float)a[3]);
        if(string.Equals(_sName, (string)a[0] + "L", StringComparison.OrdinalIgnoreCase))
          return new FenveviaPaperInfo((float)a[3], (float)a[2]);
      }
      throw new FenveviaUnsupportedPaperException("Unsupported paper '" + _sName + "'");
    }

    public static float Pt2Mm(float _fPoints) { return _fPoints * 25.4f / 72f; }

    public RectangleF GetPageRect() { return new RectangleF(0, 0, Width, Height); }

    public FenveviaPaperOrientation Orientation
    {
      get { return Width > Height ? FenveviaPaperOrientation.TALL : FenveviaPaperOrientation.NORMAL; }
    }

    public bool IsSameSize(FenveviaPaperInfo _Other)
    {
      return Math.Abs(Width - _Other.Width) <= TOLERANCE && Math.Abs(Height - _Other.Height) <= TOLERANCE;
    }

    /// <summary>
    /// The paper's number for the web service, 0 when the size is not a known paper.
    /// </summary>
    public int IntValue
    {
      get
      {
        foreach(object[] a in m_aKnown)
        {
          FenveviaPaperInfo p = new FenveviaPaperInfo { Width = (float)a[2], Height = (float)a[3] };
          FenveviaPaperInfo l = new FenveviaPaperInfo { Width = (float)a[3], Height = (float)a[2] };
          if(IsSameSize(p) || IsSameSize(l))
            return (int)a[1];
        }
        return 0;
      }
    }

    public override string ToString()
    {
      foreach(object[] a in m_aKnown)
        if((int)a[1] == IntValue)
          return (string)a[0] + (Orientation == FenveviaPaperOrientation.TALL ? "L" : "");
      return string.Format("{0:0}x{1:0}", Width, Height);
    }
  }
}
