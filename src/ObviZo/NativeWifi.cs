using System;
using System.Threading;

namespace Pritebex.ObviZo
{
    /// <summary>
    /// Process-wide state shared by all managers and adapters: one client handle, one notification
    /// callback, at most one manager and the list of opened adapters, all guarded by m_mut.
    /// </summary>
    class NativeWifi : IDisposable
    {
        /// <summary>
        /// Throws until a manager or an adapter has registered and the handle has opened; a failed
        /// open also leaves it null.
        /// </summary>
        public unsafe static void* GetWlanHandle()
        {
            if (m_hWlanClient != null)
            {
                return m_hWlanClient;
            }
            else
            {
                throw new DCException("Cannot init wlanapi handle.");
            }
        }

        public static void RegisterAdapterEvents(ObviZoVInterface adapter)
        {
            m_mut.WaitOne();

            OpenWlanHandle();

            // Grows by five slots when full: the sixth registration turns 5 slots into 10.
            if (m_adapters.Length == m_numOfAdapters)
            {
                Array.Resize(ref m_adapters, m_adapters.Length + 5);
            }

            // Registering the same instance twice stores it twice; each deregistration removes one
            // entry.
            m_adapters[m_numOfAdapters++] = adapter;

            m_mut.ReleaseMutex();

            return;
        }

        public static bool DeregisterAdapterEvents(ObviZoVInterface adapter)
        {
            int i;
            bool fDeregistered;

            fDeregistered = false;

            m_mut.WaitOne();

            i = Array.IndexOf(m_adapters, adapter);

            if (i >= 0)
            {
                // Shifts later entries down to keep registered adapters contiguous from index 0,
                // then nulls the freed last slot so the tail holds only nulls.
                for (; i < (m_numOfAdapters - 1); i++)
                {
                    m_adapters[i] = m_adapters[i + 1];
                }

                m_numOfAdapters--;
                m_adapters[m_numOfAdapters] = null;

                fDeregistered = true;
            }

            m_mut.ReleaseMutex();

            return fDeregistered;
        }

        public static bool RegisterWlanEvents(DCAdaptersManager manager)
        {
            bool result = false;

            m_mut.WaitOne();

            // Event processing is a singlton.
            if (m_manager == null)
            {
                // While a manager is set, every later call returns false.
                m_manager = manager;
                OpenWlanHandle();
                result = true;
            }

            m_mut.ReleaseMutex();

            return result;
        }

        /// <summary>
        /// Instances hold no state; all resources are static and are not released here.
        /// </summary>
        protected virtual void Dispose(bool disposing)
        {
        }

        public void Dispose()
        {
            this.Dispose(true);

            // Take yourself off the Finalization queue 
            // to prevent finalization code for this object
            // from executing a second time.
            GC.SuppressFinalize(this);
        }

        /// <summary>
        /// Opens the client handle and registers the one notification callback (ACM and MSM),
        /// the first time a manager or an adapter registers. Called with m_mut held.
        /// </summary>
        private static unsafe void OpenWlanHandle()
        {
            UInt32 version;
            void* hClient;

            // Opens only once. When the open fails, the handle stays null, no callback is
            // registered, and the next registration tries again.
            if (m_hWlanClient != null || WlanApi.WlanOpenHandle(WlanApi.WLAN_CLIENT_VERSION, null, &version, &hClient) != 0)
            {
                return;
            }

            // Stored before registering so the delegate is rooted by the time native code can call
            // it.
            m_callback = new WLAN_NOTIFICATION_CALLBACK(OnNotification);
            WlanApi.WlanRegisterNotification(hClient, WlanApi.WLAN_NOTIFICATION_SOURCE_ACM | WlanApi.WLAN_NOTIFICATION_SOURCE_MSM,
                                             0, m_callback, null, null, null);
            // Published last, so the handle becomes visible only after notifications are
            // registered on it.
            m_hWlanClient = hClient;
        }

        /// <summary>
        /// Hands a notification on: arrival and removal to the manager, the others
        /// to every opened adapter of the notification's interface.
        /// </summary>
        private static unsafe void OnNotification(_WLAN_NOTIFICATION_DATA* data, void* context)
        {
            DCEventType type;
            // The key holds the source in the high 32 bits and the code in the low 32: source 2
            // with code 7 gives 0x0000000200000007. Pairs not in the table are dropped.
            if (!m_events.TryGetValue(((UInt64)data->NotificationSource << 32) | data->NotificationCode, out type))
            {
                return;
            }

            String description = String.Empty;
            if (data->pData != null && type == DCEventType.DC_Event_Profile_Name_Change)
            {
                // The old profile name, then the new one.
                char* names = (char*)data->pData;
                while (*names != 0)
                {
                    names++;
                }
                // Skips the old name and its terminator, so description holds the new name only.
                description = new String(names + 1);
            }
            else if (data->pData != null && data->dwDataSize >= 4 + 512 + sizeof(_DOT11_SSID))
            {
                // WLAN_CONNECTION_NOTIFICATION_DATA and WLAN_MSM_NOTIFICATION_DATA: a connection mode, then the profile name and the SSID.
                description = new String((char*)((byte*)data->pData + 4));
                // Falls back to the SSID when the profile name is empty. The size check above
                // keeps this read inside the buffer: 4 bytes of mode plus 256 two-byte name
                // characters put the SSID at byte 516.
                if (description.Length == 0)
                {
                    description = WlanAdapter.SsidToString((_DOT11_SSID*)((byte*)data->pData + 4 + 512));
                }
            }

            if (type == DCEventType.DC_Event_AdapterArrival || type == DCEventType.DC_Event_AdapterRemove)
            {
                // Read once into a local so a concurrent change of m_manager cannot land between
                // the check and the call.
                DCAdaptersManager manager = m_manager;
                if (manager != null)
                {
                    manager.RaiseDCEvent(data->InterfaceGuid, type, description);
                }
                return;
            }

            Guid guid = data->InterfaceGuid;
            // Matching adapters are copied under the mutex and their events raised after it is
            // released, so handlers never run with m_mut held and may register or deregister.
            m_mut.WaitOne();
            // Only adapters whose guid matches the notification's interface get the event; empty
            // slots are skipped.
            ObviZoVInterface[] adapters = Array.FindAll(m_adapters, a => a != null && a.dcAdapterGuid == guid);
            m_mut.ReleaseMutex();

            foreach (ObviZoVInterface adapter in adapters)
            {
                adapter.RaiseDCEvent(type, description);
            }
        }

