using System;

namespace Pritebex.ObviZo
{
    /// <summary>
    /// Builds XML fragments for a WLAN profile; the leading tabs nest them three levels inside the
    /// caller's document.
    /// </summary>
    class DCProfileFormatter
    {
        /// <summary>
        /// All three WEP variants give "WEP"; any value not listed gives "none".
        /// </summary>
        public static string FormatEncryption(DCEncryptionMethod encryption)
        {
            switch (encryption)
            {
                case DCEncryptionMethod.DC_Encrypt_WEP:
                case DCEncryptionMethod.DC_Encrypt_WEP40:
                case DCEncryptionMethod.DC_Encrypt_WEP104:
                    return "WEP";

                case DCEncryptionMethod.DC_Encrypt_AES:
                    return "AES";

                case DCEncryptionMethod.DC_Encrypt_Tkip:
                    return "TKIP";
            }

            return "none";
        }

        /// <summary>
        /// Any value not listed falls back to "open", the same text as DC_Auth_Open.
        /// </summary>
        public static string FormatAuthentication(DCAuthMethod authentication)
        {
            switch (authentication)
            {
                case DCAuthMethod.DC_Auth_Open: return "open";
                case DCAuthMethod.DC_Auth_Share: return "shared";
                case DCAuthMethod.DC_Auth_WPAPSK: return "WPAPSK";
                case DCAuthMethod.DC_Auth_WPA2PSK: return "WPA2PSK";
                case DCAuthMethod.DC_Auth_WPA: return "WPA";
                case DCAuthMethod.DC_Auth_WPA2: return "WPA2";
            }

            return "open";
        }

        public static string FormatAuthEncryption(DCAuthMethod authentication, DCEncryptionMethod encryption, bool useOneX)
        {
            string configFragmentTemplate;
            string authenticationString;
            string encryptionString;
            string useOneXString;

            authenticationString = FormatAuthentication(authentication);
            encryptionString = FormatEncryption(encryption);
            if (useOneX)
            {
                useOneXString = "true";
            }
            else
            {
                useOneXString = "false";
            }

            // Example: WPA2PSK, AES and no 802.1X give authentication WPA2PSK, encryption AES and
            // useOneX false inside one authEncryption element. The words come from fixed lists, so
            // they need no escaping.
            configFragmentTemplate =
            "\t\t\t<authEncryption>\n" +
            "\t\t\t\t<authentication>{0}</authentication>\n" +
            "\t\t\t\t<encryption>{1}</encryption>\n" +
            "\t\t\t\t<useOneX>{2}</useOneX>\n" +
            "\t\t\t</authEncryption>";

            return string.Format(configFragmentTemplate, authenticationString, encryptionString, useOneXString);
        }

        /// <summary>
        /// Returns an empty string, so no sharedKey element, when a WEP key index has no entry,
        /// when the WPA key is null or empty, and for any other encryption.
        /// </summary>
        public static string FormatSharedKey(DCEncryptionMethod encryption, DCEncryptionKey[] keyEncryptions, int keyIndex, String wpapsk)
        {
            switch (encryption)
            {
                case DCEncryptionMethod.DC_Encrypt_WEP:
                case DCEncryptionMethod.DC_Encrypt_WEP40:
                case DCEncryptionMethod.DC_Encrypt_WEP104:
                    // An index past the end of keyEncryptions gives no key block at all.
                    if (keyEncryptions == null || keyEncryptions.Length <= keyIndex)
                        break;
                    DCEncryptionKey encryptionKey = keyEncryptions[keyIndex];
                    byte[] key = encryptionKey.key;
                    int len = encryptionKey.len;

                    String hex = string.Empty;
                    // Only the first len bytes are written, two lowercase hex digits each: bytes
                    // 0x1A, 0x2B with len 2 give "1a2b". A missing or shorter key still emits the
                    // element, with empty keyMaterial.
                    if (key != null && key.Length >= len)
                    {
                        for (int i = 0; i < len; i++)
                            hex += string.Format("{0:x2}", key[i]);
                    }

                    // The keyIndex element goes after sharedKey, as the fourth template argument.
                    return FormatSharedKey("networkKey", "false", hex, string.Format("<keyIndex>{0}</keyIndex>", keyIndex));

                case DCEncryptionMethod.DC_Encrypt_AES:
                case DCEncryptionMethod.DC_Encrypt_Tkip:
                    if (!string.IsNullOrEmpty(wpapsk))
                    {
                        string keyType;
                        // A 64-character value is taken as the raw key and written as networkKey;
                        // any other length is written as passPhrase.
                        if (wpapsk.Length == 64)
                            keyType = "networkKey";
                        else
                            keyType = "passPhrase";

                        // Escape turns characters such as < and & into entities so a passphrase
                        // cannot break the XML; the WEP hex digits need no escaping.
                        return FormatSharedKey(keyType, "false", System.Security.SecurityElement.Escape(wpapsk), string.Empty);
                    }
                    break;
            }

            return string.Empty;
        }

