// Stand-in for the product's web service, which can't be had: it answers the print client's calls
// the .asmx HTTP-POST way (POST /webservice/api.asmx/<Method>, form fields in, XML out; a refusal is
// an HTTP 500 with <Error><Code/><Message/><Warning/></Error>) from the users, templates, backgrounds and
// prices in data/service.xml, and keeps the letters it accepts in an outbox folder.
using System;
using System.Collections.Generic;
using System.Collections.Specialized;
using System.Globalization;
using System.IO;
using System.Linq;
using System.Net;
using System.Text;
using System.Text.RegularExpressions;
using System.Threading;
using System.Xml.Linq;
using iTextSharp.text;
using iTextSharp.text.pdf;

namespace WebService
{
  /// <summary>
  /// A refusal: Code is one of the client's FenveviaPostLetterException.ErrorCodes names; a
  /// Warning is one the user may override.
  /// </summary>
  public class ServiceException : Exception
  {
    public string Code { get; private set; }
    public bool Warning { get; private set; }

    public ServiceException(string _sCode, string _sMsg, bool _bWarning = false) : base(_sMsg) { Code = _sCode; Warning = _bWarning; }
  }

  public class WebServer
  {
    private const string API = "/webservice/api.asmx/", BACKGROUNDS = "/webservice/backgrounds/";
    private static readonly Regex m_rxPostcode = new Regex(@"\b([A-Z]{1,2}[0-9][A-Z0-9]? ?[0-9][A-Z]{2}|GIR ?0AA)\b", RegexOptions.IgnoreCase);

    private class Session { public XElement User; public DateTime Started; }

    private readonly HttpListener m_Listener = new HttpListener();
    private readonly Dictionary<string, Session> m_Sessions = new Dictionary<string, Session>();
    private readonly XElement m_Data;
    private readonly string m_sDataFolder;
    private readonly TimeSpan m_tsTimeout;

    public string Outbox { get; private set; }

    /// <summary>
    /// _nTimeoutSeconds 0 takes SessionTimeoutSeconds from the data.
    /// </summary>
    public WebServer(int _nPort, string _sOutbox, int _nTimeoutSeconds)
    {
      m_sDataFolder = Path.Combine(AppDomain.CurrentDomain.BaseDirectory, "data");
      m_Data = XElement.Load(Path.Combine(m_sDataFolder, "service.xml"));
      m_tsTimeout = TimeSpan.FromSeconds(_nTimeoutSeconds > 0 ? _nTimeoutSeconds : (int)m_Data.Attribute("SessionTimeoutSeconds"));
      Outbox = Path.GetFullPath(_sOutbox);
      Directory.CreateDirectory(Outbox);
      m_Listener.Prefixes.Add(string.Format("http://127.0.0.1:{0}/", _nPort));
    }

    public void Start()
    {
      m_Listener.Start();
      new Thread(() =>
      {
        try
        {
          while(m_Listener.IsListening)
          {
            HttpListenerContext ctx = m_Listener.GetContext();
            ThreadPool.QueueUserWorkItem(_ => Handle(ctx));
          }
        }
        catch(Exception) { }  // the listener was stopped
      }) { IsBackground = true }.Start();
    }

    public void Stop() { m_Listener.Close(); }

