/*
 * Holds a user settings document as plain properties that XmlSerializer fills and writes. Each
 * public property maps to a child element named after it, except where XmlAttribute maps it to an
 * attribute or XmlText maps it to the element's own text. The classes nest: TWSSettings holds one
 * section object per child element, and the multicast and IML wrappers each hold a single IP
 * object with Host and Port children plus HostName and PortName attributes. No class validates or
 * converts anything itself. The serializer's parsing of each property's CLR type is the only
 * check, and a value it cannot parse stops the whole load.
 */
namespace CommonFrontEnd.Model
{
    /// <remarks/>
    [System.Xml.Serialization.XmlTypeAttribute(AnonymousType = true)]
    public class BoltUserSettingsBoltIP2
    {

        /// <summary>
        /// With AnonymousType = true this class is not emitted as a named schema type; it only
        /// describes the content of the element whose property uses it. XmlSerializer ignores
        /// private fields, so these backing fields carry data only through the public properties
        /// below.
        /// </summary>
        private string hostField;

        /// <summary>
        /// Filled from the Port child element's text. When that element is absent the field keeps
        /// its default of 0, which here cannot be told apart from an explicit
        /// &lt;Port&gt;0&lt;/Port&gt;.
        /// </summary>
        private ushort portField;

        /// <summary>
        /// HostName and PortName come from attributes on the element that holds the Host and Port
        /// children, not from child elements. A missing attribute leaves the field null, while an
        /// attribute given an empty value yields an empty string.
        /// </summary>
        private string hostNameField;

        private string portNameField;

        /// <remarks/>
        public string Host
        {
            // Host is kept as the raw element text. Nothing here parses it as an address or
            // resolves it, so any check is left to whatever code uses it.
            get
            {
                return this.hostField;
            }
            set
            {
                this.hostField = value;
            }
        }

        /// <remarks/>
        public ushort Port
        {
            // XmlSerializer parses this with XmlConvert, which does not depend on culture.
            // <Port>8080</Port> gives 8080, while <Port>-1</Port> fails because ushort has no
            // sign.
            get
            {
                return this.portField;
            }
            set
            {
                this.portField = value;
            }
        }

        /// <remarks/>
        [System.Xml.Serialization.XmlAttributeAttribute()]
        public string HostName
        {
            // The attribute name comes from the property name, so renaming HostName changes what
            // is written and expected. Files that still carry the old attribute would then load
            // with HostName null, because unknown attributes are skipped rather than rejected.
            get
            {
                return this.hostNameField;
            }
            set
            {
                this.hostNameField = value;
            }
        }

        /// <remarks/>
        [System.Xml.Serialization.XmlAttributeAttribute()]
        public string PortName
        {
            // PortName is a string, not a number, so unlike Port it is never range-checked and any
            // text is accepted.
            get
            {
                return this.portNameField;
            }
            set
            {
                this.portNameField = value;
            }
        }
    }

    /// <remarks/>
    [System.Xml.Serialization.XmlTypeAttribute(AnonymousType = true)]
    public class BoltUserSettingsBoltDerivativeMultiCast
    {
        /// <summary>
        /// The single IP child of this section. If the XML has no IP element this stays null, so
        /// callers must null-check IP before reading Host or Port.
        /// </summary>
        private BoltUserSettingsBoltDerivativeMultiCastIP ipField;

        /// <remarks/>
        public BoltUserSettingsBoltDerivativeMultiCastIP IP
        {
            get
            {
                return this.ipField;
            }
            set
            {
                this.ipField = value;
            }
        }
    }

    /// <remarks/>
    [System.Xml.Serialization.XmlTypeAttribute(AnonymousType = true)]
    public class BoltUserSettingsBoltDerivativeMultiCastIP
    {
        /// <summary>
        /// Has the same members as BoltUserSettingsBoltIP2 but is a distinct type, so instances are
        /// not interchangeable. A layout change has to be repeated in each host/port class in this
        /// file.
        /// </summary>
        private string hostField;

        /// <summary>
        /// Port is mapped to an element, not an attribute, so it is written as
        /// &lt;Port&gt;…&lt;/Port&gt; beneath the IP element. HostName and PortName sit on the IP
        /// element's start tag instead.
        /// </summary>
        private ushort portField;

        /// <summary>
        /// On serialization a null HostName is left out entirely rather than written as an empty
        /// attribute.
        /// </summary>
        private string hostNameField;

        private string portNameField;

        /// <remarks/>
        public string Host
        {
            // A null Host is written as no Host element at all, so a saved file with an unset host
            // reads back as null again, not as an empty string.
            get
            {
                return this.hostField;
            }
            set
            {
                this.hostField = value;
            }
        }

        /// <remarks/>
        public ushort Port
        {
            get
            {
                return this.portField;
            }
            set
            {
                this.portField = value;
            }
        }

        /// <remarks/>
        [System.Xml.Serialization.XmlAttributeAttribute()]
        public string HostName
        {
            get
            {
                return this.hostNameField;
            }
            set
            {
                this.hostNameField = value;
            }
        }

