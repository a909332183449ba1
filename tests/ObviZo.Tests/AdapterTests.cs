using System;
using System.Collections.Concurrent;
using System.ComponentModel;
using System.IO;
using System.Linq;
using Pritebex.ObviZo;
using Xunit;

namespace ObviZo.Tests
{
    /// <summary>
    /// The adapter jobs, run through ObviZoVInterface and DCAdaptersManager on the Native Wifi stand-in.
    /// </summary>
    public class AdapterTests
    {
        public AdapterTests()
        {
            // xUnit builds a new instance for each fact, so this reset runs before every test and
            // no profiles, radio state or networks carry over.
            StandIn.Reset();
        }

        static DCProfile Profile(string name, string ssid)
        {
            DCProfile profile = new DCProfile();
            profile.profileName = name;
            profile.ssid = ssid;
            profile.authentication = DCAuthMethod.DC_Auth_WPA2PSK;
            profile.encryption = DCEncryptionMethod.DC_Encrypt_AES;
            profile.wpapsk = "home passphrase";
            return profile;
        }

        [Fact]
        public void ListsTheAdaptersWithTheirVendorExtension()
        {
            using (Container container = new Container())
            {
                DCAdapter[] adapters = new DCAdaptersManager(container).m_adapters;

                Assert.Equal(new[] { "Stand-in Wi-Fi Adapter", "Stand-in Soft AP Adapter", "Stand-in Plain Adapter" }, adapters.Select(a => a.name));
                Assert.Equal(new[] { StandIn.Client, StandIn.Host, StandIn.Plain }, adapters.Select(a => a.guid));
                Assert.Equal(new[] { true, true, false }, adapters.Select(a => a.supportDC));
                Assert.Equal(new[] { DCMode.DC_Client, DCMode.DC_Host, DCMode.DC_Disabled }, adapters.Select(a => a.type));
                // Only the Host adapter reports a virtual interface.
                Assert.Equal(new[] { false, true, false }, adapters.Select(a => a.vInterface));
            }
        }

        [Fact]
        public void OpensTheFirstAdapterOrOneByNameOrGuidAndReleasesIt()
        {
            ObviZoVInterface first = new ObviZoVInterface();
            using (ObviZoVInterface byName = new ObviZoVInterface("Stand-in Plain Adapter"))
            using (ObviZoVInterface byGuid = new ObviZoVInterface(StandIn.Host))
            using (Container container = new Container())
            {
                ObviZoVInterface contained = new ObviZoVInterface(container);

                Assert.Equal(StandIn.Client, first.dcAdapterGuid);
                Assert.Equal("Stand-in Wi-Fi Adapter", first.dcAdapterName);
                Assert.Equal(StandIn.Plain, byName.dcAdapterGuid);
                Assert.Equal("Stand-in Soft AP Adapter", byGuid.dcAdapterName);
                // Constructing with a container adds the adapter to it, and disposing the
                // container disposes the adapter.
                Assert.Same(contained, container.Components[0]);
                Assert.Equal(StandIn.Client, contained.dcAdapterGuid);
            }

            // This adapter is outside a using block, so it is disposed here and then checked to
            // have cleared its name to "" and its guid to Guid.Empty.
            first.Dispose();
            Assert.Equal("", first.dcAdapterName);
            Assert.Equal(Guid.Empty, first.dcAdapterGuid);
        }

        [Fact]
        public void OpeningWithoutAMatchingAdapterFails()
        {
            Assert.Equal("No Adapter found", Assert.Throws<DCException>(() => new ObviZoVInterface("No Such Adapter")).Message);

            // An empty reset leaves no adapters, so every constructor overload must throw.
            StandIn.Reset("");
            Assert.Equal("No Adapter found", Assert.Throws<DCException>(() => new ObviZoVInterface()).Message);
            Assert.Throws<DCException>(() => new ObviZoVInterface(new Container()));
        }

        [Fact]
        public void ReadsTheConnection()
        {
            using (ObviZoVInterface adapter = new ObviZoVInterface())
            {
                adapter.CreateProfile(Profile("Home", "HomeNet"));
                adapter.ApplyProfile("Home");

                Assert.Equal(DCConnectionStatus.DC_Connected, adapter.connectionStatus);
                Assert.Equal("HomeNet", adapter.currentSSID);
                Assert.Equal("00-11-22-33-44-01", adapter.currentBSSID);
                Assert.Equal(DCWirelessBand.DC_DOT11G, adapter.currentBand);
                Assert.Equal(6u, adapter.currentChannel);
                Assert.Equal("Home", adapter.GetCurrentActiveProfile());
            }
        }

