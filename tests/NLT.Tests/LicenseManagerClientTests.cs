/*
 * Exercises LicenseManagerClient calls against the local licence service that ServiceFixture runs
 * on a copy of its sample store, checking both what the client returns and the files the service
 * leaves behind. Every test connects a new client through ServiceFixture.Connect, which has
 * already read the store. One fixture is shared by the whole "service" collection, so changes to
 * the store last from one test to the next. Each test that writes to the store therefore uses TST
 * serials that no other test in the document touches.
 */
using System.Collections.Generic;
using System.IO;
using System.Linq;
using Xunit;
using ZenriLio;

namespace NLT.Tests
{
    /// <summary>
    /// The jobs that MainForm hands to its LicenseManagerClient, against the service stand-in.
    /// </summary>
    [Collection("service")]
    public class LicenseManagerClientTests
    {
        private readonly ServiceFixture m_service;

        public LicenseManagerClientTests(ServiceFixture service)
        {
            m_service = service;
        }

        /// <summary>
        /// Files go into the fixture's data folder, which the fixture deletes as a whole on
        /// Dispose, so these tests do not delete them.
        /// </summary>
        private string TempPath(string name)
        {
            return Path.Combine(m_service.DataFolder, name);
        }

        [Fact]
        public void ExportForManualActivationWritesAPackageThatLoadReadsBack()
        {
            var client = m_service.Connect();
            var path = TempPath("manual.zip");
            // For a non-OEM export the service first looks up every serial and then writes a zip.
            // The zip holds a manifest.txt with type FullPackage and version 1, plus one
            // <serial>.xml entry per serial. That is why Packages.Read finds SDK-3002 as the only
            // key.
            Assert.True(client.ExportLicenses(new List<string> { "SDK-3002" }, path, false, client.GetHardwarefingerprint()));

            bool supported;
            var contents = Packages.Read(path, out supported);
            Assert.True(supported);
            Assert.Equal(PackageContentType.FullPackage, contents.ContentType);
            Assert.Equal(new[] { "SDK-3002" }, contents.Licenses.Keys);

            // SDK-3002 is still in the store, so the service refuses to load it with
            // ImportedLicenseAlreadyInStore, which the client reports as an empty serial. Once the
            // store file is deleted, the same XML loads and its serial comes back.
            Assert.Equal("", client.LoadLicense(contents.Licenses.Values.First()));
            File.Delete(m_service.StorePath("SDK-3002"));
            Assert.Equal("SDK-3002", client.LoadLicense(contents.Licenses.Values.First()));
            // An unknown serial makes the service's Find fail with InvalidSerial before any zip is
            // opened, so the export reports false.
            Assert.False(client.ExportLicenses(new List<string> { "NONE-0000" }, TempPath("none.zip"), false, ""));
        }

        [Fact]
        public void RemoveHandsOverTheLicenceFileAndDeletesItFromTheStore()
        {
            var client = m_service.Connect();
            // The licence is written straight into the store folder, bypassing LOAD. The client
            // only knows about it after ReadLicenseDataFromStore reads the store again.
            File.WriteAllText(m_service.StorePath("TST-9002"), Packages.License("TST-9002"));
            client.ReadLicenseDataFromStore();

            Assert.Contains("<Serial>TST-9002</Serial>", client.GetXMLContentFromService("TST-9002"));
            Assert.True(client.RemoveLicense("TST-9002"));
            Assert.False(File.Exists(m_service.StorePath("TST-9002")));
            // The second removal finds no file, so the service's lookup fails with
            // CouldntRemoveLicense and the client returns false. The list is then reread so the
            // client's view no longer holds the serial.
            Assert.False(client.RemoveLicense("TST-9002"));
            client.ReadLicenseDataFromStore();
            Assert.Null(client.FindLicenceInfo("TST-9002"));
        }

