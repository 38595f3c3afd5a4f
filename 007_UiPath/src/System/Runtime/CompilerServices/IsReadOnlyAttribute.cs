/*
 * Internal marker attribute with no members; applying it records nothing beyond presence.
 */
using System;
namespace System.Runtime.CompilerServices
{
  internal sealed class IsReadOnlyAttribute : Attribute
  {
  }
}
