namespace RaltaRel {
    using System.Xml.Serialization;

    [System.SerializableAttribute()]
    [System.ComponentModel.DesignerCategoryAttribute("code")]
    [System.Xml.Serialization.XmlTypeAttribute(AnonymousType=true, Namespace="http://www.microsoft.com/networking/WLAN/profile/v1")]
    [System.CodeDom.Compiler.GeneratedCodeAttribute("xsd", "2.0.50727.42")]
    [System.Diagnostics.DebuggerStepThroughAttribute()]
    public class WLANProfileMSM {
        private WLANProfileMSMConnectivity connectivityField;
        private WLANProfileMSMSecurity securityField;
        private System.Xml.XmlElement[] anyField;
     
        public WLANProfileMSM() {
            this.securityField = new WLANProfileMSMSecurity();
        }

        public WLANProfileMSMConnectivity connectivity {
            get {
                return this.connectivityField;
            }
            set {
                this.connectivityField = value;
            }
        }
     
        public WLANProfileMSMSecurity security {
            get {
                return this.securityField;
            }
            set {
                this.securityField = value;
            }
        }
     
        [System.Xml.Serialization.XmlAnyElementAttribute()]
        public System.Xml.XmlElement[] Any {
            get {
                return this.anyField;
            }
            set {
                this.anyField = value;
            }
        }
    }

    [System.SerializableAttribute()]
    [System.ComponentModel.DesignerCategoryAttribute("code")]
    [System.Xml.Serialization.XmlTypeAttribute(AnonymousType=true, Namespace="http://www.microsoft.com/networking/WLAN/profile/v1")]
    [System.Diagnostics.DebuggerStepThroughAttribute()]
    [System.CodeDom.Compiler.GeneratedCodeAttribute("xsd", "2.0.50727.42")]
    public class WLANProfileMSMSecurity {
        private WLANProfileMSMSecurityAuthEncryption authEncryptionField;
        private WLANProfileMSMSecurityOneX oneXField;
        private WLANProfileMSMSecuritySharedKey sharedKeyField;
        private string keyIndexField;
        private WLANProfileMSMSecurityPMKCacheMode pMKCacheModeField;
        private bool pMKCacheModeFieldSpecified;
        private string pMKCacheTTLField;
        private string pMKCacheSizeField;
        private WLANProfileMSMSecurityPreAuthMode preAuthModeField;
        private bool preAuthModeFieldSpecified;
        private string preAuthThrottleField;
        private System.Xml.XmlElement[] anyField;
     
        public WLANProfileMSMSecurity() {
            this.authEncryptionField = new WLANProfileMSMSecurityAuthEncryption();
            this.oneXField = new WLANProfileMSMSecurityOneX();
        }
     
        [System.Xml.Serialization.XmlElementAttribute(Order=0)]
        public WLANProfileMSMSecurityAuthEncryption authEncryption {
            get {
                return this.authEncryptionField;
            }
            set {
                this.authEncryptionField = value;
            }
        }
     
        [System.Xml.Serialization.XmlElementAttribute(Namespace="http://www.microsoft.com/networking/OneX/v1", Order=1)]
        public WLANProfileMSMSecurityOneX OneX {
            get {
                return this.oneXField;
            }
            set {
                this.oneXField = value;
            }
        }
     
        [System.Xml.Serialization.XmlElementAttribute(Order=2)]
        public WLANProfileMSMSecuritySharedKey sharedKey {
            get {
                return this.sharedKeyField;
            }
            set {
                this.sharedKeyField = value;
            }
        }
     
        [System.Xml.Serialization.XmlElementAttribute(DataType="integer", Order=3)]
        public string keyIndex {
            get {
                return this.keyIndexField;
            }
            set {
                this.keyIndexField = value;
            }
        }
     
        [System.Xml.Serialization.XmlElementAttribute(Order=4)]
        public WLANProfileMSMSecurityPMKCacheMode PMKCacheMode {
            get {
                return this.pMKCacheModeField;
            }
            set {
                this.pMKCacheModeField = value;
            }
        }
     
