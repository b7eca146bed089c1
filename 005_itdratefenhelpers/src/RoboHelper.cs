/*
 * Builds a help-page URL from static parts that a derived class sets, then opens it through
 * explorer.exe.
 */
using System.Diagnostics;

namespace it.dratefen.helpers
{
    public abstract class RoboHelper
    {
        /// <summary>
        /// These fields are protected static, so every derived class shares the same values.
        /// </summary>
        protected static string HELP_URL_ROOT;
        protected static string HELP_URL_LANG;
        protected static string HELP_URL_VER;
        protected static string HELP_URL_PAGE;
        protected static string HELP_URL_PRODUCT;

        public static void ShowHelp(int idh)
        {
            var url_request = url(idh.ToString());
            if (url_request == null) return;
            Process.Start(new ProcessStartInfo("explorer.exe", "\"" + url_request + "\""));
        }

        private static string url(string idh)
        {
            // PRODUCT is not checked here; if it is null, its segment is left empty.
            if (HELP_URL_ROOT == null || HELP_URL_LANG == null || HELP_URL_VER == null || HELP_URL_PAGE == null) return null;

            // For example, R, en, P, 1, page.htm and 42 give "R/en/P/1/page.htm?rhmapno=42".
            var url = string.Format("{0}/{1}/{2}/{3}/{4}", HELP_URL_ROOT, HELP_URL_LANG, HELP_URL_PRODUCT, HELP_URL_VER, HELP_URL_PAGE);

            if (idh != null)
            {
                return string.Format("{0}?rhmapno={1}", url, idh);
            }
            return url;
        }
    }
}
