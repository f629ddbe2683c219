using System;
using System.IO;
using System.Net;
using Raldator.LibUtils;

namespace Raldator.ClientLibUtils
{
  /// <summary>
  /// A letterhead with the client's downloaded copies of its PDFs.
  /// </summary>
  public class FenveviaClientBackgroundInfo : FenveviaBackgroundInfo
  {
    public string BackgroundPdfFileName { get; set; }
    public string ContinuationPdfFileName { get; set; }

    /// <summary>
    /// True when this version's PDFs have not been downloaded; when they have, the file names are
    /// set to them (a list fresh from the service has none yet).
    /// </summary>
    public bool NeedsNewDownload()
    {
      string sBase = GetDownloadBaseName();
      if(!File.Exists(sBase + "_background.pdf") || !File.Exists(sBase + "_continuation.pdf"))
        return true;
      BackgroundPdfFileName = sBase + "_background.pdf";
      ContinuationPdfFileName = sBase + "_continuation.pdf";
      return false;
    }

    /// <summary>
    /// Downloads the background and continuation PDFs into the user's backgrounds folder, named by
    /// the background's name and version.
    /// </summary>
    public void Save(string _sBackgroundUrl, string _sContinuationUrl)
    {
      string sBase = GetDownloadBaseName();
      FenveviaTracer.Trace("() - '{0}' version {1} from {2}", Name, Version, _sBackgroundUrl);
      Utils.CreateDirectoryIfNotExists(Path.GetDirectoryName(sBase));
      using(WebClient wc = new WebClient())
      {
        wc.DownloadFile(_sBackgroundUrl, sBase + "_background.pdf");
        wc.DownloadFile(_sContinuationUrl, sBase + "_continuation.pdf");
      }
      BackgroundPdfFileName = sBase + "_background.pdf";
      ContinuationPdfFileName = sBase + "_continuation.pdf";
    }

    private string GetDownloadBaseName()
    {
      return Path.Combine(ProductSettings.UserDataFolder, "backgrounds", string.Join("_", Name.Split(Path.GetInvalidFileNameChars())) + "_v" + Version);
    }

    /// <summary>
    /// Saves the background as _sName in the user's data folder; null removes the saved one.
    /// </summary>
    public static void Serialize(FenveviaClientBackgroundInfo _Background, string _sName)
    {
      FenveviaTracer.Trace("() - '{0}' to {1}", _Background == null ? "" : _Background.Name, _sName);
      ClientUtils.SaveUserData(_Background, _sName);
    }

    /// <summary>
    /// The background saved as _sName, or null when there is none.
    /// </summary>
    public static FenveviaClientBackgroundInfo Deserialize(string _sName)
    {
      return ClientUtils.LoadUserData<FenveviaClientBackgroundInfo>(_sName);
    }
  }
}