        [System.Xml.Serialization.XmlIgnoreAttribute()]
        public bool PMKCacheModeSpecified {
            get {
                return this.pMKCacheModeFieldSpecified;
            }
            set {
                this.pMKCacheModeFieldSpecified = value;
            }
        }
     
        [System.Xml.Serialization.XmlElementAttribute(DataType="integer", Order=5)]
        public string PMKCacheTTL {
            get {
                return this.pMKCacheTTLField;
            }
            set {
                this.pMKCacheTTLField = value;
            }
        }
     
        [System.Xml.Serialization.XmlElementAttribute(DataType="integer", Order=6)]
        public string PMKCacheSize {
            get {
                return this.pMKCacheSizeField;
            }
            set {
                this.pMKCacheSizeField = value;
            }
        }
     
        [System.Xml.Serialization.XmlElementAttribute(Order=7)]
        public WLANProfileMSMSecurityPreAuthMode preAuthMode {
            get {
                return this.preAuthModeField;
            }
            set {
                this.preAuthModeField = value;
            }
        }
     
        [System.Xml.Serialization.XmlIgnoreAttribute()]
        public bool preAuthModeSpecified {
            get {
                return this.preAuthModeFieldSpecified;
            }
            set {
                this.preAuthModeFieldSpecified = value;
            }
        }
     
        [System.Xml.Serialization.XmlElementAttribute(DataType="integer", Order=8)]
        public string preAuthThrottle {
            get {
                return this.preAuthThrottleField;
            }
            set {
                this.preAuthThrottleField = value;
            }
        }
     
        [System.Xml.Serialization.XmlAnyElementAttribute(Order=9)]
        public System.Xml.XmlElement[] Any {
            get {
                return this.anyField;
            }
            set {
                this.anyField = value;
            }
        }
    }

    [System.SerializableAttribute()]
    [System.Diagnostics.DebuggerStepThroughAttribute()]
    [System.CodeDom.Compiler.GeneratedCodeAttribute("xsd", "2.0.50727.42")]
    [System.ComponentModel.DesignerCategoryAttribute("code")]
    [System.Xml.Serialization.XmlTypeAttribute(AnonymousType=true)]
    public class WLANProfileMSMSecurityOneX {
        private bool cacheUserDataField;
        private bool cacheUserDataFieldSpecified;
        private WLANProfileMSMSecurityOneXHeldPeriod heldPeriodField;
        private bool heldPeriodFieldSpecified;
        private WLANProfileMSMSecurityOneXAuthPeriod authPeriodField;
        private bool authPeriodFieldSpecified;
        private WLANProfileMSMSecurityOneXStartPeriod startPeriodField;
        private bool startPeriodFieldSpecified;
        private WLANProfileMSMSecurityOneXMaxStart maxStartField;
        private bool maxStartFieldSpecified;
        private WLANProfileMSMSecurityOneXMaxAuthFailures maxAuthFailuresField;
        private bool maxAuthFailuresFieldSpecified;
        private WLANProfileMSMSecurityOneXSupplicantMode supplicantModeField;
        private bool supplicantModeFieldSpecified;
        private WLANProfileMSMSecurityOneXAuthMode authModeField;
        private bool authModeFieldSpecified;
        private WLANProfileMSMSecurityOneXSingleSignOn singleSignOnField;
        private WLANProfileMSMSecurityOneXEAPConfig eAPConfigField;
        private System.Xml.XmlElement[] anyField;
     
        public WLANProfileMSMSecurityOneX() {
            this.eAPConfigField = new WLANProfileMSMSecurityOneXEAPConfig();
        }
     
        public bool cacheUserData {
            get {
                return this.cacheUserDataField;
            }
            set {
                this.cacheUserDataField = value;
            }
        }
     
        [System.Xml.Serialization.XmlIgnoreAttribute()]
        public bool cacheUserDataSpecified {
            get {
                return this.cacheUserDataFieldSpecified;
            }
            set {
                this.cacheUserDataFieldSpecified = value;
            }
        }
     
