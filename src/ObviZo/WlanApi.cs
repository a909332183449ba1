/*
 * Declares Native Wifi types with the same field order and sizes as wlanapi.dll, and the P/Invoke
 * entry points that read and write them through raw pointers. A caller opens a client handle,
 * passes it with an interface GUID to the query, scan, profile and connect functions, and frees
 * every returned buffer with WlanFreeMemory before closing the handle. Scan and connect results
 * arrive later through the notification callback. List structs end with their first element, and
 * the later elements are reached by pointer arithmetic past it.
 */
using System;
using System.Runtime.InteropServices;

// Native Wifi (wlanapi.h) types and functions, with the layouts of wlanapi.dll.

public enum _WLAN_INTERFACE_STATE
{
    /// <summary>
    /// Each value is numbered to match the native enum, because these values cross the native
    /// boundary as plain integers.
    /// </summary>
    wlan_interface_state_not_ready = 0,
    wlan_interface_state_connected = 1,
    wlan_interface_state_ad_hoc_network_formed = 2,
    wlan_interface_state_disconnecting = 3,
    wlan_interface_state_disconnected = 4,
    wlan_interface_state_associating = 5,
    wlan_interface_state_discovering = 6,
    wlan_interface_state_authenticating = 7
}

public enum _DOT11_PHY_TYPE
{
    dot11_phy_type_unknown = 0,
    dot11_phy_type_fhss = 1,
    dot11_phy_type_dsss = 2,
    dot11_phy_type_irbaseband = 3,
    dot11_phy_type_ofdm = 4,
    dot11_phy_type_hrdsss = 5,
    dot11_phy_type_erp = 6,
    dot11_phy_type_ht = 7
}

public enum _WLAN_POWER_SETTING
{
    wlan_power_setting_no_saving = 0,
    wlan_power_setting_low_saving = 1,
    wlan_power_setting_medium_saving = 2,
    wlan_power_setting_maximum_saving = 3,
    wlan_power_setting_invalid = 4
}

public enum _DOT11_RADIO_STATE
{
    dot11_radio_state_unknown = 0,
    dot11_radio_state_on = 1,
    dot11_radio_state_off = 2
}

public enum _WLAN_INTF_OPCODE
{
    wlan_intf_opcode_radio_state = 4,
    wlan_intf_opcode_interface_state = 6,
    wlan_intf_opcode_current_connection = 7,
    wlan_intf_opcode_channel_number = 8,
    // Opcodes from here on are passed to the vendor driver: its power setting is the first.
    wlan_intf_opcode_ihv_start = 0x30000000
}

public enum _WLAN_NOTIFICATION_ACM
{
    /// <summary>
    /// The ACM and MSM codes overlap: 8 is scan_fail when NotificationSource is 0x08 but
    /// signal_quality_change when it is 0x10, so a code has meaning only together with its source.
    /// </summary>
    wlan_notification_acm_scan_complete = 7,
    wlan_notification_acm_scan_fail = 8,
    wlan_notification_acm_connection_start = 9,
    wlan_notification_acm_connection_complete = 10,
    wlan_notification_acm_connection_attempt_fail = 11,
    wlan_notification_acm_interface_arrival = 13,
    wlan_notification_acm_interface_removal = 14,
    wlan_notification_acm_profile_change = 15,
    wlan_notification_acm_profile_name_change = 16,
    wlan_notification_acm_disconnecting = 20,
    wlan_notification_acm_disconnected = 21
}

public enum _WLAN_NOTIFICATION_MSM
{
    wlan_notification_msm_associating = 1,
    wlan_notification_msm_associated = 2,
    wlan_notification_msm_authenticating = 3,
    wlan_notification_msm_connected = 4,
    wlan_notification_msm_radio_state_change = 7,
    wlan_notification_msm_signal_quality_change = 8,
    wlan_notification_msm_peer_join = 11,
    wlan_notification_msm_peer_leave = 12
}

public unsafe struct _WLAN_INTERFACE_INFO
{
    public Guid InterfaceGuid;
    /// <summary>
    /// This WCHAR[256] is held inline as 512 bytes, which makes each entry 16 + 512 + 4 = 532 bytes
    /// long.
    /// </summary>
    public fixed char strInterfaceDescription[256];
    public _WLAN_INTERFACE_STATE isState;
}

