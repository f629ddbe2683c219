using System;
using System.IO;
using iTextSharp.text;
using iTextSharp.text.pdf;
using Raldator.LibUtils;

namespace Raldator.ClientLibUtils
{
  /// <summary>
  /// One letter of a split file: a page range of the original, extracted only when needed.
  /// PdfFileName is the original until then.
  /// </summary>
  public class FenveviaClientSplitLetterInfo : FenveviaClientLetterInfo
  {
    private const string SPLIT_SUFFIX = "_split";  // Form2.deleteSplitFiles deletes the cache files holding it

    private readonly int m_nFirstPage;
    private string m_sExtractedFile;

    public string Name { get; set; }

    /// <summary>
    /// The pages _nFirstPage (from 1) to _nFirstPage + _nPages - 1 of _sPdfFileName.
    /// </summary>
    public FenveviaClientSplitLetterInfo(string _sPdfFileName, int _nFirstPage, int _nPages, string _sName) : base(_sPdfFileName)
    {
      m_nFirstPage = _nFirstPage;
      Pages = _nPages;
      Name = _sName;
    }

    protected override int FirstPage { get { return m_nFirstPage; } }

    /// <summary>
    /// Writes the page range to a _split PDF in the cache (once) and loads it as a letter.
    /// </summary>
    public FenveviaClientLetterInfo ExtractLetterInfo()
    {
      if(m_sExtractedFile == null || !File.Exists(m_sExtractedFile))
      {
        string sFile = Path.Combine(CachePath, string.Format("{0}{1}{2}-{3}.pdf",
          Path.GetFileNameWithoutExtension(PdfFileName), SPLIT_SUFFIX, m_nFirstPage, m_nFirstPage + Pages - 1));
        FenveviaTracer.Trace("() - pages {0}-{1} of '{2}' to '{3}'", m_nFirstPage, m_nFirstPage + Pages - 1, PdfFileName, sFile);
        PdfReader reader = new PdfReader(PdfFileName);
        try
        {
          using(FileStream fs = new FileStream(sFile, FileMode.Create))
          {
            Document doc = new Document(reader.GetPageSizeWithRotation(m_nFirstPage));
            PdfCopy copy = new PdfCopy(doc, fs);
            doc.Open();
            for(int p = m_nFirstPage; p < m_nFirstPage + Pages; p++)
              copy.AddPage(copy.GetImportedPage(reader, p));
            doc.Close();
          }
        }
        finally
        {
          reader.Close();
        }
        m_sExtractedFile = sFile;
      }

      FenveviaClientLetterInfo letter = new FenveviaClientLetterInfo(m_sExtractedFile);
      letter.LoadFromPdfFile(false, null);
      return letter;
    }
  }
}
