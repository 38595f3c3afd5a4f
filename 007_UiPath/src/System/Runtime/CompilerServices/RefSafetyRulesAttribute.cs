/*
 * Internal attribute storing one integer version, applicable once per module and not inherited.
 */
using System;
namespace System.Runtime.CompilerServices
{
  [AttributeUsage(AttributeTargets.Module, AllowMultiple = false, Inherited = false)]
  internal sealed class RefSafetyRulesAttribute : Attribute
  {
    /// <summary>
    /// Fixed at construction from the constructor argument.
    /// </summary>
    public readonly int Version;

    public RefSafetyRulesAttribute(int version)
      : base()
    {
      this.Version = version;
    }
  }
}
