using System;
using System.Collections.Generic;
using System.Drawing;
using System.Windows.Forms;
using Raldator.LibUtils;

namespace Raldator.ClientLibUtils
{
  /// <summary>
  /// One panel of an accordion: a clickable header, helper text, and the designer's content below.
  /// </summary>
  public class ExpanderPanel : Panel
  {
    public delegate string ExpanderPanelExtraTitle();

    /// <summary>Height of a collapsed panel (its header bar) and top of the designer's content, before scaling.</summary>
    private const int HEADER_HEIGHT = 34;
    private const int CONTENT_TOP = 89;

    public static float m_ScaleRatio = 1;
    public static List<ExpanderPanel> PanelList = new List<ExpanderPanel>();
    private static Point m_ptOrigin = new Point(0, 0);

    private Label m_lblHelper = new Label();
    private Panel m_Stack;
    private ExpanderPanelExtraTitle m_ExtraTitle;
    private int m_nExpandedHeight;

    public Label Header { get; private set; }
    public string BaseTitle { get; private set; }

    /// <summary>
    /// The text under the header.
    /// </summary>
    public string HelperText
    {
      get { return m_lblHelper.Text; }
      set { m_lblHelper.Text = value; }
    }

    public ExpanderPanel()
    {
      Header = new Label();
      Header.AutoSize = false;
      Header.TextAlign = ContentAlignment.MiddleLeft;
      Header.Padding = new Padding(6, 0, 0, 0);
      Header.BackColor = ProductSettings.ThemeColour;
      Header.ForeColor = ProductSettings.ControlTextColour;
      Header.Cursor = Cursors.Hand;
      Header.Click += new EventHandler(Header_Click);
      m_lblHelper.AutoSize = false;
      m_lblHelper.ForeColor = Color.DimGray;
      Controls.Add(Header);
      Controls.Add(m_lblHelper);
    }

    /// <summary>
    /// Sets the titles and heights; registers the panel in PanelList unless it is hidden, and collapses it.
    /// </summary>
    public void Init(Panel _Stack, string _sTitle, ExpanderPanelExtraTitle _ExtraTitle, string _sHelperText, int _nExpandedHeight, bool _bHidden)
    {
      FenveviaTracer.Trace("() - '{0}', hidden {1}", _sTitle, _bHidden);
      m_Stack = _Stack;
      BaseTitle = _sTitle;
      m_ExtraTitle = _ExtraTitle;
      HelperText = _sHelperText;
      m_nExpandedHeight = _nExpandedHeight;

      int nHeader = CollapsedHeight;
      Header.SetBounds(0, 0, Width, nHeader);
      Header.Anchor = AnchorStyles.Top | AnchorStyles.Left | AnchorStyles.Right;
      Header.Text = BaseTitle;
      m_lblHelper.SetBounds(4, nHeader + 2, Width - 8, (int)(CONTENT_TOP * m_ScaleRatio) - nHeader - 4);
      m_lblHelper.Anchor = Header.Anchor;

      if (_bHidden)
      {
        Visible = false;
        return;
      }
      Height = nHeader;
      if (!PanelList.Contains(this))
        PanelList.Add(this);
    }

    private static int CollapsedHeight { get { return (int)(HEADER_HEIGHT * m_ScaleRatio); } }

    private void Header_Click(object _sender, EventArgs _e)
    {
      // A disabled header (quick and silent modes) leaves the panels as they are.
      if (!Header.Enabled)
        return;
      // A click on the open panel's header closes it again.
      if (Height > CollapsedHeight)
      {
        Height = CollapsedHeight;
        SetTitle();
        ReDraw(m_ptOrigin);
      }
      else
        Expand();
    }

    /// <summary>
    /// Opens this panel, closes the others and lays the stack out again. A panel that closes
    /// refreshes its title, so it sums up what was chosen in it.
    /// </summary>
    public void Expand()
    {
      FenveviaTracer.Trace("() - '{0}'", BaseTitle);
      foreach (ExpanderPanel p in PanelList)
      {
        bool bClosing = p != this && p.Height > CollapsedHeight;
        p.Height = (p == this) ? (int)(m_nExpandedHeight * m_ScaleRatio) : CollapsedHeight;
        if (bClosing)
          p.SetTitle();
      }
      ReDraw(m_ptOrigin);
    }

    /// <summary>
    /// Shows "BaseTitle = extra title", or the base title alone when the extra title is empty.
    /// </summary>
    public void SetTitle()
    {
      string sExtra = m_ExtraTitle != null ? m_ExtraTitle() : "";
      Header.Text = sExtra.IsEmpty() ? BaseTitle : BaseTitle + " = " + sExtra;
    }

    /// <summary>
    /// Places the registered panels one under another from _ptOrigin in their stack.
    /// </summary>
    public static void ReDraw(Point _ptOrigin)
    {
      m_ptOrigin = _ptOrigin;
      int y = _ptOrigin.Y;
      foreach (ExpanderPanel p in PanelList)
      {
        // A scrolled stack has its client origin moved up, so positions are offset by the scroll.
        int nScroll = p.m_Stack != null ? p.m_Stack.AutoScrollPosition.Y : 0;
        p.Location = new Point(_ptOrigin.X, y + nScroll);
        y += p.Height;
      }
    }
  }
}