        public WLANProfileMSMSecurityOneXHeldPeriod heldPeriod {
            get {
                return this.heldPeriodField;
            }
            set {
                this.heldPeriodField = value;
            }
        }
     
        [System.Xml.Serialization.XmlIgnoreAttribute()]
        public bool heldPeriodSpecified {
            get {
                return this.heldPeriodFieldSpecified;
            }
            set {
                this.heldPeriodFieldSpecified = value;
            }
        }
     
        public WLANProfileMSMSecurityOneXAuthPeriod authPeriod {
            get {
                return this.authPeriodField;
            }
            set {
                this.authPeriodField = value;
            }
        }
     
        [System.Xml.Serialization.XmlIgnoreAttribute()]
        public bool authPeriodSpecified {
            get {
                return this.authPeriodFieldSpecified;
            }
            set {
                this.authPeriodFieldSpecified = value;
            }
        }
     
        public WLANProfileMSMSecurityOneXStartPeriod startPeriod {
            get {
                return this.startPeriodField;
            }
            set {
                this.startPeriodField = value;
            }
        }
     
        [System.Xml.Serialization.XmlIgnoreAttribute()]
        public bool startPeriodSpecified {
            get {
                return this.startPeriodFieldSpecified;
            }
            set {
                this.startPeriodFieldSpecified = value;
            }
        }
     
        public WLANProfileMSMSecurityOneXMaxStart maxStart {
            get {
                return this.maxStartField;
            }
            set {
                this.maxStartField = value;
            }
        }
     
        [System.Xml.Serialization.XmlIgnoreAttribute()]
        public bool maxStartSpecified {
            get {
                return this.maxStartFieldSpecified;
            }
            set {
                this.maxStartFieldSpecified = value;
            }
        }
     
        public WLANProfileMSMSecurityOneXMaxAuthFailures maxAuthFailures {
            get {
                return this.maxAuthFailuresField;
            }
            set {
                this.maxAuthFailuresField = value;
            }
        }
     
        [System.Xml.Serialization.XmlIgnoreAttribute()]
        public bool maxAuthFailuresSpecified {
            get {
                return this.maxAuthFailuresFieldSpecified;
            }
            set {
                this.maxAuthFailuresFieldSpecified = value;
            }
        }
     
        public WLANProfileMSMSecurityOneXSupplicantMode supplicantMode {
            get {
                return this.supplicantModeField;
            }
            set {
                this.supplicantModeField = value;
            }
        }
     
        [System.Xml.Serialization.XmlIgnoreAttribute()]
        public bool supplicantModeSpecified {
            get {
                return this.supplicantModeFieldSpecified;
            }
            set {
                this.supplicantModeFieldSpecified = value;
            }
        }
     
        public WLANProfileMSMSecurityOneXAuthMode authMode {
            get {
                return this.authModeField;
            }
            set {
                this.authModeField = value;
            }
        }
     
        [System.Xml.Serialization.XmlIgnoreAttribute()]
        public bool authModeSpecified {
            get {
                return this.authModeFieldSpecified;
            }
            set {
                this.authModeFieldSpecified = value;
            }
        }
     
        public WLANProfileMSMSecurityOneXSingleSignOn singleSignOn {
            get {
                return this.singleSignOnField;
            }
            set {
                this.singleSignOnField = value;
            }
        }
     
        public WLANProfileMSMSecurityOneXEAPConfig EAPConfig {
            get {
                return this.eAPConfigField;
            }
            set {
                this.eAPConfigField = value;
            }
        }
     
        [System.Xml.Serialization.XmlAnyElementAttribute]
        public System.Xml.XmlElement[] Any {
            get {
                return this.anyField;
            }
            set {
                this.anyField = value;
            }
        }
    }

    [System.SerializableAttribute()]
    [System.ComponentModel.DesignerCategoryAttribute("code")]
    [System.Diagnostics.DebuggerStepThroughAttribute()]
    [System.Xml.Serialization.XmlTypeAttribute(AnonymousType=true, Namespace="http://www.microsoft.com/networking/WLAN/profile/v1")]
    [System.CodeDom.Compiler.GeneratedCodeAttribute("xsd", "2.0.50727.42")]
    public class WLANProfileMSMSecurityOneXSingleSignOn {
        private WLANProfileMSMSecurityOneXSingleSignOnType typeField;
        private WLANProfileMSMSecurityOneXSingleSignOnMaxDelay maxDelayField;
        private bool maxDelayFieldSpecified;
        private bool userBasedVirtualLanField;
        private bool userBasedVirtualLanFieldSpecified;
     