        [Fact]
        public void ReadsAndSetsPowerSavingThroughTheVendorDriver()
        {
            using (ObviZoVInterface adapter = new ObviZoVInterface())
            using (ObviZoVInterface plain = new ObviZoVInterface(StandIn.Plain))
            {
                Assert.Equal(DCPowerSetting.DC_Power_Saving_None, adapter.power);
                adapter.power = DCPowerSetting.DC_Power_Saving_High;
                Assert.Equal(DCPowerSetting.DC_Power_Saving_High, adapter.power);
                adapter.power = DCPowerSetting.DC_Power_Saving_Low;
                Assert.Equal(DCPowerSetting.DC_Power_Saving_Low, adapter.power);

                plain.power = DCPowerSetting.DC_Power_Saving_High;
                // Without the vendor extension, setting the power is ignored and reading it gives
                // Unknown.
                Assert.Equal(DCPowerSetting.DC_Power_Saving_Unknown, plain.power);
            }
        }

        [Fact]
        public void RadioOffDropsTheConnectionAndListsNothing()
        {
            using (ObviZoVInterface adapter = new ObviZoVInterface())
            {
                adapter.CreateProfile(Profile("Home", "HomeNet"));
                adapter.ApplyProfile("Home");

                adapter.SetSoftwareRadioState(0, DCRadioState.DC_Radio_Off);
                Assert.Equal(DCConnectionStatus.DC_Disconnected, adapter.connectionStatus);
                Assert.Empty(adapter.GetNetworkList());

                adapter.SetSoftwareRadioState(0, DCRadioState.DC_Radio_On);
                // Turning the radio back on brings back all three networks in range.
                Assert.Equal(3, adapter.GetNetworkList().Length);

                // A first argument of 0 is accepted, while 1 is refused with 87
                // (ERROR_INVALID_PARAMETER).
                Assert.Equal(87, Assert.Throws<DCException>(() => adapter.SetSoftwareRadioState(1, DCRadioState.DC_Radio_Off)).GetErrorCode());
            }
        }

        [Fact]
        public void ScansAndListsTheNetworksInRange()
        {
            using (ObviZoVInterface adapter = new ObviZoVInterface())
            {
                adapter.ScanNetwork();
                DCNetwork[] networks = adapter.GetNetworkList();

                Assert.Equal(new[] { "HomeNet", "Cafe Guest", "OldWep" }, networks.Select(n => n.ssid.ssidStr));
                DCNetwork home = networks[0];
                Assert.Equal(new byte[] { 0x00, 0x11, 0x22, 0x33, 0x44, 0x01 }, home.bssid);
                Assert.Equal(DCSignalStrength.DC_Signal_Excellant, ((DCSignal)home.signal).strength);
                Assert.Equal(-60, ((DCSignal)home.signal).signalDB);
                // The rates keep the order in which they were listed and are not sorted.
                Assert.Equal(new[] { 1, 2, 5.5, 11, 6, 12, 24, 54 }, home.rates_mbps);
                Assert.True(home.securityEnabled);
                Assert.Equal(DCNetworkType.DC_Infrastructure, home.type);
                Assert.Equal(new[] { DCAuthMethod.DC_Auth_WPA2PSK, DCAuthMethod.DC_Auth_Open, DCAuthMethod.DC_Auth_Share }, networks.Select(n => n.authentication));
                Assert.Equal(new[] { DCEncryptionMethod.DC_Encrypt_AES, DCEncryptionMethod.DC_Encrypt_None, DCEncryptionMethod.DC_Encrypt_WEP }, networks.Select(n => n.encryption));
                Assert.False(networks[1].securityEnabled);
            }
        }

        [Fact]
        public void BandAndChannelFollowTheFrequencyAndTheFastestRate()
        {
            StandIn.Reset(networks:
                "00-00-00-00-00-01 2437000 50 open none 1,2,5.5,11,54 G\n" +
                "00-00-00-00-00-02 2412000 50 open none 1,2,5.5,11 B\n" +
                "00-00-00-00-00-03 2484000 50 open none 1,2 Japan\n" +
                "00-00-00-00-00-04 5180000 50 open none 6,54 A\n" +
                "00-00-00-00-00-05 5745000 50 open none 6,54,300 N5\n" +
                "00-00-00-00-00-06 2462000 50 open none 1,54,130 N24\n");

            using (ObviZoVInterface adapter = new ObviZoVInterface())
            {
                DCNetwork[] networks = adapter.GetNetworkList();

                // The band follows the highest rate. A top rate of 11 Mbps on 2.4 GHz is B, 54
                // Mbps is G on 2.4 GHz and A on 5 GHz, and anything above 54 Mbps is N on either
                // band.
                Assert.Equal(new[] { DCWirelessBand.DC_DOT11G, DCWirelessBand.DC_DOT11B, DCWirelessBand.DC_DOT11B, DCWirelessBand.DC_DOT11A, DCWirelessBand.DC_DOT11N, DCWirelessBand.DC_DOT11N },
                             networks.Select(n => n.band));
                // Frequencies are given in kHz. The 2.4 GHz channels are (MHz - 2407) / 5, so 2437
                // gives 6 and 2462 gives 11, except that 2484 gives 14. The 5 GHz channels are
                // (MHz - 5000) / 5, so 5180 gives 36 and 5745 gives 149.
                Assert.Equal(new uint[] { 6, 1, 14, 36, 149, 11 }, networks.Select(n => n.channel));
            }
        }

