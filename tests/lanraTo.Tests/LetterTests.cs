/*
 * Tests letter loading, page-size checks, preview images, appending attachments and Word-to-PDF
 * conversion against PDFs built on the fly by TestPdf. Each test instance works in its own folder
 * under TestFolder.Root, which Dispose deletes with everything in it. Load builds a letter of a
 * given paper size and page count and points the letter's CachePath at that folder, so anything
 * written there is removed by Dispose too. PdfReader is closed after each use so that the files
 * can be deleted.
 */
using System;
using System.Drawing;
using System.Linq;
using System.IO;
using iTextSharp.text.pdf;
using Raldator.ClientLibUtils;
using Raldator.LibUtils;
using Xunit;

namespace lanraTo.Tests
{
  public class LetterTests : IDisposable
  {
    /// <summary>
    /// xUnit makes a new instance for each test, so each test gets its own folder.
    /// </summary>
    private readonly string m_sFolder = Path.Combine(TestFolder.Root, Guid.NewGuid().ToString("N"));

    public void Dispose()
    {
      if(Directory.Exists(m_sFolder))
        Directory.Delete(m_sFolder, true);
    }

    /// <summary>
    /// Each page holds one line, "&lt;name&gt; page N", so pages differ and can be told apart.
    /// </summary>
    private FenveviaClientLetterInfo Load(string _sName, float _fWidth, float _fHeight, int _nPages)
    {
      string[][] aPages = new string[_nPages][];
      for(int i = 0; i < _nPages; i++)
        aPages[i] = new[] { _sName + " page " + (i + 1) };
      FenveviaClientLetterInfo li = new FenveviaClientLetterInfo(TestPdf.Create(Path.Combine(m_sFolder, _sName + ".pdf"), _fWidth, _fHeight, aPages));
      // CachePath is set before loading, so work files go into the folder that Dispose removes.
      li.CachePath = m_sFolder;
      li.LoadFromPdfFile(false, null);
      return li;
    }

    private static int CountPages(string _sPdf)
    {
      PdfReader reader = new PdfReader(_sPdf);
      int n = reader.NumberOfPages;
      // The reader is closed straight away so that Dispose can delete the file.
      reader.Close();
      return n;
    }

    /// <summary>
    /// A one-page A4 PDF that is a red square from 50 to 150 mm both ways.
    /// </summary>
    private string RedBackground(string _sName)
    {
      string sPath = TestPdf.Create(Path.Combine(m_sFolder, _sName + ".pdf"), new string[0]);
      PdfReader reader = new PdfReader(sPath);
      string sOut = Path.Combine(m_sFolder, _sName + "_red.pdf");
      using(FileStream fs = new FileStream(sOut, FileMode.Create))
      {
        PdfStamper stamper = new PdfStamper(reader, fs);
        PdfContentByte cb = stamper.GetOverContent(1);
        cb.SetRgbColorFill(255, 0, 0);
        // PDF y runs up from the bottom, so y = A4_HEIGHT − 150 mm puts the lower edge 150 mm from
        // the top and the 100 mm height puts the upper edge 50 mm from the top; x runs from 50 to
        // 150 mm.
        cb.Rectangle(TestPdf.Mm(50), TestPdf.A4_HEIGHT - TestPdf.Mm(150), TestPdf.Mm(100), TestPdf.Mm(100));
        cb.Fill();
        // Closing the stamper writes the output file; the stream and the reader are closed only
        // after that.
        stamper.Close();
      }
      reader.Close();
      return sOut;
    }

    [Fact]
    public void LoadFromPdfFile_ReadsPagesAndPaper()
    {
      FenveviaClientLetterInfo li = Load("letter", TestPdf.A4_WIDTH, TestPdf.A4_HEIGHT, 3);
      Assert.Equal(3, li.Pages);
      Assert.Equal("A4", li.Paper.ToString());
      Assert.Equal(FenveviaPaperOrientation.NORMAL, li.Paper.Orientation);

      // The same page with width and height swapped must report TALL.
      Assert.Equal(FenveviaPaperOrientation.TALL, Load("wide", TestPdf.A4_HEIGHT, TestPdf.A4_WIDTH, 1).Paper.Orientation);
    }

    [Fact]
    public void LoadFromPdfFile_A3_IsUnsupported()
    {
      // 841.89 × 1190.55 points is the A3 size; LoadFromPdfFile must refuse it.
      Assert.Throws<FenveviaUnsupportedPaperException>(() => Load("a3", 841.89f, 1190.55f, 1));
    }

    [Fact]
    public void CheckAllPageSizes_RefusesLandscapeAttachmentForUprightLetter()
    {
      FenveviaClientLetterInfo letter = Load("letter", TestPdf.A4_WIDTH, TestPdf.A4_HEIGHT, 1);
      // An upright A4 attachment for an upright A4 letter must pass without an exception.
      Load("upright", TestPdf.A4_WIDTH, TestPdf.A4_HEIGHT, 2).CheckAllPageSizes(letter.Paper);
      FenveviaClientLetterInfo wide = Load("wide", TestPdf.A4_HEIGHT, TestPdf.A4_WIDTH, 1);
      Assert.Throws<FenveviaDifferentPaperException>(() => wide.CheckAllPageSizes(letter.Paper));
    }