        public WLANProfileMSMSecurityOneXSingleSignOnType type {
            get {
                return this.typeField;
            }
            set {
                this.typeField = value;
            }
        }
     
        public WLANProfileMSMSecurityOneXSingleSignOnMaxDelay maxDelay {
            get {
                return this.maxDelayField;
            }
            set {
                this.maxDelayField = value;
            }
        }
     
        [System.Xml.Serialization.XmlIgnoreAttribute()]
        public bool maxDelaySpecified {
            get {
                return this.maxDelayFieldSpecified;
            }
            set {
                this.maxDelayFieldSpecified = value;
            }
        }
     
        public bool userBasedVirtualLan {
            get {
                return this.userBasedVirtualLanField;
            }
            set {
                this.userBasedVirtualLanField = value;
            }
        }
     
        [System.Xml.Serialization.XmlIgnoreAttribute()]
        public bool userBasedVirtualLanSpecified {
            get {
                return this.userBasedVirtualLanFieldSpecified;
            }
            set {
                this.userBasedVirtualLanFieldSpecified = value;
            }
        }
    }

    [System.SerializableAttribute()]
    [System.Xml.Serialization.XmlTypeAttribute(AnonymousType=true)]
    [System.CodeDom.Compiler.GeneratedCodeAttribute("xsd", "2.0.50727.42")]
    [System.Diagnostics.DebuggerStepThroughAttribute()]
    [System.ComponentModel.DesignerCategoryAttribute("code")]
    public class WLANProfileMSMSecurityOneXEAPConfig {
        private WLANProfileMSMSecurityOneXEAPConfigEapHostConfig eapHostConfigField;
        private System.Xml.XmlElement[] anyField;
     
        public WLANProfileMSMSecurityOneXEAPConfig() {
            this.eapHostConfigField = new WLANProfileMSMSecurityOneXEAPConfigEapHostConfig();
        }
     
        [System.Xml.Serialization.XmlElementAttribute(Namespace="http://www.microsoft.com/provisioning/EapHostConfig")]
        public WLANProfileMSMSecurityOneXEAPConfigEapHostConfig EapHostConfig {
            get {
                return this.eapHostConfigField;
            }
            set {
                this.eapHostConfigField = value;
            }
        }
     
        [System.Xml.Serialization.XmlAnyElementAttribute()]
        public System.Xml.XmlElement[] Any {
            get {
                return this.anyField;
            }
            set {
                this.anyField = value;
            }
        }
    }

    [System.SerializableAttribute()]
    [System.Xml.Serialization.XmlTypeAttribute(AnonymousType=true)]
    [System.ComponentModel.DesignerCategoryAttribute("code")]
    [System.CodeDom.Compiler.GeneratedCodeAttribute("xsd", "2.0.50727.42")]
    [System.Diagnostics.DebuggerStepThroughAttribute()]
    public class WLANProfileMSMSecurityOneXEAPConfigEapHostConfig {
        private WLANProfileMSMSecurityOneXEAPConfigEapHostConfigEapMethodType eapMethodTypeField;
        private string configField;
        private byte[] configBlobField;
        private System.Xml.XmlElement[] anyField;
     
        public WLANProfileMSMSecurityOneXEAPConfigEapHostConfig() {
            this.eapMethodTypeField = new WLANProfileMSMSecurityOneXEAPConfigEapHostConfigEapMethodType();
        }
     
        [System.Xml.Serialization.XmlElementAttribute(Order=0)]
        public WLANProfileMSMSecurityOneXEAPConfigEapHostConfigEapMethodType EapMethod {
            get {
                return this.eapMethodTypeField;
            }
            set {
                this.eapMethodTypeField = value;
            }
        }
     
