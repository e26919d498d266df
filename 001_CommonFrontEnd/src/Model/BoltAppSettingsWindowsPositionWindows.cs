/*
 * Declares one XML-serialisable class per saved window, none adding members to its base. Two reuse
 * the coordinates element's shape (BoltAppSettingsWindowsPositionBATCHORDERWNDPOSITION). All the
 * others reuse the window entry's shape (BoltAppSettingsWindowsPositionBATCHORDER). XmlSerializer
 * reads and writes each through its base's members, so a member added to a base reaches every
 * window derived from it, while one added to a class here reaches only that window.
 */
using System.Xml.Serialization;

namespace CommonFrontEnd.Model
{
    // The saved windows whose entries have the same shape as BATCHORDER: a WNDPOSITION child
    // holding the coordinates.
    [XmlTypeAttribute(AnonymousType = true)]
    public class BoltAppSettingsWindowsPositionLOGONBOXWNDPOSITION : BoltAppSettingsWindowsPositionBATCHORDERWNDPOSITION { }
    /// <summary>
    /// No constructor is declared, so the class gets the implicit public parameterless one that
    /// XmlSerializer needs to create it while reading.
    /// </summary>
    [XmlTypeAttribute(AnonymousType = true)]
    public class BoltAppSettingsWindowsPositionWNDPOSITION : BoltAppSettingsWindowsPositionBATCHORDERWNDPOSITION { }
    /// <summary>
    /// Unlike the two above, this derives from the window entry itself rather than from its
    /// coordinates child.
    /// </summary>
    [XmlTypeAttribute(AnonymousType = true)]
    public class BoltAppSettingsWindowsPositionADMINTRADEVIEW : BoltAppSettingsWindowsPositionBATCHORDER { }
    /// <summary>
    /// AnonymousType = true keeps the class out of exported schemas as a named type; the element
    /// name comes from the member that holds the entry, not from this class's name.
    /// </summary>
    [XmlTypeAttribute(AnonymousType = true)]
    public class BoltAppSettingsWindowsPositionAUCBATCHENTRY : BoltAppSettingsWindowsPositionBATCHORDER { }
    [XmlTypeAttribute(AnonymousType = true)]
    public class BoltAppSettingsWindowsPositionAdvFontScripDetails : BoltAppSettingsWindowsPositionBATCHORDER { }
    [XmlTypeAttribute(AnonymousType = true)]
    public class BoltAppSettingsWindowsPositionAdvScripDetails : BoltAppSettingsWindowsPositionBATCHORDER { }
    [XmlTypeAttribute(AnonymousType = true)]
    public class BoltAppSettingsWindowsPositionAlert : BoltAppSettingsWindowsPositionBATCHORDER { }
    /// <summary>
    /// Renaming a class here leaves saved settings readable, since the element name belongs to the
    /// holding member; renaming that member does not.
    /// </summary>
    [XmlTypeAttribute(AnonymousType = true)]
    public class BoltAppSettingsWindowsPositionBSEDATA : BoltAppSettingsWindowsPositionBATCHORDER { }
    [XmlTypeAttribute(AnonymousType = true)]
    public class BoltAppSettingsWindowsPositionBasketEntry : BoltAppSettingsWindowsPositionBATCHORDER { }
    [XmlTypeAttribute(AnonymousType = true)]
    public class BoltAppSettingsWindowsPositionBasketProfile : BoltAppSettingsWindowsPositionBATCHORDER { }
    [XmlTypeAttribute(AnonymousType = true)]
    public class BoltAppSettingsWindowsPositionBulkPriceWindow : BoltAppSettingsWindowsPositionBATCHORDER { }
    /// <summary>
    /// Inherited members are written in the base's order, so every entry of this shape lists its
    /// elements in the same sequence.
    /// </summary>
    [XmlTypeAttribute(AnonymousType = true)]
    public class BoltAppSettingsWindowsPositionCHGPASSWORD : BoltAppSettingsWindowsPositionBATCHORDER { }
    [XmlTypeAttribute(AnonymousType = true)]
    public class BoltAppSettingsWindowsPositionCLIENTWARNING : BoltAppSettingsWindowsPositionBATCHORDER { }
    [XmlTypeAttribute(AnonymousType = true)]
    public class BoltAppSettingsWindowsPositionCOLUMNPROFILE : BoltAppSettingsWindowsPositionBATCHORDER { }
    [XmlTypeAttribute(AnonymousType = true)]
    public class BoltAppSettingsWindowsPositionCONFIGURATIONSETTINGS : BoltAppSettingsWindowsPositionBATCHORDER { }
    [XmlTypeAttribute(AnonymousType = true)]
    public class BoltAppSettingsWindowsPositionCPosition : BoltAppSettingsWindowsPositionBATCHORDER { }
    [XmlTypeAttribute(AnonymousType = true)]
    public class BoltAppSettingsWindowsPositionCUSTCOLSAVE : BoltAppSettingsWindowsPositionBATCHORDER { }
    /// <summary>
    /// An element in the file that the base has no member for is skipped by XmlSerializer, raising
    /// its UnknownElement event rather than failing the read.
    /// </summary>
    [XmlTypeAttribute(AnonymousType = true)]
    public class BoltAppSettingsWindowsPositionClassicTouchLine : BoltAppSettingsWindowsPositionBATCHORDER { }
    [XmlTypeAttribute(AnonymousType = true)]
    public class BoltAppSettingsWindowsPositionClientProfile : BoltAppSettingsWindowsPositionBATCHORDER { }
    [XmlTypeAttribute(AnonymousType = true)]
    public class BoltAppSettingsWindowsPositionCommMsgWindow : BoltAppSettingsWindowsPositionBATCHORDER { }
    [XmlTypeAttribute(AnonymousType = true)]
    public class BoltAppSettingsWindowsPositionDebtInfoWindow : BoltAppSettingsWindowsPositionBATCHORDER { }
    [XmlTypeAttribute(AnonymousType = true)]
    public class BoltAppSettingsWindowsPositionDlgOddGrab : BoltAppSettingsWindowsPositionBATCHORDER { }
    /// <summary>
    /// A member whose element is missing from the file keeps whatever value the base class gives it
    /// on construction.
    /// </summary>
    [XmlTypeAttribute(AnonymousType = true)]
    public class BoltAppSettingsWindowsPositionExecutedOrders : BoltAppSettingsWindowsPositionBATCHORDER { }
    [XmlTypeAttribute(AnonymousType = true)]
    public class BoltAppSettingsWindowsPositionFASTOECONFIG : BoltAppSettingsWindowsPositionBATCHORDER { }
    [XmlTypeAttribute(AnonymousType = true)]
    public class BoltAppSettingsWindowsPositionFastOrderEntry : BoltAppSettingsWindowsPositionBATCHORDER { }
    [XmlTypeAttribute(AnonymousType = true)]
    public class BoltAppSettingsWindowsPositionIndex : BoltAppSettingsWindowsPositionBATCHORDER { }
    [XmlTypeAttribute(AnonymousType = true)]
    public class BoltAppSettingsWindowsPositionKEYWARNING : BoltAppSettingsWindowsPositionBATCHORDER { }
    [XmlTypeAttribute(AnonymousType = true)]
    public class BoltAppSettingsWindowsPositionMPosition : BoltAppSettingsWindowsPositionBATCHORDER { }
    [XmlTypeAttribute(AnonymousType = true)]
    public class BoltAppSettingsWindowsPositionMSGAFTERLOGIN : BoltAppSettingsWindowsPositionBATCHORDER { }
    [XmlTypeAttribute(AnonymousType = true)]
    public class BoltAppSettingsWindowsPositionNCATEGORY : BoltAppSettingsWindowsPositionBATCHORDER { }
    /// <summary>
    /// Each of the four net-position windows has a class of its own, so one can gain saved members
    /// without changing how the others read.
    /// </summary>
    [XmlTypeAttribute(AnonymousType = true)]
    public class BoltAppSettingsWindowsPositionNETPOSITIONCLIENTWISE : BoltAppSettingsWindowsPositionBATCHORDER { }
    [XmlTypeAttribute(AnonymousType = true)]
    public class BoltAppSettingsWindowsPositionNETPOSITIONCLIENTWISEDETAILS : BoltAppSettingsWindowsPositionBATCHORDER { }
    [XmlTypeAttribute(AnonymousType = true)]
    public class BoltAppSettingsWindowsPositionNETPOSITIONSCRIPWISE : BoltAppSettingsWindowsPositionBATCHORDER { }
    [XmlTypeAttribute(AnonymousType = true)]
    public class BoltAppSettingsWindowsPositionNETPOSITIONSCRIPWISEDETAILS : BoltAppSettingsWindowsPositionBATCHORDER { }
    [XmlTypeAttribute(AnonymousType = true)]
    public class BoltAppSettingsWindowsPositionNEWSCRIPPROFILE : BoltAppSettingsWindowsPositionBATCHORDER { }
    [XmlTypeAttribute(AnonymousType = true)]
    public class BoltAppSettingsWindowsPositionNEWSTOPLOSS : BoltAppSettingsWindowsPositionBATCHORDER { }
    [XmlTypeAttribute(AnonymousType = true)]
    public class BoltAppSettingsWindowsPositionNPDETAILS : BoltAppSettingsWindowsPositionBATCHORDER { }
    /// <summary>
    /// The type adds nothing, so an instance round-trips through XML exactly as a BATCHORDER entry
    /// would.
    /// </summary>
    [XmlTypeAttribute(AnonymousType = true)]
    public class BoltAppSettingsWindowsPositionOFFERENTRY : BoltAppSettingsWindowsPositionBATCHORDER { }
    [XmlTypeAttribute(AnonymousType = true)]
    public class BoltAppSettingsWindowsPositionOIDLG : BoltAppSettingsWindowsPositionBATCHORDER { }
    [XmlTypeAttribute(AnonymousType = true)]
    public class BoltAppSettingsWindowsPositionONLINETRADEFEED : BoltAppSettingsWindowsPositionBATCHORDER { }
    [XmlTypeAttribute(AnonymousType = true)]
    public class BoltAppSettingsWindowsPositionOPTIONCHAIN : BoltAppSettingsWindowsPositionBATCHORDER { }
    [XmlTypeAttribute(AnonymousType = true)]
    public class BoltAppSettingsWindowsPositionOUP : BoltAppSettingsWindowsPositionBATCHORDER { }
    [XmlTypeAttribute(AnonymousType = true)]
    public class BoltAppSettingsWindowsPositionOpenInterest : BoltAppSettingsWindowsPositionBATCHORDER { }
    /// <summary>
    /// This order-entry window shares its shape with the other order-entry windows, yet it keeps a
    /// separate type that can diverge on its own.
    /// </summary>
    [XmlTypeAttribute(AnonymousType = true)]
    public class BoltAppSettingsWindowsPositionOrderEntry : BoltAppSettingsWindowsPositionBATCHORDER { }
    [XmlTypeAttribute(AnonymousType = true)]
    public class BoltAppSettingsWindowsPositionPENDAUCOFF : BoltAppSettingsWindowsPositionBATCHORDER { }
    [XmlTypeAttribute(AnonymousType = true)]
    public class BoltAppSettingsWindowsPositionPendingOrders : BoltAppSettingsWindowsPositionBATCHORDER { }
    [XmlTypeAttribute(AnonymousType = true)]
    public class BoltAppSettingsWindowsPositionQUOTEMAKER : BoltAppSettingsWindowsPositionBATCHORDER { }
    [XmlTypeAttribute(AnonymousType = true)]
    public class BoltAppSettingsWindowsPositionRetSLOrders : BoltAppSettingsWindowsPositionBATCHORDER { }
    [XmlTypeAttribute(AnonymousType = true)]
    public class BoltAppSettingsWindowsPositionReturnedOrders : BoltAppSettingsWindowsPositionBATCHORDER { }
    /// <summary>
    /// Members added here would be written after the inherited ones, following XmlSerializer's
    /// base-first order.
    /// </summary>
    [XmlTypeAttribute(AnonymousType = true)]
    public class BoltAppSettingsWindowsPositionSETTINGS : BoltAppSettingsWindowsPositionBATCHORDER { }
    [XmlTypeAttribute(AnonymousType = true)]
    public class BoltAppSettingsWindowsPositionSMTPEmailProfiling : BoltAppSettingsWindowsPositionBATCHORDER { }
    [XmlTypeAttribute(AnonymousType = true)]
    public class BoltAppSettingsWindowsPositionSOrderEntry : BoltAppSettingsWindowsPositionBATCHORDER { }
    [XmlTypeAttribute(AnonymousType = true)]
    public class BoltAppSettingsWindowsPositionScripDetails : BoltAppSettingsWindowsPositionBATCHORDER { }
    [XmlTypeAttribute(AnonymousType = true)]
    public class BoltAppSettingsWindowsPositionScripHelp : BoltAppSettingsWindowsPositionBATCHORDER { }
    [XmlTypeAttribute(AnonymousType = true)]
    public class BoltAppSettingsWindowsPositionScrpHelpCorpAction : BoltAppSettingsWindowsPositionBATCHORDER { }
    /// <summary>
    /// As with every class here, the base decides what is stored; changing the base's members
    /// changes this window's saved XML too.
    /// </summary>
    [XmlTypeAttribute(AnonymousType = true)]
    public class BoltAppSettingsWindowsPositionSession : BoltAppSettingsWindowsPositionBATCHORDER { }
    [XmlTypeAttribute(AnonymousType = true)]
    public class BoltAppSettingsWindowsPositionTIMEBOX : BoltAppSettingsWindowsPositionBATCHORDER { }
    [XmlTypeAttribute(AnonymousType = true)]
    public class BoltAppSettingsWindowsPositionTRADERPASSWORDRESET : BoltAppSettingsWindowsPositionBATCHORDER { }
    [XmlTypeAttribute(AnonymousType = true)]
    public class BoltAppSettingsWindowsPositionTradesInfo : BoltAppSettingsWindowsPositionBATCHORDER { }
    [XmlTypeAttribute(AnonymousType = true)]
    public class BoltAppSettingsWindowsPositionTrdWarn : BoltAppSettingsWindowsPositionBATCHORDER { }
    /// <summary>
    /// The last entry; a new saved window follows the same pattern: the attribute, a public class,
    /// and the base whose shape it shares.
    /// </summary>
    [XmlTypeAttribute(AnonymousType = true)]
    public class BoltAppSettingsWindowsPositionWINDOWINFO : BoltAppSettingsWindowsPositionBATCHORDER { }
}
