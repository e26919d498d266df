/*
 * Root of the settings XML: XmlSerializer maps it to a BoltAppSettings element in no namespace,
 * holding one WindowsPosition child.
 */
using System.Windows;
using System.Xml.Serialization;
using CommonFrontEnd.Common;
using CommonFrontEnd.ViewModel;


namespace CommonFrontEnd.Model
{
    [XmlTypeAttribute(AnonymousType = true)]
    [XmlRoot(ElementName = "BoltAppSettings", Namespace = "", IsNullable = false)]
    public class BoltAppSettings
    {
        public BoltAppSettingsWindowsPosition WindowsPosition { get; set; }


    }
}
