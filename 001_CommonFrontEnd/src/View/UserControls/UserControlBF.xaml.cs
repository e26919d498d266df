/*
 * Code-behind for a user control bound to a new OrderEntryUC_VM, whose combo box key handler keeps
 * the drop-down closed while the user types.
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
    /// Interaction logic for UserControlBF.xaml
    /// </summary>
    public partial class UserControlBF : UserControl
    {
      
        public UserControlBF()
        {
            InitializeComponent();
            // Each instance creates its own view model, so two of these controls never share
            // order-entry state through their DataContext.
            this.DataContext = new CommonFrontEnd.ViewModel.Order.OrderEntryUC_VM();
        }
        private void ComboBox_KeyDown(object sender, System.Windows.Input.KeyEventArgs e)
        {
            var cb = (sender as ComboBox);            
            // This does the reverse of ScripInsertUC: any key other than Return closes the list,
            // and Return leaves IsDropDownOpen as it was. A sender that is not a ComboBox would
            // leave cb null.
            if (e.Key != Key.Return)
                cb.IsDropDownOpen = false;
        }
                        
    }
}
