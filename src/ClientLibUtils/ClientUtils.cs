using System;
using System.Drawing;
using System.IO;
using System.Windows.Forms;
using System.Xml.Serialization;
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

    /// <summary>
    /// Enables or disables a control. Themed flat buttons and labels (the panel headers) are
    /// recoloured too, so the state shows: theme colour when on, grey when off.
    /// </summary>
    public static void EnableFormButton(Control _Control, bool _bEnable)
    {
      _Control.Enabled = _bEnable;
      ButtonBase button = _Control as ButtonBase;
      bool bThemed = button != null && button.FlatStyle == FlatStyle.Flat && button.FlatAppearance.BorderColor.ToArgb() == ProductSettings.ThemeColour.ToArgb();
      if (bThemed || _Control is Label)
      {
        _Control.BackColor = _bEnable ? ProductSettings.ThemeColour : Color.Gainsboro;
        _Control.ForeColor = _bEnable ? ProductSettings.ControlTextColour : Color.Gray;
      }
    }

    /// <summary>
    /// A flat button in the theme colour with a theme-coloured border.
    /// </summary>
    public static void StyleFlatFormButton(Button _Button)
    {
      StyleFlat(_Button);
    }

    /// <summary>
    /// A check box shown as a flat themed button; a darker shade marks it checked.
    /// </summary>
    public static void StyleFlatFormCheckBoxButton(CheckBox _CheckBox)
    {
      _CheckBox.Appearance = Appearance.Button;
      _CheckBox.FlatAppearance.CheckedBackColor = ControlPaint.Dark(ProductSettings.ThemeColour);
      StyleFlat(_CheckBox);
    }

    private static void StyleFlat(ButtonBase _Button)
    {
      _Button.FlatStyle = FlatStyle.Flat;
      _Button.UseVisualStyleBackColor = false;
      _Button.FlatAppearance.BorderSize = 1;
      _Button.FlatAppearance.BorderColor = ProductSettings.ThemeColour;
      _Button.FlatAppearance.MouseOverBackColor = ControlPaint.Light(ProductSettings.ThemeColour);
      EnableFormButton(_Button, _Button.Enabled);
    }

    /// <summary>
    /// Reads "controlName&lt;TAB&gt;tip" lines ('#' lines are comments) from a file in the program's
    /// folder and gives each named control of the form its tip. A missing file is traced and ignored.
    /// </summary>
    public static ToolTip SetFormToolTips(Form _Form, string _sFilename)
    {
      ToolTip tips = new ToolTip();
      string sFile = Path.Combine(AppDomain.CurrentDomain.BaseDirectory, _sFilename);
      if (!File.Exists(sFile))
      {
        FenveviaTracer.Trace("() - no tips file '{0}'", sFile);
        return tips;
      }
      foreach (string sLine in File.ReadAllLines(sFile))
      {
        int nTab = sLine.IndexOf('\t');
        if (sLine.StartsWith("#") || nTab <= 0)
          continue;
        string sName = sLine.Substring(0, nTab).Trim();
        Control[] found = _Form.Controls.Find(sName, true);
        if (found.Length == 0)
          FenveviaTracer.Trace("() - no control '{0}'", sName);
        foreach (Control c in found)
          tips.SetToolTip(c, sLine.Substring(nTab + 1).Trim());
      }
      return tips;
    }

    /// <summary>
    /// Saves _Value as XML named _sName in the user's data folder; null removes the saved one.
    /// </summary>
    internal static void SaveUserData<T>(T _Value, string _sName) where T : class
    {
      string sFile = Path.Combine(ProductSettings.UserDataFolder, _sName);
      if(_Value == null)
      {
        File.Delete(sFile);
        return;
      }
      Utils.CreateDirectoryIfNotExists(ProductSettings.UserDataFolder);
      using(FileStream fs = new FileStream(sFile, FileMode.Create))
        new XmlSerializer(typeof(T)).Serialize(fs, _Value);
    }

    /// <summary>
    /// What SaveUserData saved as _sName, or null when there is none.
    /// </summary>
    internal static T LoadUserData<T>(string _sName) where T : class
    {
      string sFile = Path.Combine(ProductSettings.UserDataFolder, _sName);
      if(!File.Exists(sFile))
        return null;
      using(FileStream fs = new FileStream(sFile, FileMode.Open, FileAccess.Read))
        return (T)new XmlSerializer(typeof(T)).Deserialize(fs);
    }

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
