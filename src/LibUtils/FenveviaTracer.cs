using System;
using System.Diagnostics;
using System.IO;
using System.Reflection;
using System.Threading;

namespace Raldator.LibUtils
{
  /// <summary>
  /// Writes trace lines to one file. Each line names the calling method, which the callers'
  /// "() - ..." texts follow. With no file named, nothing is traced.
  /// </summary>
  public static class FenveviaTracer
  {
    /// <summary>
    /// Each level writes what the ones before it write; Info is the most detailed.
    /// </summary>
    public enum Level { Off, Error, Trace, Info }

    public static Level TraceLevel = Level.Off;
    private static string m_sTraceFile = "";
    private static readonly object m_Lock = new object();

    public static void Init(string _sTraceFile, bool _bAppend)
    {
      Init(Level.Trace.ToString(), _sTraceFile, _bAppend);
    }

    /// <summary>
    /// _sLevel names a Level; _bAppend false starts the file afresh.
    /// </summary>
    public static void Init(string _sLevel, string _sTraceFile, bool _bAppend)
    {
      lock(m_Lock)
      {
        m_sTraceFile = _sTraceFile ?? "";
        Level level;
        TraceLevel = m_sTraceFile.Length == 0 ? Level.Off : Enum.TryParse(_sLevel, true, out level) ? level : Level.Trace;
        if(TraceLevel != Level.Off && !_bAppend && File.Exists(m_sTraceFile))
          File.Delete(m_sTraceFile);
      }
    }

    public static void Trace(string _sFormat, params object[] _args) { Write(Level.Trace, _sFormat, _args); }

    public static void Info(string _sFormat, params object[] _args) { Write(Level.Info, _sFormat, _args); }

    public static void Info(Exception _ex) { Write(Level.Info, "() - {0}", new object[] { _ex }); }

    public static void Error(Exception _ex) { Write(Level.Error, "() - ERROR {0}", new object[] { _ex }); }

    private static void Write(Level _Level, string _sFormat, object[] _args)
    {
      if(TraceLevel < _Level)
        return;

      try
      {
        MethodBase caller = new StackFrame(2).GetMethod();
        string sCaller = caller == null ? "" : caller.DeclaringType.Name + "." + caller.Name;
        string sText = _args == null || _args.Length == 0 ? _sFormat : string.Format(_sFormat, _args);
        lock(m_Lock)
        {
          Utils.CreateDirectoryIfNotExists(Path.GetDirectoryName(Path.GetFullPath(m_sTraceFile)));
          File.AppendAllText(m_sTraceFile, string.Format("{0:yyyy-MM-dd HH:mm:ss.fff} [{1}] {2}{3}{4}", DateTime.Now,
            Thread.CurrentThread.ManagedThreadId, sCaller, sText, Environment.NewLine));
        }
      }
      catch(Exception)
      {
        // Tracing never stops the program.
      }
    }
  }
}
