/*
 * Installer run by the setup to install and remove the print client. Install reads setup
 * parameters from Context, saves the all-users flag, writes optional service settings, installs
 * one or two printers and copies a shortcut to the Start Menu, desktop and SendTo folders.
 * Uninstall reads that flag back to find the same folders, deletes both config files, removes the
 * printer and deletes the shortcuts. Most Install steps sit in their own try block that only logs
 * to a temp-folder trace file, so a failing step does not stop later ones. Both methods end in a
 * catch that logs instead of rethrowing.
 */
using System.Collections;
using System.Configuration.Install;
using System.ComponentModel;
using Raldator.LibUtils;
using System;
using System.IO;
using Raldator.ClientLibUtils;
using System.Windows.Forms;
using Raldator;

namespace printClient
{
  /// <summary>
  /// Members are saved by name through ToString, as SilentMode is for the Mode setting, so renaming
  /// one changes the text written to the user config.
  /// </summary>
  public enum PostMode { NormalMode, ConfirmationOff, QuickMode, SilentMode }

  [RunInstaller(true)]
  public partial class PrintClientInstaller : Installer
  {
    public PrintClientInstaller()
      : base()
    {
      this.InitializeComponent();

    }

    public override void Install(System.Collections.IDictionary stateSaver)
    {
      try
      {

        // Tracing is set up first so that every catch below can log, and Install uses a trace file
        // separate from the one Uninstall opens.
        FenveviaTracer.Init("Trace", Path.Combine(Path.GetTempPath(), "lanratoinstall.log"), false);
        // ProductSettings must be initialised from the BrandName and AppName parameters before any
        // folder, printer or feature name below is read from it.
        ProductSettings.Initialise(this.Context.Parameters["BrandName"], this.Context.Parameters["AppName"]);

        FenveviaTracer.Trace("() - Installing " + ProductSettings.GetProductFeatureName(ProductSettings.Feature.PrintClient));

        bool bAllUsers = true;
        // Only a parameter present with an empty value selects a per-user install; a missing key
        // reads back as null from the parameter dictionary, which is not equal to string.Empty, so
        // bAllUsers stays true.
        if(this.Context.Parameters["AllUsers"] == string.Empty)// IT SEEMS TO BE TRUE FOR ALL USERS!
        {
          FenveviaTracer.Trace("()  - AllUsers=false");
          bAllUsers = false;
        }

        // Windows 8 UAC Change, must set explicit access rights.
        try
        {
          // The folder is created before its access rights are set, since rights can only be
          // applied to an existing folder; a failure here is shown to the user but the install
          // carries on.
          Utils.CreateDirectoryIfNotExists(ProductSettings.CommonDataFolder);  // Need to do this before... 
          Utils.SetDirectoryAccessAllUsers(ProductSettings.CommonDataFolder);
        }
        catch(Exception x)
        {
          FenveviaTracer.Error(x);
          MessageBox.Show(String.Format("Unable to set access rights on folder {0}", ProductSettings.CommonDataFolder), "Access Denied");
        }

        try
        {
          FenveviaTracer.Trace("() - calling base");
          base.Install(stateSaver);   // Doesn't seem to throw exceptions, when the exe doesn't exist!
        }
        catch(Exception x)
        {
          FenveviaTracer.Error(x);
        }

        String data_path = @"c:\" + ProductSettings.ProductName;

        try
        {
          string sDataPath = this.Context.Parameters["DataPath"];
          if(!string.IsNullOrEmpty(sDataPath))
          {
            data_path = sDataPath;
            FenveviaTracer.Trace("() - got context value DataPath = " + data_path);
          }
        }
        catch(Exception x)
        {
          FenveviaTracer.Error(x);
        }

        string webserviceURL = this.Context.Parameters["Webservice"];
        FenveviaTracer.Trace("() - got context value webserviceURL = " + webserviceURL);

        string userId = this.Context.Parameters["UserId"];
        FenveviaTracer.Trace("() - got context value userId = " + userId);

        string password = this.Context.Parameters["Password"];// cant be encrypted;
        // Only the fact that a password arrived is logged, not its value, unlike the other
        // parameters.
        FenveviaTracer.Trace("() - got context value password");


        // Uninstall reads an "AllUsers" value back to choose which folders to clean, so the
        // key name must stay in step, and it is saved with or without a service address.
        try
        {
          ClientUtils.OpenClientConfigSettings(ProductSettings.Feature.PrintClient, false)["AllUsers"] = bAllUsers.ToString();
        }
        catch(Exception e)
        {
          FenveviaTracer.Error(e);
        }

        // When no service address is given, no other config values are written.
        if(webserviceURL.NotEmpty())// we have setup settings from the installer
        {
          try
          {
            // Machine-wide settings go to the config subfolder of the common data folder, user
            // settings to the user data folder below.
            string filePath = Path.Combine(ProductSettings.CommonDataFolder, "config", "lanraTo.config");
            FenveviaTracer.Trace("() - Writing Config Setting to '{0}'", filePath);
            FenveviaConfigSettings oConfig = new FenveviaConfigSettings(filePath);


            oConfig["WebService URL"] = webserviceURL;
            // UseProxy gets a default only when empty, so a reinstall keeps an existing proxy
            // choice, while the service address is overwritten each time.
            if(oConfig["UseProxy"].IsEmpty())
            {
              oConfig["UseProxy"] = "false";
            }

            filePath = Path.Combine(ProductSettings.UserDataFolder, "lanraTo.config");
            FenveviaTracer.Trace("() - Writing Config Setting to '{0}'", filePath);
            oConfig = new FenveviaConfigSettings(filePath);

            // Credentials are written only when no username is saved yet, so a reinstall does not
            // replace them; the password is encrypted before it is stored.
            if(oConfig["username"].IsEmpty())
            {
              oConfig["username"] = userId;
              oConfig["password"] = EncryptDecrypt.Encrypt(password);
            }

            // String.Compare orders null before any string, so a missing Silent parameter gives a
            // nonzero result and leaves Mode unchanged; only the exact text 1 sets silent mode.
            if(0 == String.Compare(this.Context.Parameters["Silent"], "1"))
            {
              oConfig["Mode"] = PostMode.SilentMode.ToString();
            }

            FenveviaTracer.Trace("() - Config Settings Saved ok");
          }
          catch(Exception e)
          {
            FenveviaTracer.Error(e);
          }
        }

        try
        {
          string sOriginalExeLocation = System.Reflection.Assembly.GetExecutingAssembly().Location;
          // The folder holding this installer assembly serves as both source paths for the printer
          // install, and the assembly's full path is passed as well.
          string sOriginalExePath = Path.GetDirectoryName(sOriginalExeLocation);

          string sDestinationFolder = ProductSettings.CommonDataFolder;
          NovaInstall.InstallPrinter(sOriginalExePath, sOriginalExePath, ProductSettings.PrinterName, sDestinationFolder, sOriginalExeLocation, true);

          // A second printer is added only when DropPrinter is 1 and DropPath is not empty; its
          // name replaces Printer with Print To Folder, so Office Printer becomes Office Print To
          // Folder, and it gets null where the first printer got the assembly path.
          if(0 == String.Compare(Context.Parameters["DropPrinter"], "1") && Context.Parameters["DropPath"].NotEmpty())
          {
            sDestinationFolder = Context.Parameters["DropPath"];
            Utils.CreateDirectoryIfNotExists(sDestinationFolder);
            NovaInstall.InstallPrinter(sOriginalExePath, sOriginalExePath, ProductSettings.PrinterName.Replace("Printer", "Print To Folder"), sDestinationFolder, null, true);
          }
        }
        catch(Exception e)
        {
          FenveviaTracer.Error(e);
        }
        
        try
        {
          FenveviaTracer.Trace("() - Creating shortcut");
          // The shortcut is built once in a randomly named temp file, copied to each destination
          // below, and deleted at the end of this block.
          string tempFilename = Path.Combine(Path.GetTempPath(), Path.GetRandomFileName()) + ".lnk";
          string shortcutPath = Path.Combine(Path.GetDirectoryName(System.Reflection.Assembly.GetExecutingAssembly().Location), "lanraTo.exe");

          ClientUtils.CreateShortcut(tempFilename, shortcutPath, "");
          FenveviaTracer.Trace("() - created shortcut ok");

          // All users puts the Start Menu entry under the common application data folder, one user
          // under that user's roaming application data; Uninstall rebuilds the same path from the
          // saved flag.
          shortcutPath = bAllUsers ?
              Environment.GetFolderPath(Environment.SpecialFolder.CommonApplicationData) : // For All Users
              Environment.GetFolderPath(Environment.SpecialFolder.ApplicationData);
          shortcutPath = Path.Combine(shortcutPath, @"Microsoft\Windows\Start Menu\Programs");
          shortcutPath = Path.Combine(shortcutPath, ProductSettings.GetProductFeatureSubFolder(ProductSettings.Feature.PrintClient));
          Utils.CreateDirectoryIfNotExists(shortcutPath);
          shortcutPath = Path.Combine(shortcutPath, ProductSettings.GetFeatureName(ProductSettings.Feature.PrintClient) + ".lnk");

          Utils.FileForceCopy(tempFilename, shortcutPath);
          FenveviaTracer.Trace("() - created menu shortcut ok");

          if(0 == String.Compare(Context.Parameters["Desktop"], "1"))
          {
            shortcutPath = bAllUsers ? Environment.GetFolderPath(Environment.SpecialFolder.CommonDesktopDirectory) :
              Environment.GetFolderPath(Environment.SpecialFolder.DesktopDirectory);
            // The desktop shortcut is named after the printer, the same name Uninstall deletes.
            shortcutPath = Path.Combine(shortcutPath, ProductSettings.PrinterName + ".lnk");

            Utils.FileForceCopy(tempFilename, shortcutPath);
            FenveviaTracer.Trace("() - created desktop shortcut ok");
          }
          if(0 == String.Compare(Context.Parameters["Sendto"], "1"))
          {
            string sendtoPath = bAllUsers ?
              Environment.GetFolderPath(System.Environment.SpecialFolder.SendTo) : // For All Users
              Path.Combine(Environment.GetFolderPath(System.Environment.SpecialFolder.ApplicationData), // For Single User
              @"Microsoft\Windows\SendTo");

            shortcutPath = sendtoPath;
            // The SendTo shortcut uses the product feature name, matching the file Uninstall
            // removes.
            shortcutPath = Path.Combine(shortcutPath, ProductSettings.GetProductFeatureName(ProductSettings.Feature.PrintClient) + ".lnk");

            Utils.FileForceCopy(tempFilename, shortcutPath);
            FenveviaTracer.Trace("() - created sendto shortcut ok");
          }
          File.Delete(tempFilename);
        }
        catch(Exception e)
        {
          FenveviaTracer.Error(e);
        }

      }
      catch(Exception x)
      {
        // The exception is logged and swallowed, so the setup is never told that Install failed.
        FenveviaTracer.Error(x);
      }
    }

