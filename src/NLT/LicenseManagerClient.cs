/*
 * Talks to the local license manager service over TCP. A request is the command name followed by
 * its arguments, each as "|" and the UTF-8 text in base64, and ends in <EOF>; the first request
 * of a connection is SL. A reply is OK<EOF>, data ending in <EOF>, or ERROR:n<EOF>. Lists come
 * one item a line, a licence as tab-separated fields. The licences read from the store are kept
 * here so that MainForm can browse them by product and version without asking again.
 */
using System;
using System.Collections.Generic;
using System.Configuration;
using System.Linq;
using System.Net.Sockets;
using System.Text;
using ZenriLio;

namespace NLT
{
    public class LicenseManagerClient
    {
        /// <summary>
        /// One licence as parsed from a tab-separated reply line; the strings are kept as the
        /// service sends them, and each flag is true only when its field is exactly "1".
        /// </summary>
        public class LicenseInfo
        {
            /// <summary>
            /// Filled by position from fields 0 to 8 of the line, in this order.
            /// </summary>
            public string sn, sku, type, activation, expiration, filepath, nodeID, product, version;
            /// <summary>
            /// Filled from fields 9 to 15, in this order.
            /// </summary>
            public bool valid, activated, nonoem, cloud, fixedVolume, pp, ppm;
        }

        /// <summary>
        /// Ends every request and reply; Call cuts it off the reply it returns.
        /// </summary>
        private const string EOF = "<EOF>";
        private readonly MainForm m_owner;
        /// <summary>
        /// Null while not connected; Call checks it before each request, so any call after
        /// EndConnection or a failed Init throws ConnectionError.
        /// </summary>
        private TcpClient m_tcp;
        private NetworkStream m_stream;
        /// <summary>
        /// The licence cache that the Get and Find methods read; only ReadLicenseDataFromStore
        /// replaces it and only UpdateLicenseInfo edits it.
        /// </summary>
        private List<LicenseInfo> m_licenses = new List<LicenseInfo>();

        public LicenseManagerClient(MainForm owner)
        {
            m_owner = owner;
        }

        public bool Init(out string status)
        {
            // Host and port come from the app settings, with localhost and 8024 as fallbacks; a
            // ServicePort that is no integer throws here, outside the try, so Init then throws
            // instead of returning false.
            string host = ConfigurationManager.AppSettings["ServiceHost"] ?? "localhost";
            int port = int.Parse(ConfigurationManager.AppSettings["ServicePort"] ?? "8024");
            try
            {
                m_tcp = new TcpClient(host, port);
                m_stream = m_tcp.GetStream();
                // An ERROR reply or a lost connection on SL lands in the catch, so Init returns
                // false with the reason in status rather than failing on a later request.
                Call("SL");
                status = string.Format("License manager service on {0}:{1}", host, port);
                return true;
            }
            catch (Exception e)
            {
                // Closes a socket that did open before SL failed and resets m_tcp, so later calls
                // throw ConnectionError.
                EndConnection();
                status = string.Format("Could not connect to the license manager service on {0}:{1}: {2}", host, port, e.Message);
                return false;
            }
        }

        public void EndConnection()
        {
            // Calling it again, or before Init, does nothing more, since m_tcp is then null.
            if (m_tcp != null)
                m_tcp.Close();
            m_tcp = null;
        }

