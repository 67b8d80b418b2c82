using System.Windows.Forms;

namespace NLT
{
    /// <summary>
    /// Asks for the key that licences are activated or exported with, starting from a given value.
    /// </summary>
    public partial class InputKeyForm : Form
    {
        public InputKeyForm(string initialValue)
        {
            InitializeComponent();
            textBoxKey.Text = initialValue;
        }

        public string Value
        {
            get { return textBoxKey.Text; }
        }
    }
}