    public override void Uninstall(System.Collections.IDictionary savedState)
    {

      try
      {
        FenveviaTracer.Init("Trace", Path.Combine(Path.GetTempPath(), "lanratouninstall.log"), false);

        FenveviaTracer.Trace("() - Uninstalling " + ProductSettings.GetProductFeatureName(ProductSettings.Feature.PrintClient));

        // The AllUsers flag saved by Install must be read before this file is deleted, since it
        // picks which desktop, Start Menu and SendTo folders are cleaned.
        FenveviaConfigSettings oConfig = ClientUtils.OpenClientConfigSettings(ProductSettings.Feature.PrintClient, false);
        bool bAllUsers = oConfig["AllUsers"].IsTrue();

        File.Delete(oConfig.Filename);

        // The same call with true opens a second config file, which is deleted too.
        oConfig = ClientUtils.OpenClientConfigSettings(ProductSettings.Feature.PrintClient, true);
        File.Delete(oConfig.Filename);


        try
        {
          FenveviaTracer.Trace("() - calling base");
          base.Uninstall(savedState);
        }
        catch(Exception x)
        {
          FenveviaTracer.Error(x);
        }
      
        try
        {
          string sOriginalExeLocation = System.Reflection.Assembly.GetExecutingAssembly().Location;
          string sOriginalExePath = Path.GetDirectoryName(sOriginalExeLocation);
          NovaInstall.UninstallPrinter(sOriginalExePath, null);
        }
        catch(Exception e)
        {
          FenveviaTracer.Error(e);
        }

        // These deletions have no try block of their own: File.Delete does nothing for a missing
        // file but throws if its folder is absent, and any exception jumps to the outer catch,
        // skipping the remaining removals.
        string shortcutPath = bAllUsers ? Environment.GetFolderPath(System.Environment.SpecialFolder.CommonDesktopDirectory) :
          Environment.GetFolderPath(System.Environment.SpecialFolder.DesktopDirectory);
        shortcutPath = Path.Combine(shortcutPath, ProductSettings.PrinterName + ".lnk");
        FenveviaTracer.Trace("() - Deleting " + shortcutPath);

        File.Delete(shortcutPath);
        FenveviaTracer.Trace("() - File.Delete ok");

        shortcutPath = bAllUsers ?
          Environment.GetFolderPath(Environment.SpecialFolder.CommonApplicationData) : // For All Users
          Environment.GetFolderPath(Environment.SpecialFolder.ApplicationData);
        shortcutPath = Path.Combine(shortcutPath, @"Microsoft\Windows\Start Menu\Programs");
        shortcutPath = Path.Combine(shortcutPath, ProductSettings.GetProductFeatureSubFolder(ProductSettings.Feature.PrintClient));
        FenveviaTracer.Trace("() - Deleting " + shortcutPath);

        // The whole Start Menu subfolder is removed recursively. A missing folder is skipped, so
        // the SendTo step still runs.
        if(Directory.Exists(shortcutPath))
          Directory.Delete(shortcutPath,true);
        FenveviaTracer.Trace("() - File.Delete ok");

        // Mirrors the SendTo path choice in Install, so the same file is removed.
        string sendtoPath = bAllUsers ?
          Environment.GetFolderPath(System.Environment.SpecialFolder.SendTo) : // For All Users
          Path.Combine(Environment.GetFolderPath(System.Environment.SpecialFolder.ApplicationData), // For Single User
          @"Microsoft\Windows\SendTo");

        shortcutPath = sendtoPath;
        shortcutPath = Path.Combine(shortcutPath, ProductSettings.GetProductFeatureName(ProductSettings.Feature.PrintClient) + ".lnk");
        FenveviaTracer.Trace("() - Deleting " + shortcutPath);

        File.Delete(shortcutPath);
        FenveviaTracer.Trace("() - File.Delete ok");
      }
      catch(Exception x)
      {
        FenveviaTracer.Error(x);
      }
    }
  }
}