        /// <summary>
        /// Sends one request and returns the reply without its EOF; an ERROR:n reply, or a lost
        /// connection, throws ErrorCodeException.
        /// </summary>
        private string Call(string command, params string[] args)
        {
            if (m_tcp == null)
                throw new ErrorCodeException(ErrorCode.ConnectionError);
            // Each argument becomes "|" plus the base64 of its UTF-8 bytes, with null counted as
            // empty: Call("ACTIVATE", "AB", null) sends ACTIVATE|QUI=|<EOF>.
            var request = new StringBuilder(command);
            foreach (var arg in args)
                request.Append('|').Append(Convert.ToBase64String(Encoding.UTF8.GetBytes(arg ?? "")));
            request.Append(EOF);
            var bytes = Encoding.UTF8.GetBytes(request.ToString());
            m_stream.Write(bytes, 0, bytes.Length);

            // Bytes gather in a list and the whole reply is decoded again after each read, so a
            // multi-byte character split across two reads is only judged once it is complete.
            var reply = new List<byte>();
            var buffer = new byte[4096];
            while (!Encoding.UTF8.GetString(reply.ToArray()).EndsWith(EOF))
            {
                int read = m_stream.Read(buffer, 0, buffer.Length);
                // Read returns 0 once the service closes the stream, so a reply cut off before
                // <EOF> throws ConnectionClosedTooEarly instead of looping forever.
                if (read == 0)
                    throw new ErrorCodeException(ErrorCode.ConnectionClosedTooEarly);
                reply.AddRange(buffer.Take(read));
            }
            string text = Encoding.UTF8.GetString(reply.ToArray());
            // The full reply, <EOF> included, goes to ErrorCodeParser; any code but OK throws, so
            // every value returned below comes from a reply that parsed as OK.
            ErrorCode code = ErrorCodeParser.FromString(text);
            if (code != ErrorCode.OK)
                throw new ErrorCodeException(code);
            // Only <EOF> is removed: "OK<EOF>" returns "OK", and the result is never null.
            return text.Substring(0, text.Length - EOF.Length);
        }

        private static List<string> Lines(string reply)
        {
            // Empty items are dropped, so a trailing newline or an empty reply adds no entry; '\r'
            // is not removed, so lines ending in "\r\n" keep it.
            return reply.Split(new[] { '\n' }, StringSplitOptions.RemoveEmptyEntries).ToList();
        }

        private static LicenseInfo ParseLicense(string line)
        {
            // Needs at least 16 fields; a shorter line throws IndexOutOfRangeException, which the
            // Try around each caller turns into its failure value.
            var f = line.Split('\t');
            return new LicenseInfo
            {
                sn = f[0], sku = f[1], type = f[2], activation = f[3], expiration = f[4], filepath = f[5],
                nodeID = f[6], product = f[7], version = f[8], valid = f[9] == "1", activated = f[10] == "1",
                nonoem = f[11] == "1", cloud = f[12] == "1", fixedVolume = f[13] == "1", pp = f[14] == "1", ppm = f[15] == "1",
            };
        }

        /// <summary>
        /// Runs a call whose failure the caller sees as a plain result: false, "", null.
        /// </summary>
        private static T Try<T>(Func<T> call, T onError)
        {
            // Every exception is swallowed, ErrorCodeException included, so callers cannot tell
            // which error happened.
            try
            {
                return call();
            }
            catch (Exception)
            {
                return onError;
            }
        }

        public int ReadLicenseDataFromStore()
        {
            // Replaces the cache as a whole: one unparsable line or a failed LIST leaves it empty
            // and returns 0, so a count of 0 does not tell an empty store from an error.
            m_licenses = Try(() => Lines(Call("LIST")).Select(ParseLicense).ToList(), new List<LicenseInfo>());
            return m_licenses.Count;
        }

        public List<string> GetProductList()
        {
            return m_licenses.Select(l => l.product).Distinct().OrderBy(p => p).ToList();
        }

        public List<string> GetVersionList(string product)
        {
            // Versions sort as strings, not as numbers, so "10" comes before "9".
            return m_licenses.Where(l => l.product == product).Select(l => l.version).Distinct().OrderBy(v => v).ToList();
        }

        public List<LicenseInfo> GetLicenseList(string product, string version)
        {
            // Both values must match exactly; the result is a new list, so adding or removing
            // items in it leaves the cache unchanged.
            return m_licenses.Where(l => l.product == product && l.version == version).ToList();
        }

        public LicenseInfo GetFirstLicense()
        {
            // Null when the cache is empty; after UpdateLicenseInfo the first licence can change,
            // because an updated licence moves to the end.
            return m_licenses.FirstOrDefault();
        }

        public LicenseInfo FindLicenceInfo(string serial)
        {
            return m_licenses.FirstOrDefault(l => l.sn == serial);
        }

