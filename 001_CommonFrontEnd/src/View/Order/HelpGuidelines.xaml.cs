/*
 * Shows the odd-lot trading guidelines from the shared HelpGuidelinesVM instance, inside the
 * common title-bar window.
 */
using CommonFrontEnd.Common;
using CommonFrontEnd.ViewModel;

namespace CommonFrontEnd.View.Order
{
    /// <summary>
    /// The odd-lot trading guidelines.
    /// </summary>
    public partial class HelpGuidelines : TitleBarHelperClass
    {
        public HelpGuidelines()
        {
            InitializeComponent();
            DataContext = HelpGuidelinesVM.GetInstance;
        }
    }
}
