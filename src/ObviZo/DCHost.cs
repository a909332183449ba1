/*
 * Plain holder for one DHCP subnet setup; its public fields start null or zero and are never
 * checked.
 */
using System;
using System.Net;

namespace Pritebex.ObviZo
{  
    /// <summary>
    /// DHCP IP subnet configuration 
    /// </summary>
    public class DCDhcpConfig
    {
        public IPAddress subnet;
        public IPAddress gateway;
        public IPAddress mask;
        public DCIPRange range;
        public UInt32 leaseTime;
    }; 
    
};
