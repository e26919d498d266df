using CommonFrontEnd.Common;
using CommonFrontEnd.Global;
using CommonFrontEnd.Model;
using CommonFrontEnd.SharedMemories;
using CommonFrontEnd.View;
using Newtonsoft.Json;
using System.Collections.Generic;
using System.Data.SQLite;
using System.Windows;
using System.Windows.Controls;
using static CommonFrontEnd.Common.Enumerations;

namespace CommonFrontEnd.ViewModel
{
    /// <summary>
    /// Attached to a DataGrid so its multi-row selection can reach the profiling screen, since the
    /// grid's own SelectedItems cannot be bound.
    /// </summary>
    public class ListBoxSelectedItemsBehavior : System.Windows.Interactivity.Behavior<DataGrid>
    {
        /// <summary>
        /// This is a workaround: since DataGrid only have a SelectedItem property and Control.Tag is sealed,
        /// we need to find a way to bind the DataGrid's SelectedItems property to the ViewModel.
        /// We therefore implement this behavior class.
        /// Simply bind to the ViewModel's SelectedItems property (e.g. in XAML).
        /// </summary>
        public static readonly DependencyProperty SelectedItemsProperty =
            DependencyProperty.Register("SelectedItems", typeof(System.Collections.IEnumerable), typeof(ListBoxSelectedItemsBehavior), new FrameworkPropertyMetadata { BindsTwoWayByDefault = true });

        /// <summary>
        /// Set to True on a DataGrid in XAML to attach a new behaviour to it.
        /// </summary>
        public static readonly DependencyProperty AttachProperty =
            DependencyProperty.RegisterAttached("Attach", typeof(bool), typeof(ListBoxSelectedItemsBehavior), new PropertyMetadata(false, OnAttachChanged));

        public static bool GetAttach(DependencyObject obj)
        {
            return (bool)obj.GetValue(AttachProperty);
        }

        public static void SetAttach(DependencyObject obj, bool value)
        {
            obj.SetValue(AttachProperty, value);
        }

        private static void OnAttachChanged(DependencyObject d, DependencyPropertyChangedEventArgs e)
        {
            if (d is DataGrid && (bool)e.NewValue)
                new ListBoxSelectedItemsBehavior().Attach(d);
        }

        protected override void OnAttached()
        {
            this.AssociatedObject.SelectionChanged += AssociatedObjectSelectionChanged;
        }

        /// <summary>
        /// Called when AssociatedObject detaches. Undo changes done in OnAttached here.
        /// </summary>
        protected override void OnDetaching()
        {
            // Removes the handler added in OnAttached, so the grid stops calling into a detached
            // behavior.
            this.AssociatedObject.SelectionChanged -= AssociatedObjectSelectionChanged;
        }

        private void AssociatedObjectSelectionChanged(object sender, SelectionChangedEventArgs e)
        {
            // A dependency property reports a change only when the value differs. Setting a
            // different object first makes the next assignment a change even if the grid returns
            // the same collection instance. ScripProfilingVM.SelectedItem briefly holds this empty
            // list.
            SelectedItems = new List<ScripMaster>();
            SelectedItems = this.AssociatedObject.SelectedItems;
            // workaround, since ListBox.SelectedItems is readonly  
        }

        /// <summary>
        /// The property bound to ViewModel
        /// </summary>
        public object SelectedItems
        {
            get { return GetValue(SelectedItemsProperty); }
            // A binding that writes the dependency property does not go through this setter, so
            // SetSelectedItems runs only on assignments made in code.
            set
            {
                SetValue(SelectedItemsProperty, value);
                SetSelectedItems();
            }
        }

        /// <summary>
        /// Sets selected items on the ViewModel and the DataGrid
        /// </summary>
        private void SetSelectedItems()
        {
            // Passes on the grid's live collection, not a copy, so later selection changes show
            // through the same reference.
            ScripProfilingVM.SelectedItem = SelectedItems;
        }
    }
}