        /// <remarks/>
        [System.Xml.Serialization.XmlAttributeAttribute()]
        public string PortName
        {
            get
            {
                return this.portNameField;
            }
            set
            {
                this.portNameField = value;
            }
        }
    }

    /// <remarks/>
    [System.Xml.Serialization.XmlTypeAttribute(AnonymousType = true)]
    public class BoltUserSettingsBoltIP3
    {

        /// <summary>
        /// Another copy of the host/port layout. The four values are independent: nothing ties
        /// HostName to Host, or PortName to Port, beyond their sharing one element.
        /// </summary>
        private string hostField;

        /// <summary>
        /// A value type, so unlike the string members it can never be null, and an absent element
        /// reads as 0.
        /// </summary>
        private ushort portField;

        private string hostNameField;

        private string portNameField;

        /// <remarks/>
        public string Host
        {
            get
            {
                return this.hostField;
            }
            set
            {
                this.hostField = value;
            }
        }

        /// <remarks/>
        public ushort Port
        {
            get
            {
                return this.portField;
            }
            set
            {
                this.portField = value;
            }
        }

        /// <remarks/>
        [System.Xml.Serialization.XmlAttributeAttribute()]
        public string HostName
        {
            get
            {
                return this.hostNameField;
            }
            set
            {
                this.hostNameField = value;
            }
        }

        /// <remarks/>
        [System.Xml.Serialization.XmlAttributeAttribute()]
        public string PortName
        {
            get
            {
                return this.portNameField;
            }
            set
            {
                this.portNameField = value;
            }
        }
    }

    /// <remarks/>
    [System.Xml.Serialization.XmlTypeAttribute(AnonymousType = true)]
    public class BoltUserSettingsBoltCurrencyMultiCast
    {
        /// <summary>
        /// Holds the IP element for this multicast section. The same null rule as the derivative
        /// wrapper applies when the IP child is missing.
        /// </summary>
        private BoltUserSettingsBoltCurrencyMultiCastIP ipField;

        /// <remarks/>
        public BoltUserSettingsBoltCurrencyMultiCastIP IP
        {
            get
            {
                return this.ipField;
            }
            set
            {
                this.ipField = value;
            }
        }
    }

    /// <remarks/>
    [System.Xml.Serialization.XmlTypeAttribute(AnonymousType = true)]
    public class BoltUserSettingsBoltCurrencyMultiCastIP
    {
        /// <summary>
        /// Kept separate from BoltUserSettingsBoltDerivativeMultiCastIP even though the members
        /// match, so each multicast section has its own type.
        /// </summary>
        private string hostField;

        /// <summary>
        /// A ushort holds 0 to 65535. Assigning a larger int in code needs an explicit cast, and in
        /// an unchecked context that cast truncates: (ushort)65536 gives 0.
        /// </summary>
        private ushort portField;

        private string hostNameField;

        private string portNameField;

        /// <remarks/>
        public string Host
        {
            get
            {
                return this.hostField;
            }
            set
            {
                this.hostField = value;
            }
        }

        /// <remarks/>
        public ushort Port
        {
            get
            {
                return this.portField;
            }
            set
            {
                this.portField = value;
            }
        }

        /// <remarks/>
        [System.Xml.Serialization.XmlAttributeAttribute()]
        public string HostName
        {
            get
            {
                return this.hostNameField;
            }
            set
            {
                this.hostNameField = value;
            }
        }

        /// <remarks/>
        [System.Xml.Serialization.XmlAttributeAttribute()]
        public string PortName
        {
            get
            {
                return this.portNameField;
            }
            set
            {
                this.portNameField = value;
            }
        }
    }

    /// <remarks/>
    [System.Xml.Serialization.XmlTypeAttribute(AnonymousType = true)]
    public class BoltUserSettingsBoltIP4
    {

        /// <summary>
        /// Same four-member layout as BoltUserSettingsBoltIP2 and IP3. The classes share no base
        /// type, so code that treats them alike must handle each type separately.
        /// </summary>
        private string hostField;

        private ushort portField;

        /// <summary>
        /// Mapped to an attribute, so it must stay a simple type; XmlSerializer cannot place a
        /// complex object in an attribute.
        /// </summary>
        private string hostNameField;

        private string portNameField;

        /// <remarks/>
        public string Host
        {
            get
            {
                return this.hostField;
            }
            set
            {
                this.hostField = value;
            }
        }

        /// <remarks/>
        public ushort Port
        {
            get
            {
                return this.portField;
            }
            set
            {
                this.portField = value;
            }
        }

        /// <remarks/>
        [System.Xml.Serialization.XmlAttributeAttribute()]
        public string HostName
        {
            get
            {
                return this.hostNameField;
            }
            set
            {
                this.hostNameField = value;
            }
        }

        /// <remarks/>
        [System.Xml.Serialization.XmlAttributeAttribute()]
        public string PortName
        {
            get
            {
                return this.portNameField;
            }
            set
            {
                this.portNameField = value;
            }
        }
    }

