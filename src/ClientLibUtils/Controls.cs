using System;
using System.Drawing;
using System.Windows.Forms;
using Raldator.LibUtils;

namespace Raldator.ClientLibUtils
{
  /// <summary>
  /// The transparent label laid over the preview's address box.
  /// </summary>
  public class TranspCtrl : printClient.TransparentLabel
  {
    /// <summary>
    /// A transparent colour shows only the parent's background, so the sibling controls
    /// underneath (the preview picture) are drawn in as well.
    /// </summary>
    protected override void OnPaintBackground(PaintEventArgs _e)
    {
      base.OnPaintBackground(_e);
      if (Parent == null)
        return;
      for (int i = Parent.Controls.Count - 1; i > Parent.Controls.IndexOf(this); --i)
      {
        Control c = Parent.Controls[i];
        if (!c.Visible || c.Width <= 0 || c.Height <= 0 || !c.Bounds.IntersectsWith(Bounds))
          continue;
        using(Bitmap bmp = new Bitmap(c.Width, c.Height))
        {
          c.DrawToBitmap(bmp, new Rectangle(0, 0, c.Width, c.Height));
          _e.Graphics.DrawImage(bmp, c.Left - Left, c.Top - Top);
        }
      }
    }
  }

  /// <summary>
  /// Flashes a control a number of times, then restores it.
  /// </summary>
  public class ControlFlasher
  {
    private Control m_Control;
    private Color m_OriginalColour;
    private Color m_FlashColour;
    private int m_nTicks;
    private Timer m_Timer = new Timer();

    public ControlFlasher(Control _Control, int _nTimes)
    {
      FenveviaTracer.Trace("() - {0} x{1}", _Control.Name, _nTimes);
      m_Control = _Control;
      m_OriginalColour = _Control.BackColor;
      // A control already in the theme colour flashes a lighter shade of it.
      m_FlashColour = m_OriginalColour.ToArgb() == ProductSettings.ThemeColour.ToArgb() ? ControlPaint.Light(ProductSettings.ThemeColour) : ProductSettings.ThemeColour;
      m_nTicks = _nTimes * 2;
      m_Timer.Interval = 250;
      m_Timer.Tick += new EventHandler(OnTick);
      m_Timer.Start();
    }

    private void OnTick(object _sender, EventArgs _e)
    {
      if (m_nTicks <= 0 || m_Control.IsDisposed)
      {
        m_Timer.Stop();
        m_Timer.Dispose();
        if (!m_Control.IsDisposed)
          m_Control.BackColor = m_OriginalColour;
        return;
      }
      m_Control.BackColor = m_nTicks.IsOdd() ? m_OriginalColour : m_FlashColour;
      --m_nTicks;
    }
  }

  /// <summary>
  /// A window with a web browser at the given address.
  /// </summary>
  public class WebPopup : Form
  {
    private WebBrowser m_Browser = new WebBrowser();

    public WebPopup(Uri _Url, string _sTitle)
    {
      FenveviaTracer.Trace("() - '{0}' {1}", _sTitle, _Url);
      Text = _sTitle;
      m_Browser.Dock = DockStyle.Fill;
      Controls.Add(m_Browser);
      try
      {
        m_Browser.Navigate(_Url);
      }
      catch (Exception ex)
      {
        // Mono has no browser engine: the window then stays blank.
        FenveviaTracer.Error(ex);
      }
    }
  }
}
