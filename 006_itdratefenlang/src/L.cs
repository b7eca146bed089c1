/*
 * Shorthand lookups through i18n.get; the second overload also fills format placeholders.
 */
namespace it.dratefen.lang
{
    public static class L
    {
        public static string T(string value)
        {
            return i18n.get(value);
        }
        public static string T(string value, params object[] pars)
        {
            return string.Format(i18n.get(value), pars);
        }
    }
}
