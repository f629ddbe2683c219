using System;

namespace Raldator.LibUtils
{
  /// <summary>
  /// A letter held as a PDF file: its pages and its paper.
  /// </summary>
  public class FenveviaLetterInfo
  {
    public string PdfFileName { get; set; }
    public FenveviaPaperInfo Paper { get; set; }
    public virtual int Pages { get; set; }

    public FenveviaLetterInfo(string _sPdfFileName)
    {
      PdfFileName = _sPdfFileName;
    }
  }
}
