using System;
using System.ComponentModel;

namespace Pritebex.ObviZo
{
	/// <summary>
	/// This is a helper class for construct a 802.11 SSID string object
	/// </summary>
	[DescriptionAttribute("This is a helper class for construct a 802.11 SSID string object")]
	public class DCSsid
	{
		/// <summary>
		/// Public constructor. Initialize the DCSsid object using a string.
		/// </summary>
		/// <param name="s"> The string to be content of the DCSsid object</param>
		[DescriptionAttribute("Public constructor. Initialize the DCSsid object using a string.")]
		public DCSsid(String s) 
		{
			// Stored as given, null included; WlanAdapter fills it from raw SSID bytes decoded as
			// UTF-8.
			this.ssidStr = s;
		}
	    
		/// <summary>
		/// Container of a string that wraps SSID.
		/// </summary>
	    public string ssidStr;
	    
	}
}
