/*
 * User control code-behind in which each instance creates its own FunctionKeysVM as the data
 * context for its XAML bindings.
 */
using System.Windows.Controls;
using CommonFrontEnd.ViewModel.Profiling;

namespace CommonFrontEnd.View.Profiling {
    public partial class FunctionKeys : UserControl {
        public FunctionKeys() {
            InitializeComponent();
            this.DataContext = new FunctionKeysVM();
        }
    }
}
