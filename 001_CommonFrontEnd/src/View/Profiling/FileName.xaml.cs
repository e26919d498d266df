/*
 * Window code-behind whose XAML bindings resolve against the object returned by
 * FileNameVM.GetInstance.
 */
using System.Windows;
using CommonFrontEnd.ViewModel.Profiling;

namespace CommonFrontEnd.View.Profiling {
    public partial class FileName : Window {
        public FileName() {
            InitializeComponent();
            this.DataContext = FileNameVM.GetInstance;

        }
    }
}