public struct _WLAN_INTERFACE_INFO_LIST
{
    public UInt32 dwNumberOfItems;
    public UInt32 dwIndex;
    /// <summary>
    /// Later entries follow this one back to back: entry i begins 8 + 532 * i bytes into the list,
    /// so entry 2 starts at byte 1072, and it is read as (&amp;InterfaceInfo)[i].
    /// </summary>
    public _WLAN_INTERFACE_INFO InterfaceInfo;      // the first of dwNumberOfItems
}

public unsafe struct _DOT11_SSID
{
    /// <summary>
    /// Gives the number of valid bytes in ucSSID, from 0 to 32; those bytes need not be text or
    /// NUL-terminated.
    /// </summary>
    public UInt32 uSSIDLength;
    public fixed byte ucSSID[32];
}

public unsafe struct _WLAN_ASSOCIATION_ATTRIBUTES
{
    public _DOT11_SSID dot11Ssid;
    public Int32 dot11BssType;
    public fixed byte dot11Bssid[6];
    public _DOT11_PHY_TYPE dot11PhyType;
    public UInt32 uDot11PhyIndex;
    public UInt32 wlanSignalQuality;
    public UInt32 ulRxRate;
    public UInt32 ulTxRate;
}

public struct _WLAN_SECURITY_ATTRIBUTES
{
    /// <summary>
    /// Each of these Int32 fields is a Win32 BOOL: zero means false and any other value means true.
    /// </summary>
    public Int32 bSecurityEnabled;
    public Int32 bOneXEnabled;
    public Int32 dot11AuthAlgorithm;
    public Int32 dot11CipherAlgorithm;
}

public unsafe struct _WLAN_CONNECTION_ATTRIBUTES
{
    public _WLAN_INTERFACE_STATE isState;
    public Int32 wlanConnectionMode;
    public fixed char strProfileName[256];
    public _WLAN_ASSOCIATION_ATTRIBUTES wlanAssociationAttributes;
    public _WLAN_SECURITY_ATTRIBUTES wlanSecurityAttributes;
}

public struct _WLAN_PHY_RADIO_STATE
{
    public UInt32 dwPhyIndex;
    public _DOT11_RADIO_STATE dot11SoftwareRadioState;
    public _DOT11_RADIO_STATE dot11HardwareRadioState;
}

public struct _WLAN_RADIO_STATE
{
    public UInt32 dwNumberOfPhys;
    public _WLAN_PHY_RADIO_STATE PhyRadioState;     // the first of dwNumberOfPhys
}

public unsafe struct _WLAN_RATE_SET
{
    public UInt32 uRateSetLength;                   // in bytes
    /// <summary>
    /// For example, 0x806C is a basic rate of 0x6C = 108 units, or 54 Mbps. A uRateSetLength of 16
    /// means 8 valid entries.
    /// </summary>
    public fixed UInt16 usRateSet[126];             // in 500 kbps, the top bit marks a basic rate
}

public unsafe struct _WLAN_BSS_ENTRY
{
    public _DOT11_SSID dot11Ssid;
    public UInt32 uPhyId;
    public fixed byte dot11Bssid[6];
    public Int32 dot11BssType;
    public _DOT11_PHY_TYPE dot11BssPhyType;
    public Int32 lRssi;
    public UInt32 uLinkQuality;
    public byte bInRegDomain;
    public UInt16 usBeaconPeriod;
    public UInt64 ullTimestamp;
    public UInt64 ullHostTimestamp;
    public UInt16 usCapabilityInformation;
    public UInt32 ulChCenterFrequency;              // in kHz
    public _WLAN_RATE_SET wlanRateSet;
    /// <summary>
    /// ulIeOffset counts bytes from the start of this entry to its information elements, and
    /// ulIeSize gives their length. The elements therefore lie past the struct, in the same buffer.
    /// </summary>
    public UInt32 ulIeOffset;
    public UInt32 ulIeSize;
}

public struct _WLAN_BSS_LIST
{
    public UInt32 dwTotalSize;
    public UInt32 dwNumberOfItems;
    public _WLAN_BSS_ENTRY wlanBssEntries;          // the first of dwNumberOfItems
}

public unsafe struct _WLAN_AVAILABLE_NETWORK
{
    public fixed char strProfileName[256];
    public _DOT11_SSID dot11Ssid;
    public Int32 dot11BssType;
    public UInt32 uNumberOfBssids;
    public Int32 bNetworkConnectable;
    public UInt32 wlanNotConnectableReason;
    public UInt32 uNumberOfPhyTypes;
    /// <summary>
    /// Only the first uNumberOfPhyTypes entries are valid; bMorePhyTypes is nonzero when the
    /// network has more than these 8.
    /// </summary>
    public fixed Int32 dot11PhyTypes[8];
    public Int32 bMorePhyTypes;
    public UInt32 wlanSignalQuality;
    public Int32 bSecurityEnabled;
    public Int32 dot11DefaultAuthAlgorithm;
    public Int32 dot11DefaultCipherAlgorithm;
    public UInt32 dwFlags;
    public UInt32 dwReserved;
}

