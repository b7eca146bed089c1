/*
 * Maps workspace choices to folder paths and offers helpers for version text, thread culture and a
 * designer-mode check.
 */
using System;
using System.ComponentModel;
using System.Globalization;
using System.IO;
using System.Reflection;
using System.Threading;

namespace it.dratefen.helpers
{
    public enum WorkspaceDirectory
    {
        Custom,
        Desktop,
        Documents,
        CommonDocuments,
        PWD,
        COMMONAPPDATA
    }

    public class HelperWorkspace
    {
        public static string Folder(WorkspaceDirectory Dir)
        {
            switch (Dir)
            {
                case WorkspaceDirectory.Desktop:
                    return Environment.GetFolderPath(Environment.SpecialFolder.Desktop);
                case WorkspaceDirectory.Documents:
                    return Environment.GetFolderPath(Environment.SpecialFolder.Personal);
                case WorkspaceDirectory.PWD:
                    // This is the folder of the entry executable, not the current working
                    // directory.
                    return Path.GetDirectoryName(Assembly.GetEntryAssembly().Location);
                case WorkspaceDirectory.CommonDocuments:
                    return Environment.GetFolderPath(Environment.SpecialFolder.CommonDocuments);
                case WorkspaceDirectory.COMMONAPPDATA:
                    return Environment.GetFolderPath(Environment.SpecialFolder.CommonApplicationData);
            }

            // Custom, and any value without a case, gives an empty string that the caller must
            // replace.
            return string.Empty;
        }

        public static string Version(Assembly assembly)
        {
            var version = assembly.GetName().Version;
            return string.Format("{0}.{1}.{2}.{3}", version.Major, version.Minor, version.Build, version.Revision);
        }

        public static void SetCulture(string culture)
        {
            // A neutral name such as "it" becomes a specific culture such as "it-IT". Only the
            // calling thread changes, and that also sets the decimal separator that isValidLatLng
            // and StringToInt use on it.
            CultureInfo ci = CultureInfo.CreateSpecificCulture(culture);
            Thread.CurrentThread.CurrentCulture = ci;
            Thread.CurrentThread.CurrentUICulture = ci;
        }

        public static bool DesignMode()
        {
            return LicenseManager.UsageMode == LicenseUsageMode.Designtime;
        }
    }
}
