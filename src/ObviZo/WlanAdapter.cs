/*
 * Wraps a native Wifi client handle bound to one wireless interface. The constructor opens the
 * handle and picks the interface. Later calls pass m_hWlanClient and m_intfGuid to WlanApi and
 * mostly return the raw Win32 error code, where 0 means success, while the scan-list and profile
 * reads throw DCException. Connection and radio-state buffers are kept as native pointers, freed
 * by QueryConnection and CleanUpHandle. Profiles can also be managed by running netsh on temporary
 * XML files, and helpers turn frequencies, rates and algorithm codes into DC values.
 */
using System;
using DC = Pritebex.ObviZo;

partial class WlanAdapter : IDisposable
{
    #region member_variables
    /// <summary>
    /// Handle from WlanOpenHandle; it stays null when opening fails, and CleanUpHandle sets it back
    /// to null after closing it.
    /// </summary>
    unsafe public void* m_hWlanClient;
    /// <summary>
    /// Stays Guid.Empty when no interface matched. Methods copy it into a local before calling the
    /// API, because the address of a class field cannot be taken without pinning it.
    /// </summary>
    public Guid m_intfGuid;
    public String m_intfDesc;
    /// <summary>
    /// This is the name used in netsh commands. It falls back to the interface description when no
    /// NetworkInterface Id matches the guid.
    /// </summary>
    public String m_intfName;
    /// <summary>
    /// Set from the enumeration entry, then refreshed only by GetState.
    /// </summary>
    public _WLAN_INTERFACE_STATE m_state;
    /// <summary>
    /// Native buffer from the last successful QueryConnection, owned by this object; it is freed
    /// before each new query and in CleanUpHandle.
    /// </summary>
    unsafe _WLAN_CONNECTION_ATTRIBUTES* m_connection;

    /// <summary>
    /// Holds only the result of WlanOpenHandle or WlanEnumInterfaces in the constructor; other
    /// methods return their codes instead of storing them.
    /// </summary>
    UInt32 m_dwWlanError;
   
    /// <summary>
    /// Radio-state buffer queried once in the constructor and freed in CleanUpHandle. It is null
    /// when no interface matched or the query failed.
    /// </summary>
    unsafe _WLAN_RADIO_STATE* m_radios;
    unsafe _DOT11_PHY_TYPE* m_radioTypes;
    #endregion

    #region Returning_functions

    public UInt32 GetWlanErrorCode()
    {
        return this.m_dwWlanError;
    }

    unsafe public UInt32 GetRadioNumber()
    {
        // Reports zero radios when the constructor could not read the radio state.
        if (this.m_radios == null)
        {
            return 0;
        }
        return this.m_radios->dwNumberOfPhys;
    }
    #endregion

    #region Native_Wifi_calls

    /// <summary>
    /// Passing a null description and an empty guid selects the first interface listed.
    /// </summary>
    public WlanAdapter() : this(null, Guid.Empty)
    {
    }

    public WlanAdapter(String intfDesc) : this(intfDesc, Guid.Empty)
    {
    }

    public WlanAdapter(Guid intfGuid) : this(null, intfGuid)
    {
    }

