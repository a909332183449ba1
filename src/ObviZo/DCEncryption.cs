using System;


namespace Pritebex.ObviZo 
{
    /// <summary>
    /// Encapsulation of raw encryption key for WEP security
    /// </summary>
    public class DCEncryptionKey 
    {
        /// <summary>
        /// The array of the raw encryption key.
        /// </summary>
        public Byte[] key;
        
        /// <summary>
        /// The length of the raw encryption key.
        /// </summary>
        public int len;
    }
};
