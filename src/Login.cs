using System;
using System.Net;
using System.Windows.Forms;
using Raldator;
using Raldator.LibUtils;
using Raldator.ClientLibUtils;

namespace printClient
{
  /// <summary>
  /// Logs the user in to the web service, with the saved details when there are any.
  /// </summary>
  public partial class Login : Form
  {
    private bool m_bNewApi;
    private bool m_bLoggedIn;
    private string m_sSavedUsername = "";
    private string m_sSavedPassword = "";

    /// <summary>
    /// True when the window was cancelled or closed without a login.
    /// </summary>
    public bool ExitApp { get; private set; }

    /// <summary>
    /// _bNewApi: a login makes a new Program.WebServerAPI; otherwise it uses the one already made.
    /// </summary>
    public Login(bool _bNewApi)
    {
      FenveviaTracer.Trace("() - new API {0}", _bNewApi);
      InitializeComponent();
      m_bNewApi = _bNewApi;
      Text = Properties.Resources.Login_Log_In_To + " " + ProductSettings.AppName + " " + Properties.Resources.Login_Client;
      Icon = ProductSettings.GetIcon();

      try
      {
        FenveviaConfigSettings cs = ClientUtils.OpenClientConfigSettings(ProductSettings.Feature.PrintClient, true);
        m_sSavedUsername = cs["username"];
        m_sSavedPassword = DecryptPassword(cs["password"]);
      }
      catch (Exception ex)
      {
        FenveviaTracer.Error(ex);
      }
      txtUsername.Text = m_sSavedUsername;
      txtPassword.Text = m_sSavedPassword;
      chkRemember.Checked = m_sSavedUsername.NotEmpty();
    }

    /// <summary>
    /// The saved password in plain text; one that does not decrypt counts as none.
    /// </summary>
    private static string DecryptPassword(string _sEncrypted)
    {
      if (_sEncrypted.IsEmpty())
        return "";
      try
      {
        return EncryptDecrypt.Decrypt(_sEncrypted);
      }
      catch (Exception ex)
      {
        FenveviaTracer.Error(ex);
        return "";
      }
    }

    private void Login_Shown(object sender, EventArgs e)
    {
      // With both details saved the login goes ahead at once, so a silent post needs no typing.
      if (m_sSavedUsername.NotEmpty() && m_sSavedPassword.NotEmpty())
      {
        FenveviaTracer.Trace("() - trying the saved details of '{0}'", m_sSavedUsername);
        TryLogin();
      }
    }

    private void btnLogin_Click(object sender, EventArgs e)
    {
      TryLogin();
    }

    private void btnCancel_Click(object sender, EventArgs e)
    {
      Close();
    }

    private void Login_FormClosing(object sender, FormClosingEventArgs e)
    {
      ExitApp = !m_bLoggedIn;
      FenveviaTracer.Trace("() - ExitApp {0}", ExitApp);
    }

    /// <summary>
    /// Logs in with the typed details; closes on success, otherwise says why and stays open.
    /// </summary>
    private void TryLogin()
    {
      string sUsername = txtUsername.Text.Trim();
      string sPassword = txtPassword.Text;
      if (sUsername.IsEmpty())
      {
        lblStatus.Text = Properties.Resources.Login_Enter_UserName_Password;
        return;
      }

      lblStatus.Text = Properties.Resources.Login_Trying_Log_In;
      lblStatus.Refresh();
      Cursor = Cursors.WaitCursor;
      btnLogin.Enabled = false;
      string sService = ProductSettings.GetServiceDisplayName(ProductSettings.Feature.PrintClient);
      bool bAccepted = false;
      try
      {
        FenveviaWebApiWrapper api = m_bNewApi ? new FenveviaWebApiWrapper(ProductSettings.Feature.PrintClient, "") : Program.WebServerAPI;
        FenveviaTracer.Trace("() - logging in '{0}' at {1}", sUsername, api.Url);
        bAccepted = api.Login(sUsername, sPassword);
        // A new wrapper replaces the program's one only once it is logged in.
        if (bAccepted)
          Program.WebServerAPI = api;
      }
      catch (Exception ex)
      {
        // A WebException means the server could not be reached; either way the window stays open.
        FenveviaTracer.Error(ex);
        lblStatus.Text = "";
        string sReason = ex is WebException ? ex.Message : ex.GetType().Name + ": " + ex.Message;
        MessageBox.Show(this, Properties.Resources.Login_Problem_Logging_In + " " + sService + ":\n" + sReason,
          Properties.Resources.Login_Login_Error, MessageBoxButtons.OK, MessageBoxIcon.Error);
        return;
      }
      finally
      {
        Cursor = Cursors.Default;
        btnLogin.Enabled = true;
      }

      FenveviaTracer.Trace("() - accepted {0}", bAccepted);
      if (!bAccepted)
      {
        lblStatus.Text = "";
        MessageBox.Show(this, Properties.Resources.Login_Problem_Logging_In + " " + sService + " " + Properties.Resources.Login_Problem_Logging_In1 + " " + ProductSettings.AppName + ".\n\n" +
          Properties.Resources.Login_Problem_Logging_In2 + " " + ProductSettings.AppName + " " + Properties.Resources.Login_Problem_Logging_In3,
          Properties.Resources.Login_Login_Error, MessageBoxButtons.OK, MessageBoxIcon.Exclamation);
        return;
      }

      if (chkRemember.Checked && (sUsername != m_sSavedUsername || sPassword != m_sSavedPassword))
        SaveDetails(sUsername, sPassword);

      m_bLoggedIn = true;
      Close();
    }

    /// <summary>
    /// Saves the details to the user's config; replacing saved ones asks first.
    /// </summary>
    private void SaveDetails(string _sUsername, string _sPassword)
    {
      if (m_sSavedUsername.NotEmpty() && MessageBox.Show(this, Properties.Resources.Login_Changed_Saved_Username_Password + " " + Properties.Resources.Login_Remember_New_Details,
        Text, MessageBoxButtons.YesNo, MessageBoxIcon.Question) != DialogResult.Yes)
        return;

      FenveviaTracer.Trace("() - saving the details of '{0}'", _sUsername);
      try
      {
        FenveviaConfigSettings cs = ClientUtils.OpenClientConfigSettings(ProductSettings.Feature.PrintClient, true);
        cs["username"] = _sUsername;
        cs["password"] = EncryptDecrypt.Encrypt(_sPassword);
      }
      catch (Exception ex)
      {
        FenveviaTracer.Error(ex);
      }
    }
  }
}
