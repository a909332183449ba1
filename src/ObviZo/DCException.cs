using System;

namespace Pritebex.ObviZo
{
    /// <summary>
    /// This class encapsulate all exceptions we've got from ObviZo driver
    /// </summary>
    public class DCException : Exception
    {
        /// <summary>
        /// constructor
        /// </summary>
        /// <param name="wlanError">Type: StringWlanError</param>
        public DCException(StringWlanError wlanError) : base(wlanError.errorMsg)
        {
            // The wlan error code becomes HResult; codes above Int32.MaxValue turn negative in the
            // cast.
            HResult = (int)wlanError.dwWlanErrorCode;
        }

        /// <summary>
        /// Constructor
        /// </summary>
        /// <param name="errMsg">Type: String</param>
        public DCException(String errMsg) : base(errMsg)
        {
            // -1 marks an error that came only with a message.
            HResult = -1;
        }
		
        public DCException()
		{ }
		
		/// <summary>
		/// get Wlan Error code
		/// </summary>
		/// <returns> wlan error code </returns>
		public int GetErrorCode()
        {
            // Returns HResult, so message-only errors give -1.
            return HResult;
        }
    }
}
