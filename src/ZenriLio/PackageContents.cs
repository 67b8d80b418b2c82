/*
 * Reads a licence package: a zip file holding the licence XML files, one per serial and named
 * after it, and a manifest.txt with the lines "type=<PackageContentType>" and "version=<n>".
 * The service writes the same layout for manual activation (.zip), OEM (.lcxz) and moving
 * (.lcxp) exports.
 */
using System;
using System.Collections.Generic;
using System.IO;
using System.IO.Compression;
using System.Linq;

namespace ZenriLio
{
    public enum PackageContentType
    {
        FullPackage,
        OemTransferPackage,
        TransferPackage,
    }

    public class PackageContents
    {
        public const string ManifestName = "manifest.txt";
        public const int FormatVersion = 1;

        public PackageContentType ContentType { get; private set; }

        /// <summary>
        /// Serial to the text of its licence XML file.
        /// </summary>
        public Dictionary<string, string> Licenses { get; } = new Dictionary<string, string>();

        /// <summary>
        /// Reads the package from the start of the stream. Returns false for a package of another
        /// format version; throws for a stream that is no such package.
        /// </summary>
        public bool Import(Stream stream)
        {
            stream.Position = 0;
            using (var zip = new ZipArchive(stream, ZipArchiveMode.Read, true))
            {
                var manifestEntry = zip.GetEntry(ManifestName);
                if (manifestEntry == null)
                    throw new InvalidDataException("The package has no manifest.");
                var manifest = ReadEntry(manifestEntry).Split('\n')
                    .Select(line => line.Trim().Split(new[] { '=' }, 2))
                    .Where(pair => pair.Length == 2)
                    .ToDictionary(pair => pair[0], pair => pair[1]);
                if (manifest["version"] != FormatVersion.ToString())
                    return false;
                ContentType = (PackageContentType)Enum.Parse(typeof(PackageContentType), manifest["type"]);
                Licenses.Clear();
                foreach (var entry in zip.Entries.Where(e => e.Name.EndsWith(".xml", StringComparison.OrdinalIgnoreCase)))
                    Licenses[Path.GetFileNameWithoutExtension(entry.Name)] = ReadEntry(entry);
            }
            return true;
        }

        private static string ReadEntry(ZipArchiveEntry entry)
        {
            using (var reader = new StreamReader(entry.Open()))
                return reader.ReadToEnd();
        }
    }
}