    /// <summary>
    /// Opens a client handle and finds the interface: the first one when neither
    /// a description nor a guid is given. m_state stays not_ready when none is found.
    /// </summary>
    unsafe WlanAdapter(String intfDesc, Guid intfGuid)
    {
        UInt32 version;
        void* hClient;
        _WLAN_INTERFACE_INFO_LIST* list;

        // On failure the constructor returns early, leaving the handle null and the guid empty;
        // GetWlanErrorCode then reports the failing code.
        this.m_dwWlanError = WlanApi.WlanOpenHandle(WlanApi.WLAN_CLIENT_VERSION, null, &version, &hClient);
        if (this.m_dwWlanError != 0)
        {
            return;
        }
        this.m_hWlanClient = hClient;

        // If enumeration fails, the open handle stays stored and is closed later by Dispose.
        this.m_dwWlanError = WlanApi.WlanEnumInterfaces(hClient, null, &list);
        if (this.m_dwWlanError != 0)
        {
            return;
        }

        // Entries follow the list header contiguously, so the pointer moves one struct per item up
        // to dwNumberOfItems.
        _WLAN_INTERFACE_INFO* info = &list->InterfaceInfo;
        for (UInt32 i = 0; i < list->dwNumberOfItems; i++, info++)
        {
            String desc = new String(info->strInterfaceDescription);
            // With no filters the first entry matches. Otherwise a matching description or a
            // matching guid selects it, and the loop stops at the first hit.
            if ((intfDesc == null && intfGuid == Guid.Empty) || desc == intfDesc || info->InterfaceGuid == intfGuid)
            {
                this.m_intfGuid = info->InterfaceGuid;
                this.m_intfDesc = desc;
                this.m_intfName = desc;
                foreach (System.Net.NetworkInformation.NetworkInterface netIntf in System.Net.NetworkInformation.NetworkInterface.GetAllNetworkInterfaces())
                {
                    // NetworkInterface.Id holds the guid in braced form, which ToString("B")
                    // produces, and the comparison ignores case.
                    if (String.Equals(netIntf.Id, this.m_intfGuid.ToString("B"), StringComparison.OrdinalIgnoreCase))
                    {
                        this.m_intfName = netIntf.Name;
                    }
                }
                this.m_state = info->isState;
                _WLAN_RADIO_STATE* radios;
                // This runs only after m_intfGuid is set, because QueryInterface reads that field.
                if (QueryInterface(_WLAN_INTF_OPCODE.wlan_intf_opcode_radio_state, (void**)&radios) == 0)
                {
                    this.m_radios = radios;
                }
                break;
            }
        }
        // Reached after every successful enumeration, including when nothing matched, so the list
        // is freed once.
        WlanApi.WlanFreeMemory(list);
    }

    /// <summary>
    /// Returns the API's error code. On success, *ppData points to an API-allocated buffer that the
    /// caller must release with WlanFreeMemory.
    /// </summary>
    unsafe UInt32 QueryInterface(_WLAN_INTF_OPCODE opCode, void** ppData)
    {
        UInt32 size;
        Guid guid = this.m_intfGuid;
        return WlanApi.WlanQueryInterface(this.m_hWlanClient, &guid, opCode, null, &size, ppData, null);
    }

    /// <summary>
    /// pData must point to size bytes laid out as the opcode expects; the result is the API's error
    /// code.
    /// </summary>
    unsafe UInt32 SetInterface(_WLAN_INTF_OPCODE opCode, UInt32 size, void* pData)
    {
        Guid guid = this.m_intfGuid;
        return WlanApi.WlanSetInterface(this.m_hWlanClient, &guid, opCode, size, pData, null);
    }

    unsafe UInt32 QueryConnection()
    {
        // The previous buffer is freed first, so repeated queries do not leak. After a failed
        // query m_connection stays null, so callers must check the result before dereferencing it.
        if (this.m_connection != null)
        {
            WlanApi.WlanFreeMemory(this.m_connection);
            this.m_connection = null;
        }

        _WLAN_CONNECTION_ATTRIBUTES* connection;
        UInt32 retval = QueryInterface(_WLAN_INTF_OPCODE.wlan_intf_opcode_current_connection, (void**)&connection);
        if (retval == 0)
        {
            this.m_connection = connection;
        }
        return retval;
    }

    unsafe public UInt32 GetState()
    {
        _WLAN_INTERFACE_STATE* state;
        // The state is copied into m_state before the native buffer is freed; on failure m_state
        // keeps its old value.
        UInt32 retval = QueryInterface(_WLAN_INTF_OPCODE.wlan_intf_opcode_interface_state, (void**)&state);
        if (retval == 0)
        {
            this.m_state = *state;
            WlanApi.WlanFreeMemory(state);
        }
        return retval;
    }

    unsafe public String GetCurrentSsid()
    {
        // Returns an empty string when there is no connection or the query fails.
        if (QueryConnection() != 0)
        {
            return "";
        }
        return SsidToString(&this.m_connection->wlanAssociationAttributes.dot11Ssid);
    }

    unsafe public Byte[] GetCurrentBssid()
    {
        // This array stays zero-filled when the connection query fails.
        Byte[] bssid = new Byte[6];
        if (QueryConnection() == 0)
        {
            for (int i = 0; i < 6; i++)
            {
                bssid[i] = this.m_connection->wlanAssociationAttributes.dot11Bssid[i];
            }
        }
        return bssid;
    }

    unsafe public _DOT11_PHY_TYPE GetCurrentPhyType()
    {
        // dot11_phy_type_unknown stands for both a failed query and an unknown phy.
        if (QueryConnection() != 0)
        {
            return _DOT11_PHY_TYPE.dot11_phy_type_unknown;
        }
        return this.m_connection->wlanAssociationAttributes.dot11PhyType;
    }

