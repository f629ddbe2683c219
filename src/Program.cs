/*
 * Entry point of a desktop client that opens a PDF or Word document in a main form. Main installs
 * the exception handlers, starts tracing, and takes the document path from the command line or,
 * when there is none, from a file picker. It then records whether the document came from the
 * common data folder, reads the post mode from configuration, shows a login dialog in some modes,
 * and runs Form2. Static fields set along the way (the path, the restart permission, the origin
 * flag) are read later by the two exception handlers. If the user accepts the error report, a
 * handler renames the document with a "recovery" suffix and relaunches the executable through
 * restartApp.
 */
using Raldator;
using Raldator.ClientLibUtils;
using Raldator.LibUtils;
using printClient.Properties;
using System;
using System.Diagnostics;
using System.Drawing;
using System.IO;
using System.Reflection;
using System.Runtime.InteropServices;
using System.Threading;
using System.Windows.Forms;

namespace printClient
{
    internal static class Program
    {
        /// <summary>
        /// Win32 target handle meaning all top-level windows when passed to PostMessage.
        /// </summary>
        public const int HWND_BROADCAST = 0xffff;
        /// <summary>
        /// RegisterWindowMessage gives every process that registers the same string the same
        /// message id, so separate instances can exchange this message.
        /// </summary>
        public static readonly int WM_MODECHANGED = RegisterWindowMessage("WM_MODECHANGED");
        public static Int32 wParam = 6406;
        public static Int32 lParam = 37633;
        /// <summary>
        /// Passed to the error report as its restart option. It stays false until Main is about to
        /// create the main form.
        /// </summary>
        private static bool allowRestart = false;
        private static Form2 mainForm;
        /// <summary>
        /// The document path, which the exception handlers rename and reopen. It is empty until
        /// Main reads the first argument.
        /// </summary>
        private static string m_ssArgs = "";
        public static bool m_bPDFPrintedByNova = true; // Assume it's printed by nova unless it lives outside the common data folder
        public static bool m_bExitApp = false; // After opening PrintPreview, exit application
        public static PostMode Mode = PostMode.NormalMode; // Let the user set the default mode
        public static System.Windows.Forms.Timer m_Timer = new System.Windows.Forms.Timer(); // Timer to Load updated Mode

        [DllImport("user32", EntryPoint = "PostMessage")]
        public static extern bool PostMessage(IntPtr hwnd, int msg, IntPtr wparam, IntPtr lparam);

        [DllImport("user32", EntryPoint = "RegisterWindowMessage")]
        private static extern int RegisterWindowMessage(string message);

        public static FenveviaWebApiWrapper WebServerAPI
        {
            get; set;
        }

        /// <summary>
        /// When this escapes Application.Run, Main catches it and starts a fresh instance with no
        /// document.
        /// </summary>
        public class RestartAppException : Exception
        {
            public RestartAppException()
            {
            }

        }
        

