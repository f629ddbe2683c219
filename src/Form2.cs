/*
 * Runs the posting window: it takes one printed or passed-in PDF or Word file, previews it page by
 * page over the chosen template's background, and posts it through Program.WebServerAPI. The
 * constructor records the file path. Form2_Load then loads settings and templates (from disk in
 * quick and silent modes, from the server otherwise), copies the file into a per-run temp folder
 * and builds m_OriginalLetter. It then fills the template list, whose selection handler drives the
 * preview and cost. m_WorkingLetter starts as the original and is swapped for a split piece or
 * restored by a split reset. Attachments live as letter info objects on lstAttach item tags, and
 * posting runs through background posters whose completion handlers show warnings, re-post with
 * override flags, or chain to the next split item.
 */
using System;
using System.IO;
using System.Runtime.InteropServices;
using System.Drawing;
using System.Windows.Forms;
using System.Security.Principal;
using System.Collections.Generic;

using Raldator;
using Raldator.LibUtils;
using Raldator.ClientLibUtils;

namespace printClient
{
	/// <summary>
	/// Most state lives in the fields below and is changed by event handlers, which usually end by
	/// calling RefreshPreview and UpdateAllControls so the preview and buttons match the new state.
	/// </summary>
	public class Form2 : Form
	{
		/// <summary>
		/// user32 imports for the window system menu; the constants below are the matching Win32
		/// message and menu flag values.
		/// </summary>
		[DllImport("user32.dll", CharSet=CharSet.Auto, SetLastError=true)]
		private static extern IntPtr GetSystemMenu(IntPtr hWnd, bool bRevert);
		[DllImport("user32.dll", CharSet=CharSet.Auto, SetLastError=true)]
		private static extern bool AppendMenu(IntPtr hMenu, int uFlags, int uIDNewItem, string lpNewItem);
		[DllImport("user32.dll", CharSet=CharSet.Auto, SetLastError=true)]
		private static extern bool InsertMenu(IntPtr hMenu, int uPosition, int uFlags, int uIDNewItem, string lpNewItem);
		[DllImport("user32.dll", CharSet=CharSet.Auto, SetLastError=true)]
		private static extern bool EnableMenuItem(IntPtr hMenu, uint uIDEnableItem, uint uEnable);
		[DllImport("user32.dll", CharSet=CharSet.Auto, SetLastError=true)]
		private static extern bool CheckMenuItem(IntPtr hMenu, uint uIDCheckItem, uint uCheck);
		[DllImport("user32.dll", CharSet=CharSet.Auto, SetLastError=true)]
		private static extern bool GetMenuState(IntPtr hMenu, uint uId, uint uFlags);

		private const int WM_SYSCOMMAND = 0x0112;
		private const int MF_STRING = 0x0;
		private const int MF_SEPARATOR = 0x800;
		private const uint MF_DISABLED = 0x00000002;
		private const uint MF_ENABLED = 0x00000000;
		private const uint MF_UNCHECKED = 0x00000000;
		private const uint MF_CHECKED = 0x00000008;

		private const int ID_MENU_CONFIRMATIONS = 1;
		private const int ID_MENU_QUICKMODE = 2;

		/// <summary>
		/// Win32 system-modal message box value, cast because MessageBoxOptions has no named member
		/// for it; it is passed as the options argument so those boxes are system-modal.
		/// </summary>
		private const MessageBoxOptions MB_SYSTEMMODAL = (MessageBoxOptions)0x1000;

		/// <summary>
		/// Ratio of physical screen pixels to device-independent units, set in the constructor and
		/// handed to ExpanderPanel in initialisePanels; fonts and panel sizes are multiplied or
		/// divided by it.
		/// </summary>
		private static float m_ScaleRatio = 1;

		/// <summary>
		/// Name suffixes for cached files; in this class only SplitSuffix is matched, by
		/// deleteSplitFiles.
		/// </summary>
		public const string AddressSuffix = "_addr";
		public const string PreviewSuffix = "_preview";
		public const string SplitSuffix = "_split";

		/// <summary>
		/// Path of the file to post: set from the first command-line argument, replaced by the
		/// converted PDF for Word input, and then copied or moved into m_sTempFolder.
		/// </summary>
		private string m_sPdfName = "";
		/// <summary>
		/// One-based page shown in the preview, counting letter pages first and then attachment
		/// pages, so it runs from 1 to m_ViewablePageCount.
		/// </summary>
		private int m_CurrentPage = 1;
		/// <summary>
		/// Client option bits. The default holds until settings or the server supply a value, and
		/// initialisePanels tests it with HasFlag to decide which panels are hidden.
		/// </summary>
		private int m_ClientOptions = 0x28;
		/// <summary>
		/// Smallest number of scanned address lines that lets addressWindow_MouseHover mark the
		/// address valid.
		/// </summary>
		private int m_MinAddressLines = 2;
		/// <summary>
		/// First-time help popup docked over the preview when no default template is saved; the
		/// first template selection closes it.
		/// </summary>
		private Form m_FirstTimeUser = null;
		/// <summary>
		/// m_OriginalLetter is the whole loaded file; m_WorkingLetter is what is previewed and
		/// posted, either the original or the split piece picked in lstSplitDocs.
		/// </summary>
		private FenveviaClientLetterInfo m_OriginalLetter = null;
		private FenveviaClientLetterInfo m_WorkingLetter = null;
		/// <summary>
		/// Letter pages plus all attachment pages; it is recomputed each time the working letter or
		/// the attachment list changes.
		/// </summary>
		private int m_ViewablePageCount = 0;
		/// <summary>
		/// Live draw-and-scan session; it is non-null only between MouseDown and MouseUp on the
		/// preview while drawing mode is on.
		/// </summary>
		private FenveviaDrawAndScan m_DrawAndScan = null;

		/// <summary>
		/// Message put back on the status bar after a temporary hover message.
		/// </summary>
		public string sbLastMessage = printClient.Properties.Resources.Form2_No_Document_Load;
		/// <summary>
		/// Address box from the selected template, in the template's page units; AddAddressBox
		/// scales it to bitmap pixels.
		/// </summary>
		private Rectangle m_rcAddress = new Rectangle();
		private List<FenveviaClientTemplateInfo> m_lstTemplates = new List<FenveviaClientTemplateInfo>();
		private List<FenveviaClientBackgroundInfo> m_lstBackgrounds = new List<FenveviaClientBackgroundInfo>();
		/// <summary>
		/// Per-run folder under the user data folder; Form2_Load creates it and CleanUpTempFiles
		/// deletes it with its contents.
		/// </summary>
		private string m_sTempFolder = "";

		/// <summary>
		/// m_bClose marks that closing is under way, so the close paths do not clean up and close a
		/// second time; m_bClosing picks between close branches in FormClosing and btnCancel_Click
		/// that run the same steps.
		/// </summary>
		public bool m_bClose = false;
		public bool m_bClosing = false;
		/// <summary>
		/// True while a post is in progress; FormClosing asks before aborting and sets it back if
		/// the user says No.
		/// </summary>
		private bool m_bSending = false;

		/// <summary>
		/// The Warned flags become the no-postcode-check and no-extra-address-check bits on later
		/// posts once the user accepts a warning. The Ignored flags let split posting pass an error
		/// the user has already chosen to skip.
		/// </summary>
		private bool m_bAddressValidWarned = false;
		private bool m_bOtherAddressWarned = false;
		private bool m_bAddressValidIgnored = false;
		private bool m_bOtherAddressIgnored = false;

		/// <summary>
		/// Set when the server's pricing table has a BasePrice entry; only then does
		/// costPanelExtraTitle ask the server for a price.
		/// </summary>
		private bool bShowUserPricing = false;
		private Dictionary<string, decimal> m_Pricing;

		/// <summary>
		/// Result of the last address scan; UpdateAllControls and addressWindow_MouseHover enable
		/// or disable Post from it.
		/// </summary>
		private bool m_bAddressValid = false;

		/// <summary>
		/// Overlay placed over the address box of page 1; hovering it rescans the address.
		/// RefreshPreview disposes and recreates it each time page 1 is rendered.
		/// </summary>
		TranspCtrl m_AddressWindow = new TranspCtrl();

		private System.ComponentModel.IContainer components = null;
		private RichTextBox tb1;
		private PictureBox pctPreview;
		private Panel panel1;
		private StatusStrip statusBar1;
		private Button btnNavStart;
		private Button btnNavPrev;
		private Button btnNavNext;
		private Button btnNavEnd;
		private PictureBox pctBrand;
		private ComboBox cmbTemplates;
		private ListView lstAttach;
		private Button btnAttRem;
		private Button btnAttAdd;
		private Button btnAttDown;
		private Button btnAttUp;
		private ColumnHeader columnHeader1;
		private TextBox txtPageCount;
		private Button btnSplit;
		private Button btnSplitKeywordDraw;
		private TextBox txtSplitCoords;
		private TextBox txtSplitKeyword;
		private Label lblSides;
		private TextBox txtSplitPageCount;
		private RadioButton rdoSplitPage;
		private RadioButton rdoSplitKeyword;
		private Label lblFoundAt;
		private ListView lstSplitDocs;
		private ColumnHeader clmLetter;
		private ColumnHeader clmStatus;
		private CheckBox btnHelp;
		private Button btnMyProductName;
		private Button btnCancel;
		private CheckBox chkDocumentum;
		private ExpanderPanel expanelPostOpts;
		private ExpanderPanel expanelTemplate;
		private ExpanderPanel expanelSplit;
		private ExpanderPanel expanelAttachments;
		private StatusStrip statusStrip1;
		private ExpanderPanel expanelAdvanced;
		private ExpanderPanel expanelCost;
		private Label lblCostDetails;
		private Label txtTemplateDetails;
		private Button btnPrint;
		private Panel pnlStack;
		private ToolStripStatusLabel toolStripStatusLabel1;
		private ToolStripStatusLabel statusBar;
		private CheckBox chkColour;
		private CheckBox chkFirst;
		private CheckBox chkSimplex;
		private Button btnPreview;
		private CheckBox chkEnableSplit;
		private Label lblMode;
		private ToolStripProgressBar prgThreadProgress;
		private WebBrowser webHelp;

		/// <summary>
		/// Takes the file to post as the first argument. Without one, it shows a message and
		/// returns before the panel header hover handlers are wired.
		/// </summary>
		public Form2(string[] args)
		{
			FenveviaTracer.Trace("()");
			InitializeComponent();
			
			// Physical pixel width divided by WPF's device-independent width: at 150% scaling a
			// 1920-pixel screen reports 1280 units, giving 1.5.
			double scrW = Screen.PrimaryScreen.Bounds.Width;
			double pageW = System.Windows.SystemParameters.PrimaryScreenWidth;
			m_ScaleRatio = (float)(scrW / pageW);

			// Branding comes from ProductSettings and replaces the images set in
			// InitializeComponent.
			pctBrand.Image = Raldator.ProductSettings.GetBanner();
			pctBrand.SizeMode = PictureBoxSizeMode.Zoom;
			this.Icon = Raldator.ProductSettings.GetIcon();
			this.Opacity = 1;

			SetTitle();

            string msg;
            Form TopLevel;
            if (args.Length > 0)
            {
                FenveviaTracer.Trace("() - Argument found: '{0}'", args[0]);
                m_sPdfName = args[0];
            }
            else
            {
                msg = printClient.Properties.Resources.Form2_You_Cannot_Run + " " + ProductSettings.AppName + " " +
                    printClient.Properties.Resources.Form2_You_Cannot_Run1 + " " + ProductSettings.AppName + " Printer";

                TopLevel = new Form();
                TopLevel.TopMost = true;
                MessageBox.Show(TopLevel, msg, printClient.Properties.Resources.Form2_Wrong_Way, MessageBoxButtons.OK, MessageBoxIcon.Asterisk);

                return;
            }

			// Link controls to callback handlers
			expanelCost.Header.MouseEnter += new EventHandler(expanelCost_Header_MouseEnter);
			expanelTemplate.Header.MouseEnter += new EventHandler(expanelTemplate_Header_MouseEnter);
			expanelPostOpts.Header.MouseEnter += new EventHandler(expanelPostOpts_Header_MouseEnter);
			expanelSplit.Header.MouseEnter += new EventHandler(expanelSplit_Header_MouseEnter);
			expanelAttachments.Header.MouseEnter += new EventHandler(expanelAttachments_Header_MouseEnter);

            // Hidden, minimized and shown again so the window starts minimized; Form2_Load sets
            // WindowState back to Normal.
            Hide();
            WindowState = FormWindowState.Minimized;
			Show();

			FenveviaTracer.Trace("() - return");
		}

		/// <summary>
		/// Runs the start-up steps in order: settings and templates, button and panel styling, Word
		/// conversion, temp copy, letter load, then template selection, which renders the first
		/// preview. Each failure shows a message and returns early, so the later steps are not run.
		/// </summary>
		private void Form2_Load(object sender, EventArgs e)
		{
			FenveviaTracer.Trace("()");

			WindowState = FormWindowState.Normal;
			PdfPrintUtils.LoadCustomExtractionStrategySpaceWidthDivisor();

			try
			{
                FenveviaConfigSettings oConnStr = ClientUtils.OpenClientConfigSettings(ProductSettings.Feature.PrintClient, true);

                // Quick and silent modes work without calling the server. They use the template
                // and background saved to default.tpi and default.bgi by
                // cmbTemplates_SelectedValueChanged, plus options kept in settings.
                if (Program.Mode == PostMode.QuickMode || Program.Mode == PostMode.SilentMode)
				{
					FenveviaClientBackgroundInfo bgi = FenveviaClientBackgroundInfo.Deserialize("default.bgi");
					if (bgi != null)
						m_lstBackgrounds.Add(bgi);

					FenveviaClientTemplateInfo tmp = FenveviaClientTemplateInfo.Deserialize("default.tpi");
					if (tmp != null)
						m_lstTemplates.Add(tmp);

                    string sVal = oConnStr["ClientOptions"];
                    // Empty settings entries leave the field defaults in place.
                    if (sVal.NotEmpty())
                        m_ClientOptions = sVal.jsParseInt();

                    sVal = oConnStr["MinAddressLines"];
                    if (sVal.NotEmpty())
                        m_MinAddressLines = sVal.jsParseInt();
				}
				else
				{
					// Normal and confirmation-off modes fetch from the server and write
					// ClientOptions and MinAddressLines back to settings, so a later quick or
					// silent run reads the same values.
					m_lstBackgrounds = Program.WebServerAPI.GetBackgrounds();
					m_lstTemplates = Program.WebServerAPI.GetTemplates();
                    m_ClientOptions = Program.WebServerAPI.ClientOptions;
                    oConnStr["ClientOptions"] = m_ClientOptions.ToString();
                    m_MinAddressLines = Program.WebServerAPI.MinAddressLines;
                    oConnStr["MinAddressLines"] = m_MinAddressLines.ToString();

					// Prices are shown only if the returned table has a BasePrice key.
					m_Pricing = Program.WebServerAPI.GetUserPricing("");
					if (m_Pricing.ContainsKey("BasePrice"))
						bShowUserPricing = true;
				}
					

				// At Info trace level, each template is logged with its background file names; a
				// template with no matching background logs empty names.
				if (FenveviaTracer.TraceLevel == FenveviaTracer.Level.Info)	/// Debug only
				{
					FenveviaClientBackgroundInfo bi;
					foreach (FenveviaClientTemplateInfo ti in m_lstTemplates)
					{
						bi = (FenveviaClientBackgroundInfo)FenveviaBackgroundInfo.Find(m_lstBackgrounds.ToArray(), ti.BackgroundName);
						FenveviaTracer.Trace("() - template '{0}', bgname='{1}', backfile='{2}', contfile='{3}'", ti.Title, ti.BackgroundName,
							bi != null ? bi.BackgroundPdfFileName : "", bi != null ? bi.ContinuationPdfFileName : "");
					}
				}
			}
			catch (Exception ee)
			{
				// Any failure in this block, a settings read included, is shown as a connection
				// error and ends the load before buttons, panels or the letter are set up.
				FenveviaTracer.Error(ee);
				Form TopLevel = new Form();
				TopLevel.TopMost = true;
				MessageBox.Show(TopLevel, printClient.Properties.Resources.Form2_Connection_To + " " + ProductSettings.AppName + " " + printClient.Properties.Resources.Form2_Connection_To1,
					"Connection Error", MessageBoxButtons.OK, MessageBoxIcon.Error);
				return;
			}

			initialiseButtons();
			initialisePanels();

			Cursor CurrentCursor = Cursor;
			Cursor = Cursors.WaitCursor;
			pctPreview.ImageLocation = null;
			pctPreview.Refresh();

			// A Word file is converted to a PDF in a temp file, and m_sPdfName then points at the
			// converted copy; the wait cursor covers the conversion.
			if (ClientUtils.IsWordDoc(m_sPdfName))
			{
				String sTempFile = Utils.GetLocalTempFileName(".pdf");
				m_sPdfName = PdfConverter.ConvertWordToPdf(m_sPdfName, sTempFile);
			}
			Cursor = CurrentCursor;

            FenveviaTracer.Trace("() - checking folders");

            Utils.CreateDirectoryIfNotExists(ProductSettings.UserDataFolder);
            // A random subfolder under UserDataFolder\tmp keeps this run's cache apart from other
            // runs.
            m_sTempFolder = Path.Combine(ProductSettings.UserDataFolder, "tmp", System.IO.Path.GetRandomFileName());
            Utils.CreateDirectoryIfNotExists(m_sTempFolder);

			// Calling the handler directly applies the unchecked layout to the split controls even
			// when Checked was already false and no event fired.
			chkEnableSplit.Checked = false;
			chkEnableSplit_CheckedChanged(null, null);

			// The file is kept in the temp folder under a timestamp name unless it already lives
			// there. When Program's printed flag is set it is moved, so no source copy remains;
			// otherwise the source stays where it was.
			string sTimeStamp = DateTime.Now.ToBatchString() + ".pdf";
			FenveviaTracer.Trace("() - Reading Printer Stream ... ");
			FileInfo fi = new FileInfo(m_sPdfName);
			if (fi.DirectoryName != m_sTempFolder)
			{
				string sBackupName = Path.Combine(m_sTempFolder, sTimeStamp);
				if (Program.m_bPDFPrintedByNova)	// do not copy because takes a sec and blocks the preview
					fi.MoveTo(sBackupName);
				else
					fi.CopyTo(sBackupName);
				fi = new FileInfo(sBackupName);
			}

			try
			{
				FenveviaTracer.Trace("() - Loading working Letter");
				// CachePath is set before LoadFromPdfFile so rendered page images go into this
				// run's temp folder.
				m_OriginalLetter = new FenveviaClientLetterInfo(fi.FullName);
				m_OriginalLetter.CachePath = m_sTempFolder;
				m_OriginalLetter.LoadFromPdfFile(false, null);
				// Both fields share one object until a split piece is selected.
				m_WorkingLetter = m_OriginalLetter;
			}
			catch (FenveviaUnsupportedPaperException)
			{
				MessageBox.Show(printClient.Properties.Resources.Program_Pages_Unsupported + " " + ProductSettings.PrinterName,
					ProductSettings.PrinterName + " " + printClient.Properties.Resources.Program_File_Error,
					MessageBoxButtons.OK, MessageBoxIcon.Error, MessageBoxDefaultButton.Button1, MessageBoxOptions.DefaultDesktopOnly);
				return;
			}
			catch (Exception mex)
			{
				// Any other load failure is reported as an empty document when nothing loaded or
				// the page count is zero, otherwise with the exception's text.
				if (m_OriginalLetter == null || m_OriginalLetter.Pages == 0)
				{
					MessageBox.Show("Document is empty", ProductSettings.PrinterName + " " + printClient.Properties.Resources.Program_File_Error,
						MessageBoxButtons.OK, MessageBoxIcon.Error, MessageBoxDefaultButton.Button1, MessageBoxOptions.DefaultDesktopOnly);
				}
				else
				{
					MessageBox.Show("Error: " + mex.Message, ProductSettings.PrinterName + " " + printClient.Properties.Resources.Program_File_Error,
						MessageBoxButtons.OK, MessageBoxIcon.Error, MessageBoxDefaultButton.Button1, MessageBoxOptions.DefaultDesktopOnly);
				}
				return;
			}
			// lstAttach is still empty here, so this equals the letter's page count.
			m_ViewablePageCount = m_WorkingLetter.Pages + getAttachmentPageCount();
			FenveviaTracer.Trace("() - Loaded");
			// This reports the letter as empty, clears the temp folder and stops loading.
			if (m_WorkingLetter.Pages == 0)
			{
				CleanUpTempFiles();
				Form TopLevel = new Form();
				TopLevel.TopMost = true;
				MessageBox.Show(TopLevel, "The letter file has no Pages", "Error rendering file");
				return;
			}

			// Forward navigation is enabled only for documents of more than one page; the back
			// buttons stay disabled on page 1.
			if (m_ViewablePageCount > 1)
			{
				ClientUtils.EnableFormButton(btnNavEnd, true);
				ClientUtils.EnableFormButton(btnNavNext, true);
			}

			ClientUtils.EnableFormButton(btnPrint, true);		// despite normal logic, allow the posting of unchecked-address mail
			btnPrint.Focus();

			panel1.AutoScroll = false;
			lblMode.BackColor = ProductSettings.ThemeColour;
			lblMode.ForeColor = ProductSettings.ControlTextColour;
			lblMode.Text = Program.Mode.ToString();

			SetConstantStatusBarMessage(printClient.Properties.Resources.Form2_Mail_Ready_Posting);
			ActiveControl = btnPrint;
			pctPreview.Enabled = true;
            pctPreview.SizeMode = PictureBoxSizeMode.Zoom;
			pctPreview.Size = panel1.Size;
			// Column widths fill the list views: the attachment column takes the list width minus
			// 4, and the split status column takes what the name column leaves, minus 1.
			lstAttach.Columns[0].Width = lstAttach.Width - 4;
			lstSplitDocs.Columns[1].Width = lstSplitDocs.Width - lstSplitDocs.Columns[0].Width - 1;

			// Filling the combo selects the saved template before its change handler is attached,
			// so no event fires; the direct call then renders the first preview.
			PopulateTemplatesCombo(m_WorkingLetter);
			cmbTemplates.Enabled = true;
			cmbTemplates_SelectedValueChanged(cmbTemplates, null);

			// tall mail fix
			if (m_WorkingLetter.Paper.Orientation == FenveviaPaperOrientation.TALL)
			{
				// With a 509-pixel-wide preview the height becomes 509 / 1.415 ≈ 359, and the box
				// is centred at 722 / 2 − 359 / 2 = 361 − 179 = 182.
				double fRatio = 1.415;	// landscape portrait
				float fHeight = pctPreview.Size.Width / (float)fRatio;
				pctPreview.Size = new Size(pctPreview.Size.Width, (int)fHeight);
				pctPreview.BorderStyle = BorderStyle.FixedSingle;
				pctPreview.Location = new Point(0, panel1.Height / 2 - pctPreview.Size.Height / 2);
			}

			ClientUtils.SetFormToolTips(this, "printclienttips.txt");

			// Translations run after the first preview. Texts that handlers later compare against
			// resource strings start from these values: Post and Close on btnPrint, the draw-area
			// text and OK on btnSplitKeywordDraw, and Split and Reset on btnSplit.
			LoadTranslations();

			// Silent mode posts by itself one second after load. Holding Ctrl during load keeps
			// the timer from starting, and holding it when the timer fires skips the post.
			if (Program.Mode == PostMode.SilentMode && (Control.ModifierKeys & Keys.Control) != Keys.Control)
			{
				Program.m_Timer.Interval = 1000;
				Program.m_Timer.Tick += new EventHandler(OnSilentPostTimerTick);
				Program.m_Timer.Start();
			}

			// Runs last so the forced simplex setting overrides the template and saved defaults
			// applied above.
			hardSetPostOptions();
		}

