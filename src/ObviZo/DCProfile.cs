using System;
using System.ComponentModel;

namespace Pritebex.ObviZo
{
    /// <summary>
    /// Profile Information
    /// </summary>
    public class DCProfile : System.ComponentModel.Component 
    {
        #region Variables
        // The container used to hold components.
        private System.ComponentModel.Container components;
        protected String name;
        protected DCSsid _ssid;
        protected Boolean bBroadcast;
        protected DCAuthMethod _authentication;
        protected DCEncryptionKey[] keyEncryptions;
        protected int keyindex;
        protected DCEncryptionMethod _encryption;
        protected String _wpapsk;
        protected Boolean bHostProfile;
        private String clientName;
        private Boolean bAutoConnect;
        private Boolean bIsPrefered;
        private DCNetworkType type;
        private DCWirelessBand band;
        private DCEapType _eap;
        private DCProfileUserType _userType;
        #endregion

        #region constructors
        /// <summary>
        /// Public constructor for this UserControl.
        /// </summary>
        public DCProfile(System.ComponentModel.IContainer container)
        {
            ///
            /// Required by the Windows.Forms Form Designer
            ///
            container.Add(this);
            // The container is created before any field is set, and Dispose releases it.
            InitializeComponent();

            name = "";
            clientName = "";
            _ssid = new DCSsid("");
            bAutoConnect = true;
            bIsPrefered = false;
            _eap = DCEapType.DC_EapUnknown;
            _userType = DCProfileUserType.DC_AllUser;
            _authentication = DCAuthMethod.DC_Auth_Unknown;
            _encryption = DCEncryptionMethod.DC_Encrypt_Unknown;
            // Always four non-null key slots, so indexes 0-3 can be read without checks.
            this.keyEncryptions = new DCEncryptionKey[4];
            keyEncryptions[0] = new DCEncryptionKey();
            keyEncryptions[1] = new DCEncryptionKey();
            keyEncryptions[2] = new DCEncryptionKey();
            keyEncryptions[3] = new DCEncryptionKey();
            bHostProfile = false;
        }

        /// <summary>
        ///   Default constructor
        /// </summary>
        public DCProfile()
        {
            ///
            /// Required by the Windows.Forms Form Designer
            ///
            InitializeComponent();

            // Same defaults as the constructor above, but this instance isn't added to any
            // container.
            name = "";
            clientName = "";
            _ssid = new DCSsid("");
            bAutoConnect = true;
            bIsPrefered = false;
            _eap = DCEapType.DC_EapUnknown;
            _userType = DCProfileUserType.DC_AllUser;
            _authentication = DCAuthMethod.DC_Auth_Unknown;
            _encryption = DCEncryptionMethod.DC_Encrypt_Unknown;
            this.keys = new DCEncryptionKey[4];
            keys[0] = new DCEncryptionKey();
            keys[1] = new DCEncryptionKey();
            keys[2] = new DCEncryptionKey();
            keys[3] = new DCEncryptionKey();
            bHostProfile = false;

        }
        #endregion

