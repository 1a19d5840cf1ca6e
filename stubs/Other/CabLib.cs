// Stand-in for the console library CabLib: packs a folder into one archive file and unpacks it. The console writes
// encrypted .cab files; this stand-in writes a zip archive (System.IO.Compression), AES-encrypted when a key is set.
using System.IO;
using System.IO.Compression;
using System.Security.Cryptography;
using System.Text;

namespace CabLib
{
    static class CabCrypto
    {
        static readonly byte[] s_Salt = Encoding.ASCII.GetBytes("CabLib.Stand-in");
        public static Stream Wrap(Stream stream, string strKey, bool bEncrypt)
        {
            if (string.IsNullOrEmpty(strKey)) return stream;
            Aes aes = Aes.Create();
            using (Rfc2898DeriveBytes derive = new Rfc2898DeriveBytes(strKey, s_Salt, 10000)) { aes.Key = derive.GetBytes(32); aes.IV = derive.GetBytes(16); }
            return new CryptoStream(stream, bEncrypt ? aes.CreateEncryptor() : aes.CreateDecryptor(), bEncrypt ? CryptoStreamMode.Write : CryptoStreamMode.Read);
        }
    }

    public class Compress
    {
        string m_strKey;
        public void SetEncryptionKey(string strKey) { m_strKey = strKey; }

        /// <summary>Packs the files of strFolder (matching strFilter, or all; with sub-folders if bRecursive) into strTarget.
        /// Files bigger than nMaxFileSize are left out.</summary>
        public void CompressFolder(string strFolder, string strTarget, string strFilter, bool bRecursive, int nMaxFileSize)
        {
            string root = Path.GetFullPath(strFolder).TrimEnd(Path.DirectorySeparatorChar) + Path.DirectorySeparatorChar;
            string[] files = Directory.GetFiles(root, string.IsNullOrEmpty(strFilter) ? "*" : strFilter,
                bRecursive ? SearchOption.AllDirectories : SearchOption.TopDirectoryOnly);
            using (Stream file = File.Create(strTarget))
            using (Stream stream = CabCrypto.Wrap(file, m_strKey, true))
            using (ZipArchive zip = new ZipArchive(stream, ZipArchiveMode.Create))
            {
                foreach (string path in files)
                {
                    if (new FileInfo(path).Length > nMaxFileSize) continue;
                    zip.CreateEntryFromFile(path, path.Substring(root.Length).Replace(Path.DirectorySeparatorChar, '/'));
                }
            }
        }
    }

    public class Extract
    {
        string m_strKey;
        public void SetDecryptionKey(string strKey) { m_strKey = strKey; }

        /// <summary>Unpacks the archive strSource into the folder strTarget, overwriting files.</summary>
        public void ExtractFile(string strSource, string strTarget)
        {
            using (Stream file = File.OpenRead(strSource))
            using (Stream stream = CabCrypto.Wrap(file, m_strKey, false))
            using (ZipArchive zip = new ZipArchive(stream, ZipArchiveMode.Read))
            {
                string root = Path.GetFullPath(strTarget).TrimEnd(Path.DirectorySeparatorChar) + Path.DirectorySeparatorChar;
                foreach (ZipArchiveEntry entry in zip.Entries)
                {
                    string path = Path.GetFullPath(Path.Combine(root, entry.FullName));
                    if (!path.StartsWith(root, System.StringComparison.Ordinal)) throw new IOException("Entry outside the target: " + entry.FullName);
                    Directory.CreateDirectory(Path.GetDirectoryName(path));
                    if (entry.Name.Length > 0) entry.ExtractToFile(path, true);
                }
            }
        }
    }
}