        /// <summary>
        /// Stops the shared timer first so the automatic post is tried only once.
        /// </summary>
        public void OnSilentPostTimerTick(object sender, EventArgs e)
		{
            Program.m_Timer.Stop();

            if ((Control.ModifierKeys & Keys.Control) != Keys.Control)
            {
                btnPrint_Click(null, null);
            }
		}

	    /// <summary>
	    /// Empties and removes this run's temp folder; it does nothing when the folder name was
	    /// never set or the folder is already gone.
	    /// </summary>
	    private void CleanUpTempFiles()
        {
            if (m_sTempFolder.Length == 0 || !Directory.Exists(m_sTempFolder))
                return;

            DirectoryInfo d = new DirectoryInfo(m_sTempFolder);
            d.Clearout();
            d.Delete(true);
        }

        /// <summary>
        /// Divides every coordinate by the scale and truncates: (100, 50, 200, 80) with scale 0.5
        /// becomes (200, 100, 400, 160).
        /// </summary>
        private Rectangle ScaleRect(Rectangle _rc, double _scale) { return new Rectangle((int)(_rc.X / _scale), (int)(_rc.Y / _scale), (int)(_rc.Width / _scale), (int)(_rc.Height / _scale)); }

		/// <summary>
		/// Draws the template's address box and a caption onto the preview bitmap and returns the
		/// box in bitmap pixels, or an empty rectangle when the template has no box.
		/// </summary>
		private Rectangle AddAddressBox(Rectangle _rcAddrBox, Rectangle _rcScanBox)
		{
			FenveviaTracer.Trace("(_rcBox={0})", _rcAddrBox.ToString());

			Rectangle rcScaled = new Rectangle();
			if (!_rcAddrBox.IsEmpty)
			{
				// fRatio is bitmap pixels per page unit: a 1240-pixel image of a 210-unit-wide
				// page gives about 5.9, so a box at X = 20 lands near pixel 118. Dividing by 1 /
				// fRatio in ScaleRect multiplies by it.
				float fRatio = pctPreview.Image.Width / Raldator.LibUtils.FenveviaPaperInfo.Pt2Mm(m_WorkingLetter.Paper.GetPageRect().Width);
				rcScaled = ScaleRect(_rcAddrBox, 1 / fRatio);

				using Pen pen = new Pen(ProductSettings.ThemeColour, 3);
				using Graphics graph = Graphics.FromImage(pctPreview.Image);
				graph.DrawRectangle(pen, rcScaled);

				using StringFormat sf = new StringFormat();
				sf.Alignment = StringAlignment.Center;
                String msg = printClient.Properties.Resources.Form2_The + " " + ProductSettings.ThemeColourName.ToLower() + " " + printClient.Properties.Resources.Form2_Box_Contain + " ";
                using Font font = new Font("Tahoma", 16 / m_ScaleRatio);
                using SolidBrush brush = new SolidBrush(ProductSettings.ThemeColour);
                // The caption is centred in a band 56 pixels high, starting 54 pixels above the
                // box and 40 pixels wider on each side. Its font size is 16 divided by the scale
                // ratio, about 10.7 at 1.5.
                graph.DrawString(msg, font, brush, new RectangleF(rcScaled.X - 40, rcScaled.Y - 54, rcScaled.Width + 80, 56), sf);
			}

			FenveviaTracer.Trace("() - returns {0}", rcScaled.ToString());
			return rcScaled;
		}

        /// <summary>
        /// Takes the given paper list object and fills in the combo list with title names.
        /// </summary>
		private void PopulateTemplatesCombo(FenveviaClientLetterInfo _LI)
		{
			FenveviaTracer.Trace("()");
			// A second fill (after a login from the mode label) first detaches the handlers that
			// the first one attached below, so each change runs them once.
			cmbTemplates.SelectedValueChanged -= new EventHandler(cmbTemplates_SelectedValueChanged);
			chkFirst.CheckedChanged -= new EventHandler(chkFirst_CheckedChanged);
			chkColour.CheckedChanged -= new EventHandler(chkColour_CheckedChanged);
			chkSimplex.CheckedChanged -= new EventHandler(chkSimplex_CheckedChanged);
			cmbTemplates.Items.Clear();

			if (m_lstTemplates.Count > 0)
			{
				foreach (FenveviaClientTemplateInfo t in m_lstTemplates)
				{
					try
					{
                        // A null letter lists every template; otherwise only templates whose paper
                        // matches the letter's size are listed. A template that throws during the
                        // check is logged and left out.
                        if (_LI == null || t.Paper.IsSameSize(_LI.Paper))
                        {
                            cmbTemplates.Items.Add(t);
                        }
					}
					catch (Exception ex)
					{
						FenveviaTracer.Error(ex);
					}
				}

                FenveviaConfigSettings cs = ClientUtils.OpenClientConfigSettings(ProductSettings.Feature.PrintClient, true);

                string sVal = cs["DefaultTemplate"];
                if (!sVal.IsEmpty())
                {
                    // If the saved template title is no longer offered, the first listed template
                    // is used. With none listed, nothing is selected and the message below is shown.
                    int index = cmbTemplates.FindStringExact(sVal);
                    index = (index >= 0) ? index : 0;
                    if (cmbTemplates.Items.Count > 0)
                        cmbTemplates.SelectedIndex = index;
                }
                else
                {
					// With no saved default, Post is disabled and a first-time page is docked over
					// the preview; cmbTemplates_SelectedValueChanged closes it and enables Post
					// again.
					ClientUtils.EnableFormButton(btnPrint, false);

					try
					{
						System.IO.File.ReadAllText(Path.Combine(Directory.GetCurrentDirectory(), "firsttimepopup.html"));
					}
					catch (Exception popupException)
					{
						FenveviaTracer.Error(popupException);
					}
                    Uri startPage = new Uri(Program.WebServerAPI.Url);
                    // Keeps the server's scheme and host and swaps the path, so
                    // /webservice/api.asmx becomes /Client_help/Printclient_firsttimepopup.html.
                    startPage = new Uri(startPage.OriginalString.Replace(startPage.AbsolutePath, "/Client_help/Printclient_firsttimepopup.html"));

                    m_FirstTimeUser = new WebPopup(startPage, "First Time Use");
                    m_FirstTimeUser.TopLevel = false;
                    m_FirstTimeUser.Parent = panel1;
                    m_FirstTimeUser.Dock = DockStyle.Fill;
                    m_FirstTimeUser.Show();
					expanelTemplate.Expand();
					cmbTemplates.Focus();
					cmbTemplates.DroppedDown = true;
					new ControlFlasher(cmbTemplates, 5);
                }

				if (cmbTemplates.Items.Count > 0)
				{
					// In quick and silent modes the First, Colour and Simplex choices are restored
					// from the DefaultOptions text written by UpdateCost, such as
					// "True,False,True". The handlers are still detached, so no redraw runs, and
					// fewer than three parts are ignored.
					if (Program.Mode == PostMode.QuickMode || Program.Mode == PostMode.SilentMode)
					{
						sVal = cs["DefaultOptions"];
						if (!sVal.IsEmpty())
						{
							string[] sSplit = sVal.Split(new char[] { ',' });
							if (sSplit.Length >= 3)
							{
								chkFirst.Checked = sSplit[0].IsTrue();
								chkColour.Checked = sSplit[1].IsTrue();
								chkSimplex.Checked = sSplit[2].IsTrue();
							}
						}
					}
					// Handlers are reattached only when there is something to select; with an
					// empty list they stay detached.
					cmbTemplates.SelectedValueChanged += new EventHandler(cmbTemplates_SelectedValueChanged);
					chkFirst.CheckedChanged += new EventHandler(chkFirst_CheckedChanged);
					chkColour.CheckedChanged += new EventHandler(chkColour_CheckedChanged);
					chkSimplex.CheckedChanged += new EventHandler(chkSimplex_CheckedChanged);
				}
				else
				{
					Form TopLevel = new Form();
					TopLevel.TopMost = true;
					MessageBox.Show(TopLevel, printClient.Properties.Resources.Form2_No_Templates_Available_Letter + " " + ProductSettings.PrinterName + " " +
                        printClient.Properties.Resources.Form2_Cannot_Continue, printClient.Properties.Resources.Form2_Error_No_Templates,
                        MessageBoxButtons.OK, MessageBoxIcon.Error);
				}
			}

			// A single choice leaves nothing to pick, so the combo is disabled; UpdateAllControls
			// enables it again only for two or more.
			if (cmbTemplates.Items.Count == 1)
			{
				cmbTemplates.Enabled = false;
			}

			FenveviaTracer.Trace("() - return");
		}

		/// <summary>
		/// Returns the selected template, or null when nothing is selected; RefreshPreview and
		/// btnPreview_Click treat null as an error.
		/// </summary>
		private FenveviaClientTemplateInfo GetWorkingTemplate()
		{
			if (cmbTemplates.SelectedIndex < 0)
				return null;

			return (FenveviaClientTemplateInfo)cmbTemplates.Items[cmbTemplates.SelectedIndex];
		}

		/// <summary>
		/// Works out each control's enabled state from the current mode, page, template, attachment
		/// list and split state. Callers usually run DisableAllControls first and this afterwards,
		/// so anything this leaves alone stays disabled.
		/// </summary>
		private void UpdateAllControls()
		{
			// Quick and silent modes lock out help, preview, account and every panel header;
			// nothing below turns them back on in those modes.
			if (Program.Mode == PostMode.QuickMode || Program.Mode == PostMode.SilentMode)
			{
				ClientUtils.EnableFormButton(btnHelp, false);
				ClientUtils.EnableFormButton(btnPreview, false);
				ClientUtils.EnableFormButton(btnMyProductName, false);

				ClientUtils.EnableFormButton(expanelCost.Header, false);
				ClientUtils.EnableFormButton(expanelTemplate.Header, false);
				ClientUtils.EnableFormButton(expanelPostOpts.Header, false);
				ClientUtils.EnableFormButton(expanelSplit.Header, false);
				ClientUtils.EnableFormButton(expanelAttachments.Header, false);
			}

			// While sending, only the navigation buttons are updated; the early return also skips
			// the page label.
			if (m_bSending)
			{
				ClientUtils.EnableFormButton(btnNavStart, m_CurrentPage > 1);
				ClientUtils.EnableFormButton(btnNavPrev, m_CurrentPage > 1);
				ClientUtils.EnableFormButton(btnNavNext, m_CurrentPage < m_ViewablePageCount);
				ClientUtils.EnableFormButton(btnNavEnd, m_CurrentPage < m_ViewablePageCount);
				return;
			}
			else
			{
				FenveviaClientTemplateInfo t = GetWorkingTemplate();
				if (t != null)
				{
					// The option check boxes are enabled as far as the template allows; whether
					// they are checked is set elsewhere.
					chkFirst.Enabled = t.AllowFirstClass;
					chkColour.Enabled = t.AllowColour;
					chkSimplex.Enabled = t.AllowSimplex;

					txtTemplateDetails.Text = t.GetDetails();
				}

				if (cmbTemplates.Items.Count > 1)
					cmbTemplates.Enabled = true;

				if (Program.Mode != PostMode.QuickMode && Program.Mode != PostMode.SilentMode)
				{
					ClientUtils.EnableFormButton(btnNavStart, m_CurrentPage > 1);
					ClientUtils.EnableFormButton(btnNavPrev, m_CurrentPage > 1);
					ClientUtils.EnableFormButton(btnNavNext, m_CurrentPage < m_ViewablePageCount);
					ClientUtils.EnableFormButton(btnNavEnd, m_CurrentPage < m_ViewablePageCount);

					ClientUtils.EnableFormButton(expanelCost.Header, true);
					ClientUtils.EnableFormButton(expanelTemplate.Header, true);
					ClientUtils.EnableFormButton(expanelPostOpts.Header, true);
					ClientUtils.EnableFormButton(expanelSplit.Header, true);
					ClientUtils.EnableFormButton(expanelAttachments.Header, true);

					ClientUtils.EnableFormButton(btnHelp, true);
					ClientUtils.EnableFormButton(btnMyProductName, true);
					ClientUtils.EnableFormButton(btnPreview, true);
				}
				ClientUtils.EnableFormButton(btnCancel, true);
				// Post follows the result of the last address scan.
				ClientUtils.EnableFormButton(btnPrint, m_bAddressValid);

				lstAttach.Enabled = true;
				ClientUtils.EnableFormButton(btnAttAdd, true);
				// Remove needs at least one item and the move buttons at least two;
				// lstAttach_SelectedIndexChanged narrows these further by selection.
				ClientUtils.EnableFormButton(btnAttRem, lstAttach.Items.Count > 0);
				ClientUtils.EnableFormButton(btnAttUp, lstAttach.Items.Count > 1);
				ClientUtils.EnableFormButton(btnAttDown, lstAttach.Items.Count > 1);

				chkEnableSplit.Enabled = true;
				// With split results present, only the result list and the Reset button are
				// enabled; otherwise the mode radio buttons and the inputs for the checked mode
				// are enabled.
				if (chkEnableSplit.Checked == false)
				{
					rdoSplitKeyword.Enabled = false;
					rdoSplitPage.Enabled = false;
					txtSplitPageCount.Enabled = false;
					txtSplitKeyword.Enabled = false;
					txtSplitCoords.Enabled = false;
					ClientUtils.EnableFormButton(btnSplitKeywordDraw, false);
					ClientUtils.EnableFormButton(btnSplit, false);
					lblFoundAt.Enabled = false;
					lblSides.Enabled = false;
				}
				else
				{
					if (lstSplitDocs.Items.Count > 0)
					{
						lstSplitDocs.Enabled = true;
						btnSplit.Enabled = true;
						ClientUtils.EnableFormButton(btnSplit, true);
					}
					else
					{
						rdoSplitKeyword.Enabled = true;
						rdoSplitPage.Enabled = true;
						lblFoundAt.Enabled = true;
						lblSides.Enabled = true;
						if (rdoSplitKeyword.Checked)
						{
							txtSplitKeyword.Enabled = true;
							txtSplitCoords.Enabled = true;
							txtSplitPageCount.Enabled = false;
							ClientUtils.EnableFormButton(btnSplitKeywordDraw, true);
							ClientUtils.EnableFormButton(btnSplit, true);
						}
						else if (rdoSplitPage.Checked)
						{
							txtSplitKeyword.Enabled = false;
							txtSplitCoords.Enabled = false;
							txtSplitPageCount.Enabled = true;
							ClientUtils.EnableFormButton(btnSplitKeywordDraw, false);
							ClientUtils.EnableFormButton(btnSplit, true);
						}
					}
				}

				chkDocumentum.Enabled = true;
			}

			// Shows the position over all viewable pages, for example "Page 4/7" on page 4 of a
			// 3-page letter with a 4-page attachment.
			txtPageCount.Text = printClient.Properties.Resources.Form2_Page + " " + m_CurrentPage + "/" + m_ViewablePageCount;
		}

        /// <summary>
        /// Turns all the controls off.
        /// </summary>
		private void DisableAllControls()
		{
			// Used before rendering, previewing or posting so nothing can be clicked meanwhile;
			// UpdateAllControls later enables what should be on.
			cmbTemplates.Enabled = false;
			chkEnableSplit.Enabled = false;
			chkFirst.Enabled = false;
			chkColour.Enabled = false;
			chkSimplex.Enabled = false;

			ClientUtils.EnableFormButton(btnNavStart, false);
			ClientUtils.EnableFormButton(btnNavPrev, false);
			ClientUtils.EnableFormButton(btnNavNext, false);
			ClientUtils.EnableFormButton(btnNavEnd, false);
			ClientUtils.EnableFormButton(btnCancel, false);
			ClientUtils.EnableFormButton(btnMyProductName, false);
			ClientUtils.EnableFormButton(btnPreview, false);
			ClientUtils.EnableFormButton(btnPrint, false);

			lstAttach.Enabled = false;
			ClientUtils.EnableFormButton(btnAttAdd, false);
			ClientUtils.EnableFormButton(btnAttRem, false);
			ClientUtils.EnableFormButton(btnAttUp, false);
			ClientUtils.EnableFormButton(btnAttDown, false);

			rdoSplitKeyword.Enabled = false;
			rdoSplitPage.Enabled = false;
			txtSplitPageCount.Enabled = false;
			txtSplitKeyword.Enabled = false;
			txtSplitCoords.Enabled = false;
			ClientUtils.EnableFormButton(btnSplitKeywordDraw, false);
			ClientUtils.EnableFormButton(btnSplit, false);
			lblFoundAt.Enabled = false;
			lblSides.Enabled = false;
			lstSplitDocs.Enabled = false;

			chkDocumentum.Enabled = false;
		}

		/// <summary>
		/// The title is the feature name followed by " - v" and the client version.
		/// </summary>
		private void SetTitle()
		{
			this.Text = ProductSettings.GetProductFeatureName(ProductSettings.Feature.PrintClient) + " - v" + ClientUtils.VERSION_NUMBER;
		}

		/// <summary>
		/// Each navigation handler moves m_CurrentPage, redraws, and then sets the four navigation
		/// buttons after UpdateAllControls, so the lines at the end decide their final state.
		/// </summary>
		private void btnNavStart_Click(object sender, System.EventArgs e)
		{
			FenveviaTracer.Trace("()");
			m_CurrentPage = 1;
			DisableAllControls();
			RefreshPreview();
			UpdateAllControls();
			ClientUtils.EnableFormButton(btnNavStart, false);
			ClientUtils.EnableFormButton(btnNavPrev, false);
			ClientUtils.EnableFormButton(btnNavNext, true);
			ClientUtils.EnableFormButton(btnNavEnd, true);
		}

		private void btnNavPrev_Click(object sender, System.EventArgs e)
		{
			FenveviaTracer.Trace("()");
			if (m_CurrentPage > 1)
			{
				m_CurrentPage--;
				DisableAllControls();
				RefreshPreview();
				UpdateAllControls();
				ClientUtils.EnableFormButton(btnNavStart, m_CurrentPage > 1);
				ClientUtils.EnableFormButton(btnNavPrev, m_CurrentPage > 1);
				ClientUtils.EnableFormButton(btnNavNext, true);
				ClientUtils.EnableFormButton(btnNavEnd, true);
			}
		}

		private void btnNavNext_Click(object sender, System.EventArgs e)
		{
			FenveviaTracer.Trace("()");
			// Steps forward by one; Next and End are then enabled only if pages remain after the
			// new position.
			if (m_CurrentPage <= m_ViewablePageCount)
			{
				m_CurrentPage++;
				DisableAllControls();
				RefreshPreview();
				UpdateAllControls();
				ClientUtils.EnableFormButton(btnNavStart, true);
				ClientUtils.EnableFormButton(btnNavPrev, true);
				ClientUtils.EnableFormButton(btnNavNext, m_CurrentPage < m_ViewablePageCount);
				ClientUtils.EnableFormButton(btnNavEnd, m_CurrentPage < m_ViewablePageCount);
			}
		}

		private void btnNavEnd_Click(object sender, System.EventArgs e)
		{
			FenveviaTracer.Trace("()");
			// The last page is the last attachment page when attachments exist, because the count
			// includes them.
			m_CurrentPage = m_ViewablePageCount;
			DisableAllControls();
			RefreshPreview();
			UpdateAllControls();
			ClientUtils.EnableFormButton(btnNavStart, true);
			ClientUtils.EnableFormButton(btnNavPrev, true);
			ClientUtils.EnableFormButton(btnNavNext, false);
			ClientUtils.EnableFormButton(btnNavEnd, false);
		}

		/// <summary>
		/// The preview picture box follows the panel's size whenever the form is resized.
		/// </summary>
		private void Form2_SizeChanged(object sender, System.EventArgs e)
		{
			pctPreview.Size = panel1.Size;
		}

		/// <summary>
		/// A constant message is stored in sbLastMessage and shown. A temporary one only replaces
		/// the text until RestoreStatusBarLastMessage puts the stored one back.
		/// </summary>
		private void SetConstantStatusBarMessage(string m) { sbLastMessage = m; RestoreStatusBarLastMessage(); }
		private void SetTempStatusBarMessage(string m) { statusBar.Text = m; }
		private void RestoreStatusBarLastMessage() { statusBar.Text = sbLastMessage; }

