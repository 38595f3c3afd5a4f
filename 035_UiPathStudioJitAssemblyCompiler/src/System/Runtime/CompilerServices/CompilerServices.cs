/*
 * Defines internal nullable-annotation attribute classes. Each may be applied once per target and
 * is not inherited by derived types.
 */
using System;

namespace System.Runtime.CompilerServices
{
#pragma warning disable CodeQL // ok to be sealed here
  /// <summary>
  /// C# 8 nullable attribute.
  /// </summary>
  [AttributeUsage(
    AttributeTargets.Class |
    AttributeTargets.Property |
    AttributeTargets.Field |
    AttributeTargets.Event |
    AttributeTargets.Parameter |
    AttributeTargets.ReturnValue |
    AttributeTargets.GenericParameter,
    AllowMultiple = false,
    Inherited = false
    )]
  internal sealed partial class NullableAttribute : Attribute
  {
    /// <summary>
    /// Wraps the single flag in a one-element array, so both constructors leave NullableFlags as an
    /// array.
    /// </summary>
    public NullableAttribute(byte a)
    {
      this.NullableFlags = new byte[] { a };
    }
    public NullableAttribute(byte[] a)
    {
      // Stores the caller's array reference rather than a copy, so later changes to that array
      // show through.
      this.NullableFlags = a;
    }
  }

  /// <summary>
  /// C# 8 nullable context attribute.
  /// </summary>
  [AttributeUsage(
    AttributeTargets.Class |
    AttributeTargets.Method |
    AttributeTargets.Struct |
    AttributeTargets.Delegate |
    AttributeTargets.Interface,
    AllowMultiple = false,
    Inherited = false
    )]
  internal sealed partial class NullableContextAttribute : Attribute
  {
    /// <summary>
    /// Keeps one byte for the whole declaration, unlike NullableAttribute, which always holds an
    /// array.
    /// </summary>
    public NullableContextAttribute(byte a)
    {
      this.Flag = a;
    }
  }
#pragma warning restore CodeQL // ok to be sealed here
}
