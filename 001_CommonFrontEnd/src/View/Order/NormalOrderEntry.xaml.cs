/*
 * Code-behind for an order entry window whose DataContext is NormalOrderEntryVM.GetInstance.
 * Closing is turned into hiding: the window re-enables and reactivates its owner, removes itself
 * from the windows dictionary and stays alive for reuse. Input handlers force uppercase text and
 * cap the scrip combo box's length.
 */
using CommonFrontEnd.Common;
using CommonFrontEnd.ViewModel;
using CommonFrontEnd.ViewModel.Order;
using System.Collections.Generic;
using System.ComponentModel;
using System.Windows;
using System.Windows.Controls;
using System.Windows.Input;

namespace CommonFrontEnd.View.Order
{
    public partial class NormalOrderEntry : TitleBarHelperClass
    {
        public NormalOrderEntry()
        {
            InitializeComponent();
            // DataContext comes from the static GetInstance property rather than from a new view
            // model.
            DataContext = NormalOrderEntryVM.GetInstance; ;
            Owner = Application.Current.MainWindow;
            // The hook waits for SourceInitialized because the native window handle only exists
            // from then on, not during the constructor.
            this.SourceInitialized += (x, y) =>
            {
                this.HideMinimizeAndMaximizeButtons();
            };
        }

        protected override void OnClosing(CancelEventArgs e)
        {
            base.OnClosing(e);
            // Cancelling the close keeps this window object alive, and Hide below replaces
            // closing, so the same instance can be shown again.
            e.Cancel = true;
            CommonFunctions.SetWindowsLocation(this);
            if (Owner != null)
            {
                // The owner is re-enabled before it is focused, since a disabled window cannot
                // take focus or be activated.
                Owner.IsEnabled = true;
                Owner.Focus();
                Owner.Activate();
            }
            this.Name.RemoveFromWindowsDict();
            this.Hide();
            MainWindowVM.FocusOnMainWindow();
        }

        private void TitleBarHelperClass_Loaded(object sender, RoutedEventArgs e)
        {
            // The editable text box exists only inside the combo box template, so it is looked up
            // by its template part name once Loaded has applied the template.
            var Textbocindrpdwnshotcl = (TextBox)drpdwnShortClient.Template.FindName("PART_EditableTextBox", drpdwnShortClient);
            Textbocindrpdwnshotcl.CharacterCasing = System.Windows.Controls.CharacterCasing.Upper; //added for uppercase 

            txtClientName.CharacterCasing = CharacterCasing.Upper; //added for uppercase 
            txtMessage.CharacterCasing = CharacterCasing.Upper; //added for uppercase 
        }

        /// <summary>
        /// Walks the visual tree depth-first and yields matches in pre-order, each parent before
        /// its descendants; a null root yields nothing.
        /// </summary>
        public static IEnumerable<T> FindVisualChildren<T>(DependencyObject depObj) where T : DependencyObject
        {
            if (depObj != null)
            {
                for (int i = 0; i < System.Windows.Media.VisualTreeHelper.GetChildrenCount(depObj); i++)
                {
                    DependencyObject child = System.Windows.Media.VisualTreeHelper.GetChild(depObj, i);
                    if (child != null && child is T)
                    {
                        yield return (T)child;
                    }

                    foreach (T childOfChild in FindVisualChildren<T>(child))
                    {
                        yield return childOfChild;
                    }
                }
            }
        }

        private void ComboBox_KeyDown(object sender, KeyEventArgs e)
        {
            // Return passes through untouched; every other key closes the dropdown first.
            if (e.Key != Key.Return)
            {
                ComboBox cb = sender as ComboBox;
                cb.IsDropDownOpen = false;
                if (cb.Name == "EquityScripCd")
                {
                    {
                        // Once the scrip text is longer than 8 characters, any key but Backspace
                        // is swallowed: with 9 characters, typing A does nothing, while Backspace
                        // still deletes.
                        if (EquityScripCd.Text.Length > 8)
                        {
                            if (e.Key != Key.Back)
                            {
                                e.Handled = true;
                            }
                        }
                    }
                }
            }
        }

        private void ORDERDLG_MouseLeftButtonUp(object sender, MouseButtonEventArgs e)
        {
            // Removing and then adding registers this window under its name again on each
            // left-button release.
            this.Name.RemoveFromWindowsDict();
            this.AddInWindowsDict();
        }
    }
}
