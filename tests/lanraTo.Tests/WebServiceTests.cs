using System;
using System.IO;
using System.Linq;
using System.Net;
using System.Net.Sockets;
using System.Threading;
using Raldator;
using Raldator.ClientLibUtils;
using Raldator.LibUtils;
using UglyToad.PdfPig;
using WebService;
using Xunit;

namespace lanraTo.Tests
{
  /// <summary>
  /// The client's wrapper against the stand-in web service, run in-process on a free port.
  /// Users in stubs/WebService/data/service.xml: demo/demo123 (2 address lines), strict/strict123 (3),
  /// both with address faults as warnings; refuse/refuse123 (3) with address faults refused.
  /// </summary>
  public class WebServiceTests : IDisposable
  {
    private readonly string m_sOutbox = Path.Combine(TestFolder.Root, Guid.NewGuid().ToString("N"));
    private readonly WebServer m_Server;
    private readonly string m_sUrl;

    public WebServiceTests()
    {
      m_Server = StartServer(m_sOutbox, 0, out m_sUrl);
    }

    public void Dispose()
    {
      m_Server.Stop();
      Directory.Delete(m_sOutbox, true);
    }

    /// <summary>The stand-in service on a free port, its letters posted into _sOutbox.</summary>
    internal static WebServer StartServer(string _sOutbox, int _nTimeout, out string _sUrl)
    {
      // Binding to port 0 lets the system pick a free port. The listener is stopped at once so
      // that WebServer can bind that port itself.
      TcpListener l = new TcpListener(IPAddress.Loopback, 0);
      l.Start();
      int nPort = ((IPEndPoint)l.LocalEndpoint).Port;
      l.Stop();
      WebServer server = new WebServer(nPort, _sOutbox, _nTimeout);
      server.Start();
      _sUrl = "http://127.0.0.1:" + nPort + "/webservice/api.asmx";
      return server;
    }

    private FenveviaWebApiWrapper LoggedIn(string _sUser)
    {
      FenveviaWebApiWrapper api = new FenveviaWebApiWrapper(ProductSettings.Feature.PrintClient, m_sUrl);
      Assert.True(api.Login(_sUser, _sUser + "123"));
      return api;
    }

    private FenveviaClientLetterInfo Letter(int _nPages)
    {
      // Each page carries a single line of text, so the letter's address block has only one line.
      string[][] pages = Enumerable.Range(1, _nPages).Select(p => new[] { "Page " + p }).ToArray();
      return new FenveviaClientLetterInfo(TestPdf.Create(Path.Combine(m_sOutbox, "in", Guid.NewGuid().ToString("N") + ".pdf"), pages));
    }

    [Fact]
    public void Login_RefusesWrongPassword_AcceptsRightOne_WithUserSettings()
    {
      FenveviaWebApiWrapper api = new FenveviaWebApiWrapper(ProductSettings.Feature.PrintClient, m_sUrl);
      Assert.False(api.Login("strict", "wrong"));
      Assert.True(api.Login("strict", "strict123"));
      // These settings come from the user's entry in the service data; strict requires three
      // address lines.
      Assert.Equal(3, api.MinAddressLines);
      Assert.Equal(16, api.ClientOptions);
    }

    [Fact]
    public void CallWithoutLogin_SaysNotLoggedIn()
    {
      FenveviaWebApiWrapper api = new FenveviaWebApiWrapper(ProductSettings.Feature.PrintClient, m_sUrl);
      // ThrowsAny is used because only the message, not the exception type, is checked.
      Exception ex = Assert.ThrowsAny<Exception>(() => api.GetTemplates());
      Assert.Contains("not logged in", ex.Message);
    }

