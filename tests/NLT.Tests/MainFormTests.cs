/*
 * Opens MainForm and SettingsDialog against the running service and checks what they show. The
 * tests reach private controls, resources and handlers through reflection by member name: Field
 * reads a non-public instance field, Call invokes a non-public instance method, and Text looks a
 * string up in the form's m_ResMgr, so expected texts follow the resources. A form opened here
 * sees whatever the earlier tests of the shared collection left in the store. One test stops the
 * service and must start it again before it ends.
 */
using System.Drawing;
using System.IO;
using System.Linq;
using System.Reflection;
using System.Windows.Forms;
using Xunit;

namespace NLT.Tests
{
    /// <summary>
    /// The main window against the service stand-in; needs a display (Xvfb).
    /// </summary>
    [Collection("service")]
    public class MainFormTests
    {
        private readonly ServiceFixture m_service;

        public MainFormTests(ServiceFixture service)
        {
            m_service = service;
        }

        /// <summary>
        /// If no field has that name, GetField gives null and GetValue throws, so a renamed control
        /// fails the test with an exception rather than a failed assertion.
        /// </summary>
        private static T Field<T>(Form form, string name)
        {
            return (T)form.GetType().GetField(name, BindingFlags.NonPublic | BindingFlags.Instance).GetValue(form);
        }

        private static void Call(Form form, string name, params object[] args)
        {
            // Handlers invoked this way get null for both sender and event args.
            form.GetType().GetMethod(name, BindingFlags.NonPublic | BindingFlags.Instance).Invoke(form, args);
        }

        private static string Text(MainForm form, string resource)
        {
            return Field<System.Resources.ResourceManager>(form, "m_ResMgr").GetString(resource);
        }

        private static string[] Rows(MainForm form)
        {
            // An item's Text is its first column, which these tests compare with serials.
            return Field<ListView>(form, "listViewLicenses").Items.Cast<ListViewItem>().Select(i => i.Text).ToArray();
        }

        /// <summary>
        /// The main window as the program shows it; Mono's ListView keeps a selection only once
        /// its window exists.
        /// </summary>
        private static MainForm Open()
        {
            var form = new MainForm();
            form.Show();
            return form;
        }

        /// <summary>
        /// OCR Server with the last licence type, Fixed Volume.
        /// </summary>
        private static void ShowFixedVolumeServerLicences(MainForm form)
        {
            Field<ComboBox>(form, "cbxProducts").SelectedItem = "OCR Server";
            var types = Field<ComboBox>(form, "cbxLicenseType");
            // Items.Count - 1 picks the last entry whatever the number of types. With an empty box
            // it is -1, which leaves nothing selected.
            types.SelectedIndex = types.Items.Count - 1;
        }

        [Fact]
        public void OpensConnectedWithTheStoreAndTheFeaturesOfTheFirstLicence()
        {
            using (var form = Open())
            {
                // Constructing and showing the form is enough for it to connect and read the
                // store; the test makes no other call before these checks.
                Assert.Equal("Connected", Field<ToolStripStatusLabel>(form, "toolStripStatusLabel2").Text);
                Assert.NotEmpty(Field<TextBox>(form, "txtBoxHWFP").Text);
                Assert.Equal(new[] { "OCR SDK", "OCR Server" }, Field<ComboBox>(form, "cbxProducts").Items.Cast<string>());
                Assert.Equal(new[] { "SDK-3001" }, Rows(form));
                Assert.Equal(new[] { "Asian Engine", "M-Text Engine" }, Field<ListBox>(form, "listBoxFeatures").Items.Cast<string>());
                // SubItems[5] is the column expected to carry the IDS_ENTRY_INVALID text, because
                // the service marks no licence as valid.
                Assert.Equal(Text(form, "IDS_ENTRY_INVALID"), Field<ListView>(form, "listViewLicenses").Items[0].SubItems[5].Text);
            }
        }

        [Fact]
        public void LoadingAFullPackageAddsAndSelectsItsLicence()
        {
            var path = Packages.Write(Path.Combine(m_service.DataFolder, "load.zip"), "FullPackage", 1, "TST-9001");
            bool supported;
            var contents = Packages.Read(path, out supported);
            using (var form = Open())
            {
                // The licence that Packages writes is an OCR Server FixedVolume licence, so this
                // view is the one it belongs to and where the list can select it.
                ShowFixedVolumeServerLicences(form);
                Call(form, "loadLicense", contents);

                Assert.True(File.Exists(m_service.StorePath("TST-9001")));
                Assert.Equal(Text(form, "IDS_STS_LOAD_OK"), Field<ToolStripStatusLabel>(form, "toolStripStatusLabel1").Text);
                Assert.Equal("OCR Server", Field<ComboBox>(form, "cbxProducts").SelectedItem);
                Assert.Equal("TST-9001", Field<ListView>(form, "listViewLicenses").SelectedItems[0].Text);
            }
        }

