/*
 * Builds licence XML and package zips for the tests and reads a package file into PackageContents.
 * License gives every serial the same OCR Server, FixedVolume, non-OEM content with a single
 * Server feature. Write puts a manifest.txt with type and version first, then one <serial>.xml
 * entry per serial. Read copies the whole file into a MemoryStream and hands it to
 * PackageContents.Import.
 */
using System.IO;
using System.IO.Compression;
using System.Text;
using ZenriLio;

namespace NLT.Tests
{
    /// <summary>
    /// Writes licence files and packages in the layout that the service's exports use, and reads
    /// a package file as Load does.
    /// </summary>
    public static class Packages
    {
        public static string License(string serial)
        {
            return string.Format("<License><Serial>{0}</Serial><SKU>SRV-STD</SKU><Product>OCR Server</Product><Version>5.0</Version>" +
                "<Type>Standard</Type><OEM>false</OEM><Model>FixedVolume</Model><Expiration>2027-12-31</Expiration>" +
                "<Features><Feature>Server</Feature></Features></License>", serial);
        }

        public static string Write(string path, string type, int version, params string[] serials)
        {
            using (var zip = ZipFile.Open(path, ZipArchiveMode.Create))
            {
                using (var manifest = new StreamWriter(zip.CreateEntry("manifest.txt").Open()))
                    manifest.Write("type={0}\nversion={1}\n", type, version);
                foreach (var serial in serials)
                    using (var entry = new StreamWriter(zip.CreateEntry(serial + ".xml").Open(), Encoding.UTF8))
                        entry.Write(License(serial));
            }
            return path;
        }

        public static PackageContents Read(string path, out bool supported)
        {
            // supported is whatever Import returns, and the contents are returned even when the
            // package is not supported.
            var contents = new PackageContents();
            using (var input = new FileStream(path, FileMode.Open, FileAccess.Read))
            {
                var stream = new MemoryStream();
                input.CopyTo(stream);
                supported = contents.Import(stream);
            }
            return contents;
        }
    }
}