    [Fact]
    public void OldSession_SaysTimedOut()
    {
      string sUrl;
      // A second server with timeout 1 shares this test's outbox. Sleeping 1.5 s lets the login
      // lapse before the post, and finally stops the server even when an assertion fails.
      WebServer server = StartServer(m_sOutbox, 1, out sUrl);
      try
      {
        FenveviaWebApiWrapper api = new FenveviaWebApiWrapper(ProductSettings.Feature.PrintClient, sUrl);
        Assert.True(api.Login("demo", "demo123"));
        Thread.Sleep(1500);
        FenveviaPostLetterException ex = Assert.Throws<FenveviaPostLetterException>(() => api.PostLetter(Letter(1), new FenveviaClientTemplateInfo { Title = "Blue Letterhead" }, 0x10, ""));
        Assert.Contains("has timed out", ex.Message);
      }
      finally
      {
        server.Stop();
      }
    }

    [Fact]
    public void TemplatesAndBackgrounds_ComeFromData_AndNewVersionIsDownloaded()
    {
      FenveviaWebApiWrapper api = LoggedIn("demo");
      FenveviaClientTemplateInfo landscape = api.GetTemplates().Single(t => t.Title == "Landscape Notice");
      // The file names are relative, so the round trip writes into the current directory. The
      // deserialised copy is the one that gets checked.
      FenveviaClientTemplateInfo.Serialize(landscape, "test.tpi");
      FenveviaClientTemplateInfo tpi = FenveviaClientTemplateInfo.Deserialize("test.tpi");
      Assert.Equal(FenveviaPaperOrientation.TALL, tpi.Paper.Orientation);
      Assert.Equal(new System.Drawing.Rectangle(20, 45, 90, 40), tpi.AddressBox);
      Assert.Equal(3, tpi.MaxSheets);

      FenveviaClientBackgroundInfo bgi = (FenveviaClientBackgroundInfo)FenveviaBackgroundInfo.Find(api.GetBackgrounds().ToArray(), landscape.BackgroundName);
      bgi.Version = new Random().Next(1000, int.MaxValue);  // a version this machine has never downloaded
      Assert.True(bgi.NeedsNewDownload());
      bool bSplit = false;
      // Save is given the two URLs the service returns. After that, and a serialise round trip,
      // the saved version no longer needs a download.
      string[] urls = api.GetBackgroundForms(bgi.Name, ref bSplit);
      bgi.Save(urls[0], urls[1]);
      FenveviaClientBackgroundInfo.Serialize(bgi, "test.bgi");
      FenveviaClientBackgroundInfo saved = FenveviaClientBackgroundInfo.Deserialize("test.bgi");
      Assert.False(saved.NeedsNewDownload());
      Assert.Equal(bgi.ContinuationPdfFileName, saved.ContinuationPdfFileName);
      using(PdfDocument doc = PdfDocument.Open(saved.BackgroundPdfFileName))
        Assert.True(doc.GetPage(1).Width > doc.GetPage(1).Height);
      FenveviaClientBackgroundInfo.Serialize(null, "test.bgi");
      Assert.Null(FenveviaClientBackgroundInfo.Deserialize("test.bgi"));
    }

    [Fact]
    public void Post_AddressWarning_ArrivesAsWarning_AndSkippingTheCheckPosts()
    {
      FenveviaWebApiWrapper api = LoggedIn("strict");
      FenveviaClientLetterInfo letter = Letter(1);
      letter.SubmitCode = Utils.CreateSubmitCode(ProductSettings.Feature.PrintClient);
      FenveviaClientTemplateInfo t = new FenveviaClientTemplateInfo { Title = "Blue Letterhead" };
      // The letter's single address line is short of strict's three, and strict treats address
      // faults as warnings, so the post stops with a warning rather than a refusal.
      FenveviaPostLetterException ex = Assert.Throws<FenveviaPostLetterException>(() => api.PostLetter(letter, t, 0, ""));
      Assert.Equal(FenveviaPostLetterException.ErrorCodes.InvalidAddressLines, ex.Code);
      Assert.True(ex.Warning);

      // With 0x10|0x2 as the options, the same letter is accepted and lands as a PDF and an XML
      // named by its submit code; the XML records Colour as true.
      api.PostLetter(letter, t, 0x10 | 0x2, "ref 1");
      Assert.True(File.Exists(Path.Combine(m_sOutbox, letter.SubmitCode + ".pdf")));
      Assert.Contains("<Colour>true</Colour>", File.ReadAllText(Path.Combine(m_sOutbox, letter.SubmitCode + ".xml")));
    }

