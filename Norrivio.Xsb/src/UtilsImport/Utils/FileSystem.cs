using System.IO;
using Path = System.IO.Path;

namespace Norrivio.Xsb.UtilsImport.Utils
{
    public static class FileSystem
    {
        /// <summary>
        /// Empties the folder but keeps the folder itself. A missing folder is skipped silently,
        /// and a locked file makes Delete throw partway through.
        /// </summary>
        public static void ClearFolder(string folderPath)
        {
            if (Directory.Exists(folderPath))
            {
                var directoryInfo = new DirectoryInfo(folderPath);
                foreach (var file in directoryInfo.GetFiles())
                {
                    file.Delete();
                }
                foreach (var subDirectory in directoryInfo.GetDirectories())
                {
                    subDirectory.Delete(true);
                }
            }
        }

        /// <summary>
        /// The path is built under the user's temp directory. GetTempPath ends with a separator, so
        /// none is added before "dravatro".
        /// </summary>
        public static string PreviewFolder = $@"{Path.GetTempPath()}dravatro{Path.DirectorySeparatorChar}Preview";
    }
}
