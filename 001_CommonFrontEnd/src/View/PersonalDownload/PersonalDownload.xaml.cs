using System.Windows;

namespace CommonFrontEnd.View.PersonalDownload
{
    /// <summary>
    /// The counts of the personal download after an institution logon.
    /// </summary>
    public partial class PersonalDownload : Window
    {
        public PersonalDownload()
        {
            InitializeComponent();
        }
    }
}
