/*
 * Holds two WPF controls. CustomDataGrid copies its SelectedItems into a bindable
 * SelectedItemsList on every selection change and ignores ArgumentExceptions raised while doing
 * so. ClickSelectTextBox selects all its text when it gains keyboard focus or is double-clicked.
 * Its first click only gives it focus, so that click does not place the caret and undo the
 * selection.
 */
using System.Collections;
using System.Windows;
using System.Windows.Input;
using System.Windows.Media;
using System.Windows.Controls;
using System;

namespace CommonFrontEnd.Common
{
    class CustomDataGrid : DataGrid
    {
        public static readonly DependencyProperty SelectedItemsListProperty = DependencyProperty.Register("SelectedItemsList",
            typeof(IList), typeof(CustomDataGrid), new PropertyMetadata(default(IList)));

        public CustomDataGrid()
        {
            SelectionChanged += CustomDataGrid_SelectionChanged;
        }

        void CustomDataGrid_SelectionChanged(object sender, SelectionChangedEventArgs e)
        {
            try
            {
                // The list is cleared and refilled on every change so that it matches
                // SelectedItems; a null list skips both steps.
                SelectedItemsList?.Clear();

                foreach (var dataGridSelectedItem in SelectedItems)
                {
                    SelectedItemsList?.Add(dataGridSelectedItem);
                }
            }
            catch (ArgumentException)
            {
            }
        }

        public IList SelectedItemsList
        {
            get { return (IList)GetValue(SelectedItemsListProperty); }
            set { SetValue(SelectedItemsListProperty, value); }
        }
    }

    public class ClickSelectTextBox : TextBox
    {
        public ClickSelectTextBox()
        {
            // Passing true registers the handlers for events already marked handled, so the
            // behaviour holds even when inner elements handle the mouse or focus events.
            AddHandler(PreviewMouseLeftButtonDownEvent,
                       new MouseButtonEventHandler(SelectivelyIgnoreMouseButton), true);
            AddHandler(GotKeyboardFocusEvent,
                       new RoutedEventHandler(SelectAllText), true);
            AddHandler(MouseDoubleClickEvent,
                       new RoutedEventHandler(SelectAllText), true);
        }

        static void SelectivelyIgnoreMouseButton(object sender,
                                                 MouseButtonEventArgs e)
        {
            // Find the TextBox
            DependencyObject parent = e.OriginalSource as UIElement;
            // The click may come from a template part, so the visual parents are walked until the
            // enclosing TextBox is reached.
            while (parent != null && !(parent is TextBox))
                parent = VisualTreeHelper.GetParent(parent);

            if (parent != null)
            {
                var textBox = (TextBox)parent;
                if (!textBox.IsKeyboardFocusWithin) // If the text box not already the CurrentFocus.
                {
                    // Set Focus on the TextBox
                    textBox.Focus();  
                    // Marking the first click handled keeps it from moving the caret, so the
                    // select-all done on focus remains; later clicks on the focused box work
                    // normally.
                    e.Handled = true;
                }
            }
        }

        static void SelectAllText(object sender, RoutedEventArgs e)
        {
            // OriginalSource is used, so the select-all applies to whatever TextBox raised the
            // event and does nothing when the source is not a TextBox.
            var textBox = e.OriginalSource as TextBox;
            textBox?.SelectAll();
        }
    }
}
