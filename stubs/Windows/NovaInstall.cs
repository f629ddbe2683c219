// Stand-in for the virtual printer driver's installer (a device, not rebuilt here). It records each
// printer it is asked to install (name, the folder it prints into, the program it starts) in
// printers.txt in the program's folder, and removes the records on uninstall.
using System.Collections.Generic;
using System.IO;
using System.Linq;

namespace Raldator.LibUtils
{
  public static class NovaInstall
  {
    private const string RECORD_FILE = "printers.txt";

    public static void InstallPrinter(string _sDriverPath, string _sExePath, string _sPrinterName, string _sOutputFolder, string _sStartProgram, bool _bReplace)
    {
      string sRecords = Path.Combine(_sExePath, RECORD_FILE);
      List<string> lines = ReadRecords(sRecords).Where(l => !_bReplace || l.Split('\t')[0] != _sPrinterName).ToList();
      lines.Add(string.Join("\t", _sPrinterName, _sOutputFolder, _sStartProgram ?? ""));
      File.WriteAllLines(sRecords, lines);
      FenveviaTracer.Trace("() - printer '{0}' prints into '{1}'", _sPrinterName, _sOutputFolder);
    }

    /// <summary>
    /// Removes the named printer, or every printer installed from this folder when the name is null.
    /// </summary>
    public static void UninstallPrinter(string _sExePath, string _sPrinterName)
    {
      string sRecords = Path.Combine(_sExePath, RECORD_FILE);
      List<string> lines = ReadRecords(sRecords).Where(l => _sPrinterName != null && l.Split('\t')[0] != _sPrinterName).ToList();
      if(lines.Count == 0)
        File.Delete(sRecords);
      else
        File.WriteAllLines(sRecords, lines);
    }

    private static IEnumerable<string> ReadRecords(string _sRecords)
    {
      return File.Exists(_sRecords) ? File.ReadAllLines(_sRecords) : new string[0];
    }
  }
}
