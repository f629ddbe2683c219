using System;
using System.Drawing;
using iTextSharp.text.pdf;
using Raldator.LibUtils;

namespace Raldator.ClientLibUtils
{
  public partial class FenveviaClientLetterInfo
  {
    public FenveviaAddressInfo Address { get; set; }

    /// <summary>
    /// The page of PdfFileName the letter starts on: a split letter not yet extracted starts inside
    /// its source.
    /// </summary>
    protected virtual int FirstPage { get { return 1; } }

    /// <summary>
    /// Whether the keyword is part of the text inside the area (mm from the top left) of the first page.
    /// </summary>
    public bool IsFoundOnFirstPage(string _sKeyword, Rectangle _rcMm)
    {
      string sText = ReadFirstPage(_rcMm, 0).ToString(" ");
      bool bFound = sText.Has(_sKeyword);
      FenveviaTracer.Trace("() - '{0}' in '{1}': {2}", _sKeyword, sText, bFound);
      return bFound;
    }

    /// <summary>
    /// Reads the address from the first page inside the template's address box.
    /// </summary>
    public void LoadAddress(FenveviaClientTemplateInfo _Template)
    {
      Address = ReadFirstPage(_Template.AddressBox, _Template.SimpleAddressExtraction ? FenveviaAddressInfo.MODE_SIMPLE : 0);
      FenveviaTracer.Trace("() - '{0}'", Address.ToString(", "));
    }

    /// <summary>
    /// The text inside the area (mm from the top left) of the letter's first page.
    /// </summary>
    internal FenveviaAddressInfo ReadFirstPage(Rectangle _rcMm, int _nMode)
    {
      PdfReader reader = new PdfReader(PdfFileName);
      try
      {
        return new FenveviaAddressInfo(reader, FirstPage, _rcMm, _nMode);
      }
      finally
      {
        reader.Close();
      }
    }
  }
}
