using System;
using System.Drawing;

namespace Raldator.ClientLibUtils
{
  /// <summary>
  /// Splits a letter into several off the UI thread, by keyword in an area or every N sides.
  /// </summary>
  public class FenveviaBackgroundSplitter
  {
    public FenveviaBackgroundSplitter(FenveviaClientLetterInfo _Letter, string _sKeyword, Rectangle _rcMm,
      Action<int> _OnProgress, Action<FenveviaClientSplitLetterInfo[]> _OnFinished)
    {
      throw new NotImplementedException();
    }

    public FenveviaBackgroundSplitter(FenveviaClientLetterInfo _Letter, int _nSides,
      Action<int> _OnProgress, Action<FenveviaClientSplitLetterInfo[]> _OnFinished)
    {
      throw new NotImplementedException();
    }
  }
}
