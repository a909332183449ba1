namespace Pritebex.ObviZo
{
    /// <summary>
    /// Radio Information 
    /// </summary>
    public class DCRadio
    {
        /// <summary>
        /// Pairs a radio's band with its state; plain data with no checks.
        /// </summary>
        public DCWirelessBand   type;
        public DCRadioState     state;
    }
};
