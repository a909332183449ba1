using System;
using System.Collections.Concurrent;
using System.Diagnostics;
using System.Linq;
using System.Threading;
using Pritebex.ObviZo;
using Xunit;

namespace ObviZo.Tests
{
    /// <summary>
    /// Native Wifi notifications handed on as ProcessEvent and BroadcastEvent.
    /// </summary>
    public class EventTests
    {
        public EventTests()
        {
            StandIn.Reset();
            // Let the stand-in hand on what earlier tests did before these listen.
            Thread.Sleep(300);
        }

        /// <summary>
        /// Subscribe before acting so no event is missed. The handler may run off the test thread,
        /// which is why the queue is concurrent.
        /// </summary>
        static ConcurrentQueue<DCEventArgs> Listen(ObviZoVInterface adapter)
        {
            ConcurrentQueue<DCEventArgs> events = new ConcurrentQueue<DCEventArgs>();
            adapter.ProcessEvent += (sender, e) => events.Enqueue(e);
            return events;
        }

        /// <summary>
        /// Polls every 20 ms for up to 10 s. Events are only looked at, never removed, so an
        /// earlier event of the same type also satisfies a later wait.
        /// </summary>
        static DCEventArgs WaitFor(ConcurrentQueue<DCEventArgs> events, DCEventType type)
        {
            Stopwatch clock = Stopwatch.StartNew();
            DCEventArgs seen;
            while ((seen = events.FirstOrDefault(e => e.type == type)) == null && clock.Elapsed < TimeSpan.FromSeconds(10))
            {
                Thread.Sleep(20);
            }
            Assert.True(seen != null, type + " was not raised");
            return seen;
        }

        [Fact]
        public void AnAdapterRaisesTheEventsOfItsOwnScanConnectAndDisconnect()
        {
            using (ObviZoVInterface adapter = new ObviZoVInterface())
            using (ObviZoVInterface other = new ObviZoVInterface(StandIn.Host))
            {
                ConcurrentQueue<DCEventArgs> events = Listen(adapter);
                ConcurrentQueue<DCEventArgs> otherEvents = Listen(other);
                DCProfile profile = new DCProfile();
                profile.profileName = "Cafe";
                profile.ssid = "Cafe Guest";
                profile.authentication = DCAuthMethod.DC_Auth_Open;
                profile.encryption = DCEncryptionMethod.DC_Encrypt_None;
                adapter.CreateProfile(profile);

                adapter.ScanNetwork();
                WaitFor(events, DCEventType.DC_Event_Auto_Scan_Complete);
                adapter.ApplyProfile("Cafe");
                Assert.Equal("Cafe", WaitFor(events, DCEventType.DC_Event_ConnectedToNetwork).description);
                Assert.Equal("Cafe", WaitFor(events, DCEventType.DC_Event_Auto_Connection_Complete).description);
                adapter.Disconnect();
                Assert.Equal("Cafe", WaitFor(events, DCEventType.DC_Event_DisconnectedFromNetwork).description);
                adapter.RenameProfile("Cafe", "Corner");
                Assert.Equal("Corner", WaitFor(events, DCEventType.DC_Event_Profile_Name_Change).description);

                // The second adapter sits on the host interface and must see none of the first
                // adapter's events. This check comes after all the waits, so late events have had
                // some time to arrive.
                Assert.Empty(otherEvents);
            }
        }

        [Fact]
        public void TheManagerRaisesAnInterfaceAddedToTheList()
        {
            using (DCAdaptersManager manager = new DCAdaptersManager())
            {
                ConcurrentQueue<DCEventType> arrived = new ConcurrentQueue<DCEventType>();
                manager.BroadcastEvent += (sender, e) =>
                {
                    if (e.type == DCEventType.DC_Event_AdapterArrival)
                    {
                        arrived.Enqueue(e.type);
                    }
                };

                // Appends a fourth interface to the three defaults. WriteInterfaces replaces the
                // whole file, so the defaults must be repeated.
                StandIn.WriteInterfaces(StandIn.Interfaces + "6f1c2a4e-0000-4000-8000-000000000004 none Stand-in USB Adapter\n");

                Stopwatch clock = Stopwatch.StartNew();
                while (arrived.IsEmpty && clock.Elapsed < TimeSpan.FromSeconds(10))
                {
                    Thread.Sleep(20);
                }
                // Exactly one arrival: the three interfaces already present must not be announced
                // again.
                Assert.Single(arrived);
                // Three default interfaces plus the one just added.
                Assert.Equal(4, manager.m_adapters.Length);
            }
        }
    }
}
