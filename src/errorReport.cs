/*
 * Error dialog that shows a report text read-only and lets the user close, email or restart. The
 * constructor fills in the report and localized captions and sets button visibility: Restart
 * appears only when restart is allowed and carry-on mode is off, and carry-on mode relabels Close
 * as Continue. The Load handler then sets the remaining button texts and the window title from
 * resources. The caller reads DialogResult: Restart, after a Yes confirmation, returns OK, while
 * Close returns Cancel.
 */
using System;
using System.Windows.Forms;
using System.Diagnostics;
using Raldator.ClientLibUtils;
using System.Text;
using Raldator;

namespace printClient
{
  public partial class errorReport : Form
  {
    /// <summary>
    /// Kept for the Load handler, which runs after the constructor and would otherwise overwrite
    /// the Continue caption.
    /// </summary>
    private bool m_bCarryOn;

    public errorReport(string errText, bool allowRestart, bool _bCarryOn = false)
    {
      this.InitializeComponent();
      this.txtErrRep.Text = errText;

      this.lblClose.Text = ProductSettings.AppName + " " + printClient.Properties.Resources.errorReport_Encountered_Error;
      this.lblHelpUs.Text = printClient.Properties.Resources.errorReport_Help_Improve + " " + ProductSettings.AppName + printClient.Properties.Resources.errorReport_Help_Improve1;

      // For example, allowRestart true with _bCarryOn true still hides Restart.
      this.btnRestart.Visible = allowRestart && (_bCarryOn == false);
      m_bCarryOn = _bCarryOn;
      if(_bCarryOn)
      {
        this.btnClose.Text = printClient.Properties.Resources.errorReport_Continue;
      }

      this.Icon = ProductSettings.GetIcon();
    }


    private void buttonEmail_Click(object sender, EventArgs e)
    {

      StringBuilder sUrl = new StringBuilder();
      sUrl.Append("mailto:" + ProductSettings.SupportEmail);
      sUrl.Append("?subject=" + ProductSettings.AppName + " " + ClientUtils.VERSION_NUMBER + " Crash Report");
      // The report is escaped (a line feed becomes %0A, an ampersand %26), because a mailto
      // address cannot hold raw newlines and an '&', '#' or '%' would end or garble the body.
      sUrl.Append("&body=" + printClient.Properties.Resources.errorReport_Email_Report + ":%0A" + Uri.EscapeDataString(this.txtErrRep.Text) + "%0A" +
        printClient.Properties.Resources.errorReport_Enter_Information + "%0A%0A%0A%0A");

      Process p = new Process();
      // With shell execute, the mailto URL given as the file name goes to the system's default
      // mail handler; the process object is disposed at once because nothing waits on it.
      p.StartInfo.FileName = sUrl.ToString();
      p.StartInfo.UseShellExecute = true;
      p.StartInfo.RedirectStandardOutput = false;
      p.Start();
      p.Dispose();
      Close();
    }

    private void btnCopy_Click(object sender, EventArgs e)
    {
      Clipboard.SetText(this.txtErrRep.Text);
    }

    private void btnClose_Click(object sender, EventArgs e)
    {
      DialogResult = DialogResult.Cancel;
      Close();
    }

    private void btnRestart_Click(object sender, EventArgs e)
    {
      if(
        MessageBox.Show(printClient.Properties.Resources.errorReport_Restarting + " " + ProductSettings.AppName + " " +
        printClient.Properties.Resources.errorReport_Restarting1 + " " + ProductSettings.AppName + ",\n" +
        printClient.Properties.Resources.errorReport_Restarting2 + " " + ProductSettings.AppName + " " +
        printClient.Properties.Resources.errorReport_Restarting3 + " " + ProductSettings.AppName + "?"
        , printClient.Properties.Resources.errorReport_Restarting4 + " " + ProductSettings.AppName + "?",
        MessageBoxButtons.YesNo, MessageBoxIcon.Exclamation
        ) == DialogResult.Yes
        )
      {
        // OK is returned only on Yes, so callers can tell a restart request from a plain close.
        DialogResult = DialogResult.OK;
        this.Close();
      }
    }

    private void errorReport_Load(object sender, EventArgs e)
    {

      // Carry-on mode keeps the Continue label the constructor gave Close.
      if(!m_bCarryOn)
      {
        this.btnClose.Text = printClient.Properties.Resources.errorReport_Close;
      }
      this.buttonEmail.Text = printClient.Properties.Resources.errorReport_Email_Report;
      this.btnRestart.Text = printClient.Properties.Resources.errorReport_Restart;

      this.Text = printClient.Properties.Resources.errorReport_Error_Report;
    }


  }
}
