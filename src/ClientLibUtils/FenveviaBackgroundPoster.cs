using System;
using System.Threading;
using Raldator.LibUtils;

namespace Raldator.ClientLibUtils
{
  /// <summary>
  /// Posts a letter, or one item of a split batch, off the UI thread and reports back on it with
  /// null or the FenveviaPostLetterException that stopped it. An index past the batch's end (Form2
  /// goes on past a refused last item) posts nothing and reports null.
  /// </summary>
  public class FenveviaBackgroundPoster
  {
    private readonly SynchronizationContext m_Context = SynchronizationContext.Current;

    public FenveviaBackgroundPoster(FenveviaClientLetterInfo _CLI, FenveviaClientTemplateInfo _Template, FenveviaClientLetterInfo[] _aAttachments,
      int _nFlags, string _sReference, object _State, FenveviaWebApiWrapper _Api,
      Action<FenveviaClientLetterInfo, FenveviaClientLetterInfo[], FenveviaPostLetterException> _OnFinished)
    {
      FenveviaTracer.Trace("() - posting '{0}', flags={1}", _CLI.PdfFileName, _nFlags);
      Start(() => Post(_CLI, _Template, _aAttachments, _nFlags, _sReference, _Api), _plex => _OnFinished(_CLI, _aAttachments, _plex));
    }

    public FenveviaBackgroundPoster(FenveviaClientSplitLetterInfo[] _aCSLI, int _nIndex, FenveviaClientTemplateInfo _Template, FenveviaClientLetterInfo[] _aAttachments,
      int _nFlags, string _sReference, object _State, string _sSubmitCode, FenveviaWebApiWrapper _Api,
      Action<FenveviaClientSplitLetterInfo[], int, FenveviaClientLetterInfo[], FenveviaPostLetterException> _OnFinished)
    {
      FenveviaTracer.Trace("() - posting item {0} of {1}, flags={2}", _nIndex + 1, _aCSLI.Length, _nFlags);
      Start(() =>
      {
        if(_nIndex >= _aCSLI.Length)
          return;
        FenveviaClientLetterInfo letter = _aCSLI[_nIndex].ExtractLetterInfo();
        letter.SubmitCode = _sSubmitCode;
        Post(letter, _Template, _aAttachments, _nFlags, _sReference, _Api);
      }, _plex => _OnFinished(_aCSLI, _nIndex, _aAttachments, _plex));
    }

    private void Start(Action _Work, Action<FenveviaPostLetterException> _Report)
    {
      ThreadPool.QueueUserWorkItem(_o =>
      {
        FenveviaPostLetterException plex = null;
        try
        {
          _Work();
        }
        catch(FenveviaPostLetterException ex)
        {
          plex = ex;
        }
        catch(Exception ex)
        {
          FenveviaTracer.Error(ex);
          plex = new FenveviaPostLetterException(FenveviaPostLetterException.ErrorCodes.Unknown, ex.Message, "");
        }

        if(m_Context != null)
          m_Context.Post(_s => _Report(plex), null);
        else
          _Report(plex);
      });
    }

    /// <summary>
    /// Reads the address with the template, appends the attachments to a copy of the letter (as
    /// AppendAttachmentsToFile lays them out for the options) and sends it.
    /// </summary>
    private static void Post(FenveviaClientLetterInfo _Letter, FenveviaClientTemplateInfo _Template, FenveviaClientLetterInfo[] _aAttachments,
      int _nFlags, string _sReference, FenveviaWebApiWrapper _Api)
    {
      _Letter.LoadAddress(_Template);
      FenveviaClientLetterInfo send = _Letter;
      if(_aAttachments != null && _aAttachments.Length > 0)
      {
        send = _Letter.DeepCopy(true);
        send.AppendAttachmentsToFile(_aAttachments, (_nFlags & (int)DbaseUtils.PostingFlags.PF_SIMPLEX) != 0);
      }

      FenveviaTracer.Trace("() - sending '{0}' ({1} pages), code {2}", send.PdfFileName, send.Pages, send.SubmitCode);
      _Api.PostLetter(send, _Template, _nFlags, _sReference);
    }
  }
}