    unsafe public String GetCurrentProfileName()
    {
        if (QueryConnection() != 0)
        {
            return "";
        }
        return new String(this.m_connection->strProfileName);
    }

    unsafe public UInt32 GetCurrentChannel()
    {
        UInt32* channel;
        UInt32 value = 0;
        // Returns 0 when the query fails.
        if (QueryInterface(_WLAN_INTF_OPCODE.wlan_intf_opcode_channel_number, (void**)&channel) == 0)
        {
            value = *channel;
            WlanApi.WlanFreeMemory(channel);
        }
        return value;
    }

    unsafe public _WLAN_POWER_SETTING GetPowerSetting()
    {
        _WLAN_POWER_SETTING* setting;
        _WLAN_POWER_SETTING value = _WLAN_POWER_SETTING.wlan_power_setting_invalid;
        // Reads through the IHV-start opcode and yields wlan_power_setting_invalid when the query
        // fails.
        if (QueryInterface(_WLAN_INTF_OPCODE.wlan_intf_opcode_ihv_start, (void**)&setting) == 0)
        {
            value = *setting;
            WlanApi.WlanFreeMemory(setting);
        }
        return value;
    }

    unsafe public UInt32 SetPowerSetting(_WLAN_POWER_SETTING setting)
    {
        // Writes through the same opcode that GetPowerSetting reads.
        return SetInterface(_WLAN_INTF_OPCODE.wlan_intf_opcode_ihv_start, sizeof(_WLAN_POWER_SETTING), &setting);
    }

    unsafe public UInt32 EnableSoftRadio(UInt32 n, bool onOff)
    {
        _WLAN_PHY_RADIO_STATE state;
        state.dwPhyIndex = n;
        // n is a phy index, 0 up to GetRadioNumber()-1. Only the software state is requested; the
        // hardware state is passed as unknown.
        state.dot11SoftwareRadioState = onOff ? _DOT11_RADIO_STATE.dot11_radio_state_on : _DOT11_RADIO_STATE.dot11_radio_state_off;
        state.dot11HardwareRadioState = _DOT11_RADIO_STATE.dot11_radio_state_unknown;
        return SetInterface(_WLAN_INTF_OPCODE.wlan_intf_opcode_radio_state, (UInt32)sizeof(_WLAN_PHY_RADIO_STATE), &state);
    }

    unsafe public UInt32 Scan()
    {
        Guid guid = this.m_intfGuid;
        // Only requests a scan; the results are read afterward through GetBSSScanList.
        return WlanApi.WlanScan(this.m_hWlanClient, &guid, null, null, null);
    }

    unsafe public UInt32 ConnectProfile(String profileName)
    {
        _WLAN_CONNECTION_PARAMETERS parameters = new _WLAN_CONNECTION_PARAMETERS();
        Guid guid = this.m_intfGuid;

        // The BSS type must be the profile's: infrastructure (1) or independent (2).
        parameters.dot11BssType = (GetProfile(profileName).networkType == DC.DCNetworkType.DC_AdHoc) ? 2 : 1;
        // The name stays pinned only inside this block, so WlanConnect must be called here while
        // the pointer is valid.
        fixed (char* name = profileName)
        {
            parameters.strProfile = name;
            return WlanApi.WlanConnect(this.m_hWlanClient, &guid, &parameters, null);
        }
    }

    unsafe public UInt32 DisconnectNetwork()
    {
        Guid guid = this.m_intfGuid;
        return WlanApi.WlanDisconnect(this.m_hWlanClient, &guid, null);
    }

