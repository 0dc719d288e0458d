/*
 * Declares a position event node built from setters that each write one flag or integer and return
 * a bool. SetMultiSettings takes seven flags and a pulse width in a single call. Readers return
 * their values through out parameters, alongside a bool status.
 */
using AAComm;

namespace RalleRio
{
    public interface IPositionEvent : INode 
    {
        bool SetStart(bool value);
        bool SetLoad(bool value);
        bool SetDir_nPos_Neg(bool value);
        bool SetPolarity(bool value);
        bool SetnPulse_Toggle(bool value);
        bool SetResetCounter(bool value); 
        bool SetPulseWidth(int value);
        bool SetResolution(bool value);
        bool SetFixedGap(int value);
        bool SetLoadPosition(int value);
        bool SetEndCounter(int value);
        bool SetPositionSettings(int value);
        bool SetOutputMux(int value);
        bool SetMultiSettings(bool highRes, int pulseWidth, bool resetCounter, bool toggleMode, bool activeHigh, bool negativeDir, bool doLoad, bool doStart);

        bool ReadSampledEventsCounter(out int value);
        bool ReadCurrentCompareValue(out int value);
        bool ReadPositionSettings(out int value);
        bool ReadEventStat(out int value);
        bool ReadRawEncoderPosition(out int value);
    }
}
