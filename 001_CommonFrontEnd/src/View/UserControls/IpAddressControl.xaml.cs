using System.Windows.Controls;

namespace CommonFrontEnd.View.UserControls
{
    /// <summary>
    /// An IPv4 address typed in its four parts; Text joins them with dots and splits a dotted
    /// address into them.
    /// </summary>
    public partial class IpAddressControl : UserControl
    {
        public IpAddressControl()
        {
            InitializeComponent();
        }

        public string Text
        {
            get { return txtboxFirstPart.Text + "." + txtboxSecondPart.Text + "." + txtboxThridPart.Text + "." + txtboxFourthPart.Text; }
            set
            {
                string[] parts = (value ?? string.Empty).Split('.');
                txtboxFirstPart.Text = parts.Length > 0 ? parts[0] : string.Empty;
                txtboxSecondPart.Text = parts.Length > 1 ? parts[1] : string.Empty;
                txtboxThridPart.Text = parts.Length > 2 ? parts[2] : string.Empty;
                txtboxFourthPart.Text = parts.Length > 3 ? parts[3] : string.Empty;
            }
        }
    }
}
