using System;
using System.Collections.Generic;
using Raldator.LibUtils;

namespace Raldator.ClientLibUtils
{
  /// <summary>
  /// The client's side of the web service (HTTP POST to Url/Method, form fields in, XML out).
  /// </summary>
  public class FenveviaWebApiWrapper
  {
    public string Url { get; private set; }
    public int ClientOptions { get; private set; }
    public int MinAddressLines { get; private set; }

    public FenveviaWebApiWrapper(ProductSettings.Feature _Feature, string _sUrl)
    {
      throw new NotImplementedException();
    }

    public bool Login(string _sUsername, string _sPassword) { throw new NotImplementedException(); }

    public List<FenveviaClientBackgroundInfo> GetBackgrounds() { throw new NotImplementedException(); }

    public List<FenveviaClientTemplateInfo> GetTemplates() { throw new NotImplementedException(); }

    public Dictionary<string, decimal> GetUserPricing(string _sUsername) { throw new NotImplementedException(); }

    public string[] GetBackgroundForms(string _sName, ref bool _bSplit) { throw new NotImplementedException(); }

    public string GetPreviewForm(FenveviaClientLetterInfo _Letter, FenveviaClientTemplateInfo _Template, int _nFlags) { throw new NotImplementedException(); }

    public string GetMailingPrice(bool _bFirstClass, bool _bColour, bool _bSimplex, string[] _aAddresses, int[] _aSides, int _nPaper) { throw new NotImplementedException(); }

    public void PostLetter(FenveviaClientLetterInfo _Letter, FenveviaClientTemplateInfo _Template, int _nFlags, string _sReference) { throw new NotImplementedException(); }
  }
}
