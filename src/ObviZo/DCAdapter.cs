using System;

namespace Pritebex.ObviZo
{
    /// <summary>
    /// Filled per interface by DCAdaptersManager; vInterface is true only in DC_Host mode.
    /// </summary>
    public class DCAdapter
    {
        public string name;
        public Guid guid;
        public bool vInterface;
        public bool supportDC;
        public DCMode type;
    }
}