        private static string FormatSharedKey(string keyType, string isProtected, string keyMaterial, string keyIndex)
        {
            string configFragmentTemplate =
            "\t\t\t<sharedKey>\n" +
            "\t\t\t\t<keyType>{0}</keyType>\n" +
            "\t\t\t\t<protected>{1}</protected>\n" +
            "\t\t\t\t<keyMaterial>{2}</keyMaterial>\n" +
            "\t\t\t</sharedKey>\n" +
            "\t\t\t{3}\n";

            // protected is always false here, so keyMaterial is written unencrypted. When keyIndex
            // is empty the last line holds only tabs.
            return string.Format(configFragmentTemplate, keyType, isProtected, keyMaterial, keyIndex);
        }

        /// <summary>
        /// A fixed OneX block with the same three-tab indent; it takes no arguments and always
        /// returns the same text.
        /// </summary>
        public static string DefaultOneXConfiguration
        {
            get
            {
                return   "\t\t\t" + "<OneX xmlns=\"http://www.microsoft.com/networking/OneX/v1\">" + "\n"
                    + "\t\t\t\t" + "<EAPConfig>" + "\n"
                    + "\t\t\t\t\t" + "<EapHostConfig xmlns=\"http://www.microsoft.com/provisioning/EapHostConfig\"" + "\n"
                    + "\t\t\t\t\t\t\t" + "xmlns:eapCommon=\"http://www.microsoft.com/provisioning/EapCommon\"" + "\n"
                    + "\t\t\t\t\t\t\t" + "xmlns:baseEap=\"http://www.microsoft.com/provisioning/BaseEapMethodConfig\">" + "\n"
                    + "\t\t\t\t\t\t" + "<EapMethod>" + "\n"
                    + "\t\t\t\t\t\t\t" + "<eapCommon:Type>25</eapCommon:Type>" + "\n"
                    + "\t\t\t\t\t\t\t" + "<eapCommon:AuthorId>0</eapCommon:AuthorId>" + "\n"
                    + "\t\t\t\t\t\t" + "</EapMethod>" + "\n"
                    + "\t\t\t\t\t\t" + "<Config xmlns:baseEap=\"http://www.microsoft.com/provisioning/BaseEapConnectionPropertiesV1\"" + "\n"
                    + "\t\t\t\t\t\t\t\t" + "xmlns:msPeap=\"http://www.microsoft.com/provisioning/MsPeapConnectionPropertiesV1\"" + "\n"
                    + "\t\t\t\t\t\t\t\t" + "xmlns:msChapV2=\"http://www.microsoft.com/provisioning/MsChapV2ConnectionPropertiesV1\">" + "\n"
                    + "\t\t\t\t\t\t\t" + "<baseEap:Eap>" + "\n"
                    + "\t\t\t\t\t\t\t\t" + "<baseEap:Type>25</baseEap:Type>" + "\n"
                    + "\t\t\t\t\t\t\t\t" + "<msPeap:EapType>" + "\n"
                    + "\t\t\t\t\t\t\t\t\t" + "<msPeap:ServerValidation>" + "\n"
                    + "\t\t\t\t\t\t\t\t\t\t" + "<msPeap:DisableUserPromptForServerValidation>false</msPeap:DisableUserPromptForServerValidation>" + "\n"
                    + "\t\t\t\t\t\t\t\t\t\t" + "<msPeap:TrustedRootCA />" + "\n"
                    + "\t\t\t\t\t\t\t\t\t" + "</msPeap:ServerValidation>" + "\n"
                    + "\t\t\t\t\t\t\t\t\t" + "<msPeap:FastReconnect>true</msPeap:FastReconnect>" + "\n"
                    + "\t\t\t\t\t\t\t\t\t" + "<msPeap:InnerEapOptional>0</msPeap:InnerEapOptional>" + "\n"
                    + "\t\t\t\t\t\t\t\t\t" + "<baseEap:Eap>" + "\n"
                    + "\t\t\t\t\t\t\t\t\t\t" + "<baseEap:Type>26</baseEap:Type>" + "\n"
                    + "\t\t\t\t\t\t\t\t\t\t" + "<msChapV2:EapType>" + "\n"
                    + "\t\t\t\t\t\t\t\t\t\t\t" + "<msChapV2:UseWinLogonCredentials>false</msChapV2:UseWinLogonCredentials>" + "\n"
                    + "\t\t\t\t\t\t\t\t\t\t" + "</msChapV2:EapType>" + "\n"
                    + "\t\t\t\t\t\t\t\t\t" + "</baseEap:Eap>" + "\n"
                    + "\t\t\t\t\t\t\t\t\t" + "<msPeap:EnableQuarantineChecks>false</msPeap:EnableQuarantineChecks>" + "\n"
                    + "\t\t\t\t\t\t\t\t\t\t" + "<msPeap:RequireCryptoBinding>false</msPeap:RequireCryptoBinding>" + "\n"
                    + "\t\t\t\t\t\t\t\t\t" + "<msPeap:PeapExtensions />" + "\n"
                    + "\t\t\t\t\t\t\t\t" + "</msPeap:EapType>" + "\n"
                    + "\t\t\t\t\t\t\t" + "</baseEap:Eap>" + "\n"
                    + "\t\t\t\t\t\t" + "</Config>" + "\n"
                    + "\t\t\t\t\t" + "</EapHostConfig>" + "\n"
                    + "\t\t\t\t" + "</EAPConfig>" + "\n"
                    + "\t\t\t" + "</OneX>";
            }
        }
    }
}