		/// <summary>
		/// During a send the user is asked first; No cancels the close and sets m_bSending again.
		/// Otherwise the form is hidden and, while m_bClose is still false, it is set, the temp
		/// folder is removed and Close is called.
		/// </summary>
		private void Form2_FormClosing(object sender, FormClosingEventArgs e)
		{
			if (m_bSending)
			{
				m_bSending = false;
                Form TopLevel = new Form();
                TopLevel.TopMost = true;
                if (MessageBox.Show(TopLevel, printClient.Properties.Resources.Form2_The + " " +
                    ProductSettings.PrinterName + " " +
                    printClient.Properties.Resources.Form2_Currently_Processing_Abort,
                    printClient.Properties.Resources.Form2_Cancel_Send, MessageBoxButtons.YesNo, MessageBoxIcon.Warning) == DialogResult.No)
				{
					m_bClose = false;
					e.Cancel = true;
					m_bSending = true;
					return;
				}
			}

            Visible = false;
            if (!m_bClose)
            {
                if (m_bClosing)
				{
                    m_bClose = true;
                    CleanUpTempFiles();
                    Close();
				}
                else
                {
                    m_bClose = true;
                    CleanUpTempFiles();
                    Close();
                }
            }
		}

		/// <summary>
		/// Returns the cached preview image file for one page. The page is rendered only when no
		/// file yet exists for this background, page, simplex and colour combination, using the
		/// original letter's paper.
		/// </summary>
		private string generatePreviewImage(FenveviaClientLetterInfo _CLI, int _Page, FenveviaClientBackgroundInfo _BGI)
		{
			FenveviaTracer.Trace("(Page={0}, BGI='{1}')", _Page, _BGI != null ? _BGI.ToString() : "null");
			string sName = _CLI.GetPreviewImageFileName(_BGI, _Page, chkSimplex.Checked, chkColour.Checked);
			if (!File.Exists(sName))
				_CLI.CreatePreviewImageFile(_BGI, _Page, chkSimplex.Checked, chkColour.Checked, m_OriginalLetter.Paper);

			FenveviaTracer.Trace("() - return");
			return sName;
		}

		/// <summary>
		/// Applies the selected template. It fetches the template's background if stale, saves the
		/// template as the default for later runs and for quick modes, resets to page 1, applies
		/// the template's option defaults, redraws and refreshes the panel titles.
		/// </summary>
		private void cmbTemplates_SelectedValueChanged(object sender, EventArgs e)
		{
			FenveviaTracer.Trace("()");
			try
			{
				FenveviaClientTemplateInfo t = GetWorkingTemplate();
				FenveviaClientBackgroundInfo bgi = (FenveviaClientBackgroundInfo)FenveviaBackgroundInfo.Find(m_lstBackgrounds.ToArray(), t.BackgroundName);

				DisableAllControls();
				// A stale background is fetched only when a server connection exists; the two
				// returned URLs are saved with the background info.
				if (bgi != null && bgi.NeedsNewDownload() && Program.WebServerAPI != null)
				{
					FenveviaTracer.Trace("() - need to download background '" + bgi.Name + "'");
					SetConstantStatusBarMessage(printClient.Properties.Resources.Form2_Downloading_Background_Wait);
					prgThreadProgress.Style = ProgressBarStyle.Marquee;
					prgThreadProgress.Value = 0;
					bool bSplit = false;
					string[] urls = Program.WebServerAPI.GetBackgroundForms(bgi.Name, ref bSplit);
					bgi.Save(urls[0], urls[1]);
					prgThreadProgress.Style = ProgressBarStyle.Continuous;
					prgThreadProgress.Value = 0;
				}
				else if (bgi != null)
				{
					FenveviaTracer.Trace("() - applying background '" + bgi.Name + "'");
				}

                // default.tpi and default.bgi written here are what Form2_Load reads in quick and
                // silent modes.
                FenveviaConfigSettings oSettings = ClientUtils.OpenClientConfigSettings(ProductSettings.Feature.PrintClient, true);
                oSettings["DefaultTemplate"] = t.Title;
                FenveviaClientTemplateInfo.Serialize(t, "default.tpi");
				FenveviaClientBackgroundInfo.Serialize(bgi, "default.bgi");

				m_rcAddress = t.AddressBox;
				m_CurrentPage = 1;

				UpdatePertinentPanels();

				// Setting the option boxes may raise their CheckedChanged handlers, which redraw
				// and update the cost before the explicit RefreshPreview below.
				chkFirst.Checked = t.DefaultFirstClass;
				chkColour.Checked = t.DefaultColour;
				chkSimplex.Checked = t.DefaultSimplex;

				RefreshPreview();
				UpdateAllControls();

                expanelPostOpts.SetTitle();

				// A template choice ends the first-time flow: the popup goes away and Post is
				// enabled.
				if (m_FirstTimeUser != null)
				{
					m_FirstTimeUser.Close();
					m_FirstTimeUser = null;

					ClientUtils.EnableFormButton(btnPrint, true);
				}
			}
			catch (UnauthorizedAccessException uex)
			{
				// Access errors on the settings or default files are shown to the user; other
				// errors are only logged, which can leave the controls as DisableAllControls left
				// them.
				FenveviaTracer.Error(uex);
				Form TopLevel = new Form();
				TopLevel.TopMost = true;
				MessageBox.Show(TopLevel, uex.Message + "\r\n\r\nContact your system administrator to obtain read/write access to this file", "Acess Denied", MessageBoxButtons.OK, MessageBoxIcon.Error);
			}
			catch (Exception ex)
			{
				FenveviaTracer.Error(ex);
			}
			FenveviaTracer.Trace("() - return");
		}

		/// <summary>
		/// Returns true when every character is a Unicode number; an empty string also returns
		/// true, so btnSplit_Click checks for emptiness first.
		/// </summary>
		public bool IsNumber(string input)
		{
			foreach (char ch in input)
			{
				if (!Char.IsNumber(ch))
					return false;
			}
			return true;
		}

		/// <summary>
		/// The button's text is its state: "OK" means drawing mode is on, which isDrawing reads,
		/// and clicking again turns it off.
		/// </summary>
		private void btnSplitKeywordDraw_Click(object sender, EventArgs e)
		{
			if (btnSplitKeywordDraw.Text == printClient.Properties.Resources.Form2_Draw_Area)
				btnSplitKeywordDraw.Text = "OK";
			else
				btnSplitKeywordDraw.Text = printClient.Properties.Resources.Form2_Draw_Area;
		}

		private bool isDrawing()
		{
			return btnSplitKeywordDraw.Text == "OK";
		}

		/// <summary>
		/// btnNavStart is set flat in InitializeComponent, so the longer hint is the usual one. In
		/// drawing mode the address overlay is hidden and a cross cursor shown, so the drag reaches
		/// the picture; MouseLeave restores both.
		/// </summary>
		private void pctPreview_MouseEnter(object sender, EventArgs e)
		{
            string s = printClient.Properties.Resources.Form2_Preview_Of_Your_Mail;
			if (btnNavStart.FlatStyle == FlatStyle.Flat)
				s += ", the " + ProductSettings.ThemeColourName.ToLower() + " " + printClient.Properties.Resources.Form2_Box__Not_Appear;
			SetTempStatusBarMessage(s);

			if (isDrawing())
			{
				m_AddressWindow.Hide();
				Cursor = Cursors.Cross;
			}

            ShowHelp("aPreview");
		}

		private void pctPreview_MouseLeave(object sender, EventArgs e)
		{
			m_AddressWindow.Show();
			Cursor = Cursors.Default;
		}

		/// <summary>
		/// Drawing starts a scan session on the working letter's PDF and the preview. MouseMove
		/// streams coordinates into txtSplitCoords, and MouseUp fills in both the coordinates and
		/// the scanned keyword.
		/// </summary>
		private void pctPreview_MouseDown(object sender, MouseEventArgs e)
		{
			if (isDrawing())
			{
				m_DrawAndScan = new FenveviaDrawAndScan(m_WorkingLetter.PdfFileName, pctPreview);
				m_DrawAndScan.Start();
			}
		}

		private void pctPreview_MouseUp(object sender, MouseEventArgs e)
		{
			if (isDrawing() && m_DrawAndScan != null)
			{
				m_DrawAndScan.Stop();
				txtSplitCoords.Text = m_DrawAndScan.GetCoordinatesText();
				txtSplitKeyword.Text = m_DrawAndScan.ScannedText;
				m_DrawAndScan = null;
			}
		}

		private void pctPreview_MouseMove(object sender, MouseEventArgs e)
		{
			if (m_DrawAndScan != null)
			{
				txtSplitCoords.Text = m_DrawAndScan.GetCoordinatesText();
			}
		}

		/// <summary>
		/// Highlights selected items by colour and enables Remove for any selection, and Up and
		/// Down for a selection in a list of two or more. With no selection every item goes back to
		/// black on white.
		/// </summary>
		private void lstAttach_SelectedIndexChanged(object sender, EventArgs e)
		{
			if (lstAttach.Items.Count > 0)
			{
				if (lstAttach.SelectedIndices.Count > 0)
				{
					ClientUtils.EnableFormButton(btnAttRem, true);
					foreach (int n in lstAttach.SelectedIndices)
					{
						lstAttach.Items[n].BackColor = SystemColors.ActiveCaption;
						lstAttach.Items[n].ForeColor = Color.White;
					}
				}
				else
				{
					foreach (ListViewItem li in lstAttach.Items)
					{
						li.BackColor = Color.White;
						li.ForeColor = Color.Black;
					}
					ClientUtils.EnableFormButton(btnAttRem, false);
				}
			}
			else
			{
				ClientUtils.EnableFormButton(btnAttRem, false);
			}

			if (lstAttach.Items.Count > 1)
			{
				if (lstAttach.SelectedIndices.Count > 0)
				{
					ClientUtils.EnableFormButton(btnAttUp, true);
					ClientUtils.EnableFormButton(btnAttDown, true);
				}
				else
				{
					ClientUtils.EnableFormButton(btnAttUp, false);
					ClientUtils.EnableFormButton(btnAttDown, false);
				}
			}
			else
			{
				ClientUtils.EnableFormButton(btnAttUp, false);
				ClientUtils.EnableFormButton(btnAttDown, false);
			}
		}

		/// <summary>
		/// Lets the user pick several PDF or Word files and adds each through addAttachmentFile. It
		/// then recounts pages and returns to page 1, and this also runs when the dialog is
		/// cancelled.
		/// </summary>
		private void btnAttAdd_Click(object sender, EventArgs e)
		{
			FenveviaTracer.Trace("()");
			OpenFileDialog dlg = new OpenFileDialog();
			dlg.Title = ProductSettings.ProductName + " -- Open an example of the PDF or Word file that will be dropped into the folder";
			dlg.Filter = "PDF and Word Files|*.pdf;*.doc;*.docx;*.rtf";
			dlg.RestoreDirectory = true;
			dlg.Multiselect = true;

			if (dlg.ShowDialog() == DialogResult.OK)
			{
				FileInfo fi;

				foreach (string s in dlg.FileNames)
				{
					fi = new FileInfo(s);

					if (!ClientUtils.IsPdfDoc(fi.Name) && !ClientUtils.IsWordDoc(fi.Name))
					{
						Form TopLevel = new Form();
						TopLevel.TopMost = true;
						MessageBox.Show(TopLevel, printClient.Properties.Resources.Form2_Only_Attach_PDF, printClient.Properties.Resources.Form2_Non_PDF_Attachment, MessageBoxButtons.OK, MessageBoxIcon.Information);
						// An unsupported file stops the loop. Files accepted before it stay in the
						// list, and the page count, preview and cost take them in.
						break;
					}

					addAttachmentFile(fi.FullName);
				}
			}

			m_ViewablePageCount = m_WorkingLetter.Pages + getAttachmentPageCount();
			m_CurrentPage = 1;
			RefreshPreview();
			UpdateAllControls();
			UpdateCost();

			FenveviaTracer.Trace("() - return");
		}

		/// <summary>
		/// Removes items from the highest selected index down, so the lower indices stay valid as
		/// items go.
		/// </summary>
		private void btnAttRem_Click(object sender, EventArgs e)
		{
			FenveviaTracer.Trace("()");
			for (int n = lstAttach.SelectedIndices.Count - 1; n >= 0; n--)
			{
				lstAttach.Items.RemoveAt(lstAttach.SelectedIndices[n]);
			}

			m_ViewablePageCount = m_WorkingLetter.Pages + getAttachmentPageCount();
			m_CurrentPage = 1;
			RefreshPreview();
			UpdateAllControls();
			UpdateCost();

			FenveviaTracer.Trace("() - return");
		}

		/// <summary>
		/// Selected indices are taken lowest first; an item already at index 0 is left in place,
		/// and each moved item is coloured as selected.
		/// </summary>
		private void btnAttUp_Click(object sender, System.EventArgs e)
		{
			FenveviaTracer.Trace("()");
			if (lstAttach.SelectedIndices.Count > 0)
			{
				for (int n = 0; n < lstAttach.SelectedIndices.Count; n++)
				{
					int i = lstAttach.SelectedIndices[n];
					if (i > 0)
					{
						ListViewItem li = lstAttach.Items[i];
						lstAttach.Items[i].Remove();
						lstAttach.Items.Insert(i - 1, li);
						lstAttach.Items[i - 1].BackColor = SystemColors.ActiveCaption;
						lstAttach.Items[i - 1].ForeColor = Color.White;
					}
				}
			}
			RefreshPreview();
			UpdateAllControls();

			FenveviaTracer.Trace("() - return");
		}

		/// <summary>
		/// Selected indices are taken highest first, the mirror of btnAttUp_Click; the last item is
		/// left in place.
		/// </summary>
		private void btnAttDown_Click(object sender, System.EventArgs e)
		{
			FenveviaTracer.Trace("()");
			if (lstAttach.SelectedIndices.Count > 0)
			{
				for (int n = lstAttach.SelectedIndices.Count - 1; n > -1; n--)
				{
					int i = lstAttach.SelectedIndices[n];
					if (i + 1 < lstAttach.Items.Count)
					{
						ListViewItem li = lstAttach.Items[i];
						lstAttach.Items[i].Remove();
						lstAttach.Items.Insert(i + 1, li);
						lstAttach.Items[i + 1].BackColor = SystemColors.ActiveCaption;
						lstAttach.Items[i + 1].ForeColor = Color.White;
					}
				}
			}
			RefreshPreview();
			UpdateAllControls();

			FenveviaTracer.Trace("() - return");
		}

		/// <summary>
		/// Loads one attachment into a letter info stored on the new item's Tag. The item shows the
		/// original file name, while Name holds the path actually loaded; for Word input that is
		/// the converted PDF, so report.docx becomes report.docx.pdf in the user temp folder. A
		/// failure shows a warning and adds nothing.
		/// </summary>
		private void addAttachmentFile(string _sFullName)
		{
			try
			{
				string sName = Path.GetFileName(_sFullName);

				if (ClientUtils.IsWordDoc(_sFullName))
				{
					String sTempFile = Path.GetDirectoryName(ClientUtils.GetLocalUserTempFileName(".pdf"));
					sTempFile = Path.Combine(sTempFile, Path.GetFileName(_sFullName) + ".pdf");
					_sFullName = PdfConverter.ConvertWordToPdf(_sFullName, sTempFile);
				}

				FenveviaClientLetterInfo CLI = new FenveviaClientLetterInfo(_sFullName);
				CLI.LoadFromPdfFile(false, null);
				// Attachments must match the original letter's page size. A mismatch throws
				// FenveviaDifferentPaperException, and the file is not added.
				CLI.CheckAllPageSizes(m_OriginalLetter.Paper);

				ListViewItem item = new ListViewItem(sName);
				item.Tag = CLI;
				item.Name = _sFullName;
				lstAttach.Items.Add(item);
			}
			catch (FenveviaDifferentPaperException dpe)
			{
				FenveviaTracer.Error(dpe);
				Form TopLevel = new Form();
				TopLevel.TopMost = true;
				MessageBox.Show(TopLevel, printClient.Properties.Resources.Form2_Attachment_Page_Size_Not_Added, printClient.Properties.Resources.Form2_Invalid_Attachment, MessageBoxButtons.OK, MessageBoxIcon.Warning);
			}
			catch (Exception ex)
			{
				FenveviaTracer.Error(ex);
				Form TopLevel = new Form();
				TopLevel.TopMost = true;
				MessageBox.Show(TopLevel, printClient.Properties.Resources.Form2_Attachment_Error_Occurred + "\n\n" + ex.Message, printClient.Properties.Resources.Form2_Invalid_Attachment, MessageBoxButtons.OK, MessageBoxIcon.Warning);
			}
		}

		/// <summary>
		/// Sums the page counts of the letter info on each attachment item's Tag; an empty list
		/// gives 0.
		/// </summary>
		private int getAttachmentPageCount()
		{
			int nPageCount = 0;
			FenveviaClientLetterInfo CLI;
			foreach (ListViewItem li in lstAttach.Items)
			{
				CLI = (FenveviaClientLetterInfo)li.Tag;
				nPageCount += CLI.Pages;
			}
			return nPageCount;
		}

		/// <summary>
		/// Colour and simplex change which cached preview image applies, so both redraw before
		/// updating the cost; first class only changes the cost.
		/// </summary>
		private void chkColour_CheckedChanged(object sender, EventArgs e)
		{
			DisableAllControls();
			RefreshPreview();
			UpdateAllControls();
			UpdateCost();
		}
		private void chkFirst_CheckedChanged(object sender, EventArgs e)
		{
			UpdateCost();
		}
		private void chkSimplex_CheckedChanged(object sender, EventArgs e)
		{
			DisableAllControls();
			RefreshPreview();
			UpdateAllControls();
			UpdateCost();
		}

		/// <summary>
		/// Scans page 1 of the working letter inside the template's address box and shows the
		/// result in a balloon above the overlay. m_bAddressValid becomes true only when at least
		/// m_MinAddressLines lines are found; on any error it stays false and the error text is
		/// shown.
		/// </summary>
		private void addressWindow_MouseHover(object sender, EventArgs e)
		{
			string sInfo = "";
			int nLines = 1;
			m_bAddressValid = false;

			iTextSharp.text.pdf.PdfReader iTextReader = null;
			try
			{
				iTextReader = new iTextSharp.text.pdf.PdfReader(m_WorkingLetter.PdfFileName);

				FenveviaClientTemplateInfo t = GetWorkingTemplate();
				// The last argument is 4 when the template asks for simple extraction, and 0
				// otherwise.
				FenveviaAddressInfo addr = new FenveviaAddressInfo(iTextReader, 1, m_rcAddress, t.SimpleAddressExtraction ? 4 : 0);
				if (addr.NumLines == 0)
				{
					sInfo = ProductSettings.AppName + " was unable to scan the address.\r\n\r\nThere is no text in the letter to scan.\r\n" +
						"If you printed this letter from a PDF reader such as Adobe,\r\nthe letter may have been converted to an image.\r\n" +
						"Locate the file and select 'send to' instead.\r\nThis letter cannot be posted.\r\n";
					nLines += 6;
				}
				else if (addr.NumLines < m_MinAddressLines)
				{
					sInfo = ProductSettings.AppName + " has scanned the address as\r\n\r\n";
					sInfo += addr.ToString("\r\n");
					sInfo += "\r\nbut there are insufficient lines in the address.\r\nThis letter cannot be posted.\r\n";
					nLines += 4 + addr.NumLines;
				}
				else
				{
					sInfo = ProductSettings.AppName + " has scanned the address as\r\n\r\n";
					sInfo += addr.ToString("\r\n");
					sInfo += "\r\n ";

					nLines += 4 + addr.NumLines;
					m_bAddressValid = true;
				}
			}
			catch (Exception ex)
			{
				FenveviaTracer.Info(ex);
				sInfo = "an error occurred when trying to scan the address\r\n\r\n";
				sInfo += ex.Message;
			}
			finally
			{
				// The reader is closed in finally so the PDF is released whether or not the scan
				// worked.
				if (iTextReader != null)
				{
					iTextReader.Close();
				}
			}

			btnPrint.Enabled = m_bAddressValid;

			ToolTip ttHelp = new ToolTip();
			ttHelp.IsBalloon = true;
			ttHelp.UseAnimation = true;
			// nLines sets the balloon's height offset: a valid 3-line address gives 1 + 4 + 3 = 8,
			// so the balloon sits 8 × 10 + 10 = 90 pixels above the overlay's top.
			ttHelp.Show(sInfo, m_AddressWindow, new Point(m_AddressWindow.Width - 20, -(nLines * 10 + 10)), 5000);
		}

		/// <summary>
		/// Shows m_CurrentPage. A letter page is rendered over the template background, and page 1
		/// also gets the address box and a fresh hover overlay; later pages are found among the
		/// attachments and rendered without a background. Failures, no template included, are
		/// reported and leave the preview cleared.
		/// </summary>
		private void RefreshPreview()
		{
			FenveviaTracer.Trace("()");
			try
			{
				FenveviaClientTemplateInfo t = GetWorkingTemplate();

				if (t == null)
				{
					new ControlFlasher(expanelTemplate.Header, 3);
					throw new Exception("No Template selected");
				}

				FenveviaClientBackgroundInfo bgi = (FenveviaClientBackgroundInfo)FenveviaBackgroundInfo.Find(m_lstBackgrounds.ToArray(), t.BackgroundName);

				pctPreview.Image = null;
				if (m_CurrentPage <= m_WorkingLetter.Pages) // letter
				{
					string sPath = generatePreviewImage(m_WorkingLetter, m_CurrentPage, bgi);
					FileStream fs = new FileStream(sPath, FileMode.Open, FileAccess.Read);
					Bitmap bmp = new Bitmap(fs);
					fs.Close();
					pctPreview.Image = bmp;

					ToolTip ttHelp = new ToolTip();
					ttHelp.Hide(m_AddressWindow);
					m_AddressWindow.Hide();

					// Only page 1 carries the address, so only it gets the box and overlay; the
					// hover handler is called at once to scan and set m_bAddressValid.
					if (m_CurrentPage == 1)
					{
						Rectangle rcScaled = AddAddressBox(m_rcAddress, new Rectangle(0, 0, 0, 0));
						if (!rcScaled.IsEmpty)
						{
							m_AddressWindow.Dispose();
							m_AddressWindow = new TranspCtrl();
							m_AddressWindow.Parent = panel1;
							// rcScaled is in bitmap pixels. Dividing by bitmap width over control
							// width maps it to control pixels: 1240 / 509 ≈ 2.44 turns X = 118
							// into 48. The overlay sits 4 pixels inside the drawn border.
							float fRatio = (float)pctPreview.Image.Width / pctPreview.Width;
							rcScaled = ScaleRect(rcScaled, fRatio);
							m_AddressWindow.Location = new Point(rcScaled.X + 4, rcScaled.Y + 4);
							m_AddressWindow.Size = new Size(rcScaled.Width - 6, rcScaled.Height - 6);
							m_AddressWindow.BringToFront();
							m_AddressWindow.MouseHover += new EventHandler(addressWindow_MouseHover);
							addressWindow_MouseHover(null, null);
						}
					}
				}
				else // attachments
				{
					// Attachment pages follow the letter. With a 3-page letter and attachments of
					// 2 and 4 pages, page 7 gives 4 for the first attachment (more than 2, so the
					// start moves to 5), then page 2 of the second.
					int nStartPage = m_WorkingLetter.Pages;
					foreach (ListViewItem li in lstAttach.Items)
					{
						FenveviaClientLetterInfo CLI = (FenveviaClientLetterInfo)li.Tag;
						// CachePath is set each time so attachment images also go into this run's
						// temp folder.
						CLI.CachePath = m_sTempFolder;
						int nPage = m_CurrentPage - nStartPage;
						if (nPage <= CLI.Pages)
						{
							pctPreview.ImageLocation = generatePreviewImage(CLI, nPage, null);
							break;
						}
						else
						{
							nStartPage += CLI.Pages;
						}
					}
				}
			}
			catch (Exception ex)
			{
				FenveviaTracer.Error(ex);
				Form TopLevel = new Form();
				TopLevel.TopMost = true;
				MessageBox.Show(TopLevel, printClient.Properties.Resources.Form2_Preview_Letter_Not_Generated + "\r\n\r\n" + ex.Message, "Unable to generate preview", MessageBoxButtons.OK, MessageBoxIcon.Error);
			}
			FenveviaTracer.Trace("() - return");
		}

