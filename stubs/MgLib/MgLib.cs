// Stand-in for the native integrity library (MgLib): reads the package (a zip, as an .apk is) at
// the given path and answers the CRC32 of the named entry. With no such package or entry it
// throws, as the native library fails on a missing or tampered package.
using System.IO;
using System.IO.Compression;

public static class MgLib
{
    public static uint CheckCrcInAPK(string apkPath, string entryName)
    {
        if (string.IsNullOrEmpty(apkPath) || !File.Exists(apkPath))
        {
            throw new FileNotFoundException("MgLib: no package at " + apkPath, apkPath);
        }
        using (ZipArchive zip = ZipFile.OpenRead(apkPath))
        {
            ZipArchiveEntry entry = zip.GetEntry(entryName);
            if (entry == null)
            {
                throw new FileNotFoundException("MgLib: the package " + apkPath + " has no entry " + entryName, entryName);
            }
            return entry.Crc32;
        }
    }
}
