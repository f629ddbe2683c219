using System;
using System.Collections.Generic;
using System.Drawing;
using System.Windows.Forms;

namespace Raldator.ClientLibUtils
{
  /// <summary>
  /// One panel of an accordion: a clickable header, helper text, and the designer's content below.
  /// </summary>
  public class ExpanderPanel : Panel
  {
    public delegate string ExpanderPanelExtraTitle();

    public static float m_ScaleRatio = 1;
    public static List<ExpanderPanel> PanelList = new List<ExpanderPanel>();

    public Label Header { get; private set; }
    public string BaseTitle { get; private set; }
    public string HelperText { get; set; }

    public ExpanderPanel()
    {
      Header = new Label();
    }

    public void Init(Panel _Stack, string _sTitle, ExpanderPanelExtraTitle _ExtraTitle, string _sHelperText, int _nExpandedHeight, bool _bHidden)
    {
      throw new NotImplementedException();
    }

    public void Expand() { throw new NotImplementedException(); }

    public void SetTitle() { throw new NotImplementedException(); }

    public static void ReDraw(Point _ptOrigin) { throw new NotImplementedException(); }
  }
}
