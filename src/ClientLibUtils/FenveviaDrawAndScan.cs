using System;
using System.Windows.Forms;

namespace Raldator.ClientLibUtils
{
  /// <summary>
  /// The area dragged on the preview, in page millimetres, and the text inside it.
  /// </summary>
  public class FenveviaDrawAndScan
  {
    public string ScannedText { get; private set; }

    public FenveviaDrawAndScan(string _sPdfFileName, PictureBox _Preview) { throw new NotImplementedException(); }

    public void Start() { throw new NotImplementedException(); }

    public void Stop() { throw new NotImplementedException(); }

    public string GetCoordinatesText() { throw new NotImplementedException(); }
  }
}
