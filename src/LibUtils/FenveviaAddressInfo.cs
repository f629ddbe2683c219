using System;
using System.Collections.Generic;
using System.Drawing;
using iTextSharp.text.pdf;

namespace Raldator.LibUtils
{
  /// <summary>
  /// The lines of text inside an address box (millimetres from the page's top left), top to bottom.
  /// </summary>
  public class FenveviaAddressInfo
  {
    private readonly List<string> m_Lines = new List<string>();

    public FenveviaAddressInfo(PdfReader _Reader, int _nPage, Rectangle _rcMm, int _nMode)
    {
      throw new NotImplementedException();
    }

    public int NumLines { get { return m_Lines.Count; } }

    public string ToString(string _sSeparator) { return string.Join(_sSeparator, m_Lines); }

    public override string ToString() { return ToString("\n"); }
  }
}