    /// <remarks/>
    [System.Xml.Serialization.XmlTypeAttribute(AnonymousType = true)]
    public class BoltUserSettingsBoltIP5
    {

        /// <summary>
        /// Same attribute and element layout and port range as the other IP classes.
        /// </summary>
        private string hostField;

        /// <summary>
        /// Port text must parse as an unsigned 16-bit number, 0 to 65535. A larger number or an
        /// empty &lt;Port/&gt; makes Deserialize throw.
        /// </summary>
        private ushort portField;

        /// <summary>
        /// Written as an attribute. XmlSerializer escapes characters such as &amp; and quotes when
        /// writing, so values that contain them load back the same.
        /// </summary>
        private string hostNameField;

        private string portNameField;

        /// <remarks/>
        public string Host
        {
            get
            {
                return this.hostField;
            }
            set
            {
                this.hostField = value;
            }
        }

        /// <remarks/>
        public ushort Port
        {
            get
            {
                return this.portField;
            }
            set
            {
                this.portField = value;
            }
        }

        /// <remarks/>
        [System.Xml.Serialization.XmlAttributeAttribute()]
        public string HostName
        {
            get
            {
                return this.hostNameField;
            }
            set
            {
                this.hostNameField = value;
            }
        }

        /// <remarks/>
        [System.Xml.Serialization.XmlAttributeAttribute()]
        public string PortName
        {
            get
            {
                return this.portNameField;
            }
            set
            {
                this.portNameField = value;
            }
        }
    }

    /// <remarks/>
    [System.Xml.Serialization.XmlTypeAttribute(AnonymousType = true)]
    public class BoltUserSettingsBoltIML
    {
        /// <summary>
        /// Wrapper holding the IML section's single IP element. As with the multicast wrappers, it
        /// is left null when the section has no IP child.
        /// </summary>
        private BoltUserSettingsBoltIMLIP ipField;

        /// <remarks/>
        public BoltUserSettingsBoltIMLIP IP
        {
            get {
                return ipField;
            }
            set {
                ipField = value;
            }
        }
    }

    /// <remarks/>
    [System.Xml.Serialization.XmlTypeAttribute(AnonymousType = true)]
    public class BoltUserSettingsBoltIMLIP
    {

        /// <summary>
        /// Host/port entry used in this file only by BoltUserSettingsBoltIML; its layout matches
        /// the other IP classes.
        /// </summary>
        private string hostField;

        private ushort portField;

        private string hostNameField;

        private string portNameField;

        /// <remarks/>
        public string Host {
            get {
                return this.hostField;
            }
            set {
                this.hostField = value;
            }
        }

        /// <remarks/>
        public ushort Port {
            get {
                return this.portField;
            }
            set {
                this.portField = value;
            }
        }

        /// <remarks/>
        [System.Xml.Serialization.XmlAttributeAttribute()]
        public string HostName {
            get {
                return this.hostNameField;
            }
            set {
                this.hostNameField = value;
            }
        }

        /// <remarks/>
        [System.Xml.Serialization.XmlAttributeAttribute()]
        public string PortName {
            get {
                return this.portNameField;
            }
            set {
                this.portNameField = value;
            }
        }
    }

    /// <remarks/>
    [System.Xml.Serialization.XmlTypeAttribute(AnonymousType = true)]
    public class BoltUserSettingsBoltIP6
    {

        /// <summary>
        /// Same layout and port range as BoltUserSettingsBoltIP5.
        /// </summary>
        private string hostField;

        /// <summary>
        /// Port text must parse as an unsigned 16-bit number, 0 to 65535. A larger number makes
        /// Deserialize throw.
        /// </summary>
        private ushort portField;

        private string hostNameField;

        private string portNameField;

        /// <remarks/>
        public string Host
        {
            get
            {
                return this.hostField;
            }
            set
            {
                this.hostField = value;
            }
        }

        /// <remarks/>
        public ushort Port
        {
            get
            {
                return this.portField;
            }
            set
            {
                this.portField = value;
            }
        }

        /// <remarks/>
        [System.Xml.Serialization.XmlAttributeAttribute()]
        public string HostName
        {
            get
            {
                return this.hostNameField;
            }
            set
            {
                this.hostNameField = value;
            }
        }

        /// <remarks/>
        [System.Xml.Serialization.XmlAttributeAttribute()]
        public string PortName
        {
            get
            {
                return this.portNameField;
            }
            set
            {
                this.portNameField = value;
            }
        }
    }

    /// <remarks/>
    [System.Xml.Serialization.XmlTypeAttribute(AnonymousType = true)]
    public class BoltUserSettingsTWSSettings
    {

        /// <summary>
        /// Groups the TWS sections, one child element per property. Each section is a reference
        /// type, so a section missing from the file leaves its property null, and callers must
        /// null-check it before reading its members.
        /// </summary>
        private BoltUserSettingsTWSSettingsDownloadSettings downloadSettingsField;

        private BoltUserSettingsTWSSettingsLoginSettings loginSettingsField;

        private BoltUserSettingsTWSSettingsTNS tNSField;

        private BoltUserSettingsTWSSettingsRSC rSCField;

