using System.IO;
using System.IO.Compression;

namespace Cysafen.Knight.Core.Common
{
    /// <summary>
    /// 压缩文件或文件夹
    /// </summary>
    public class SevenZipClass
    {
        public void Compress(string source, string target)
        {
            if (File.Exists(target))
                File.Delete(target);
            if (Directory.Exists(source))
            {
                ZipFile.CreateFromDirectory(source, target, CompressionLevel.Optimal, true);
                return;
            }
            using (ZipArchive zip = ZipFile.Open(target, ZipArchiveMode.Create))
            {
                zip.CreateEntryFromFile(source, Path.GetFileName(source));
            }
        }
    }
}