    [Fact]
    public void Poster_SendsLetterWithAttachments_SplitItems_AndReportsRefusals()
    {
      FenveviaClientTemplateInfo t = LoggedIn("demo").GetTemplates().Single(x => x.Title == "Blue Letterhead");
      string sDir = Path.Combine(m_sOutbox, "in");
      // A three-page letter with a four-line address on page 1, which meets demo's two-line
      // minimum.
      FenveviaClientLetterInfo letter = new FenveviaClientLetterInfo(TestPdf.Create(Path.Combine(sDir, "letter.pdf"),
        new[] { "Mr A Smith", "1 High St", "London", "SW1A 1AA" }, new[] { "p2" }, new[] { "p3" }));
      letter.LoadFromPdfFile(false, null);
      FenveviaClientLetterInfo attachment = Letter(2);
      attachment.LoadFromPdfFile(false, null);

      letter.SubmitCode = "poster-1";
      // Each poster constructor takes a completion callback. These lambdas forward only its
      // exception argument, which is null when the post succeeded.
      Assert.Null(Post(cb => new FenveviaBackgroundPoster(letter, t, new[] { attachment }, 0, "", null, LoggedIn("demo"), (l, a, plex) => cb(plex))));
      using(PdfDocument doc = PdfDocument.Open(Path.Combine(m_sOutbox, "poster-1.pdf")))
        Assert.Equal(6, doc.NumberOfPages);  // 3 letter pages, a blank back, 2 attachment pages
      Assert.Contains("SW1A 1AA", File.ReadAllText(Path.Combine(m_sOutbox, "poster-1.xml")));

      // Two split items from the same PDF: page 1 carries the full address, and page 2 carries
      // only the single line p2.
      FenveviaClientSplitLetterInfo[] items = { new FenveviaClientSplitLetterInfo(letter.PdfFileName, 1, 1, "1"), new FenveviaClientSplitLetterInfo(letter.PdfFileName, 2, 2, "2") };
      Assert.Null(Post(cb => new FenveviaBackgroundPoster(items, 0, t, null, 0x4, "", null, "poster-2", LoggedIn("demo"), (a, i, at, plex) => cb(plex))));
      Assert.True(File.Exists(Path.Combine(m_sOutbox, "poster-2.pdf")));

      // Starting at item 1 under the refuse user, the one-line p2 address is refused outright,
      // with no warning and nothing written to the outbox.
      FenveviaPostLetterException refused = Post(cb => new FenveviaBackgroundPoster(items, 1, t, null, 0x4, "", null, "poster-3", LoggedIn("refuse"), (a, i, at, plex) => cb(plex)));
      Assert.Equal(FenveviaPostLetterException.ErrorCodes.InvalidAddressLines, refused.Code);
      Assert.False(refused.Warning);
      Assert.False(File.Exists(Path.Combine(m_sOutbox, "poster-3.pdf")));
      // Going on past a refused last item reaches the end of the batch: nothing more to post.
      Assert.Null(Post(cb => new FenveviaBackgroundPoster(items, 2, t, null, 0x4, "", null, "poster-4", LoggedIn("refuse"), (a, i, at, plex) => cb(plex))));
    }

    private static FenveviaPostLetterException Post(Action<Action<FenveviaPostLetterException>> _Start)
    {
      // Runs _Start with a callback that stores the exception and then signals the event. The 30 s
      // wait makes the test fail rather than hang if the callback never comes, and the result is
      // read only after the signal.
      FenveviaPostLetterException result = null;
      using(ManualResetEvent done = new ManualResetEvent(false))
      {
        _Start(plex => { result = plex; done.Set(); });
        Assert.True(done.WaitOne(30000));
      }
      return result;
    }
  }
}