        private BoltUserSettingsTWSSettingsFOESettings fOESettingsField;

        /// <summary>
        /// Read from a wrapper element named OESettings whose children are DPR elements. For
        /// example, &lt;OESettings&gt;&lt;DPR Number="1"&gt;2.5&lt;/DPR&gt;&lt;DPR
        /// Number="2"&gt;5&lt;/DPR&gt;&lt;/OESettings&gt; yields an array of two entries, with
        /// Number 1 and 2 and Value 2.5 and 5. IsNullable = false means no DPR item is written with
        /// xsi:nil.
        /// </summary>
        private BoltUserSettingsTWSSettingsDPR[] oESettingsField;

        private BoltUserSettingsTWSSettingsMLOESettings mLOESettingsField;

        private BoltUserSettingsTWSSettingsMKTPIC mKTPICField;

        private BoltUserSettingsTWSSettingsDELETEOLDFILES dELETEOLDFILESField;

        private BoltUserSettingsTWSSettingsDONOTSHOWSTATUS dONOTSHOWSTATUSField;

        /// <remarks/>
        public BoltUserSettingsTWSSettingsDownloadSettings DownloadSettings
        {
            get
            {
                return this.downloadSettingsField;
            }
            set
            {
                this.downloadSettingsField = value;
            }
        }

        /// <remarks/>
        public BoltUserSettingsTWSSettingsLoginSettings LoginSettings
        {
            get
            {
                return this.loginSettingsField;
            }
            set
            {
                this.loginSettingsField = value;
            }
        }

        /// <remarks/>
        public BoltUserSettingsTWSSettingsTNS TNS
        {
            get
            {
                return this.tNSField;
            }
            set
            {
                this.tNSField = value;
            }
        }

        /// <remarks/>
        public BoltUserSettingsTWSSettingsRSC RSC
        {
            get
            {
                return this.rSCField;
            }
            set
            {
                this.rSCField = value;
            }
        }

        /// <remarks/>
        public BoltUserSettingsTWSSettingsFOESettings FOESettings
        {
            get
            {
                return this.fOESettingsField;
            }
            set
            {
                this.fOESettingsField = value;
            }
        }

        /// <remarks/>
        [System.Xml.Serialization.XmlArrayItemAttribute("DPR", IsNullable = false)]
        public BoltUserSettingsTWSSettingsDPR[] OESettings
        {
            get
            {
                return this.oESettingsField;
            }
            set
            {
                this.oESettingsField = value;
            }
        }

        /// <remarks/>
        public BoltUserSettingsTWSSettingsMLOESettings MLOESettings
        {
            get
            {
                return this.mLOESettingsField;
            }
            set
            {
                this.mLOESettingsField = value;
            }
        }

        /// <remarks/>
        public BoltUserSettingsTWSSettingsMKTPIC MKTPIC
        {
            get
            {
                return this.mKTPICField;
            }
            set
            {
                this.mKTPICField = value;
            }
        }

        /// <remarks/>
        public BoltUserSettingsTWSSettingsDELETEOLDFILES DELETEOLDFILES
        {
            get
            {
                return this.dELETEOLDFILESField;
            }
            set
            {
                this.dELETEOLDFILESField = value;
            }
        }

        /// <remarks/>
        public BoltUserSettingsTWSSettingsDONOTSHOWSTATUS DONOTSHOWSTATUS
        {
            get
            {
                return this.dONOTSHOWSTATUSField;
            }
            set
            {
                this.dONOTSHOWSTATUSField = value;
            }
        }
    }

    /// <remarks/>
    [System.Xml.Serialization.XmlTypeAttribute(AnonymousType = true)]
    public class BoltUserSettingsTWSSettingsDownloadSettings
    {

        /// <summary>
        /// CURRENTVERSION is a ushort, so text such as 1.2 or 70000 cannot be read; only whole
        /// numbers from 0 to 65535 load.
        /// </summary>
        private ushort cURRENTVERSIONField;

        private string tWSEXENAMEField;

        /// <summary>
        /// The byte members in this class accept 0 to 255 only and are written back as plain
        /// decimal numbers, so 1 becomes &lt;EQUITYTXT&gt;1&lt;/EQUITYTXT&gt;.
        /// </summary>
        private byte eQUITYTXTField;

        private byte cORPACTTXTField;

        private byte eQUITYMASTERDPField;

        private byte dERVMASTERField;

        private byte cURRMASTERField;

        /// <summary>
        /// BASKETMASTER and SPRFILES are sbyte, unlike the byte members beside them, so they accept
        /// -128 to 127. &lt;BASKETMASTER&gt;-1&lt;/BASKETMASTER&gt; loads, while 200 fails even
        /// though it would fit the byte members.
        /// </summary>
        private sbyte bASKETMASTERField;

        private sbyte sPRFILESField;

        /// <summary>
        /// The date members are plain strings and the serializer does no date parsing. Any text
        /// loads and is written back as given, so comparing or ordering these values requires the
        /// caller to parse them first.
        /// </summary>
        private string sCRIPTXTDATEField;

