using System;
using System.IO;
using System.Linq;
using Mono.Cecil;

namespace WpfIlOnly
{
    /// <summary>
    /// Usage: WpfIlOnly SOURCE-FOLDER TARGET-FOLDER. Copies WPF's assemblies from the Windows runtime
    /// pack with their native code dropped (IL only, any CPU), which loads on Linux. PresentationCore's
    /// module initializer, which loads the native DirectWriteForwarder, is dropped as well: any method
    /// naming a PresentationCore or PresentationFramework member (Application.Current, a window type)
    /// failed with it before its first line.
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
                    TypeDefinition module = assembly.MainModule.GetType("<Module>");
                    MethodDefinition initializer = module?.Methods.FirstOrDefault(m => m.IsConstructor && m.IsStatic);
                    if (initializer != null)
                        module.Methods.Remove(initializer);
                    assembly.Write(target);
                }
            }
            return 0;
        }
    }
}
