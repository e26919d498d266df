/*
 * Gives each ParentInfoDetails its own new ParentInfoDetailsVM, so instances keep separate state.
 * It sets the application's main window as owner and hides the minimize and maximize buttons after
 * the source is initialized.
 */
#region Using Directives

using CommonFrontEnd.ViewModel.Institution;
using System.Windows;
using CommonFrontEnd.ViewModel;
using CommonFrontEnd.Common;

#endregion



namespace CommonFrontEnd.View.Institution
{
    /// <summary>
    /// A window to show the parent instruction details.
    /// </summary>
    public partial class ParentInfoDetails 
    {
        #region Constructor

        public ParentInfoDetails()
        {
            InitializeComponent();
            this.DataContext = new ParentInfoDetailsVM();
            Owner = Application.Current.MainWindow;
            SourceInitialized += (x, y) =>
            {
                this.HideMinimizeAndMaximizeButtons();
            };
        }
        #endregion

    }
}
