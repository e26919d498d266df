using System;
using System.Collections.ObjectModel;

namespace CommonFrontEnd.Common
{
    /// <summary>
    /// The values of the enum T, as the items of a list or combo box.
    /// </summary>
    public class EnumListItemCollection<T> : ObservableCollection<T> where T : struct
    {
        public EnumListItemCollection()
        {
            foreach (T value in Enum.GetValues(typeof(T)))
                Add(value);
        }
    }
}
