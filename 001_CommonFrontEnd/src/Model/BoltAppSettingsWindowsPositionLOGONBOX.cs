/*
 * Holds the LOGONBOX entry of the settings XML, which contains only a WNDPOSITION child of its own
 * nested type.
 */
using System.Windows;
using CommonFrontEnd.Common;
using CommonFrontEnd.ViewModel;
using System.Xml.Serialization;
namespace CommonFrontEnd.Model
{
    [XmlTypeAttribute(AnonymousType = true)]
    public class BoltAppSettingsWindowsPositionLOGONBOX
    {
        public BoltAppSettingsWindowsPositionLOGONBOXWNDPOSITION WNDPOSITION { get; set; }
    }
}
