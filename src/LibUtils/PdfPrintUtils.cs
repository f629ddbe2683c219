using System;

namespace Raldator.LibUtils
{
  public static class PdfPrintUtils
  {
    /// <summary>
    /// A gap between two letters wider than the font's space width divided by this is a space.
    /// </summary>
    public static float SpaceWidthDivisor = 2f;

    public static void LoadCustomExtractionStrategySpaceWidthDivisor()
    {
      throw new NotImplementedException();
    }
  }
}