        [Fact]
        public void MenusFollowTheSelectedLicences()
        {
            using (var form = Open())
            {
                ShowFixedVolumeServerLicences(form);
                var list = Field<ListView>(form, "listViewLicenses");
                // Single throws if the serial is missing or listed twice, so this view must hold
                // exactly one row for each of these serials.
                var evaluation = list.Items.Cast<ListViewItem>().Single(i => i.Text == "SRV-1002");
                var standard = list.Items.Cast<ListViewItem>().Single(i => i.Text == "SRV-1001");
                var activate = Field<ToolStripMenuItem>(form, "activateToolStripMenuItem");
                var moving = Field<ToolStripMenuItem>(form, "prepareLicensesForMovingToolStripMenuItem");
                var oem = Field<ToolStripMenuItem>(form, "exportOEMLicensesToolStripMenuItem");

                standard.Selected = true;
                evaluation.Selected = false;
                // UpdateMenuItems is called after each change so the menu states are computed from
                // the selection just set.
                Call(form, "UpdateMenuItems");
                Assert.True(activate.Enabled && moving.Enabled);
                Assert.False(oem.Enabled);

                evaluation.Selected = true;
                Call(form, "UpdateMenuItems");
                Assert.True(activate.Enabled);
                Assert.False(moving.Enabled);
            }
        }

        [Fact]
        public void ErrorLogLabelTurnsRedAfterARefusalAndGreenWhenCleared()
        {
            using (var form = Open())
            {
                // An empty serial makes the service refuse DOWNLOAD and log InvalidSerial, so
                // service.log is not empty when the form checks it.
                m_service.Connect().DownloadLicense("");
                Call(form, "CheckLog");
                var label = Field<Label>(form, "labelErrorLog");
                Assert.Equal(Color.Red, label.ForeColor);

                Call(form, "clearLogToolStripMenuItem_Click", null, null);
                Assert.Equal(Text(form, "IDS_LABEL_NO_LOG"), label.Text);
                Assert.Equal(Color.ForestGreen, label.ForeColor);
            }
        }

        [Fact]
        public void ConfigurationShowsTheProxySettingsItSaved()
        {
            // The service stores a proxy only when it gets exactly four values, writing them one
            // per line to proxy.txt. The second dialog reads them back through GETPROXY, which
            // answers four empty lines while no proxy file exists.
            var client = m_service.Connect();
            var resources = new System.Resources.ResourceManager("NLT.Properties.Resources", typeof(MainForm).Assembly);
            using (var dialog = new SettingsDialog(client, resources))
            {
                Field<TextBox>(dialog, "textBoxAddress").Text = "proxy.example";
                Field<TextBox>(dialog, "textBoxPort").Text = "3128";
                Call(dialog, "buttonOK_Click", null, null);
            }
            using (var dialog = new SettingsDialog(client, resources))
            {
                Assert.Equal("proxy.example", Field<TextBox>(dialog, "textBoxAddress").Text);
                Assert.Equal("3128", Field<TextBox>(dialog, "textBoxPort").Text);
            }
        }

        [Fact]
        public void SynchronizingWithTheServiceStoppedShowsNotConnected()
        {
            using (var form = Open())
            {
                // Stop kills the service process so that InitializeConnection cannot connect. The
                // finally block starts it again because every other test in the collection uses
                // the same fixture.
                m_service.Stop();
                try
                {
                    form.InitializeConnection();
                    Assert.Equal("Not connected", Field<ToolStripStatusLabel>(form, "toolStripStatusLabel2").Text);
                    Assert.Empty(Field<ComboBox>(form, "cbxProducts").Items);
                    Assert.False(Field<ToolStripMenuItem>(form, "loadToolStripMenuItem").Enabled);
                }
                finally
                {
                    m_service.Start();
                }
                // Start returns only once the port accepts connections, so reconnecting straight
                // away is expected to succeed.
                form.InitializeConnection();
                Assert.Equal("Connected", Field<ToolStripStatusLabel>(form, "toolStripStatusLabel2").Text);
            }
        }
    }
}
