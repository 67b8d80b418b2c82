using System;
using System.Windows.Forms;

namespace NLT
{
    /// <summary>
    /// Asks for the serial number of the licence to download.
    /// </summary>
    public partial class DownloadForm : Form
    {
        public string m_serialNumber;

        public DownloadForm()
        {
            InitializeComponent();
        }

        private void buttonOK_Click(object sender, EventArgs e)
        {
            m_serialNumber = textBoxSerial.Text;
        }
    }
}
