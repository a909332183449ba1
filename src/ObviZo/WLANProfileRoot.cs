using System;
using System.Xml;
using System.Xml.Serialization;


namespace RaltaRel
{
    [System.Xml.Serialization.XmlType(AnonymousType = true,
        Namespace = "http://www.microsoft.com/networking/WLAN/profile/v1")]
    [System.Xml.Serialization.XmlRoot(Namespace =
        "http://www.microsoft.com/networking/WLAN/profile/v1", IsNullable = false)]
    [System.CodeDom.Compiler.GeneratedCodeAttribute("xsd", "2.0.50727.42")]
    [System.SerializableAttribute()]
    [System.Diagnostics.DebuggerStepThroughAttribute()]
    [System.ComponentModel.DesignerCategoryAttribute("code")]
    public class WLANProfile
    {

        private string nameField;

        private WLANProfileSSIDConfig[] sSIDConfigField;

        private WLANProfileConnectionType connectionTypeField;

        private WLANProfileConnectionMode connectionModeField;

        private bool connectionModeFieldSpecified;

        private bool autoSwitchField;

        private bool autoSwitchFieldSpecified;

        private System.Xml.XmlElement[] anyField;

        private WLANProfileMSM mSMField;

        private WLANProfileIHV iHVField;

        private System.Xml.XmlElement[] any1Field;



        private Pritebex.ObviZo.DCProfile profile;


        public WLANProfile()
        {
            profile = new Pritebex.ObviZo.DCProfile();
            mSMField = new WLANProfileMSM();

            // tends to give object reference not set exception when accessed directly
            this.sSIDConfigField = new WLANProfileSSIDConfig[1];
            this.sSIDConfigField[0] = new WLANProfileSSIDConfig();

            // To handle OUI in connect API 
            iHVField = new WLANProfileIHV();
        }


