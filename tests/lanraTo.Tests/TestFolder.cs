using System;
using System.IO;

// The tests share the user's config and data folder, and the main window Program's state: one
// at a time.
[assembly: Xunit.CollectionBehavior(DisableTestParallelization = true)]

namespace System.Runtime.CompilerServices
{
  /// <summary>
  /// Marks a method the runtime calls when the test assembly is loaded (C# 9; .NET Framework 4.8
  /// does not define the attribute itself).
  /// </summary>
  [AttributeUsage(AttributeTargets.Method)]
  internal sealed class ModuleInitializerAttribute : Attribute { }
}

namespace lanraTo.Tests
{
  /// <summary>
  /// A folder of the tests' own, removed when the tests end. The user's data folder
  /// (ProductSettings.UserDataFolder, under XDG_CONFIG_HOME) points into it before any test runs,
  /// so letters, caches and saved templates never land in the real user's folders.
  /// </summary>
  internal static class TestFolder
  {
    public static readonly string Root = Path.Combine(Path.GetTempPath(), "lanraTo.Tests_" + Guid.NewGuid().ToString("N"));

    [System.Runtime.CompilerServices.ModuleInitializer]
    internal static void Init()
    {
      Directory.CreateDirectory(Root);
      Environment.SetEnvironmentVariable("XDG_CONFIG_HOME", Path.Combine(Root, "config"));
      // xunit runs the tests in an AppDomain of their own, unloaded when they end.
      AppDomain.CurrentDomain.DomainUnload += (_s, _e) => Directory.Delete(Root, true);
    }
  }
}
