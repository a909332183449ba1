using System;
using System.Collections.Generic;
using System.ComponentModel;
using System.Runtime.InteropServices;
using System.Security.Permissions;

namespace Pritebex.ObviZo
{
    public partial class ObviZoVInterface : System.ComponentModel.Component
    {
        /// <summary>
        /// One opened wlan interface. Every constructor either ends with m_pAdapter set and this
        /// instance registered with NativeWifi for notifications, or disposes itself and throws.
        /// </summary>
        private System.ComponentModel.Container components = null;

        private WlanAdapter m_pAdapter;
        
        /// <summary>
        /// Stays DC_Client unless the vendor extension answers with a mode.
        /// </summary>
        private DCMode _mode = DCMode.DC_Client;

        /// <summary>
        /// True only after the driver answered the mode query; gates WPS.
        /// </summary>
        private bool _ihvExtension = false;

        DCRadio[] _radios;

        /// <summary>
        /// Raised for notifications of this interface, which arrive on the wlan notification
        /// thread, and for WPS start on the caller's thread.
        /// </summary>
        public event DCEventHandler ProcessEvent;

        /// <summary>
        /// string wlanInterfaceName is the name of wlan interface to be exposed to consumer.
        /// When constructing, the wlan interface will be opened.
        /// </summary>
        /// <param name="wlanInterfaceName">The name of wlan interface to open.</param>
        public ObviZoVInterface(string wlanInterfaceName) : base()
        {
            // The name is passed to WlanAdapter as is. A non-zero error code is reported as its
            // wlan error text; zero with no adapter means the interface was found but was not
            // ready.
            this._mode = DCMode.DC_Client;

            try
            {
                InitializeComponent();

                UInt32 retval = this.GetWlanAdapter(wlanInterfaceName);

                if (this.m_pAdapter == null)
                {
                    if (retval != 0)
                    {
                        StringWlanError err = new StringWlanError(retval);

                        throw new DCException(err);
                    }
                    else
                    {
                        throw new DCException("No Adapter found");
                    }
                }
            }
            catch (Exception)
            {
                // throw; rethrows the original exception with its stack trace after the component
                // is disposed.
                base.Dispose(true);
                throw;
            }
           
        }

        /// <summary>
        /// Opens the wlan interface with the given guid.
        /// </summary>
        /// <param name="guidInterface">The guid of wlan interface to open.</param>
        public ObviZoVInterface(System.Guid guidInterface)
            : base()
        {
            // Same steps as the name constructor, with the interface chosen by guid.
            this._mode = DCMode.DC_Client;

            try
            {
                InitializeComponent();

                UInt32 retval = this.GetWlanAdapter(guidInterface);

                if (this.m_pAdapter == null)
                {
                    if (retval != 0)
                    {
                        StringWlanError err = new StringWlanError(retval);

                        throw new DCException(err);
                    }
                    else
                    {
                        throw new DCException("No Adapter found");
                    }
                }
            }
            catch (Exception)
            {
                base.Dispose(true);
                throw;
            }
        }


        /// <summary>
        /// Opens first found dot11 wlan interface.
        /// </summary>
        public ObviZoVInterface()
            : base()
        {
            // Takes whichever interface WlanAdapter opens by default.
            this._mode = DCMode.DC_Client;

            try
            {
                InitializeComponent();

                UInt32 retval = this.GetWlanAdapter();

                if (this.m_pAdapter == null)
                {
                    if (retval != 0)
                    {
                        StringWlanError err = new StringWlanError(retval);
                        throw new DCException(err);
                    }
                    else
                    {
                        throw new DCException("No Adapter found");
                    }
                }
            }
            catch (Exception)
            {
                base.Dispose(true);
                throw;
            }
        }

