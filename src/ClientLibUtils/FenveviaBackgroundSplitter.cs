using System;
using System.Collections.Generic;
using System.Drawing;
using System.Threading;
using Raldator.LibUtils;
using PdfDocument = UglyToad.PdfPig.PdfDocument;

namespace Raldator.ClientLibUtils
{
  /// <summary>
  /// Splits a letter into several off the UI thread, by keyword in an area or every N sides.
  /// Progress (the item number, 0 when done) and the result come back on the creating thread.
  /// </summary>
  public class FenveviaBackgroundSplitter
  {
    private readonly FenveviaClientLetterInfo m_Letter;
    private readonly SynchronizationContext m_Context = SynchronizationContext.Current;
    private readonly Action<int> m_OnProgress;
    private readonly Action<FenveviaClientSplitLetterInfo[]> m_OnFinished;
    private readonly List<FenveviaClientSplitLetterInfo> m_Splits = new List<FenveviaClientSplitLetterInfo>();

    /// <summary>
    /// A new letter starts on every page where the keyword is found inside the area (mm).
    /// </summary>
    public FenveviaBackgroundSplitter(FenveviaClientLetterInfo _Letter, string _sKeyword, Rectangle _rcMm,
      Action<int> _OnProgress, Action<FenveviaClientSplitLetterInfo[]> _OnFinished)
    {
      m_Letter = _Letter;
      m_OnProgress = _OnProgress;
      m_OnFinished = _OnFinished;
      Start(() =>
      {
        using(PdfDocument pdf = PdfDocument.Open(m_Letter.PdfFileName))
        {
          int nStart = 1;
          for(int p = 2; p <= pdf.NumberOfPages; p++)
          {
            if(new FenveviaAddressInfo(pdf.GetPage(p), _rcMm, 0).ToString(" ").Has(_sKeyword))
            {
              Add(nStart, p - nStart);
              nStart = p;
            }
          }
          Add(nStart, pdf.NumberOfPages - nStart + 1);
        }
      });
    }

    /// <summary>
    /// A new letter every _nSides pages; the last may be shorter.
    /// </summary>
    public FenveviaBackgroundSplitter(FenveviaClientLetterInfo _Letter, int _nSides,
      Action<int> _OnProgress, Action<FenveviaClientSplitLetterInfo[]> _OnFinished)
    {
      m_Letter = _Letter;
      m_OnProgress = _OnProgress;
      m_OnFinished = _OnFinished;
      Start(() =>
      {
        for(int p = 1; p <= m_Letter.Pages; p += _nSides)
          Add(p, Math.Min(_nSides, m_Letter.Pages - p + 1));
      });
    }

    private void Start(Action _Split)
    {
      FenveviaTracer.Trace("() - '{0}'", m_Letter.PdfFileName);
      ThreadPool.QueueUserWorkItem(_ =>
      {
        try
        {
          _Split();
          Post(() => m_OnProgress(0));
        }
        catch(Exception ex)
        {
          FenveviaTracer.Error(ex);
        }
        FenveviaClientSplitLetterInfo[] aSplits = m_Splits.ToArray();
        FenveviaTracer.Trace("() - {0} letters", aSplits.Length);
        Post(() => m_OnFinished(aSplits));
      });
    }

    private void Add(int _nFirstPage, int _nPages)
    {
      // The name fits the split list's narrow first column; the status column takes the rest.
      FenveviaClientSplitLetterInfo split = new FenveviaClientSplitLetterInfo(m_Letter.PdfFileName, _nFirstPage, _nPages,
        "Letter " + (m_Splits.Count + 1));
      split.Paper = m_Letter.Paper;
      m_Splits.Add(split);
      int nItem = m_Splits.Count;
      Post(() => m_OnProgress(nItem));
    }

    /// <summary>
    /// Runs _Call on the creating thread, or here when that thread had no message loop context.
    /// </summary>
    private void Post(Action _Call)
    {
      if(m_Context == null)
        _Call();
      else
        m_Context.Post(_ => _Call(), null);
    }
  }
}
