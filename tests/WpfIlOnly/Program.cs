using System;
using System.IO;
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
            "UIAutomationTypes", "UIAutomationProvider", "UIAutomationClient", "UIAutomationClientSideProviders",
            "System.IO.Packaging"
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
                    SkipWindowsOnly(name, assembly.MainModule);
                    assembly.MainModule.Attributes |= ModuleAttributes.ILOnly;
                    assembly.MainModule.Architecture = TargetArchitecture.I386;
                    assembly.Write(target);
                }
            }
            return 0;
        }

        /// <summary>
        /// Methods whose bodies need Windows and that the type initializers of WPF's classes run
        /// (System.Windows.Application's among them): each is given a body returning its default.
        /// PresentationCore's module initializer loads DirectWriteForwarder, a mixed-mode assembly;
        /// WPF's trace sources read the registry and kernel32.
        /// </summary>
        private static readonly string[][] WindowsOnly =
        {
            new[] { "PresentationCore", "ModuleInitializer", "Initialize" },
            new[] { "WindowsBase", "MS.Internal.AvTrace", "ShouldCreateTraceSources" },
        };

        private static void SkipWindowsOnly(string assemblyName, ModuleDefinition module)
        {
            foreach (string[] skip in WindowsOnly)
            {
                if (skip[0] != assemblyName)
                    continue;
                foreach (TypeDefinition type in module.GetTypes())
                {
                    if (type.FullName != skip[1] && type.Name != skip[1])
                        continue;
                    foreach (MethodDefinition method in type.Methods)
                    {
                        if (method.Name != skip[2] || !method.HasBody)
                            continue;
                        method.Body.Instructions.Clear();
                        method.Body.ExceptionHandlers.Clear();
                        method.Body.Variables.Clear();
                        Mono.Cecil.Cil.ILProcessor il = method.Body.GetILProcessor();
                        if (method.ReturnType.MetadataType != MetadataType.Void)
                        {
                            var result = new Mono.Cecil.Cil.VariableDefinition(method.ReturnType);
                            method.Body.Variables.Add(result);
                            method.Body.InitLocals = true;
                            il.Emit(Mono.Cecil.Cil.OpCodes.Ldloc, result);
                        }
                        il.Emit(Mono.Cecil.Cil.OpCodes.Ret);
                    }
                }
            }
        }
    }
}
