using System;
using System.IO;
using Mono.Cecil;

namespace WpfIlOnly
{
    /// <summary>
    /// Usage: WpfIlOnly SOURCE-FOLDER TARGET-FOLDER. Copies WPF's assemblies from the Windows runtime
    /// pack with their native code dropped (IL only, any CPU), which loads on Linux.
    /// </summary>
    public static class Program
    {
        private static readonly string[] Assemblies =
        {
            "WindowsBase", "PresentationCore", "PresentationFramework", "System.Xaml",
            "UIAutomationTypes", "UIAutomationProvider", "UIAutomationClient", "UIAutomationClientSideProviders"
        };

        public static int Main(string[] args)
        {
            Directory.CreateDirectory(args[1]);
            var resolver = new DefaultAssemblyResolver();
            resolver.AddSearchDirectory(args[0]);
            foreach (string name in Assemblies)
            {
                string target = Path.Combine(args[1], name + ".dll");
                if (File.Exists(target))
                    continue;
                using (var assembly = AssemblyDefinition.ReadAssembly(Path.Combine(args[0], name + ".dll"), new ReaderParameters { AssemblyResolver = resolver }))
                {
                    assembly.MainModule.Attributes |= ModuleAttributes.ILOnly;
                    assembly.MainModule.Architecture = TargetArchitecture.I386;
                    assembly.Write(target);
                }
            }
            return 0;
        }
    }
}
