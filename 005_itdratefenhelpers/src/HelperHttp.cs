using System.IO;
using System.Net;
using System.Net.Mime;

namespace it.dratefen.helpers
{
    public class HelperHttp
    {
        /// <summary>
        /// Asks the server for url, following redirects, and returns the name of the file it sends:
        /// the Content-Disposition file name, else the last segment of the URL it finally answered
        /// from. ext is appended, after a dot, when that name has no extension. Throws WebException
        /// when the server cannot be reached or answers with an error.
        /// </summary>
        public static string GetFileNameFromUrl(string url, string ext)
        {
            var request = (HttpWebRequest)WebRequest.Create(url);
            request.AllowAutoRedirect = true;
            using (var response = (HttpWebResponse)request.GetResponse())
            {
                string disposition = response.Headers["Content-Disposition"];
                string name = string.IsNullOrEmpty(disposition) ? null : new ContentDisposition(disposition).FileName;
                if (string.IsNullOrEmpty(name))
                    name = Path.GetFileName(response.ResponseUri.AbsolutePath);
                return Path.HasExtension(name) ? name : name + "." + ext;
            }
        }
    }
}
