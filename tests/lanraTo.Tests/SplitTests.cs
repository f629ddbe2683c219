/*
 * Tests reading address lines from a rectangle on a page, searching a letter's first page for
 * text, splitting one PDF into several letters and extracting a page range into its own file.
 * Every PDF is built by TestPdf in a fresh folder. The splitter reports back through a callback,
 * so Split waits on an event for the result before checking that each part has two pages and its
 * own address.
 */
using System;
using System.Drawing;
using System.IO;
using System.Linq;
using System.Threading;
using iTextSharp.text.pdf;
using Raldator.ClientLibUtils;
using Raldator.LibUtils;
using Xunit;

namespace lanraTo.Tests
{
  public class SplitTests
  {
    /// <summary>
    /// The rectangle around where TestPdf places the four ADDRESS lines; narrower bands inside it
    /// select single lines.
    /// </summary>
    private static readonly Rectangle BOX = new Rectangle(20, 45, 90, 40);
    private static readonly string[] ADDRESS = { "Mr John Smith", "1 High Street", "Townton", "AB1 2CD" };

    private static string NewPdf(params string[][] _aPages)
    {
      // Each call writes into a new folder named by a GUID, so tests do not share files.
      return TestPdf.Create(Path.Combine(TestFolder.Root, Guid.NewGuid().ToString("N"), "letter.pdf"), _aPages);
    }

    private static FenveviaAddressInfo Read(string _sPdf, Rectangle _rc, int _nMode)
    {
      PdfReader reader = new PdfReader(_sPdf);
      // Only page 1 is read; the finally clause closes the reader even when the constructor
      // throws.
      try { return new FenveviaAddressInfo(reader, 1, _rc, _nMode); }
      finally { reader.Close(); }
    }

    [Fact]
    public void AddressInfo_ReadsLinesInOrderInsideTheBoxOnly()
    {
      string sPdf = NewPdf(ADDRESS);
      Assert.Equal(string.Join("|", ADDRESS), Read(sPdf, BOX, 0).ToString("|"));
      // A band 5 high starting at y 52 holds only the second address line.
      FenveviaAddressInfo one = Read(sPdf, new Rectangle(20, 52, 90, 5), 0);
      Assert.Equal(1, one.NumLines);
      Assert.Equal("1 High Street", one.ToString(""));
      // A box to the right of the address finds no lines.
      Assert.Equal(0, Read(sPdf, new Rectangle(120, 45, 60, 40), 0).NumLines);
      // Mode 4 gives the same lines as mode 0 for this layout.
      Assert.Equal(string.Join("|", ADDRESS), Read(sPdf, BOX, 4).ToString("|"));
    }

    [Fact]
    public void IsFoundOnFirstPage_OnlyInsideTheArea()
    {
      FenveviaClientLetterInfo letter = new FenveviaClientLetterInfo(NewPdf(ADDRESS));
      // Lower-case "high street" is found in "1 High Street" within the band, while "Smith", on
      // the first line above the band, is not.
      Assert.True(letter.IsFoundOnFirstPage("high street", new Rectangle(20, 52, 90, 5)));
      Assert.False(letter.IsFoundOnFirstPage("Smith", new Rectangle(20, 52, 90, 5)));
    }

    // Three 2-page letters; "Invoice" on the first page of each below the address, and on each second
    // page outside the keyword area.
    private static FenveviaClientLetterInfo ThreeLetters()
    {
      // Pages 1, 3 and 5 start a letter with "Customer N" and end their address block with
      // "Invoice"; pages 2, 4 and 6 hold only "Invoice continued".
      string[][] aPages = Enumerable.Range(1, 6).Select(p => p.IsOdd()
        ? new[] { "Customer " + p, "2 Road", "Town", "Invoice" } : new[] { "Invoice continued" }).ToArray();
      FenveviaClientLetterInfo letter = new FenveviaClientLetterInfo(NewPdf(aPages));
      letter.LoadFromPdfFile(false, null);
      return letter;
    }

    private static FenveviaClientSplitLetterInfo[] Split(Func<Action<FenveviaClientSplitLetterInfo[]>, FenveviaBackgroundSplitter> _Start)
    {
      FenveviaClientSplitLetterInfo[] aResult = null;
      ManualResetEvent done = new ManualResetEvent(false);
      // The callback stores the parts and sets the event; the splitter the factory returns is not
      // used.
      _Start(a => { aResult = a; done.Set(); });
      // The test fails if the splitter has not called back within 20 seconds.
      Assert.True(done.WaitOne(20000));
      return aResult;
    }

    private static void AssertThreeLetters(FenveviaClientSplitLetterInfo[] _aSplits)
    {
      Assert.Equal(3, _aSplits.Length);
      // A template with only an address box is enough for LoadAddress.
      FenveviaClientTemplateInfo t = new FenveviaClientTemplateInfo { AddressBox = BOX };
      for(int i = 0; i < 3; i++)
      {
        Assert.Equal(2, _aSplits[i].Pages);
        _aSplits[i].LoadAddress(t);
        // Part i starts on page 2i + 1 (part 1 gives Customer 3), and "Invoice" inside BOX counts
        // as a fourth address line.
        Assert.Equal("Customer " + (2 * i + 1) + ", 2 Road, Town, Invoice", _aSplits[i].Address.ToString(", "));
      }
    }

    [Fact]
    public void Splitter_EverySides_GivesLettersWithTheirOwnAddress()
    {
      FenveviaClientLetterInfo letter = ThreeLetters();
      // Splitting every 2 pages; progress reports are ignored.
      AssertThreeLetters(Split(f => new FenveviaBackgroundSplitter(letter, 2, n => { }, f)));
    }

    [Fact]
    public void Splitter_ByKeywordInArea_StartsALetterWhereFound()
    {
      FenveviaClientLetterInfo letter = ThreeLetters();
      // Splitting wherever "Invoice" appears in the area must give the same three letters as
      // splitting every 2 pages.
      AssertThreeLetters(Split(f => new FenveviaBackgroundSplitter(letter, "Invoice", new Rectangle(20, 62, 90, 5), n => { }, f)));
    }

    [Fact]
    public void ExtractLetterInfo_WritesTheRangeToASplitFileInTheCache()
    {
      FenveviaClientLetterInfo letter = ThreeLetters();
      // Start at page 3 and take 2 pages, as the "pages 3-4" title and the checks below show.
      FenveviaClientSplitLetterInfo split = new FenveviaClientSplitLetterInfo(letter.PdfFileName, 3, 2, "Letter 2 (pages 3-4)");
      FenveviaClientLetterInfo extracted = split.ExtractLetterInfo();
      // A letter info made from an empty path gives the default cache folder, which is where the
      // extracted file is written.
      Assert.Equal(new FenveviaClientLetterInfo("").CachePath, Path.GetDirectoryName(extracted.PdfFileName));
      Assert.Contains("_split", Path.GetFileName(extracted.PdfFileName));
      Assert.Equal(2, extracted.Pages);
      Assert.True(extracted.IsFoundOnFirstPage("Customer 3", BOX));
    }
  }
}
