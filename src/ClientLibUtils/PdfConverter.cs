using System;

namespace Raldator.ClientLibUtils
{
  public static class PdfConverter
  {
    public static string ConvertWordToPdf(string _sSource, string _sDestination) { throw new NotImplementedException(); }
  }
}
