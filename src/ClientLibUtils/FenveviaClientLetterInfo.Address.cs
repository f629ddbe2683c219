using System;
using System.Drawing;
using Raldator.LibUtils;

namespace Raldator.ClientLibUtils
{
  public partial class FenveviaClientLetterInfo
  {
    public FenveviaAddressInfo Address { get; set; }

    public bool IsFoundOnFirstPage(string _sKeyword, Rectangle _rcMm) { throw new NotImplementedException(); }

    public void LoadAddress(FenveviaClientTemplateInfo _Template) { throw new NotImplementedException(); }
  }
}
