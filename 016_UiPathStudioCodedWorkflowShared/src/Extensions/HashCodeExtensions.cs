namespace UiPath.Studio.CodedWorkflow.Shared.Extensions
{
    public static class HashCodeExtensions
    {
        /// <summary>A hash of <paramref name="hashCode"/> followed by <paramref name="value"/>; the order matters.</summary>
        public static int Combine(this int hashCode, int value) => System.HashCode.Combine(hashCode, value);
    }
}
