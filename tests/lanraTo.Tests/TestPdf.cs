using System.IO;
using iTextSharp.text;
using iTextSharp.text.pdf;

namespace lanraTo.Tests
{
  /// <summary>
  /// Makes PDF letters for the tests: each page gets its lines of text, the first at 25 mm from
  /// the left and 50 mm from the top, one every 5 mm below it (inside a 20,45,90,40 address box).
  /// </summary>
  public static class TestPdf
  {
    public const float A4_WIDTH = 595.28f, A4_HEIGHT = 841.89f;

    public static string Create(string _sPath, params string[][] _aPages)
    {
      return Create(_sPath, A4_WIDTH, A4_HEIGHT, _aPages);
    }

    public static string Create(string _sPath, float _fWidth, float _fHeight, params string[][] _aPages)
    {
      Directory.CreateDirectory(Path.GetDirectoryName(Path.GetFullPath(_sPath)));
      using(FileStream fs = new FileStream(_sPath, FileMode.Create))
      {
        Document doc = new Document(new Rectangle(_fWidth, _fHeight), 0, 0, 0, 0);
        PdfWriter writer = PdfWriter.GetInstance(doc, fs);
        doc.Open();
        BaseFont font = BaseFont.CreateFont(BaseFont.HELVETICA, BaseFont.CP1252, false);
        for(int p = 0; p < _aPages.Length; p++)
        {
          if(p > 0)
            doc.NewPage();
          PdfContentByte cb = writer.DirectContent;
          cb.BeginText();
          cb.SetFontAndSize(font, 10);
          for(int l = 0; l < _aPages[p].Length; l++)
          {
            cb.SetTextMatrix(Mm(25), _fHeight - Mm(50 + 5 * l));
            cb.ShowText(_aPages[p][l]);
          }
          cb.EndText();
          // An empty page still needs content to be written out.
          cb.SetLineWidth(0.1f);
          cb.MoveTo(Mm(5), Mm(5));
          cb.LineTo(Mm(6), Mm(5));
          cb.Stroke();
        }
        doc.Close();
      }
      return _sPath;
    }

    public static float Mm(float _fMm) { return _fMm * 72f / 25.4f; }
  }
}
