namespace Microsoft.CodeAnalysis
{
    // Used to indicate things are public to the module but effectively "internal".  Basically it
    // indicates that the item could be marked internal but was not for the purposes of allowing
    // other parts of the dll to get access to it (for example, having internals visible to is
    // enough for C# but not for VB.NET). Basically, whenever you want internal but need it to be
    // public, this attribute can be placed and the compiler will do the following:
    //
    //   1. When emitting metadata (i.e. a reference assembly), it will elide any item marked
    //      with this attribute.
    //
    //   2. When importing metadata (i.e. a real assembly), it will treat all items marked with
    //      this attribute as effectively internal.
    [Embedded]
    internal sealed class EmbeddedAttribute : Attribute
    {
    }
}
