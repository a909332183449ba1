using System;

namespace Pritebex.ObviZo
{
	public enum DCAPWirelessBand
	{
		DC_AP_DOT11B = 0,
		DC_AP_DOT11G = 1,
		DC_AP_DOT11A = 2,
		DC_AP_DOT11NG_HT20 = 3,
		DC_AP_DOT11NG_HT40 = 4,
		DC_AP_DOT11NA_HT20 = 5,
		DC_AP_DOT11NA_HT40 = 6
	}

	public enum DCAuthMethod
	{
		DC_Auth_Unknown = 0,
		DC_Auth_Open = 1,
		DC_Auth_Share = 2,
		DC_Auth_WPAPSK = 3,
		DC_Auth_WPA2PSK = 4,
		DC_Auth_WPA = 5,
		DC_Auth_WPA2 = 6,
		DC_Auth_OneX = 7,
		DC_Auth_CCKM = 8
	}

	public enum DCConnectionStatus
	{
		DC_UnknownStatus = 0,
		DC_Disconnected = 1,
		DC_Associating = 2,
		DC_Associated = 3,
		DC_Authenticating = 4,
		DC_Connected = 5
	}

	public enum DCDeviceType
	{
		DC_DeviceUnknown = 0,
		DC_MediaDevice = 1,
		DC_DeskTop = 2,
		DC_Notebook = 3,
		DC_Handheld = 4,
		DC_SmartPhone = 5
	}

	public enum DCEapType
	{
		DC_EapUnknown = 0,
		DC_PeapMSChap = 1,
		DC_TLS = 2,
		DC_CiscoLeap = 3,
		DC_CiscoFast = 4,
		DC_CiscoPeapGTC = 5,
		DC_EapSim = 6,
		DC_TTLS = 7
	}

	public enum DCEncryptionMethod
	{
		DC_Encrypt_Unknown = 0,
		DC_Encrypt_None = 1,
		DC_Encrypt_WEP40 = 2,
		DC_Encrypt_WEP104 = 3,
		DC_Encrypt_AES = 4,
		DC_Encrypt_Tkip = 5,
		DC_Encrypt_WEP = 6
	}

	public delegate void DCEventHandler(object sender, DCEventArgs e);

	public enum DCEventType
	{
		DC_Event_None = 0,
		DC_Event_DeviceJoined = 1,
		DC_Event_DeviceLeft = 2,
		DC_Event_DeviceAuthenticated = 3,
		DC_Event_Associating = 100,
		DC_Event_AssociatedToNetwork = 101,
		DC_Event_Authenticating = 102,
		DC_Event_ConnectedToNetwork = 103,
		DC_Event_Disconnecting = 104,
		DC_Event_DisconnectedFromNetwork = 105,
		DC_Event_RadioStateChange = 106,
		DC_Event_SignalChange = 107,
		DC_Event_Auto_Scan_Complete = 200,
		DC_Event_Auto_Scan_Fail = 201,
		DC_Event_Auto_Connection_Start = 202,
		DC_Event_Auto_Connection_Complete = 203,
		DC_Event_Auto_Connection_Fail = 204,
		DC_Event_Profile_Change = 205,
		DC_Event_Profile_Name_Change = 206,
		DC_Event_WPS_Timeout = 300,
		DC_Event_WPS_Start = 301,
		DC_Event_WPS_Stop = 302,
		DC_Event_WPS_Error = 303,
		DC_Event_WPS_Success = 304,
		DC_Event_WPS_DeviceEnrolled = 305,
		DC_Event_WPS_ProfileCreated = 306,
		DC_Event_Adapter = 400,
		DC_Event_AdapterArrival = 401,
		DC_Event_AdapterRemove = 402,
		DC_Event_AdapterFault = 403,
		DC_Event_WlanSystemFault = 404
	}

	public struct DCIPRange
	{
		public byte from;

		public byte to;
	}

	public enum DCKeyType
	{
		ASCII = 0,
		HEX = 1
	}

	public enum DCMode
	{
		DC_Disabled = 0,
		DC_Host = 1,
		DC_Client = 2
	}

	public enum DCNetworkType
	{
		DC_Infrastructure = 0,
		DC_AdHoc = 1
	}

	public enum DCPowerSetting
	{
		DC_Power_Saving_Unknown = 0,
		DC_Power_Saving_None = 1,
		DC_Power_Saving_Low = 2,
		DC_Power_Saving_High = 3
	}

