using System;

namespace Pritebex.ObviZo {
    /// <summary>
    /// Diagnostic information
    /// </summary>
    public class DCDiagEverything
    {	
        /// <summary>
        /// Kept as the raw value; no bits are decoded in this class.
        /// </summary>
        public UInt32 HwCapWirelessModes; 
    }
};
