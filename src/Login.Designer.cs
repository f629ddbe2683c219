namespace printClient
{
  partial class Login
  {
    private System.ComponentModel.IContainer components = null;

    protected override void Dispose(bool disposing)
    {
      if(disposing && (components != null))
      {
        components.Dispose();
      }
      base.Dispose(disposing);
    }

    private void InitializeComponent()
    {
      this.lblUsername = new System.Windows.Forms.Label();
      this.txtUsername = new System.Windows.Forms.TextBox();
      this.lblPassword = new System.Windows.Forms.Label();
      this.txtPassword = new System.Windows.Forms.TextBox();
      this.chkRemember = new System.Windows.Forms.CheckBox();
      this.btnLogin = new System.Windows.Forms.Button();
      this.btnCancel = new System.Windows.Forms.Button();
      this.lblStatus = new System.Windows.Forms.Label();
      this.SuspendLayout();
      // 
      // lblUsername
      // 
      this.lblUsername.AutoSize = true;
      this.lblUsername.Location = new System.Drawing.Point(12, 19);
      this.lblUsername.Name = "lblUsername";
      this.lblUsername.Size = new System.Drawing.Size(60, 13);
      this.lblUsername.TabIndex = 0;
      this.lblUsername.Text = printClient.Properties.Resources.Login_Username;
      // 
      // txtUsername
      // 
      this.txtUsername.Location = new System.Drawing.Point(100, 16);
      this.txtUsername.Name = "txtUsername";
      this.txtUsername.Size = new System.Drawing.Size(200, 20);
      this.txtUsername.TabIndex = 1;
      // 
      // lblPassword
      // 
      this.lblPassword.AutoSize = true;
      this.lblPassword.Location = new System.Drawing.Point(12, 49);
      this.lblPassword.Name = "lblPassword";
      this.lblPassword.Size = new System.Drawing.Size(53, 13);
      this.lblPassword.TabIndex = 2;
      this.lblPassword.Text = printClient.Properties.Resources.Login_Password;
      // 
      // txtPassword
      // 
      this.txtPassword.Location = new System.Drawing.Point(100, 46);
      this.txtPassword.Name = "txtPassword";
      this.txtPassword.Size = new System.Drawing.Size(200, 20);
      this.txtPassword.TabIndex = 3;
      this.txtPassword.UseSystemPasswordChar = true;
      // 
      // chkRemember
      // 
      this.chkRemember.AutoSize = true;
      this.chkRemember.Location = new System.Drawing.Point(100, 74);
      this.chkRemember.Name = "chkRemember";
      this.chkRemember.Size = new System.Drawing.Size(94, 17);
      this.chkRemember.TabIndex = 4;
      this.chkRemember.Text = printClient.Properties.Resources.Login_Remember_Me;
      this.chkRemember.UseVisualStyleBackColor = true;
      // 
      // btnLogin
      // 
      this.btnLogin.Location = new System.Drawing.Point(144, 104);
      this.btnLogin.Name = "btnLogin";
      this.btnLogin.Size = new System.Drawing.Size(75, 23);
      this.btnLogin.TabIndex = 5;
      this.btnLogin.Text = printClient.Properties.Resources.Login_Log_In;
      this.btnLogin.UseVisualStyleBackColor = true;
      this.btnLogin.Click += new System.EventHandler(this.btnLogin_Click);
      // 
      // btnCancel
      // 
      this.btnCancel.Location = new System.Drawing.Point(225, 104);
      this.btnCancel.Name = "btnCancel";
      this.btnCancel.Size = new System.Drawing.Size(75, 23);
      this.btnCancel.TabIndex = 6;
      this.btnCancel.Text = printClient.Properties.Resources.Login_Cancel;
      this.btnCancel.UseVisualStyleBackColor = true;
      this.btnCancel.Click += new System.EventHandler(this.btnCancel_Click);
      // 
      // lblStatus
      // 
      this.lblStatus.Location = new System.Drawing.Point(12, 136);
      this.lblStatus.Name = "lblStatus";
      this.lblStatus.Size = new System.Drawing.Size(288, 30);
      this.lblStatus.TabIndex = 7;
      // 
      // Login
      // 
      this.AcceptButton = this.btnLogin;
      this.AutoScaleDimensions = new System.Drawing.SizeF(6F, 13F);
      this.AutoScaleMode = System.Windows.Forms.AutoScaleMode.Font;
      this.CancelButton = this.btnCancel;
      this.ClientSize = new System.Drawing.Size(314, 172);
      this.Controls.Add(this.lblUsername);
      this.Controls.Add(this.txtUsername);
      this.Controls.Add(this.lblPassword);
      this.Controls.Add(this.txtPassword);
      this.Controls.Add(this.chkRemember);
      this.Controls.Add(this.btnLogin);
      this.Controls.Add(this.btnCancel);
      this.Controls.Add(this.lblStatus);
      this.FormBorderStyle = System.Windows.Forms.FormBorderStyle.FixedDialog;
      this.MaximizeBox = false;
      this.MinimizeBox = false;
      this.Name = "Login";
      this.StartPosition = System.Windows.Forms.FormStartPosition.CenterScreen;
      this.Text = printClient.Properties.Resources.Login_Login;
      this.FormClosing += new System.Windows.Forms.FormClosingEventHandler(this.Login_FormClosing);
      this.Shown += new System.EventHandler(this.Login_Shown);
      this.ResumeLayout(false);
      this.PerformLayout();
    }

    private System.Windows.Forms.Label lblUsername;
    private System.Windows.Forms.TextBox txtUsername;
    private System.Windows.Forms.Label lblPassword;
    private System.Windows.Forms.TextBox txtPassword;
    private System.Windows.Forms.CheckBox chkRemember;
    private System.Windows.Forms.Button btnLogin;
    private System.Windows.Forms.Button btnCancel;
    private System.Windows.Forms.Label lblStatus;
  }
}