    unsafe public DC.DCNetwork[] GetBSSScanList()
    {
        Guid guid = this.m_intfGuid;
        _WLAN_BSS_LIST* bssList;
        _WLAN_AVAILABLE_NETWORK_LIST* networkList;

        // Fetches every BSS of any type on the interface. A failure here throws before anything is
        // allocated.
        UInt32 retval = WlanApi.WlanGetNetworkBssList(this.m_hWlanClient, &guid, null, 3 /* dot11_BSS_type_any */, 0, null, &bssList);
        if (retval != 0)
        {
            throw new DC.DCException(new DC.StringWlanError(retval));
        }
        retval = WlanApi.WlanGetAvailableNetworkList(this.m_hWlanClient, &guid, 0, null, &networkList);
        if (retval != 0)
        {
            // The BSS list is freed before throwing, so a failure of the second call does not leak
            // the first list.
            WlanApi.WlanFreeMemory(bssList);
            throw new DC.DCException(new DC.StringWlanError(retval));
        }

        DC.DCNetwork[] networks = new DC.DCNetwork[bssList->dwNumberOfItems];
        _WLAN_BSS_ENTRY* bss = &bssList->wlanBssEntries;
        for (int i = 0; i < networks.Length; i++, bss++)
        {
            DC.DCNetwork network = new DC.DCNetwork();
            network.ssid = new DC.DCSsid(SsidToString(&bss->dot11Ssid));
            network.bssid = new Byte[6];
            for (int j = 0; j < 6; j++)
            {
                network.bssid[j] = bss->dot11Bssid[j];
            }
            network.signal = new DC.DCSignal(bss->uLinkQuality);
            // uRateSetLength is in bytes at two per rate. Each rate is in 500 kbps units with the
            // top bit masked; e.g. 0x806C gives 0x6C = 108, which is 54 Mbps.
            network.rates_mbps = new Double[bss->wlanRateSet.uRateSetLength / sizeof(UInt16)];
            for (int j = 0; j < network.rates_mbps.Length; j++)
            {
                network.rates_mbps[j] = (bss->wlanRateSet.usRateSet[j] & 0x7FFF) * 0.5;
            }
            // The band comes from the kHz center frequency and the rates. The channel conversion
            // gets MHz, e.g. 2437000 becomes 2437.
            network.band = FromFrequencyToBand(bss->ulChCenterFrequency, network.rates_mbps);
            network.channel = ConvertGHztoCh(bss->ulChCenterFrequency / 1000, network.band);
            network.type = (bss->dot11BssType == 2) ? DC.DCNetworkType.DC_AdHoc : DC.DCNetworkType.DC_Infrastructure;

            // The security of a BSS is that of the available network with its SSID.
            _WLAN_AVAILABLE_NETWORK* available = &networkList->Network;
            // When no available network shares the SSID, securityEnabled stays false and the
            // authentication and encryption fields keep their defaults.
            for (UInt32 j = 0; j < networkList->dwNumberOfItems; j++, available++)
            {
                if (SsidToString(&available->dot11Ssid) == network.ssid.ssidStr)
                {
                    network.securityEnabled = (available->bSecurityEnabled != 0);
                    network.authentication = ConvertAuthAlgorithm(available->dot11DefaultAuthAlgorithm);
                    network.encryption = ConvertCipherAlgorithm(available->dot11DefaultCipherAlgorithm);
                    break;
                }
            }
            networks[i] = network;
        }

        WlanApi.WlanFreeMemory(networkList);
        WlanApi.WlanFreeMemory(bssList);
        return networks;
    }

    /// <summary>
    /// The profile is serialized with Format, and any existing profile of the same name is
    /// overwritten.
    /// </summary>
    unsafe public UInt32 CreateNewProfile(DC.DCProfile profile)
    {
        // DCProfileUserType values are the WLAN_PROFILE_GROUP_POLICY and WLAN_PROFILE_USER flags.
        return SetProfile(profile.Format(), (UInt32)profile.userType, true);
    }

    public UInt32 ImportProfile(String xmlProfile, bool overWrite)
    {
        // Passes no profile flags and leaves overwriting to the caller.
        return SetProfile(xmlProfile, 0, overWrite);
    }

    unsafe UInt32 SetProfile(String xmlProfile, UInt32 flags, bool overWrite)
    {
        UInt32 reason;
        Guid guid = this.m_intfGuid;
        // overWrite maps to 1 or 0; only the error code reaches callers.
        return WlanApi.WlanSetProfile(this.m_hWlanClient, &guid, flags, xmlProfile, null, overWrite ? 1 : 0, null, &reason);
    }

    unsafe public String ExportProfile(String profileName)
    {
        UInt32 flags;
        // Returns the profile's raw XML; the flags are read but not returned, and a failure throws
        // DCException.
        return GetProfileXml(profileName, &flags);
    }

