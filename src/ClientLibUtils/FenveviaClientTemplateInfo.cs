using System;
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

    public string GetDetails() { throw new NotImplementedException(); }

    public override string ToString() { return Title; }

    public static void Serialize(FenveviaClientTemplateInfo _Template, string _sName) { throw new NotImplementedException(); }

    public static FenveviaClientTemplateInfo Deserialize(string _sName) { throw new NotImplementedException(); }
  }
}
