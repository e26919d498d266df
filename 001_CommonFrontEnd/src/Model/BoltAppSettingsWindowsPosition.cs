/*
 * Groups the saved placement records of the application's windows and dialogs under the
 * WindowsPosition element of the settings XML, one property per entry. XmlSerializer turns each
 * property into a child element named after the property, and that element's content comes from
 * the property's own anonymous type; for example, BATCHORDER wraps a WNDPOSITION record of four
 * integer coordinates. On reading, any element absent from the file leaves its property null, so
 * code that reads a position must check for null first. On writing, null properties are left out
 * rather than written empty.
 */
using System;
using System.Windows;
using System.Xml.Serialization;
using CommonFrontEnd.Common;
using CommonFrontEnd.ViewModel;
namespace CommonFrontEnd.Model
{
    /// <summary>
    /// AnonymousType = true keeps XmlSerializer from generating a named schema type for this class,
    /// so its shape is defined only inline where WindowsPosition appears.
    /// </summary>
    [XmlTypeAttribute(AnonymousType = true)]
    public class BoltAppSettingsWindowsPosition
    {
        /// <summary>
        /// Each property's type name is this class's name plus the element name. Renaming a
        /// property changes the XML element it maps to, so existing settings files would no longer
        /// fill it.
        /// </summary>
        public BoltAppSettingsWindowsPositionBATCHORDER BATCHORDER { get; set; }

        public BoltAppSettingsWindowsPositionLOGONBOX LOGONBOX { get; set; }

        public BoltAppSettingsWindowsPositionDebtInfoWindow DebtInfoWindow { get; set; }



        public BoltAppSettingsWindowsPositionTIMEBOX TIMEBOX { get; set; }

        public BoltAppSettingsWindowsPositionOPTIONCHAIN OPTIONCHAIN { get; set; }
        public BoltAppSettingsWindowsPositionOIDLG OIDLG { get; set; }
        public BoltAppSettingsWindowsPositionCHGPASSWORD CHGPASSWORD { get; set; }

        public BoltAppSettingsWindowsPositionSETTINGS SETTINGS { get; set; }

        public BoltAppSettingsWindowsPositionTRADERPASSWORDRESET TRADERPASSWORDRESET { get; set; }

        public BoltAppSettingsWindowsPositionNETPOSITIONCLIENTWISE NETPOSITIONCLIENTWISE { get; set; }

        public BoltAppSettingsWindowsPositionNETPOSITIONSCRIPWISE NETPOSITIONSCRIPWISE { get; set; }

        /// <summary>
        /// Besides the per-window entries, this level carries its own WNDPOSITION element, of a
        /// different type from the WNDPOSITION records nested inside entries such as BATCHORDER.
        /// </summary>
        public BoltAppSettingsWindowsPositionWNDPOSITION WNDPOSITION { get; set; }

        public BoltAppSettingsWindowsPositionNETPOSITIONSCRIPWISEDETAILS NETPOSITIONSCRIPWISEDETAILS { get; set; }

        public BoltAppSettingsWindowsPositionNETPOSITIONCLIENTWISEDETAILS NETPOSITIONCLIENTWISEDETAILS { get; set; }

        public BoltAppSettingsWindowsPositionBasketProfile BasketProfile { get; set; }

        public BoltAppSettingsWindowsPositionBasketEntry BasketEntry { get; set; }

        public BoltAppSettingsWindowsPositionCPosition CPosition { get; set; }

        public BoltAppSettingsWindowsPositionDlgOddGrab DlgOddGrab { get; set; }

        public BoltAppSettingsWindowsPositionAUCBATCHENTRY AUCBATCHENTRY { get; set; }

        public BoltAppSettingsWindowsPositionPENDAUCOFF PENDAUCOFF { get; set; }

        public BoltAppSettingsWindowsPositionOFFERENTRY OFFERENTRY { get; set; }

        public BoltAppSettingsWindowsPositionScripHelp ScripHelp { get; set; }
        /// <summary>
        /// Unlike its neighbours, this property's name ends in Field. With no XmlElement attribute,
        /// the serializer uses that name as it stands, so the element read and written is
        /// CUSTCOLSAVEField, not CUSTCOLSAVE.
        /// </summary>
        public BoltAppSettingsWindowsPositionCUSTCOLSAVE CUSTCOLSAVEField { get; set; }