        [System.Runtime.ExceptionServices.HandleProcessCorruptedStateExceptions]
        protected override void Dispose(bool disposing)
        {
            // Releasing the adapter also takes this instance off NativeWifi's list, so it gets no
            // more notifications; base disposal runs even if that throws.
            if (disposing)
            {
                try
                {
                    if (components != null)
                    {
                        components.Dispose();
                    }

                    this.ReleaseWlanAdapter();
                }
                finally
                {
                    base.Dispose(disposing);
                }
            }
            else
            {
                base.Dispose(disposing);
            }
        }

        /// <summary>
        /// Opens first found dot11 wlan interface and adds this component to the container.
        /// </summary>
        /// <param name="container">The container to add this component to.</param>
        public ObviZoVInterface(IContainer container)
        {
            // Unlike the other constructors, this one ignores the error code, and every failure
            // gives one generic message.
            this._mode = DCMode.DC_Client;
            bool fSuccess = false;

            try
            {
                ///
                /// Required for Windows.Forms Class Composition Designer support
                ///
                container.Add(this);

                // Added to the container first; if a later step fails, disposing removes it from
                // the container again.
                InitializeComponent();

                this.GetWlanAdapter();

                if (this.m_pAdapter == null)
                {
                    throw new DCException("System Error: Cannot open wlan interface");
                }

                fSuccess = true;
            }
            finally
            {
                if (!fSuccess)
                {
                    base.Dispose(true);
                }
            }
        }

        private void InitializeComponent()
        {
            this.components = new System.ComponentModel.Container();
        }

        /// <summary>
        /// Shared pattern of the three overloads: an adapter with an error or in the not_ready
        /// state is disposed and rejected, and the error code is returned either way.
        /// </summary>
        private UInt32 GetWlanAdapter(string _name)
        {
            WlanAdapter tmpadapter = new WlanAdapter(_name);
            UInt32 retval = tmpadapter.GetWlanErrorCode();
            if ((retval != 0) || (tmpadapter.m_state == _WLAN_INTERFACE_STATE.wlan_interface_state_not_ready))
            {
                tmpadapter.Dispose();
                
                this.m_pAdapter = null;
            }
            else
            {
                // m_pAdapter is set before registering, because notification routing matches
                // adapters by dcAdapterGuid, which reads m_pAdapter.
                this.m_pAdapter = tmpadapter;
                NativeWifi.RegisterAdapterEvents(this);
                // Runs after registration; the query uses the adapter's own client handle, not the
                // one NativeWifi shares.
                CheckIHVExtension();
            }
            return retval;
        }

        private UInt32 GetWlanAdapter(System.Guid _guid)
        {
            WlanAdapter tmpadapter = new WlanAdapter(_guid);
            UInt32 retval = tmpadapter.GetWlanErrorCode();
            if ((retval != 0) || (tmpadapter.m_state == _WLAN_INTERFACE_STATE.wlan_interface_state_not_ready))
            {
                tmpadapter.Dispose();

                this.m_pAdapter = null;
            }
            else
            {
                this.m_pAdapter = tmpadapter;
                NativeWifi.RegisterAdapterEvents(this);
                CheckIHVExtension();
            }
            return retval;
        }

        private uint GetWlanAdapter()
        {
            this._ihvExtension = false;
            WlanAdapter tmpadapter = new WlanAdapter();
            uint retval = tmpadapter.GetWlanErrorCode();

            if ((retval != 0) || (tmpadapter.m_state == _WLAN_INTERFACE_STATE.wlan_interface_state_not_ready))
            {
                tmpadapter.Dispose();

                this.m_pAdapter = null;
            }
            else
            {
                this.m_pAdapter = tmpadapter;
                NativeWifi.RegisterAdapterEvents(this);
                CheckIHVExtension();
            }
            return retval;
        }

        // Requests to the vendor (IHV) driver through WlanIhvControl: a request code, then its data.
        private const UInt32 IHV_QUERY_MODE = 1;    // answers the DCMode the extension runs in
        private const UInt32 IHV_WPS_PIN = 2;       // starts WPS with the PIN that follows, in ASCII