        private string cORPACTDATEField;

        private string eQUITYDPDATEField;

        private string dERVDATEField;

        private string cURRDATEField;

        private string bASKETMASDATEField;

        private string sPRDATEField;

        /// <remarks/>
        public ushort CURRENTVERSION
        {
            get
            {
                return this.cURRENTVERSIONField;
            }
            set
            {
                this.cURRENTVERSIONField = value;
            }
        }

        /// <remarks/>
        public string TWSEXENAME
        {
            get
            {
                return this.tWSEXENAMEField;
            }
            set
            {
                this.tWSEXENAMEField = value;
            }
        }

        /// <remarks/>
        public byte EQUITYTXT
        {
            get
            {
                return this.eQUITYTXTField;
            }
            set
            {
                this.eQUITYTXTField = value;
            }
        }

        /// <remarks/>
        public byte CORPACTTXT
        {
            get
            {
                return this.cORPACTTXTField;
            }
            set
            {
                this.cORPACTTXTField = value;
            }
        }

        /// <remarks/>
        public byte EQUITYMASTERDP
        {
            get
            {
                return this.eQUITYMASTERDPField;
            }
            set
            {
                this.eQUITYMASTERDPField = value;
            }
        }

        /// <remarks/>
        public byte DERVMASTER
        {
            get
            {
                return this.dERVMASTERField;
            }
            set
            {
                this.dERVMASTERField = value;
            }
        }

        /// <remarks/>
        public byte CURRMASTER
        {
            get
            {
                return this.cURRMASTERField;
            }
            set
            {
                this.cURRMASTERField = value;
            }
        }

        /// <remarks/>
        public sbyte BASKETMASTER
        {
            get
            {
                return this.bASKETMASTERField;
            }
            set
            {
                this.bASKETMASTERField = value;
            }
        }

        /// <remarks/>
        public sbyte SPRFILES
        {
            get
            {
                return this.sPRFILESField;
            }
            set
            {
                this.sPRFILESField = value;
            }
        }

        /// <remarks/>
        public string SCRIPTXTDATE
        {
            get
            {
                return this.sCRIPTXTDATEField;
            }
            set
            {
                this.sCRIPTXTDATEField = value;
            }
        }

        /// <remarks/>
        public string CORPACTDATE
        {
            get
            {
                return this.cORPACTDATEField;
            }
            set
            {
                this.cORPACTDATEField = value;
            }
        }

        /// <remarks/>
        public string EQUITYDPDATE
        {
            get
            {
                return this.eQUITYDPDATEField;
            }
            set
            {
                this.eQUITYDPDATEField = value;
            }
        }

        /// <remarks/>
        public string DERVDATE
        {
            get
            {
                return this.dERVDATEField;
            }
            set
            {
                this.dERVDATEField = value;
            }
        }

        /// <remarks/>
        public string CURRDATE
        {
            get
            {
                return this.cURRDATEField;
            }
            set
            {
                this.cURRDATEField = value;
            }
        }

        /// <remarks/>
        public string BASKETMASDATE
        {
            get
            {
                return this.bASKETMASDATEField;
            }
            set
            {
                this.bASKETMASDATEField = value;
            }
        }

        /// <remarks/>
        public string SPRDATE
        {
            get
            {
                return this.sPRDATEField;
            }
            set
            {
                this.sPRDATEField = value;
            }
        }
    }

    /// <remarks/>
    [System.Xml.Serialization.XmlTypeAttribute(AnonymousType = true)]
    public class BoltUserSettingsTWSSettingsLoginSettings
    {

        /// <summary>
        /// MEMBERID is a ushort and TRADERID a byte, the same types as the MemberID and TraderId
        /// attributes on each LOCID entry, so a value that fits one fits the other.
        /// </summary>
        private ushort mEMBERIDField;

        private byte tRADERIDField;

        /// <summary>
        /// Typed as object, so XmlSerializer does not read it as a string. Without an xsi:type on
        /// the element it yields an array of XML nodes, so callers cannot cast it straight to
        /// string. Assigning a string before saving writes an xsi:type marker, which lets it read
        /// back as a string.
        /// </summary>
        private object pASSWORDField;

        private byte bYPASSLOGINField;

        /// <summary>
        /// The WITH members are strings, not booleans. Whatever text each element holds is kept as
        /// is, and interpreting it is left to callers.
        /// </summary>
        private string wITHEQTBCASTField;

        private string wITHDERVBCASTField;

        private string wITHBOLTPBCASTField;

        private string wITHEQTField;

        private string wITHDERVField;

        private string wITHBOLTPField;

        private byte tWSPLUSField;

        private byte nEWBUTTONSField;

        /// <summary>
        /// A string, unlike the byte members around it, so it is never range-checked or parsed.
        /// </summary>
        private string cMDOWNLOADFLAGField;

        private byte eQTSCRField;

        private byte dEVSCRField;

        private byte cURSCRField;

