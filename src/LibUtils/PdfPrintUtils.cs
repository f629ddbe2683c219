using System;
using System.Globalization;
using Raldator.ClientLibUtils;

namespace Raldator.LibUtils
{
  public static class PdfPrintUtils
  {
    /// <summary>
    /// A gap between two letters wider than the font's space width divided by this is a space.
    /// </summary>
    public static float SpaceWidthDivisor = 2f;

    /// <summary>
    /// Reads SpaceWidthDivisor from the common config file; an empty or invalid value keeps the default.
    /// </summary>
    public static void LoadCustomExtractionStrategySpaceWidthDivisor()
    {
      try
      {
        string sValue = ClientUtils.OpenClientConfigSettings(ProductSettings.Feature.PrintClient, false)["SpaceWidthDivisor"];
        float fValue;
        if(float.TryParse(sValue, NumberStyles.Float, CultureInfo.InvariantCulture, out fValue) && fValue > 0)
          SpaceWidthDivisor = fValue;
        FenveviaTracer.Trace("() - '{0}' gives {1}", sValue, SpaceWidthDivisor);
      }
      catch(Exception ex)
      {
        FenveviaTracer.Error(ex);
      }
    }
  }
}