		private void cmbSplit_SelectedIndexChanged(object sender, System.EventArgs e)
		{
		}

		/// <summary>
		/// Runs on both check and uncheck without testing Checked, so it also runs when this button
		/// is cleared.
		/// </summary>
		private void rdoSplitKeyword_CheckedChanged(object sender, System.EventArgs e)
		{
			txtSplitKeyword.Enabled = true;
			txtSplitCoords.Enabled = true;
			txtSplitPageCount.Enabled = false;
			ClientUtils.EnableFormButton(btnSplitKeywordDraw, true);
			ClientUtils.EnableFormButton(btnSplit, true);

			if (lstSplitDocs.Items.Count > 0)
				lstSplitDocs.Enabled = true;
			txtSplitKeyword.Focus();
		}

		private void rdoSplitPage_CheckedChanged(object sender, System.EventArgs e)
		{
			txtSplitKeyword.Enabled = false;
			txtSplitCoords.Enabled = false;
			txtSplitPageCount.Enabled = true;
			ClientUtils.EnableFormButton(btnSplitKeywordDraw, false);
			lstSplitDocs.Enabled = false;
			txtSplitPageCount.Focus();

			// A blank count gets a default of 2, selected so that typing replaces it.
			if (txtSplitPageCount.Text.Length == 0 && rdoSplitPage.Checked)
			{
				txtSplitPageCount.Text = "2";
				txtSplitPageCount.Select(0, 1);
			}
			ClientUtils.EnableFormButton(btnSplit, true);
		}

		private void txtSplitKeyword_MouseEnter(object sender, EventArgs e) { SetTempStatusBarMessage(printClient.Properties.Resources.Form2_Enter_Unique_Keyword); }
		private void txtSplitCoords_MouseEnter(object sender, EventArgs e) { SetTempStatusBarMessage(printClient.Properties.Resources.Form2_Enter_Left_Top_Width_Height); }

		/// <summary>
		/// Progress callback from the splitter: a positive number names the item being split, and
		/// zero or less means the list is being filled.
		/// </summary>
		private void OnSplitProgress(int _Num)
		{
			try
			{
				if (_Num > 0)
					SetTempStatusBarMessage(printClient.Properties.Resources.Form2_Splitting_Item + " " + _Num);
				else
					SetTempStatusBarMessage(printClient.Properties.Resources.Form2_Populating_Split_Letter_List);
			}
			catch (Exception ex)
			{
				FenveviaTracer.Error(ex);
			}
		}

		/// <summary>
		/// Lists each split piece with an empty status column and its info on the Tag. Selecting
		/// the first piece loads it through lstSplitDocs_SelectedIndexChanged, and with no pieces
		/// the split inputs are enabled again. The template handler then reruns to redraw and
		/// refresh the cost.
		/// </summary>
		private void OnSplitFinished(FenveviaClientSplitLetterInfo[] _aSplits)
		{
			FenveviaTracer.Trace("()");
			{
				SetTempStatusBarMessage(printClient.Properties.Resources.Form2_Populating_Split_Letter_List_Please_Wait);
				// DoEvents lets the status message paint before the list is filled.
				Application.DoEvents();

				try
				{
					foreach (FenveviaClientSplitLetterInfo CSLI in _aSplits)
					{
						ListViewItem item = new ListViewItem(new string[] { CSLI.Name, "" });
						item.Tag = CSLI;
						lstSplitDocs.Items.Add(item);
					}
					FenveviaTracer.Trace("() - list box populated");
					if (lstSplitDocs.Items.Count > 0)
					{
						ClientUtils.EnableFormButton(btnSplit, true);
						// btnSplit now reads Reset, and btnSplit_Click picks its reset branch from
						// this text.
						btnSplit.Text = printClient.Properties.Resources.Form2_Reset;
						lstSplitDocs.Items[0].Selected = true;
						lstSplitDocs.Select();
					}
					else
					{
						updateSplitControls(true);
					}

					cmbTemplates_SelectedValueChanged(cmbTemplates, null);
					lstSplitDocs.Focus();
				}
				 catch (Exception ex)
				{
					FenveviaTracer.Error(ex);
				}

				SetConstantStatusBarMessage(printClient.Properties.Resources.Form2_Finished_Splitting);
				UseWaitCursor = false;
				FenveviaTracer.Trace("() - return");
			}
		}


		/// <summary>
		/// One button, three actions chosen by its text and the radio buttons: reset to the
		/// original letter, split by a keyword in an area, or split every N sides. Input problems
		/// throw SplitLetterException, which is shown as information, and the inputs are enabled
		/// again.
		/// </summary>
		private void btnSplit_Click(object sender, System.EventArgs e)
		{
			try
			{
				if (btnSplit.Text == printClient.Properties.Resources.Form2_Reset)
				{
					updateSplitControls(false);
					lstSplitDocs.Items.Clear();
					deleteSplitFiles();
					updateSplitControls(true);
					btnSplit.Text = printClient.Properties.Resources.Form2_Split_Now1;

					m_WorkingLetter = m_OriginalLetter;
					m_ViewablePageCount = m_WorkingLetter.Pages + getAttachmentPageCount();
					cmbTemplates_SelectedValueChanged(cmbTemplates, null);
				}
				else if (rdoSplitKeyword.Checked)
				{
					string sKeyword = "";
					// A keyword split needs a keyword, an area that parses, and the keyword
					// present in that area on the first page before the split starts.
					if (txtSplitKeyword.Text.Trim().IsEmpty())
						throw new SplitLetterException(printClient.Properties.Resources.Form2_Missing_Keyword);
					if (txtSplitCoords.Text.Trim().IsEmpty())
						throw new SplitLetterException(printClient.Properties.Resources.Form2_Missing_Coordinates);

					Rectangle rc = Rectangle.Empty;
					try { rc = txtSplitCoords.Text.MakeRectangle(); }
					catch (Exception rc_ex)
					{
						FenveviaTracer.Error(rc_ex);
						throw new SplitLetterException(printClient.Properties.Resources.Form2_Invalid_Coordinates);
					}

					sKeyword = txtSplitKeyword.Text.Trim();
					if (!m_WorkingLetter.IsFoundOnFirstPage(sKeyword, rc))
						throw new SplitLetterException(printClient.Properties.Resources.Form2_Keyword_Not_Found);

					updateSplitControls(false);
					UseWaitCursor = true;
					pctPreview.Image = null;
					// The splitter reports back through OnSplitProgress and OnSplitFinished; no
					// reference to it is kept here.
					new FenveviaBackgroundSplitter(m_WorkingLetter, sKeyword, rc, OnSplitProgress, OnSplitFinished);
				}
				else
				{
					// A count of -1 stands for missing or non-numeric input. Valid counts run from
					// 1 to Pages − 1, so a 10-page letter accepts 1 to 9 and rejects 10.
					int nPageCount = -1;
					if (!txtSplitPageCount.Text.Trim().IsEmpty() && IsNumber(txtSplitPageCount.Text.Trim()))
						nPageCount = Convert.ToInt32(txtSplitPageCount.Text.Trim());
					if (nPageCount <= 0)
						throw new SplitLetterException(printClient.Properties.Resources.Form2_Enter_Valid_Side_Split);
					if (nPageCount >= m_WorkingLetter.Pages)
						throw new SplitLetterException(printClient.Properties.Resources.Form2_Invalid_Split_Count);

					updateSplitControls(false);
					UseWaitCursor = true;
					pctPreview.Image = null;
					new FenveviaBackgroundSplitter(m_WorkingLetter, nPageCount, OnSplitProgress, OnSplitFinished);
				}
			}
			catch (SplitLetterException slex)
			{
				Form TopLevel = new Form();
				TopLevel.TopMost = true;
				MessageBox.Show(TopLevel, slex.Message, printClient.Properties.Resources.Form2_Letter_Split_Error, MessageBoxButtons.OK, MessageBoxIcon.Information);
				updateSplitControls(true);
			}
			catch (Exception ex)
			{
				FenveviaTracer.Error(ex);
			}
		}

		/// <summary>
		/// Enables or disables the split inputs, Post and Split together, and sets the result list
		/// the opposite way.
		/// </summary>
		private void updateSplitControls(bool _bState)
		{
			rdoSplitKeyword.Enabled = _bState;
			rdoSplitPage.Enabled = _bState;
			txtSplitPageCount.Enabled = _bState;
			txtSplitKeyword.Enabled = _bState;
			txtSplitCoords.Enabled = _bState;
			ClientUtils.EnableFormButton(btnSplitKeywordDraw, _bState);
			lblFoundAt.Enabled = _bState;
			lblSides.Enabled = _bState;
			ClientUtils.EnableFormButton(btnPrint, _bState);
			chkEnableSplit.Enabled = _bState;
			ClientUtils.EnableFormButton(btnSplit, _bState);

			lstSplitDocs.Enabled = !_bState;
		}

		private void btnSplit_MouseEnter(object sender, EventArgs e)
		{
			if (btnSplit.Text == printClient.Properties.Resources.Form2_Split)
				SetTempStatusBarMessage(printClient.Properties.Resources.Form2_Click_Split_Mail_Settings);
			else
				SetTempStatusBarMessage(printClient.Properties.Resources.Form2_Click_Reset_Original_Mail);
		}

		/// <summary>
		/// Opens the account page by replacing the webservice/api.asmx part of the API URL with the
		/// MyAccountURL setting; without a connection nothing happens.
		/// </summary>
		private void btnMyAccount_Click(object sender, System.EventArgs e)
		{
			if (Program.WebServerAPI != null)
			{
                FenveviaConfigSettings oConnStr = ClientUtils.OpenClientConfigSettings(ProductSettings.Feature.PrintClient, false);
                string sURL = Program.WebServerAPI.Url.Replace("webservice/api.asmx", oConnStr["MyAccountURL"]);
				System.Diagnostics.Process.Start(sURL);
			}
		}

		/// <summary>
		/// The help check box toggles an embedded browser over the form, and ShowHelp acts only
		/// while it is checked. The help URL is built the same way as the first-time popup's, by
		/// swapping the API path.
		/// </summary>
		private void btnHelp_Click(object sender, System.EventArgs e)
		{
			if (Program.WebServerAPI != null)
			{
				this.btnHelp.Text = btnHelp.Checked ? "End Help" : "Help";
				webHelp.Visible = btnHelp.Checked;
				if (btnHelp.Checked)
				{
					webHelp.BringToFront();
					Uri startPage = new Uri(Program.WebServerAPI.Url);
					startPage = new Uri(startPage.OriginalString.Replace(startPage.AbsolutePath, "/Client_help/Printclient_helppopup.html"));
					webHelp.Url = startPage;
				}
				else
				{
					webHelp.SendToBack();
				}
			}
		}

		private void btnHelp_MouseEnter(object sender, EventArgs e)
		{
			SetTempStatusBarMessage(printClient.Properties.Resources.Form2_Access_Online + " " + ProductSettings.AppName + printClient.Properties.Resources.Form2_Help_System + " ");
		}

		/// <summary>
		/// Makes a deep copy of the working letter, appends every attachment, and sends it with the
		/// template and option bits to the server. The returned base64 PDF is saved to a temp file
		/// and opened with its default handler.
		/// </summary>
		private void btnPreview_Click(object sender, EventArgs e)
		{
			FenveviaTracer.Trace("()");
			if (Program.WebServerAPI != null)
			{
				try
				{
					DisableAllControls();
					SetConstantStatusBarMessage(printClient.Properties.Resources.Form2_Creating_Preview);

					// Working on a copy leaves m_WorkingLetter unchanged when attachments are
					// appended.
					FenveviaClientLetterInfo NewLetter = m_WorkingLetter.DeepCopy(true);
					List<FenveviaClientLetterInfo> ma = new List<FenveviaClientLetterInfo>();

					foreach (ListViewItem li in lstAttach.Items)
					{
						FenveviaClientLetterInfo CLI = (FenveviaClientLetterInfo)li.Tag;
						ma.Add(CLI);
					}

					if (ma.Count > 0)
						NewLetter.AppendAttachmentsToFile(ma.ToArray(), chkSimplex.Checked);

					// These option bits must match the ones postLetter sends. The server is given the
					// options and works out blank sides itself.
					int nFlags = 0;			// send the passed options so we don't need to count blanks here
					nFlags |= chkFirst.Checked ? (int)DbaseUtils.PostingFlags.PF_FIRSTCLASS : 0;
					nFlags |= chkColour.Checked ? (int)DbaseUtils.PostingFlags.PF_COLOUR : 0;
					nFlags |= chkSimplex.Checked ? (int)DbaseUtils.PostingFlags.PF_SIMPLEX : 0;

					FenveviaClientTemplateInfo t = GetWorkingTemplate();
					if (t == null)
					{
						new ControlFlasher(expanelTemplate.Header, 3);
						throw new Exception("No Template selected");
					}

					string sPdfMail = Program.WebServerAPI.GetPreviewForm(NewLetter, t, nFlags);
					string sTemp = ClientUtils.GetLocalUserTempFileName(".pdf");
					Utils.SaveBase64StringToFile(sTemp, sPdfMail);
					System.Diagnostics.Process.Start(sTemp);
				}
				catch (Exception ee)
				{
					FenveviaTracer.Error(ee);
					Form TopLevel = new Form();
					TopLevel.TopMost = true;
					MessageBox.Show(TopLevel, printClient.Properties.Resources.Form2_Preview_Not_Generated_Error + "\r\n" + ee.Message, printClient.Properties.Resources.Form2_Preview_Error, MessageBoxButtons.OK, MessageBoxIcon.Warning);
				}

				UpdateAllControls();
			}

			FenveviaTracer.Trace("() - return");
		}

		/// <summary>
		/// Saves the three option choices as text such as "True,False,True" for quick and silent
		/// modes, then refreshes the cost panel title, which was given costPanelExtraTitle in
		/// initialisePanels.
		/// </summary>
		private void UpdateCost()
		{
            FenveviaConfigSettings oConnStr = ClientUtils.OpenClientConfigSettings(ProductSettings.Feature.PrintClient, true);
            oConnStr["DefaultOptions"] = string.Format("{0},{1},{2}", chkFirst.Checked, chkColour.Checked, chkSimplex.Checked);
            expanelCost.SetTitle();
		}

		/// <summary>
		/// Errors while refreshing the titles are logged and do not stop the caller.
		/// </summary>
		private void UpdatePertinentPanels()
		{
			try
			{
				expanelTemplate.SetTitle();
				expanelPostOpts.SetTitle();
				UpdateCost();
			}
			catch (Exception ex)
			{
				FenveviaTracer.Error(ex);
			}
		}

		/// <summary>
		/// Uses the default CachePath of an empty letter info as the cache folder, then deletes
		/// every file there whose name contains SplitSuffix.
		/// </summary>
		private void deleteSplitFiles()
		{
			FenveviaClientLetterInfo CLI = new FenveviaClientLetterInfo("");
			DirectoryInfo di = new DirectoryInfo(CLI.CachePath);
			FileInfo[] a_fi = di.GetFiles();
			foreach (FileInfo fi in a_fi)
			{
				if (fi.Name.Contains(SplitSuffix))
					fi.Delete();
			}
		}

		/// <summary>
		/// After a successful post the button reads Close and only closes the form. Otherwise it
		/// checks the sheet limit, asks for confirmation in normal mode, and logs in if quick or
		/// silent mode has no connection. It then posts either each split item in turn or the
		/// working letter.
		/// </summary>
		private void btnPrint_Click(object sender, System.EventArgs e)
		{
			FenveviaTracer.Trace("([btnText={0}]) - ", btnPrint.Text);

			if (btnPrint.Text == printClient.Properties.Resources.Form2_Close)
			{
				Close();
			}
			else
			{
				try
				{
					FenveviaClientTemplateInfo t = GetWorkingTemplate();
					if (t != null)
					{
						// Sheets are the page count for simplex, and pages rounded up over two for
						// duplex: 5 pages duplex is (5 + 1) / 2 = 3 sheets, rejected if the
						// template allows fewer.
						int nSheetCount = chkSimplex.Checked ? m_WorkingLetter.Pages : (m_WorkingLetter.Pages + 1) / 2;
						if (nSheetCount > t.MaxSheets)
						{
							string msg = string.Format(printClient.Properties.Resources.Form2_Letter_Requires_Sheets_Error, nSheetCount, t.MaxSheets);
							throw new FenveviaPostLetterException(msg);
						}
					}

                    DialogResult res = DialogResult.Yes;
					if (Program.Mode == PostMode.NormalMode)
					{
						Form TopLevel = new Form();
						TopLevel.TopMost = true;
						// The question is system-modal; its wording is plural when more than one
						// split item exists.
						res = MessageBox.Show(TopLevel, printClient.Properties.Resources.Form2_Confirm_Want_Submit + " " + (lstSplitDocs.Items.Count > 1 ? printClient.Properties.Resources.Form2_These_Mail_Items : printClient.Properties.Resources.Form2_This_Mail_Items),
							printClient.Properties.Resources.Form2_Confirmation_Required, MessageBoxButtons.YesNo, MessageBoxIcon.Question, MessageBoxDefaultButton.Button1, MB_SYSTEMMODAL);
					}
					if (res == DialogResult.Yes)
					{
						if (Program.Mode == PostMode.QuickMode || Program.Mode == PostMode.SilentMode)
						{
							// A quick or silent run with no connection creates the API wrapper and
							// shows the login with this window minimized.
							if (Program.WebServerAPI == null)	// if they've quick-added an account, the API will already be defined
							{
                                Program.WebServerAPI = new FenveviaWebApiWrapper(ProductSettings.Feature.PrintClient, "");
								Login login = new Login(false);
								WindowState = FormWindowState.Minimized;
								login.ShowDialog();

								// Leaving the login dialog closes the whole application, with nothing posted.
								if (login.ExitApp)
								{
									Application.Exit();
									return;
								}
							}
						}

						DisableAllControls();
						SetConstantStatusBarMessage(printClient.Properties.Resources.Form2_Posting_Mail_Wait);

						List<FenveviaClientLetterInfo> ma = new List<FenveviaClientLetterInfo>();
						foreach (ListViewItem li in lstAttach.Items)
						{
							FenveviaClientLetterInfo CLI = (FenveviaClientLetterInfo)li.Tag;
							ma.Add(CLI);
						}

						if (lstSplitDocs.Items.Count > 0)
						{
							List<FenveviaClientSplitLetterInfo> CSLI = new List<FenveviaClientSplitLetterInfo>();
							foreach (ListViewItem item in lstSplitDocs.Items)
							{
								FenveviaClientSplitLetterInfo s = (FenveviaClientSplitLetterInfo)item.Tag;
								CSLI.Add(s);
							}
							// Split posting starts at index 0, and OnSplitPostFinished chains the
							// rest.
							postSplitLetter(CSLI.ToArray(), 0, ma.ToArray(), m_bAddressValidWarned, m_bOtherAddressWarned);
						}
						else
						{
							postLetter(m_WorkingLetter, ma.ToArray(), m_bAddressValidWarned, m_bOtherAddressWarned);
						}
					}
					else
					{
						BringToFront();
					}
				}
				catch (FenveviaPostLetterException plex)
				{
					// Post exceptions raised before posting starts, such as the sheet limit, are
					// shown except in silent mode; UpdateAllControls runs afterwards in every
					// case.
					FenveviaTracer.Error(plex);
					if (Program.Mode != PostMode.SilentMode)
					{
						Form TopLevel = new Form();
						TopLevel.TopMost = true;
						MessageBox.Show(TopLevel, plex.Message + "\r\n" + plex.InnerMessage, printClient.Properties.Resources.Form2_Posting_Error, MessageBoxButtons.OK, MessageBoxIcon.Warning);
					}
				}
				catch (Exception ex)
				{
					FenveviaTracer.Error(ex);
				}
				UpdateAllControls();
			}

			FenveviaTracer.Trace("() - return");
		}

