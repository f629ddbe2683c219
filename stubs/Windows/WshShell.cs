// Stand-in for the Windows shell's shortcut object. The shell writes a binary .lnk file; this
// writes the shortcut's target, arguments and working folder into the file as text.
using System.IO;

namespace IWshRuntimeLibrary
{
  public class WshShell
  {
    public WshShortcut CreateShortcut(string _sPath) { return new WshShortcut { FullName = _sPath }; }
  }

  public class WshShortcut
  {
    public string FullName { get; set; }
    public string TargetPath { get; set; }
    public string Arguments { get; set; }
    public string WorkingDirectory { get; set; }

    public void Save()
    {
      File.WriteAllText(FullName, string.Format("TargetPath={0}\nArguments={1}\nWorkingDirectory={2}\n", TargetPath, Arguments, WorkingDirectory));
    }
  }
}
