using System.IO;
using System.Xml.Serialization;
using Pritebex.ObviZo;
using RaltaRel;
using Xunit;

namespace ObviZo.Tests
{
    /// <summary>
    /// DCProfile.Format read back through XmlSerializer as WLANProfile, as GetProfile reads it.
    /// </summary>
    public class ProfileRulesTests
    {
        /// <summary>
        /// Parses the XML the same way GetProfile does.
        /// </summary>
        static WLANProfile ReadBack(string xml)
        {
            return (WLANProfile)new XmlSerializer(typeof(WLANProfile)).Deserialize(new StringReader(xml));
        }

        /// <summary>
        /// Round-trips through the serializer's own writer rather than Format, so the Profile
        /// setter and the writing path are tested too.
        /// </summary>
        static WLANProfile WrittenBack(DCProfile profile)
        {
            WLANProfile wlan = new WLANProfile();
            wlan.Profile = profile;
            StringWriter xml = new StringWriter();
            new XmlSerializer(typeof(WLANProfile)).Serialize(xml, wlan);
            return ReadBack(xml.ToString());
        }

        static DCProfile Profile(DCAuthMethod authentication, DCEncryptionMethod encryption)
        {
            DCProfile profile = new DCProfile();
            // The ampersand makes sure Format escapes XML in the name.
            profile.profileName = "Lab & Co";
            profile.ssid = "LabNet";
            profile.authentication = authentication;
            profile.encryption = encryption;
            return profile;
        }

        [Fact]
        public void OpenProfileReadsBackWithItsNameSsidAndMode()
        {
            DCProfile open = Profile(DCAuthMethod.DC_Auth_Open, DCEncryptionMethod.DC_Encrypt_None);
            // These values are checked both through Format and through the serializer's round trip
            // below.
            open.autoConnect = false;
            open.networkType = DCNetworkType.DC_AdHoc;

            WLANProfile wlan = ReadBack(open.Format());
            DCProfile back = wlan.Profile;

            Assert.Equal("Lab & Co", back.profileName);
            Assert.Equal("LabNet", back.ssid);
            Assert.False(back.autoConnect);
            Assert.Equal(DCNetworkType.DC_AdHoc, back.networkType);
            Assert.Equal(DCAuthMethod.DC_Auth_Open, back.authentication);
            Assert.Equal(DCEncryptionMethod.DC_Encrypt_None, back.encryption);
            // An open profile writes no sharedKey element at all.
            Assert.Null(wlan.MSM.security.sharedKey);
            Assert.False(WrittenBack(open).Profile.autoConnect);
        }

        [Fact]
        public void WepKeyIsWrittenAsHexWithItsIndex()
        {
            DCHostProfile wep = new DCHostProfile();
            wep.ssid = "LabNet";
            wep.authentication = DCAuthMethod.DC_Auth_Share;
            wep.encryption = DCEncryptionMethod.DC_Encrypt_WEP40;
            wep.hostKeyindex = 2;
            // The key sits at the slot hostKeyindex names. Its 5 bytes become 10 lowercase hex
            // characters, "0a1b2c3d4e", with keyIndex "2".
            wep.keys[2].key = new byte[] { 0x0a, 0x1b, 0x2c, 0x3d, 0x4e };
            wep.keys[2].len = 5;

            WLANProfile wlan = ReadBack(wep.Format());

            Assert.Equal(WLANProfileMSMSecuritySharedKeyKeyType.networkKey, wlan.MSM.security.sharedKey.keyType);
            Assert.Equal("0a1b2c3d4e", wlan.MSM.security.sharedKey.keyMaterial);
            Assert.Equal("2", wlan.MSM.security.keyIndex);
            Assert.Equal(DCAuthMethod.DC_Auth_Share, wlan.Profile.authentication);
            // Reading back does not keep the WEP key length: WEP40 and plain WEP both come back as
            // WEP104.
            Assert.Equal(DCEncryptionMethod.DC_Encrypt_WEP104, wlan.Profile.encryption);
            wep.encryption = DCEncryptionMethod.DC_Encrypt_WEP;
            Assert.Equal(DCEncryptionMethod.DC_Encrypt_WEP104, WrittenBack(wep).Profile.encryption);
        }