		/// <summary>
		/// Asks Yes/No whether to post despite an address warning; the footer depends on whether
		/// more split items follow. For codes other than the three address ones, the title stays
		/// generic and the message empty.
		/// </summary>
		private DialogResult ShowPlexAddressWarning(FenveviaPostLetterException _plex, bool _bContinue = false)
		{
			string sMsg = "";
			string sTitle = printClient.Properties.Resources.Form2_An_Error_Occurred;
			string sFooter = _bContinue ? printClient.Properties.Resources.Form2_Send_This_And_Remaining_Items : printClient.Properties.Resources.Form2_Send_This_Item;
			switch (_plex.Code)
			{
				case FenveviaPostLetterException.ErrorCodes.InvalidAddressLines:
				case FenveviaPostLetterException.ErrorCodes.InvalidPostcode:
					sTitle = printClient.Properties.Resources.Form2_Ignore_Invalid_Address;
					sMsg = printClient.Properties.Resources.Form2_Address_Not_Meet_Organisations_Requirements + "\r\n\r\n'" + _plex.ToUserString() + "'\r\n\r\n" + sFooter;
					break;

				case FenveviaPostLetterException.ErrorCodes.AdditionalAddress:
					sTitle = printClient.Properties.Resources.Form2_Ignore_Additional_Addresses;
					sMsg = printClient.Properties.Resources.Form2_Additional_Addresses_Detected + " " + printClient.Properties.Resources.Form2_Intended_Multiple_Recipients +
						"\r\n\r\n'" + _plex.ToUserString() + "'\r\n\r\n" + sFooter;
					break;
			}

            Form TopLevel = new Form();
            TopLevel.TopMost = true;
			return (MessageBox.Show(TopLevel, sMsg, sTitle, MessageBoxButtons.YesNo, MessageBoxIcon.Exclamation));
		}

		/// <summary>
		/// Shows a post error. With _bContinue it asks Yes/No about carrying on with the remaining
		/// items, otherwise it offers only OK. _SuperModal uses MessageBoxTopMost in place of a
		/// top-most owner form.
		/// </summary>
		public static DialogResult ShowPlexAddressError(FenveviaPostLetterException _plex, bool _bContinue = false, bool _SuperModal = false)
		{
			string sMsg = "";
            string sTitle = printClient.Properties.Resources.Form2_An_Error_Occurred;
			
			string sFooter = _bContinue ? printClient.Properties.Resources.Form2_Send_Remaining_Mail_Items : "";
			switch (_plex.Code)
			{
				case FenveviaPostLetterException.ErrorCodes.InvalidAddressLines:
				case FenveviaPostLetterException.ErrorCodes.InvalidPostcode:
                    sMsg = printClient.Properties.Resources.Form2_Address_Not_Meet_Organisations_Requirements + "\r\n\r\n'" + _plex.ToUserString() + "'\r\n\r\n" + sFooter;
					break;

				case FenveviaPostLetterException.ErrorCodes.AdditionalAddress:
                    sMsg = printClient.Properties.Resources.Form2_Additional_Addresses_Detected + "  " + printClient.Properties.Resources.Form2_Intended_Multiple_Recipients +
						"\r\n\r\n'" + _plex.ToUserString() + "'\r\n\r\n" + sFooter;
					break;

				default:
					sMsg = printClient.Properties.Resources.Form2_Full_Error_Is + "\r\n\r\n'" + _plex.ToUserString() + "'\r\n\r\n" + sFooter;
					break;
			}

			DialogResult res = DialogResult.Cancel;
			if (_SuperModal)
			{
				MessageBoxTopMost mb = new MessageBoxTopMost();
				mb.ShowTopMost(sTitle + "\r\n" + sMsg, ProductSettings.PrinterName + " - " + printClient.Properties.Resources.Form2_Post_Error, _bContinue ? MessageBoxButtons.YesNo : MessageBoxButtons.OK, MessageBoxIcon.Exclamation);
				res = mb.Result;
			}
			else
			{
				Form TopLevel = new Form();
				TopLevel.TopMost = true;
				res = MessageBox.Show(TopLevel, sMsg, sTitle, _bContinue ? MessageBoxButtons.YesNo : MessageBoxButtons.OK, MessageBoxIcon.Exclamation);
			}
			return res;
		}

		/// <summary>
		/// Completion callback of the background poster. A passed exception is rethrown so success
		/// and each failure kind are handled in one place. Silent mode closes on any error. An
		/// accepted warning re-posts with its override flag, and a login or time-out message shows
		/// the login and re-posts. Anything else is reported and Post becomes Close.
		/// </summary>
		private void OnPostFinished(FenveviaClientLetterInfo _CLI, FenveviaClientLetterInfo[] _aAttachments, FenveviaPostLetterException _PLEX)
		{
			FenveviaTracer.Trace("()");
			try
			{
				if (_PLEX != null)
				{
				    throw _PLEX;
				}

				// Success
				BringToFront();
				SetConstantStatusBarMessage(printClient.Properties.Resources.Form2_Mail_Posted);

				if (Program.Mode == PostMode.NormalMode)
				{
                    Form TopLevel = new Form();
                    TopLevel.TopMost = true;
                    MessageBox.Show(TopLevel, printClient.Properties.Resources.Form2_Successfully_Submitted + " " + ProductSettings.AppName, printClient.Properties.Resources.Form2_Done, MessageBoxButtons.OK, MessageBoxIcon.Information);
					btnPrint.Text = printClient.Properties.Resources.Form2_Close;
				}
                else
                {
					Close();
                }
			}
			catch (FenveviaPostLetterException plex)
			{
				FenveviaTracer.Error(plex);
				if (Program.Mode == PostMode.SilentMode)
				{
					Close();
				}
				else if (plex.Warning)
				{
					if (ShowPlexAddressWarning(plex) == DialogResult.Yes)
					{
						if (plex.Code == FenveviaPostLetterException.ErrorCodes.InvalidAddressLines || plex.Code == FenveviaPostLetterException.ErrorCodes.InvalidPostcode)
							m_bAddressValidWarned = true;
						if (plex.Code == FenveviaPostLetterException.ErrorCodes.AdditionalAddress)
							m_bOtherAddressWarned = true;

						// The submit code is cleared; postLetter assigns a new one for the
						// re-post.
						_CLI.SubmitCode = null;
						postLetter(_CLI, _aAttachments, m_bAddressValidWarned, m_bOtherAddressWarned);
					}
					else
					{
						btnPrint.Text = printClient.Properties.Resources.Form2_Close;
					}
				}
				else if (plex.Message.Has("not logged in") || plex.Message.Has("has timed out"))	// then go back to the login screen, until success we stay here
				{
					Login login = new Login(true);
					login.ShowDialog();

					if (!login.ExitApp)
						postLetter(_CLI, _aAttachments, m_bAddressValidWarned, m_bOtherAddressWarned);
				}
				else
				{
					ShowPlexAddressError(plex);
					btnPrint.Text = printClient.Properties.Resources.Form2_Close;
				}
			}
			catch (Exception ex)
			{
				FenveviaTracer.Error(ex);
			}
			FenveviaTracer.Trace("() - return");
		}

		/// <summary>
		/// Handles one split item's result and starts the next, so items post one after another
		/// through repeated postSplitLetter calls. Success marks the row Posted in green, and after
		/// the last item it reports or closes. A warning re-posts the same index; other errors mark
		/// the row red and may move on.
		/// </summary>
		private void OnSplitPostFinished(FenveviaClientSplitLetterInfo[] _aCSLI, int _Index, FenveviaClientLetterInfo[] _aAttachments, FenveviaPostLetterException _PLEX)
		{
			FenveviaTracer.Trace("()");
			try
			{
				// An exception arriving with an index past the end is not rethrown.
				if (_PLEX != null && _Index < _aCSLI.Length)
				{
                    throw _PLEX;
				}

				if (_Index < _aCSLI.Length)
				{
					SetTempStatusBarMessage(string.Format(printClient.Properties.Resources.Form2_Posted_Item_Of, _Index + 1, _aCSLI.Length));
					lstSplitDocs.Items[_Index].UseItemStyleForSubItems = false;
					lstSplitDocs.Items[_Index].SubItems[1].ForeColor = Color.Green;
					lstSplitDocs.Items[_Index].SubItems[1].Text = printClient.Properties.Resources.Form2_Posted;
					lstSplitDocs.TopItem = lstSplitDocs.Items[_Index];
				}

				// With 3 items, indexes 0 and 1 chain to the next, and index 2 is the last and
				// ends the run.
				if (_Index < _aCSLI.Length - 1)
				{
					postSplitLetter(_aCSLI, _Index + 1, _aAttachments, m_bAddressValidWarned, m_bOtherAddressWarned);
				}
				else
				{
					BringToFront();
					SetConstantStatusBarMessage(string.Format(printClient.Properties.Resources.Form2_Mail_Items_Posted, _aCSLI.Length));

					if (Program.Mode == PostMode.NormalMode)
					{
                        Form TopLevel = new Form();
                        TopLevel.TopMost = true;
                        MessageBox.Show(TopLevel, printClient.Properties.Resources.Form2_Items_Marked_Posted_Successfully_Submitted + " " + ProductSettings.AppName, printClient.Properties.Resources.Form2_Done, MessageBoxButtons.OK, MessageBoxIcon.Information);
						btnPrint.Text = printClient.Properties.Resources.Form2_Close;
					}
                    else
                    {
						Close();
                    }
				}
			}
			catch (FenveviaPostLetterException plex)
			{
				FenveviaTracer.Error(plex);
				if (Program.Mode == PostMode.SilentMode)
				{
					Close();
				}
				else if (plex.Warning)
				{
					if (ShowPlexAddressWarning(plex, true) == DialogResult.Yes)
					{
						if (plex.Code == FenveviaPostLetterException.ErrorCodes.InvalidAddressLines || plex.Code == FenveviaPostLetterException.ErrorCodes.InvalidPostcode)
							m_bAddressValidWarned = true;
						if (plex.Code == FenveviaPostLetterException.ErrorCodes.AdditionalAddress)
							m_bOtherAddressWarned = true;
						postSplitLetter(_aCSLI, _Index, _aAttachments, m_bAddressValidWarned, m_bOtherAddressWarned);
					}
					else
					{
						lstSplitDocs.Items[_Index].UseItemStyleForSubItems = false;
						lstSplitDocs.Items[_Index].SubItems[1].ForeColor = Color.Red;
						lstSplitDocs.Items[_Index].SubItems[1].Text = plex.Code.ToString();
						lstSplitDocs.TopItem = lstSplitDocs.Items[_Index];
					}
				}
				else if (plex.Message.Has("not logged in") || plex.Message.Has("has timed out"))	// then go back to the login screen, until success we stay here
				{
					Login login = new Login(true);
					login.ShowDialog();

					if (!login.ExitApp)
						postSplitLetter(_aCSLI, _Index, _aAttachments, m_bAddressValidWarned, m_bOtherAddressWarned);
				}
				else
				{
					DialogResult res = DialogResult.OK;
					// Once the user chooses to carry on past an invalid-address or
					// additional-address error, later items with the same kind of error continue
					// without asking.
					if (m_bAddressValidIgnored && (plex.Code == FenveviaPostLetterException.ErrorCodes.InvalidAddressLines || plex.Code == FenveviaPostLetterException.ErrorCodes.InvalidPostcode))
					{
						res = DialogResult.Yes;
					}
					else if (m_bOtherAddressIgnored && plex.Code == FenveviaPostLetterException.ErrorCodes.AdditionalAddress)
					{
						res = DialogResult.Yes;
					}
					else
					{
						res = ShowPlexAddressError(plex, true);
						if (res == DialogResult.Yes)
						{
							if (plex.Code == FenveviaPostLetterException.ErrorCodes.InvalidAddressLines || plex.Code == FenveviaPostLetterException.ErrorCodes.InvalidPostcode)
								m_bAddressValidIgnored = true;
							if (plex.Code == FenveviaPostLetterException.ErrorCodes.AdditionalAddress)
								m_bOtherAddressIgnored = true;
						}
					}
					if (res == DialogResult.Yes)
					{
						postSplitLetter(_aCSLI, _Index + 1, _aAttachments, m_bAddressValidWarned, m_bOtherAddressWarned);
					}

					lstSplitDocs.Items[_Index].UseItemStyleForSubItems = false;
					lstSplitDocs.Items[_Index].SubItems[1].ForeColor = Color.Red;
					lstSplitDocs.Items[_Index].SubItems[1].Text = plex.Code.ToString();
					lstSplitDocs.TopItem = lstSplitDocs.Items[_Index];
				}
			}
			catch (Exception ex)
			{
				FenveviaTracer.Error(ex);
			}
			FenveviaTracer.Trace("() - return");
		}

        /// <summary>
        /// Builds the option bits: the three posting flags from the check boxes, 0x10 to skip the
        /// postcode check, 0x20 to skip the extra-address check, and 0x40 from the check box in the
        /// advanced panel. A new submit code goes on the letter before the poster starts and calls
        /// OnPostFinished when done.
        /// </summary>
        private void postLetter(FenveviaClientLetterInfo _CLI, FenveviaClientLetterInfo[] _aAttachments, bool _bNoPostcodeCheck, bool _bNoExtraAddressCheck)
        {
            FenveviaTracer.Trace("()");
            int nFlags = 0;
            nFlags |= chkFirst.Checked ? (int)DbaseUtils.PostingFlags.PF_FIRSTCLASS : 0;
            nFlags |= chkColour.Checked ? (int)DbaseUtils.PostingFlags.PF_COLOUR : 0;
            nFlags |= chkSimplex.Checked ? (int)DbaseUtils.PostingFlags.PF_SIMPLEX : 0;
            nFlags |= _bNoPostcodeCheck ? 0x10 : 0;
            nFlags |= _bNoExtraAddressCheck ? 0x20 : 0;
            nFlags |= chkDocumentum.Checked ? 0x40 : 0;
            _CLI.SubmitCode = Utils.CreateSubmitCode(ProductSettings.Feature.PrintClient);
            new FenveviaBackgroundPoster(_CLI, GetWorkingTemplate(), _aAttachments, nFlags, "", null, Program.WebServerAPI, OnPostFinished);
            FenveviaTracer.Trace("() - return");
        }

        /// <summary>
        /// Uses the same bits as postLetter; here the submit code is passed to the poster with the
        /// item index, and OnSplitPostFinished receives the result.
        /// </summary>
        private void postSplitLetter(FenveviaClientSplitLetterInfo[] _aCSLI, int _Index, FenveviaClientLetterInfo[] _aAttachments, bool _bNoPostcodeCheck, bool _bNoExtraAddressCheck)
        {
            FenveviaTracer.Trace("()");
            int nFlags = 0;
            nFlags |= chkFirst.Checked ? (int)DbaseUtils.PostingFlags.PF_FIRSTCLASS : 0;
            nFlags |= chkColour.Checked ? (int)DbaseUtils.PostingFlags.PF_COLOUR : 0;
            nFlags |= chkSimplex.Checked ? (int)DbaseUtils.PostingFlags.PF_SIMPLEX : 0;
            nFlags |= _bNoPostcodeCheck ? 0x10 : 0;
            nFlags |= _bNoExtraAddressCheck ? 0x20 : 0;
            nFlags |= chkDocumentum.Checked ? 0x40 : 0;
            string subCode = Utils.CreateSubmitCode(ProductSettings.Feature.PrintClient);
            new FenveviaBackgroundPoster(_aCSLI, _Index, GetWorkingTemplate(), _aAttachments, nFlags, "", null, subCode, Program.WebServerAPI, OnSplitPostFinished);
            FenveviaTracer.Trace("() - return");
        }

		/// <summary>
		/// Cleans up and closes once; after m_bClose is set, further clicks do nothing unless
		/// m_bClosing is set.
		/// </summary>
		private void btnCancel_Click(object sender, EventArgs e)
		{
			if (m_bClosing)
			{
				m_bClose = true;
                CleanUpTempFiles();
                Close();
			}
			else
			{
				if (m_bClose == false)
				{
					m_bClose = true;
                    CleanUpTempFiles();
                    Close();
				}
			}
		}

		/// <summary>
		/// Makes the selected split piece the working letter, applies the current simplex choice to
		/// it, recounts pages with the attachments and shows its first page.
		/// </summary>
		private void lstSplitDocs_SelectedIndexChanged(object sender, EventArgs e)
		{
			if (lstSplitDocs.SelectedIndices.Count > 0)
			{
				pctPreview.Image = null;
				ListViewItem li = lstSplitDocs.Items[lstSplitDocs.SelectedIndices[0]];
				FenveviaClientSplitLetterInfo s = (FenveviaClientSplitLetterInfo)li.Tag;
				m_WorkingLetter = s.ExtractLetterInfo();
				m_WorkingLetter.Simplex = chkSimplex.Checked;
				m_ViewablePageCount = m_WorkingLetter.Pages + getAttachmentPageCount();

				m_CurrentPage = 1;
				DisableAllControls();
				RefreshPreview();
				UpdateAllControls();
				lstSplitDocs.Focus();
				SetTempStatusBarMessage(string.Format(printClient.Properties.Resources.Form2_Viewing_Item + " {0} of {1}", lstSplitDocs.SelectedIndices[0] + 1, lstSplitDocs.Items.Count));
			}
		}

		private void LoadTranslations()
        {
            FenveviaTracer.Trace("()");

            btnMyProductName.Text =     printClient.Properties.Resources.Form2_My + " " + ProductSettings.AppName;
            btnHelp.Text =              printClient.Properties.Resources.Form2_Help;
            btnCancel.Text =            printClient.Properties.Resources.Form2_Cancel;
            btnPrint.Text =             printClient.Properties.Resources.Form2_Post;

            chkSimplex.Text =           printClient.Properties.Resources.Form2_Simplex;
            chkColour.Text =            printClient.Properties.Resources.Form2_Colour;
            chkFirst.Text =             printClient.Properties.Resources.Form2_First_Class;

            btnAttAdd.Text =            printClient.Properties.Resources.Form2_Add;
            btnAttRem.Text =            printClient.Properties.Resources.Form2_Remove;
            chkDocumentum.Text =        printClient.Properties.Resources.Form2_Save_To_Documentum;

            clmLetter.Text =            printClient.Properties.Resources.Form2_Letter;
            clmStatus.Text =            printClient.Properties.Resources.Form2_Status;

            btnSplit.Text =             printClient.Properties.Resources.Form2_Split_Now;
            lblSides.Text =             printClient.Properties.Resources.Form2_Sides;
            btnSplitKeywordDraw.Text =  printClient.Properties.Resources.Form2_Draw_Area;
            rdoSplitPage.Text =         printClient.Properties.Resources.Form2_Split_Every;
            rdoSplitKeyword.Text =      printClient.Properties.Resources.Form2_Split_By_Keyword;
            lblFoundAt.Text =           printClient.Properties.Resources.Form2_Found_In_Area;

            btnPreview.Text =           printClient.Properties.Resources.Form2_Final_Preview;
            chkEnableSplit.Text =       printClient.Properties.Resources.Form2_Enable_Split;

			FenveviaTracer.Trace("() - return");
		}

		/// <summary>
		/// Returns the loaded path of each attachment in list order (the converted PDF for Word
		/// files), or null when there are none or the list cannot be read.
		/// </summary>
		public string[] GetAttachmentList()
		{

			int nCount = lstAttach.Items.Count;
			string[] attachments = null;
			try
			{
				if (nCount > 0)
				{
					attachments = new string[nCount];
					int i = 0;
					foreach (ListViewItem li in lstAttach.Items)
					{
						attachments[i] = li.Name;
						++i;
					}
				}
			}
			catch (Exception ex)
			{
				MessageBox.Show(printClient.Properties.Resources.Form2_Error_Creating_Attachment_List_Mail_Pack + " " + ex.Message, printClient.Properties.Resources.Form2_Error,
					MessageBoxButtons.OK, MessageBoxIcon.Error, MessageBoxDefaultButton.Button1, MB_SYSTEMMODAL);
				attachments = null;
			}

			FenveviaTracer.Trace("() - return");
			return attachments;
		}

		/// <summary>
		/// Accepts any drag; file types are checked on drop.
		/// </summary>
		private void lstAttach_DragEnter(object sender, DragEventArgs e)
		{
				e.Effect = DragDropEffects.All;
		}

		/// <summary>
		/// Adds dropped files that exist and are PDF or Word. Missing paths are passed over, and
		/// the first unsupported file ends the drop with a message.
		/// </summary>
		private void lstAttach_DragDrop(object sender, DragEventArgs e)
		{
			try
			{
				string[] FileList = (string[])e.Data.GetData(DataFormats.FileDrop, false);
				FileInfo fi;
				for (int i = 0; i < FileList.Length; i++)
				{
					fi = new FileInfo(FileList[i]);
					if (fi.Exists)
					{
						if (ClientUtils.IsPdfDoc(fi.Name) || ClientUtils.IsWordDoc(fi.Name))
						{
							addAttachmentFile(fi.FullName);
						}
						else
						{
                            MessageBox.Show(printClient.Properties.Resources.Form2_Only_PDF_Added_Attachments,
                                printClient.Properties.Resources.Form2_Invalid_File_Format,
                                MessageBoxButtons.OK, MessageBoxIcon.Error, MessageBoxDefaultButton.Button1, MB_SYSTEMMODAL);
							return;
						}
					}
				}

				m_ViewablePageCount = m_WorkingLetter.Pages + getAttachmentPageCount();
				m_CurrentPage = 1;
				RefreshPreview();
				UpdateAllControls();
				UpdateCost();
			}
			catch (Exception ex)
			{
				MessageBox.Show(printClient.Properties.Resources.Form2_Error_Dropping_Attachment_File + " " + ex.Message,
					printClient.Properties.Resources.Form2_Error, MessageBoxButtons.OK, MessageBoxIcon.Error, MessageBoxDefaultButton.Button1, MB_SYSTEMMODAL);
			}
		}

