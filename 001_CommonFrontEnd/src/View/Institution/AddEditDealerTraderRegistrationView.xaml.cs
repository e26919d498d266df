/*
 * Dealer and trader registration window that binds to a shared view model instance, is owned by
 * the main window, hides its minimize and maximize buttons once its native handle exists, and
 * strips spaces from a text box as the user types.
 */
using CommonFrontEnd.Common;
using CommonFrontEnd.Controls;
using CommonFrontEnd.ViewModel;
using CommonFrontEnd.ViewModel.Institution;
using System;
using System.Collections.Generic;
using System.Linq;
using System.Security.Cryptography;
using System.Windows;
using System.Windows.Controls;
using System.Windows.Documents;

namespace CommonFrontEnd.View.Institution
{
    /// <summary>
    /// Interaction logic for AddEditDealerTraderRegistrationView.xaml
    /// </summary>
    public partial class AddEditDealerTraderRegistrationView : Window
    {
        public AddEditDealerTraderRegistrationView()
        {
            InitializeComponent();
            DataContext = AddEditDealerTraderRegistrationViewModel.GetInstance;
            Owner = Application.Current.MainWindow;
            SourceInitialized += (x, y) =>
            {
                this.HideMinimizeAndMaximizeButtons();
            };
        }

        private void TextBoxSebi_TextChanged(object sender, TextChangedEventArgs e)
        {
            TextBox txb = sender as TextBox;
            string SebiName = txb.Text;
            // A lone space or empty text is reset to empty; assigning Text raises TextChanged
            // again, and that second call takes this branch and changes nothing.
            if (SebiName == " " || SebiName == "")
            {
                SebiName = "";
                txb.Text = SebiName;
            }
            else
            {
                int count;
                int currentCursorPosition = txb.SelectionStart;
                // Every space is removed, then the caret steps back one place, clamped at zero:
                // typing a space after "AB" gives "AB " with caret 3, which becomes "AB" with
                // caret 2. The step is one place however many spaces were removed.
                if (SebiName.IndexOf(" ") != -1)
                {
                    List<string> s1 = new List<string>();
                    count = txb.SelectionStart;
                    s1.AddRange(SebiName.Select(c => c.ToString()));
                    for (int i = 0; i < SebiName.Length; i++)
                    {
                        if (s1[i] == " ")
                        {
                            s1[i] = "";
                        }
                    }

                    SebiName = string.Join("", s1);
                    txb.Text = SebiName;
                    txb.SelectionStart = currentCursorPosition - 1 < 0
                        ? 0
                        : currentCursorPosition - 1;
                }
            }
        }
        #region Client Methods
        #endregion
    }
}
