using System.Reflection;
using System.Windows.Forms;

namespace NLT
{
    /// <summary>
    /// Shows the program's version and the version of the service it is connected to.
    /// </summary>
    public partial class AboutBox : Form
    {
        public AboutBox(LicenseManagerClient client)
        {
            InitializeComponent();
            var assembly = Assembly.GetExecutingAssembly().GetName();
            labelProgram.Text = string.Format(labelProgram.Text, assembly.Version);
            string serviceVersion = client.GetServiceVersion();
            labelService.Text = serviceVersion == null ? labelNotConnected.Text : string.Format(labelService.Text, serviceVersion);
        }
    }
}
