/*
 * Code-behind for a user control bound to a new ScripInsertUC_VM, whose combo box key handler
 * opens the drop-down list as the user types.
 */
using System.Data.OleDb;
using System.Windows;
using System.Windows.Controls;
using System.Windows.Shapes;
using CommonFrontEnd.Common;
using iTextSharp.text;
using iTextSharp.text.pdf;
using IFont = iTextSharp.text.Font;
using Rectangle = iTextSharp.text.Rectangle;
using System.Windows.Input;
using CommonFrontEnd.ViewModel.Order;
using CommonFrontEnd.ViewModel;

namespace CommonFrontEnd.View.UserControls
{
    /// <summary>
    /// Interaction logic for ScripInsertUC.xaml
    /// </summary>
    public partial class ScripInsertUC : UserControl
    {
        public ScripInsertUC()
        {
            InitializeComponent();


            this.DataContext = new CommonFrontEnd.ViewModel.Order.ScripInsertUC_VM();
        }
        /// <summary>
        /// The handler expects its sender to be a ComboBox, because cb is used without a null
        /// check.
        /// </summary>
        private void ComboBox_KeyDown(object sender, System.Windows.Input.KeyEventArgs e)
        {
            var cb = (sender as ComboBox);
            // Every key except Return opens the list, so it shows while typing, and Return leaves
            // IsDropDownOpen as it was.
            if (e.Key != Key.Return)
                cb.IsDropDownOpen = true;

        }

    }
}
