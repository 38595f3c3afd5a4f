namespace UiPath.Studio.Shared.MVVM
{
    public static class ObjectHelper
    {
        /// <summary>
        /// Whether two values are equal: both null, the same reference, or equal by their own Equals.
        /// </summary>
        public static bool AreEqual(object x, object y)
        {
            return Equals(x, y);
        }
    }
}