    unsafe public DC.DCProfile GetProfile(String profileName)
    {
        UInt32 flags;
        String xml = GetProfileXml(profileName, &flags);
        // The profile XML is deserialized into RaltaRel.WLANProfile, and its Profile property
        // supplies the DCProfile.
        RaltaRel.WLANProfile wlanProfile = (RaltaRel.WLANProfile)m_profileSerializer.Deserialize(new System.IO.StringReader(xml));

        DC.DCProfile profile = wlanProfile.Profile;
        // The flags WlanGetProfile reported become the userType, matching how CreateNewProfile
        // passes userType as flags.
        profile.userType = (DC.DCProfileUserType)flags;
        return profile;
    }

    /// <summary>
    /// Built once for the class and reused by every GetProfile call.
    /// </summary>
    static readonly System.Xml.Serialization.XmlSerializer m_profileSerializer = new System.Xml.Serialization.XmlSerializer(typeof(RaltaRel.WLANProfile));

    unsafe String GetProfileXml(String profileName, UInt32* flags)
    {
        char* xml;
        UInt32 access;
        Guid guid = this.m_intfGuid;

        *flags = 0;
        UInt32 retval = WlanApi.WlanGetProfile(this.m_hWlanClient, &guid, profileName, null, &xml, flags, &access);
        if (retval != 0)
        {
            throw new DC.DCException(new DC.StringWlanError(retval));
        }

        // Copies the native string into managed memory, then frees the API buffer.
        String profileXml = new String(xml);
        WlanApi.WlanFreeMemory(xml);
        return profileXml;
    }

    unsafe public UInt32 DeleteProfile(String profileName)
    {
        Guid guid = this.m_intfGuid;
        return WlanApi.WlanDeleteProfile(this.m_hWlanClient, &guid, profileName, null);
    }

    unsafe public UInt32 RenameProfile(String oldName, String newName)
    {
        Guid guid = this.m_intfGuid;
        return WlanApi.WlanRenameProfile(this.m_hWlanClient, &guid, oldName, newName, null);
    }

    unsafe public UInt32 SetProfilePosition(String profileName, UInt32 pos)
    {
        Guid guid = this.m_intfGuid;
        return WlanApi.WlanSetProfilePosition(this.m_hWlanClient, &guid, profileName, pos, null);
    }

    unsafe public UInt32 EditProfileUI(String profileName, HWND__* hWnd)
    {
        UInt32 reason;
        Guid guid = this.m_intfGuid;
        // Opens the system dialog for editing this profile; the reason code is not returned.
        return WlanApi.WlanUIEditProfile(1 /* WLAN_UI_API_VERSION */, profileName, &guid, hWnd, 0 /* WLConnectionPage */, null, &reason);
    }

    public UInt32 CreateNewProfileUsingNetsh(DC.DCProfile profile)
    {
        // Uses the same XML as CreateNewProfile, but goes through netsh, so the result is netsh's
        // exit code.
        return AddProfileUsingNetsh(profile.Format());
    }

    public UInt32 DeleteProfileUsingNetsh(String profileName)
    {
        // Quotes both names so names with spaces pass as one argument; the interface is given by
        // its connection name.
        return RunNetsh(String.Format("wlan delete profile name=\"{0}\" interface=\"{1}\"", profileName, this.m_intfName));
    }

    /// <summary>
    /// Renames through the console program: the profile's XML is added under
    /// the new name, then the old profile is deleted.
    /// </summary>
    public UInt32 RenameProfileUsingConsoleExe(String oldName, String newName)
    {
        System.Xml.XmlDocument doc = new System.Xml.XmlDocument();
        doc.LoadXml(ExportProfile(oldName));
        // The root's name element is looked up in the root's own namespace, because WLAN profile
        // XML is namespaced.
        doc.DocumentElement["name", doc.DocumentElement.NamespaceURI].InnerText = newName;

        // The old profile is deleted only after the add succeeds. If the add fails, the old
        // profile remains; if the delete fails, both exist.
        UInt32 retval = AddProfileUsingNetsh(doc.OuterXml);
        if (retval == 0)
        {
            retval = DeleteProfileUsingNetsh(oldName);
        }
        return retval;
    }

    UInt32 AddProfileUsingNetsh(String xmlProfile)
    {
        // The file is deleted in the finally block, whether netsh returns normally or an exception
        // is thrown.
        String fileName = System.IO.Path.GetTempFileName();
        try
        {
            System.IO.File.WriteAllText(fileName, xmlProfile);
            return RunNetsh(String.Format("wlan add profile filename=\"{0}\" interface=\"{1}\"", fileName, this.m_intfName));
        }
        finally
        {
            System.IO.File.Delete(fileName);
        }
    }

