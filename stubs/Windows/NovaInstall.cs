using System;

namespace Raldator.LibUtils
{
  public static class NovaInstall
  {
    public static void InstallPrinter(string _sDriverPath, string _sExePath, string _sPrinterName, string _sOutputFolder, string _sStartProgram, bool _bAllUsers) { throw new NotImplementedException(); }

    public static void UninstallPrinter(string _sExePath, string _sPrinterName) { throw new NotImplementedException(); }
  }
}
