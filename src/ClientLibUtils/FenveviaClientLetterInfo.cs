using System;
using System.Drawing;
using System.IO;
using Raldator.LibUtils;

namespace Raldator.ClientLibUtils
{
  /// <summary>
  /// The letter the client previews and posts: a PDF in a cache folder, its previews beside it.
  /// </summary>
  public partial class FenveviaClientLetterInfo : FenveviaLetterInfo
  {
    public string CachePath { get; set; }
    public string SubmitCode { get; set; }
    public bool Simplex { get; set; }

    public FenveviaClientLetterInfo(string _sPdfFileName) : base(_sPdfFileName)
    {
      CachePath = Path.Combine(ProductSettings.UserDataFolder, "cache");
      Utils.CreateDirectoryIfNotExists(CachePath);
    }

    public void LoadFromPdfFile(bool _bLoadAddress, FenveviaClientTemplateInfo _Template) { throw new NotImplementedException(); }

    public void CheckAllPageSizes(FenveviaPaperInfo _Paper) { throw new NotImplementedException(); }

    public string GetPreviewImageFileName(FenveviaClientBackgroundInfo _BGI, int _nPage, bool _bSimplex, bool _bColour) { throw new NotImplementedException(); }

    public void CreatePreviewImageFile(FenveviaClientBackgroundInfo _BGI, int _nPage, bool _bSimplex, bool _bColour, FenveviaPaperInfo _Paper) { throw new NotImplementedException(); }

    public FenveviaClientLetterInfo DeepCopy(bool _bCopyFile) { throw new NotImplementedException(); }

    public void AppendAttachmentsToFile(FenveviaClientLetterInfo[] _aAttachments, bool _bSimplex) { throw new NotImplementedException(); }
  }
}
