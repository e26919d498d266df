/*
 * Stores four integer coordinates as the XML attributes Left, Top, Right and Down on one
 * WNDPOSITION element; an attribute missing from the file leaves its value at 0.
 */
using System.Windows;
using CommonFrontEnd.Common;
using CommonFrontEnd.ViewModel;
using System.Xml.Serialization;
namespace CommonFrontEnd.Model
{
    [XmlTypeAttribute(AnonymousType = true)]
    public class BoltAppSettingsWindowsPositionBATCHORDERWNDPOSITION
    {
        [XmlAttributeAttribute()]
        public int Left { get; set; }

        [XmlAttributeAttribute()]
        public int Top { get; set; }

        [XmlAttributeAttribute()]
        public int Right { get; set; }

        [XmlAttributeAttribute()]
        public int Down { get; set; }
    }
}
