// Stand-in for Windows' installutil, the setup host that runs an assembly's [RunInstaller] installers
// with the /Name=value parameters of its command line. Mono's own installutil passes no parameters
// and gives the installers no Context, so this one stands in for it:
//   mono InstallUtil.exe [/u] [/Name=value ...] assembly.exe
using System;
using System.Collections;
using System.Collections.Generic;
using System.ComponentModel;
using System.Configuration.Install;
using System.IO;
using System.Reflection;

public static class InstallUtil
{
  public static int Main(string[] _args)
  {
    bool bUninstall = false;
    string sAssembly = null;
    List<string> parameters = new List<string>();
    // The last argument is the assembly (on Linux its path may start with '/' too).
    for(int i = 0; i < _args.Length - 1; i++)
    {
      if(_args[i] == "/u" || _args[i] == "-u" || _args[i].ToLowerInvariant() == "/uninstall")
        bUninstall = true;
      else
        parameters.Add(_args[i].TrimStart('/', '-'));
    }
    if(_args.Length > 0)
      sAssembly = Path.GetFullPath(_args[_args.Length - 1]);
    if(sAssembly == null || !File.Exists(sAssembly))
    {
      Console.Error.WriteLine("usage: InstallUtil [/u] [/Name=value ...] assembly");
      return 2;
    }

    parameters.Add("assemblypath=" + sAssembly);
    // Mono's own command-line parsing keeps the '/' in names and turns "1" into "true": set them as given.
    InstallContext context = new InstallContext(null, new string[0]);
    foreach(string p in parameters)
    {
      int nEquals = p.IndexOf('=');
      context.Parameters[nEquals < 0 ? p : p.Substring(0, nEquals)] = nEquals < 0 ? "" : p.Substring(nEquals + 1);
    }
    foreach(Type t in Assembly.LoadFrom(sAssembly).GetTypes())
    {
      RunInstallerAttribute ria = (RunInstallerAttribute)Attribute.GetCustomAttribute(t, typeof(RunInstallerAttribute));
      if(!typeof(Installer).IsAssignableFrom(t) || ria == null || !ria.RunInstaller)
        continue;

      Installer installer = (Installer)Activator.CreateInstance(t);
      installer.Context = context;
      Hashtable state = new Hashtable();
      if(bUninstall)
      {
        installer.Uninstall(state);
      }
      else
      {
        installer.Install(state);
        installer.Commit(state);
      }
      Console.WriteLine("{0} {1}", bUninstall ? "Uninstalled" : "Installed", t.FullName);
    }
    return 0;
  }
}
