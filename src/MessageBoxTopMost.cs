/*
 * Shows a standard message box over a maximized, borderless, half-transparent topmost form that
 * dims the screen, and stores the button pressed in Result. ShowTopMost keeps its arguments in
 * fields because the box is raised later, from the overlay's Load handler, which then closes the
 * overlay.
 */
using System;
using System.Windows.Forms;

namespace printClient
{
  public class MessageBoxTopMost : Form
  {
    public MessageBoxTopMost()
    {
    }

    private string m_sMsg;
    private string m_sTitle;
    private MessageBoxButtons m_Buttons;
    private MessageBoxIcon m_Icon;

    /// <summary>
    /// Keeps Cancel until the overlay's Load handler has run.
    /// </summary>
    public DialogResult Result = DialogResult.Cancel;

    public void ShowTopMost(string _sMsg, string _sTitle,MessageBoxButtons _buttons, MessageBoxIcon _icon)
    {
      m_sMsg = _sMsg;
      m_sTitle = _sTitle;
      m_Buttons = _buttons;
      m_Icon = _icon;

      Form overlay = new Form();
      overlay.TopMost = true;
      overlay.WindowState = FormWindowState.Maximized;
      overlay.FormBorderStyle = FormBorderStyle.None;
      overlay.Opacity = 0.5;
      overlay.Load += new EventHandler(overlay_Load);
      overlay.Show();
    }

    private void overlay_Load(object sender, EventArgs e)
    {
      Result = MessageBox.Show(m_sMsg, m_sTitle, m_Buttons, m_Icon);

      Form overlay = (Form)sender;
      overlay.Close();
    }

  }
}
