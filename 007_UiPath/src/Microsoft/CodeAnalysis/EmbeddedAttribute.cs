/*
 * Empty internal sealed attribute with no members; only its presence carries meaning.
 */
using System;
namespace Microsoft.CodeAnalysis
{
  internal sealed class EmbeddedAttribute : Attribute
  {
  }
}
