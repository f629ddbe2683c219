// Stand-in for WPF's System.Windows.SystemParameters (Mono has no PresentationFramework).
// Only the member lanraTo reads: the primary screen's width in device-independent units.
using System.Drawing;
using System.Windows.Forms;

namespace System.Windows
{
  public static class SystemParameters
  {
    /// <summary>
    /// The primary screen's width in pixels x 96 / the screen's DPI, as WPF gives it.
    /// </summary>
    public static double PrimaryScreenWidth
    {
      get
      {
        using(Graphics g = Graphics.FromHwnd(IntPtr.Zero))
        {
          return Screen.PrimaryScreen.Bounds.Width * 96.0 / g.DpiX;
        }
      }
    }
  }
}