	public enum DCPreamble
	{
		DC_LONG_SHORT_Preamble = 0,
		DC_SHORT_Preamble = 1
	}

	public enum DCProfileUserType
	{
		DC_AllUser = 0,
		DC_GroupPolicy = 1,
		DC_PerUser = 2
	}

	public enum DCRadioState
	{
		DC_Radio_Unknown = 0,
		DC_Radio_Off = 1,
		DC_Radio_On = 2
	}

	public enum DCSignalStrength
	{
		DC_Signal_None = 0,
		DC_Signal_Weak = 1,
		DC_Signal_Good = 2,
		DC_Signal_Strong = 3,
		DC_Signal_Excellant = 4
	}

	public enum DCWirelessBand
	{
		DC_DOT11_Unknown = 0,
		DC_DOT11A = 1,
		DC_DOT11B = 2,
		DC_DOT11G = 3,
		DC_DOT11N = 4,
		DC_DOT11BG = 5,
		DC_DOT11AN = 6,
		DC_DOT11GN = 7
	}
}

namespace RaltaRel
{
	[System.CodeDom.Compiler.GeneratedCode("xsd", "2.0.50727.42")]
	[Serializable]
	[System.Xml.Serialization.XmlType(AnonymousType = true, Namespace = "http://www.microsoft.com/networking/WLAN/profile/v1")]
	public enum WLANProfileConnectionMode
	{
		auto = 0,
		manual = 1
	}

	[Serializable]
	[System.CodeDom.Compiler.GeneratedCode("xsd", "2.0.50727.42")]
	[System.Xml.Serialization.XmlType(AnonymousType = true, Namespace = "http://www.microsoft.com/networking/WLAN/profile/v1")]
	public enum WLANProfileConnectionType
	{
		IBSS = 0,
		ESS = 1
	}

	[Serializable]
	[System.Xml.Serialization.XmlType(AnonymousType = true, Namespace = "http://www.microsoft.com/networking/WLAN/profile/v1")]
	[System.CodeDom.Compiler.GeneratedCode("xsd", "2.0.50727.42")]
	public enum WLANProfileMSMConnectivityPhyType
	{
		a = 0,
		b = 1,
		g = 2,
		n = 3
	}

	[Serializable]
	[System.Xml.Serialization.XmlType(AnonymousType = true, Namespace = "http://www.microsoft.com/networking/WLAN/profile/v1")]
	[System.CodeDom.Compiler.GeneratedCode("xsd", "2.0.50727.42")]
	public enum WLANProfileMSMSecurityAuthEncryptionAuthentication
	{
		open = 0,
		shared = 1,
		WPA = 2,
		WPAPSK = 3,
		WPA2 = 4,
		WPA2PSK = 5
	}

	[Serializable]
	[System.Xml.Serialization.XmlType(AnonymousType = true, Namespace = "http://www.microsoft.com/networking/WLAN/profile/v1")]
	[System.CodeDom.Compiler.GeneratedCode("xsd", "2.0.50727.42")]
	public enum WLANProfileMSMSecurityAuthEncryptionEncryption
	{
		none = 0,
		WEP = 1,
		TKIP = 2,
		AES = 3
	}

	[Serializable]
	[System.Xml.Serialization.XmlType(AnonymousType = true, Namespace = "http://www.microsoft.com/networking/WLAN/profile/v1")]
	[System.CodeDom.Compiler.GeneratedCode("xsd", "2.0.50727.42")]
	public enum WLANProfileMSMSecurityOneXAuthMode
	{
		machineOrUser = 0,
		machine = 1,
		user = 2,
		guest = 3
	}

	[Serializable]
	[System.CodeDom.Compiler.GeneratedCode("xsd", "2.0.50727.42")]
	[System.Xml.Serialization.XmlType(AnonymousType = true, Namespace = "http://www.microsoft.com/networking/WLAN/profile/v1")]
	public enum WLANProfileMSMSecurityOneXAuthPeriod
	{
		[System.Xml.Serialization.XmlEnum("1")]
		Item1 = 0,
		[System.Xml.Serialization.XmlEnum("3600")]
		Item3600 = 1
	}