        public BoltAppSettingsWindowsPositionScrpHelpCorpAction ScrpHelpCorpAction { get; set; }


        public BoltAppSettingsWindowsPositionNEWSCRIPPROFILE NEWSCRIPPROFILE { get; set; }

        public BoltAppSettingsWindowsPositionMPosition MPosition { get; set; }

        public BoltAppSettingsWindowsPositionNCATEGORY NCATEGORY { get; set; }

        public BoltAppSettingsWindowsPositionTradesInfo TradesInfo { get; set; }

        public BoltAppSettingsWindowsPositionRetSLOrders RetSLOrders { get; set; }

        public BoltAppSettingsWindowsPositionNEWSTOPLOSS NEWSTOPLOSS { get; set; }

        public BoltAppSettingsWindowsPositionSOrderEntry SOrderEntry { get; set; }

        public BoltAppSettingsWindowsPositionFastOrderEntry FastOrderEntry { get; set; }

        public BoltAppSettingsWindowsPositionBulkPriceWindow BulkPriceWindow { get; set; }

        public BoltAppSettingsWindowsPositionExecutedOrders ExecutedOrders { get; set; }

        public BoltAppSettingsWindowsPositionOpenInterest OpenInterest { get; set; }

        public BoltAppSettingsWindowsPositionSession Session { get; set; }

        public BoltAppSettingsWindowsPositionReturnedOrders ReturnedOrders { get; set; }
        public BoltAppSettingsWindowsPositionOUP OUP { get; set; }
        public BoltAppSettingsWindowsPositionPendingOrders PendingOrders { get; set; }

        public BoltAppSettingsWindowsPositionOrderEntry OrderEntry { get; set; }

        public BoltAppSettingsWindowsPositionQUOTEMAKER QUOTEMAKER { get; set; }

        public BoltAppSettingsWindowsPositionFASTOECONFIG FASTOECONFIG { get; set; }

        public BoltAppSettingsWindowsPositionClientProfile ClientProfile { get; set; }


        public BoltAppSettingsWindowsPositionAdvScripDetails AdvScripDetails { get; set; }
        public BoltAppSettingsWindowsPositionAdvFontScripDetails AdvFontScripDetails { get; set; }

        public BoltAppSettingsWindowsPositionScripDetails ScripDetails { get; set; }

        public BoltAppSettingsWindowsPositionClassicTouchLine ClassicTouchLine { get; set; }

        public BoltAppSettingsWindowsPositionIndex Index { get; set; }


        public BoltAppSettingsWindowsPositionCommMsgWindow CommMsgWindow { get; set; }

        public BoltAppSettingsWindowsPositionSMTPEmailProfiling SMTPEmailProfiling { get; set; }
        public BoltAppSettingsWindowsPositionBSEDATA BSEDATA { get; set; }
        public BoltAppSettingsWindowsPositionMSGAFTERLOGIN MSGAFTERLOGIN { get; set; }
        public BoltAppSettingsWindowsPositionAlert Alert { get; set; }

        public BoltAppSettingsWindowsPositionKEYWARNING KEYWARNING { get; set; }

        public BoltAppSettingsWindowsPositionWINDOWINFO WINDOWINFO { get; set; }

        public BoltAppSettingsWindowsPositionNPDETAILS NPDETAILS { get; set; }
        public BoltAppSettingsWindowsPositionCLIENTWARNING CLIENTWARNING { get; set; }
        public BoltAppSettingsWindowsPositionCOLUMNPROFILE COLUMNPROFILE { get; set; }

        public BoltAppSettingsWindowsPositionTrdWarn TrdWarn { get; set; }
        public BoltAppSettingsWindowsPositionCONFIGURATIONSETTINGS CONFIGURATIONSETTINGS { get; set; }

        public BoltAppSettingsWindowsPositionADMINTRADEVIEW ADMINTRADEVIEW { get; set; }

        public BoltAppSettingsWindowsPositionONLINETRADEFEED ONLINETRADEFEED { get; set; }


    }
}