        /// <summary>
        /// Input buffer: the 4-byte request in machine byte order, then the ASCII bytes of data
        /// with no terminator. Request 2 with PIN "12345670" gives 12 bytes. data must not be null;
        /// the length assumes ASCII's one byte per character.
        /// </summary>
        internal static unsafe UInt32 IhvControl(void* hClient, Guid guid, UInt32 request, String data, out UInt32 answer)
        {
            byte[] inBuffer = new byte[sizeof(UInt32) + data.Length];
            BitConverter.GetBytes(request).CopyTo(inBuffer, 0);
            System.Text.Encoding.ASCII.GetBytes(data).CopyTo(inBuffer, sizeof(UInt32));

            // Room for one UInt32 answer; it stays 0 when the driver writes nothing.
            UInt32 outBuffer = 0;
            UInt32 returned;
            UInt32 retval;
            // Pinned for the duration of the native call only.
            fixed (byte* pInBuffer = inBuffer)
            {
                retval = WlanApi.WlanIhvControl(hClient, &guid, WlanApi.wlan_ihv_control_type_driver,
                                                (UInt32)inBuffer.Length, pInBuffer, sizeof(UInt32), &outBuffer, &returned);
            }
            // The answer is returned even when the call failed; callers check the return value
            // first.
            answer = outBuffer;
            return retval;
        }

        /// <summary>
        /// Also used by DCAdaptersManager, with its own client handle, during enumeration.
        /// </summary>
        internal static unsafe bool QueryIHVMode(void* hClient, Guid guid, out DCMode mode)
        {
            UInt32 answer;
            bool answered = (IhvControl(hClient, guid, IHV_QUERY_MODE, "", out answer) == 0);
            // The driver's number is cast to DCMode as it comes; a failed call gives DC_Disabled
            // and false.
            mode = answered ? (DCMode)answer : DCMode.DC_Disabled;
            return answered;
        }

        /// <summary>
        /// Asks the adapter's driver whether the vendor extension is there and in which mode it runs.
        /// </summary>
        private void CheckIHVExtension()
        {
            DCMode mode;
            unsafe
            {
                this._ihvExtension = QueryIHVMode(this.m_pAdapter.m_hWlanClient, this.m_pAdapter.m_intfGuid, out mode);
            }
            // With no answer, _mode keeps its earlier value.
            if (this._ihvExtension)
            {
                this._mode = mode;
            }
        }

        private void ReleaseWlanAdapter()
        {
            // Deregister event handler.
            if (m_pAdapter != null)
            {
                // Deregistered before the adapter is disposed so routing no longer finds this
                // instance; setting it to null makes a second call do nothing.
                NativeWifi.DeregisterAdapterEvents(this);

                m_pAdapter.Dispose();

                m_pAdapter = null;
            }
        }

        #region Public_Properties

        public string dcAdapterName
        {
            get
            {
                // Empty string, not null, when no adapter is open.
                if(this.m_pAdapter != null)
                {
                    return this.m_pAdapter.m_intfDesc;
                }

                return "";
            }
        }

        public Guid dcAdapterGuid
        {
            get
            {
                // Guid.Empty when no adapter is open.
                Guid guid = new Guid();

                if (this.m_pAdapter != null)
                {
                    guid = this.m_pAdapter.m_intfGuid;
                }

                return guid;
            }
        }

        /// <summary>
        /// Connection state of WLAN interface.
        /// </summary>
        public DCConnectionStatus connectionStatus
        {
            get
            {
                DCConnectionStatus status = DCConnectionStatus.DC_UnknownStatus;

                // GetState is called on each read; a failed call and any state not listed give
                // DC_UnknownStatus.
                UInt32 retval = this.m_pAdapter.GetState();
                if (retval == 0)
                {
                    switch (this.m_pAdapter.m_state)
                    {
                        case _WLAN_INTERFACE_STATE.wlan_interface_state_connected:
                            status = DCConnectionStatus.DC_Connected;
                            break;
                        case _WLAN_INTERFACE_STATE.wlan_interface_state_disconnected:
                            status = DCConnectionStatus.DC_Disconnected;
                            break;
                        case _WLAN_INTERFACE_STATE.wlan_interface_state_associating:
                            status = DCConnectionStatus.DC_Associating;
                            break;
                        case _WLAN_INTERFACE_STATE.wlan_interface_state_authenticating:
                            status = DCConnectionStatus.DC_Authenticating;
                            break;
                        default:
                            break;
                    }

                }
                return status;
            }
        }

