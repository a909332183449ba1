/*
 * Turns one unsigned link-quality number into a coarse strength level and a value in dB.
 */
namespace Pritebex.ObviZo
{
    public struct DCSignal
    {
        public DCSignalStrength strength;
        public int signalDB;           // in dB

        public DCSignal(uint s)
        {
            // Every 20 units is one level, clamped at Excellant; e.g. s=70 gives level 3 and
            // signalDB 35-100 = -65.
            strength = (DCSignalStrength)(s / 20);      // 0-4 level                           
            
            if (strength > DCSignalStrength.DC_Signal_Excellant) 
            {
                strength = DCSignalStrength.DC_Signal_Excellant;
            }

            signalDB = (int)(s >> 1) - 100;		// in dB                                        
        }
    }
};
