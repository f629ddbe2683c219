using System;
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

    public bool NeedsNewDownload() { throw new NotImplementedException(); }

    public void Save(string _sBackgroundUrl, string _sContinuationUrl) { throw new NotImplementedException(); }

    public static void Serialize(FenveviaClientBackgroundInfo _Background, string _sName) { throw new NotImplementedException(); }

    public static FenveviaClientBackgroundInfo Deserialize(string _sName) { throw new NotImplementedException(); }
  }
}