    private void Handle(HttpListenerContext _Ctx)
    {
      string sPath = _Ctx.Request.Url.AbsolutePath;
      try
      {
        if(sPath.StartsWith(API) && _Ctx.Request.HttpMethod == "POST")
        {
          string sBody;
          using(StreamReader sr = new StreamReader(_Ctx.Request.InputStream, Encoding.UTF8))
            sBody = sr.ReadToEnd();
          NameValueCollection form = new NameValueCollection();
          foreach(string s in sBody.Split(new[] { '&' }, StringSplitOptions.RemoveEmptyEntries))
          {
            int n = s.IndexOf('=');
            form.Add(WebUtility.UrlDecode(n < 0 ? s : s.Substring(0, n)), n < 0 ? "" : WebUtility.UrlDecode(s.Substring(n + 1)));
          }
          string sMethod = sPath.Substring(API.Length);
          Console.WriteLine("{0:T} {1}", DateTime.Now, sMethod);
          Reply(_Ctx, 200, "text/xml; charset=utf-8", Encoding.UTF8.GetBytes(Call(sMethod, form, _Ctx.Request.Url).ToString()));
        }
        else if(sPath.StartsWith("/Client_help/"))
          Reply(_Ctx, 200, "text/html", File.ReadAllBytes(Path.Combine(m_sDataFolder, "Client_help", Path.GetFileName(sPath))));
        else if(sPath.StartsWith(BACKGROUNDS))
        {
          // BACKGROUNDS<name>/background.pdf or /continuation.pdf
          string[] a = sPath.Substring(BACKGROUNDS.Length).Split('/');
          Reply(_Ctx, 200, "application/pdf", MakeBackground(FindBackground(Uri.UnescapeDataString(a[0])), a[1] == "continuation.pdf"));
        }
        else
          Reply(_Ctx, 404, "text/plain", Encoding.UTF8.GetBytes("Not found"));
      }
      catch(Exception ex)
      {
        ServiceException sex = ex as ServiceException;
        XElement err = new XElement("Error", new XElement("Code", sex != null ? sex.Code : "ServerError"), new XElement("Message", ex.Message),
          new XElement("Warning", sex != null && sex.Warning));
        Console.WriteLine("{0:T} {1} refused: {2}", DateTime.Now, sPath, ex.Message);
        try { Reply(_Ctx, 500, "text/xml; charset=utf-8", Encoding.UTF8.GetBytes(err.ToString())); }
        catch(Exception) { }
      }
    }

    private static void Reply(HttpListenerContext _Ctx, int _nStatus, string _sType, byte[] _aBody)
    {
      _Ctx.Response.StatusCode = _nStatus;
      _Ctx.Response.ContentType = _sType;
      _Ctx.Response.ContentLength64 = _aBody.Length;
      _Ctx.Response.OutputStream.Write(_aBody, 0, _aBody.Length);
      _Ctx.Response.Close();
    }

    private XElement Call(string _sMethod, NameValueCollection _Form, Uri _Url)
    {
      if(_sMethod == "Login")
        return Login(_Form["username"] ?? "", _Form["password"] ?? "");

      XElement user = CheckSession(_Form["ticket"]);
      int nFlags;
      int.TryParse(_Form["flags"], out nFlags);
      switch(_sMethod)
      {
        case "GetBackgrounds":
          return new XElement("Backgrounds", m_Data.Element("Backgrounds").Elements().Select(b =>
            new XElement("Background", b.Attribute("Name"), b.Attribute("Version"))));
        case "GetTemplates":
          return new XElement("Templates", m_Data.Element("Templates").Elements());
        case "GetUserPricing":
          XElement u = (_Form["username"] ?? "").Length == 0 ? user : FindUser(_Form["username"]);
          return new XElement("Pricing", u != null && u.Element("Pricing") != null ? u.Element("Pricing").Elements() : null);
        case "GetBackgroundForms":
          string sBase = _Url.GetLeftPart(UriPartial.Authority) + BACKGROUNDS + Uri.EscapeDataString(FindBackground(_Form["name"]).Attribute("Name").Value) + "/";
          return new XElement("BackgroundForms", new XAttribute("Split", true),
            new XElement("Url", sBase + "background.pdf"), new XElement("Url", sBase + "continuation.pdf"));
        case "GetMailingPrice":
          if((_Form["paper"] ?? "") != "1")
            throw new ServiceException("ServerError", "Unsupported paper " + _Form["paper"]);
          return new XElement("MailingPrice", "£" + GetPrice(user, nFlags, (_Form.GetValues("sides") ?? new string[0]).Select(int.Parse)).ToString("0.00", CultureInfo.InvariantCulture));
        case "GetPreviewForm":
          return new XElement("PreviewForm", Convert.ToBase64String(StampBackgrounds(FindTemplate(_Form["template"]), nFlags, Convert.FromBase64String(_Form["pdf"] ?? ""))));
        case "PostLetter":
          return PostLetter(user, FindTemplate(_Form["template"]), nFlags, _Form["submitcode"] ?? "", _Form["address"] ?? "", _Form["reference"] ?? "", Convert.FromBase64String(_Form["pdf"] ?? ""));
      }
      throw new ServiceException("ServerError", "Unknown method " + _sMethod);
    }

