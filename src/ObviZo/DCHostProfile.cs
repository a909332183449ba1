using System;

namespace Pritebex.ObviZo {
    /// <summary>
    /// Contains the properties about the host profile
	/// DC prefix is for ObviZo related
    /// </summary>
    public class DCHostProfile : DCProfile 
    {
        #region Variables
        /// <summary>
        /// Band, channel, preamble, beacon and DTIM are held here; Format's XML doesn't include
        /// them.
        /// </summary>
        private DCAPWirelessBand apband;
        private uint channel;
        private DCPreamble preamble;
        private int BeaconInterval;
        private int DTIM;
        private DCDhcpConfig _dhcp;
        #endregion

        #region constructors
        /// <summary>
        /// Host profiles start with beacon interval and DTIM at 0, and hostMode reports true.
        /// </summary>
        public DCHostProfile()
            : base()
        {
            BeaconInterval = 0;
            DTIM = 0;
            preamble = DCPreamble.DC_LONG_SHORT_Preamble;
            bHostProfile = true;
        }
        #endregion

        #region properties
        ///<summary>
        /// Represents the key index being used at the time.
        ///</summary>
        public int hostKeyindex {
            // Shares keyindex with the base class, so Format passes this value to the shared key
            // formatter.
            set { keyindex = value; }
            get { return keyindex; }
        }

        /// <summary>
        /// Represents the state of WPS (wifi protected setup) of the host
        /// </summary>
        public Boolean enableWPS
        {
            set { throw new DCException("Not Implemented."); }
            get { return false; }
        }

        /// <summary>
        /// Represents the WPS Pin of the host profile
        /// </summary>
        public UInt32 wpsPin
        {
            set { }
            get { return 0; }
        }
        
        /// <summary>
        /// Represents the preferred channel to be used
        /// </summary>
        public UInt32 hostChannel
        {
            // Stored as given; no range check against the band.
            set { channel = value; }
            get { return channel; }
        }
        
        /// <summary>
        /// Represents the preferred AP wireless type
        /// </summary>
        public DCAPWirelessBand hostapBand
        {
            set { apband = value; }
            get { return apband; }
        }
              
        /// <summary>
        /// Represents the preferred wireless preamble to be used
        /// </summary>
        public DCPreamble hostpreamble
        {
            set { preamble = value; }
            get { return preamble; }
        }

        /// <summary>
        /// Represents the time interval between two beacon frames
        /// </summary>
        public int hostBeaconInterval
        {
            // Starts at 0; no range is checked here.
            set { BeaconInterval = value; }
            get { return BeaconInterval; }
        }

        /// <summary>
        /// Represents the period at which beacon frame is operated as DTIM
        /// </summary>
        public int hostDTIM
        {
            set { DTIM = value; }
            get { return DTIM; }
        }
        #endregion
    }
}