        [System.Xml.Serialization.XmlIgnoreAttribute()]
        public string Config {
            get {
                return this.configField;
            }
            set {
                this.configField = value;
            }
        }
     
        [System.Xml.Serialization.XmlIgnoreAttribute()]
        public byte[] ConfigBlob {
            get {
                return this.configBlobField;
            }
            set {
                this.configBlobField = value;
            }
        }
     
        [System.Xml.Serialization.XmlAnyElementAttribute(Order=3)]
        public System.Xml.XmlElement[] Any {
            get {
                return this.anyField;
            }
            set {
                this.anyField = value;
            }
        }
    }

    [System.SerializableAttribute()]
    [System.ComponentModel.DesignerCategoryAttribute("code")]
    [System.Diagnostics.DebuggerStepThroughAttribute()]
    [System.Xml.Serialization.XmlTypeAttribute(AnonymousType=true, Namespace="http://www.microsoft.com/provisioning/EapCommon")]
    [System.CodeDom.Compiler.GeneratedCodeAttribute("xsd", "2.0.50727.42")]
    public class WLANProfileMSMSecurityOneXEAPConfigEapHostConfigEapMethodType {
        private byte typeField;
        private uint vendorIdField;
        private uint vendorTypeField;
        private uint authorIdField;
     
        public WLANProfileMSMSecurityOneXEAPConfigEapHostConfigEapMethodType() {
            this.vendorIdField = ((uint)(0));
            this.vendorTypeField = ((uint)(0));
        }
     
        [System.Xml.Serialization.XmlElementAttribute(Order=0)]
        public byte Type {
            get {
                return this.typeField;
            }
            set {
                this.typeField = value;
            }
        }
     
        [System.Xml.Serialization.XmlElementAttribute(Order=1)]
        [System.ComponentModel.DefaultValueAttribute(typeof(uint), "0")]
        public uint VendorId {
            get {
                return this.vendorIdField;
            }
            set {
                this.vendorIdField = value;
            }
        }
     
        [System.Xml.Serialization.XmlElementAttribute(Order=2)]
        [System.ComponentModel.DefaultValueAttribute(typeof(uint), "0")]
        public uint VendorType {
            get {
                return this.vendorTypeField;
            }
            set {
                this.vendorTypeField = value;
            }
        }
     
        [System.Xml.Serialization.XmlElementAttribute(Order=3)]
        public uint AuthorId {
            get {
                return this.authorIdField;
            }
            set {
                this.authorIdField = value;
            }
        }
    }

    [System.SerializableAttribute()]
    [System.Xml.Serialization.XmlTypeAttribute(AnonymousType=true, Namespace="http://www.microsoft.com/networking/WLAN/profile/v1")]
    [System.CodeDom.Compiler.GeneratedCodeAttribute("xsd", "2.0.50727.42")]
    [System.Diagnostics.DebuggerStepThroughAttribute()]
    [System.ComponentModel.DesignerCategoryAttribute("code")]
    public class WLANProfileIHV {
        private WLANProfileIHVOUIHeader oUIHeaderField;
        private System.Xml.XmlElement connectivityField;
        private System.Xml.XmlElement securityField;
        private bool useMSOneXField;
        private bool useMSOneXFieldSpecified;
        private System.Xml.XmlElement[] anyField;
     
        public WLANProfileIHV() {
            this.oUIHeaderField = new WLANProfileIHVOUIHeader();
        }
     
        [System.Xml.Serialization.XmlElementAttribute(Order=0)]
        public WLANProfileIHVOUIHeader OUIHeader {
            get {
                return this.oUIHeaderField;
            }
            set {
                this.oUIHeaderField = value;
            }
        }
     
        [System.Xml.Serialization.XmlElementAttribute(Order=1)]
        public System.Xml.XmlElement connectivity {
            get {
                return this.connectivityField;
            }
            set {
                this.connectivityField = value;
            }
        }
     
        [System.Xml.Serialization.XmlElementAttribute(Order=2)]
        public System.Xml.XmlElement security {
            get {
                return this.securityField;
            }
            set {
                this.securityField = value;
            }
        }
     
