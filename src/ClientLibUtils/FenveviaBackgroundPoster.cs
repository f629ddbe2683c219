using System;
using Raldator.LibUtils;

namespace Raldator.ClientLibUtils
{
  /// <summary>
  /// Posts a letter, or one item of a split batch, off the UI thread and reports back on it.
  /// </summary>
  public class FenveviaBackgroundPoster
  {
    public FenveviaBackgroundPoster(FenveviaClientLetterInfo _CLI, FenveviaClientTemplateInfo _Template, FenveviaClientLetterInfo[] _aAttachments,
      int _nFlags, string _sReference, object _State, FenveviaWebApiWrapper _Api,
      Action<FenveviaClientLetterInfo, FenveviaClientLetterInfo[], FenveviaPostLetterException> _OnFinished)
    {
      throw new NotImplementedException();
    }

    public FenveviaBackgroundPoster(FenveviaClientSplitLetterInfo[] _aCSLI, int _nIndex, FenveviaClientTemplateInfo _Template, FenveviaClientLetterInfo[] _aAttachments,
      int _nFlags, string _sReference, object _State, string _sSubmitCode, FenveviaWebApiWrapper _Api,
      Action<FenveviaClientSplitLetterInfo[], int, FenveviaClientLetterInfo[], FenveviaPostLetterException> _OnFinished)
    {
      throw new NotImplementedException();
    }
  }
}