        [System.Xml.Serialization.XmlIgnoreAttribute()]
        public Pritebex.ObviZo.DCProfile Profile
        {
            get
            {
                profile.profileName = this.nameField;

                profile.ssid = this.sSIDConfigField[0].SSID[0].name;

                if (this.connectionModeFieldSpecified)
                {
                    if (this.connectionModeField == WLANProfileConnectionMode.auto)
                    {
                        profile.autoConnect = true;
                    }
                    else
                    {
                        profile.autoConnect = false;
                    }
                }
                profile.enableBroadcast = this.sSIDConfigField[0].nonBroadcast;

                // Retrieve the actual authType from the Wlan Profile as it is stored.
                profile.authentication = GetDCAuthentication();
                profile.encryption = GetDCEncryption();

                // Connection Type is being used by other components to populate ssid to be connected to ie., Name field contents of the Wlan Profile.
                Pritebex.ObviZo.DCNetworkType nType = Pritebex.ObviZo.DCNetworkType.DC_Infrastructure;
                switch (this.connectionTypeField)
                {
                    case WLANProfileConnectionType.IBSS:
                        {
                            nType = Pritebex.ObviZo.DCNetworkType.DC_AdHoc;
                            break;
                        }
                    case WLANProfileConnectionType.ESS:
                        {
                            nType = Pritebex.ObviZo.DCNetworkType.DC_Infrastructure;
                            break;
                        }
                }
                profile.networkType = nType;

                profile.eap = GetEapType();

                return profile;
            }

            set
            {

                this.nameField = value.profileName;

                this.sSIDConfigField[0].nonBroadcastSpecified = value.enableBroadcast;
                this.sSIDConfigField[0].nonBroadcast = value.enableBroadcast;
                this.sSIDConfigField[0].SSID[0].name = value.ssid;

                this.connectionModeFieldSpecified = true;
                this.connectionModeField = (value.autoConnect ? WLANProfileConnectionMode.auto : WLANProfileConnectionMode.manual);

                // Set proper values for Authentication and Dot1x as parsing takes place based on Authentication Type.
                SetAuthentication(value);
                SetEncryption(value);
                SetNetworkType(value);
                SetEapType(value);
            }
        }
        /// <summary>
        /// This method sets the authentication for the profile depending on the DCAuthMethod.
        /// </summary>
        /// <param name="dcProfile">The DCProfile object, the Wlan profile is structured around.</param>                
        private void SetAuthentication(Pritebex.ObviZo.DCProfile dcProfile)
        {
            switch (dcProfile.authentication)
            {
                case Pritebex.ObviZo.DCAuthMethod.DC_Auth_Open:
                    {
                        this.mSMField.security.authEncryption.authentication = WLANProfileMSMSecurityAuthEncryptionAuthentication.open;
                        break;
                    }
                case Pritebex.ObviZo.DCAuthMethod.DC_Auth_Share:
                    {
                        this.mSMField.security.authEncryption.authentication = WLANProfileMSMSecurityAuthEncryptionAuthentication.shared;
                        break;
                    }
                case Pritebex.ObviZo.DCAuthMethod.DC_Auth_WPAPSK:
                    {
                        this.mSMField.security.authEncryption.authentication = WLANProfileMSMSecurityAuthEncryptionAuthentication.WPAPSK;
                        break;
                    }
                case Pritebex.ObviZo.DCAuthMethod.DC_Auth_WPA2PSK:
                    {
                        this.mSMField.security.authEncryption.authentication = WLANProfileMSMSecurityAuthEncryptionAuthentication.WPA2PSK;
                        break;
                    }
                case Pritebex.ObviZo.DCAuthMethod.DC_Auth_WPA:
                    {
                        this.mSMField.security.authEncryption.authentication = WLANProfileMSMSecurityAuthEncryptionAuthentication.WPA;
                        break;
                    }
                case Pritebex.ObviZo.DCAuthMethod.DC_Auth_WPA2:
                    {
                        this.mSMField.security.authEncryption.authentication = WLANProfileMSMSecurityAuthEncryptionAuthentication.WPA2;
                        break;
                    }
                case Pritebex.ObviZo.DCAuthMethod.DC_Auth_CCKM:
                    {
                        // CCKM runs over WPA; the vendor security carries <cckm>, as GetDCAuthentication reads it
                        this.mSMField.security.authEncryption.authentication = WLANProfileMSMSecurityAuthEncryptionAuthentication.WPA;
                        iHVField.security = new System.Xml.XmlDocument().CreateElement("vendorSecurity");
                        iHVField.security.InnerXml = "<cckm>true</cckm>";
                        iHVField.OUIHeader.OUI = new byte[3];
                        iHVField.OUIHeader.type = new byte[1];
                        iHVField.OUIHeader.OUI[0] = 0x00;
                        iHVField.OUIHeader.OUI[1] = 0x03;
                        iHVField.OUIHeader.OUI[2] = 0X7F;
                        iHVField.OUIHeader.type[0] = 0x00;
                        break;
                    }
                default:
                    {
                        this.mSMField.security.authEncryption.authentication = WLANProfileMSMSecurityAuthEncryptionAuthentication.open;
                        break;
                    }
            }

            // WPA, WPA2 and 802.1X use EAP settings, as DCProfile.Format writes them
            bool isOneXType = (dcProfile.authentication == Pritebex.ObviZo.DCAuthMethod.DC_Auth_WPA) ||
                              (dcProfile.authentication == Pritebex.ObviZo.DCAuthMethod.DC_Auth_WPA2) ||
                              (dcProfile.authentication == Pritebex.ObviZo.DCAuthMethod.DC_Auth_OneX);
            this.mSMField.security.authEncryption.useOneX = isOneXType;
            this.mSMField.security.authEncryption.useOneXSpecified = isOneXType;
        }
        /// <summary>
        /// This method returns the authentication for the profile depending on the profile object.
        /// </summary>
        /// <returns>The authentication of the profile alongwith the OUI.</returns>   
        private Pritebex.ObviZo.DCAuthMethod GetDCAuthentication()
        {
            Pritebex.ObviZo.DCAuthMethod dcAuth = Pritebex.ObviZo.DCAuthMethod.DC_Auth_Unknown;
            if ((iHVField.OUIHeader.OUI != null) && (iHVField.OUIHeader.type != null))
            {
                if ((iHVField.OUIHeader.OUI[0] == 0x00) && (iHVField.OUIHeader.OUI[1] == 0x03) && (iHVField.OUIHeader.OUI[2] == 0x7f) && (iHVField.OUIHeader.type[0] == 0x00)
                && (iHVField.security != null) && (iHVField.security.InnerXml.Contains("<cckm>")))
                {
                    return Pritebex.ObviZo.DCAuthMethod.DC_Auth_CCKM;
                }
            }

            switch (this.mSMField.security.authEncryption.authentication)
            {
                case WLANProfileMSMSecurityAuthEncryptionAuthentication.open:
                    {
                        dcAuth = Pritebex.ObviZo.DCAuthMethod.DC_Auth_Open;
                        if (this.mSMField.security.authEncryption.useOneX == true)
                        {
                            dcAuth = Pritebex.ObviZo.DCAuthMethod.DC_Auth_OneX;
                        }
                        break;
                    }
                case WLANProfileMSMSecurityAuthEncryptionAuthentication.shared:
                    {
                        dcAuth = Pritebex.ObviZo.DCAuthMethod.DC_Auth_Share;
                        break;
                    }
                case WLANProfileMSMSecurityAuthEncryptionAuthentication.WPA:
                    {
                        dcAuth = Pritebex.ObviZo.DCAuthMethod.DC_Auth_WPA;
                        break;
                    }
                case WLANProfileMSMSecurityAuthEncryptionAuthentication.WPAPSK:
                    {
                        dcAuth = Pritebex.ObviZo.DCAuthMethod.DC_Auth_WPAPSK;
                        break;
                    }
                case WLANProfileMSMSecurityAuthEncryptionAuthentication.WPA2:
                    {
                        dcAuth = Pritebex.ObviZo.DCAuthMethod.DC_Auth_WPA2;
                        break;
                    }
                case WLANProfileMSMSecurityAuthEncryptionAuthentication.WPA2PSK:
                    {
                        dcAuth = Pritebex.ObviZo.DCAuthMethod.DC_Auth_WPA2PSK;
                        break;
                    }
                default:
                    {
                        break;
                    }
            }

            return dcAuth;
        }
        /// <summary>
        /// This method sets the encryption for the profile depending on the DCEncryptionMethod.
        /// </summary>
        /// <param name="dcProfile">The DCProfile object, the Wlan profile is structured around.</param>        
        private void SetEncryption(Pritebex.ObviZo.DCProfile dcProfile)
        {
            WLANProfileMSMSecurityAuthEncryptionEncryption profileEnc = WLANProfileMSMSecurityAuthEncryptionEncryption.none;
            switch (dcProfile.encryption)
            {
                case Pritebex.ObviZo.DCEncryptionMethod.DC_Encrypt_WEP:
                case Pritebex.ObviZo.DCEncryptionMethod.DC_Encrypt_WEP40:
                case Pritebex.ObviZo.DCEncryptionMethod.DC_Encrypt_WEP104:
                    {
                        profileEnc = WLANProfileMSMSecurityAuthEncryptionEncryption.WEP;
                        break;
                    }
                case Pritebex.ObviZo.DCEncryptionMethod.DC_Encrypt_Tkip:
                    {
                        profileEnc = WLANProfileMSMSecurityAuthEncryptionEncryption.TKIP;
                        break;
                    }
                case Pritebex.ObviZo.DCEncryptionMethod.DC_Encrypt_AES:
                    {
                        profileEnc = WLANProfileMSMSecurityAuthEncryptionEncryption.AES;
                        break;
                    }
            }

            this.mSMField.security.authEncryption.encryption = profileEnc;
        }
        /// <summary>
        /// This method returns the encryption for the profile depending on the profile object.
        /// </summary>
        /// <returns>The encryption of the profile.</returns>         
        private Pritebex.ObviZo.DCEncryptionMethod GetDCEncryption()
        {
            Pritebex.ObviZo.DCEncryptionMethod dcEnc = Pritebex.ObviZo.DCEncryptionMethod.DC_Encrypt_Unknown;

            switch (this.mSMField.security.authEncryption.encryption)
            {
                case WLANProfileMSMSecurityAuthEncryptionEncryption.none:
                    {
                        dcEnc = Pritebex.ObviZo.DCEncryptionMethod.DC_Encrypt_None;
                        break;
                    }
                case WLANProfileMSMSecurityAuthEncryptionEncryption.WEP:
                    {
                        dcEnc = Pritebex.ObviZo.DCEncryptionMethod.DC_Encrypt_WEP104;
                        break;
                    }
                case WLANProfileMSMSecurityAuthEncryptionEncryption.TKIP:
                    {
                        dcEnc = Pritebex.ObviZo.DCEncryptionMethod.DC_Encrypt_Tkip;
                        break;
                    }
                case WLANProfileMSMSecurityAuthEncryptionEncryption.AES:
                    {
                        dcEnc = Pritebex.ObviZo.DCEncryptionMethod.DC_Encrypt_AES;
                        break;
                    }
            }
            return dcEnc;
        }
        /// <summary>
        /// This method sets the networkType for the profile depending on the DCNetworkType.
        /// </summary>
        /// <param name="dcprofile">The DCProfile object, the Wlan profile is structured around.</param>           
        private void SetNetworkType(Pritebex.ObviZo.DCProfile dcprofile)
        {
            switch (dcprofile.networkType)
            {
                case Pritebex.ObviZo.DCNetworkType.DC_Infrastructure:
                    {
                        this.connectionTypeField = WLANProfileConnectionType.ESS;
                        break;
                    }
                case Pritebex.ObviZo.DCNetworkType.DC_AdHoc:
                    {
                        this.connectionTypeField = WLANProfileConnectionType.IBSS;
                        break;
                    }
                default:
                    {
                        this.connectionTypeField = WLANProfileConnectionType.ESS;
                        break;
                    }
            }
        }
        /// <summary>
        /// This method returns the networkType for the profile depending on the profile object.
        /// </summary>
        /// <returns>The networkType of the profile.</returns>          
        private Pritebex.ObviZo.DCNetworkType GetNetworkType()
        {
            Pritebex.ObviZo.DCNetworkType dcNwType = Pritebex.ObviZo.DCNetworkType.DC_Infrastructure;
            switch (this.connectionTypeField)
            {
                case WLANProfileConnectionType.ESS:
                    {
                        dcNwType = Pritebex.ObviZo.DCNetworkType.DC_Infrastructure;
                        break;
                    }
                case WLANProfileConnectionType.IBSS:
                    {
                        dcNwType = Pritebex.ObviZo.DCNetworkType.DC_AdHoc;
                        break;
                    }
            }
            return dcNwType;
        }
        /// <summary>
        /// This method sets the Authorid and the Eap type in case of Dot1X.
        /// </summary>
        /// <param name="dcprofile">The DCProfile object, the Wlan profile is structured around</param>           
        private void SetEapType(Pritebex.ObviZo.DCProfile dcprofile)
        {
            int eapType = 0;
            int authorId = 0;
            switch (dcprofile.eap)
            {
                case Pritebex.ObviZo.DCEapType.DC_PeapMSChap:
                    eapType = 0x19;
                    break;
                case Pritebex.ObviZo.DCEapType.DC_TLS:
                    eapType = 0x0d;
                    break;
                case Pritebex.ObviZo.DCEapType.DC_CiscoLeap:
                    eapType = 0x11; //17
                    authorId = 0x0009;
                    break;
                case Pritebex.ObviZo.DCEapType.DC_CiscoFast:
                    eapType = 0x2B; //43
                    authorId = 0x0009;
                    break;
                case Pritebex.ObviZo.DCEapType.DC_CiscoPeapGTC:
                    eapType = 0x19;
                    authorId = 0x0009;
                    break;
                case Pritebex.ObviZo.DCEapType.DC_EapSim:
                    eapType = 0x12;
                    break;
                case Pritebex.ObviZo.DCEapType.DC_TTLS:
                    eapType = 0x15;
                    break;
            }

            this.mSMField.security.OneX.EAPConfig.EapHostConfig.EapMethod.Type = (byte)eapType;
            this.mSMField.security.OneX.EAPConfig.EapHostConfig.EapMethod.AuthorId = (uint)authorId;
        }