        [Fact]
        public void CreatesAProfileAndReadsItBack()
        {
            using (ObviZoVInterface adapter = new ObviZoVInterface())
            {
                DCProfile profile = Profile("Home", "HomeNet");
                profile.userType = DCProfileUserType.DC_PerUser;
                adapter.CreateProfile(profile);

                DCProfile back = adapter.GetProfile("Home");
                Assert.Equal("Home", back.profileName);
                Assert.Equal("HomeNet", back.ssid);
                Assert.Equal(DCAuthMethod.DC_Auth_WPA2PSK, back.authentication);
                Assert.Equal(DCEncryptionMethod.DC_Encrypt_AES, back.encryption);
                Assert.Equal(DCProfileUserType.DC_PerUser, back.userType);
            }
        }

        [Fact]
        public void ReadingAnUnknownProfileFailsWithItsCode()
        {
            using (ObviZoVInterface adapter = new ObviZoVInterface())
            {
                DCException error = Assert.Throws<DCException>(() => adapter.GetProfile("Nobody"));
                Assert.Equal(1168, error.GetErrorCode());          // ERROR_NOT_FOUND
                Assert.Equal(1168, Assert.Throws<DCException>(() => adapter.ApplyProfile("Nobody")).GetErrorCode());
            }
        }

        [Fact]
        public void ExportsAndImportsProfileXml()
        {
            using (ObviZoVInterface adapter = new ObviZoVInterface())
            using (ObviZoVInterface other = new ObviZoVInterface(StandIn.Host))
            {
                adapter.CreateProfile(Profile("Home", "HomeNet"));
                string xml = adapter.ExportProfile("Home");

                other.ImportProfile(xml, false);
                Assert.Equal("HomeNet", other.GetProfile("Home").ssid);
                Assert.Equal(183, Assert.Throws<DCException>(() => other.ImportProfile(xml, false)).GetErrorCode());    // ERROR_ALREADY_EXISTS
                // With overwrite set, the import replaces the existing profile instead of failing.
                other.ImportProfile(xml.Replace("HomeNet", "OtherNet"), true);
                Assert.Equal("OtherNet", other.GetProfile("Home").ssid);
                // A bare root element with no content is rejected as a bad profile, even when
                // overwrite is allowed.
                Assert.Equal(1206, Assert.Throws<DCException>(() => other.ImportProfile("<WLANProfile/>", true)).GetErrorCode());   // ERROR_BAD_PROFILE
            }
        }

        [Fact]
        public void DeletesAProfile()
        {
            using (ObviZoVInterface adapter = new ObviZoVInterface())
            {
                adapter.CreateProfile(Profile("Home", "HomeNet"));
                adapter.DeleteProfile("Home");

                Assert.Equal(1168, Assert.Throws<DCException>(() => adapter.ExportProfile("Home")).GetErrorCode());
                // A deleted profile can neither be exported nor deleted a second time.
                Assert.Equal(1168, Assert.Throws<DCException>(() => adapter.DeleteProfile("Home")).GetErrorCode());
            }
        }

        [Fact]
        public void RenamesAProfile()
        {
            using (ObviZoVInterface adapter = new ObviZoVInterface())
            {
                adapter.CreateProfile(Profile("Home", "HomeNet"));
                adapter.CreateProfile(Profile("Cafe", "Cafe Guest"));
                // The ampersand has to be escaped in the profile XML and still round-trip as the
                // name.
                adapter.RenameProfile("Home", "Home & Garden");

                Assert.Equal("Home & Garden", adapter.GetProfile("Home & Garden").profileName);
                Assert.Throws<DCException>(() => adapter.GetProfile("Home"));
                // Renaming onto a name that is already taken fails with 183, the same code as a
                // duplicate import.
                Assert.Equal(183, Assert.Throws<DCException>(() => adapter.RenameProfile("Cafe", "Home & Garden")).GetErrorCode());
            }
        }

