using System;
using System.Collections.Generic;
using System.Drawing;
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
      ClientUtils.SaveUserData(_Template, _sName);
    }

    /// <summary>
    /// The template saved as _sName, or null when there is none.
    /// </summary>
    public static FenveviaClientTemplateInfo Deserialize(string _sName)
    {
      return ClientUtils.LoadUserData<FenveviaClientTemplateInfo>(_sName);
    }
  }
}
