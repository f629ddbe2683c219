using System;
using System.Drawing;
using System.IO;
using iTextSharp.text.pdf;
using Raldator.LibUtils;

namespace Raldator.ClientLibUtils
{
  /// <summary>
  /// The letter the client previews and posts: a PDF in a cache folder, its previews beside it.
  /// </summary>
  public partial class FenveviaClientLetterInfo : FenveviaLetterInfo
  {
    public string CachePath { get; set; }
    public string SubmitCode { get; set; }
    public bool Simplex { get; set; }

    public FenveviaClientLetterInfo(string _sPdfFileName) : base(_sPdfFileName)
    {
      CachePath = Path.Combine(ProductSettings.UserDataFolder, "cache");
      Utils.CreateDirectoryIfNotExists(CachePath);
    }

    /// <summary>
    /// Reads the page count and the paper from the PDF; a page size no known paper has throws
    /// FenveviaUnsupportedPaperException. With _bLoadAddress the address is read with the template.
    /// </summary>
    public void LoadFromPdfFile(bool _bLoadAddress, FenveviaClientTemplateInfo _Template)
    {
      FenveviaTracer.Trace("() - '{0}'", PdfFileName);
      PdfReader reader = new PdfReader(PdfFileName);
      try
      {
        Pages = reader.NumberOfPages;
        iTextSharp.text.Rectangle rc = reader.GetPageSizeWithRotation(1);
        Paper = new FenveviaPaperInfo(rc.Width, rc.Height);
      }
      finally
      {
        reader.Close();
      }

      if(_bLoadAddress)
        LoadAddress(_Template);
    }

    public void CheckAllPageSizes(FenveviaPaperInfo _Paper) { throw new NotImplementedException(); }

    public string GetPreviewImageFileName(FenveviaClientBackgroundInfo _BGI, int _nPage, bool _bSimplex, bool _bColour) { throw new NotImplementedException(); }

    public void CreatePreviewImageFile(FenveviaClientBackgroundInfo _BGI, int _nPage, bool _bSimplex, bool _bColour, FenveviaPaperInfo _Paper) { throw new NotImplementedException(); }

    public FenveviaClientLetterInfo DeepCopy(bool _bCopyFile) { throw new NotImplementedException(); }

    public void AppendAttachmentsToFile(FenveviaClientLetterInfo[] _aAttachments, bool _bSimplex) { throw new NotImplementedException(); }
  }
}