        [Fact]
        public void MovesAProfileInThePreferenceOrder()
        {
            using (ObviZoVInterface adapter = new ObviZoVInterface())
            {
                foreach (string name in new[] { "A", "B", "C" })
                {
                    adapter.CreateProfile(Profile(name, "HomeNet"));
                }

                adapter.SetProfilePosition("C", 0);

                // The stand-in keeps the profiles in preference order.
                string kept = File.ReadAllText(Path.Combine(StandIn.Folder, "profiles-" + StandIn.Client));
                // Each name is sorted by where it appears in the saved file, which gives the
                // stored preference order.
                Assert.Equal(new[] { "C", "A", "B" }, new[] { "A", "B", "C" }.OrderBy(n => kept.IndexOf("<name>" + n + "</name>")));
                // With three profiles the valid positions are 0 to 2, so position 3 is refused
                // with 87.
                Assert.Equal(87, Assert.Throws<DCException>(() => adapter.SetProfilePosition("A", 3)).GetErrorCode());
            }
        }

        [Fact]
        public void OpensTheProfileEditor()
        {
            using (ObviZoVInterface adapter = new ObviZoVInterface())
            {
                adapter.CreateProfile(Profile("Home", "HomeNet"));

                adapter.EditProfile("Home", IntPtr.Zero);
                Assert.Equal(1168, Assert.Throws<DCException>(() => adapter.EditProfile("Nobody", IntPtr.Zero)).GetErrorCode());
            }
        }

        [Fact]
        public void ConnectsWithAProfileAndDisconnects()
        {
            using (ObviZoVInterface adapter = new ObviZoVInterface())
            {
                adapter.CreateProfile(Profile("Home", "HomeNet"));
                Assert.Equal(DCConnectionStatus.DC_Disconnected, adapter.connectionStatus);

                adapter.ApplyProfile("Home");
                Assert.Equal(DCConnectionStatus.DC_Connected, adapter.connectionStatus);

                adapter.Disconnect();
                Assert.Equal(DCConnectionStatus.DC_Disconnected, adapter.connectionStatus);
                // After a disconnect the active profile is the empty string, not null.
                Assert.Equal("", adapter.GetCurrentActiveProfile());
            }
        }

        [Fact]
        public void ConnectingToAnSsidOutOfRangeLeavesTheAdapterDisconnected()
        {
            using (ObviZoVInterface adapter = new ObviZoVInterface())
            {
                adapter.CreateProfile(Profile("Away", "Nowhere"));

                // Applying a profile whose SSID is not in range does not throw. The adapter just
                // stays disconnected.
                adapter.ApplyProfile("Away");

                Assert.Equal(DCConnectionStatus.DC_Disconnected, adapter.connectionStatus);
                Assert.Equal("", adapter.currentSSID);
            }
        }

        [Fact]
        public void StartsWpsOnAnAdapterWithTheVendorExtension()
        {
            using (ObviZoVInterface adapter = new ObviZoVInterface())
            {
                ConcurrentQueue<DCEventType> events = new ConcurrentQueue<DCEventType>();
                adapter.ProcessEvent += (sender, e) => events.Enqueue(e.type);

                Assert.True(adapter.softAPSupport);
                adapter.StartWPSPushButtonMode();
                // This PIN passes because its checksum digit is 0.
                adapter.StartWPSPinMode("12345670");

                // Only the WPS start events are compared, since other event types may be queued
                // too. The concurrent queue lets the handler enqueue from whatever thread raises
                // the event.
                Assert.Equal(new[] { DCEventType.DC_Event_WPS_Start, DCEventType.DC_Event_WPS_Start }, events.Where(t => t == DCEventType.DC_Event_WPS_Start));
                // The last digit of a WPS PIN is a checksum of the first seven. For 1234567 the
                // digits weighted 3,1,3,1,3,1,3 sum to 3+2+9+4+15+6+21 = 60, so the check digit is
                // (10 - 60 % 10) % 10 = 0. That makes "12345678" fail with 87
                // (ERROR_INVALID_PARAMETER).
                Assert.Equal(87, Assert.Throws<DCException>(() => adapter.StartWPSPinMode("12345678")).GetErrorCode());    // bad checksum
            }
        }

        [Fact]
        public void WpsIsRefusedWithoutTheVendorExtension()
        {
            using (ObviZoVInterface plain = new ObviZoVInterface(StandIn.Plain))
            {
                Assert.False(plain.softAPSupport);
                Assert.Equal("Operation mode not supported.", Assert.Throws<DCException>(() => plain.StartWPSPushButtonMode()).Message);
                // The refusal comes before the PIN is checked, so even a short PIN gets the
                // unsupported-mode message.
                Assert.Equal("Operation mode not supported.", Assert.Throws<DCException>(() => plain.StartWPSPinMode("1234")).Message);
            }
        }
    }
}