        [STAThread]
        private static void Main(string[] args)
        {
            // Both handlers are hooked first, so anything thrown while the rest of startup runs
            // reaches an error report.
            AppDomain.CurrentDomain.UnhandledException += CurrentDomain_UnhandledException;
            Application.ThreadException += Application_ThreadException;
            Application.EnableVisualStyles();
            Application.SetCompatibleTextRenderingDefault(false);

            FenveviaConfigSettings oConfig = null;
            Form errorDisplayForm;

            try
            {
                // Only UnauthorizedAccessException is caught around this block. After the message,
                // startup carries on, and oConfig stays null.
                oConfig = ClientUtils.OpenClientConfigSettings(ProductSettings.Feature.NovaPrint, false);
                FenveviaTracer.Init(oConfig["TraceFile"],true);
            }
            catch (System.UnauthorizedAccessException ex)
            {
                FenveviaTracer.Error(ex);
                errorDisplayForm = new Form();
                errorDisplayForm.TopMost = true;
                MessageBox.Show(errorDisplayForm, ex.Message + "\r\n\r\nContact your system administrator to obtain read/write access to this file", "Acess Denied",
                MessageBoxButtons.OK, MessageBoxIcon.Error);
            }
            FenveviaTracer.Trace("() - args={0}", string.Join(",", args));

            // Makes relative paths resolve against the executable's folder rather than the folder
            // the process was launched from.
            System.Environment.CurrentDirectory = Path.GetDirectoryName(Assembly.GetExecutingAssembly().Location);
            FenveviaTracer.Info("() - CWD='{0}'", System.Environment.CurrentDirectory);

            try
            {
                if (args.Length == 0)
                {
                    // An invisible, minimized, topmost owner gives the file dialog a taskbar
                    // button and keeps it in front.
                    errorDisplayForm = new Form();
                    errorDisplayForm.ShowInTaskbar = true;
                    errorDisplayForm.Icon = ProductSettings.GetIcon();
                    errorDisplayForm.Visible = false;
                    errorDisplayForm.WindowState = FormWindowState.Minimized;
                    errorDisplayForm.Show();
                    errorDisplayForm.TopMost = true;

                    var fileselect = new OpenFileDialog();
                    fileselect.Title = string.Format("{0} -- {1}", ProductSettings.ProductName, Resources.Program_Open_PDF);
                    fileselect.Filter = "PDF and Word Files|*.pdf;*.doc;*.docx;*.rtf";
                    fileselect.RestoreDirectory = true;
                    fileselect.Multiselect = false;

                    if (fileselect.ShowDialog(errorDisplayForm) == DialogResult.OK)
                    {
                        string selectedFile = fileselect.FileName;
                        FileInfo fi = new FileInfo(selectedFile);
                        // The filter can be bypassed by typing a name, so the extension is checked
                        // again here.
                        if (!ClientUtils.IsPdfDoc(fi.Name) && !ClientUtils.IsWordDoc(fi.Name))
                        {
                            MessageBox.Show(Resources.Program_Only_Use+ " " + ProductSettings.PrinterName + " " + Resources.Program_Only_Use1 
                                + " " + ProductSettings.PrinterName + " " + Resources.Program_Only_Use2,
                                Resources.Program_Non_PDF_Attachment, MessageBoxButtons.OK, MessageBoxIcon.Information);
                            return;
                        }
                        // Replacing args lets a picked file follow exactly the same path as a
                        // command-line argument.
                        args = new string[] { fi.FullName };
                    }
                    else
                    {
                        return;
                    }
                    errorDisplayForm.Close();
                }

                // Only the first argument is treated as the document. Restarts pass the path in
                // quotes, so a path with spaces still arrives as one argument.
                m_ssArgs = args[0];
                // This is an exact string comparison, so a folder string that differs only in case
                // or in a trailing separator counts as outside.
                if (Path.GetDirectoryName(m_ssArgs) != ProductSettings.CommonDataFolder)
                {
                    m_bPDFPrintedByNova = false;
                }

                FileInfo fiFile = new FileInfo(args[0]);
                if (!fiFile.Exists)
                {
                    MessageBox.Show(Resources.Program_File_Not_Exist + " " + ProductSettings.PrinterName, ProductSettings.PrinterName + " " + Resources.Program_File_Error,
                    MessageBoxButtons.OK, MessageBoxIcon.Error, MessageBoxDefaultButton.Button1, MessageBoxOptions.DefaultDesktopOnly);
                    return;
                }

                FenveviaConfigSettings oPrintConfig = ClientUtils.OpenClientConfigSettings(ProductSettings.Feature.NovaPrint, true);
                // The configured text is matched against the enum names, case-sensitively. For
                // example, "QuickMode" selects QuickMode, while "quickmode" or an unknown value
                // leaves Mode at NormalMode.
                string sPostMode = oPrintConfig["Mode"];

                foreach (PostMode enumMode in Enum.GetValues(typeof(PostMode)))
                {
                    if (enumMode.ToString() == sPostMode)
                    {
                        Mode = enumMode;
                        break;
                    }
                }

                Login login = null;
                // The login dialog is skipped in QuickMode and SilentMode.
                if (Mode != PostMode.QuickMode && Mode != PostMode.SilentMode)
                {
                    // Check the user exists in the PostEngine
                    FenveviaTracer.Trace("() - Create Login Dlg");
                    login = new Login(true);
                    FenveviaTracer.Trace("() - Created");
                    login.Opacity = .5;
                    FenveviaTracer.Trace("() - ShowDialog");
                    login.ShowDialog();
                    FenveviaTracer.Trace("() - Shown");

                    // Check if application needs to be terminated from within the Login section
                    if (login.ExitApp)
                    { return; }
                }

                // Set only now, so failures before this point produce a report with restart turned
                // off.
                allowRestart = true;
                mainForm = new Form2(args);

                mainForm.MaximizeBox = false;
                // Blocks until the main form closes. Exceptions that leave the message loop land
                // in the catch blocks below.
                Application.Run(mainForm);
            }
            catch (System.Net.WebException)
            {
                MessageBox.Show(Resources.Program_Problem_Establishing_Connection + " " + ProductSettings.GetServiceDisplayName(ProductSettings.Feature.NovaPost) + Resources.Program_Problem_Establishing_Connection1,
                    Resources.Program_Webservice_Network_Error, MessageBoxButtons.OK, MessageBoxIcon.Error,
                    MessageBoxDefaultButton.Button1, MessageBoxOptions.DefaultDesktopOnly);
            }
            catch (Program.RestartAppException)
            {
                restartApp("");
            }
            catch (System.Exception ex)
            {
                // Sends any other startup or run failure through the same report as an unhandled
                // exception, marked as terminating.
                CurrentDomain_UnhandledException(null, new UnhandledExceptionEventArgs(ex, true));
            }
        }