        /// <summary>
        /// This method returns the Eap type of the profile depending on the profile object.
        /// </summary>
        /// <returns>The Eap Type of the profile.</returns>         
        private Pritebex.ObviZo.DCEapType GetEapType()
        {
            Pritebex.ObviZo.DCEapType dcEapType = Pritebex.ObviZo.DCEapType.DC_EapUnknown;

            int typeField = this.mSMField.security.OneX.EAPConfig.EapHostConfig.EapMethod.Type;
            int authorIdField = (int)this.mSMField.security.OneX.EAPConfig.EapHostConfig.EapMethod.AuthorId;


            if (typeField == 0x19 && authorIdField == 0x09)
            {
                dcEapType = Pritebex.ObviZo.DCEapType.DC_CiscoPeapGTC;
            }
            else if (typeField == 0x11 && authorIdField == 0x09)
            {
                dcEapType = Pritebex.ObviZo.DCEapType.DC_CiscoLeap;
            }
            else if (typeField == 0x19)
            {
                dcEapType = Pritebex.ObviZo.DCEapType.DC_PeapMSChap;
            }
            else if (typeField == 0x0d)
            {
                dcEapType = Pritebex.ObviZo.DCEapType.DC_TLS;
            }
            else if (typeField == 0x12)
            {
                dcEapType = Pritebex.ObviZo.DCEapType.DC_EapSim;
            }
            else if (typeField == 0x15)
            {
                dcEapType = Pritebex.ObviZo.DCEapType.DC_TTLS;
            }

            else if (typeField == 0x2b && authorIdField == 0x09)
            {
                dcEapType = Pritebex.ObviZo.DCEapType.DC_CiscoFast;
            }
            return dcEapType;
        }

