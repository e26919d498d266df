/*
 * Holds one object of any type in the Data dependency property of a Freezable, where bindings can
 * set and read it.
 */
using System.Windows;

namespace CommonFrontEnd.Common
{

    public class BindingProxy : Freezable
    {
        /// <summary>
        /// Freezable calls this override to create blank instances when copying.
        /// </summary>
        protected override Freezable CreateInstanceCore()
        {
            return new BindingProxy();
        }

        public object Data
        {
            get { return GetValue(DataProperty); }
            set { SetValue(DataProperty, value); }
        }

        // Using a DependencyProperty as the backing store for Data.
        public static readonly DependencyProperty DataProperty =
            DependencyProperty.Register("Data", typeof(object), typeof(BindingProxy));
    }

}
