using System;

namespace Pritebex.ObviZo 
{
    /// <summary>
    /// Represent the network that is available and connected to the driver
    /// </summary>
    public class DCNetwork
    {
        /// <summary>
        /// SSID of the network
        /// </summary>
        public DCSsid ssid;
        
        /// <summary>
        /// BSSID of the network
        /// </summary>
        public Byte[] bssid;
        
        /// <summary>
        /// True if security is enabled, False otherwise
        /// </summary>
        public Boolean securityEnabled;
        
        /// <summary>
        /// Authentication method used in this network
        /// </summary>
        public DCAuthMethod authentication;
        
        /// <summary>
        /// Encryption method used in this network
        /// </summary>
        public DCEncryptionMethod encryption;

        /// <summary>
        /// Signal information
        /// </summary>
        public ValueType signal;

        /// <summary>
        /// Network band
        /// </summary>
        public DCWirelessBand band;

        /// <summary>
        /// Channel this network is using
        /// </summary>
        public UInt32 channel;

        /// <summary>
        /// normal data rate
        /// </summary>
        public double[] rates_mbps;
        
        /// <summary>
        /// if wps is enabled
        /// </summary>
        public Boolean wpsEnabled;

        /// <summary>
        /// network type
        /// </summary>
        public DCNetworkType type;
     
        /// <summary>
        /// if it is ADHOC 802.11s mode
        /// </summary>
        public Boolean athSuperG;

        /// <summary>
        /// if it is ADHOC XR mode
        /// </summary>
        public Boolean athXR;

        /// <summary>
        /// if it is ADHOC WPA mode
        /// </summary>
        public Boolean wpa;
 
        /// <summary>
        /// if it is 11n a/b/g mode
        /// </summary>
        public Boolean dot11n;      
    };
};
