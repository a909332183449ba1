using System;
using System.IO;
using System.Runtime.InteropServices;

[assembly: Xunit.CollectionBehavior(DisableTestParallelization = true)]

namespace ObviZo.Tests
{
    /// <summary>
    /// The Native Wifi stand-in's folder (stubs/wlanapi) for the test run: three interfaces,
    /// with the vendor extension in client mode, in host mode and without it, and three networks.
    /// </summary>
    static class StandIn
    {
        /// <summary>
        /// One temporary folder per test run. Field initializers run before the static constructor,
        /// so the folder exists before it is published in the environment.
        /// </summary>
        public static readonly string Folder = Directory.CreateTempSubdirectory("wlanapi").FullName;
        public static readonly Guid Client = new Guid("6f1c2a4e-0000-4000-8000-000000000001");
        public static readonly Guid Host = new Guid("6f1c2a4e-0000-4000-8000-000000000002");
        public static readonly Guid Plain = new Guid("6f1c2a4e-0000-4000-8000-000000000003");

        /// <summary>
        /// Each line holds a GUID, the vendor extension mode and a description. The first three
        /// GUIDs must stay in step with Client, Host and Plain.
        /// </summary>
        public const string Interfaces =
            "6f1c2a4e-0000-4000-8000-000000000001 client Stand-in Wi-Fi Adapter\n" +
            "6f1c2a4e-0000-4000-8000-000000000002 host Stand-in Soft AP Adapter\n" +
            "6f1c2a4e-0000-4000-8000-000000000003 none Stand-in Plain Adapter\n";

        /// <summary>
        /// The SSID comes last so that it can contain spaces, as in "Cafe Guest".
        /// </summary>
        public const string Networks =
            "00-11-22-33-44-01 2437000 80 wpa2psk ccmp 1,2,5.5,11,6,12,24,54 HomeNet\n" +
            "00-11-22-33-44-02 5180000 30 open none 6,9,12,18,24,36,48,54 Cafe Guest\n" +
            "00-11-22-33-44-03 2412000 50 shared wep 1,2,5.5,11 OldWep\n";

        /// <summary>
        /// Binding to libc limits these tests to Unix-like systems.
        /// </summary>
        [DllImport("libc")]
        static extern int setenv(string name, string value, int overwrite);

        static StandIn()
        {
            // The stand-in reads the process's own environment; netsh gets the managed one.
            setenv("WLANAPI_STUB_DIR", Folder, 1);
            Environment.SetEnvironmentVariable("WLANAPI_STUB_DIR", Folder);
        }

        /// <summary>
        /// Lays the folder anew: the given interfaces and networks, no profiles, every radio on.
        /// </summary>
        public static void Reset(string interfaces = Interfaces, string networks = Networks)
        {
            // The pattern removes every file whose name contains a hyphen. It spares "networks"
            // and "interfaces", which are rewritten below.
            foreach (string kept in Directory.GetFiles(Folder, "*-*"))
            {
                File.Delete(kept);
            }
            File.WriteAllText(Path.Combine(Folder, "networks"), networks);
            WriteInterfaces(interfaces);
        }

        public static void WriteInterfaces(string interfaces)
        {
            string next = Path.Combine(Folder, "interfaces.next");
            File.WriteAllText(next, interfaces);
            File.Move(next, Path.Combine(Folder, "interfaces"), true);
        }
    }
}