        /// <summary>
        /// XmlElement on an array flattens it. Each entry is a LOCID element directly under
        /// LoginSettings with no wrapper, and the array keeps the entries in document order.
        /// </summary>
        private BoltUserSettingsTWSSettingsLoginSettingsLOCID[] lOCIDField;

        /// <remarks/>
        public ushort MEMBERID
        {
            get
            {
                return this.mEMBERIDField;
            }
            set
            {
                this.mEMBERIDField = value;
            }
        }

        /// <remarks/>
        public byte TRADERID
        {
            get
            {
                return this.tRADERIDField;
            }
            set
            {
                this.tRADERIDField = value;
            }
        }

        /// <remarks/>
        public object PASSWORD
        {
            get
            {
                return this.pASSWORDField;
            }
            set
            {
                this.pASSWORDField = value;
            }
        }

        /// <remarks/>
        public byte BYPASSLOGIN
        {
            get
            {
                return this.bYPASSLOGINField;
            }
            set
            {
                this.bYPASSLOGINField = value;
            }
        }

        /// <remarks/>
        public string WITHEQTBCAST
        {
            get
            {
                return this.wITHEQTBCASTField;
            }
            set
            {
                this.wITHEQTBCASTField = value;
            }
        }

        /// <remarks/>
        public string WITHDERVBCAST
        {
            get
            {
                return this.wITHDERVBCASTField;
            }
            set
            {
                this.wITHDERVBCASTField = value;
            }
        }

        /// <remarks/>
        public string WITHBOLTPBCAST
        {
            get
            {
                return this.wITHBOLTPBCASTField;
            }
            set
            {
                this.wITHBOLTPBCASTField = value;
            }
        }

        /// <remarks/>
        public string WITHEQT
        {
            get
            {
                return this.wITHEQTField;
            }
            set
            {
                this.wITHEQTField = value;
            }
        }

        /// <remarks/>
        public string WITHDERV
        {
            get
            {
                return this.wITHDERVField;
            }
            set
            {
                this.wITHDERVField = value;
            }
        }

        /// <remarks/>
        public string WITHBOLTP
        {
            get
            {
                return this.wITHBOLTPField;
            }
            set
            {
                this.wITHBOLTPField = value;
            }
        }

        /// <remarks/>
        public byte TWSPLUS
        {
            get
            {
                return this.tWSPLUSField;
            }
            set
            {
                this.tWSPLUSField = value;
            }
        }

        /// <remarks/>
        public byte NEWBUTTONS
        {
            get
            {
                return this.nEWBUTTONSField;
            }
            set
            {
                this.nEWBUTTONSField = value;
            }
        }

        /// <remarks/>
        public string CMDOWNLOADFLAG
        {
            get
            {
                return this.cMDOWNLOADFLAGField;
            }
            set
            {
                this.cMDOWNLOADFLAGField = value;
            }
        }

        /// <remarks/>
        public byte EQTSCR
        {
            get
            {
                return this.eQTSCRField;
            }
            set
            {
                this.eQTSCRField = value;
            }
        }

        /// <remarks/>
        public byte DEVSCR
        {
            get
            {
                return this.dEVSCRField;
            }
            set
            {
                this.dEVSCRField = value;
            }
        }

        /// <remarks/>
        public byte CURSCR
        {
            get
            {
                return this.cURSCRField;
            }
            set
            {
                this.cURSCRField = value;
            }
        }

        /// <remarks/>
        [System.Xml.Serialization.XmlElementAttribute("LOCID")]
        public BoltUserSettingsTWSSettingsLoginSettingsLOCID[] LOCID
        {
            get
            {
                return this.lOCIDField;
            }
            set
            {
                this.lOCIDField = value;
            }
        }
    }

    /// <remarks/>
    [System.Xml.Serialization.XmlTypeAttribute(AnonymousType = true)]
    public class BoltUserSettingsTWSSettingsLoginSettingsLOCID
    {

        /// <summary>
        /// One LOCID entry: MemberID and TraderId come from attributes and Value from the element's
        /// own text. For example, &lt;LOCID MemberID="10" TraderId="3"&gt;42&lt;/LOCID&gt; sets 10,
        /// 3 and 42.
        /// </summary>
        private ushort memberIDField;

        private byte traderIdField;

        /// <summary>
        /// Value is a ulong, from 0 to 18446744073709551615. An empty element or a negative number
        /// fails to parse and stops the load.
        /// </summary>
        private ulong valueField;

        /// <remarks/>
        [System.Xml.Serialization.XmlAttributeAttribute()]
        public ushort MemberID
        {
            get
            {
                return this.memberIDField;
            }
            set
            {
                this.memberIDField = value;
            }
        }

        /// <remarks/>
        [System.Xml.Serialization.XmlAttributeAttribute()]
        public byte TraderId
        {
            get
            {
                return this.traderIdField;
            }
            set
            {
                this.traderIdField = value;
            }
        }

        /// <remarks/>
        [System.Xml.Serialization.XmlTextAttribute()]
        public ulong Value
        {
            get
            {
                return this.valueField;
            }
            set
            {
                this.valueField = value;
            }
        }
    }

