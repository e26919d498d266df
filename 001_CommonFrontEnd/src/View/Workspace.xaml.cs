/*
 * Shows the workspace window, owned by the main window.
 */
#region using directives

using System.Windows;
using CommonFrontEnd.ViewModel;

#endregion

namespace CommonFrontEnd.View
{
    /// <summary>
    /// Interaction logic for Workspace.xaml
    /// </summary>
    public partial class Workspace
    {
        #region Constructor
        public Workspace()
        {
            InitializeComponent();

            // It is bound to the one shared WorkspaceVM instance.
            DataContext = WorkspaceVM.GetInstance;

            Owner = Application.Current.MainWindow;
        }
        #endregion
    }
}
