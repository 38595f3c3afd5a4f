/*
 * Renders a Type as source text in the chosen expression language using CodeDom. For example,
 * System.Int32 becomes "int" in C# or "Integer" in Visual Basic.
 */
using System;
using System.CodeDom;
using System.CodeDom.Compiler;

namespace UiPath.Project.Extensions
{
  /// <summary>
  /// Extensions that work with <see cref="System.Type"/>
  /// </summary>
  public static class TypeExtensions
  {
    /// <summary>
    /// A null type yields null; otherwise a new provider is created on every call.
    /// </summary>
    public static string GetFriendlyTypeName(this Type type, ExpressionLanguage language) => type switch
    {
      null => null,
      _ => GetCodeDomProvider(language).GetTypeOutput(new CodeTypeReference(type))
    };

    /// <summary>
    /// Any unlisted language value falls back to Visual Basic.
    /// </summary>
    private static CodeDomProvider GetCodeDomProvider(ExpressionLanguage language) => language switch
    {
      ExpressionLanguage.VisualBasic => CodeDomProvider.CreateProvider(nameof(ExpressionLanguage.VisualBasic)),
      ExpressionLanguage.CSharp => CodeDomProvider.CreateProvider(nameof(ExpressionLanguage.CSharp)),
      _ => CodeDomProvider.CreateProvider(nameof(ExpressionLanguage.VisualBasic))
    };
  }
}
