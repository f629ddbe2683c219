using System;
using System.Drawing;
using System.IO;

namespace Raldator
{
  /// <summary>
  /// The product's names, colours and folders. Initialise may rebrand them before any is read.
  /// </summary>
  public static class ProductSettings
  {
    public enum Feature { PrintClient, NovaPrint, NovaPost }

    public static string AppName = "lanraTo";
    public static string ProductName = "lanraTo";
    public static string SupportEmail = "support@lanrato.example";
    public static Color ThemeColour = Color.FromArgb(0, 90, 170);
    public static string ThemeColourName = "Blue";
    public static Color ControlTextColour = Color.White;

    /// <summary>
    /// The virtual printer's name always holds "Printer"; the installer swaps that word for the
    /// drop-folder printer.
    /// </summary>
    public static string PrinterName { get { return AppName + " Printer"; } }

    public static string CommonDataFolder
    {
      get { return Path.Combine(Environment.GetFolderPath(Environment.SpecialFolder.CommonApplicationData), ProductName); }
    }

    public static string UserDataFolder
    {
      get { return Path.Combine(Environment.GetFolderPath(Environment.SpecialFolder.ApplicationData), ProductName); }
    }

    /// <summary>
    /// The installer's BrandName and AppName parameters; a null leaves the default in place.
    /// </summary>
    public static void Initialise(string _sBrand, string _sAppName)
    {
      if(_sBrand != null)
        ProductName = _sBrand;
      if(_sAppName != null)
        AppName = _sAppName;
    }

    public static string GetFeatureName(Feature _Feature)
    {
      switch(_Feature)
      {
        case Feature.NovaPrint: return "Print";
        case Feature.NovaPost: return "Post";
        default: return "Print Client";
      }
    }

    public static string GetProductFeatureName(Feature _Feature) { return ProductName + " " + GetFeatureName(_Feature); }

    public static string GetProductFeatureSubFolder(Feature _Feature) { return ProductName; }

    public static string GetServiceDisplayName(Feature _Feature) { return GetProductFeatureName(_Feature) + " Web Service"; }

    /// <summary>
    /// Blank placeholder art for the brand banner.
    /// </summary>
    public static Image GetBanner()
    {
      Bitmap bmp = new Bitmap(312, 78);
      using(Graphics g = Graphics.FromImage(bmp))
        g.Clear(Color.White);
      return bmp;
    }

    /// <summary>
    /// Blank placeholder art for the window icon.
    /// </summary>
    public static Icon GetIcon()
    {
      using(Bitmap bmp = new Bitmap(32, 32))
      {
        using(Graphics g = Graphics.FromImage(bmp))
          g.Clear(ThemeColour);
        return Icon.FromHandle(bmp.GetHicon());
      }
    }
  }
}