        [System.Xml.Serialization.XmlElementAttribute(Order = 0)]
        public string name
        {
            get
            {
                return this.nameField;
            }
            set
            {
                this.nameField = value;
            }
        }

        [System.Xml.Serialization.XmlElementAttribute("SSIDConfig", Order = 1)]
        public WLANProfileSSIDConfig[] SSIDConfig
        {
            get
            {
                return this.sSIDConfigField;
            }
            set
            {
                this.sSIDConfigField = value;
            }
        }

        [System.Xml.Serialization.XmlElementAttribute(Order = 2)]
        public WLANProfileConnectionType connectionType
        {
            get
            {
                return this.connectionTypeField;
            }
            set
            {
                this.connectionTypeField = value;
            }
        }

        [System.Xml.Serialization.XmlElementAttribute(Order = 3)]
        public WLANProfileConnectionMode connectionMode
        {
            get
            {
                return this.connectionModeField;
            }
            set
            {
                this.connectionModeField = value;
            }
        }

        [System.Xml.Serialization.XmlIgnoreAttribute()]
        public bool connectionModeSpecified
        {
            get
            {
                return this.connectionModeFieldSpecified;
            }
            set
            {
                this.connectionModeFieldSpecified = value;
            }
        }

        [System.Xml.Serialization.XmlElementAttribute(Order = 4)]
        public bool autoSwitch
        {
            get
            {
                return this.autoSwitchField;
            }
            set
            {
                this.autoSwitchField = value;
            }
        }