        [System.Xml.Serialization.XmlElementAttribute(Order=3)]
        public bool useMSOneX {
            get {
                return this.useMSOneXField;
            }
            set {
                this.useMSOneXField = value;
            }
        }
     
        [System.Xml.Serialization.XmlIgnoreAttribute()]
        public bool useMSOneXSpecified {
            get {
                return this.useMSOneXFieldSpecified;
            }
            set {
                this.useMSOneXFieldSpecified = value;
            }
        }
     
        [System.Xml.Serialization.XmlAnyElementAttribute(Order=4)]
        public System.Xml.XmlElement[] Any {
            get {
                return this.anyField;
            }
            set {
                this.anyField = value;
            }
        }
    }

    [System.SerializableAttribute()]
    [System.Diagnostics.DebuggerStepThroughAttribute()]
    [System.CodeDom.Compiler.GeneratedCodeAttribute("xsd", "2.0.50727.42")]
    [System.ComponentModel.DesignerCategoryAttribute("code")]
    [System.Xml.Serialization.XmlTypeAttribute(AnonymousType=true, Namespace="http://www.microsoft.com/networking/WLAN/profile/v1")]
    public class WLANProfileIHVOUIHeader {
        private byte[] oUIField;
        private byte[] typeField;
        private System.Xml.XmlElement[] anyField;
     
        [System.Xml.Serialization.XmlElementAttribute(DataType="hexBinary", Order=0)]
        public byte[] OUI {
            get {
                return this.oUIField;
            }
            set {
                this.oUIField = value;
            }
        }
     
        [System.Xml.Serialization.XmlElementAttribute(DataType="hexBinary", Order=1)]
        public byte[] type {
            get {
                return this.typeField;
            }
            set {
                this.typeField = value;
            }
        }
     
        [System.Xml.Serialization.XmlAnyElementAttribute(Order=2)]
        public System.Xml.XmlElement[] Any {
            get {
                return this.anyField;
            }
            set {
                this.anyField = value;
            }
        }
    }

    [System.SerializableAttribute()]
    [System.Diagnostics.DebuggerStepThroughAttribute()]
    [System.ComponentModel.DesignerCategoryAttribute("code")]
    [System.CodeDom.Compiler.GeneratedCodeAttribute("xsd", "2.0.50727.42")]
    [System.Xml.Serialization.XmlTypeAttribute(AnonymousType=true, Namespace="http://www.microsoft.com/networking/WLAN/profile/v1")]
    public class WLANProfileMSMSecurityAuthEncryption {
        private WLANProfileMSMSecurityAuthEncryptionAuthentication authenticationField;
        private WLANProfileMSMSecurityAuthEncryptionEncryption encryptionField;
        private bool useOneXField;
        private bool useOneXFieldSpecified;
        private System.Xml.XmlElement[] anyField;
     
        [System.Xml.Serialization.XmlElementAttribute(Order=1)]
        public WLANProfileMSMSecurityAuthEncryptionAuthentication authentication {
            get {
                return this.authenticationField;
            }
            set {
                this.authenticationField = value;
            }
        }
     
        [System.Xml.Serialization.XmlElementAttribute(Order=2)]
        public WLANProfileMSMSecurityAuthEncryptionEncryption encryption {
            get {
                return this.encryptionField;
            }
            set {
                this.encryptionField = value;
            }
        }
     
        [System.Xml.Serialization.XmlElementAttribute(Order=3)]
        public bool useOneX {
            get {
                return this.useOneXField;
            }
            set {
                this.useOneXField = value;
            }
        }
     
        [System.Xml.Serialization.XmlIgnoreAttribute()]
        public bool useOneXSpecified {
            get {
                return this.useOneXFieldSpecified;
            }
            set {
                this.useOneXFieldSpecified = value;
            }
        }
     
        [System.Xml.Serialization.XmlAnyElementAttribute(Order=4)]
        public System.Xml.XmlElement[] Any {
            get {
                return this.anyField;
            }
            set {
                this.anyField = value;
            }
        }
    }
}
