/*
 * Extends the XAML schema context so that types it cannot resolve are looked up in activity
 * package assemblies. Resolution first asks the base context. On a miss, it gets an assembly path
 * from ActivityPackageManager, loads that assembly, finds the type by name and, for generic
 * requests, closes it over the given type arguments.
 */
using System;
using System.IO;
using System.Linq;
using System.Reflection;
using System.Xaml;

namespace UiPath.Project
{
    public class XamlResolver : XamlSchemaContext
    {
        public XamlType GetXamlType(string xamlNamespace, string name) //method overload for code simplicity
        {
            return GetXamlType(xamlNamespace, name, null);
        }

        protected override XamlType GetXamlType(string xamlNamespace, string name, params XamlType[] typeArguments)
        {
            XamlType xamlType = base.GetXamlType(xamlNamespace, name, typeArguments);
            if (xamlType != null) return xamlType;

            // When type arguments are given, the lookup name carries the CLR arity suffix: List
            // with one argument becomes List`1, which matches the reflected Type.Name.
            var assemblyName = name;

            if (typeArguments != null)
            {
                assemblyName = name + "`" + typeArguments.Length;
            }
                
            var path = ActivityPackageManager.Instance.FindAssembly(xamlNamespace, assemblyName);
            if (path != null)
            {
                try
                {
                    // A file with the same name next to the executing assembly is loaded in
                    // preference to the package path.
                    var assemblyPath = Path.Combine(Path.GetDirectoryName(System.Reflection.Assembly.GetExecutingAssembly( ).Location), Path.GetFileName(path));
                    var asm = File.Exists(assemblyPath)
                                  ? System.Reflection.Assembly.LoadFile(assemblyPath)
                                  : System.Reflection.Assembly.LoadFile(path);
                    // Any failure while loading or building the type is swallowed, leaving
                    // xamlType null so the base context is asked again below.
                    xamlType = GetXamlType(GetType(asm, assemblyName, typeArguments));
                }
                catch
                {
                    
                }
            }

            if (xamlType == null)
            {
                xamlType = base.GetXamlType(xamlNamespace, name, typeArguments);
            }

            return xamlType;
        }

        private static Type GetType(Assembly asm, string name, params XamlType[] typeArgs)
        {
            // Takes the first type whose simple name matches, whatever its namespace. With type
            // arguments, it is closed over their underlying CLR types, and null is returned if any
            // of those types is missing.
            var t = asm.GetTypes().FirstOrDefault(type => type.Name == name);
            if (typeArgs != null && typeArgs.Count() > 0)
            {
                Type[] types = typeArgs.Select(x => x.UnderlyingType).ToArray();
                if(types.Any(x => x == null)) return null;
                t = t.MakeGenericType(types);
            }

            return t;
        }
    }
}
