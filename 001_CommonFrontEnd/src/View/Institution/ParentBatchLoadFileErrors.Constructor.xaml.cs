/*
 * Initializes the ParentBatchLoadFileErrors component and gives each instance its own new
 * ParentBatchLoadFileErrorsVM rather than a shared one.
 */
#region Using Directives

using CommonFrontEnd.ViewModel.Institution;

#endregion

namespace CommonFrontEnd.View.Institution
{
    public partial class ParentBatchLoadFileErrors 
    {
        #region constructor
        public ParentBatchLoadFileErrors()
        {
            InitializeComponent();
            DataContext = new ParentBatchLoadFileErrorsVM();
        }
        #endregion
    }
}
