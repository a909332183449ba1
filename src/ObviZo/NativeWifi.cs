using System;
using System.Threading;

namespace Pritebex.ObviZo
{
    class NativeWifi : IDisposable
    {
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

            if (m_adapters.Length == m_numOfAdapters)
            {
                Array.Resize(ref m_adapters, m_adapters.Length + 5);
            }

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
                m_manager = manager;
                result = true;
            }

            m_mut.ReleaseMutex();

            return result;
        }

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

        private void SomeOtherComSensitiveFunc()
        {
        }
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
    }
}
