using System;
using System.Collections.Generic;
using System.IO;
using System.Linq;
using System.Net;
using System.Text;
using System.Xml.Linq;
using Raldator.LibUtils;

namespace Raldator.ClientLibUtils
{
  /// <summary>
  /// The client's side of the web service (HTTP POST to Url/Method, form fields in, XML out).
  /// A refusal (HTTP 500 with a code, a message and whether it is only a warning) is thrown as a
  /// FenveviaPostLetterException carrying them; an unreachable server stays a WebException.
  /// </summary>
  public class FenveviaWebApiWrapper
  {
    private string m_sTicket = "";

    public string Url { get; private set; }
    public int ClientOptions { get; private set; }
    public int MinAddressLines { get; private set; }

    /// <summary>
    /// An empty _sUrl takes the "WebService URL" the installer wrote to the common config.
    /// </summary>
    public FenveviaWebApiWrapper(ProductSettings.Feature _Feature, string _sUrl)
    {
      Url = _sUrl.NotEmpty() ? _sUrl : ClientUtils.OpenClientConfigSettings(_Feature, false)["WebService URL"];
      FenveviaTracer.Trace("() - url '{0}'", Url);
    }

    /// <summary>
    /// Opens a session; false when the service refuses the user name or password.
    /// </summary>
    public bool Login(string _sUsername, string _sPassword)
    {
      XElement reply;
      try
      {
        reply = Call("Login", "username", _sUsername, "password", _sPassword);
      }
      catch(FenveviaPostLetterException ex)
      {
        FenveviaTracer.Info(ex);
        if(ex.Code != FenveviaPostLetterException.ErrorCodes.NotLoggedIn)
          throw;
        return false;
      }
      m_sTicket = (string)reply.Element("Ticket");
      ClientOptions = (int)reply.Element("ClientOptions");
      MinAddressLines = (int)reply.Element("MinAddressLines");
      FenveviaTracer.Trace("() - '{0}' logged in, options {1}, min lines {2}", _sUsername, ClientOptions, MinAddressLines);
      return true;
    }

    public List<FenveviaClientBackgroundInfo> GetBackgrounds()
    {
      return Call("GetBackgrounds").Elements().Select(e =>
        new FenveviaClientBackgroundInfo { Name = (string)e.Attribute("Name"), Version = (int)e.Attribute("Version") }).ToList();
    }

    public List<FenveviaClientTemplateInfo> GetTemplates()
    {
      return Call("GetTemplates").Elements().Select(e => new FenveviaClientTemplateInfo
      {
        Title = (string)e.Attribute("Title"),
        BackgroundName = (string)e.Attribute("BackgroundName"),
        Paper = FenveviaPaperInfo.FromName((string)e.Attribute("Paper")),
        AddressBox = ((string)e.Attribute("AddressBox")).MakeRectangle(),
        AllowFirstClass = (bool)e.Attribute("AllowFirstClass"),
        AllowColour = (bool)e.Attribute("AllowColour"),
        AllowSimplex = (bool)e.Attribute("AllowSimplex"),
        DefaultFirstClass = (bool)e.Attribute("DefaultFirstClass"),
        DefaultColour = (bool)e.Attribute("DefaultColour"),
        DefaultSimplex = (bool)e.Attribute("DefaultSimplex"),
        SimpleAddressExtraction = (bool)e.Attribute("SimpleAddressExtraction"),
        MaxSheets = (int)e.Attribute("MaxSheets")
      }).ToList();
    }

    /// <summary>
    /// The user's prices by name ("BasePrice", ...); "" is the logged-in user. Empty when the user
    /// has no pricing of their own.
    /// </summary>
    public Dictionary<string, decimal> GetUserPricing(string _sUsername)
    {
      return Call("GetUserPricing", "username", _sUsername).Elements().ToDictionary(e => (string)e.Attribute("Name"), e => (decimal)e.Attribute("Value"));
    }

    /// <summary>
    /// The download addresses of the background's first-page and continuation PDFs.
    /// </summary>
    public string[] GetBackgroundForms(string _sName, ref bool _bSplit)
    {
      XElement reply = Call("GetBackgroundForms", "name", _sName);
      _bSplit = (bool)reply.Attribute("Split");
      return reply.Elements("Url").Select(e => e.Value).ToArray();
    }