		/// <summary>
		/// Returns the price text for the cost panel title, or an empty string when user pricing is
		/// off or there is no connection or template. Each letter (each split piece, or else the
		/// working letter) is priced with its pages, padded to even when attachments follow, plus
		/// the attachment pages.
		/// </summary>
		private string costPanelExtraTitle()
		{
			string s = "";

			FenveviaClientTemplateInfo t = GetWorkingTemplate();
			if (t != null)
			{
				try
				{
					List<FenveviaClientLetterInfo> CLIs = new List<FenveviaClientLetterInfo>();

					if (lstSplitDocs.Items.Count > 0)
						foreach (ListViewItem li in lstSplitDocs.Items)
							CLIs.Add((FenveviaClientLetterInfo)li.Tag);
					else
						CLIs.Add(m_WorkingLetter);

					int nAttach = 0;
					foreach (ListViewItem li in lstAttach.Items)
					{
						// Each attachment starts on a fresh sheet: before one is added, an odd
						// running total is rounded up, so attachments of 3 and 2 pages give 3,
						// then 4 + 2 = 6.
						if (nAttach.IsOdd())
							++nAttach;

						FenveviaClientLetterInfo ci = (FenveviaClientLetterInfo)li.Tag;
						nAttach += ci.Pages;
					}

					if (bShowUserPricing)
					{
						int nFlags = 0;
						if (chkFirst.Checked)
							nFlags = nFlags.SetFlag(DbaseUtils.PostingFlags.PF_FIRSTCLASS);
						if (chkColour.Checked)
							nFlags = nFlags.SetFlag(DbaseUtils.PostingFlags.PF_COLOUR);
						if (chkSimplex.Checked)
							nFlags = nFlags.SetFlag(DbaseUtils.PostingFlags.PF_SIMPLEX);

						string[] add = new string[CLIs.Count];
						int[] p = new int[CLIs.Count];
						for (int at = 0; at < CLIs.Count; at++)
						{
							p[at] = CLIs[at].Pages;
							// A 5-page letter with those attachments is padded to 6 and priced as
							// 12 pages; with no attachments it stays at 5.
							if (p[at].IsOdd() && nAttach > 0)
								++p[at];
							p[at] += nAttach;
						}

						if (Program.WebServerAPI != null)
						{
							for (int ad = 0; ad < CLIs.Count; ad++)
							{
								// Each letter's address is loaded through the template and sent as
								// text alongside its page count; the first letter's paper gives
								// the paper code for the whole request.
								CLIs[ad].LoadAddress(t);
								add[ad] = CLIs[ad].Address.ToString();
							}

							s = Program.WebServerAPI.GetMailingPrice(chkFirst.Checked, chkColour.Checked, chkSimplex.Checked, add, p, CLIs[0].Paper.IntValue);

							expanelCost.HelperText = "The Estimated Cost is for your Postal Cost and your Print & Production cost plus Vat.  Vat is NOT chargeable on Universal Service (USO) Postal Services but is chargeable on Production and Non USO delivery cost.  Vat Invoices are Sent to you Weekly by Post to your business by MelviRel IPOST system.";
						}
					}
					lblCostDetails.Text = "";
				}
				catch (Exception cpt_ex)
				{
					FenveviaTracer.Error(cpt_ex);
				}
			}
			return s;
		}

		/// <summary>
		/// Adds the colour or mono wording and Simplex or Duplex to the options panel title.
		/// </summary>
		private string postOptionsPanelExtraTitle()
		{
			return " . " + (chkColour.Checked ? printClient.Properties.Resources.Form2_Colour1 : printClient.Properties.Resources.Form2_Monochome) + " . " + (chkSimplex.Checked ? "Simplex" : "Duplex");
		}

		private string templatesPanelExtraTitle()
		{
			return cmbTemplates.Text;
		}

		/// <summary>
		/// Describes the current split in the split panel title, or the None resource when no split
		/// pieces exist.
		/// </summary>
		private string splitPanelExtraTitle()
		{
			string s = printClient.Properties.Resources.Form2_None;

			if (lstSplitDocs.Items.Count > 0)
			{
				if (rdoSplitKeyword.Checked)
				{
					s = printClient.Properties.Resources.Form2_By_Keyword + " '" + txtSplitKeyword.Text + "'";

					// correctly emulate an ellipsis, knowing the widths
					Graphics g = expanelSplit.CreateGraphics();
					int nWidth = (int)g.MeasureString(expanelSplit.BaseTitle + " = " + s, expanelSplit.Font).Width;
					g.Dispose();
					// If the title would be wider than the panel less 6 pixels, the keyword is cut
					// to its first 10 characters (all of a shorter one) followed by "...".
					if (nWidth > expanelSplit.Width - 6)
						s = s.Replace(txtSplitKeyword.Text, txtSplitKeyword.Text.Substring(0, Math.Min(10, txtSplitKeyword.Text.Length)) + "...");
				}
				else if (rdoSplitPage.Checked)
				{
					s = printClient.Properties.Resources.Form2_Every+ " " + txtSplitPageCount.Text + " " +printClient.Properties.Resources.Form2_Sides1;
				}
			}

			return s;
		}

		/// <summary>
		/// The attachment panel title shows the item count.
		/// </summary>
		private string attachmentsPanelExtraTitle()
		{
			return "" + lstAttach.Items.Count;
		}

		/// <summary>
		/// Applies the shared flat styling; WndProc runs it again after a login.
		/// </summary>
		private void initialiseButtons()
		{
			ClientUtils.StyleFlatFormButton(btnNavStart);
			ClientUtils.StyleFlatFormButton(btnNavPrev);
			ClientUtils.StyleFlatFormButton(btnNavNext);
			ClientUtils.StyleFlatFormButton(btnNavEnd);
			ClientUtils.StyleFlatFormCheckBoxButton(btnHelp);
			ClientUtils.StyleFlatFormButton(btnPreview);
			ClientUtils.StyleFlatFormButton(btnMyProductName);
			ClientUtils.StyleFlatFormButton(btnPrint);
			ClientUtils.StyleFlatFormButton(btnCancel);

			// now set flat style on combo templates
			cmbTemplates.FlatStyle = FlatStyle.Flat;
			cmbTemplates.BackColor = Color.WhiteSmoke;
		}

		/// <summary>
		/// Builds the accordion. Each ExpanderPanel gets its title, extra-title callback, help
		/// text, height and a hidden flag from m_ClientOptions. The panels are first placed h
		/// apart, then all moved to 0,0 inside pnlStack before ExpanderPanel.ReDraw lays them out.
		/// </summary>
		private void initialisePanels()
		{
			ExpanderPanel.m_ScaleRatio = m_ScaleRatio;

			// ACCORDION STACK
			int x = expanelCost.Location.X;
			int y = expanelCost.Location.Y;
			// At a scale ratio of 1.5 the step is 51 pixels, and pnlStack below is 430 × 1.5 = 645
			// pixels tall and 18 × 1.5 = 27 pixels wider than a panel.
			int h = (int)(34 * m_ScaleRatio);// the "whole bar" height even with scrollbars
			expanelCost.Init(pnlStack, printClient.Properties.Resources.Form2_Cost_Estimate, new ExpanderPanel.ExpanderPanelExtraTitle(costPanelExtraTitle), printClient.Properties.Resources.Form2_Estimated_Cost_Posting_letter, 150, m_ClientOptions.HasFlag(DbaseUtils.ClientOptionFlags.PCOF_HIDEINFOCOST));
			expanelTemplate.Init(pnlStack, printClient.Properties.Resources.Form2_Template, new ExpanderPanel.ExpanderPanelExtraTitle(templatesPanelExtraTitle), printClient.Properties.Resources.Form2_Select_The_Template_Require, 240, false);
			expanelTemplate.Location = new Point(x, y += h);
			expanelPostOpts.Init(pnlStack, printClient.Properties.Resources.Form2_Print_Post_Options, new ExpanderPanel.ExpanderPanelExtraTitle(postOptionsPanelExtraTitle), printClient.Properties.Resources.Form2_Select_Print_Post_Options, 140, m_ClientOptions.HasFlag(DbaseUtils.ClientOptionFlags.PCOF_HIDEOPTIONS));
			expanelPostOpts.Location = new Point(x, y += h);
			expanelSplit.Init(pnlStack, printClient.Properties.Resources.Form2_Split_Letter, new ExpanderPanel.ExpanderPanelExtraTitle(splitPanelExtraTitle), printClient.Properties.Resources.Form2_If_Your_File_Contains_Multiple_Letters + " " + printClient.Properties.Resources.Form2_You_Can_Split_Based_Number_Sides, 400, m_ClientOptions.HasFlag(DbaseUtils.ClientOptionFlags.PCOF_HIDESPLIT));
			expanelSplit.Location = new Point(x, y += h);
			expanelAttachments.Init(pnlStack, printClient.Properties.Resources.Form2_Attachments, new ExpanderPanel.ExpanderPanelExtraTitle(attachmentsPanelExtraTitle), printClient.Properties.Resources.Form2_You_Can_Add_PDF_Attachments, 210, m_ClientOptions.HasFlag(DbaseUtils.ClientOptionFlags.PCOF_HIDEATTACHMENTS));
			expanelAttachments.Location = new Point(x, y += h);
			expanelAdvanced.Visible = false;

			// The & before the name makes the name's first letter the button's access key.
			btnMyProductName.Text = printClient.Properties.Resources.Form2_My1 + " &" + ProductSettings.AppName;

			// attach all the panels in and set the siding
			pnlStack.Location = new Point(expanelCost.Location.X - 4, expanelCost.Location.Y);
			pnlStack.Size = new Size(expanelCost.Width + (int)(18 * m_ScaleRatio), (int)(430 * m_ScaleRatio));
			foreach (ExpanderPanel p in ExpanderPanel.PanelList)
			{
				p.Location = new Point(0, 0);
				pnlStack.Controls.Add(p);
			}
			ExpanderPanel.ReDraw(new Point(0, 0));
		}

		/// <summary>
		/// Enables the inputs for the checked split mode, or disables them all; unlike
		/// UpdateAllControls it does not look at existing split results.
		/// </summary>
		private void chkEnableSplit_CheckedChanged(object sender, EventArgs e)
		{
			FenveviaTracer.Trace("()");
			if (chkEnableSplit.Checked == false)
			{
				rdoSplitKeyword.Enabled = false;
				rdoSplitPage.Enabled = false;
				txtSplitPageCount.Enabled = false;
				txtSplitKeyword.Enabled = false;
				txtSplitCoords.Enabled = false;
				ClientUtils.EnableFormButton(btnSplitKeywordDraw, false);
				ClientUtils.EnableFormButton(btnSplit, false);
				lblFoundAt.Enabled = false;
				lblSides.Enabled = false;
			}
			else
			{
				rdoSplitKeyword.Enabled = true;
				rdoSplitPage.Enabled = true;
				lblFoundAt.Enabled = true;
				lblSides.Enabled = true;
				if (rdoSplitKeyword.Checked)
				{
					txtSplitKeyword.Enabled = true;
					txtSplitCoords.Enabled = true;
					txtSplitPageCount.Enabled = false;
					ClientUtils.EnableFormButton(btnSplitKeywordDraw, true);
					ClientUtils.EnableFormButton(btnSplit, true);
				}
				else if (rdoSplitPage.Checked)
				{
					txtSplitKeyword.Enabled = false;
					txtSplitCoords.Enabled = false;
					txtSplitPageCount.Enabled = true;
					ClientUtils.EnableFormButton(btnSplitKeywordDraw, false);
					ClientUtils.EnableFormButton(btnSplit, true);
				}
			}
			FenveviaTracer.Trace("() - return");
		}


		/// <summary>
		/// A double-click cycles Normal, ConfirmationOff, Quick, Silent and back to Normal, and any
		/// other mode also goes to Normal. The mode is saved as Mode in settings, and
		/// WM_MODECHANGED is posted to this window so WndProc reacts after the click is handled.
		/// </summary>
		private void lblMode_MouseDoubleClick(object sender, MouseEventArgs e)
		{
			// cycle through the posting modes
			if (Program.Mode == PostMode.NormalMode)
			{
				Program.Mode = PostMode.ConfirmationOff;
			}
			else if (Program.Mode == PostMode.ConfirmationOff)
			{
				Program.Mode = PostMode.QuickMode;
			}
			else if (Program.Mode == PostMode.QuickMode)
			{
				Program.Mode = PostMode.SilentMode;
			}
			else
			{
				Program.Mode = PostMode.NormalMode;
			}

            FenveviaConfigSettings oConnStr = ClientUtils.OpenClientConfigSettings(ProductSettings.Feature.PrintClient, true);
            oConnStr["Mode"] = Program.Mode.ToString();

            lblMode.Text = Program.Mode.ToString();
            Program.PostMessage(Handle, Program.WM_MODECHANGED, (IntPtr)Program.wParam, (IntPtr)Program.lParam);
		}

        /// <summary>
        /// Handles WM_MODECHANGED only when wParam and lParam match Program's values, and passes
        /// other messages to the base. On a mode that needs the server with no connection, it shows
        /// the login; unless the user quits, it reloads backgrounds, templates and pricing and
        /// reapplies the template. Otherwise it only refreshes the controls.
        /// </summary>
        protected override void WndProc(ref Message m)
        {
            if (m.Msg == Program.WM_MODECHANGED)
            {
                if (m.WParam.ToInt32() == Program.wParam)
                {
                    if (m.LParam.ToInt32() == Program.lParam)
                    {
                        try
                        {
                            if (Program.Mode != PostMode.QuickMode && Program.Mode != PostMode.SilentMode && Program.WebServerAPI == null)
                            {
                                Login login = new Login(true);
                                login.ShowDialog();

                                if (!login.ExitApp)
                                {
                                    m_lstBackgrounds = Program.WebServerAPI.GetBackgrounds();
                                    m_lstTemplates = Program.WebServerAPI.GetTemplates();
                                    initialiseButtons();

                                    m_Pricing = Program.WebServerAPI.GetUserPricing("");
                                    if (m_Pricing.ContainsKey("BasePrice"))
                                        bShowUserPricing = true;

                                    PopulateTemplatesCombo(m_WorkingLetter);
                                    cmbTemplates.Enabled = true;
                                    cmbTemplates_SelectedValueChanged(cmbTemplates, null);
                                }
                            }
                            else
                            {
                                UpdateAllControls();
                            }
                        }
                        catch (Exception ex)
                        {
                            FenveviaTracer.Error(ex);
                        }

                        return;
                    }
                }
            }
            base.WndProc(ref m);
        }

		/// <summary>
		/// While help is on, clicks the element with the given id in the help page, such as
		/// "aPrint"; with help off it does nothing.
		/// </summary>
		public void ShowHelp(string _sHref)
		{
			if (btnHelp.Checked)
			{
				HtmlElement element = webHelp.Document.GetElementById(_sHref);
				if (element != null)
				{
					element.InvokeMember("click");
				}
			}
		}

		private void rdoSplitPage_MouseEnter(object sender, EventArgs e)
		{
			SetTempStatusBarMessage(printClient.Properties.Resources.Form2_Check_To_Split_Mail_Every_Sides);
		}

		private void txtSplitPageCount_MouseEnter(object sender, EventArgs e)
		{
			SetTempStatusBarMessage(printClient.Properties.Resources.Form2_Enter_Sides_Letter_Contain);
		}

		private void cmbTemplates_MouseEnter(object sender, EventArgs e)
		{
			SetTempStatusBarMessage(printClient.Properties.Resources.Form2_Select_Template_Apply);
		}

		private void chk2_MouseEnter(object sender, EventArgs e)
		{
			SetTempStatusBarMessage(printClient.Properties.Resources.Form2_Check_Feeder_Tray_Options);
		}

		private void btnAttAdd_MouseEnter(object sender, EventArgs e)
		{
			SetTempStatusBarMessage(printClient.Properties.Resources.Form2_Click_Add_PDF_Attachment);
		}

		private void btnAttRem_MouseEnter(object sender, EventArgs e)
		{
			SetTempStatusBarMessage(printClient.Properties.Resources.Form2_Click_Remove_PDF_Attachment);
		}

		private void lstAttach_MouseEnter(object sender, EventArgs e)
		{
			SetTempStatusBarMessage(printClient.Properties.Resources.Form2_Attachments_Listed_Here);
		}

		private void btnAttUp_MouseEnter(object sender, EventArgs e)
		{
			SetTempStatusBarMessage(printClient.Properties.Resources.Form2_Click_Move_PDF_Attachment_Up);
		}

		private void btnAttDown_MouseEnter(object sender, EventArgs e)
		{
			SetTempStatusBarMessage(printClient.Properties.Resources.Form2_Click_Move_PDF_Attachment_Down);
		}

		private void btnPrint_MouseEnter(object sender, EventArgs e)
		{
			string s = printClient.Properties.Resources.Form2_Click_Here_Post_Mail;
			SetTempStatusBarMessage(s);
			ShowHelp("aPrint");
		}

		private void btnCancel_MouseEnter(object sender, EventArgs e)
		{
			SetTempStatusBarMessage(printClient.Properties.Resources.Form2_Click_Here_Cancel_Post);
			ShowHelp("aCancel");
		}

		private void btnNavStart_MouseEnter(object sender, EventArgs e)
		{
			SetTempStatusBarMessage(printClient.Properties.Resources.Form2_View_First_Page);
			ShowHelp("aNav");
		}

		private void btnNavPrev_MouseEnter(object sender, EventArgs e)
		{
			SetTempStatusBarMessage(printClient.Properties.Resources.Form2_View_Previous_Page);
			ShowHelp("aNav");
		}

		private void btnNavNext_MouseEnter(object sender, EventArgs e)
		{
			SetTempStatusBarMessage(printClient.Properties.Resources.Form2_View_Next_Page);
			ShowHelp("aNav");
		}

		private void btnNavEnd_MouseEnter(object sender, EventArgs e)
		{
			SetTempStatusBarMessage(printClient.Properties.Resources.Form2_View_Last_Page);
			ShowHelp("aNav");
		}


		/// <summary>
		/// Each panel header passes its own element id to ShowHelp.
		/// </summary>
		private void expanelCost_Header_MouseEnter(object sender, EventArgs e)					{ ShowHelp("aCost"); }
		private void expanelTemplate_Header_MouseEnter(object sender, EventArgs e)				{ ShowHelp("aTemplate"); }
		private void expanelPostOpts_Header_MouseEnter(object sender, EventArgs e)				{ ShowHelp("aOptions"); }
		private void expanelSplit_Header_MouseEnter(object sender, EventArgs e)					{ ShowHelp("aSplit"); }
		private void expanelAttachments_Header_MouseEnter(object sender, EventArgs e)			{ ShowHelp("aAttach"); }


		private void btnPreview_MouseEnter(object sender, EventArgs e)
		{
			SetTempStatusBarMessage(printClient.Properties.Resources.Form2_Click_View_Full_Preview);
			ShowHelp("aFinalPrev");
		}

		private void btnMyProductName_MouseEnter(object sender, EventArgs e)
		{
			SetTempStatusBarMessage(printClient.Properties.Resources.Form2_Click_To_Access + " " + ProductSettings.AppName + " " + printClient.Properties.Resources.Form2_Account);
			ShowHelp("aMyProduct");
		}

		private void lblMode_MouseEnter(object sender, EventArgs e)
		{
			ShowHelp("aMode");
		}

		/// <summary>
		/// First class is always hidden and simplex always checked, whatever the template or saved
		/// defaults set; if simplex changes, its handler redraws and updates the cost.
		/// </summary>
		private void hardSetPostOptions()
		{
			// hard-set these options at all times
			chkFirst.Visible = false;
			chkSimplex.Checked = true;
			expanelPostOpts.SetTitle();
		}

		protected override void Dispose(bool disposing)
		{
			if (disposing && (components != null))
			{
				components.Dispose();
			}
			base.Dispose(disposing);
		}

