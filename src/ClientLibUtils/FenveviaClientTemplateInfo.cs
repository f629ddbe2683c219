using System;
using System.Collections.Generic;
using System.Drawing;
using System.IO;
using System.Xml.Serialization;
using Raldator.LibUtils;

namespace Raldator.ClientLibUtils
{
  /// <summary>
  /// A template from the web service: the letterhead it uses, its paper, address box (mm) and the
  /// options it allows.
  /// </summary>
  public class FenveviaClientTemplateInfo
  {
    public string Title { get; set; }
    public string BackgroundName { get; set; }
    public FenveviaPaperInfo Paper { get; set; }
    public Rectangle AddressBox { get; set; }
    public bool AllowFirstClass { get; set; }
    public bool AllowColour { get; set; }
    public bool AllowSimplex { get; set; }
    public bool DefaultFirstClass { get; set; }
    public bool DefaultColour { get; set; }
    public bool DefaultSimplex { get; set; }
    public bool SimpleAddressExtraction { get; set; }
    public int MaxSheets { get; set; }

    /// <summary>
    /// The lines shown under the template list: paper, the options it allows, its sheet limit.
    /// </summary>
    public string GetDetails()
    {
      List<string> options = new List<string>();
      if(AllowFirstClass)
        options.Add("first class");
      if(AllowColour)
        options.Add("colour");
      if(AllowSimplex)
        options.Add("simplex");
      return string.Join(Environment.NewLine, new[] {
        "Paper: " + (Paper == null ? "" : Paper + (Paper.Orientation == FenveviaPaperOrientation.TALL ? " landscape" : " portrait")),
        "Options: " + (options.Count == 0 ? "none" : string.Join(", ", options)),
        "At most " + MaxSheets + " sheets" });
    }

    public override string ToString() { return Title; }

    /// <summary>
    /// Saves the template as _sName in the user's data folder, for quick and silent modes.
    /// </summary>
    public static void Serialize(FenveviaClientTemplateInfo _Template, string _sName)
    {
      FenveviaTracer.Trace("() - '{0}' to {1}", _Template.Title, _sName);
      Utils.CreateDirectoryIfNotExists(ProductSettings.UserDataFolder);
      using(FileStream fs = new FileStream(Path.Combine(ProductSettings.UserDataFolder, _sName), FileMode.Create))
        new XmlSerializer(typeof(FenveviaClientTemplateInfo)).Serialize(fs, _Template);
    }

    /// <summary>
    /// The template saved as _sName, or null when there is none.
    /// </summary>
    public static FenveviaClientTemplateInfo Deserialize(string _sName)
    {
      string sFile = Path.Combine(ProductSettings.UserDataFolder, _sName);
      if(!File.Exists(sFile))
        return null;
      using(FileStream fs = new FileStream(sFile, FileMode.Open, FileAccess.Read))
        return (FenveviaClientTemplateInfo)new XmlSerializer(typeof(FenveviaClientTemplateInfo)).Deserialize(fs);
    }
  }
}