    /// <remarks/>
    [System.Xml.Serialization.XmlTypeAttribute(AnonymousType = true)]
    public class BoltUserSettingsTWSSettingsTNS
    {
        /// <summary>
        /// Single text member. A missing TIMESALE element leaves it null.
        /// </summary>
        private string tIMESALEField;

        /// <remarks/>
        public string TIMESALE
        {
            get
            {
                return this.tIMESALEField;
            }
            set
            {
                this.tIMESALEField = value;
            }
        }
    }

    /// <remarks/>
    [System.Xml.Serialization.XmlTypeAttribute(AnonymousType = true)]
    public class BoltUserSettingsTWSSettingsRSC
    {

        /// <summary>
        /// The property name is the element name, so renaming MARKETREPORTFRQUENCY changes the
        /// element expected, and existing files would then leave this value at 0.
        /// </summary>
        private byte mARKETREPORTFRQUENCYField;

        private string sOEField;

        private string bROADCASTLOGField;

        /// <remarks/>
        public byte MARKETREPORTFRQUENCY
        {
            get
            {
                return this.mARKETREPORTFRQUENCYField;
            }
            set
            {
                this.mARKETREPORTFRQUENCYField = value;
            }
        }

        /// <remarks/>
        public string SOE
        {
            get
            {
                return this.sOEField;
            }
            set
            {
                this.sOEField = value;
            }
        }

        /// <remarks/>
        public string BROADCASTLOG
        {
            get
            {
                return this.bROADCASTLOGField;
            }
            set
            {
                this.bROADCASTLOGField = value;
            }
        }
    }

    /// <remarks/>
    [System.Xml.Serialization.XmlTypeAttribute(AnonymousType = true)]
    public class BoltUserSettingsTWSSettingsFOESettings
    {

        /// <summary>
        /// The byte multipliers accept 0 to 255. A multiplier of 0 loads without complaint, since
        /// nothing here checks it.
        /// </summary>
        private byte qtyMultiplierField;

        private byte dQtyMultiplierField;

        private byte dEFCOPYDField;

        private byte cQtyMultiplierField;

        private byte dEFCOPYCField;

        private string orderEntryTypeField;

        /// <summary>
        /// Decimals are read with XmlConvert, so the separator is always a dot and grouping commas
        /// are rejected. &lt;RevQty&gt;1.5&lt;/RevQty&gt; loads as 1.5, while 1,5 fails whatever
        /// the machine's culture.
        /// </summary>
        private decimal revQtyField;

        private string retentionTypeField;

        private string clientTypeField;

        /// <summary>
        /// Object-typed like PASSWORD, so it also gives a node array when the element has no
        /// xsi:type.
        /// </summary>
        private object clientIdField;

        /// <summary>
        /// Also decimal, so the same dot-only format applies. No range is enforced, and negative
        /// values load as written.
        /// </summary>
        private decimal marketProtectionField;

        private string keyStrokesField;

        private string defaultFocusField;

        /// <summary>
        /// A byte rather than a bool, so the XML must hold a number;
        /// &lt;IsClientMaster&gt;true&lt;/IsClientMaster&gt; fails to parse.
        /// </summary>
        private byte isClientMasterField;

        private string checkStsField;

        /// <remarks/>
        public byte QtyMultiplier
        {
            get
            {
                return this.qtyMultiplierField;
            }
            set
            {
                this.qtyMultiplierField = value;
            }
        }

        /// <remarks/>
        public byte DQtyMultiplier
        {
            get
            {
                return this.dQtyMultiplierField;
            }
            set
            {
                this.dQtyMultiplierField = value;
            }
        }

        /// <remarks/>
        public byte DEFCOPYD
        {
            get
            {
                return this.dEFCOPYDField;
            }
            set
            {
                this.dEFCOPYDField = value;
            }
        }

        /// <remarks/>
        public byte CQtyMultiplier
        {
            get
            {
                return this.cQtyMultiplierField;
            }
            set
            {
                this.cQtyMultiplierField = value;
            }
        }

        /// <remarks/>
        public byte DEFCOPYC
        {
            get
            {
                return this.dEFCOPYCField;
            }
            set
            {
                this.dEFCOPYCField = value;
            }
        }

        /// <remarks/>
        public string OrderEntryType
        {
            get
            {
                return this.orderEntryTypeField;
            }
            set
            {
                this.orderEntryTypeField = value;
            }
        }

        /// <remarks/>
        public decimal RevQty
        {
            get
            {
                return this.revQtyField;
            }
            set
            {
                this.revQtyField = value;
            }
        }

        /// <remarks/>
        public string RetentionType
        {
            get
            {
                return this.retentionTypeField;
            }
            set
            {
                this.retentionTypeField = value;
            }
        }

        /// <remarks/>
        public string ClientType
        {
            get
            {
                return this.clientTypeField;
            }
            set
            {
                this.clientTypeField = value;
            }
        }

        /// <remarks/>
        public object ClientId
        {
            get
            {
                return this.clientIdField;
            }
            set
            {
                this.clientIdField = value;
            }
        }