    [Fact]
    public void Preview_NameCoversEveryChoice_AndImageHasBackgroundWhereDue()
    {
      FenveviaClientLetterInfo li = Load("letter", TestPdf.A4_WIDTH, TestPdf.A4_HEIGHT, 2);
      FenveviaClientBackgroundInfo bgi = new FenveviaClientBackgroundInfo
      {
        Name = "Head", BackgroundPdfFileName = RedBackground("bg"), ContinuationPdfFileName = RedBackground("cont")
      };

      string sName = li.GetPreviewImageFileName(bgi, 1, true, true);
      Assert.Contains("_preview", Path.GetFileName(sName));
      // Each of the last four calls differs from the first in one argument only (the colour flag,
      // the simplex flag, no background, the page), so five distinct names show that every choice
      // is part of the cache name.
      Assert.Equal(5, new[] { sName, li.GetPreviewImageFileName(bgi, 1, true, false), li.GetPreviewImageFileName(bgi, 1, false, true),
        li.GetPreviewImageFileName(null, 1, true, true), li.GetPreviewImageFileName(bgi, 2, true, true) }.Distinct().Count());

      // The red square's middle, at 100 mm both ways, in the preview.
      Func<int, bool, bool, Color> centre = (nPage, bSimplex, bColour) =>
      {
        li.CreatePreviewImageFile(bgi, nPage, bSimplex, bColour, li.Paper);
        string sPng = li.GetPreviewImageFileName(bgi, nPage, bSimplex, bColour);
        byte[] aHead = new byte[4];
        using(FileStream fs = File.OpenRead(sPng))
          fs.Read(aHead, 0, 4);
        // The first four bytes must be the PNG signature.
        Assert.Equal(new byte[] { 0x89, (byte)'P', (byte)'N', (byte)'G' }, aHead);
        using(Bitmap bmp = new Bitmap(sPng))
          return bmp.GetPixel(bmp.Width * 100 / 210, (int)(bmp.Height * 100 / 297f));
      };

      Color c = centre(1, true, true);
      Assert.True(c.R > 200 && c.G < 60, "colour background " + c);
      c = centre(1, true, false);
      // In grey the red square turns into a grey with equal channels that is darker than the white
      // page.
      Assert.True(c.R == c.G && c.G == c.B && c.R < 200, "grey background " + c);
      c = centre(2, true, true);
      // On page 2 in simplex, the continuation background is drawn.
      Assert.True(c.R > 200 && c.G < 60, "simplex continuation " + c);
      c = centre(2, false, true);
      // In duplex, page 2 is the back of the sheet: no background, so the pixel stays light.
      Assert.True(c.R > 200 && c.G > 200, "duplex back of sheet has none " + c);
    }

    // The duplex layout, with a blank back before the attachment, is the poster test's.
    [Fact]
    public void AppendAttachmentsToFile_InSimplex_AddsNoBlankSide_AndLeavesTheOriginal()
    {
      FenveviaClientLetterInfo li = Load("letter", TestPdf.A4_WIDTH, TestPdf.A4_HEIGHT, 3);
      FenveviaClientLetterInfo attachment = Load("attachment", TestPdf.A4_WIDTH, TestPdf.A4_HEIGHT, 2);

      // The append works on a deep copy; the last assertion shows that the original file still has
      // its 3 pages.
      FenveviaClientLetterInfo copy = li.DeepCopy(true);
      copy.AppendAttachmentsToFile(new[] { attachment }, true);

      // Simplex: 3 + 2 pages with no blank side added gives 5, both in Pages and in the written
      // file.
      Assert.Equal(5, copy.Pages);
      Assert.Equal(5, CountPages(copy.PdfFileName));
      Assert.Equal(3, CountPages(li.PdfFileName));
    }

    [Fact]
    public void ConvertWordToPdf_RtfGivesOnePagePdf()
    {
      Directory.CreateDirectory(m_sFolder);
      string sRtf = Path.Combine(m_sFolder, "note.rtf");
      // A minimal RTF file with two paragraphs, short enough to fit on one page.
      File.WriteAllText(sRtf, @"{\rtf1\ansi{\fonttbl{\f0 Helvetica;}}\f0\fs24 Dear Sir,\par A short letter.\par}");
      string sPdf = Path.Combine(m_sFolder, "note.rtf.pdf");

      // The converter returns the output path it was given.
      Assert.Equal(sPdf, PdfConverter.ConvertWordToPdf(sRtf, sPdf));
      Assert.Equal(1, CountPages(sPdf));
    }

    [Fact]
    public void ConvertWordToPdf_Failure_ThrowsNamingTheFile()
    {
      IOException ex = Assert.Throws<IOException>(() => PdfConverter.ConvertWordToPdf(Path.Combine(m_sFolder, "missing.docx"), Path.Combine(m_sFolder, "missing.pdf")));
      // The message names the input by its file name only, in quotes.
      Assert.StartsWith("'missing.docx' could not be converted to PDF", ex.Message);
    }
  }
}
