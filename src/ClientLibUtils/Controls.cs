using System;
using System.Drawing;
using System.Windows.Forms;

namespace Raldator.ClientLibUtils
{
  /// <summary>
  /// A transparent control laid over the preview's address box.
  /// </summary>
  public class TranspCtrl : Control
  {
  }

  /// <summary>
  /// Flashes a control a number of times, then restores it.
  /// </summary>
  public class ControlFlasher
  {
    public ControlFlasher(Control _Control, int _nTimes) { throw new NotImplementedException(); }
  }

  /// <summary>
  /// A window with a web browser at the given address.
  /// </summary>
  public class WebPopup : Form
  {
    public WebPopup(Uri _Url, string _sTitle) { throw new NotImplementedException(); }
  }
}
