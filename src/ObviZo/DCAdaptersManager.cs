using System;
using System.ComponentModel;
using System.Runtime.InteropServices;

namespace Pritebex.ObviZo
{
    public partial class DCAdaptersManager : System.ComponentModel.Component
    {
        private System.ComponentModel.Container components = null;

        public event DCEventHandler BroadcastEvent;

        /// <summary>
        /// The delegate is copied first so an unsubscribe on another thread between the null check
        /// and the call cannot leave it null.
        /// </summary>
        protected void raise_BroadcastEvent(object sender, DCEventArgs e)
        {
            DCEventHandler handler = BroadcastEvent;
            if (handler != null)
            {
                handler(sender, e);
            }
        }

        /// <summary>
        /// Called from the wlan notification callback for adapter arrival and removal, so handlers
        /// can run on a thread other than the one that created the manager.
        /// </summary>
        public void RaiseDCEvent(Guid guidInterface, DCEventType type, String description)
        {
            DCEventArgs e = new DCEventArgs(type, description);
            raise_BroadcastEvent(this, e);
        }

        /// // <summary>
        /// Retrieves a list of supported wlan interfaces on the local machine
        /// </summary>
        public DCAdapter[] m_adapters
        {
            get
            {
                // Each read enumerates afresh through native calls and returns a new array; it
                // throws DCException when the handle cannot be opened.
                return FindAllSupportedAdapters();
            }
        }

        /// <summary>
        /// Enumerates every wlan interface and asks each one's driver for the vendor extension.
        /// </summary>
        private DCAdapter[] FindAllSupportedAdapters()
        {
            unsafe
            {
                UInt32 version;
                void* hClient;
                _WLAN_INTERFACE_INFO_LIST* list = null;

                // Uses its own client handle, not the one NativeWifi shares, and closes it before
                // returning.
                UInt32 retval = WlanApi.WlanOpenHandle(WlanApi.WLAN_CLIENT_VERSION, null, &version, &hClient);
                if (retval != 0)
                {
                    throw new DCException(new StringWlanError(retval));
                }

                try
                {
                    retval = WlanApi.WlanEnumInterfaces(hClient, null, &list);
                    if (retval != 0)
                    {
                        throw new DCException(new StringWlanError(retval));
                    }

                    // InterfaceInfo is the first entry of an inline array of dwNumberOfItems
                    // entries, so info++ steps to the next one.
                    DCAdapter[] adapters = new DCAdapter[list->dwNumberOfItems];
                    _WLAN_INTERFACE_INFO* info = &list->InterfaceInfo;
                    for (int i = 0; i < adapters.Length; i++, info++)
                    {
                        DCAdapter adapter = new DCAdapter();
                        adapter.name = new String(info->strInterfaceDescription);
                        adapter.guid = info->InterfaceGuid;
                        // A failed query leaves type DC_Disabled and supportDC false, so every
                        // enumerated interface still gets an entry.
                        adapter.supportDC = ObviZoVInterface.QueryIHVMode(hClient, adapter.guid, out adapter.type);
                        adapter.vInterface = (adapter.type == DCMode.DC_Host);
                        adapters[i] = adapter;
                    }
                    return adapters;
                }
                finally
                {
                    // list stays null when enumeration failed; the handle is closed on every path
                    // once the open succeeded.
                    if (list != null)
                    {
                        WlanApi.WlanFreeMemory(list);
                    }
                    WlanApi.WlanCloseHandle(hClient, null);
                }
            }
        }

        public DCAdaptersManager(IContainer container)
        {
            bool fSuccess = false;

            try
            {
                ///
                /// Required for Windows.Forms Class Composition Designer support
                ///
                container.Add(this);

                InitializeComponent();

                fSuccess = true;

            }
            finally
            {

                // Disposing also takes the component back out of the container it was added to;
                // the exception still propagates.
                if (!fSuccess)
                    base.Dispose(true);
            }
        }

        /// <summary>
        /// Only this constructor takes the process-wide event slot; a second manager makes
        /// RegisterWlanEvents fail and this constructor throw.
        /// </summary>
        public DCAdaptersManager()
        {
            bool fSuccess = false;

            try
            {
                InitializeComponent();
                RegisterForWlanEvents();

                fSuccess = true;
            }
            finally
            {

                // Releases the half-built component when a step threw; the exception still
                // propagates.
                if (!fSuccess)
                    base.Dispose(true);
            }
        }

        [System.Runtime.ExceptionServices.HandleProcessCorruptedStateExceptions]
        protected override void Dispose(Boolean disposing)
        {
            if (disposing)
            {
                try
                {
                    if (this.components != null)
                    {
                        this.components.Dispose();
                    }
                }
                finally
                {
                    base.Dispose(true);
                }
            }
            else
            {
                base.Dispose(false);
            }
        }

        private void InitializeComponent()
        {
            this.components = new System.ComponentModel.Container();
        }

        private void RegisterForWlanEvents()
        {
            if (!NativeWifi.RegisterWlanEvents(this))
            {
                throw new DCException("Cannot regist for events, manager already exists!");
            }
        }
    }
}
