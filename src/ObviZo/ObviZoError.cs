using System;
using System.ComponentModel;

namespace Pritebex.ObviZo
{
	/// <summary>
	/// This is a helper class used by ObviZo component.
	///				It encapuslates wlan error code and a string of 
	///				Descrpiton if any. It is to be used for 'read only'.
	/// </summary>
	[DescriptionAttribute("This is a helper class used by ObviZo component.\n\t\t\t\t It encapuslates wlan error code and a string of \n\t\t\t\t Descrpiton if any. It is to be used for 'read only'.")]
    public class StringWlanError : IDisposable
    {
		/// <summary>
		///  Value of  WlanErrorCode.
		/// </summary>
        public uint dwWlanErrorCode;

		/// <summary>
		/// Wlan error message, if any.
		/// </summary>
		public String errorMsg;

		/// <summary>
		/// Keeps a wlan error code and the system's message for it.
		/// </summary>
		/// <param name="dwWlanErrorCode">The Win32 error code a wlan call returned.</param>
		public StringWlanError(uint dwWlanErrorCode)
		{
			this.dwWlanErrorCode = dwWlanErrorCode;
			// Win32Exception looks up the system message for the code; codes above Int32.MaxValue
			// wrap negative in the cast.
			this.errorMsg = new Win32Exception((int)dwWlanErrorCode).Message;
		}

        #region IDisposable Members

        /// <summary>
        /// Holds nothing to release; subclasses may override.
        /// </summary>
        protected virtual void Dispose(bool disposing)
        {
        }

        public void Dispose()
        {
            Dispose(true);
            GC.SuppressFinalize(this);
        }

        #endregion
    }
}