        /// <summary>
        /// Reads one licence again from the service and replaces or adds it in the list.
        /// </summary>
        public LicenseInfo UpdateLicenseInfo(string serial)
        {
            // A failed call or an unparsable reply returns null and leaves the cache as it was.
            var info = Try(() => ParseLicense(Call("INFO", serial)), null);
            if (info != null)
            {
                // Removing every match before adding keeps at most one entry for the serial.
                m_licenses.RemoveAll(l => l.sn == serial);
                m_licenses.Add(info);
            }
            return info;
        }

        public List<string> GetFeatureList(string serial)
        {
            // An empty list stands both for no features and for a failed call.
            return Try(() => Lines(Call("FEATURES", serial)), new List<string>());
        }

        public string GetPageCount(string serial)
        {
            return Try(() => Call("PAGECOUNT", serial), "");
        }

        /// <summary>
        /// First line: activation date (empty when not activated), page count, used page count and
        /// model; then one line a period.
        /// </summary>
        public ZenriLio.Service.Repository.DataObjects.License GetUsageInfo(string serial)
        {
            return Try(() =>
            {
                // Every later line is one period with the fields PeriodId, LicenseId, start, end,
                // page count, used page count and state.
                var lines = Lines(Call("USAGE", serial)).Select(l => l.Split('\t')).ToList();
                var head = lines[0];
                return new ZenriLio.Service.Repository.DataObjects.License
                {
                    ActivationDate = head[0].Length > 0 ? DateTime.Parse(head[0]) : (DateTime?)null,
                    PageCount = long.Parse(head[1]),
                    UsedPageCount = long.Parse(head[2]),
                    Model = (ZenriLio.Service.Repository.LicenseModel)Enum.Parse(typeof(ZenriLio.Service.Repository.LicenseModel), head[3]),
                    Periods = lines.Skip(1).Select(p => new ZenriLio.Service.Repository.DataObjects.Period
                    {
                        PeriodId = long.Parse(p[0]), LicenseId = p[1], PeriodStart = DateTime.Parse(p[2]), PeriodEnd = DateTime.Parse(p[3]),
                        PeriodPageCount = long.Parse(p[4]), UsedPeriodPageCount = long.Parse(p[5]),
                        State = (ZenriLio.Service.Repository.DataObjects.PeriodState)Enum.Parse(typeof(ZenriLio.Service.Repository.DataObjects.PeriodState), p[6]),
                    }).ToList(),
                };
            }, null);
        }

        public string GetClientCount()
        {
            return Try(() => Call("CLIENTS"), "");
        }

        public string GetHardwarefingerprint()
        {
            return Try(() => Call("HWFP"), "");
        }

        public string GetDeploymentId()
        {
            return Try(() => Call("DEPLOYMENTID"), null);
        }

        public bool CheckAdministratorMode()
        {
            // False both when the reply is anything but "1" and when the call fails.
            return Try(() => Call("ADMIN") == "1", false);
        }

        public string GetServiceVersion()
        {
            // Null on failure, which AboutBox tests for to show its not-connected text.
            return Try(() => Call("VERSION"), null);
        }

        /// <summary>
        /// Returns the serial of the loaded licence, or "" when the service refused it.
        /// </summary>
        public string LoadLicense(string licenseXml)
        {
            return Try(() => Call("LOAD", licenseXml), "");
        }

        public string DownloadLicense(string serial)
        {
            return Try(() => Call("DOWNLOAD", serial), "");
        }

        public List<string> ImportPackage(PackageContents package, out bool registered)
        {
            // Each licence XML text goes as its own argument, in the dictionary's order;
            // registered is false only when the call failed, and the list is then empty.
            var serials = Try(() => Lines(Call("IMPORT", package.Licenses.Values.ToArray())), null);
            registered = serials != null;
            return serials ?? new List<string>();
        }

