using System;
using System.IO;
using System.Security.AccessControl;
using System.Security.Principal;

namespace Raldator.LibUtils
{
  public static class Utils
  {
    public static string GetLocalTempFileName(string _sExtension)
    {
      return Path.Combine(Path.GetTempPath(), Guid.NewGuid().ToString("N") + _sExtension);
    }

    public static void CreateDirectoryIfNotExists(string _sPath)
    {
      if(!Directory.Exists(_sPath))
        Directory.CreateDirectory(_sPath);
    }

    public static void SaveBase64StringToFile(string _sFilename, string _sBase64)
    {
      File.WriteAllBytes(_sFilename, Convert.FromBase64String(_sBase64));
    }

    /// <summary>
    /// A code that is new on every call: the feature, the time and a random part.
    /// </summary>
    public static string CreateSubmitCode(ProductSettings.Feature _Feature)
    {
      return string.Format("{0}-{1}-{2}", (int)_Feature, DateTime.Now.ToBatchString(), Guid.NewGuid().ToString("N").Substring(0, 8));
    }

    /// <summary>
    /// Gives every user full control of the folder (Windows ACLs).
    /// </summary>
    public static void SetDirectoryAccessAllUsers(string _sPath)
    {
      DirectoryInfo di = new DirectoryInfo(_sPath);
      DirectorySecurity ds = di.GetAccessControl();
      ds.AddAccessRule(new FileSystemAccessRule(new SecurityIdentifier(WellKnownSidType.WorldSid, null), FileSystemRights.FullControl,
        InheritanceFlags.ContainerInherit | InheritanceFlags.ObjectInherit, PropagationFlags.None, AccessControlType.Allow));
      di.SetAccessControl(ds);
    }

    /// <summary>
    /// Copies over the target even when it is read-only.
    /// </summary>
    public static void FileForceCopy(string _sSource, string _sTarget)
    {
      if(File.Exists(_sTarget))
        File.SetAttributes(_sTarget, FileAttributes.Normal);
      File.Copy(_sSource, _sTarget, true);
    }
  }
}
