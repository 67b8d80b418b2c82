/*
 * Runs the licence service program as a child process for the tests of the "service" collection.
 * It uses a new temporary data folder seeded from the sample store, and on Dispose it stops the
 * process and deletes the folder. Start waits until the port accepts a TCP connection, so callers
 * may connect as soon as it returns. Stop kills the process and waits for it to exit, after which
 * Start may be called again. Test parallelization is off for the assembly, so only one test talks
 * to the service at a time.
 */
using System;
using System.Configuration;
using System.Diagnostics;
using System.IO;
using System.Net.Sockets;
using System.Threading;
using NLT;
using Xunit;

[assembly: CollectionBehavior(DisableTestParallelization = true)]

namespace NLT.Tests
{
    /// <summary>
    /// Runs the licence manager service stand-in from stubs/ on a copy of its sample store, on the
    /// port that this project's App.config names.
    /// </summary>
    public sealed class ServiceFixture : IDisposable
    {
        public static readonly int Port = int.Parse(ConfigurationManager.AppSettings["ServicePort"]);
        public readonly string DataFolder = Path.Combine(Path.GetTempPath(), "nlt-tests-" + Guid.NewGuid().ToString("N"));
        private readonly string m_service;
        private Process m_process;

        public ServiceFixture()
        {
            var output = new DirectoryInfo(AppDomain.CurrentDomain.BaseDirectory);
            var root = output;
            // Walks up from the test output folder to the first folder that contains stubs. The
            // service binary is then expected under the same last two folder names; for output
            // ending in Debug\net48 that is
            // stubs\LicenseService\bin\Debug\net48\LicenseService.exe.
            while (!Directory.Exists(Path.Combine(root.FullName, "stubs")))
                root = root.Parent;
            var stub = Path.Combine(root.FullName, "stubs", "LicenseService");
            m_service = Path.Combine(stub, "bin", output.Parent.Name, output.Name, "LicenseService.exe");
            Directory.CreateDirectory(Path.Combine(DataFolder, "store"));
            foreach (var file in Directory.GetFiles(Path.Combine(stub, "sample-data", "store")))
                File.Copy(file, StorePath(Path.GetFileNameWithoutExtension(file)));
            Start();
        }

        public string StorePath(string serial)
        {
            return Path.Combine(DataFolder, "store", serial + ".xml");
        }

        public void Start()
        {
            // Under Mono the executable is started through the mono command with its path as the
            // first argument; elsewhere it runs directly. No --restricted flag is passed, so the
            // service accepts admin commands.
            bool mono = Type.GetType("Mono.Runtime") != null;
            var arguments = string.Format("\"{0}\" {1}", DataFolder, Port);
            m_process = Process.Start(new ProcessStartInfo(mono ? "mono" : m_service, mono ? "\"" + m_service + "\" " + arguments : arguments)
            {
                UseShellExecute = false,
                RedirectStandardOutput = true,
            });
            for (int attempt = 0; ; attempt++)
            {
                try
                {
                    new TcpClient("localhost", Port).Close();
                    return;
                }
                catch (SocketException)
                {
                    // This allows 101 connection attempts 100 ms apart, about ten seconds in all,
                    // and rethrows at once if the process has already exited.
                    if (attempt == 100 || m_process.HasExited)
                        throw;
                    Thread.Sleep(100);
                }
            }
        }

        public void Stop()
        {
            m_process.Kill();
            m_process.WaitForExit();
        }

        /// <summary>
        /// A client connected as MainForm connects it, with the store read.
        /// </summary>
        public LicenseManagerClient Connect()
        {
            // If connecting fails, Init's status text becomes the assertion message.
            var client = new LicenseManagerClient(null);
            string status;
            Assert.True(client.Init(out status), status);
            client.ReadLicenseDataFromStore();
            return client;
        }

        public void Dispose()
        {
            Stop();
            Directory.Delete(DataFolder, true);
        }
    }

    [CollectionDefinition("service")]
    public class ServiceCollection : ICollectionFixture<ServiceFixture>
    {
    }
}