    UInt32 RunNetsh(String arguments)
    {
        // Runs netsh without the shell and without a window, then blocks until it exits. The exit
        // code is cast to UInt32, so -1 becomes 0xFFFFFFFF.
        System.Diagnostics.ProcessStartInfo info = new System.Diagnostics.ProcessStartInfo("netsh", arguments);
        info.UseShellExecute = false;
        info.CreateNoWindow = true;
        using (System.Diagnostics.Process netsh = System.Diagnostics.Process.Start(info))
        {
            netsh.WaitForExit();
            return (UInt32)netsh.ExitCode;
        }
    }

    unsafe void CleanUpHandle()
    {
        // Frees both buffers before closing the handle, and nulls each pointer, so a second call
        // does nothing.
        if (this.m_connection != null)
        {
            WlanApi.WlanFreeMemory(this.m_connection);
            this.m_connection = null;
        }
        if (this.m_radios != null)
        {
            WlanApi.WlanFreeMemory(this.m_radios);
            this.m_radios = null;
        }
        if (this.m_hWlanClient != null)
        {
            WlanApi.WlanCloseHandle(this.m_hWlanClient, null);
            this.m_hWlanClient = null;
        }
    }
    #endregion

    #region DataFilters

    UInt32 ConvertGHztoCh(UInt32 freq, DC.DCWirelessBand band)
    {
        UInt32 channel;

        if (freq == 0)
        {
            channel = 0;
        }
        else
        {
            // && binds tighter than ||, so this formula covers every 11a frequency and 11n above
            // 5000 MHz; e.g. 5180 gives (5180-5000)/5 = 36.
            if (band == DC.DCWirelessBand.DC_DOT11A || band == DC.DCWirelessBand.DC_DOT11N && freq > 5000)
            {
                #region freq_in_5GHz
                channel = (freq - 5000) / 5;
                #endregion
            }
            else
            {
                switch (band)
                {
                    case DC.DCWirelessBand.DC_DOT11B:
                    case DC.DCWirelessBand.DC_DOT11G:
                        #region freq_in_2.4GHz
                        channel = WlanConvert2GHztoCh(freq);
                        #endregion
                        break;
                    case DC.DCWirelessBand.DC_DOT11N:
                        if (freq < 5000)
                        {
                            channel = WlanConvert2GHztoCh(freq);
                        }
                        else
                        {
                            channel = 0;
                        }
                        break;
                    default:
                        #region freq_in_other_bands
                        // With unsigned arithmetic this is a range test for 4901 to 4999, since
                        // lower values wrap around; e.g. 4920 gives (4920-4000)/5 = 184.
                        if (freq - 4901 <= 98)
                        {
                            channel = (freq - 4000) / 5;
                        }
                        else
                        {
                            channel = 0;
                        }
                        #endregion
                        break;
                }
            }
        }

        return channel;
    }


    UInt32 WlanConvert2GHztoCh(UInt32 freq)
    {
        UInt32 channel;

        // 2484 is channel 14 on its own. Below it, 2412 gives (2412-2407)/5 = 1.
        if (freq == 2484)
        {
            channel = 14;
        }
        else if (freq < 2484)
        {
            channel = (freq - 2407) / 5;
        }
        else if (freq - 4900 <= 80)
        {
            // The unsigned test selects 4900 to 4980, counting 5 MHz steps below 5000 from 256;
            // e.g. 4940 gives 256-12 = 244.
            channel = 0x100 - (5000 - freq) / 5;
        }
        else
        {
            // Frequencies past 2484 outside that range use 20 MHz steps from 15; e.g. 2532 gives
            // 1+15 = 16.
            channel = (freq - 2512) / 20 + 15;
        }

        return channel;
    }

    unsafe internal static String SsidToString(_DOT11_SSID* ssid)
    {
        // Decodes exactly uSSIDLength bytes as UTF-8, so a zero length yields an empty string.
        return System.Text.Encoding.UTF8.GetString(ssid->ucSSID, (int)ssid->uSSIDLength);
    }

