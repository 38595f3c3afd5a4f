/*
 * Reads a hash string stored in a compiled assembly's metadata attributes by opening the file in a
 * MetadataLoadContext, which inspects the assembly without loading it for execution. The value of
 * the assembly metadata entry keyed "XamlHashKey" is returned, and null is returned when the entry
 * is absent or anything fails.
 */
using System;
using System.Linq;
using System.Reflection;
using UiPath.Shared;
using UiPath.Studio.ProjectCompiler.Interfaces;

namespace UiPath.Studio.ProjectCompiler.Services
{
    public sealed class AssemblyXamlHashExtractor : IAssemblyXamlHashExtractor
    {
        private static readonly string XamlHashAsmAttrbKey = "XamlHashKey";
        /// <summary>
        /// The resolver is built once, on first use, and then shared by every call, while each call
        /// creates and disposes its own load context.
        /// </summary>
        private static readonly Lazy<PathAssemblyResolver> Resolver = new Lazy<PathAssemblyResolver>(() => new PathAssemblyResolver(AssemblyUtils.GetTrustedPlatformAssemblies()));

        public string GetXamlHashFromAssembly(string assemblyFullPath)
        {
            try
            {
                using var metadataLoadContext = new MetadataLoadContext(Resolver.Value);
                var assemblyLoadedInMlc = metadataLoadContext.LoadFromAssemblyPath(assemblyFullPath);

                foreach (var customAttribute in assemblyLoadedInMlc.GetCustomAttributesData())
                {
                    //We have to do it like this otherwise MetadataLoadContext blows
                    try
                    {
                        // The comparison is by type name only, because attribute types from a load
                        // context are not the runtime types that typeof returns.
                        if (customAttribute.AttributeType.Name == typeof(AssemblyMetadataAttribute).Name)
                        {
                            // AssemblyMetadataAttribute takes a key and then a value, so the first
                            // argument is the key and the last argument is the value.
                            if ((string)customAttribute.ConstructorArguments.First().Value == XamlHashAsmAttrbKey)
                            {
                                return (string)customAttribute.ConstructorArguments.Last().Value;
                            }
                        }
                    }
                    catch
                    {
                        //Noop
                    }
                }

                return null;
            }
            catch
            {
                // A file that is missing or is not a valid assembly yields null, the same result
                // as an assembly that has no hash entry.
                return null;
            }
        }
    }
}
