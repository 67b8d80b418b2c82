/*
 * STAND-IN for the local license manager service, which is another program and can't be had
 * here. It listens on 127.0.0.1 and answers the License Manager's protocol (see
 * src/NLT/LicenseManagerClient.cs) from a data folder: store/ holds one licence XML file a
 * licence, service.log the error log, proxy.txt the proxy settings.
 * It holds no signing key, so it verifies and activates nothing: every licence is invalid and not
 * activated, and whatever needs the online licence server (activate, deactivate, download, test
 * connection, reactivation) is refused with its error code.
 * Usage: LicenseService.exe DATA_FOLDER [PORT] [--restricted]
 */
using System;
using System.Collections.Generic;
using System.IO;
using System.IO.Compression;
using System.Linq;
using System.Net;
using System.Net.NetworkInformation;
using System.Net.Sockets;
using System.Security.Cryptography;
using System.Text;
using System.Threading;
using System.Xml.Linq;
using ZenriLio;

namespace LicenseService
{
    class ServiceException : Exception
    {
        public ErrorCode Code;
        public ServiceException(ErrorCode code) { Code = code; }
    }

    class Program
    {
        const string EOF = "<EOF>";
        static string dataDir, storeDir, logFile, proxyFile;
        static int port = 8024, clients;
        static bool restricted;
        static readonly object sync = new object();
        static readonly string[] adminCommands = { "LOAD", "IMPORT", "IMPORTMOVING", "REACTIVATION", "EXPORT", "EXPORTOEM", "EXPORTMOVING",
            "ACTIVATE", "DEACTIVATE", "REMOVE", "DOWNLOAD", "UNLOCK", "SETPROXY", "CLEARLOG" };

        static int Main(string[] args)
        {
            if (args.Length < 1)
            {
                Console.Error.WriteLine("usage: LicenseService.exe DATA_FOLDER [PORT] [--restricted]");
                return 2;
            }
            dataDir = Path.GetFullPath(args[0]);
            storeDir = Path.Combine(dataDir, "store");
            logFile = Path.Combine(dataDir, "service.log");
            proxyFile = Path.Combine(dataDir, "proxy.txt");
            Directory.CreateDirectory(storeDir);
            if (args.Length > 1 && args[1] != "--restricted")
                port = int.Parse(args[1]);
            restricted = args.Contains("--restricted");
            var listener = new TcpListener(IPAddress.Loopback, port);
            try
            {
                listener.Start();
            }
            catch (SocketException)
            {
                Console.Error.WriteLine(ErrorCode.PortAlreadyInUse.ToErrorString());
                return 1;
            }
            Console.WriteLine("License manager service stand-in listening on 127.0.0.1:{0}, data in {1}", port, dataDir);
            while (true)
            {
                var client = listener.AcceptTcpClient();
                new Thread(() => Serve(client)) { IsBackground = true }.Start();
            }
        }

        static void Serve(TcpClient client)
        {
            Interlocked.Increment(ref clients);
            try
            {
                using (client)
                {
                    var stream = client.GetStream();
                    var pending = new StringBuilder();
                    var buffer = new byte[4096];
                    bool first = true;
                    int read;
                    while ((read = stream.Read(buffer, 0, buffer.Length)) > 0)
                    {
                        pending.Append(Encoding.UTF8.GetString(buffer, 0, read));
                        int end;
                        while ((end = pending.ToString().IndexOf(EOF)) >= 0)
                        {
                            string request = pending.ToString(0, end);
                            pending.Remove(0, end + EOF.Length);
                            string reply = Answer(request, first);
                            first = false;
                            var bytes = Encoding.UTF8.GetBytes(reply);
                            stream.Write(bytes, 0, bytes.Length);
                        }
                    }
                }
            }
            catch (IOException)
            {
            }
            finally
            {
                Interlocked.Decrement(ref clients);
            }
        }