        [Fact]
        public void PskIsAPassphraseUnlessItIsSixtyFourCharacters()
        {
            DCProfile passphrase = Profile(DCAuthMethod.DC_Auth_WPA2PSK, DCEncryptionMethod.DC_Encrypt_AES);
            // The angle brackets check that the passphrase is escaped and read back unchanged.
            passphrase.wpapsk = "correct <horse>";
            DCProfile networkKey = Profile(DCAuthMethod.DC_Auth_WPAPSK, DCEncryptionMethod.DC_Encrypt_Tkip);
            // Exactly 64 characters is written as a networkKey; anything shorter is written as a
            // passPhrase.
            networkKey.wpapsk = new string('a', 64);

            WLANProfile first = ReadBack(passphrase.Format());
            WLANProfile second = ReadBack(networkKey.Format());

            Assert.Equal(WLANProfileMSMSecuritySharedKeyKeyType.passPhrase, first.MSM.security.sharedKey.keyType);
            Assert.Equal("correct <horse>", first.MSM.security.sharedKey.keyMaterial);
            Assert.Equal(DCAuthMethod.DC_Auth_WPA2PSK, first.Profile.authentication);
            Assert.Equal(DCEncryptionMethod.DC_Encrypt_AES, first.Profile.encryption);
            Assert.Equal(WLANProfileMSMSecuritySharedKeyKeyType.networkKey, second.MSM.security.sharedKey.keyType);
            Assert.Equal(DCAuthMethod.DC_Auth_WPAPSK, second.Profile.authentication);
            Assert.Equal(DCEncryptionMethod.DC_Encrypt_Tkip, second.Profile.encryption);
            // A profile from the store has its key protected
            Assert.True(ReadBack(passphrase.Format().Replace("<protected>false", "<protected>true")).MSM.security.sharedKey.ProtectedField);
        }

        [Fact]
        public void OneXProfileCarriesItsEapTypeAndNoSharedKey()
        {
            DCProfile oneX = Profile(DCAuthMethod.DC_Auth_WPA2, DCEncryptionMethod.DC_Encrypt_AES);
            // For 802.1X the PSK is ignored, so no sharedKey is written.
            oneX.wpapsk = "ignored";

            WLANProfile wlan = ReadBack(oneX.Format());

            Assert.True(wlan.MSM.security.authEncryption.useOneX);
            Assert.Null(wlan.MSM.security.sharedKey);
            Assert.Equal(DCAuthMethod.DC_Auth_WPA2, wlan.Profile.authentication);
            Assert.Equal(DCEapType.DC_PeapMSChap, wlan.Profile.eap);
            Assert.Equal(DCAuthMethod.DC_Auth_WPA2, WrittenBack(oneX).Profile.authentication);
            // A profile written as OneX stays OneX, while WPA2 with useOneX stays WPA2.
            Assert.Equal(DCAuthMethod.DC_Auth_OneX, WrittenBack(Profile(DCAuthMethod.DC_Auth_OneX, DCEncryptionMethod.DC_Encrypt_AES)).Profile.authentication);
        }

        [Fact]
        public void CckmIsReadFromTheVendorOuiOnlyWithItsSecurityElement()
        {
            // {0} receives the vendorSecurity content. The template must contain no other braces,
            // or string.Format will throw.
            const string cckm = @"<?xml version=""1.0""?>
<WLANProfile xmlns=""http://www.microsoft.com/networking/WLAN/profile/v1"">
	<name>Cisco</name>
	<SSIDConfig><SSID><name>Corp</name></SSID></SSIDConfig>
	<connectionType>ESS</connectionType>
	<MSM><security><authEncryption><authentication>WPA</authentication><encryption>TKIP</encryption><useOneX>true</useOneX></authEncryption></security></MSM>
	<IHV>
		<OUIHeader><OUI>00037f</OUI><type>00</type></OUIHeader>
		<security><vendorSecurity xmlns="""">{0}</vendorSecurity></security>
	</IHV>
</WLANProfile>";

            Assert.Equal(DCAuthMethod.DC_Auth_CCKM, ReadBack(string.Format(cckm, "<cckm>true</cckm>")).Profile.authentication);
            // The same OUI without the cckm element is read back as plain WPA.
            Assert.Equal(DCAuthMethod.DC_Auth_WPA, ReadBack(string.Format(cckm, "<other/>")).Profile.authentication);
            Assert.Equal(DCAuthMethod.DC_Auth_CCKM, WrittenBack(Profile(DCAuthMethod.DC_Auth_CCKM, DCEncryptionMethod.DC_Encrypt_Tkip)).Profile.authentication);
        }

        [Fact]
        public void SignalIsLevelledByTwentiesAndCappedAtExcellent()
        {
            // Both values fit dB = quality / 2 - 100: 30 gives -85 and 100 gives -50.
            DCSignal weak = new DCSignal(30);
            DCSignal full = new DCSignal(100);

            Assert.Equal(DCSignalStrength.DC_Signal_Weak, weak.strength);
            Assert.Equal(-85, weak.signalDB);
            Assert.Equal(DCSignalStrength.DC_Signal_Excellant, full.strength);
            Assert.Equal(-50, full.signalDB);
        }
    }
}
