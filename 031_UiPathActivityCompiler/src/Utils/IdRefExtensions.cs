namespace UiPath.ActivityCompiler.Utils;

internal static class IdRefExtensions
{
    /// <summary>
    /// The workflow view-state IdRef of an activity as an identifier: the arity mark of a generic
    /// activity ("Assign`1_2") becomes an underscore ("Assign_1_2").
    /// </summary>
    public static string SanitizeIdRef(this string idRef) => idRef.Replace('`', '_');
}