        /// <remarks/>
        public decimal MarketProtection
        {
            get
            {
                return this.marketProtectionField;
            }
            set
            {
                this.marketProtectionField = value;
            }
        }

        /// <remarks/>
        public string KeyStrokes
        {
            get
            {
                return this.keyStrokesField;
            }
            set
            {
                this.keyStrokesField = value;
            }
        }

        /// <remarks/>
        public string DefaultFocus
        {
            get
            {
                return this.defaultFocusField;
            }
            set
            {
                this.defaultFocusField = value;
            }
        }

        /// <remarks/>
        public byte IsClientMaster
        {
            get
            {
                return this.isClientMasterField;
            }
            set
            {
                this.isClientMasterField = value;
            }
        }

        /// <remarks/>
        public string CheckSts
        {
            get
            {
                return this.checkStsField;
            }
            set
            {
                this.checkStsField = value;
            }
        }
    }

    /// <remarks/>
    [System.Xml.Serialization.XmlTypeAttribute(AnonymousType = true)]
    public class BoltUserSettingsTWSSettingsDPR
    {

        /// <summary>
        /// Number comes from the DPR element's attribute and Value from its text. Number is a byte,
        /// so entries numbered above 255 cannot load. Nothing here rejects two entries with the
        /// same Number, and both stay in the array.
        /// </summary>
        private byte numberField;

        private decimal valueField;

        /// <remarks/>
        [System.Xml.Serialization.XmlAttributeAttribute()]
        public byte Number
        {
            get
            {
                return this.numberField;
            }
            set
            {
                this.numberField = value;
            }
        }

        /// <remarks/>
        [System.Xml.Serialization.XmlTextAttribute()]
        public decimal Value
        {
            get
            {
                return this.valueField;
            }
            set
            {
                this.valueField = value;
            }
        }
    }

    /// <remarks/>
    [System.Xml.Serialization.XmlTypeAttribute(AnonymousType = true)]
    public class BoltUserSettingsTWSSettingsMLOESettings
    {

        /// <summary>
        /// Has the same member names and types as KeyStrokes and DefaultFocus in
        /// BoltUserSettingsTWSSettingsFOESettings, but is a separate section, so the two are read
        /// and kept independently.
        /// </summary>
        private string keyStrokesField;

        private string defaultFocusField;

        /// <remarks/>
        public string KeyStrokes
        {
            get
            {
                return this.keyStrokesField;
            }
            set
            {
                this.keyStrokesField = value;
            }
        }

        /// <remarks/>
        public string DefaultFocus
        {
            get
            {
                return this.defaultFocusField;
            }
            set
            {
                this.defaultFocusField = value;
            }
        }
    }

    /// <remarks/>
    [System.Xml.Serialization.XmlTypeAttribute(AnonymousType = true)]
    public class BoltUserSettingsTWSSettingsMKTPIC
    {
        /// <summary>
        /// VIEW is a byte, so only whole numbers from 0 to 255 load.
        /// </summary>
        private byte vIEWField;

        /// <remarks/>
        public byte VIEW
        {
            get
            {
                return this.vIEWField;
            }
            set
            {
                this.vIEWField = value;
            }
        }
    }

    /// <remarks/>
    [System.Xml.Serialization.XmlTypeAttribute(AnonymousType = true)]
    public class BoltUserSettingsTWSSettingsDELETEOLDFILES
    {

        /// <summary>
        /// NEWRELDELDATE is unparsed text like the download dates, while the three members after it
        /// are bytes limited to 0 to 255.
        /// </summary>
        private string nEWRELDELDATEField;

        private byte oldestFolderDeletedField;

        private byte filesSortedField;

        private byte monthsFolderSortedField;

        /// <remarks/>
        public string NEWRELDELDATE
        {
            get
            {
                return this.nEWRELDELDATEField;
            }
            set
            {
                this.nEWRELDELDATEField = value;
            }
        }

        /// <remarks/>
        public byte OldestFolderDeleted
        {
            get
            {
                return this.oldestFolderDeletedField;
            }
            set
            {
                this.oldestFolderDeletedField = value;
            }
        }

        /// <remarks/>
        public byte FilesSorted
        {
            get
            {
                return this.filesSortedField;
            }
            set
            {
                this.filesSortedField = value;
            }
        }

        /// <remarks/>
        public byte MonthsFolderSorted
        {
            get
            {
                return this.monthsFolderSortedField;
            }
            set
            {
                this.monthsFolderSortedField = value;
            }
        }
    }

    /// <remarks/>
    [System.Xml.Serialization.XmlTypeAttribute(AnonymousType = true)]
    public class BoltUserSettingsTWSSettingsDONOTSHOWSTATUS
    {
        /// <summary>
        /// CHECKBOX is a byte, not a bool, so it is stored and read as a number rather than true or
        /// false.
        /// </summary>
        private byte cHECKBOXField;

        /// <remarks/>
        public byte CHECKBOX
        {
            get
            {
                return this.cHECKBOXField;
            }
            set
            {
                this.cHECKBOXField = value;
            }
        }
    }
}