	[Serializable]
	[System.Xml.Serialization.XmlType(AnonymousType = true, Namespace = "http://www.microsoft.com/networking/WLAN/profile/v1")]
	[System.CodeDom.Compiler.GeneratedCode("xsd", "2.0.50727.42")]
	public enum WLANProfileMSMSecurityOneXHeldPeriod
	{
		[System.Xml.Serialization.XmlEnum("1")]
		Item1 = 0,
		[System.Xml.Serialization.XmlEnum("3600")]
		Item3600 = 1
	}

	[Serializable]
	[System.Xml.Serialization.XmlType(AnonymousType = true, Namespace = "http://www.microsoft.com/networking/WLAN/profile/v1")]
	[System.CodeDom.Compiler.GeneratedCode("xsd", "2.0.50727.42")]
	public enum WLANProfileMSMSecurityOneXMaxAuthFailures
	{
		[System.Xml.Serialization.XmlEnum("1")]
		Item1 = 0,
		[System.Xml.Serialization.XmlEnum("100")]
		Item100 = 1
	}

	[Serializable]
	[System.Xml.Serialization.XmlType(AnonymousType = true, Namespace = "http://www.microsoft.com/networking/WLAN/profile/v1")]
	[System.CodeDom.Compiler.GeneratedCode("xsd", "2.0.50727.42")]
	public enum WLANProfileMSMSecurityOneXMaxStart
	{
		[System.Xml.Serialization.XmlEnum("1")]
		Item1 = 0,
		[System.Xml.Serialization.XmlEnum("100")]
		Item100 = 1
	}

	[Serializable]
	[System.Xml.Serialization.XmlType(AnonymousType = true, Namespace = "http://www.microsoft.com/networking/WLAN/profile/v1")]
	[System.CodeDom.Compiler.GeneratedCode("xsd", "2.0.50727.42")]
	public enum WLANProfileMSMSecurityOneXStartPeriod
	{
		[System.Xml.Serialization.XmlEnum("1")]
		Item1 = 0,
		[System.Xml.Serialization.XmlEnum("3600")]
		Item3600 = 1
	}

	[Serializable]
	[System.Xml.Serialization.XmlType(AnonymousType = true, Namespace = "http://www.microsoft.com/networking/WLAN/profile/v1")]
	[System.CodeDom.Compiler.GeneratedCode("xsd", "2.0.50727.42")]
	public enum WLANProfileMSMSecurityOneXSupplicantMode
	{
		inhibitTransmission = 0,
		includeLearning = 1,
		compliant = 2
	}

	[Serializable]
	[System.Xml.Serialization.XmlType(AnonymousType = true, Namespace = "http://www.microsoft.com/networking/WLAN/profile/v1")]
	[System.CodeDom.Compiler.GeneratedCode("xsd", "2.0.50727.42")]
	public enum WLANProfileMSMSecurityOneXSingleSignOnType
	{
		preLogon = 0,
		postLogon = 1
	}

	[Serializable]
	[System.Xml.Serialization.XmlType(AnonymousType = true, Namespace = "http://www.microsoft.com/networking/WLAN/profile/v1")]
	[System.CodeDom.Compiler.GeneratedCode("xsd", "2.0.50727.42")]
	public enum WLANProfileMSMSecurityOneXSingleSignOnMaxDelay
	{
		[System.Xml.Serialization.XmlEnum("0")]
		Item0 = 0,
		[System.Xml.Serialization.XmlEnum("120")]
		Item120 = 1
	}

	[Serializable]
	[System.Xml.Serialization.XmlType(AnonymousType = true, Namespace = "http://www.microsoft.com/networking/WLAN/profile/v1")]
	[System.CodeDom.Compiler.GeneratedCode("xsd", "2.0.50727.42")]
	public enum WLANProfileMSMSecurityPMKCacheMode
	{
		disabled = 0,
		enabled = 1
	}

	[Serializable]
	[System.Xml.Serialization.XmlType(AnonymousType = true, Namespace = "http://www.microsoft.com/networking/WLAN/profile/v1")]
	[System.CodeDom.Compiler.GeneratedCode("xsd", "2.0.50727.42")]
	public enum WLANProfileMSMSecurityPreAuthMode
	{
		disabled = 0,
		enabled = 1
	}

	[Serializable]
	[System.Xml.Serialization.XmlType(AnonymousType = true, Namespace = "http://www.microsoft.com/networking/WLAN/profile/v1")]
	[System.CodeDom.Compiler.GeneratedCode("xsd", "2.0.50727.42")]
	public enum WLANProfileMSMSecuritySharedKeyKeyType
	{
		networkKey = 0,
		passPhrase = 1
	}
}
