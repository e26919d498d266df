/*
 * Holds the BATCHORDER entry of the settings XML, whose only content is a WNDPOSITION child with
 * the saved coordinates.
 */
using System.Windows;
using System.Xml.Serialization;
using CommonFrontEnd.Common;
using CommonFrontEnd.ViewModel;
namespace CommonFrontEnd.Model
{
    [XmlTypeAttribute(AnonymousType = true)]
    public class BoltAppSettingsWindowsPositionBATCHORDER
    {
        public BoltAppSettingsWindowsPositionBATCHORDERWNDPOSITION WNDPOSITION { get; set; }
    }
}
