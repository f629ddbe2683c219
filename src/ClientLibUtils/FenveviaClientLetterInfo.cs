using System;
using System.Collections.Generic;
using System.IO;
using iTextSharp.text;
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
    /// FenveviaUnsupportedPaperException. The callers read the address later, with LoadAddress.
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
    }

    /// <summary>
    /// Every page, turned as shown, must be the size of _Paper; the first that is not throws
    /// FenveviaDifferentPaperException.
    /// </summary>
    public void CheckAllPageSizes(FenveviaPaperInfo _Paper)
    {
      PdfReader reader = new PdfReader(PdfFileName);
      try
      {
        for(int i = 1; i <= reader.NumberOfPages; i++)
        {
          iTextSharp.text.Rectangle rc = reader.GetPageSizeWithRotation(i);
          FenveviaPaperInfo paper = new FenveviaPaperInfo { Width = rc.Width, Height = rc.Height };
          if(!paper.IsSameSize(_Paper))
            throw new FenveviaDifferentPaperException(string.Format("Page {0} of '{1}' is {2:0} x {3:0} mm, not {4}",
              i, Path.GetFileName(PdfFileName), FenveviaPaperInfo.Pt2Mm(rc.Width), FenveviaPaperInfo.Pt2Mm(rc.Height), _Paper));
        }
      }
      finally
      {
        reader.Close();
      }
    }

    /// <summary>
    /// The preview PNG of one page in CachePath. The name differs for each letter file, background
    /// (and its version), page, simplex and colour, so an existing file is a valid cached preview.
    /// </summary>
    public string GetPreviewImageFileName(FenveviaClientBackgroundInfo _BGI, int _nPage, bool _bSimplex, bool _bColour)
    {
      string sBackground = _BGI == null ? "none" : _BGI.Name + "v" + _BGI.Version;
      foreach(char c in Path.GetInvalidFileNameChars())
        sBackground = sBackground.Replace(c, '-');
      return Path.Combine(CachePath, string.Format("{0}_{1:x8}_{2}_{3}{4}{5}_preview.png", Path.GetFileNameWithoutExtension(PdfFileName),
        Path.GetFullPath(PdfFileName).GetHashCode(), sBackground, _nPage, _bSimplex ? "s" : "d", _bColour ? "c" : "g"));
    }

    /// <summary>
    /// Renders page _nPage to GetPreviewImageFileName's file: the background PDF drawn under page 1,
    /// the continuation PDF under later pages (in duplex only under the fronts of sheets), grey
    /// unless _bColour. The page is drawn on _Paper, the original letter's paper.
    /// </summary>
    public void CreatePreviewImageFile(FenveviaClientBackgroundInfo _BGI, int _nPage, bool _bSimplex, bool _bColour, FenveviaPaperInfo _Paper)
    {
      string sImage = GetPreviewImageFileName(_BGI, _nPage, _bSimplex, _bColour);
      FenveviaTracer.Trace("() - page {0} to '{1}'", _nPage, sImage);
      string sBackground = null;
      if(_BGI != null)
        sBackground = _nPage == 1 ? _BGI.BackgroundPdfFileName : (_bSimplex || _nPage.IsOdd()) ? _BGI.ContinuationPdfFileName : null;
      if(sBackground != null && !File.Exists(sBackground))
        sBackground = null;

      FenveviaPaperInfo paper = _Paper ?? Paper;
      string sPdf = Utils.GetLocalTempFileName(".pdf");
      try
      {
        using(FileStream fs = new FileStream(sPdf, FileMode.Create))
        {
          Document doc = new Document(new iTextSharp.text.Rectangle(paper.Width, paper.Height), 0, 0, 0, 0);
          PdfWriter writer = PdfWriter.GetInstance(doc, fs);
          doc.Open();
          if(sBackground != null)
            addPage(writer, sBackground, 1);
          addPage(writer, PdfFileName, _nPage);
          doc.Close();
        }
        PdfConverter.RunProgram("pdftoppm", string.Format("-png -singlefile -scale-to-x 900 -scale-to-y -1 {0}\"{1}\" \"{2}\"",
          _bColour ? "" : "-gray ", sPdf, sImage.Substring(0, sImage.Length - ".png".Length)));
        if(!File.Exists(sImage))
          throw new IOException("The preview of page " + _nPage + " was not rendered");
      }
      finally
      {
        File.Delete(sPdf);
      }
    }

    /// <summary>
    /// Draws page _nPage of _sPdf, turned as it is shown, onto the writer's current page.
    /// </summary>
    private static void addPage(PdfWriter _Writer, string _sPdf, int _nPage)
    {
      PdfReader reader = new PdfReader(_sPdf);
      PdfImportedPage page = _Writer.GetImportedPage(reader, _nPage);
      iTextSharp.text.Rectangle rc = reader.GetPageSize(_nPage);
      PdfContentByte cb = _Writer.DirectContent;
      switch(reader.GetPageRotation(_nPage))
      {
        case 90: cb.AddTemplate(page, 0, -1, 1, 0, 0, rc.Width); break;
        case 180: cb.AddTemplate(page, -1, 0, 0, -1, rc.Width, rc.Height); break;
        case 270: cb.AddTemplate(page, 0, 1, -1, 0, rc.Height, 0); break;
        default: cb.AddTemplate(page, 1, 0, 0, 1, 0, 0); break;
      }
      _Writer.FreeReader(reader);
      reader.Close();
    }

    /// <summary>
    /// A new letter with the same fields; with _bCopyFile it has its own copy of the PDF in CachePath,
    /// so changing it leaves this letter's file alone.
    /// </summary>
    public FenveviaClientLetterInfo DeepCopy(bool _bCopyFile)
    {
      string sFile = PdfFileName;
      if(_bCopyFile)
      {
        sFile = Path.Combine(CachePath, Path.GetFileNameWithoutExtension(PdfFileName) + "_" + Guid.NewGuid().ToString("N").Substring(0, 8) + ".pdf");
        File.Copy(PdfFileName, sFile);
      }
      FenveviaTracer.Trace("() - '{0}'", sFile);
      FenveviaClientLetterInfo copy = new FenveviaClientLetterInfo(sFile);
      copy.CachePath = CachePath;
      copy.Paper = Paper;
      copy.Pages = Pages;
      copy.SubmitCode = SubmitCode;
      copy.Simplex = Simplex;
      copy.Address = Address;
      return copy;
    }

    /// <summary>
    /// Rewrites this letter's PDF with every attachment's pages after its own. In duplex a blank
    /// page of the letter's size goes before an attachment that would start on the back of a sheet.
    /// </summary>
    public void AppendAttachmentsToFile(FenveviaClientLetterInfo[] _aAttachments, bool _bSimplex)
    {
      string sTemp = Path.Combine(CachePath, Guid.NewGuid().ToString("N") + ".pdf");
      List<PdfReader> readers = new List<PdfReader>();
      int nPages = 0;
      try
      {
        using(FileStream fs = new FileStream(sTemp, FileMode.Create))
        {
          Document doc = new Document();
          PdfCopy copy = new PdfCopy(doc, fs);
          doc.Open();
          readers.Add(new PdfReader(PdfFileName));
          foreach(FenveviaClientLetterInfo a in _aAttachments)
            readers.Add(new PdfReader(a.PdfFileName));
          for(int r = 0; r < readers.Count; r++)
          {
            if(r > 0 && !_bSimplex && nPages.IsOdd())
            {
              FenveviaTracer.Trace("() - blank side after page {0}", nPages);
              copy.AddPage(readers[0].GetPageSize(1), readers[0].GetPageRotation(1));
              nPages++;
            }
            for(int i = 1; i <= readers[r].NumberOfPages; i++, nPages++)
              copy.AddPage(copy.GetImportedPage(readers[r], i));
          }
          doc.Close();
        }
      }
      finally
      {
        foreach(PdfReader reader in readers)
          reader.Close();
      }
      File.Copy(sTemp, PdfFileName, true);
      File.Delete(sTemp);
      Pages = nPages;
      FenveviaTracer.Trace("() - {0} attachments, {1} pages", _aAttachments.Length, Pages);
    }
  }
}