public struct _WLAN_AVAILABLE_NETWORK_LIST
{
    public UInt32 dwNumberOfItems;
    public UInt32 dwIndex;
    public _WLAN_AVAILABLE_NETWORK Network;         // the first of dwNumberOfItems
}

public unsafe struct _WLAN_CONNECTION_PARAMETERS
{
    public Int32 wlanConnectionMode;
    /// <summary>
    /// The native call reads through these pointers, so the memory they address must stay fixed,
    /// for example by using fixed or stackalloc, until WlanConnect returns.
    /// </summary>
    public char* strProfile;
    public _DOT11_SSID* pDot11Ssid;
    public void* pDesiredBssidList;
    public Int32 dot11BssType;
    public UInt32 dwFlags;
}

public unsafe struct _WLAN_NOTIFICATION_DATA
{
    public UInt32 NotificationSource;
    public UInt32 NotificationCode;
    public Guid InterfaceGuid;
    public UInt32 dwDataSize;
    public void* pData;
}

public struct HWND__
{
    public int unused;
}

public struct AthApSettings
{
}

/// <summary>
/// The marshalled function pointer does not keep the delegate alive, so the caller must hold a
/// reference to it for as long as it stays registered.
/// </summary>
unsafe delegate void WLAN_NOTIFICATION_CALLBACK(_WLAN_NOTIFICATION_DATA* data, void* context);

static unsafe class WlanApi
{
    /// <summary>
    /// This version is requested in WlanOpenHandle; the version actually granted comes back through
    /// pdwNegotiatedVersion.
    /// </summary>
    public const UInt32 WLAN_CLIENT_VERSION = 2;
    /// <summary>
    /// Source values are bit flags: 0x08 | 0x10 = 0x18 registers for both ACM and MSM notifications
    /// in a single call.
    /// </summary>
    public const UInt32 WLAN_NOTIFICATION_SOURCE_ACM = 0x08;
    public const UInt32 WLAN_NOTIFICATION_SOURCE_MSM = 0x10;
    public const Int32 wlan_ihv_control_type_driver = 1;

    /// <summary>
    /// Each UInt32 result here is a Win32 error code, with 0 meaning success. ExactSpelling makes
    /// the loader look up the given name without trying an A or W suffix.
    /// </summary>
    [DllImport("wlanapi", ExactSpelling = true)]
    public static extern UInt32 WlanOpenHandle(UInt32 dwClientVersion, void* pReserved, UInt32* pdwNegotiatedVersion, void** phClientHandle);

    [DllImport("wlanapi", ExactSpelling = true)]
    public static extern UInt32 WlanCloseHandle(void* hClientHandle, void* pReserved);

    /// <summary>
    /// Releases any list, buffer or string that wlanapi returns through a double pointer; each one
    /// must be freed once and not read afterwards.
    /// </summary>
    [DllImport("wlanapi", ExactSpelling = true)]
    public static extern void WlanFreeMemory(void* pMemory);

    [DllImport("wlanapi", ExactSpelling = true)]
    public static extern UInt32 WlanEnumInterfaces(void* hClientHandle, void* pReserved, _WLAN_INTERFACE_INFO_LIST** ppInterfaceList);

    /// <summary>
    /// On success, ppData points to *pdwDataSize bytes whose type follows OpCode: an interface
    /// state, a UInt32 channel, connection attributes or a radio state.
    /// </summary>
    [DllImport("wlanapi", ExactSpelling = true)]
    public static extern UInt32 WlanQueryInterface(void* hClientHandle, Guid* pInterfaceGuid, _WLAN_INTF_OPCODE OpCode, void* pReserved, UInt32* pdwDataSize, void** ppData, Int32* pWlanOpcodeValueType);

    [DllImport("wlanapi", ExactSpelling = true)]
    public static extern UInt32 WlanSetInterface(void* hClientHandle, Guid* pInterfaceGuid, _WLAN_INTF_OPCODE OpCode, UInt32 dwDataSize, void* pData, void* pReserved);

    /// <summary>
    /// Returns once the scan is requested; the outcome arrives later as a scan_complete or
    /// scan_fail notification.
    /// </summary>
    [DllImport("wlanapi", ExactSpelling = true)]
    public static extern UInt32 WlanScan(void* hClientHandle, Guid* pInterfaceGuid, _DOT11_SSID* pDot11Ssid, void* pIeData, void* pReserved);