    /// <summary>
    /// Opens a session: the reply carries its ticket and the user's settings.
    /// </summary>
    private XElement Login(string _sUser, string _sPassword)
    {
      XElement user = FindUser(_sUser);
      if(user == null || (string)user.Attribute("Password") != _sPassword)
        throw new ServiceException("NotLoggedIn", "Unknown user name or wrong password: not logged in");
      string sTicket = Guid.NewGuid().ToString("N");
      lock(m_Sessions)
        m_Sessions[sTicket] = new Session { User = user, Started = DateTime.Now };
      return new XElement("Login", new XElement("Ticket", sTicket), new XElement("ClientOptions", (string)user.Attribute("ClientOptions")),
        new XElement("MinAddressLines", (string)user.Attribute("MinAddressLines")));
    }

    private XElement CheckSession(string _sTicket)
    {
      Session s;
      lock(m_Sessions)
        if(_sTicket == null || !m_Sessions.TryGetValue(_sTicket, out s))
          throw new ServiceException("NotLoggedIn", "You are not logged in");
      if(DateTime.Now - s.Started > m_tsTimeout)
        throw new ServiceException("NotLoggedIn", "Your session has timed out: please log in again");
      return s.User;
    }

    private XElement FindUser(string _sName)
    {
      return m_Data.Element("Users").Elements().FirstOrDefault(u => string.Equals((string)u.Attribute("Name"), _sName, StringComparison.OrdinalIgnoreCase));
    }

    private XElement FindTemplate(string _sTitle)
    {
      XElement t = m_Data.Element("Templates").Elements().FirstOrDefault(e => (string)e.Attribute("Title") == _sTitle);
      if(t == null)
        throw new ServiceException("InvalidTemplate", "Unknown template '" + _sTitle + "'");
      return t;
    }

    private XElement FindBackground(string _sName)
    {
      XElement b = m_Data.Element("Backgrounds").Elements().FirstOrDefault(e => (string)e.Attribute("Name") == _sName);
      if(b == null)
        throw new ServiceException("ServerError", "Unknown background '" + _sName + "'");
      return b;
    }

    /// <summary>
    /// The letters' total, each priced from its side count as service.xml describes (the addresses
    /// sent with them do not change the price here).
    /// </summary>
    private decimal GetPrice(XElement _User, int _nFlags, IEnumerable<int> _Sides)
    {
      XElement pricing = _User.Element("Pricing") ?? m_Data.Element("DefaultPricing");
      Func<string, decimal> price = n => (decimal?)pricing.Elements().FirstOrDefault(p => (string)p.Attribute("Name") == n)?.Attribute("Value") ?? 0m;
      decimal total = 0;
      foreach(int nSides in _Sides)
      {
        int nSheets = (_nFlags & 0x4) != 0 ? nSides : (nSides + 1) / 2;
        total += price("BasePrice") + price("PerSheet") * nSheets + price("PerSide") * nSides;
        if((_nFlags & 0x1) != 0)
          total += price("FirstClass");
        if((_nFlags & 0x2) != 0)
          total += price("Colour") * nSides;
      }
      return total;
    }

    /// <summary>
    /// A letterhead page: a band of the background's colour with its name (and, on the first page,
    /// its subtext) across the top.
    /// </summary>
    private static byte[] MakeBackground(XElement _Bg, bool _bContinuation)
    {
      Rectangle rc = (string)_Bg.Attribute("Paper") == "A4L" ? new Rectangle(PageSize.A4.Height, PageSize.A4.Width) : PageSize.A4;
      float mm = 72f / 25.4f, fBand = (_bContinuation ? 10 : 30) * mm;
      using(MemoryStream ms = new MemoryStream())
      {
        Document doc = new Document(rc, 0, 0, 0, 0);
        PdfWriter writer = PdfWriter.GetInstance(doc, ms);
        doc.Open();
        PdfContentByte cb = writer.DirectContent;
        System.Drawing.Color c = System.Drawing.ColorTranslator.FromHtml((string)_Bg.Attribute("Colour"));
        cb.SetRgbColorFill(c.R, c.G, c.B);
        cb.Rectangle(0, rc.Height - fBand, rc.Width, fBand);
        cb.Fill();
        BaseFont bold = BaseFont.CreateFont(BaseFont.HELVETICA_BOLD, BaseFont.CP1252, false);
        cb.BeginText();
        cb.SetRgbColorFill(255, 255, 255);
        cb.SetFontAndSize(bold, _bContinuation ? 10 : 22);
        cb.SetTextMatrix(15 * mm, rc.Height - (_bContinuation ? 6.5f : 15) * mm);
        cb.ShowText((string)_Bg.Attribute("Text"));
        if(!_bContinuation)
        {
          cb.SetFontAndSize(BaseFont.CreateFont(BaseFont.HELVETICA, BaseFont.CP1252, false), 10);
          cb.SetTextMatrix(15 * mm, rc.Height - 24 * mm);
          cb.ShowText((string)_Bg.Attribute("Subtext"));
        }
        cb.EndText();
        doc.Close();
        return ms.ToArray();
      }
    }

