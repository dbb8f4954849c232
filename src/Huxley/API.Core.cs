namespace VALNEVIK.Huxley.API.Core
{
    public static class StringExtensions
    {
        /// <summary>
        /// The first length characters, or the whole string when it is shorter.
        /// </summary>
        public static string Left(this string value, int length)
        {
            return value.Length <= length ? value : value.Substring(0, length);
        }
    }
}