        /// <summary>
        /// This function is used internally to return an XML string for 
        /// the profile object
        /// </summary>
        /// <returns>XML string</returns>
        public String Format() 
        {
            // Only the name and SSID are escaped here; every other piece must already be a valid
            // XML fragment.
            String nonBroadcastField;

            // WPA, WPA2 and 802.1X use EAP settings, the others use keys
            bool isOneXType = (this.authentication == DCAuthMethod.DC_Auth_WPA) ||
                              (this.authentication == DCAuthMethod.DC_Auth_WPA2) ||
                              (this.authentication == DCAuthMethod.DC_Auth_OneX);
            string authEnc = DCProfileFormatter.FormatAuthEncryption(this.authentication, 
                                                                     this.encryption,
                                                                     isOneXType);
            
            string sharedKeyXml;
            string oneXXml;
            // Exactly one of the key block and the OneX block is non-empty, so security holds
            // either keys or EAP settings.
            if (!isOneXType)
            {
                // wpapsk is passed along too and is null if it was never set.
                sharedKeyXml = DCProfileFormatter.FormatSharedKey(this.encryption, this.keys, this.keyindex, wpapsk);
                oneXXml = "";
            }
            else
            {
                sharedKeyXml = "";
                // A fixed PEAP (type 25) setup with MS-CHAPv2 (type 26) inside; the eap property
                // doesn't change it. The server validation prompt stays on and Windows logon
                // credentials aren't used.
                oneXXml = @"			<OneX xmlns=""http://www.microsoft.com/networking/OneX/v1"">
				<EAPConfig>
					<EapHostConfig xmlns=""http://www.microsoft.com/provisioning/EapHostConfig""
							xmlns:eapCommon=""http://www.microsoft.com/provisioning/EapCommon""
							xmlns:baseEap=""http://www.microsoft.com/provisioning/BaseEapMethodConfig"">
						<EapMethod>
							<eapCommon:Type>25</eapCommon:Type>
							<eapCommon:AuthorId>0</eapCommon:AuthorId>
						</EapMethod>
						<Config xmlns:baseEap=""http://www.microsoft.com/provisioning/BaseEapConnectionPropertiesV1""
								xmlns:msPeap=""http://www.microsoft.com/provisioning/MsPeapConnectionPropertiesV1""
								xmlns:msChapV2=""http://www.microsoft.com/provisioning/MsChapV2ConnectionPropertiesV1"">
							<baseEap:Eap>
								<baseEap:Type>25</baseEap:Type>
								<msPeap:EapType>
									<msPeap:ServerValidation>
										<msPeap:DisableUserPromptForServerValidation>false</msPeap:DisableUserPromptForServerValidation>
										<msPeap:TrustedRootCA />
									</msPeap:ServerValidation>
									<msPeap:FastReconnect>true</msPeap:FastReconnect>
									<msPeap:InnerEapOptional>0</msPeap:InnerEapOptional>
									<baseEap:Eap>
										<baseEap:Type>26</baseEap:Type>
										<msChapV2:EapType>
											<msChapV2:UseWinLogonCredentials>false</msChapV2:UseWinLogonCredentials>
										</msChapV2:EapType>
									</baseEap:Eap>
									<msPeap:EnableQuarantineChecks>false</msPeap:EnableQuarantineChecks>
										<msPeap:RequireCryptoBinding>false</msPeap:RequireCryptoBinding>
									<msPeap:PeapExtensions />
								</msPeap:EapType>
							</baseEap:Eap>
						</Config>
					</EapHostConfig>
				</EAPConfig>
			</OneX>";
            }

            if (this.enableBroadcast)
            {
                // The newlines keep the element on its own line right after </SSID> in the
                // template.
                nonBroadcastField = "\n<nonBroadcast>true</nonBroadcast>\n";
            }
            else
            {
                nonBroadcastField = String.Empty;
            }

            String netType;
            // Only ad-hoc maps to IBSS; every other type, unknown included, becomes ESS.
            if (this.networkType == DCNetworkType.DC_AdHoc)
            {
                netType = "IBSS";
            }
            else
            {
                netType = "ESS";
            }

            String conMode;
            if (this.autoConnect)
            {
                conMode = "auto";
            }
            else
            {
                conMode = "manual";
            }

            // The order must match placeholders {0}-{7} in the template below.
            Object[] args = new Object[8];
            // Escape turns &, <, >, quotes and apostrophes into entities. A null name gives null,
            // which String.Format writes as an empty element.
            args[0] = System.Security.SecurityElement.Escape(this.profileName);
            args[1] = System.Security.SecurityElement.Escape(this.ssid);
            args[2] = nonBroadcastField;
            args[3] = netType;
            args[4] = conMode;
            args[5] = authEnc;
            args[6] = sharedKeyXml;
            args[7] = oneXXml;

            // Verbatim string: doubled quotes become single quotes, and a literal brace would need
            // doubling for String.Format.
            return String.Format(@"<?xml version=""1.0""?>
<WLANProfile xmlns=""http://www.microsoft.com/networking/WLAN/profile/v1"">
	<name>{0}</name>
	<SSIDConfig>
		<SSID>
			<name>{1}</name>
		</SSID>{2}
	</SSIDConfig>
	<connectionType>{3}</connectionType>
	<connectionMode>{4}</connectionMode>
	<MSM>
		<security>
{5}
{6}
{7}
		</security>
	</MSM>
</WLANProfile>
", args);
        }
        #region WinComponent_Dispose

        // Clean up any resources being used.

       protected override void Dispose(bool disposing ) {
            // The container is disposed first, then the base, even when the container throws.
            if (disposing) {
                try {
                    if(components != null) 
                        components.Dispose();
                }
                finally {
                    base.Dispose(true);
                }
            }
            else {
                // Finalizer path: only the base is called, since managed members may already be
                // finalized.
                base.Dispose(false);
            }
        }

        #endregion

        ///<summary>
        ///Required method for Designer support - do not modify
        ///the contents of this method with the code editor.
        /// </summary>
        private void InitializeComponent() {
            components = new System.ComponentModel.Container();
        }

        #region Properties
        /// <summary>
        /// This flag indicates if the profile is been used 
        /// by the host for creation of an ad-hoc network.
        /// </summary>
        public Boolean hostMode
        {
            // Read-only. DCHostProfile's constructor sets it to true; the constructors here set it
            // to false.
            get { return this.bHostProfile; }
        }

        /// <summary>
        /// This property return the type of user this profile is defined for.
        /// </summary>
        public DCProfileUserType userType
        {
            // WlanAdapter casts this straight to WLAN profile flags when it creates a profile and
            // sets it back from them when it reads one.
            get { return this._userType; }
            set { this._userType = value; }
        }

        /// <summary>
        /// This property return the name of the profile
        /// </summary>
        public String profileName
        {
            get { return name; }
            set { name = value; }
        }

        /// <summary>
        /// This property sets or returns the SSID of the profile in case of
        /// infrastructure mode network or IBSS network.
        /// </summary>
        public String ssid
        {
            // The setter replaces the wrapper rather than changing it, so a DCSsid obtained
            // earlier keeps the old text.
            get { return _ssid.ssidStr; }

            set { _ssid = new DCSsid(value); }
        }

        /// <summary>
        /// This function sets and returns the authentication method to be used
        /// by the profile.
        /// </summary>
        public DCAuthMethod authentication
        {
            get { return _authentication; }

            set { _authentication = value; }
        }

        /// <summary>
        /// This property sets and returns the encryption method to be used.
        /// </summary>
        public DCEncryptionMethod encryption
        {
            get { return _encryption; }
            set { _encryption = value; }
        }

        /// <summary>
        /// This property sets and returns preshared WEP keys to be used.
        /// </summary>
        public DCEncryptionKey[] keys
        {
            // The constructors fill four slots; an assigned array replaces them as it is, whatever
            // its length.
            set { keyEncryptions = value; }

            get { return keyEncryptions; }
        }

        /// <summary>
        /// Set/Get WPA/WPA2 PSK
        /// </summary>
        public String wpapsk
        {
            set { _wpapsk = value; }

            get { return _wpapsk; }
        }

        /// <summary>
        /// This property sets and returns EAP type to be used.
        /// </summary>
        public DCEapType eap
        {
            get { return _eap; }
            set { _eap = value; }
        }
        
        /// <summary>
        /// Wireless band
        /// </summary>
        public DCWirelessBand preferedBand
        {
            get { return band; }

            set { band = value; }
        }

        /// <summary>
        /// This property sets and returns whether this network
        /// station should connect to remembered profile automatically.
        /// </summary>
        public Boolean autoConnect
        {
            // true writes connectionMode auto, false writes manual.
            get { return bAutoConnect; }
            set { bAutoConnect = value; }
        }

        /// <summary>
        /// if prefered network
        /// </summary>
        public Boolean IsPrefered
        {
            get { return bIsPrefered; }

            set { bIsPrefered = value; }
        }

        /// <summary>
        /// This property sets and returns the type of the network
        /// </summary>
        public DCNetworkType networkType
        {
            get { return type; }

            set { type = value; }
        }

        /// <summary>
        /// This property sets and returns whether the network
        /// is broadcasting its service
        /// </summary>
        public Boolean enableBroadcast
        {
            // Format reads this to decide whether the nonBroadcast element is written.
            get { return bBroadcast; }
            set { bBroadcast = value; }
        }
        #endregion
    }
} 