        /// <summary>
        /// Builds the lookup used by OnNotification; each entry uses the same source-and-code key
        /// layout.
        /// </summary>
        private static System.Collections.Generic.Dictionary<UInt64, DCEventType> EventTable()
        {
            System.Collections.Generic.Dictionary<UInt64, DCEventType> table = new System.Collections.Generic.Dictionary<UInt64, DCEventType>();
            UInt64 acm = (UInt64)WlanApi.WLAN_NOTIFICATION_SOURCE_ACM << 32;
            UInt64 msm = (UInt64)WlanApi.WLAN_NOTIFICATION_SOURCE_MSM << 32;

            table[acm | (UInt32)_WLAN_NOTIFICATION_ACM.wlan_notification_acm_scan_complete] = DCEventType.DC_Event_Auto_Scan_Complete;
            table[acm | (UInt32)_WLAN_NOTIFICATION_ACM.wlan_notification_acm_scan_fail] = DCEventType.DC_Event_Auto_Scan_Fail;
            table[acm | (UInt32)_WLAN_NOTIFICATION_ACM.wlan_notification_acm_connection_start] = DCEventType.DC_Event_Auto_Connection_Start;
            table[acm | (UInt32)_WLAN_NOTIFICATION_ACM.wlan_notification_acm_connection_complete] = DCEventType.DC_Event_Auto_Connection_Complete;
            table[acm | (UInt32)_WLAN_NOTIFICATION_ACM.wlan_notification_acm_connection_attempt_fail] = DCEventType.DC_Event_Auto_Connection_Fail;
            table[acm | (UInt32)_WLAN_NOTIFICATION_ACM.wlan_notification_acm_profile_change] = DCEventType.DC_Event_Profile_Change;
            table[acm | (UInt32)_WLAN_NOTIFICATION_ACM.wlan_notification_acm_profile_name_change] = DCEventType.DC_Event_Profile_Name_Change;
            table[acm | (UInt32)_WLAN_NOTIFICATION_ACM.wlan_notification_acm_disconnecting] = DCEventType.DC_Event_Disconnecting;
            table[acm | (UInt32)_WLAN_NOTIFICATION_ACM.wlan_notification_acm_disconnected] = DCEventType.DC_Event_DisconnectedFromNetwork;
            table[acm | (UInt32)_WLAN_NOTIFICATION_ACM.wlan_notification_acm_interface_arrival] = DCEventType.DC_Event_AdapterArrival;
            table[acm | (UInt32)_WLAN_NOTIFICATION_ACM.wlan_notification_acm_interface_removal] = DCEventType.DC_Event_AdapterRemove;
            table[msm | (UInt32)_WLAN_NOTIFICATION_MSM.wlan_notification_msm_associating] = DCEventType.DC_Event_Associating;
            table[msm | (UInt32)_WLAN_NOTIFICATION_MSM.wlan_notification_msm_associated] = DCEventType.DC_Event_AssociatedToNetwork;
            table[msm | (UInt32)_WLAN_NOTIFICATION_MSM.wlan_notification_msm_authenticating] = DCEventType.DC_Event_Authenticating;
            table[msm | (UInt32)_WLAN_NOTIFICATION_MSM.wlan_notification_msm_connected] = DCEventType.DC_Event_ConnectedToNetwork;
            table[msm | (UInt32)_WLAN_NOTIFICATION_MSM.wlan_notification_msm_radio_state_change] = DCEventType.DC_Event_RadioStateChange;
            table[msm | (UInt32)_WLAN_NOTIFICATION_MSM.wlan_notification_msm_signal_quality_change] = DCEventType.DC_Event_SignalChange;
            table[msm | (UInt32)_WLAN_NOTIFICATION_MSM.wlan_notification_msm_peer_join] = DCEventType.DC_Event_DeviceJoined;
            table[msm | (UInt32)_WLAN_NOTIFICATION_MSM.wlan_notification_msm_peer_leave] = DCEventType.DC_Event_DeviceLeft;
            return table;
        }

        private void SomeOtherComSensitiveFunc()
        {
        }
        /// <summary>
        /// Runs before any static member is used; the adapter list starts with five empty slots.
        /// </summary>
        static unsafe NativeWifi()
        {
            m_hWlanClient = default(void*);
            m_numOfAdapters = 0;
            m_adapters = new ObviZoVInterface[5];
            m_mut = new System.Threading.Mutex();
            return;
        }

        private static unsafe void* m_hWlanClient;

        private static UInt32 m_numOfAdapters;

        private static System.Threading.Mutex m_mut;

        static ObviZoVInterface[] m_adapters;

        static DCAdaptersManager m_manager;

        // Kept for the life of the process: the native side holds on to it.
        static WLAN_NOTIFICATION_CALLBACK m_callback;

        static readonly System.Collections.Generic.Dictionary<UInt64, DCEventType> m_events = EventTable();
    }
}