        /// <summary>
        /// The reply's first line is the outcome's code, the rest the serials added to the store.
        /// </summary>
        public List<string> ImportLicensesFromMoving(PackageContents package, out ErrorCode result)
        {
            try
            {
                // Only ErrorCodeException is caught here; a stream error, an empty reply or a
                // first line that is no integer throws to the caller.
                var lines = Lines(Call("IMPORTMOVING", package.Licenses.Values.ToArray()));
                // For example, the reply "0\nSN1\nSN2" sets result to the code numbered 0 and
                // returns SN1 and SN2.
                result = (ErrorCode)int.Parse(lines[0]);
                return lines.Skip(1).ToList();
            }
            catch (ErrorCodeException e)
            {
                result = e.Code;
                return new List<string>();
            }
        }

        public bool CreateReactivationPackage(PackageContents package, string path, out ErrorCode result)
        {
            // The target path goes first, then each licence XML text; CodeOf keeps the service's
            // error code, which Try would lose.
            result = CodeOf(() => Call("REACTIVATION", new[] { path }.Concat(package.Licenses.Values).ToArray()));
            return result == ErrorCode.OK;
        }

        public bool ExportLicenses(List<string> serials, string path, bool oem, string key)
        {
            // Arguments go by position: path, "1" or "0" for oem, key, then the serials; the
            // result is true whenever Call returns, since Call never returns null.
            return Try(() => Call("EXPORT", new[] { path, oem ? "1" : "0", key }.Concat(serials).ToArray()) != null, false);
        }

        public bool ExportOEMLicenses(List<string> serials, string path, string key)
        {
            return Try(() => Call("EXPORTOEM", new[] { path, key }.Concat(serials).ToArray()) != null, false);
        }

        public bool ExportLicensesForMoving(List<string> serials, string path, bool oem, string key)
        {
            return Try(() => Call("EXPORTMOVING", new[] { path, oem ? "1" : "0", key }.Concat(serials).ToArray()) != null, false);
        }

        /// <summary>
        /// Not wrapped in Try: this method and the later ones that call Call directly pass
        /// ErrorCodeException, or any exception from the stream, on to their caller.
        /// </summary>
        public string EncryptKey(string key)
        {
            return Call("ENCRYPTKEY", key);
        }

        public bool ActivateLicense(string serial, string key)
        {
            return Try(() => Call("ACTIVATE", serial, key) != null, false);
        }

        public bool DeactivateLicense(string serial)
        {
            return Try(() => Call("DEACTIVATE", serial) != null, false);
        }

        public bool RemoveLicense(string serial)
        {
            return Try(() => Call("REMOVE", serial) != null, false);
        }

        public string GetXMLContentFromService(string serial)
        {
            return Call("XML", serial);
        }

        public bool UnlockLicense(string serial)
        {
            return Try(() => Call("UNLOCK", serial) != null, false);
        }

        public string ReadLog()
        {
            return Call("READLOG");
        }

        public void ClearLog()
        {
            Call("CLEARLOG");
        }

        public bool CheckLog()
        {
            // True only for the reply "1".
            return Call("CHECKLOG") == "1";
        }

        public string CreateNLCLcfg()
        {
            return Call("NLCLCFG");
        }

        public void GetReportFiles(string directory)
        {
            Call("REPORT", directory);
        }

        private static ErrorCode CodeOf(Action call)
        {
            try
            {
                call();
                return ErrorCode.OK;
            }
            catch (ErrorCodeException e)
            {
                return e.Code;
            }
            catch (Exception)
            {
                return ErrorCode.ConnectionError;
            }
        }

        /// <summary>
        /// Proxy settings as the service keeps them: address, port, user name and password.
        /// </summary>
        public ErrorCode GetProxySettings(out string[] settings)
        {
            string[] read = null;
            // read is set only when the call returns, so settings is null for every code but OK;
            // Split keeps empty fields so their positions stay fixed, and "host\n8080\n\n" gives
            // host, 8080 and two empty strings.
            var code = CodeOf(() => read = Call("GETPROXY").Split('\n'));
            settings = read;
            return code;
        }

        public ErrorCode SetProxySettings(string[] settings)
        {
            // Each setting is sent as its own argument, in the order given.
            return CodeOf(() => Call("SETPROXY", settings));
        }

        public ErrorCode TestConnection()
        {
            return CodeOf(() => Call("TESTCONNECTION"));
        }
    }
}
