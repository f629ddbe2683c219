using System;
using System.Collections.Generic;
using System.Drawing;
using System.IO;
using System.Linq;
using System.Text;
using iTextSharp.text.pdf;
using PdfDocument = UglyToad.PdfPig.PdfDocument;
using UglyToad.PdfPig.Content;

namespace Raldator.LibUtils
{
  /// <summary>
  /// The lines of text inside an address box (millimetres from the page's top left), top to bottom.
  /// Mode 0 rebuilds the lines from the letters' positions, mode 4 (simple extraction) joins the
  /// PDF's words line by line.
  /// </summary>
  public class FenveviaAddressInfo
  {
    public const int MODE_SIMPLE = 4;

    private const float FALLBACK_SPACE_EM = 0.25f;  // space width, in font sizes, for a font with no space on the page

    private readonly List<string> m_Lines = new List<string>();

    /// <summary>
    /// Copies the page out of the reader and reads it with PdfPig.
    /// </summary>
    public FenveviaAddressInfo(PdfReader _Reader, int _nPage, Rectangle _rcMm, int _nMode)
    {
      byte[] aPdf;
      using(MemoryStream ms = new MemoryStream())
      {
        iTextSharp.text.Document doc = new iTextSharp.text.Document(_Reader.GetPageSizeWithRotation(_nPage));
        PdfCopy copy = new PdfCopy(doc, ms);
        doc.Open();
        copy.AddPage(copy.GetImportedPage(_Reader, _nPage));
        doc.Close();
        aPdf = ms.ToArray();
      }
      using(PdfDocument pdf = PdfDocument.Open(aPdf))
        Read(pdf.GetPage(1), _rcMm, _nMode);
    }

    /// <summary>
    /// Reads a page already open in PdfPig (the splitter scans every page of one document).
    /// </summary>
    internal FenveviaAddressInfo(Page _Page, Rectangle _rcMm, int _nMode)
    {
      Read(_Page, _rcMm, _nMode);
    }

    public int NumLines { get { return m_Lines.Count; } }

    public string ToString(string _sSeparator) { return string.Join(_sSeparator, m_Lines); }

    public override string ToString() { return ToString("\n"); }

    private void Read(Page _Page, Rectangle _rcMm, int _nMode)
    {
      // The box in points, the page's origin being bottom left.
      double fLeft = Mm2Pt(_rcMm.Left), fRight = Mm2Pt(_rcMm.Right);
      double fTop = _Page.Height - Mm2Pt(_rcMm.Top), fBottom = _Page.Height - Mm2Pt(_rcMm.Bottom);
      Func<double, double, bool> inside = (x, y) => x >= fLeft && x <= fRight && y >= fBottom && y <= fTop;

      if(_nMode == MODE_SIMPLE)
      {
        List<Word> words = _Page.GetWords().Where(w => inside(w.BoundingBox.Centroid.X, w.BoundingBox.Centroid.Y)).ToList();
        foreach(List<Word> line in GroupLines(words, w => w.Letters[0].StartBaseLine.Y, w => w.Letters[0].StartBaseLine.X, w => w.Letters[0].PointSize))
          AddLine(string.Join(" ", line.Select(w => w.Text)));
      }
      else
      {
        // Spaces are worked out from the gaps, using the width of each font's space.
        Dictionary<string, double> spaceWidths = new Dictionary<string, double>();
        foreach(Letter l in _Page.Letters.Where(l => l.Value == " " && l.Width > 0))
          spaceWidths[l.FontName ?? ""] = l.Width;

        List<Letter> letters = _Page.Letters.Where(l => !string.IsNullOrWhiteSpace(l.Value)
          && inside(l.GlyphRectangle.Centroid.X, l.GlyphRectangle.Centroid.Y)).ToList();
        foreach(List<Letter> line in GroupLines(letters, l => l.StartBaseLine.Y, l => l.StartBaseLine.X, l => l.PointSize))
        {
          StringBuilder sb = new StringBuilder();
          Letter prev = null;
          foreach(Letter l in line)
          {
            double fSpace;
            if(!spaceWidths.TryGetValue(l.FontName ?? "", out fSpace))
              fSpace = l.PointSize * FALLBACK_SPACE_EM;
            if(prev != null && l.StartBaseLine.X - prev.EndBaseLine.X > fSpace / PdfPrintUtils.SpaceWidthDivisor)
              sb.Append(' ');
            sb.Append(l.Value);
            prev = l;
          }
          AddLine(sb.ToString());
        }
      }
      FenveviaTracer.Trace("() - mode {0}, {1} lines in {2}", _nMode, m_Lines.Count, _rcMm);
    }

    private void AddLine(string _sLine)
    {
      if(_sLine.Trim().Length > 0)
        m_Lines.Add(_sLine.Trim());
    }

    /// <summary>
    /// Items whose baselines lie within a third of the font size of a line's first item share the
    /// line; lines top to bottom, items left to right.
    /// </summary>
    private static List<List<T>> GroupLines<T>(List<T> _Items, Func<T, double> _Y, Func<T, double> _X, Func<T, double> _Size)
    {
      List<List<T>> lines = new List<List<T>>();
      List<T> line = null;
      foreach(T item in _Items.OrderByDescending(_Y))
      {
        if(line == null || _Y(line[0]) - _Y(item) > _Size(line[0]) / 3)
          lines.Add(line = new List<T>());
        line.Add(item);
      }
      return lines.Select(l => l.OrderBy(_X).ToList()).ToList();
    }

    private static double Mm2Pt(float _fMm) { return _fMm * 72.0 / 25.4; }
  }
}
