using System.Windows;
using System.Windows.Controls;

namespace CommonFrontEnd.Controls
{
    /// <summary>
    /// A field with its label, shown on the left of the content or above it.
    /// </summary>
    public class LabelControl : HeaderedContentControl
    {
        public static readonly DependencyProperty LabelPositionProperty =
            DependencyProperty.Register("LabelPosition", typeof(LabelPosition), typeof(LabelControl), new PropertyMetadata(LabelPosition.Left));

        public string Label
        {
            get { return Header as string; }
            set { Header = value; }
        }

        public LabelPosition LabelPosition
        {
            get { return (LabelPosition)GetValue(LabelPositionProperty); }
            set { SetValue(LabelPositionProperty, value); }
        }
    }

    /// <summary>
    /// The text box that filters a list as the user types.
    /// </summary>
    public class SearchTextBox : TextBox
    {
    }
}