    /// <summary>
    /// The letter with the template's background under page 1 and its continuation under the later
    /// pages; in duplex only the fronts of sheets (odd pages) get one.
    /// </summary>
    private byte[] StampBackgrounds(XElement _Template, int _nFlags, byte[] _aPdf)
    {
      XElement bg = FindBackground((string)_Template.Attribute("BackgroundName"));
      PdfReader letter = new PdfReader(_aPdf), first = new PdfReader(MakeBackground(bg, false)), cont = new PdfReader(MakeBackground(bg, true));
      using(MemoryStream ms = new MemoryStream())
      {
        PdfStamper stamper = new PdfStamper(letter, ms);
        PdfImportedPage pFirst = stamper.GetImportedPage(first, 1), pCont = stamper.GetImportedPage(cont, 1);
        for(int p = 1; p <= letter.NumberOfPages; p++)
          if((_nFlags & 0x4) != 0 || p % 2 == 1)
            stamper.GetUnderContent(p).AddTemplate(p == 1 ? pFirst : pCont, 0, 0);
        stamper.Close();
        return ms.ToArray();
      }
    }

    /// <summary>
    /// Checks the address unless the flags skip the checks (0x10 lines and postcode, 0x20 the
    /// additional address), then keeps the letter and its details in the outbox. A fault is a
    /// warning or a refusal as the user's AddressWarnings says; only a warning may be skipped.
    /// </summary>
    private XElement PostLetter(XElement _User, XElement _Template, int _nFlags, string _sSubmitCode, string _sAddress, string _sReference, byte[] _aPdf)
    {
      string[] aLines = _sAddress.Split('\n').Select(l => l.Trim()).Where(l => l.Length > 0).ToArray();
      int nMin = (int)_User.Attribute("MinAddressLines");
      bool bWarning = (bool)_User.Attribute("AddressWarnings");
      if((_nFlags & 0x10) == 0 || !bWarning)
      {
        if(aLines.Length < nMin)
          throw new ServiceException("InvalidAddressLines", string.Format("The address has {0} lines; at least {1} are needed", aLines.Length, nMin), bWarning);
        string sLast = aLines.LastOrDefault() ?? "";
        if(!Regex.IsMatch(sLast, "^" + m_rxPostcode + "$", RegexOptions.IgnoreCase))
          throw new ServiceException("InvalidPostcode", "The last line of the address is not a valid postcode: " + sLast, bWarning);
      }
      if(((_nFlags & 0x20) == 0 || !bWarning) && m_rxPostcode.Matches(_sAddress).Count > 1)
        throw new ServiceException("AdditionalAddress", "The address area holds more than one postcode", bWarning);

      int nPages = new PdfReader(_aPdf).NumberOfPages;

      string sName = Regex.Replace(_sSubmitCode.Length > 0 ? _sSubmitCode : Guid.NewGuid().ToString("N"), @"[^\w\-]", "_");
      lock(m_Sessions)
      {
        for(int n = 2; File.Exists(Path.Combine(Outbox, sName + ".pdf")); n++)
          sName = Regex.Replace(sName, @"(_\d+)?$", "_" + n);
        File.WriteAllBytes(Path.Combine(Outbox, sName + ".pdf"), _aPdf);
      }
      new XElement("Letter", new XElement("User", (string)_User.Attribute("Name")), new XElement("Template", (string)_Template.Attribute("Title")),
        new XElement("Flags", _nFlags), new XElement("FirstClass", (_nFlags & 0x1) != 0), new XElement("Colour", (_nFlags & 0x2) != 0),
        new XElement("Simplex", (_nFlags & 0x4) != 0), new XElement("SubmitCode", _sSubmitCode), new XElement("Reference", _sReference),
        new XElement("Pages", nPages), new XElement("Address", _sAddress), new XElement("Posted", DateTime.Now.ToString("s")))
        .Save(Path.Combine(Outbox, sName + ".xml"));
      Console.WriteLine("{0:T} posted {1}", DateTime.Now, sName);
      return new XElement("PostLetter", new XElement("SubmitCode", _sSubmitCode));
    }
  }
}
