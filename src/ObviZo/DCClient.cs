using System;

namespace Pritebex.ObviZo
{
    /// <summary>
    /// Allowed Channels 
    /// </summary>
    public class DCAllowedChannels
    {
        public Byte[] channel;      //Channel number.
        /// <summary>
        /// A separate count; nothing here keeps it equal to channel.Length.
        /// </summary>
        public int len;             //length of the channel field.
    }
};
