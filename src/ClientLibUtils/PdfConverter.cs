using System;
using System.Diagnostics;
using System.IO;
using Raldator.LibUtils;

namespace Raldator.ClientLibUtils
{
  /// <summary>
  /// Turns documents into PDF through the programs installed on the host.
  /// </summary>
  public static class PdfConverter
  {
    /// <summary>
    /// Converts a .doc, .docx or .rtf file to the PDF _sDestination and returns that name. Word does
    /// this on Windows; here the host program is LibreOffice (soffice --headless --convert-to pdf).
    /// Each conversion gets its own LibreOffice profile and HOME, so conversions can run side by side.
    /// </summary>
    public static string ConvertWordToPdf(string _sSource, string _sDestination)
    {
      FenveviaTracer.Trace("() - '{0}' to '{1}'", _sSource, _sDestination);
      string sWork = Path.Combine(Path.GetTempPath(), "lanraTo_soffice_" + Guid.NewGuid().ToString("N"));
      string sOut = Path.Combine(sWork, "out");
      string sReport = "";
      Directory.CreateDirectory(sOut);
      try
      {
        try
        {
          sReport = RunProgram("soffice", string.Format("-env:UserInstallation=\"{0}\" --headless --convert-to pdf --outdir \"{1}\" \"{2}\"",
            new Uri(Path.Combine(sWork, "profile")).AbsoluteUri, sOut, Path.GetFullPath(_sSource)), sWork);
        }
        catch(Exception ex)
        {
          FenveviaTracer.Error(ex);
          throw new IOException("'" + Path.GetFileName(_sSource) + "' could not be converted to PDF: " + ex.Message, ex);
        }
        string sPdf = Path.Combine(sOut, Path.GetFileNameWithoutExtension(_sSource) + ".pdf");
        if(!File.Exists(sPdf))
          throw new IOException("'" + Path.GetFileName(_sSource) + "' could not be converted to PDF: " + sReport);
        if(File.Exists(_sDestination))
          File.Delete(_sDestination);
        File.Move(sPdf, _sDestination);
        return _sDestination;
      }
      finally
      {
        try { Directory.Delete(sWork, true); }
        catch(Exception ex) { FenveviaTracer.Error(ex); }
      }
    }

    /// <summary>
    /// Runs a program to its end and returns the last line it wrote to stderr; a non-zero exit
    /// throws with that line.
    /// </summary>
    internal static string RunProgram(string _sProgram, string _sArgs, string _sHome = null)
    {
      FenveviaTracer.Trace("() - {0} {1}", _sProgram, _sArgs);
      ProcessStartInfo psi = new ProcessStartInfo(_sProgram, _sArgs) { UseShellExecute = false, CreateNoWindow = true, RedirectStandardError = true, RedirectStandardOutput = true };
      if(_sHome != null)
        psi.EnvironmentVariables["HOME"] = _sHome;
      using(Process p = Process.Start(psi))
      {
        string sError = "";
        p.ErrorDataReceived += (s, e) => { if(!string.IsNullOrWhiteSpace(e.Data)) sError = e.Data.Trim(); };
        p.OutputDataReceived += (s, e) => { };
        p.BeginErrorReadLine();
        p.BeginOutputReadLine();
        if(!p.WaitForExit(120000))
        {
          p.Kill();
          throw new IOException(_sProgram + " did not finish in 2 minutes");
        }
        p.WaitForExit();  // lets the stderr and stdout readers finish
        if(p.ExitCode != 0)
          throw new IOException(string.Format("{0} failed ({1}): {2}", _sProgram, p.ExitCode, sError));
        return sError;
      }
    }
  }
}