        /// <summary>
        /// SSID used by wlan interface.
        /// </summary>
        public string currentSSID
        {
            get
            {
                return this.m_pAdapter.GetCurrentSsid();
            }
        }

        /// <summary>
        /// BSSID used by wlan interface.
        /// </summary>
        public string currentBSSID
        {
            get
            {
                string bssid;

                byte[] bssidBytes = this.m_pAdapter.GetCurrentBssid();

                // Expects at least six bytes and formats them lowercase with dashes, e.g.
                // 00-1a-2b-3c-4d-5e.
                bssid = String.Format("{0:x2}", bssidBytes[0]);
                for (int i = 1; i < 6; i++)
                {
                    bssid = bssid + String.Format("-{0:x2}", bssidBytes[i]);
                }
                return bssid;
            }
            
        }

        /// <summary>
        /// Band wlan interface is operating on.
        /// </summary>
        public DCWirelessBand currentBand
        {
            get
            {
                DCWirelessBand band;

                _DOT11_PHY_TYPE dot11_phy_type = this.m_pAdapter.GetCurrentPhyType();

                // ofdm maps to DC_DOT11A, dsss and hrdsss to DC_DOT11B, erp to DC_DOT11G; every
                // other PHY type gives DC_DOT11_Unknown.
                switch (dot11_phy_type)
                {
                    case _DOT11_PHY_TYPE.dot11_phy_type_ofdm:
                        band = DCWirelessBand.DC_DOT11A;
                        break;
                    case _DOT11_PHY_TYPE.dot11_phy_type_dsss:
                    case _DOT11_PHY_TYPE.dot11_phy_type_hrdsss:
                        band = DCWirelessBand.DC_DOT11B;
                        break;
                    case _DOT11_PHY_TYPE.dot11_phy_type_erp:
                        band = DCWirelessBand.DC_DOT11G;
                        break;
                    default :
                        band = DCWirelessBand.DC_DOT11_Unknown;
                        break;
                }

                return band;
            }
            
        }

        /// <summary>
        /// Channel the wlan interface is operating on.
        /// </summary>
        public UInt32 currentChannel
        {
            get
            {
                return this.m_pAdapter.GetCurrentChannel();
            }
        }


        /// <summary>
        /// Power-saving level wlan interface is on.
        /// </summary>
        public DCPowerSetting power
        {
            get
            {
                DCPowerSetting powerSetting = DCPowerSetting.DC_Power_Saving_Unknown;
                
                _WLAN_POWER_SETTING wlanPowerSetting = this.m_pAdapter.GetPowerSetting();
                // Medium and maximum saving both read as High, and unlisted values read as
                // Unknown.
                switch (wlanPowerSetting)
                {
                    case _WLAN_POWER_SETTING.wlan_power_setting_no_saving:
                        powerSetting = DCPowerSetting.DC_Power_Saving_None;
                        break;
                    case _WLAN_POWER_SETTING.wlan_power_setting_low_saving:
                        powerSetting = DCPowerSetting.DC_Power_Saving_Low;
                        break;
                    case _WLAN_POWER_SETTING.wlan_power_setting_medium_saving:
                    case _WLAN_POWER_SETTING.wlan_power_setting_maximum_saving:
                        powerSetting = DCPowerSetting.DC_Power_Saving_High;
                        break;
                    default:
                        break;
                }

                return powerSetting;
            }
            set
            {
                // Convert the power setting to OS format.
                _WLAN_POWER_SETTING powerSetting = _WLAN_POWER_SETTING.wlan_power_setting_invalid;
                // High is written as medium saving, so a maximum setting reads back as High but is
                // replaced by medium once set. Unknown values pass wlan_power_setting_invalid on
                // to the adapter.
                switch (value)
                {
                    case DCPowerSetting.DC_Power_Saving_None:
                        powerSetting = _WLAN_POWER_SETTING.wlan_power_setting_no_saving;
                        break;
                    case DCPowerSetting.DC_Power_Saving_Low:
                        powerSetting = _WLAN_POWER_SETTING.wlan_power_setting_low_saving;
                        break;
                    case DCPowerSetting.DC_Power_Saving_High:
                        powerSetting = _WLAN_POWER_SETTING.wlan_power_setting_medium_saving;
                        break;
                    default:
                        break;
                }

                this.m_pAdapter.SetPowerSetting(powerSetting);
            }
        }