        /// <summary>
        /// Shows the error report; if the user confirms with OK, it moves the document to a
        /// recovery name and launches a new instance on it.
        /// </summary>
        private static void CurrentDomain_UnhandledException(object sender, UnhandledExceptionEventArgs ex) 
        {
            try
            {
                System.Exception oException = (System.Exception)ex.ExceptionObject;
                var formNotify = new errorReport(ProductSettings.ProductName + " " + Resources.Program_Print_Preview 
                    + " " + Raldator.ClientLibUtils.ClientUtils.VERSION_NUMBER+ "\n\n"
                    + Resources.Program_Error + " " + oException.Message + "\n\n "
                    + Resources.Program_Stack + " " + oException.StackTrace, allowRestart, false);
                if (formNotify.ShowDialog() == DialogResult.OK)
                {
                    try
                    {
                        // If the failure happened before the path was read, m_ssArgs is still
                        // empty. FileInfo then throws, and the user sees the restart-failed
                        // message instead.
                        FileInfo fi = new FileInfo(m_ssArgs);
                        // Lower-casing the whole path lets ".PDF" match too, so the recovery copy
                        // always gets a lower-case path. A name like "C:\Doc.PDF" becomes
                        // "c:\docrecovery.pdf"; a Word file keeps its own extension, so it is
                        // converted again: "C:\Doc.RTF" becomes "c:\docrecovery.rtf".
                        string sExtension = ClientUtils.IsWordDoc(fi.Name) ? fi.Extension.ToLower() : ".pdf";
                        string sBaseName = fi.FullName.ToLower();
                        // When the lower-cased path does not end with the chosen extension,
                        // nothing is trimmed. For example, a non-Word "C:\a.txt" becomes
                        // "c:\a.txtrecovery.pdf".
                        if (sBaseName.EndsWith(sExtension))
                            sBaseName = sBaseName.Substring(0, sBaseName.Length - sExtension.Length);
                        // Renaming the file leaves the original name free. Afterwards fi.FullName
                        // holds the new path, and that path is what the restart passes on.
                        fi.MoveTo(sBaseName + "recovery" + sExtension);
                        restartApp("\"" + fi.FullName + "\"");
                    }
                    catch (System.Exception re)
                    {
                        MessageBox.Show(Resources.Program_Restarting_Failed + " " + ProductSettings.AppName + " " 
                            + Resources.Program_Restarting_Failed1 + " (" + re.Message+ "). " +Resources.Program_Restarting_Failed2+ " " 
                            + ProductSettings.AppName + " " + Resources.Program_Printer1, Resources.Program_Restart_Failed,
                            MessageBoxButtons.OK, MessageBoxIcon.Error);
                    }

                }

            }
            finally
            {
                // Runs whether or not a restart was chosen, so this instance ends and only a
                // relaunched process, if any, continues.
                Application.Exit();
            }
        }

        /// <summary>
        /// Handles exceptions raised on the UI thread. It follows the same flow as the handler
        /// above, but its report title starts with AppName instead of ProductName.
        /// </summary>
        private static void Application_ThreadException(object sender, ThreadExceptionEventArgs ex)
        {
            try
            {
                System.Exception oException = ex.Exception;
                var formNotify = new errorReport(ProductSettings.AppName + " " + Resources.Program_Print_Preview 
                    + " " + Raldator.ClientLibUtils.ClientUtils.VERSION_NUMBER+ "\n\n"
                    + Resources.Program_Error + " " + oException.Message + "\n\n"
                    + Resources.Program_Stack + " " + oException.StackTrace, allowRestart, false);
                
                if (formNotify.ShowDialog() == DialogResult.OK)
                {
                    try
                    {
                        FileInfo fi = new FileInfo(m_ssArgs);
                        string sExtension = ClientUtils.IsWordDoc(fi.Name) ? fi.Extension.ToLower() : ".pdf";
                        string sBaseName = fi.FullName.ToLower();
                        if (sBaseName.EndsWith(sExtension))
                            sBaseName = sBaseName.Substring(0, sBaseName.Length - sExtension.Length);
                        fi.MoveTo(sBaseName + "recovery" + sExtension);
                        // Quoting keeps a recovery path that contains spaces together as the
                        // single argument that Main reads.
                        restartApp("\"" + fi.FullName + "\"");
                    }
                    catch (System.Exception re)
                    {
                        MessageBox.Show(Resources.Program_Restarting_Failed + " " + ProductSettings.AppName + " " + Resources.Program_Restarting_Failed1
                            + " (" + re.Message+ "). " + Resources.Program_Restarting_Failed2 + " " + ProductSettings.AppName + " " 
                            + Resources.Program_Printer1, Resources.Program_Restart_Failed,
                            MessageBoxButtons.OK, MessageBoxIcon.Error);
                    }

                }

            }
            finally
            {
                Application.Exit();
            }
        }

        /// <summary>
        /// Starts a new process of this executable and does not wait for it. The caller is expected
        /// to exit afterwards.
        /// </summary>
        static void restartApp(String Args)
        {
            var psi = new ProcessStartInfo();
            psi.FileName = Application.ExecutablePath;
            // The " /r" switch is added only when a document is passed and it came from outside
            // the common data folder. That way the restarted instance keeps the same origin flag,
            // and a restart without a document still opens the picker.
            psi.Arguments = Args + (m_bPDFPrintedByNova || Args.IsEmpty() ? "" : " /r");
            Process.Start(psi);
        }
    }

}
