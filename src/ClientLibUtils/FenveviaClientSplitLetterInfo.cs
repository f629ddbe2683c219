using System;

namespace Raldator.ClientLibUtils
{
  /// <summary>
  /// One letter of a split file: a page range of the original, extracted only when needed.
  /// </summary>
  public class FenveviaClientSplitLetterInfo : FenveviaClientLetterInfo
  {
    public string Name { get; set; }

    public FenveviaClientSplitLetterInfo(string _sPdfFileName) : base(_sPdfFileName) { }

    public FenveviaClientLetterInfo ExtractLetterInfo() { throw new NotImplementedException(); }
  }
}
