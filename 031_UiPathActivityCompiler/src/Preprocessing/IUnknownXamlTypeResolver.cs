/*
 * Maps a XAML type definition the schema cannot resolve to a CLR type.
 */
using System;
using System.Xaml;

namespace UiPath.ActivityCompiler.Preprocessing
{
    public interface IUnknownXamlTypeResolver
    {
        Type ResolveUnknownType(string xamlTypeDefinition, XamlSchemaContext xamlSchemaContext);
    }
}