		/// <summary>
		/// Creates and lays out the controls and wires most of their events. The template combo's
		/// change handler and the option check box handlers are wired in PopulateTemplatesCombo
		/// instead, and the panel header hover handlers in the constructor.
		/// </summary>
		private void InitializeComponent()
		{
			System.ComponentModel.ComponentResourceManager resources = new System.ComponentModel.ComponentResourceManager(typeof(Form2));
			this.tb1 = new System.Windows.Forms.RichTextBox();
			this.pctPreview = new System.Windows.Forms.PictureBox();
			this.panel1 = new System.Windows.Forms.Panel();
			this.webHelp = new System.Windows.Forms.WebBrowser();
			this.statusBar1 = new System.Windows.Forms.StatusStrip();
			this.statusBar = new System.Windows.Forms.ToolStripStatusLabel();
			this.btnNavStart = new System.Windows.Forms.Button();
			this.btnNavPrev = new System.Windows.Forms.Button();
			this.btnNavNext = new System.Windows.Forms.Button();
			this.btnNavEnd = new System.Windows.Forms.Button();
			this.pctBrand = new System.Windows.Forms.PictureBox();
			this.btnMyProductName = new System.Windows.Forms.Button();
			this.txtPageCount = new System.Windows.Forms.TextBox();
			this.btnHelp = new System.Windows.Forms.CheckBox();
			this.btnCancel = new System.Windows.Forms.Button();
			this.statusStrip1 = new System.Windows.Forms.StatusStrip();
			this.prgThreadProgress = new System.Windows.Forms.ToolStripProgressBar();
			this.toolStripStatusLabel1 = new System.Windows.Forms.ToolStripStatusLabel();
			this.btnPrint = new System.Windows.Forms.Button();
			this.pnlStack = new System.Windows.Forms.Panel();
			this.btnPreview = new System.Windows.Forms.Button();
			this.lblMode = new System.Windows.Forms.Label();
			this.expanelSplit = new Raldator.ClientLibUtils.ExpanderPanel();
			this.chkEnableSplit = new System.Windows.Forms.CheckBox();
			this.lstSplitDocs = new System.Windows.Forms.ListView();
			this.clmLetter = new System.Windows.Forms.ColumnHeader();
			this.clmStatus = new System.Windows.Forms.ColumnHeader();
			this.btnSplit = new System.Windows.Forms.Button();
			this.lblSides = new System.Windows.Forms.Label();
			this.txtSplitPageCount = new System.Windows.Forms.TextBox();
			this.btnSplitKeywordDraw = new System.Windows.Forms.Button();
			this.rdoSplitPage = new System.Windows.Forms.RadioButton();
			this.rdoSplitKeyword = new System.Windows.Forms.RadioButton();
			this.txtSplitCoords = new System.Windows.Forms.TextBox();
			this.txtSplitKeyword = new System.Windows.Forms.TextBox();
			this.lblFoundAt = new System.Windows.Forms.Label();
			this.expanelTemplate = new Raldator.ClientLibUtils.ExpanderPanel();
			this.cmbTemplates = new System.Windows.Forms.ComboBox();
			this.txtTemplateDetails = new System.Windows.Forms.Label();
			this.expanelAttachments = new Raldator.ClientLibUtils.ExpanderPanel();
			this.lstAttach = new System.Windows.Forms.ListView();
			this.columnHeader1 = new System.Windows.Forms.ColumnHeader();
			this.btnAttAdd = new System.Windows.Forms.Button();
			this.btnAttDown = new System.Windows.Forms.Button();
			this.btnAttRem = new System.Windows.Forms.Button();
			this.btnAttUp = new System.Windows.Forms.Button();
			this.expanelAdvanced = new Raldator.ClientLibUtils.ExpanderPanel();
			this.chkDocumentum = new System.Windows.Forms.CheckBox();
			this.expanelPostOpts = new Raldator.ClientLibUtils.ExpanderPanel();
			this.chkSimplex = new System.Windows.Forms.CheckBox();
			this.chkColour = new System.Windows.Forms.CheckBox();
			this.chkFirst = new System.Windows.Forms.CheckBox();
			this.expanelCost = new Raldator.ClientLibUtils.ExpanderPanel();
			this.lblCostDetails = new System.Windows.Forms.Label();
			((System.ComponentModel.ISupportInitialize)(this.pctPreview)).BeginInit();
			this.panel1.SuspendLayout();
			this.statusBar1.SuspendLayout();
			((System.ComponentModel.ISupportInitialize)(this.pctBrand)).BeginInit();
			this.statusStrip1.SuspendLayout();
			this.expanelSplit.SuspendLayout();
			this.expanelTemplate.SuspendLayout();
			this.expanelAttachments.SuspendLayout();
			this.expanelAdvanced.SuspendLayout();
			this.expanelPostOpts.SuspendLayout();
			this.expanelCost.SuspendLayout();
			this.SuspendLayout();
			// 
			// tb1
			// 
			this.tb1.BackColor = System.Drawing.SystemColors.Window;
			this.tb1.BorderStyle = System.Windows.Forms.BorderStyle.None;
			this.tb1.Location = new System.Drawing.Point(6, 433);
			this.tb1.Name = "tb1";
			this.tb1.ReadOnly = true;
			this.tb1.Size = new System.Drawing.Size(473, 56);
			this.tb1.TabIndex = 0;
			this.tb1.Text = "";
			this.tb1.Visible = false;
			// 
			// pctPreview
			// 
			this.pctPreview.Location = new System.Drawing.Point(0, 0);
			this.pctPreview.Name = "pctPreview";
			this.pctPreview.Size = new System.Drawing.Size(242, 216);
			this.pctPreview.SizeMode = System.Windows.Forms.PictureBoxSizeMode.Zoom;
			this.pctPreview.TabIndex = 13;
			this.pctPreview.TabStop = false;
			this.pctPreview.MouseDown += new System.Windows.Forms.MouseEventHandler(this.pctPreview_MouseDown);
			this.pctPreview.MouseEnter += new System.EventHandler(this.pctPreview_MouseEnter);
			this.pctPreview.MouseLeave += new System.EventHandler(this.pctPreview_MouseLeave);
			this.pctPreview.MouseMove += new System.Windows.Forms.MouseEventHandler(this.pctPreview_MouseMove);
			this.pctPreview.MouseUp += new System.Windows.Forms.MouseEventHandler(this.pctPreview_MouseUp);
			// 
			// panel1
			// 
			this.panel1.Anchor = ((System.Windows.Forms.AnchorStyles)((((System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Bottom)
				| System.Windows.Forms.AnchorStyles.Left)
				| System.Windows.Forms.AnchorStyles.Right)));
			this.panel1.AutoSizeMode = System.Windows.Forms.AutoSizeMode.GrowAndShrink;
			this.panel1.BackColor = System.Drawing.Color.Gainsboro;
			this.panel1.BackgroundImageLayout = System.Windows.Forms.ImageLayout.Center;
			this.panel1.BorderStyle = System.Windows.Forms.BorderStyle.FixedSingle;
			this.panel1.Controls.Add(this.pctPreview);
			this.panel1.Location = new System.Drawing.Point(6, 4);
			this.panel1.Name = "panel1";
			this.panel1.Size = new System.Drawing.Size(509, 722);
			this.panel1.TabIndex = 15;
			// 
			// webHelp
			// 
			this.webHelp.Location = new System.Drawing.Point(5, 317);
			this.webHelp.MinimumSize = new System.Drawing.Size(20, 20);
			this.webHelp.Name = "webHelp";
			this.webHelp.Size = new System.Drawing.Size(558, 428);
			this.webHelp.TabIndex = 14;
			this.webHelp.Visible = false;
			// 
			// statusBar1
			// 
			this.statusBar1.Anchor = ((System.Windows.Forms.AnchorStyles)(((System.Windows.Forms.AnchorStyles.Bottom | System.Windows.Forms.AnchorStyles.Left)
				| System.Windows.Forms.AnchorStyles.Right)));
			this.statusBar1.AutoSize = false;
			this.statusBar1.BackColor = System.Drawing.Color.White;
			this.statusBar1.Dock = System.Windows.Forms.DockStyle.None;
			this.statusBar1.GripMargin = new System.Windows.Forms.Padding(0);
			this.statusBar1.Items.AddRange(new System.Windows.Forms.ToolStripItem[] {
			this.statusBar});
			this.statusBar1.Location = new System.Drawing.Point(7, 728);
			this.statusBar1.Name = "statusBar1";
			this.statusBar1.Size = new System.Drawing.Size(908, 21);
			this.statusBar1.SizingGrip = false;
			this.statusBar1.TabIndex = 16;
			this.statusBar1.Text = "statusStrip2";
			// 
			// statusBar
			// 
			this.statusBar.BackColor = System.Drawing.Color.White;
			this.statusBar.Name = "statusBar";
			this.statusBar.Size = new System.Drawing.Size(118, 16);
			this.statusBar.Text = "toolStripStatusLabel1";
			// 
			// btnNavStart
			// 
			this.btnNavStart.Anchor = ((System.Windows.Forms.AnchorStyles)((System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Right)));
			this.btnNavStart.BackColor = System.Drawing.SystemColors.Control;
			this.btnNavStart.BackgroundImageLayout = System.Windows.Forms.ImageLayout.Zoom;
			this.btnNavStart.Enabled = false;
			this.btnNavStart.FlatStyle = System.Windows.Forms.FlatStyle.Flat;
			this.btnNavStart.Font = new System.Drawing.Font("Lucida Console", 10F, System.Drawing.FontStyle.Bold);
			this.btnNavStart.Location = new System.Drawing.Point(568, 110);
			this.btnNavStart.Margin = new System.Windows.Forms.Padding(0, 3, 0, 3);
			this.btnNavStart.Name = "btnNavStart";
			this.btnNavStart.Size = new System.Drawing.Size(36, 30);
			this.btnNavStart.TabIndex = 13;
			this.btnNavStart.Text = "◄◄";
			this.btnNavStart.UseVisualStyleBackColor = false;
			this.btnNavStart.Click += new System.EventHandler(this.btnNavStart_Click);
			this.btnNavStart.MouseEnter += new System.EventHandler(this.btnNavStart_MouseEnter);
			// 
			// btnNavPrev
			// 
			this.btnNavPrev.Anchor = ((System.Windows.Forms.AnchorStyles)((System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Right)));
			this.btnNavPrev.BackColor = System.Drawing.SystemColors.Control;
			this.btnNavPrev.BackgroundImageLayout = System.Windows.Forms.ImageLayout.Zoom;
			this.btnNavPrev.Enabled = false;
			this.btnNavPrev.FlatStyle = System.Windows.Forms.FlatStyle.Flat;
			this.btnNavPrev.Font = new System.Drawing.Font("Lucida Console", 10F, System.Drawing.FontStyle.Bold);
			this.btnNavPrev.Location = new System.Drawing.Point(609, 110);
			this.btnNavPrev.Name = "btnNavPrev";
			this.btnNavPrev.Size = new System.Drawing.Size(36, 30);
			this.btnNavPrev.TabIndex = 14;
			this.btnNavPrev.Text = "◄";
			this.btnNavPrev.UseVisualStyleBackColor = false;
			this.btnNavPrev.Click += new System.EventHandler(this.btnNavPrev_Click);
			this.btnNavPrev.MouseEnter += new System.EventHandler(this.btnNavPrev_MouseEnter);
			// 
			// btnNavNext
			// 
			this.btnNavNext.Anchor = ((System.Windows.Forms.AnchorStyles)((System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Right)));
			this.btnNavNext.BackColor = System.Drawing.SystemColors.Control;
			this.btnNavNext.BackgroundImageLayout = System.Windows.Forms.ImageLayout.Zoom;
			this.btnNavNext.Enabled = false;
			this.btnNavNext.FlatStyle = System.Windows.Forms.FlatStyle.Flat;
			this.btnNavNext.Font = new System.Drawing.Font("Lucida Console", 10F, System.Drawing.FontStyle.Bold);
			this.btnNavNext.Location = new System.Drawing.Point(800, 110);
			this.btnNavNext.Name = "btnNavNext";
			this.btnNavNext.Size = new System.Drawing.Size(36, 30);
			this.btnNavNext.TabIndex = 15;
			this.btnNavNext.Text = "►";
			this.btnNavNext.UseVisualStyleBackColor = false;
			this.btnNavNext.Click += new System.EventHandler(this.btnNavNext_Click);
			this.btnNavNext.MouseEnter += new System.EventHandler(this.btnNavNext_MouseEnter);
			// 
			// btnNavEnd
			// 
			this.btnNavEnd.Anchor = ((System.Windows.Forms.AnchorStyles)((System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Right)));
			this.btnNavEnd.BackColor = System.Drawing.SystemColors.Control;
			this.btnNavEnd.BackgroundImageLayout = System.Windows.Forms.ImageLayout.Zoom;
			this.btnNavEnd.Enabled = false;
			this.btnNavEnd.FlatStyle = System.Windows.Forms.FlatStyle.Flat;
			this.btnNavEnd.Font = new System.Drawing.Font("Lucida Console", 10F, System.Drawing.FontStyle.Bold);
			this.btnNavEnd.Location = new System.Drawing.Point(840, 110);
			this.btnNavEnd.Margin = new System.Windows.Forms.Padding(0, 3, 0, 3);
			this.btnNavEnd.Name = "btnNavEnd";
			this.btnNavEnd.Size = new System.Drawing.Size(36, 30);
			this.btnNavEnd.TabIndex = 16;
			this.btnNavEnd.Text = "►►";
			this.btnNavEnd.UseVisualStyleBackColor = false;
			this.btnNavEnd.Click += new System.EventHandler(this.btnNavEnd_Click);
			this.btnNavEnd.MouseEnter += new System.EventHandler(this.btnNavEnd_MouseEnter);
			// 
			// pctBrand
			// 
			this.pctBrand.Anchor = ((System.Windows.Forms.AnchorStyles)((System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Right)));
			this.pctBrand.BackColor = System.Drawing.Color.Transparent;
			this.pctBrand.BackgroundImageLayout = System.Windows.Forms.ImageLayout.None;
			this.pctBrand.Image = ((System.Drawing.Image)(resources.GetObject("pctBrand.Image")));
			this.pctBrand.Location = new System.Drawing.Point(568, 13);
			this.pctBrand.Name = "pctBrand";
			this.pctBrand.Size = new System.Drawing.Size(312, 78);
			this.pctBrand.SizeMode = System.Windows.Forms.PictureBoxSizeMode.CenterImage;
			this.pctBrand.TabIndex = 23;
			this.pctBrand.TabStop = false;
			// 
			// btnMyProductName
			// 
			this.btnMyProductName.Anchor = ((System.Windows.Forms.AnchorStyles)((System.Windows.Forms.AnchorStyles.Bottom | System.Windows.Forms.AnchorStyles.Right)));
			this.btnMyProductName.BackColor = System.Drawing.SystemColors.Control;
			this.btnMyProductName.FlatStyle = System.Windows.Forms.FlatStyle.Flat;
			this.btnMyProductName.Location = new System.Drawing.Point(676, 600);
			this.btnMyProductName.Name = "btnMyProductName";
			this.btnMyProductName.Size = new System.Drawing.Size(94, 35);
			this.btnMyProductName.TabIndex = 4;
			this.btnMyProductName.Text = "My&Account";
			this.btnMyProductName.UseVisualStyleBackColor = false;
			this.btnMyProductName.Click += new System.EventHandler(this.btnMyAccount_Click);
			this.btnMyProductName.MouseEnter += new System.EventHandler(this.btnMyProductName_MouseEnter);
			// 
			// txtPageCount
			// 
			this.txtPageCount.Anchor = ((System.Windows.Forms.AnchorStyles)((System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Right)));
			this.txtPageCount.BackColor = System.Drawing.Color.White;
			this.txtPageCount.BorderStyle = System.Windows.Forms.BorderStyle.None;
			this.txtPageCount.Location = new System.Drawing.Point(657, 119);
			this.txtPageCount.Name = "txtPageCount";
			this.txtPageCount.ReadOnly = true;
			this.txtPageCount.Size = new System.Drawing.Size(130, 13);
			this.txtPageCount.TabIndex = 53;
			this.txtPageCount.TabStop = false;
			this.txtPageCount.TextAlign = System.Windows.Forms.HorizontalAlignment.Center;
			// 
			// btnHelp
			// 
			this.btnHelp.Anchor = ((System.Windows.Forms.AnchorStyles)((System.Windows.Forms.AnchorStyles.Bottom | System.Windows.Forms.AnchorStyles.Right)));
			this.btnHelp.Appearance = System.Windows.Forms.Appearance.Button;
			this.btnHelp.BackColor = System.Drawing.SystemColors.Control;
			this.btnHelp.FlatStyle = System.Windows.Forms.FlatStyle.Flat;
			this.btnHelp.Location = new System.Drawing.Point(785, 600);
			this.btnHelp.Name = "btnHelp";
			this.btnHelp.Size = new System.Drawing.Size(94, 35);
			this.btnHelp.TabIndex = 3;
			this.btnHelp.Text = "Help";
			this.btnHelp.TextAlign = System.Drawing.ContentAlignment.MiddleCenter;
			this.btnHelp.UseVisualStyleBackColor = false;
			this.btnHelp.Click += new System.EventHandler(this.btnHelp_Click);
			this.btnHelp.MouseEnter += new System.EventHandler(this.btnHelp_MouseEnter);
			// 
			// btnCancel
			// 
			this.btnCancel.Anchor = ((System.Windows.Forms.AnchorStyles)((System.Windows.Forms.AnchorStyles.Bottom | System.Windows.Forms.AnchorStyles.Right)));
			this.btnCancel.BackColor = System.Drawing.SystemColors.Control;
			this.btnCancel.DialogResult = System.Windows.Forms.DialogResult.Cancel;
			this.btnCancel.FlatStyle = System.Windows.Forms.FlatStyle.Flat;
			this.btnCancel.Location = new System.Drawing.Point(785, 658);
			this.btnCancel.Name = "btnCancel";
			this.btnCancel.Size = new System.Drawing.Size(94, 59);
			this.btnCancel.TabIndex = 2;
			this.btnCancel.Text = "Cancel";
			this.btnCancel.UseVisualStyleBackColor = false;
			this.btnCancel.Click += new System.EventHandler(this.btnCancel_Click);
			this.btnCancel.MouseEnter += new System.EventHandler(this.btnCancel_MouseEnter);
			// 
			// statusStrip1
			// 
			this.statusStrip1.Anchor = ((System.Windows.Forms.AnchorStyles)((System.Windows.Forms.AnchorStyles.Bottom | System.Windows.Forms.AnchorStyles.Right)));
			this.statusStrip1.AutoSize = false;
			this.statusStrip1.Dock = System.Windows.Forms.DockStyle.None;
			this.statusStrip1.Items.AddRange(new System.Windows.Forms.ToolStripItem[] {
			this.prgThreadProgress,
			this.toolStripStatusLabel1});
			this.statusStrip1.Location = new System.Drawing.Point(800, 726);
			this.statusStrip1.Name = "statusStrip1";
			this.statusStrip1.Size = new System.Drawing.Size(110, 21);
			this.statusStrip1.SizingGrip = false;
			this.statusStrip1.TabIndex = 17;
			this.statusStrip1.Text = "statusStrip1";
			// 
			// prgThreadProgress
			// 
			this.prgThreadProgress.Name = "prgThreadProgress";
			this.prgThreadProgress.Padding = new System.Windows.Forms.Padding(4, 0, 0, 0);
			this.prgThreadProgress.Size = new System.Drawing.Size(100, 15);
			this.prgThreadProgress.Step = 1;
			this.prgThreadProgress.Style = System.Windows.Forms.ProgressBarStyle.Continuous;
			// 
			// toolStripStatusLabel1
			// 
			this.toolStripStatusLabel1.Name = "toolStripStatusLabel1";
			this.toolStripStatusLabel1.Size = new System.Drawing.Size(109, 16);
			this.toolStripStatusLabel1.Text = "toolStripStatusLabel1";
			// 
			// btnPrint
			// 
			this.btnPrint.Anchor = ((System.Windows.Forms.AnchorStyles)((System.Windows.Forms.AnchorStyles.Bottom | System.Windows.Forms.AnchorStyles.Right)));
			this.btnPrint.BackColor = System.Drawing.SystemColors.Control;
			this.btnPrint.DialogResult = System.Windows.Forms.DialogResult.OK;
			this.btnPrint.Enabled = false;
			this.btnPrint.FlatStyle = System.Windows.Forms.FlatStyle.Flat;
			this.btnPrint.Font = new System.Drawing.Font("Arial Bold", 20F);
			this.btnPrint.Location = new System.Drawing.Point(568, 658);
			this.btnPrint.Name = "btnPrint";
			this.btnPrint.Size = new System.Drawing.Size(202, 60);
			this.btnPrint.TabIndex = 1;
			this.btnPrint.Text = "Post";
			this.btnPrint.UseVisualStyleBackColor = false;
			this.btnPrint.Click += new System.EventHandler(this.btnPrint_Click);
			this.btnPrint.MouseEnter += new System.EventHandler(this.btnPrint_MouseEnter);
			// 
			// pnlStack
			// 
			this.pnlStack.AutoScroll = true;
			this.pnlStack.Location = new System.Drawing.Point(887, 153);
			this.pnlStack.Margin = new System.Windows.Forms.Padding(1);
			this.pnlStack.Name = "pnlStack";
			this.pnlStack.Size = new System.Drawing.Size(12, 430);
			this.pnlStack.TabIndex = 54;
			// 
			// btnPreview
			// 
			this.btnPreview.Anchor = ((System.Windows.Forms.AnchorStyles)((System.Windows.Forms.AnchorStyles.Bottom | System.Windows.Forms.AnchorStyles.Right)));
			this.btnPreview.BackColor = System.Drawing.SystemColors.Control;
			this.btnPreview.FlatStyle = System.Windows.Forms.FlatStyle.Flat;
			this.btnPreview.Location = new System.Drawing.Point(568, 600);
			this.btnPreview.Name = "btnPreview";
			this.btnPreview.Size = new System.Drawing.Size(94, 35);
			this.btnPreview.TabIndex = 55;
			this.btnPreview.Text = "Final Preview";
			this.btnPreview.UseVisualStyleBackColor = false;
			this.btnPreview.Click += new System.EventHandler(this.btnPreview_Click);
			this.btnPreview.MouseEnter += new System.EventHandler(this.btnPreview_MouseEnter);
			// 
			// lblMode
			// 
			this.lblMode.AutoSize = true;
			this.lblMode.BorderStyle = System.Windows.Forms.BorderStyle.Fixed3D;
			this.lblMode.Location = new System.Drawing.Point(707, 728);
			this.lblMode.MaximumSize = new System.Drawing.Size(90, 20);
			this.lblMode.MinimumSize = new System.Drawing.Size(90, 20);
			this.lblMode.Name = "lblMode";
			this.lblMode.Padding = new System.Windows.Forms.Padding(0, 2, 0, 0);
			this.lblMode.Size = new System.Drawing.Size(90, 20);
			this.lblMode.TabIndex = 56;
			this.lblMode.Text = "label1";
			this.lblMode.TextAlign = System.Drawing.ContentAlignment.TopCenter;
			this.lblMode.MouseDoubleClick += new System.Windows.Forms.MouseEventHandler(this.lblMode_MouseDoubleClick);
			this.lblMode.MouseEnter += new System.EventHandler(this.lblMode_MouseEnter);
			// 
			// expanelSplit
			// 
			this.expanelSplit.BackColor = System.Drawing.Color.Gainsboro;
			this.expanelSplit.Controls.Add(this.chkEnableSplit);
			this.expanelSplit.Controls.Add(this.lstSplitDocs);
			this.expanelSplit.Controls.Add(this.btnSplit);
			this.expanelSplit.Controls.Add(this.lblSides);
			this.expanelSplit.Controls.Add(this.txtSplitPageCount);
			this.expanelSplit.Controls.Add(this.btnSplitKeywordDraw);
			this.expanelSplit.Controls.Add(this.rdoSplitPage);
			this.expanelSplit.Controls.Add(this.rdoSplitKeyword);
			this.expanelSplit.Controls.Add(this.txtSplitCoords);
			this.expanelSplit.Controls.Add(this.txtSplitKeyword);
			this.expanelSplit.Controls.Add(this.lblFoundAt);
			this.expanelSplit.Location = new System.Drawing.Point(546, 180);
			this.expanelSplit.Name = "expanelSplit";
			this.expanelSplit.Size = new System.Drawing.Size(312, 400);
			this.expanelSplit.TabIndex = 9;
			this.expanelSplit.TabStop = true;
			// 
			// chkEnableSplit
			// 
			this.chkEnableSplit.AutoSize = true;
			this.chkEnableSplit.FlatStyle = System.Windows.Forms.FlatStyle.Flat;
			this.chkEnableSplit.Location = new System.Drawing.Point(12, 118);
			this.chkEnableSplit.Name = "chkEnableSplit";
			this.chkEnableSplit.Size = new System.Drawing.Size(79, 17);
			this.chkEnableSplit.TabIndex = 52;
			this.chkEnableSplit.Text = "Enable Split";
			this.chkEnableSplit.UseVisualStyleBackColor = true;
			this.chkEnableSplit.CheckedChanged += new System.EventHandler(this.chkEnableSplit_CheckedChanged);
			// 
			// lstSplitDocs
			// 
			this.lstSplitDocs.Anchor = ((System.Windows.Forms.AnchorStyles)((System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Right)));
			this.lstSplitDocs.BorderStyle = System.Windows.Forms.BorderStyle.FixedSingle;
			this.lstSplitDocs.Columns.AddRange(new System.Windows.Forms.ColumnHeader[] {
			this.clmLetter,
			this.clmStatus});
			this.lstSplitDocs.Enabled = false;
			this.lstSplitDocs.FullRowSelect = true;
			this.lstSplitDocs.HeaderStyle = System.Windows.Forms.ColumnHeaderStyle.None;
			this.lstSplitDocs.HideSelection = false;
			this.lstSplitDocs.Location = new System.Drawing.Point(15, 290);
			this.lstSplitDocs.Margin = new System.Windows.Forms.Padding(3, 3, 3, 0);
			this.lstSplitDocs.MultiSelect = false;
			this.lstSplitDocs.Name = "lstSplitDocs";
			this.lstSplitDocs.Size = new System.Drawing.Size(280, 91);
			this.lstSplitDocs.TabIndex = 51;
			this.lstSplitDocs.UseCompatibleStateImageBehavior = false;
			this.lstSplitDocs.View = System.Windows.Forms.View.Details;
			this.lstSplitDocs.SelectedIndexChanged += new System.EventHandler(this.lstSplitDocs_SelectedIndexChanged);
			// 
			// clmLetter
			// 
			this.clmLetter.Text = "Letter";
			// 
			// clmStatus
			// 
			this.clmStatus.Text = "Status";
			// 
			// btnSplit
			// 
			this.btnSplit.Enabled = false;
			this.btnSplit.Location = new System.Drawing.Point(15, 261);
			this.btnSplit.Name = "btnSplit";
			this.btnSplit.Size = new System.Drawing.Size(280, 23);
			this.btnSplit.TabIndex = 49;
			this.btnSplit.Text = "Split Now";
			this.btnSplit.UseVisualStyleBackColor = true;
			this.btnSplit.Click += new System.EventHandler(this.btnSplit_Click);
			this.btnSplit.MouseEnter += new System.EventHandler(this.btnSplit_MouseEnter);
			// 
			// lblSides
			// 
			this.lblSides.AutoSize = true;
			this.lblSides.Enabled = false;
			this.lblSides.Location = new System.Drawing.Point(142, 231);
			this.lblSides.Name = "lblSides";
			this.lblSides.Size = new System.Drawing.Size(31, 13);
			this.lblSides.TabIndex = 44;
			this.lblSides.Text = "sides";
			// 
			// txtSplitPageCount
			// 
			this.txtSplitPageCount.BorderStyle = System.Windows.Forms.BorderStyle.FixedSingle;
			this.txtSplitPageCount.Enabled = false;
			this.txtSplitPageCount.Location = new System.Drawing.Point(113, 227);
			this.txtSplitPageCount.Name = "txtSplitPageCount";
			this.txtSplitPageCount.Size = new System.Drawing.Size(23, 20);
			this.txtSplitPageCount.TabIndex = 43;
			this.txtSplitPageCount.MouseEnter += new System.EventHandler(this.txtSplitPageCount_MouseEnter);
			// 
			// btnSplitKeywordDraw
			// 
			this.btnSplitKeywordDraw.Enabled = false;
			this.btnSplitKeywordDraw.FlatStyle = System.Windows.Forms.FlatStyle.Flat;
			this.btnSplitKeywordDraw.Location = new System.Drawing.Point(243, 174);
			this.btnSplitKeywordDraw.Name = "btnSplitKeywordDraw";
			this.btnSplitKeywordDraw.Size = new System.Drawing.Size(54, 21);
			this.btnSplitKeywordDraw.TabIndex = 47;
			this.btnSplitKeywordDraw.Text = "Draw";
			this.btnSplitKeywordDraw.UseVisualStyleBackColor = true;
			this.btnSplitKeywordDraw.Click += new System.EventHandler(this.btnSplitKeywordDraw_Click);
			// 
			// rdoSplitPage
			// 
			this.rdoSplitPage.AutoSize = true;
			this.rdoSplitPage.Enabled = false;
			this.rdoSplitPage.FlatStyle = System.Windows.Forms.FlatStyle.Flat;
			this.rdoSplitPage.Location = new System.Drawing.Point(14, 227);
			this.rdoSplitPage.Name = "rdoSplitPage";
			this.rdoSplitPage.Size = new System.Drawing.Size(92, 19);
			this.rdoSplitPage.TabIndex = 42;
			this.rdoSplitPage.TabStop = true;
			this.rdoSplitPage.Text = "Split  every #";
			this.rdoSplitPage.UseVisualStyleBackColor = true;
			this.rdoSplitPage.CheckedChanged += new System.EventHandler(this.rdoSplitPage_CheckedChanged);
			this.rdoSplitPage.MouseEnter += new System.EventHandler(this.rdoSplitPage_MouseEnter);
			// 
			// rdoSplitKeyword
			// 
			this.rdoSplitKeyword.AutoSize = true;
			this.rdoSplitKeyword.Enabled = false;
			this.rdoSplitKeyword.FlatStyle = System.Windows.Forms.FlatStyle.Flat;
			this.rdoSplitKeyword.Location = new System.Drawing.Point(12, 143);
			this.rdoSplitKeyword.Name = "rdoSplitKeyword";
			this.rdoSplitKeyword.Size = new System.Drawing.Size(111, 19);
			this.rdoSplitKeyword.TabIndex = 41;
			this.rdoSplitKeyword.TabStop = true;
			this.rdoSplitKeyword.Text = "Split by keyword";
			this.rdoSplitKeyword.UseVisualStyleBackColor = true;
			this.rdoSplitKeyword.CheckedChanged += new System.EventHandler(this.rdoSplitKeyword_CheckedChanged);
			// 
			// txtSplitCoords
			// 
			this.txtSplitCoords.BorderStyle = System.Windows.Forms.BorderStyle.FixedSingle;
			this.txtSplitCoords.Enabled = false;
			this.txtSplitCoords.Location = new System.Drawing.Point(130, 174);
			this.txtSplitCoords.Name = "txtSplitCoords";
			this.txtSplitCoords.Size = new System.Drawing.Size(110, 20);
			this.txtSplitCoords.TabIndex = 46;
			this.txtSplitCoords.MouseEnter += new System.EventHandler(this.txtSplitCoords_MouseEnter);
			// 
			// txtSplitKeyword
			// 
			this.txtSplitKeyword.BorderStyle = System.Windows.Forms.BorderStyle.FixedSingle;
			this.txtSplitKeyword.Enabled = false;
			this.txtSplitKeyword.Location = new System.Drawing.Point(130, 143);
			this.txtSplitKeyword.Name = "txtSplitKeyword";
			this.txtSplitKeyword.Size = new System.Drawing.Size(165, 20);
			this.txtSplitKeyword.TabIndex = 45;
			this.txtSplitKeyword.MouseEnter += new System.EventHandler(this.txtSplitKeyword_MouseEnter);
			// 
			// lblFoundAt
			// 
			this.lblFoundAt.AutoSize = true;
			this.lblFoundAt.Enabled = false;
			this.lblFoundAt.Location = new System.Drawing.Point(41, 177);
			this.lblFoundAt.Name = "lblFoundAt";
			this.lblFoundAt.Size = new System.Drawing.Size(79, 15);
			this.lblFoundAt.TabIndex = 48;
			this.lblFoundAt.Text = "found in area";
			// 
			// expanelTemplate
			// 
			this.expanelTemplate.BackColor = System.Drawing.Color.Gainsboro;
			this.expanelTemplate.Controls.Add(this.cmbTemplates);
			this.expanelTemplate.Controls.Add(this.txtTemplateDetails);
			this.expanelTemplate.Location = new System.Drawing.Point(564, 180);
			this.expanelTemplate.Name = "expanelTemplate";
			this.expanelTemplate.Size = new System.Drawing.Size(312, 240);
			this.expanelTemplate.TabIndex = 10;
			this.expanelTemplate.TabStop = true;
			// 
			// cmbTemplates
			// 
			this.cmbTemplates.Anchor = ((System.Windows.Forms.AnchorStyles)((System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Right)));
			this.cmbTemplates.DropDownStyle = System.Windows.Forms.ComboBoxStyle.DropDownList;
			this.cmbTemplates.FlatStyle = System.Windows.Forms.FlatStyle.Flat;
			this.cmbTemplates.Location = new System.Drawing.Point(14, 89);
			this.cmbTemplates.Name = "cmbTemplates";
			this.cmbTemplates.Size = new System.Drawing.Size(286, 21);
			this.cmbTemplates.TabIndex = 37;
			this.cmbTemplates.MouseEnter += new System.EventHandler(this.cmbTemplates_MouseEnter);
			// 
			// txtTemplateDetails
			// 
			this.txtTemplateDetails.BackColor = System.Drawing.Color.Gainsboro;
			this.txtTemplateDetails.Location = new System.Drawing.Point(16, 124);
			this.txtTemplateDetails.MaximumSize = new System.Drawing.Size(278, 90);
			this.txtTemplateDetails.MinimumSize = new System.Drawing.Size(278, 90);
			this.txtTemplateDetails.Name = "txtTemplateDetails";
			this.txtTemplateDetails.Size = new System.Drawing.Size(278, 90);
			this.txtTemplateDetails.TabIndex = 39;
			// 
			// expanelAttachments
			// 
			this.expanelAttachments.BackColor = System.Drawing.Color.Gainsboro;
			this.expanelAttachments.Controls.Add(this.lstAttach);
			this.expanelAttachments.Controls.Add(this.btnAttAdd);
			this.expanelAttachments.Controls.Add(this.btnAttDown);
			this.expanelAttachments.Controls.Add(this.btnAttRem);
			this.expanelAttachments.Controls.Add(this.btnAttUp);
			this.expanelAttachments.Location = new System.Drawing.Point(521, 267);
			this.expanelAttachments.Name = "expanelAttachments";
			this.expanelAttachments.Size = new System.Drawing.Size(312, 208);
			this.expanelAttachments.TabIndex = 7;
			this.expanelAttachments.TabStop = true;
			// 
			// lstAttach
			// 
			this.lstAttach.AllowDrop = true;
			this.lstAttach.BorderStyle = System.Windows.Forms.BorderStyle.FixedSingle;
			this.lstAttach.Columns.AddRange(new System.Windows.Forms.ColumnHeader[] {
			this.columnHeader1});
			this.lstAttach.FullRowSelect = true;
			this.lstAttach.HeaderStyle = System.Windows.Forms.ColumnHeaderStyle.None;
			this.lstAttach.HideSelection = false;
			this.lstAttach.Location = new System.Drawing.Point(17, 92);
			this.lstAttach.Name = "lstAttach";
			this.lstAttach.Size = new System.Drawing.Size(247, 63);
			this.lstAttach.TabIndex = 52;
			this.lstAttach.UseCompatibleStateImageBehavior = false;
			this.lstAttach.View = System.Windows.Forms.View.Details;
			this.lstAttach.SelectedIndexChanged += new System.EventHandler(this.lstAttach_SelectedIndexChanged);
			this.lstAttach.DragDrop += new System.Windows.Forms.DragEventHandler(this.lstAttach_DragDrop);
			this.lstAttach.DragEnter += new System.Windows.Forms.DragEventHandler(this.lstAttach_DragEnter);
			this.lstAttach.MouseEnter += new System.EventHandler(this.lstAttach_MouseEnter);
			// 
			// btnAttAdd
			// 
			this.btnAttAdd.FlatStyle = System.Windows.Forms.FlatStyle.Flat;
			this.btnAttAdd.Location = new System.Drawing.Point(62, 170);
			this.btnAttAdd.Name = "btnAttAdd";
			this.btnAttAdd.Size = new System.Drawing.Size(78, 21);
			this.btnAttAdd.TabIndex = 54;
			this.btnAttAdd.Text = "Add";
			this.btnAttAdd.UseVisualStyleBackColor = true;
			this.btnAttAdd.Click += new System.EventHandler(this.btnAttAdd_Click);
			this.btnAttAdd.MouseEnter += new System.EventHandler(this.btnAttAdd_MouseEnter);
			// 
			// btnAttDown
			// 
			this.btnAttDown.Enabled = false;
			this.btnAttDown.FlatStyle = System.Windows.Forms.FlatStyle.Flat;
			this.btnAttDown.Font = new System.Drawing.Font("Arial", 10F, System.Drawing.FontStyle.Bold, System.Drawing.GraphicsUnit.Point, ((byte)(0)));
			this.btnAttDown.Location = new System.Drawing.Point(268, 127);
			this.btnAttDown.Name = "btnAttDown";
			this.btnAttDown.Padding = new System.Windows.Forms.Padding(4, 0, 0, 0);
			this.btnAttDown.Size = new System.Drawing.Size(28, 28);
			this.btnAttDown.TabIndex = 57;
			this.btnAttDown.Text = "▼";
			this.btnAttDown.UseVisualStyleBackColor = true;
			this.btnAttDown.Click += new System.EventHandler(this.btnAttDown_Click);
			this.btnAttDown.MouseEnter += new System.EventHandler(this.btnAttDown_MouseEnter);
			// 
			// btnAttRem
			// 
			this.btnAttRem.Enabled = false;
			this.btnAttRem.FlatStyle = System.Windows.Forms.FlatStyle.Flat;
			this.btnAttRem.Location = new System.Drawing.Point(150, 170);
			this.btnAttRem.Name = "btnAttRem";
			this.btnAttRem.Size = new System.Drawing.Size(78, 21);
			this.btnAttRem.TabIndex = 55;
			this.btnAttRem.Text = "Remove";
			this.btnAttRem.UseVisualStyleBackColor = true;
			this.btnAttRem.Click += new System.EventHandler(this.btnAttRem_Click);
			this.btnAttRem.MouseEnter += new System.EventHandler(this.btnAttRem_MouseEnter);
			// 
			// btnAttUp
			// 
			this.btnAttUp.Enabled = false;
			this.btnAttUp.FlatStyle = System.Windows.Forms.FlatStyle.Flat;
			this.btnAttUp.Font = new System.Drawing.Font("Arial", 10F, System.Drawing.FontStyle.Bold, System.Drawing.GraphicsUnit.Point, ((byte)(0)));
			this.btnAttUp.Location = new System.Drawing.Point(268, 92);
			this.btnAttUp.Name = "btnAttUp";
			this.btnAttUp.Padding = new System.Windows.Forms.Padding(4, 0, 0, 0);
			this.btnAttUp.Size = new System.Drawing.Size(28, 28);
			this.btnAttUp.TabIndex = 56;
			this.btnAttUp.Text = "▲";
			this.btnAttUp.UseVisualStyleBackColor = true;
			this.btnAttUp.Click += new System.EventHandler(this.btnAttUp_Click);
			this.btnAttUp.MouseEnter += new System.EventHandler(this.btnAttUp_MouseEnter);
			// 
			// expanelAdvanced
			// 
			this.expanelAdvanced.BackColor = System.Drawing.Color.Gainsboro;
			this.expanelAdvanced.Controls.Add(this.chkDocumentum);
			this.expanelAdvanced.Location = new System.Drawing.Point(539, 346);
			this.expanelAdvanced.Name = "expanelAdvanced";
			this.expanelAdvanced.Size = new System.Drawing.Size(312, 129);
			this.expanelAdvanced.TabIndex = 5;
			this.expanelAdvanced.TabStop = true;
			// 
			// chkDocumentum
			// 
			this.chkDocumentum.AutoSize = true;
			this.chkDocumentum.FlatStyle = System.Windows.Forms.FlatStyle.Flat;
			this.chkDocumentum.Location = new System.Drawing.Point(30, 92);
			this.chkDocumentum.Name = "chkDocumentum";
			this.chkDocumentum.Size = new System.Drawing.Size(130, 17);
			this.chkDocumentum.TabIndex = 71;
			this.chkDocumentum.Text = "Save To Documentum";
			this.chkDocumentum.UseVisualStyleBackColor = true;
			this.chkDocumentum.Visible = false;
			// 
			// expanelPostOpts
			// 
			this.expanelPostOpts.BackColor = System.Drawing.Color.Gainsboro;
			this.expanelPostOpts.Controls.Add(this.chkSimplex);
			this.expanelPostOpts.Controls.Add(this.chkColour);
			this.expanelPostOpts.Controls.Add(this.chkFirst);
			this.expanelPostOpts.Location = new System.Drawing.Point(552, 207);
			this.expanelPostOpts.Name = "expanelPostOpts";
			this.expanelPostOpts.Size = new System.Drawing.Size(312, 140);
			this.expanelPostOpts.TabIndex = 11;
			this.expanelPostOpts.TabStop = true;
			// 
			// chkSimplex
			// 
			this.chkSimplex.AutoSize = true;
			this.chkSimplex.FlatStyle = System.Windows.Forms.FlatStyle.Flat;
			this.chkSimplex.Location = new System.Drawing.Point(210, 105);
			this.chkSimplex.Name = "chkSimplex";
			this.chkSimplex.Size = new System.Drawing.Size(59, 17);
			this.chkSimplex.TabIndex = 65;
			this.chkSimplex.Text = "Simplex";
			this.chkSimplex.UseVisualStyleBackColor = true;
			// 
			// chkColour
			// 
			this.chkColour.AutoSize = true;
			this.chkColour.FlatStyle = System.Windows.Forms.FlatStyle.Flat;
			this.chkColour.Location = new System.Drawing.Point(130, 105);
			this.chkColour.Name = "chkColour";
			this.chkColour.Size = new System.Drawing.Size(53, 17);
			this.chkColour.TabIndex = 64;
			this.chkColour.Text = "Colour";
			this.chkColour.UseVisualStyleBackColor = true;
			// 
			// chkFirst
			// 
			this.chkFirst.AutoSize = true;
			this.chkFirst.FlatStyle = System.Windows.Forms.FlatStyle.Flat;
			this.chkFirst.Location = new System.Drawing.Point(40, 105);
			this.chkFirst.Name = "chkFirst";
			this.chkFirst.Size = new System.Drawing.Size(70, 17);
			this.chkFirst.TabIndex = 63;
			this.chkFirst.Text = "First Class";
			this.chkFirst.UseVisualStyleBackColor = true;
			// 
			// expanelCost
			// 
			this.expanelCost.BackColor = System.Drawing.Color.Gainsboro;
			this.expanelCost.Controls.Add(this.lblCostDetails);
			this.expanelCost.Location = new System.Drawing.Point(570, 153);
			this.expanelCost.Name = "expanelCost";
			this.expanelCost.Size = new System.Drawing.Size(312, 160);
			this.expanelCost.TabIndex = 12;
			this.expanelCost.TabStop = true;
			// 
			// lblCostDetails
			// 
			this.lblCostDetails.AutoSize = true;
			this.lblCostDetails.Location = new System.Drawing.Point(12, 91);
			this.lblCostDetails.MaximumSize = new System.Drawing.Size(282, 60);
			this.lblCostDetails.Name = "lblCostDetails";
			this.lblCostDetails.Size = new System.Drawing.Size(35, 13);
			this.lblCostDetails.TabIndex = 2;
			this.lblCostDetails.Text = "label2";
			// 
			// Form2
			// 
			this.AllowDrop = true;
			this.AutoScaleDimensions = new System.Drawing.SizeF(96F, 96F);
			this.AutoScaleMode = System.Windows.Forms.AutoScaleMode.Dpi;
			this.Font = new System.Drawing.Font("Arial", 12F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Pixel, ((byte)(0)));
			this.BackColor = System.Drawing.Color.White;
			this.ClientSize = new System.Drawing.Size(924, 750);
			this.Controls.Add(this.expanelSplit);
			this.Controls.Add(this.expanelTemplate);
			this.Controls.Add(this.btnPreview);
			this.Controls.Add(this.btnMyProductName);
			this.Controls.Add(this.lblMode);
			this.Controls.Add(this.btnHelp);
			this.Controls.Add(this.expanelPostOpts);
			this.Controls.Add(this.expanelCost);
			this.Controls.Add(this.pnlStack);
			this.Controls.Add(this.btnPrint);
			this.Controls.Add(this.panel1);
			this.Controls.Add(this.btnCancel);
			this.Controls.Add(this.txtPageCount);
			this.Controls.Add(this.statusStrip1);
			this.Controls.Add(this.statusBar1);
			this.Controls.Add(this.btnNavEnd);
			this.Controls.Add(this.pctBrand);
			this.Controls.Add(this.btnNavNext);
			this.Controls.Add(this.btnNavPrev);
			this.Controls.Add(this.btnNavStart);
			this.Controls.Add(this.tb1);
			this.Controls.Add(this.webHelp);
			this.Controls.Add(this.expanelAttachments);
			this.Controls.Add(this.expanelAdvanced);
			this.Cursor = System.Windows.Forms.Cursors.Default;
			this.FormBorderStyle = System.Windows.Forms.FormBorderStyle.FixedSingle;
			this.Icon = ((System.Drawing.Icon)(resources.GetObject("$this.Icon")));
			this.MaximumSize = new System.Drawing.Size(930, 780);
			this.MinimumSize = new System.Drawing.Size(930, 780);
			this.Name = "Form2";
			this.StartPosition = System.Windows.Forms.FormStartPosition.CenterScreen;
			this.FormClosing += new System.Windows.Forms.FormClosingEventHandler(this.Form2_FormClosing);
			this.Load += new System.EventHandler(this.Form2_Load);
			this.SizeChanged += new System.EventHandler(this.Form2_SizeChanged);
			((System.ComponentModel.ISupportInitialize)(this.pctPreview)).EndInit();
			this.panel1.ResumeLayout(false);
			this.statusBar1.ResumeLayout(false);
			this.statusBar1.PerformLayout();
			((System.ComponentModel.ISupportInitialize)(this.pctBrand)).EndInit();
			this.statusStrip1.ResumeLayout(false);
			this.statusStrip1.PerformLayout();
			this.expanelSplit.ResumeLayout(false);
			this.expanelSplit.PerformLayout();
			this.expanelTemplate.ResumeLayout(false);
			this.expanelTemplate.PerformLayout();
			this.expanelAttachments.ResumeLayout(false);
			this.expanelAttachments.PerformLayout();
			this.expanelAdvanced.ResumeLayout(false);
			this.expanelAdvanced.PerformLayout();
			this.expanelPostOpts.ResumeLayout(false);
			this.expanelPostOpts.PerformLayout();
			this.expanelCost.ResumeLayout(false);
			this.expanelCost.PerformLayout();
			this.ResumeLayout(false);
			this.PerformLayout();
		}
	}
}
