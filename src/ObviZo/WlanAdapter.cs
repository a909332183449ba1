using System;
using DC = Pritebex.ObviZo;

partial class WlanAdapter : IDisposable
{
    #region member_variables
    unsafe public void* m_hWlanClient;
    public Guid m_intfGuid;
    public String m_intfDesc;
    public String m_intfName;
    public _WLAN_INTERFACE_STATE m_state;
    unsafe _WLAN_CONNECTION_ATTRIBUTES* m_connection;

    UInt32 m_dwWlanError;
   
    unsafe _WLAN_RADIO_STATE* m_radios;
    unsafe _DOT11_PHY_TYPE* m_radioTypes;
    #endregion

    #region Returning_functions

    public UInt32 GetWlanErrorCode()
    {
        return this.m_dwWlanError;
    }

    unsafe public UInt32 GetRadioNumber()
    {
        return (UInt32)(*(UInt32*)(this.m_radios));
    }
    #endregion

    #region DataFilters

    UInt32 ConvertGHztoCh(UInt32 freq, DC.DCWirelessBand band)
    {
        UInt32 a;

        if (freq == 0)
        {
            a = 0;
        }
        else
        {
            if (band == DC.DCWirelessBand.DC_DOT11A || band == DC.DCWirelessBand.DC_DOT11N && freq > 5000)
            {
                #region freq_in_5GHz
                a = (freq - 5000) / 5;
                #endregion
            }
            else
            {
                switch (band)
                {
                    case DC.DCWirelessBand.DC_DOT11B:
                    case DC.DCWirelessBand.DC_DOT11G:
                        #region freq_in_2.4GHz
                        a = WlanConvert2GHztoCh(freq);
                        #endregion
                        break;
                    case DC.DCWirelessBand.DC_DOT11N:
                        if (freq < 5000)
                        {
                            a = WlanConvert2GHztoCh(freq);
                        }
                        else
                        {
                            a = 0;
                        }
                        break;
                    default:
                        #region freq_in_other_bands
                        if (freq - 4901 <= 98)
                        {
                            a = (freq - 4000) / 5;
                        }
                        else
                        {
                            a = 0;
                        }
                        #endregion
                        break;
                }
            }
        }

        return a;
    }


    UInt32 WlanConvert2GHztoCh(UInt32 freq)
    {
        UInt32 a;

        if (freq == 2484)
        {
            a = 14;
        }
        else if (freq < 2484)
        {
            a = (freq - 2407) / 5;
        }
        else if (freq - 4900 <= 80)
        {
            a = 0x100 - (5000 - freq) / 5;
        }
        else
        {
            a = (freq - 2512) / 20 + 15;
        }

        return a;
    }

    UInt32 WlanConvert5GHztoCh(UInt32 freq)
    {
        return (freq - 5000) / 5;
    }

    UInt32 WlanConvert11jGHztoCh(UInt32 freq)
    {
        return (freq - 4000) / 5;
    }
    #endregion

    public static DC.DCWirelessBand FromFrequencyToBand(UInt32 f, Double[] rates)
    {
        DC.DCWirelessBand a;

        double y = 0.0;
        for (int i = 0; i < rates.Length; ++i)
        {
            double x = rates[i];
            if (y < x)
            {
                y = x;
            }
        }

        if (f / 1000 > 5000)	//5GHz
        {
            if (y > 54)
            {
                a = DC.DCWirelessBand.DC_DOT11N;
            }
            else
            {
                a = DC.DCWirelessBand.DC_DOT11A;
            }
        }
        else
        {
            if (y > 54)
            {
                a = DC.DCWirelessBand.DC_DOT11N;
            }
            else if (y > 11)
            {
                a = DC.DCWirelessBand.DC_DOT11G;
            }
            else
            {
                a = DC.DCWirelessBand.DC_DOT11B;
            }
        }
        return a;
    }

    #region Helper_function
    unsafe public static AthApSettings* ConvertToIhvAPSettings(AthApSettings* settings, DC.DCHostProfile profile)
    {
        return settings;
    }
    #endregion

    #region IDisposable Members

    protected virtual void Dispose(bool disposing)
    {
        if (disposing)
        {
            unsafe
            {
                #region CleanUpHandle
                CleanUpHandle();
                #endregion
            }
        }
    }

    public void Dispose()
    {
        Dispose(true);
        GC.SuppressFinalize(this);
    }

    #endregion
}