        /// <summary>
        /// True when the adapter's vendor extension answers: WPS and the soft AP go through it.
        /// </summary>
        public bool softAPSupport
        {
            get
            {
                return this._ihvExtension;
            }
        }

        #endregion

        public void SetSoftwareRadioState(UInt32 n, DCRadioState s)
        {
            UInt32 retval;
            // Any state other than DC_Radio_On turns the radio off; n is passed on unchanged.
            bool onOff = (s == DCRadioState.DC_Radio_On);

            retval = m_pAdapter.EnableSoftRadio(n, onOff);
            if (retval != 0)
            {
                StringWlanError err = new StringWlanError(retval);
                throw new DCException(err);
            }
        }

        /// <summary>
        /// Name of the active location profile.
        /// </summary>
        /// <returns>Name of the currently active location profile</returns>
        public string GetCurrentActiveProfile()
        {
            // Profile operations copy m_pAdapter to a local, throw when it is null, and turn a
            // non-zero wlan error code into a DCException carrying its text.
            WlanAdapter adapter = this.m_pAdapter;

            if (adapter == null)
            {
                throw new DCException("Cannot open adapter interface");
            }

            return adapter.GetCurrentProfileName();
        }

        /// <summary>
        /// Creates a new network profile that conforms to the input parameters.
        /// </summary>
        /// <param name="profile">The profile object to create</param>
        public void CreateProfile(DCProfile profile)
        {
            uint errorCode;

            WlanAdapter adapter = this.m_pAdapter;

            if (adapter == null)
            {
                throw new DCException("Cannot open adapter interface");
            }

            errorCode = adapter.CreateNewProfile(profile);

            if (0 != errorCode)
            {
                StringWlanError err = new StringWlanError(errorCode);
                throw new DCException(err);
            }
        }

        public void CreateProfileUsingNetsh(DCProfile profile)
        {
            uint errorCode;

            WlanAdapter adapter = this.m_pAdapter;

            if (adapter == null)
            {
                throw new DCException("Cannot open adapter interface");
            }

            errorCode = adapter.CreateNewProfileUsingNetsh(profile);

            if (0 != errorCode)
            {
                StringWlanError err = new StringWlanError(errorCode);
                throw new DCException(err);
            }
        }

        /// <summary>
        /// Retrieves a profile by name.
        /// </summary>
        /// <param name="profileName">Profile to retrieve</param>
        /// <returns>The DCProfile that was requested
        /// </returns>
        public DCProfile GetProfile(String profileName)
        {
            WlanAdapter adapter = this.m_pAdapter;

            if (adapter == null)
            {
                throw new DCException("Cannot open adapter interface");
            }

            return adapter.GetProfile(profileName);
        }

        public DCHostProfile GetFirstHostProfile()
        {
            return null;
        }