    static DC.DCAuthMethod ConvertAuthAlgorithm(Int32 algorithm)
    {
        switch (algorithm)
        {
            case 1: return DC.DCAuthMethod.DC_Auth_Open;        // DOT11_AUTH_ALGO_80211_OPEN
            case 2: return DC.DCAuthMethod.DC_Auth_Share;       // DOT11_AUTH_ALGO_80211_SHARED_KEY
            case 3: return DC.DCAuthMethod.DC_Auth_WPA;         // DOT11_AUTH_ALGO_WPA
            case 4: return DC.DCAuthMethod.DC_Auth_WPAPSK;      // DOT11_AUTH_ALGO_WPA_PSK
            case 6: return DC.DCAuthMethod.DC_Auth_WPA2;        // DOT11_AUTH_ALGO_RSNA
            case 7: return DC.DCAuthMethod.DC_Auth_WPA2PSK;     // DOT11_AUTH_ALGO_RSNA_PSK
        }
        // Any code not listed above maps to DC_Auth_Unknown.
        return DC.DCAuthMethod.DC_Auth_Unknown;
    }

    static DC.DCEncryptionMethod ConvertCipherAlgorithm(Int32 algorithm)
    {
        switch (algorithm)
        {
            case 0x00: return DC.DCEncryptionMethod.DC_Encrypt_None;    // DOT11_CIPHER_ALGO_NONE
            case 0x01: return DC.DCEncryptionMethod.DC_Encrypt_WEP40;   // DOT11_CIPHER_ALGO_WEP40
            case 0x02: return DC.DCEncryptionMethod.DC_Encrypt_Tkip;    // DOT11_CIPHER_ALGO_TKIP
            case 0x04: return DC.DCEncryptionMethod.DC_Encrypt_AES;     // DOT11_CIPHER_ALGO_CCMP
            case 0x05: return DC.DCEncryptionMethod.DC_Encrypt_WEP104;  // DOT11_CIPHER_ALGO_WEP104
            case 0x101: return DC.DCEncryptionMethod.DC_Encrypt_WEP;    // DOT11_CIPHER_ALGO_WEP
        }
        // Any code not listed above maps to DC_Encrypt_Unknown.
        return DC.DCEncryptionMethod.DC_Encrypt_Unknown;
    }

    UInt32 WlanConvert5GHztoCh(UInt32 freq)
    {
        // Same formula as the 5 GHz branch of ConvertGHztoCh.
        return (freq - 5000) / 5;
    }

    UInt32 WlanConvert11jGHztoCh(UInt32 freq)
    {
        // Same formula as the 4901 to 4999 MHz branch of ConvertGHztoCh.
        return (freq - 4000) / 5;
    }
    #endregion

    public static DC.DCWirelessBand FromFrequencyToBand(UInt32 frequency, Double[] rates)
    {
        DC.DCWirelessBand band;

        // An empty rate array leaves maxRate at 0, which selects 11b below 5 GHz or 11a above.
        double maxRate = 0.0;
        for (int i = 0; i < rates.Length; ++i)
        {
            double rate = rates[i];
            if (maxRate < rate)
            {
                maxRate = rate;
            }
        }

        // frequency is in kHz, so 5180000 becomes 5180, which is over 5000. The highest rate then
        // decides: above 54 Mbps is 11n, 54 with 2437000 kHz is 11g, and 11 or less is 11b.
        if (frequency / 1000 > 5000)	//5GHz
        {
            if (maxRate > 54)
            {
                band = DC.DCWirelessBand.DC_DOT11N;
            }
            else
            {
                band = DC.DCWirelessBand.DC_DOT11A;
            }
        }
        else
        {
            if (maxRate > 54)
            {
                band = DC.DCWirelessBand.DC_DOT11N;
            }
            else if (maxRate > 11)
            {
                band = DC.DCWirelessBand.DC_DOT11G;
            }
            else
            {
                band = DC.DCWirelessBand.DC_DOT11B;
            }
        }
        return band;
    }

    #region Helper_function
    unsafe public static AthApSettings* ConvertToIhvAPSettings(AthApSettings* settings, DC.DCHostProfile profile)
    {
        return settings;
    }
    #endregion

    #region IDisposable Members

    protected virtual void Dispose(bool disposing)
    {
        // The handle and buffers are released only on an explicit Dispose(true).
        if (disposing)
        {
            unsafe
            {
                CleanUpHandle();
            }
        }
    }

    public void Dispose()
    {
        // SuppressFinalize follows the release, so no finalizer runs after an explicit dispose.
        Dispose(true);
        GC.SuppressFinalize(this);
    }

    #endregion
}