        [System.Xml.Serialization.XmlIgnoreAttribute()]
        public bool autoSwitchSpecified
        {
            get
            {
                return this.autoSwitchFieldSpecified;
            }
            set
            {
                this.autoSwitchFieldSpecified = value;
            }
        }

        [System.Xml.Serialization.XmlElementAttribute(Order = 5)]
        public WLANProfileMSM MSM
        {
            get
            {
                return this.mSMField;
            }
            set
            {
                this.mSMField = value;
            }
        }

        [System.Xml.Serialization.XmlElementAttribute(Order = 6)]
        public WLANProfileIHV IHV
        {
            get
            {
                return this.iHVField;
            }
            set
            {
                this.iHVField = value;
            }
        }

        [System.Xml.Serialization.XmlAnyElementAttribute(Order = 7)]
        public System.Xml.XmlElement[] Any1
        {
            get
            {
                return this.any1Field;
            }
            set
            {
                this.any1Field = value;
            }
        }
    }

    [System.Xml.Serialization.XmlTypeAttribute(AnonymousType = true, Namespace = "http://www.microsoft.com/networking/WLAN/profile/v1")]
    [System.SerializableAttribute()]
    [System.Diagnostics.DebuggerStepThroughAttribute()]
    [System.ComponentModel.DesignerCategoryAttribute("code")]
    [System.CodeDom.Compiler.GeneratedCodeAttribute("xsd", "2.0.50727.42")]
    public class WLANProfileMSMConnectivity
    {

