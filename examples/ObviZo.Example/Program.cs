/*
 * Takes an SSID and a passphrase, prints each adapter the manager reports, then uses a second
 * object to scan, print the visible networks, store a WPA2-PSK/AES profile and apply it. The two
 * using blocks run one after the other, so the manager is disposed before the interface object is
 * created. Fixed 200 ms sleeps after the scan and the apply give the events time to arrive before
 * the reads that follow.
 */
using System;
using System.Threading;
using Pritebex.ObviZo;

// Lists the adapters, opens the first, scans, then connects with a WPA2-PSK profile
// for the SSID and passphrase given on the command line.
class Program
{
    static int Main(string[] args)
    {
        // Any argument count other than two prints the usage line and exits with code 2.
        if (args.Length != 2)
        {
            Console.Error.WriteLine("usage: ObviZo.Example SSID PASSPHRASE");
            return 2;
        }

        using (DCAdaptersManager manager = new DCAdaptersManager())
        {
            foreach (DCAdapter found in manager.m_adapters)
            {
                Console.WriteLine("Adapter {0} ({1}): vendor extension {2}, mode {3}", found.name, found.guid, found.supportDC, found.type);
            }
        }

        using (ObviZoVInterface adapter = new ObviZoVInterface())
        {
            Console.WriteLine("Opened {0}", adapter.dcAdapterName);
            // The handler is attached before the scan so that events raised by the later calls get
            // printed.
            adapter.ProcessEvent += (sender, e) => Console.WriteLine("  event {0} {1}", e.type, e.description);

            adapter.ScanNetwork();
            Thread.Sleep(200);      // events come on their own thread
            foreach (DCNetwork network in adapter.GetNetworkList())
            {
                // {0,-12} left-aligns the SSID in 12 characters, and BitConverter.ToString shows
                // the BSSID as hyphenated hex pairs, e.g. 00-1A-2B-3C-4D-5E.
                Console.WriteLine("Network {0,-12} {1} signal {2}, {3} channel {4}, {5}/{6}", network.ssid.ssidStr,
                                  BitConverter.ToString(network.bssid), ((DCSignal)network.signal).strength,
                                  network.band, network.channel, network.authentication, network.encryption);
            }

            DCProfile profile = new DCProfile();
            // The profile is named after the SSID, so ApplyProfile below finds it by that same
            // string.
            profile.profileName = args[0];
            profile.ssid = args[0];
            profile.authentication = DCAuthMethod.DC_Auth_WPA2PSK;
            profile.encryption = DCEncryptionMethod.DC_Encrypt_AES;
            profile.wpapsk = args[1];
            adapter.CreateProfile(profile);
            adapter.ApplyProfile(profile.profileName);
            Thread.Sleep(200);

            Console.WriteLine("State {0}", adapter.connectionStatus);
            if (adapter.connectionStatus == DCConnectionStatus.DC_Connected)
            {
                Console.WriteLine("Connected to {0} ({1}), band {2}, channel {3}", adapter.currentSSID, adapter.currentBSSID,
                                  adapter.currentBand, adapter.currentChannel);
            }
            else
            {
                Console.WriteLine("Not connected: {0} is not in range", args[0]);
            }
        }
        // The exit code is 0 whether or not the connection came up.
        return 0;
    }
}
