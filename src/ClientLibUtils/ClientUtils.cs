using System;
using System.IO;
using System.Windows.Forms;
using IWshRuntimeLibrary;
using Raldator.LibUtils;

namespace Raldator.ClientLibUtils
{
  public static class ClientUtils
  {
    public const string VERSION_NUMBER = "1.0";

    /// <summary>
    /// The user's settings (true) or the machine's (false): the two files the installer writes.
    /// </summary>
    public static FenveviaConfigSettings OpenClientConfigSettings(ProductSettings.Feature _Feature, bool _bUser)
    {
      string sFile = _bUser ? Path.Combine(ProductSettings.UserDataFolder, "lanraTo.config")
        : Path.Combine(ProductSettings.CommonDataFolder, "config", "lanraTo.config");
      Utils.CreateDirectoryIfNotExists(Path.GetDirectoryName(sFile));
      return new FenveviaConfigSettings(sFile);
    }

    public static string GetLocalUserTempFileName(string _sExtension)
    {
      string sFolder = Path.Combine(ProductSettings.UserDataFolder, "tmp");
      Utils.CreateDirectoryIfNotExists(sFolder);
      return Path.Combine(sFolder, Guid.NewGuid().ToString("N") + _sExtension);
    }

    public static bool IsPdfDoc(string _sName)
    {
      return string.Equals(Path.GetExtension(_sName), ".pdf", StringComparison.OrdinalIgnoreCase);
    }

    public static bool IsWordDoc(string _sName)
    {
      string sExt = Path.GetExtension(_sName).ToLowerInvariant();
      return sExt == ".doc" || sExt == ".docx" || sExt == ".rtf";
    }

    public static void EnableFormButton(Control _Control, bool _bEnable) { throw new NotImplementedException(); }

    public static void StyleFlatFormButton(Button _Button) { throw new NotImplementedException(); }

    public static void StyleFlatFormCheckBoxButton(CheckBox _CheckBox) { throw new NotImplementedException(); }

    public static void SetFormToolTips(Form _Form, string _sFilename) { throw new NotImplementedException(); }

    public static void CreateShortcut(string _sLinkFile, string _sTarget, string _sArguments)
    {
      WshShortcut shortcut = new WshShell().CreateShortcut(_sLinkFile);
      shortcut.TargetPath = _sTarget;
      shortcut.Arguments = _sArguments;
      shortcut.WorkingDirectory = Path.GetDirectoryName(_sTarget);
      shortcut.Save();
    }
  }
}