        /// <summary>
        /// Opens the network profile edit UI.
        /// </summary>
        /// <param name="profileName">
        /// Profile to open
        /// </param>
        public void EditProfile(String profileName, System.IntPtr ptrOfHWND)
        {
            unsafe
            {
                uint errorCode;

                WlanAdapter adapter = this.m_pAdapter;

                if (adapter == null)
                {
                    throw new DCException("Cannot open adapter interface");
                }

                // The window handle is passed as a raw pointer; IntPtr.Zero becomes null.
                errorCode = adapter.EditProfileUI(profileName, (HWND__*)ptrOfHWND.ToPointer());

                if (0 != errorCode)
                {
                    StringWlanError err = new StringWlanError(errorCode);
                    throw new DCException(err);
                }
            }
        }

        /// <summary>
        /// Deletes an existing profile.
        /// </summary>
        /// <param name="profileName">
        /// Profile to delete
        /// </param>
        public void DeleteProfile(String profileName)
        {
            uint errorCode;

            WlanAdapter adapter = this.m_pAdapter;

            if (adapter == null)
            {
                throw new DCException("Cannot open adapter interface");
            }

            errorCode = adapter.DeleteProfile(profileName);

            if (0 != errorCode)
            {
                StringWlanError err = new StringWlanError(errorCode);
                throw new DCException(err);
            }
        }

        public void DeleteProfileUsingNetsh(String profileName)
        {
            uint errorCode;

            WlanAdapter adapter = this.m_pAdapter;

            if (adapter == null)
            {
                throw new DCException("Cannot open adapter interface");
            }

            errorCode = adapter.DeleteProfileUsingNetsh(profileName);

            if (0 != errorCode)
            {
                StringWlanError err = new StringWlanError(errorCode);
                throw new DCException(err);
            }
        }

        /// <summary>
        /// Renames an existing profile.
        /// </summary>
        /// <param name="oldName">Profile to rename</param>
        /// <param name="newName">Profile's new name.</param>
        public void RenameProfile(String oldName, String newName)
        {
            uint errorCode;

            WlanAdapter adapter = this.m_pAdapter;

            if (adapter == null)
            {
                throw new DCException("Cannot open adapter interface");
            }

            errorCode = adapter.RenameProfile(oldName, newName);

            if (0 != errorCode)
            {
                StringWlanError err = new StringWlanError(errorCode);
                throw new DCException(err);
            }
        }

        public void RenameProfileUsingConsoleExe(String oldName, String newName)
        {
            uint errorCode;

            WlanAdapter adapter = this.m_pAdapter;

            if (adapter == null)
            {
                throw new DCException("Cannot open adapter interface");
            }

            errorCode = adapter.RenameProfileUsingConsoleExe(oldName, newName);

            if (0 != errorCode)
            {
                StringWlanError err = new StringWlanError(errorCode);
                throw new DCException(err);
            }
        }


        public void SetProfilePosition(String profileName, uint pos)
        {
            uint errorCode;

            WlanAdapter adapter = this.m_pAdapter;

            if (adapter == null)
            {
                throw new DCException("Cannot open adapter interface");
            }

            errorCode = adapter.SetProfilePosition(profileName, pos);

            if (0 != errorCode)
            {
                StringWlanError err = new StringWlanError(errorCode);
                throw new DCException(err);
            }
        }

        /// <summary>
        /// Exports the specified profile.
        /// </summary>
        /// <param name="profileName">Profile to export.</param>
        /// <returns>The Xml for the exported profile.</returns>
        public string ExportProfile(string profileName)
        {
            WlanAdapter adapter = this.m_pAdapter;

            if (adapter == null)
            {
                throw new DCException("Cannot open adapter interface");
            }

            return adapter.ExportProfile(profileName);
        }

        /// <summary>
        /// Import a profile.
        /// </summary>
        /// <param name="xmlProfile">Inport Profile Xml.</param>
        /// <param name="overWrite">Overwrite an existing profile.</param>
        public void ImportProfile(string xmlProfile, bool overWrite)
        {
            uint errorCode;

            WlanAdapter adapter = this.m_pAdapter;

            if (adapter == null)
            {
                throw new DCException("Cannot open adapter interface");
            }

            errorCode = adapter.ImportProfile(xmlProfile, overWrite);

            if (0 != errorCode)
            {
                StringWlanError err = new StringWlanError(errorCode);
                throw new DCException(err);
            }
        }