    [DllImport("wlanapi", ExactSpelling = true)]
    public static extern UInt32 WlanGetNetworkBssList(void* hClientHandle, Guid* pInterfaceGuid, _DOT11_SSID* pDot11Ssid, Int32 dot11BssType, Int32 bSecurityEnabled, void* pReserved, _WLAN_BSS_LIST** ppWlanBssList);

    [DllImport("wlanapi", ExactSpelling = true)]
    public static extern UInt32 WlanGetAvailableNetworkList(void* hClientHandle, Guid* pInterfaceGuid, UInt32 dwFlags, void* pReserved, _WLAN_AVAILABLE_NETWORK_LIST** ppAvailableNetworkList);

    /// <summary>
    /// CharSet.Unicode passes each String as NUL-terminated UTF-16. A nonzero bOverwrite replaces a
    /// stored profile of the same name, and pdwReasonCode tells why a rejected XML failed.
    /// </summary>
    [DllImport("wlanapi", ExactSpelling = true, CharSet = CharSet.Unicode)]
    public static extern UInt32 WlanSetProfile(void* hClientHandle, Guid* pInterfaceGuid, UInt32 dwFlags, String strProfileXml, String strAllUserProfileSecurity, Int32 bOverwrite, void* pReserved, UInt32* pdwReasonCode);

    [DllImport("wlanapi", ExactSpelling = true, CharSet = CharSet.Unicode)]
    public static extern UInt32 WlanGetProfile(void* hClientHandle, Guid* pInterfaceGuid, String strProfileName, void* pReserved, char** pstrProfileXml, UInt32* pdwFlags, UInt32* pdwGrantedAccess);

    [DllImport("wlanapi", ExactSpelling = true, CharSet = CharSet.Unicode)]
    public static extern UInt32 WlanDeleteProfile(void* hClientHandle, Guid* pInterfaceGuid, String strProfileName, void* pReserved);

    [DllImport("wlanapi", ExactSpelling = true, CharSet = CharSet.Unicode)]
    public static extern UInt32 WlanRenameProfile(void* hClientHandle, Guid* pInterfaceGuid, String strOldProfileName, String strNewProfileName, void* pReserved);

    [DllImport("wlanapi", ExactSpelling = true, CharSet = CharSet.Unicode)]
    public static extern UInt32 WlanSetProfilePosition(void* hClientHandle, Guid* pInterfaceGuid, String strProfileName, UInt32 dwPosition, void* pReserved);

    [DllImport("wlanapi", ExactSpelling = true)]
    public static extern UInt32 WlanConnect(void* hClientHandle, Guid* pInterfaceGuid, _WLAN_CONNECTION_PARAMETERS* pConnectionParameters, void* pReserved);

    [DllImport("wlanapi", ExactSpelling = true)]
    public static extern UInt32 WlanDisconnect(void* hClientHandle, Guid* pInterfaceGuid, void* pReserved);

    [DllImport("wlanapi", ExactSpelling = true, CharSet = CharSet.Unicode)]
    public static extern UInt32 WlanUIEditProfile(UInt32 dwClientVersion, String wstrProfileName, Guid* pInterfaceGuid, HWND__* hWnd, Int32 wlStartPage, void* pReserved, UInt32* pWlanReasonCode);

    /// <summary>
    /// With Type set to wlan_ihv_control_type_driver, both buffers go to the vendor driver, whose
    /// format decides their contents.
    /// </summary>
    [DllImport("wlanapi", ExactSpelling = true)]
    public static extern UInt32 WlanIhvControl(void* hClientHandle, Guid* pInterfaceGuid, Int32 Type, UInt32 dwInBufferSize, void* pInBuffer, UInt32 dwOutBufferSize, void* pOutBuffer, UInt32* pdwBytesReturned);

    /// <summary>
    /// dwNotifSource replaces the handle's previous sources, which come back through
    /// pdwPrevNotifSource; a nonzero bIgnoreDuplicate drops repeated notifications.
    /// </summary>
    [DllImport("wlanapi", ExactSpelling = true)]
    public static extern UInt32 WlanRegisterNotification(void* hClientHandle, UInt32 dwNotifSource, Int32 bIgnoreDuplicate, WLAN_NOTIFICATION_CALLBACK funcCallback, void* pCallbackContext, void* pReserved, UInt32* pdwPrevNotifSource);
}
