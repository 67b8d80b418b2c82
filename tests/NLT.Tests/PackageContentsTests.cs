/*
 * Checks how PackageContents.Import, reached through Packages.Read, treats files that are not
 * packages in the supported format. These tests write their own temporary files and do not use the
 * service.
 */
using System.IO;
using System.IO.Compression;
using Xunit;

namespace NLT.Tests
{
    public class PackageContentsTests
    {
        private static string TempFile(string extension)
        {
            return Path.Combine(Path.GetTempPath(), Path.GetRandomFileName() + extension);
        }

        [Fact]
        public void PackageOfAnotherFormatVersionIsNotSupported()
        {
            // The service and the other tests write format version 2's neighbour, version 1; Read
            // reports version 2 through supported without throwing.
            var path = Packages.Write(TempFile(".zip"), "FullPackage", 2, "TST-9101");
            bool supported;
            Packages.Read(path, out supported);
            File.Delete(path);
            Assert.False(supported);
        }

        [Fact]
        public void FileThatIsNoPackageThrows()
        {
            var text = TempFile(".zip");
            File.WriteAllText(text, "not a package");
            var zip = TempFile(".zip");
            using (var archive = ZipFile.Open(zip, ZipArchiveMode.Create))
                archive.CreateEntry("TST-9102.xml");
            bool supported;
            Assert.ThrowsAny<InvalidDataException>(() => Packages.Read(text, out supported));
            Assert.ThrowsAny<InvalidDataException>(() => Packages.Read(zip, out supported));
            File.Delete(text);
            File.Delete(zip);
        }
    }
}