        static string Answer(string request, bool first)
        {
            var parts = request.Split('|');
            string command = parts[0];
            try
            {
                var args = parts.Skip(1).Select(a => Encoding.UTF8.GetString(Convert.FromBase64String(a))).ToArray();
                if (first != (command == "SL"))
                    throw new ServiceException(first ? ErrorCode.FirstCommandIsNotSL : ErrorCode.SLIsNotFirstCommand);
                if (restricted && adminCommands.Contains(command))
                    throw new ServiceException(ErrorCode.InvalidCommandInRestrictedMode);
                lock (sync)
                    return Run(command, args) + EOF;
            }
            catch (Exception e)
            {
                var code = e is ServiceException ? ((ServiceException)e).Code : ErrorCode.UnknownError;
                lock (sync)
                    File.AppendAllText(logFile, string.Format("{0:u} {1}: {2}{3}", DateTime.Now, command, code, Environment.NewLine));
                return code.ToErrorString();
            }
        }

        static string Run(string command, string[] args)
        {
            switch (command)
            {
                case "SL": return "OK";
                case "VERSION": return "1.0 (stand-in)";
                case "ADMIN": return restricted ? "0" : "1";
                case "CLIENTS": return clients.ToString();
                case "HWFP": return Hash(Environment.MachineName + MacAddress());
                case "DEPLOYMENTID": return Hash("deployment " + Environment.MachineName + storeDir);
                case "ENCRYPTKEY": return Hash(args[0]);
                case "LIST": return string.Join("\n", Licenses().Select(Describe));
                case "INFO": return Describe(Find(args[0]));
                case "FEATURES": return string.Join("\n", Features(Find(args[0])));
                case "PAGECOUNT": return PageCount(Find(args[0])).ToString();
                case "USAGE":
                    var usage = Find(args[0]);
                    return string.Format("\t{0}\t0\t{1}", PageCount(usage), (string)usage.Element("Model"));
                case "XML": return File.ReadAllText(PathOf(Find(args[0])));
                case "LOAD": return Add(args[0]);
                case "IMPORT": return string.Join("\n", args.Select(Add));
                case "IMPORTMOVING":
                    // Moved licences must be activated again for this machine, which needs the
                    // online licence server.
                    return (int)ErrorCode.RequestReactivationPackage + "\n" + string.Join("\n", args.Select(Add));
                case "REMOVE":
                    File.Delete(PathOf(Find(args[0], ErrorCode.CouldntRemoveLicense)));
                    return "OK";
                case "EXPORT": return Export(args, "FullPackage", false);
                case "EXPORTOEM": return Export(new[] { args[0], "1" }.Concat(args.Skip(1)).ToArray(), "OemTransferPackage", true);
                case "EXPORTMOVING": return Export(args, "TransferPackage", true);
                case "ACTIVATE": case "REACTIVATION": throw new ServiceException(ErrorCode.ActivatingLicenseFailed);
                case "DEACTIVATE": Find(args[0]); throw new ServiceException(ErrorCode.NotYetActivated);
                case "UNLOCK": Find(args[0]); throw new ServiceException(ErrorCode.NotYetActivated);
                case "DOWNLOAD": throw new ServiceException(args[0].Trim().Length == 0 ? ErrorCode.InvalidSerial : ErrorCode.DownloadingLicenseFailed);
                case "TESTCONNECTION": throw new ServiceException(ErrorCode.TestConnectionFailed);
                case "READLOG": return File.Exists(logFile) ? File.ReadAllText(logFile) : "";
                case "CHECKLOG": return File.Exists(logFile) && new FileInfo(logFile).Length > 0 ? "1" : "0";
                case "CLEARLOG": File.WriteAllText(logFile, ""); return "OK";
                case "NLCLCFG": return string.Format("SERVER={0}\nPORT={1}", Dns.GetHostName(), port);
                case "GETPROXY": return File.Exists(proxyFile) ? File.ReadAllText(proxyFile) : "\n\n\n";
                case "SETPROXY":
                    if (args.Length != 4)
                        throw new ServiceException(ErrorCode.CouldntSetProxySettings);
                    File.WriteAllText(proxyFile, string.Join("\n", args));
                    return "OK";
                case "REPORT": return Report(args[0]);
                default: throw new ServiceException(ErrorCode.UnknownCommand);
            }
        }

        static string Hash(string text)
        {
            using (var sha = SHA256.Create())
                return BitConverter.ToString(sha.ComputeHash(Encoding.UTF8.GetBytes(text)), 0, 12);
        }