        /// <summary>
        /// Forcefully connect to the specified profile.
        /// </summary>
        /// <param name="profileName">
        /// Name of profile to connect to
        /// </param>
        public void ApplyProfile(String profileName)
        {
            if (this.m_pAdapter == null)
            {
                throw new DCException("Cannot open adapter interface");
            }

            // Done before ConnectProfile, so any exception from the lookup prevents the connect.
            GetProfile(profileName);    // verify the profile exists

            uint errorCode = this.m_pAdapter.ConnectProfile(profileName);

            if (0 != errorCode)
            {
                StringWlanError err = new StringWlanError(errorCode);
                throw new DCException(err);
            }
        }

        /// <summary>
        /// Gets the networks from the scan list.
        /// </summary>
        /// <returns>
        /// Returns a DCNetwork array with the scanned networks.
        /// </returns>

        public DCNetwork[] GetNetworkList()
        {
            WlanAdapter adapter = this.m_pAdapter;

            if (adapter == null)
            {
                throw new DCException("Cannot open adapter interface");
            }

            return adapter.GetBSSScanList();

        }

        /// <summary>
        /// Disconnect 
        /// </summary>
        public void Disconnect(DCDevice device)
        {
        }

        public void Disconnect()
        {
            UInt32 errorCode;

            WlanAdapter adapter = this.m_pAdapter;

            if (adapter == null)
            {
                throw new DCException("Cannot open adapter interface");
            }

            errorCode = adapter.DisconnectNetwork();

            if (0 != errorCode)
            {
                StringWlanError err = new StringWlanError(errorCode);
                throw new DCException(err);
            }
        }

        /// <summary>
        /// Scan For Networks
        /// </summary>
        public void ScanNetwork()
        {
            UInt32 errorCode;

            WlanAdapter adapter = this.m_pAdapter;

            if (adapter == null)
            {
                throw new DCException("Cannot open adapter interface");
            }

            // To List Visible Networks
            errorCode = adapter.Scan();

            if (0 != errorCode)
            {
                StringWlanError err = new StringWlanError(errorCode);
                throw new DCException(err);
            }          
        }

        public void StartWPSPushButtonMode()
        {
            if (!this.softAPSupport)
            {
                throw new DCException("Operation mode not supported.");
            }

            StartWPSPinMode("00000000");
        }

        /// <summary>
        /// Starts WPS on the adapter with the given PIN, through the vendor extension.
        /// </summary>
        /// <param name="pin">The WPS PIN; "00000000" is push button mode.</param>
        public void StartWPSPinMode(String pin)
        {
            // Requires the vendor extension found at open time; it is not queried again here.
            if (!this.softAPSupport)
            {
                throw new DCException("Operation mode not supported.");
            }

            UInt32 answer;
            UInt32 retval;
            unsafe
            {
                // The driver's answer is not used; only the return code decides success.
                retval = IhvControl(this.m_pAdapter.m_hWlanClient, this.m_pAdapter.m_intfGuid, IHV_WPS_PIN, pin, out answer);
            }

            if (retval != 0)
            {
                StringWlanError err = new StringWlanError(retval);
                throw new DCException(err);
            }

            // Raised synchronously on the caller's thread, and only after the driver accepted the
            // PIN.
            RaiseDCEvent(DCEventType.DC_Event_WPS_Start, String.Empty);
        }

        protected void raise_ProcessEvent(object sender, DCEventArgs e)
        {
            DCEventHandler handler = ProcessEvent;
            if (handler != null)
            {
                handler(sender, e);
            }
        }

        /// <summary>
        /// Called by NativeWifi from the notification callback, so handlers may run off the thread
        /// that created this component.
        /// </summary>
        public void RaiseDCEvent(DCEventType type, String description)
        {
            DCEventArgs e = new DCEventArgs(type, description);
            raise_ProcessEvent(this, e);
        }
    };
};