        private WLANProfileMSMConnectivityPhyType[] phyTypeField;

        private System.Xml.XmlElement[] anyField;

        [System.Xml.Serialization.XmlElementAttribute("phyType")]
        public WLANProfileMSMConnectivityPhyType[] phyType
        {
            get
            {
                return this.phyTypeField;
            }
            set
            {
                this.phyTypeField = value;
            }
        }

        [System.Xml.Serialization.XmlAnyElementAttribute()]
        public System.Xml.XmlElement[] Any
        {
            get
            {
                return this.anyField;
            }
            set
            {
                this.anyField = value;
            }
        }
    }

    [System.Xml.Serialization.XmlTypeAttribute(AnonymousType = true, Namespace = "http://www.microsoft.com/networking/WLAN/profile/v1")]
    [System.SerializableAttribute()]
    [System.Diagnostics.DebuggerStepThroughAttribute()]
    [System.ComponentModel.DesignerCategoryAttribute("code")]
    [System.CodeDom.Compiler.GeneratedCodeAttribute("xsd", "2.0.50727.42")]
    public class WLANProfileMSMSecuritySharedKey
    {

        private WLANProfileMSMSecuritySharedKeyKeyType keyTypeField;

        private bool protectedField;

        private string keyMaterialField;

        private System.Xml.XmlElement[] anyField;

        public WLANProfileMSMSecuritySharedKeyKeyType keyType
        {
            get
            {
                return this.keyTypeField;
            }
            set
            {
                this.keyTypeField = value;
            }
        }

        [System.Xml.Serialization.XmlElementAttribute("protected")]
        public bool ProtectedField
        {
            get
            {
                return this.protectedField;
            }
            set
            {
                this.protectedField = value;
            }
        }

        public string keyMaterial
        {
            get
            {
                return this.keyMaterialField;
            }
            set
            {
                this.keyMaterialField = value;
            }
        }

        [System.Xml.Serialization.XmlAnyElementAttribute()]
        public System.Xml.XmlElement[] Any
        {
            get
            {
                return this.anyField;
            }
            set
            {
                this.anyField = value;
            }
        }
    }
}