        static string MacAddress()
        {
            var nic = NetworkInterface.GetAllNetworkInterfaces().FirstOrDefault(n => n.NetworkInterfaceType != NetworkInterfaceType.Loopback);
            return nic == null ? "" : nic.GetPhysicalAddress().ToString();
        }

        static IEnumerable<XElement> Licenses()
        {
            foreach (var file in Directory.GetFiles(storeDir, "*.xml").OrderBy(f => f))
            {
                XElement license;
                try
                {
                    license = XElement.Load(file);
                }
                catch (Exception)
                {
                    continue;
                }
                yield return license;
            }
        }

        static XElement Find(string serial, ErrorCode notFound = ErrorCode.InvalidSerial)
        {
            var license = Licenses().FirstOrDefault(l => (string)l.Element("Serial") == serial);
            if (license == null)
                throw new ServiceException(notFound);
            return license;
        }

        static string PathOf(XElement license)
        {
            return Path.Combine(storeDir, (string)license.Element("Serial") + ".xml");
        }

        static List<string> Features(XElement license)
        {
            return license.Elements("Features").Elements("Feature").Select(f => f.Value).ToList();
        }

        static long PageCount(XElement license)
        {
            var pages = Features(license).FirstOrDefault(f => f.StartsWith("PP#") || f.StartsWith("PPM#"));
            return pages == null ? 0 : long.Parse(pages.Substring(pages.IndexOf('#') + 1));
        }

        /// <summary>
        /// The fields of LicenseManagerClient.LicenseInfo in its order, tab-separated.
        /// </summary>
        static string Describe(XElement l)
        {
            var features = Features(l);
            bool nonoem = !(bool)l.Element("OEM"), cloud = (string)l.Element("Model") == "Cloud";
            Func<bool, string> flag = b => b ? "1" : "0";
            return string.Join("\t", (string)l.Element("Serial"), (string)l.Element("SKU"), (string)l.Element("Type"), "",
                (string)l.Element("Expiration"), PathOf(l), "", (string)l.Element("Product"), (string)l.Element("Version"),
                flag(false), flag(false), flag(nonoem), flag(cloud), flag(nonoem && !cloud),
                flag(features.Any(f => f.StartsWith("PP#"))), flag(features.Any(f => f.StartsWith("PPM#"))));
        }

        static string Add(string xml)
        {
            XElement license;
            try
            {
                license = XElement.Parse(xml);
                Describe(license);
            }
            catch (Exception)
            {
                throw new ServiceException(ErrorCode.ImportedLicenseFileCorrupt);
            }
            if (File.Exists(PathOf(license)))
                throw new ServiceException(ErrorCode.ImportedLicenseAlreadyInStore);
            license.Save(PathOf(license));
            return (string)license.Element("Serial");
        }

        /// <summary>
        /// args: target path, OEM flag, key, serials. Writes the package layout that
        /// ZenriLio.PackageContents reads. OEM and moving packages hold activated licences only.
        /// </summary>
        static string Export(string[] args, string type, bool needsActivation)
        {
            var licenses = args.Skip(3).Select(s => Find(s)).ToList();
            if (needsActivation)
                throw new ServiceException(ErrorCode.NotYetActivated);
            File.Delete(args[0]);
            using (var zip = ZipFile.Open(args[0], ZipArchiveMode.Create))
            {
                using (var manifest = new StreamWriter(zip.CreateEntry("manifest.txt").Open()))
                    manifest.Write("type={0}\nversion=1\nkey={1}\n", type, args[2]);
                foreach (var license in licenses)
                    zip.CreateEntryFromFile(PathOf(license), Path.GetFileName(PathOf(license)));
            }
            return "OK";
        }

        static string Report(string directory)
        {
            File.WriteAllLines(Path.Combine(directory, "licenses.csv"), new[] { "Serial,SKU,Product,Version,Type,Expiration,Activated" }
                .Concat(Licenses().Select(l => string.Join(",", (string)l.Element("Serial"), (string)l.Element("SKU"), (string)l.Element("Product"),
                    (string)l.Element("Version"), (string)l.Element("Type"), (string)l.Element("Expiration"), "no"))));
            File.WriteAllText(Path.Combine(directory, "errorlog.txt"), File.Exists(logFile) ? File.ReadAllText(logFile) : "");
            return "OK";
        }
    }
}
