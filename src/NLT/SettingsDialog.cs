/*
 * The constructor fills the four text boxes from the service through LicenseManagerClient; OK
 * sends them back in the same order, and Test asks the service to try the connection. Errors
 * appear in a box captioned IDS_WND_CAPTION.
 */
using System;
using System.Resources;
using System.Windows.Forms;
using ZenriLio;

namespace NLT
{
    /// <summary>
    /// Shows and saves the proxy settings that the service keeps, and tests the connection to the
    /// online licence server through them.
    /// </summary>
    public partial class SettingsDialog : Form
    {
        private readonly LicenseManagerClient m_client;
        private readonly ResourceManager m_ResMgr;

        public SettingsDialog(LicenseManagerClient client, ResourceManager resMgr)
        {
            InitializeComponent();
            m_client = client;
            m_ResMgr = resMgr;
            string[] settings;
            // On failure the boxes keep their designer text and the dialog still opens.
            if (m_client.GetProxySettings(out settings) != ErrorCode.OK)
            {
                ShowError(PublicErrorStrings.CouldntReadProxySettings);
                return;
            }
            textBoxAddress.Text = settings[0];
            textBoxPort.Text = settings[1];
            textBoxUser.Text = settings[2];
            textBoxPassword.Text = settings[3];
        }

        /// <summary>
        /// The order must match the one GetProxySettings reads: address, port, user, password.
        /// </summary>
        private string[] Settings
        {
            get { return new[] { textBoxAddress.Text, textBoxPort.Text, textBoxUser.Text, textBoxPassword.Text }; }
        }

        private void ShowError(string text)
        {
            MessageBox.Show(this, text, m_ResMgr.GetString("IDS_WND_CAPTION"), MessageBoxButtons.OK, MessageBoxIcon.Error);
        }

        private void buttonOK_Click(object sender, EventArgs e)
        {
            var code = m_client.SetProxySettings(Settings);
            if (code == ErrorCode.OK)
                return;
            ShowError(code == ErrorCode.CouldntSaveProxySettings ? PublicErrorStrings.CouldntSaveProxySettings : PublicErrorStrings.CouldntSetProxySettings);
            // The OK button has already set DialogResult to OK, which would close the dialog; None
            // keeps it open so the values can be corrected.
            DialogResult = DialogResult.None;
        }

        private void buttonTest_Click(object sender, EventArgs e)
        {
            var code = m_client.TestConnection();
            // ConnectionError from a lost connection falls into the last branch, as does any other
            // code.
            if (code == ErrorCode.OK)
                MessageBox.Show(this, m_ResMgr.GetString("IDS_INFO_TEST_CONNECTION_OK"), m_ResMgr.GetString("IDS_WND_CAPTION"));
            else if (code == ErrorCode.TestConnectionThrows)
                ShowError(PublicErrorStrings.ExceptionWhileTestingConnection);
            else
                ShowError(string.Format(PublicErrorStrings.TestConnectionUnknownError, PublicErrorStrings.TestConnectionPrefix));
        }
    }
}
