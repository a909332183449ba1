using Pritebex.ObviZo;
using Xunit;

namespace ObviZo.Tests
{
    /// <summary>
    /// The profile jobs that run netsh, on the netsh stand-in (stubs/netsh).
    /// </summary>
    public class NetshTests
    {
        /// <summary>
        /// No settling pause, unlike EventTests, since nothing here listens for events.
        /// </summary>
        public NetshTests()
        {
            StandIn.Reset();
        }

        static DCProfile Profile(string name)
        {
            DCProfile profile = new DCProfile();
            profile.profileName = name;
            profile.ssid = "Cafe Guest";
            profile.authentication = DCAuthMethod.DC_Auth_Open;
            profile.encryption = DCEncryptionMethod.DC_Encrypt_None;
            return profile;
        }

        [Fact]
        public void CreatesAProfileThroughNetsh()
        {
            using (ObviZoVInterface adapter = new ObviZoVInterface())
            {
                adapter.CreateProfileUsingNetsh(Profile("Cafe"));

                Assert.Equal("Cafe Guest", adapter.GetProfile("Cafe").ssid);
            }
        }

        [Fact]
        public void DeletesAProfileThroughNetsh()
        {
            using (ObviZoVInterface adapter = new ObviZoVInterface())
            {
                adapter.CreateProfile(Profile("Cafe"));

                adapter.DeleteProfileUsingNetsh("Cafe");

                // Once netsh has removed the profile, ExportProfile must fail with this error
                // code.
                Assert.Equal(1168, Assert.Throws<DCException>(() => adapter.ExportProfile("Cafe")).GetErrorCode());
            }
        }

        [Fact]
        public void RenamesAProfileThroughTheConsoleProgram()
        {
            using (ObviZoVInterface adapter = new ObviZoVInterface())
            {
                adapter.CreateProfile(Profile("Cafe"));

                // The new name contains a space, so it must reach the console program as a single
                // argument.
                adapter.RenameProfileUsingConsoleExe("Cafe", "Corner Cafe");

                Assert.Equal("Corner Cafe", adapter.GetProfile("Corner Cafe").profileName);
                // The old name must be gone, which shows this is a rename rather than a copy.
                Assert.Throws<DCException>(() => adapter.GetProfile("Cafe"));
            }
        }

        [Fact]
        public void AFailingNetshCommandReachesTheCallerWithItsExitCode()
        {
            using (ObviZoVInterface adapter = new ObviZoVInterface())
            {
                // netsh's exit code becomes the DCException error code. Both an unknown profile
                // and an empty profile name make it exit with 1.
                Assert.Equal(1, Assert.Throws<DCException>(() => adapter.DeleteProfileUsingNetsh("Nobody")).GetErrorCode());
                Assert.Equal(1, Assert.Throws<DCException>(() => adapter.CreateProfileUsingNetsh(Profile(""))).GetErrorCode());
            }
        }
    }
}
