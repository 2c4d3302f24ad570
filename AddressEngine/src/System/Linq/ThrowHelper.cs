namespace System.Linq {

    /// <summary>
    /// Throws the argument exceptions that the DistinctBy backport (Extentions/EnumerableExtentions.cs) reports.
    /// </summary>
    internal static class ThrowHelper
    {
        public static void ThrowArgumentNullException(ExceptionArgument argument) => throw new ArgumentNullException(argument.ToString());
    }
}
