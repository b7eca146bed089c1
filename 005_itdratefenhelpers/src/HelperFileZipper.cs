/*
 * Wraps one zip archive path, given at construction, using SharpZipLib. Extract writes every file
 * entry under a target folder, UnzipFile writes only the first entry whose name ends with a given
 * extension, and AddDir builds a new archive from a folder tree. Both readers pass entry names
 * through CombineEntryPath, which throws for names that resolve outside the target folder before
 * anything is written. Setting IsStreamOwner before Close makes the ZipFile also close the
 * FileStream it was built on.
 */
using ICSharpCode.SharpZipLib.Core;
using ICSharpCode.SharpZipLib.Zip;
using System;
using System.IO;

namespace it.dratefen.helpers
{
    public class HelperFileZipper
    {
        private string _FileName = null;
        public HelperFileZipper(string FileName)
        {
            _FileName = FileName;
        }

        public void Extract(string outFolder)
        {
            ZipFile zf = null;

            try
            {
                FileStream fs = File.OpenRead(_FileName);
                zf = new ZipFile(fs);
                foreach (ZipEntry zipEntry in zf)
                {
                    // Directory entries are skipped; their folders are created on demand from each
                    // file's path below.
                    if (!zipEntry.IsFile)
                    {
                        continue;
                    }
                    String entryFileName = zipEntry.Name;
                    byte[] buffer = new byte[4096];
                    Stream zipStream = zf.GetInputStream(zipEntry);
                    String fullZipToPath = CombineEntryPath(outFolder, entryFileName);
                    string directoryName = Path.GetDirectoryName(fullZipToPath);
                    if (directoryName.Length > 0)
                        Directory.CreateDirectory(directoryName);

                    // File.Create overwrites any existing file with the same name.
                    using (FileStream streamWriter = File.Create(fullZipToPath))
                    {
                        StreamUtils.Copy(zipStream, streamWriter, buffer);
                    }
                }
            }
            finally
            {
                if (zf != null)
                {
                    zf.IsStreamOwner = true;
                    zf.Close();
                }
            }
        }

        /// <summary>
        /// Resolves both the folder and the combined path to full paths and requires the result to
        /// start with the folder's full path plus a trailing separator. Example: folder out with
        /// entry ../x.txt resolves beside out and throws. The trailing separator also stops a
        /// sibling such as out2 from passing as inside out. The comparison ignores case, and the
        /// unresolved Path.Combine result is what gets returned.
        /// </summary>
        private static string CombineEntryPath(string folder, string entryName)
        {
            string combined = Path.Combine(folder, entryName);
            string root = Path.GetFullPath(string.IsNullOrEmpty(folder) ? "." : folder);
            if (!root.EndsWith(Path.DirectorySeparatorChar.ToString()))
                root += Path.DirectorySeparatorChar;
            string full = Path.GetFullPath(Path.Combine(root, entryName));
            if (!full.StartsWith(root, StringComparison.OrdinalIgnoreCase))
                throw new IOException("Zip entry points outside of the target folder: " + entryName);
            return combined;
        }

        public void AddDir(string directory)
        {
            // All additions are staged between BeginUpdate and CommitUpdate and written on commit.
            // Close in finally runs even if staging throws.
            ZipFile zip = ZipFile.Create(_FileName);
            try
            {
                zip.BeginUpdate();
                addFolderToZip(zip, directory);
                zip.CommitUpdate();
            }
            finally
            {
                zip.Close();
            }
        }

        private void addFolderToZip(ZipFile f, string folder, string rootPath = null)
        {
            // Entry names are taken relative to the top folder's parent, so the archive keeps the
            // folder itself as its top level. Example: folder C:\data\cfg makes file
            // C:\data\cfg\sub\a.txt become "\cfg\sub\a.txt". A drive root has no Parent and throws.
            rootPath = rootPath ?? new DirectoryInfo(folder).Parent.FullName;

            string localFolder = folder.Substring(rootPath.Length);

            // An explicit directory entry keeps empty folders in the archive.
            if (localFolder.Length > 0)
            {
                f.AddDirectory(localFolder);
            }
            foreach (string file in Directory.GetFiles(folder))
            {
                localFolder = file.Substring(rootPath.Length);
                f.Add(file, localFolder);
            }

            // rootPath is passed down so every entry name stays relative to the same parent.
            foreach (string subfolder in Directory.GetDirectories(folder))
            {
                addFolderToZip(f, subfolder, rootPath);
            }
        }


        /// <summary>
        /// Returns the written path, or an empty string if no entry name ends with ext; the match
        /// ignores case. Only the first matching entry is written, because the loop breaks after
        /// it.
        /// </summary>
        public string UnzipFile(string Folder, string ext = ".exe")
        {
            FileStream fs = System.IO.File.OpenRead(_FileName);
            ZipFile zf = new ZipFile(fs);
            string File = "";
            try
            {
                foreach (ZipEntry zipEntry in zf)
                {
                    if (zipEntry.Name.ToLower().EndsWith(ext.ToLower()))
                    {
                        byte[] buffer = new byte[4096];
                        Stream zipStream = zf.GetInputStream(zipEntry);
                        String fullZipToPath = CombineEntryPath(Folder, zipEntry.Name);
                        string directoryName = Path.GetDirectoryName(fullZipToPath);
                        File = fullZipToPath;
                        using (FileStream streamWriter = System.IO.File.Create(fullZipToPath))
                        {
                            StreamUtils.Copy(zipStream, streamWriter, buffer);
                        }
                        break;
                    }
                }
            }
            finally
            {
                if (zf != null)
                {
                    zf.IsStreamOwner = true;
                    zf.Close();
                }
            }
            return File;
        }
    }
}
