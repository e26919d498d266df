/*
 * An empty view-model class whose constructor does nothing.
 */
using System.Windows;
using System.Windows.Controls;

namespace CommonFrontEnd.ViewModel.UserControlVM
{
    class IpAddressControlVM
    {
        public IpAddressControlVM()
        {
        }
    }
}