        [Fact]
        public void OemTransferPackageIsImportedAndMovingPackageAsksForReactivation()
        {
            var client = m_service.Connect();
            bool registered, supported;
            // Packages.Write gives both licences of the OEM package the same content apart from
            // the serial. ImportPackage is expected to add both of them and report them as
            // registered.
            var oem = Packages.Read(Packages.Write(TempPath("oem.lcxz"), "OemTransferPackage", 1, "TST-9003", "TST-9004"), out supported);
            Assert.Equal(new[] { "TST-9003", "TST-9004" }, client.ImportPackage(oem, out registered));
            Assert.True(registered);

            ErrorCode result;
            var moving = Packages.Read(Packages.Write(TempPath("moving.lcxp"), "TransferPackage", 1, "TST-9005"), out supported);
            // The service stores moved licences but puts the RequestReactivationPackage code at
            // the head of its answer, and the client passes that code back in result.
            Assert.Equal(new[] { "TST-9005" }, client.ImportLicensesFromMoving(moving, out result));
            Assert.Equal(ErrorCode.RequestReactivationPackage, result);
            // The service refuses ACTIVATE and REACTIVATION alike with ActivatingLicenseFailed, so
            // no reactivation package can be built.
            Assert.False(client.CreateReactivationPackage(moving, TempPath("reactivation.lcxp"), out result));
            Assert.Equal(ErrorCode.ActivatingLicenseFailed, result);
        }

        [Fact]
        public void WhatNeedsTheOnlineLicenceServerIsRefusedAndLogged()
        {
            var client = m_service.Connect();
            // Clearing first means the log read at the end holds only the errors caused in this
            // test.
            client.ClearLog();

            Assert.False(client.ActivateLicense("SRV-1001", client.GetHardwarefingerprint()));
            // DOWNLOAD fails with DownloadingLicenseFailed for a serial and with InvalidSerial for
            // an empty or blank one. The client turns both into an empty string.
            Assert.Equal("", client.DownloadLicense("SRV-9999"));
            Assert.Equal("", client.DownloadLicense(""));
            // OEM and moving exports look up every serial and then fail with NotYetActivated
            // before the target file is deleted or created, so neither file exists afterwards.
            Assert.False(client.ExportOEMLicenses(new List<string> { "SDK-3001" }, TempPath("oem-export.lcxz"), client.EncryptKey("key")));
            Assert.False(client.ExportLicensesForMoving(new List<string> { "SRV-1001" }, TempPath("move.lcxp"), false, ""));
            Assert.False(File.Exists(TempPath("oem-export.lcxz")) || File.Exists(TempPath("move.lcxp")));
            Assert.Equal(ErrorCode.TestConnectionFailed, client.TestConnection());
            // UNLOCK finds the serial and then refuses with NotYetActivated.
            Assert.False(client.FindLicenceInfo("SRV-1001").activated || client.UnlockLicense("SRV-2001"));

            Assert.True(client.CheckLog());
            var log = client.ReadLog();
            // The service appends each failed request to service.log with its ErrorCode name, so
            // each of these names appears once the refusals above have run.
            foreach (var code in new[] { ErrorCode.ActivatingLicenseFailed, ErrorCode.DownloadingLicenseFailed, ErrorCode.InvalidSerial, ErrorCode.NotYetActivated })
                Assert.Contains(code.ToString(), log);
        }

        [Fact]
        public void ReportAndNlclCfgAreWritten()
        {
            var client = m_service.Connect();
            var reports = Directory.CreateDirectory(TempPath("reports")).FullName;
            // REPORT writes licenses.csv (a header, then one row per stored licence starting with
            // its serial) and errorlog.txt into the given folder.
            client.GetReportFiles(reports);
            Assert.Contains(File.ReadAllLines(Path.Combine(reports, "licenses.csv")), l => l.StartsWith("SRV-1001,"));

            // NLCLCFG answers SERVER= with the host name and PORT= with the port the service was
            // started on. The fixture takes that port from App.config.
            Assert.Contains("PORT=" + ServiceFixture.Port, client.CreateNLCLcfg());
        }

        [Fact]
        public void UsageOfAPageCountLicenceHasItsPagesAndModel()
        {
            // USAGE answers a tab, then the page count from the first PP# or PPM# feature, then 0,
            // then the Model element. The client is expected to turn this into PageCount 5000,
            // Model Cloud and no activation date.
            var usage = m_service.Connect().GetUsageInfo("SRV-2001");
            Assert.Equal(5000, usage.PageCount);
            Assert.Equal(ZenriLio.Service.Repository.LicenseModel.Cloud, usage.Model);
            Assert.Null(usage.ActivationDate);
        }
    }
}
