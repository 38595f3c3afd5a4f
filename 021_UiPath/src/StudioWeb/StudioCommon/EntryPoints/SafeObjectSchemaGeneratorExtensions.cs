namespace UiPath.StudioWeb.StudioCommon.EntryPoints;

using System;
using System.Threading;
using Json.Schema.Generation;
using Json.Schema.Generation.Generators;

/// <summary>
/// The standard generator describes an argument of type <see cref="object"/> as an object with no
/// properties, while such an argument takes any value; the safe generator puts no constraint on it.
/// </summary>
internal static class SafeObjectSchemaGeneratorExtensions
{
    private static int _replaced;

    public static void ReplaceBrokenStandardSchemaGenerator()
    {
        if (Interlocked.Exchange(ref _replaced, 1) == 0)
        {
            GeneratorRegistry.Register(new SafeObjectSchemaGenerator());
        }
    }

    private sealed class SafeObjectSchemaGenerator : ISchemaGenerator
    {
        public bool Handles(Type type) => type == typeof(object);

        public void AddConstraints(SchemaGenerationContextBase context)
        {
        }
    }
}
