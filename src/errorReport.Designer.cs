namespace printClient
{
  partial class errorReport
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
      System.ComponentModel.ComponentResourceManager resources = new System.ComponentModel.ComponentResourceManager(typeof(errorReport));
      this.txtErrRep = new System.Windows.Forms.RichTextBox();
      this.btnClose = new System.Windows.Forms.Button();
      this.buttonEmail = new System.Windows.Forms.Button();
      this.lblClose = new System.Windows.Forms.Label();
      this.lblHelpUs = new System.Windows.Forms.Label();
      this.btnRestart = new System.Windows.Forms.Button();
      this.btnCopy = new System.Windows.Forms.Button();
      this.SuspendLayout();
      // 
      // txtErrRep
      // 
      this.txtErrRep.Anchor = ((System.Windows.Forms.AnchorStyles)((((System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Bottom)
                  | System.Windows.Forms.AnchorStyles.Left)
                  | System.Windows.Forms.AnchorStyles.Right)));
      this.txtErrRep.BackColor = System.Drawing.Color.White;
      this.txtErrRep.Location = new System.Drawing.Point(12, 136);
      this.txtErrRep.Name = "txtErrRep";
      this.txtErrRep.ReadOnly = true;
      this.txtErrRep.Size = new System.Drawing.Size(482, 148);
      this.txtErrRep.TabIndex = 0;
      this.txtErrRep.Text = "";
      // 
      // btnClose
      // 
      this.btnClose.Anchor = ((System.Windows.Forms.AnchorStyles)((System.Windows.Forms.AnchorStyles.Bottom | System.Windows.Forms.AnchorStyles.Right)));
      this.btnClose.Location = new System.Drawing.Point(409, 290);
      this.btnClose.Name = "btnClose";
      this.btnClose.Size = new System.Drawing.Size(85, 23);
      this.btnClose.TabIndex = 1;
      this.btnClose.Text = "Close";
      this.btnClose.UseVisualStyleBackColor = true;
      this.btnClose.Click += new System.EventHandler(this.btnClose_Click);
      // 
      // buttonEmail
      // 
      this.buttonEmail.Anchor = ((System.Windows.Forms.AnchorStyles)((System.Windows.Forms.AnchorStyles.Bottom | System.Windows.Forms.AnchorStyles.Left)));
      this.buttonEmail.Location = new System.Drawing.Point(12, 290);
      this.buttonEmail.Name = "buttonEmail";
      this.buttonEmail.Size = new System.Drawing.Size(107, 23);
      this.buttonEmail.TabIndex = 2;
      this.buttonEmail.Text = "Email Report";
      this.buttonEmail.UseVisualStyleBackColor = true;
      this.buttonEmail.Click += new System.EventHandler(this.buttonEmail_Click);
      // 
      // lblClose
      // 
      this.lblClose.AutoSize = true;
      this.lblClose.Location = new System.Drawing.Point(12, 9);
      this.lblClose.Name = "lblClose";
      this.lblClose.Size = new System.Drawing.Size(87, 13);
      this.lblClose.TabIndex = 4;
      this.lblClose.Text = "Text loaded here";
      // 
      // lblHelpUs
      // 
      this.lblHelpUs.Anchor = ((System.Windows.Forms.AnchorStyles)(((System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Left)
                  | System.Windows.Forms.AnchorStyles.Right)));
      this.lblHelpUs.Location = new System.Drawing.Point(12, 31);
      this.lblHelpUs.Name = "lblHelpUs";
      this.lblHelpUs.Size = new System.Drawing.Size(482, 102);
      this.lblHelpUs.TabIndex = 5;
      this.lblHelpUs.Text = "Text loaded here";
      // 
      // btnRestart
      // 
      this.btnRestart.Anchor = ((System.Windows.Forms.AnchorStyles)((System.Windows.Forms.AnchorStyles.Bottom | System.Windows.Forms.AnchorStyles.Right)));
      this.btnRestart.Location = new System.Drawing.Point(318, 290);
      this.btnRestart.Name = "btnRestart";
      this.btnRestart.Size = new System.Drawing.Size(85, 23);
      this.btnRestart.TabIndex = 6;
      this.btnRestart.Text = "Restart";
      this.btnRestart.UseVisualStyleBackColor = true;
      this.btnRestart.Click += new System.EventHandler(this.btnRestart_Click);
      // 
      // btnCopy
      // 
      this.btnCopy.Anchor = ((System.Windows.Forms.AnchorStyles)((System.Windows.Forms.AnchorStyles.Bottom | System.Windows.Forms.AnchorStyles.Left)));
      this.btnCopy.Location = new System.Drawing.Point(12, 290);
      this.btnCopy.Name = "btnCopy";
      this.btnCopy.Size = new System.Drawing.Size(107, 23);
      this.btnCopy.TabIndex = 3;
      this.btnCopy.Text = "1. Copy Text";
      this.btnCopy.UseVisualStyleBackColor = true;
      this.btnCopy.Visible = false;
      this.btnCopy.Click += new System.EventHandler(this.btnCopy_Click);
      // 
      // errorReport
      // 
      this.AutoScaleMode = System.Windows.Forms.AutoScaleMode.Dpi;
      this.ClientSize = new System.Drawing.Size(506, 326);
      this.Controls.Add(this.btnRestart);
      this.Controls.Add(this.lblHelpUs);
      this.Controls.Add(this.lblClose);
      this.Controls.Add(this.buttonEmail);
      this.Controls.Add(this.btnClose);
      this.Controls.Add(this.txtErrRep);
      this.Controls.Add(this.btnCopy);
      this.Icon = ((System.Drawing.Icon)(resources.GetObject("$this.Icon")));
      this.MaximizeBox = false;
      this.MinimizeBox = false;
      this.MinimumSize = new System.Drawing.Size(514, 353);
      this.Name = "errorReport";
      this.SizeGripStyle = System.Windows.Forms.SizeGripStyle.Hide;
      this.StartPosition = System.Windows.Forms.FormStartPosition.CenterScreen;
      this.Text = "Error Report";
      this.TopMost = true;
      this.Load += new System.EventHandler(this.errorReport_Load);
      this.ResumeLayout(false);
      this.PerformLayout();
    }

    private System.Windows.Forms.RichTextBox txtErrRep;
    private System.Windows.Forms.Button btnClose;
    private System.Windows.Forms.Button buttonEmail;
    private System.Windows.Forms.Label lblClose;
    private System.Windows.Forms.Label lblHelpUs;
    private System.Windows.Forms.Button btnRestart;
    private System.Windows.Forms.Button btnCopy;
  }
}