    /// <summary>
    /// The letter as the service would print it, backgrounds stamped in: a base64 PDF.
    /// </summary>
    public string GetPreviewForm(FenveviaClientLetterInfo _Letter, FenveviaClientTemplateInfo _Template, int _nFlags)
    {
      return Call("GetPreviewForm", "template", _Template.Title, "flags", _nFlags.ToString(),
        "pdf", Convert.ToBase64String(File.ReadAllBytes(_Letter.PdfFileName))).Value;
    }

    /// <summary>
    /// The total for the letters, each priced by its address and side count, as text to show.
    /// </summary>
    public string GetMailingPrice(bool _bFirstClass, bool _bColour, bool _bSimplex, string[] _aAddresses, int[] _aSides, int _nPaper)
    {
      int nFlags = (_bFirstClass ? 0x1 : 0) | (_bColour ? 0x2 : 0) | (_bSimplex ? 0x4 : 0);
      List<string> fields = new List<string> { "flags", nFlags.ToString(), "paper", _nPaper.ToString() };
      for(int i = 0; i < _aSides.Length; i++)
        fields.AddRange(new[] { "address", _aAddresses[i], "sides", _aSides[i].ToString() });
      return Call("GetMailingPrice", fields.ToArray()).Value;
    }

    /// <summary>
    /// Hands the letter to the service; a refusal throws FenveviaPostLetterException with the
    /// service's code and message.
    /// </summary>
    public void PostLetter(FenveviaClientLetterInfo _Letter, FenveviaClientTemplateInfo _Template, int _nFlags, string _sReference)
    {
      FenveviaTracer.Trace("() - '{0}' code {1} flags 0x{2:X}", _Letter.PdfFileName, _Letter.SubmitCode, _nFlags);
      Call("PostLetter", "template", _Template.Title, "flags", _nFlags.ToString(), "submitcode", _Letter.SubmitCode ?? "",
        "address", _Letter.Address?.ToString("\n") ?? "", "reference", _sReference ?? "",
        "pdf", Convert.ToBase64String(File.ReadAllBytes(_Letter.PdfFileName)));
    }

    /// <summary>
    /// Posts the session ticket and the name/value pairs to Url/_sMethod and returns the reply.
    /// </summary>
    private XElement Call(string _sMethod, params string[] _aFields)
    {
      StringBuilder sb = new StringBuilder("ticket=" + WebUtility.UrlEncode(m_sTicket));
      for(int i = 0; i + 1 < _aFields.Length; i += 2)
        sb.Append("&" + WebUtility.UrlEncode(_aFields[i]) + "=" + WebUtility.UrlEncode(_aFields[i + 1]));
      byte[] aBody = Encoding.UTF8.GetBytes(sb.ToString());

      HttpWebRequest req = (HttpWebRequest)WebRequest.Create(Url.TrimEnd('/') + "/" + _sMethod);
      req.Method = "POST";
      req.ContentType = "application/x-www-form-urlencoded";
      req.ContentLength = aBody.Length;
      try
      {
        using(Stream s = req.GetRequestStream())
          s.Write(aBody, 0, aBody.Length);
        using(WebResponse res = req.GetResponse())
        using(Stream s = res.GetResponseStream())
          return XElement.Load(s);
      }
      catch(WebException ex)
      {
        HttpWebResponse res = ex.Response as HttpWebResponse;
        if(res == null || res.StatusCode != HttpStatusCode.InternalServerError)
          throw;
        XElement err;
        using(Stream s = res.GetResponseStream())
          err = XElement.Load(s);
        FenveviaPostLetterException.ErrorCodes code;
        if(!Enum.TryParse((string)err.Element("Code"), out code))
          code = FenveviaPostLetterException.ErrorCodes.Unknown;
        bool bWarning = (bool?)err.Element("Warning") ?? false;
        FenveviaTracer.Trace("() - {0} refused: {1} {2}{3}", _sMethod, code, (string)err.Element("Message"), bWarning ? " (warning)" : "");
        throw new FenveviaPostLetterException(code, (string)err.Element("Message"), "", bWarning);
      }
    }
  }
}
