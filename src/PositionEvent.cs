using System;
using System.Text;

namespace RalleRio
{
    #region Class PositionEvent
    /// <summary>
    /// Position event configuration and status
    /// </summary>
    internal class PositionEvent : Node, IPositionEvent
    {

        #region Constructors

        /// <summary>
        /// Each position event is bound to one axis, and that axis letter prefixes every raw
        /// command it sends.
        /// </summary>
        public PositionEvent(AxisRef axis, CommunicatorInterface communicatorInterface) : base(axis, communicatorInterface) { }
        #endregion
        #region Methods

        /// <summary>
        /// Read Raw Encoder Position
        /// </summary>
        /// <param name="value">If success, Raw Encoder Position</param>
        /// <returns>If success returns true, else it returns false and error is generated</returns>
        public bool ReadRawEncoderPosition(out int value)
        {
            // Every read uses the same sequence: slot 1 set to 0 selects a read, slot 2 selects
            // the register, CIOfflineSend runs it, and the result is read back from slot 4. The
            // first failing step ends the sequence with value left at 0 or the partial parse.
            value = 0;
            if (!SendCommandString($"{Axis}CIOfflineData[1]=0", out _))
            {
                return false;
            }
            else if (!SendCommandString($"{Axis}CIOfflineData[2]=130", out _))
            {
                return false;
            }
            else if (!SendCommandString($"{Axis}CIOfflineSend", out _))
            {
                return false;
            }
            else if (!SendCommandString($"{Axis}CIOfflineData[4]", out string str))
            {
                return false;
            }
            else if (!int.TryParse(str, out value))
            {
                return false;
            }
            return true;
        }

        /// <summary>
        /// Read Current Compare Value
        /// </summary>
        /// <param name="value">If success, Current Compare Value</param>
        /// <returns>If success returns true, else it returns false and error is generated</returns>
        public bool ReadCurrentCompareValue(out int value)
        {
            value = 0;
            if (!SendCommandString($"{Axis}CIOfflineData[1]=0", out _))
            {
                return false;
            }
            else if (!SendCommandString($"{Axis}CIOfflineData[2]=92", out _))
            {
                return false;
            }
            else if (!SendCommandString($"{Axis}CIOfflineSend", out _))
            {
                return false;
            }
            else if (!SendCommandString($"{Axis}CIOfflineData[4]", out string str))
            {
                return false;
            }
            else if (!int.TryParse(str, out value))
            {
                return false;
            }
            return true;
        }

        /// <summary>
        /// Read Position Event Status
        /// </summary>
        /// <param name="value">If success, Position Event Status</param>
        /// <returns>If success returns true, else it returns false and error is generated</returns>
        public bool ReadEventStat(out int value)
        {
            value = 0;
            if (!SendCommandString($"{Axis}CIOfflineData[1]=0", out _))
            {
                return false;
            }
            else if (!SendCommandString($"{Axis}CIOfflineData[2]=128", out _))
            {
                return false;
            }
            else if (!SendCommandString($"{Axis}CIOfflineSend", out _))
            {
                return false;
            }
            else if (!SendCommandString($"{Axis}CIOfflineData[4]", out string str))
            {
                return false;
            }
            else if (!int.TryParse(str, out value))
            {
                return false;
            }
            // Arithmetic shift, so only the bits from 13 upward remain as the status, and a
            // negative raw value stays negative.
            value = value >> 13;
            return true;
        }

        /// <summary>
        /// Read Position Settings
        /// </summary>
        /// <param name="value">If success, Position Settings</param>
        /// <returns>If success returns true, else it returns false and error is generated</returns>
        public bool ReadPositionSettings(out int value)
        {
            value = 0;
            if (!SendCommandString($"{Axis}CIOfflineData[1]=0", out _))
            {
                return false;
            }
            else if (!SendCommandString($"{Axis}CIOfflineData[2]=98", out _))
            {
                return false;
            }
            else if (!SendCommandString($"{Axis}CIOfflineSend", out _))
            {
                return false;
            }
            else if (!SendCommandString($"{Axis}CIOfflineData[4]", out string str))
            {
                return false;
            }
            else if (!int.TryParse(str, out value))
            {
                return false;
            }
            return true;
        }

        /// <summary>
        /// Read SampledEvents Counter
        /// </summary>
        /// <param name="value">If success, SampledEvents Counter value</param>
        /// <returns>If success returns true, else it returns false and error is generated</returns>
        public bool ReadSampledEventsCounter(out int value)
        {
            value = 0;
            if (!SendCommandString($"{Axis}CIOfflineData[1]=0", out _))
            {
                return false;
            }
            else if (!SendCommandString($"{Axis}CIOfflineData[2]=90", out _))
            {
                return false;
            }
            else if (!SendCommandString($"{Axis}CIOfflineSend", out _))
            {
                return false;
            }
            else if (!SendCommandString($"{Axis}CIOfflineData[4]", out string str))
            {
                return false;
            }
            else if (!int.TryParse(str, out value))
            {
                return false;
            }
            return true;
        }

        /// <summary>
        /// Set End Counter
        /// </summary>
        /// <param name="value">End Counter</param>
        /// <returns>If success returns true, else it returns false and error is generated</returns>
        public bool SetEndCounter(int value)
        {
            // Writes use slot 1 set to 1, then the register number in slot 2 and the value in slot
            // 3. CIOfflineSend has to come last, after all three slots are filled.
            if (!SendCommandString($"{Axis}CIOfflineData[1]=1", out _))
            {
                return false;
            }
            else if (!SendCommandString($"{Axis}CIOfflineData[2]=88", out _))
            {
                return false;
            }
            else if (!SendCommandString($"{Axis}CIOfflineData[3]={value}", out _))
            {
                return false;
            }
            else if (!SendCommandString($"{Axis}CIOfflineSend", out _))
            {
                return false;
            }
            return true;
        }

        /// <summary>
        /// Set Fixed Gap
        /// </summary>
        /// <param name="value">Fixed Gap</param>
        /// <returns>If success returns true, else it returns false and error is generated</returns>
        public bool SetFixedGap(int value)
        {
            if (!SendCommandString($"{Axis}CIOfflineData[1]=1", out _))
            {
                return false;
            }
            else if (!SendCommandString($"{Axis}CIOfflineData[2]=84", out _))
            {
                return false;
            }
            else if (!SendCommandString($"{Axis}CIOfflineData[3]={value}", out _))
            {
                return false;
            }
            else if (!SendCommandString($"{Axis}CIOfflineSend", out _))
            {
                return false;
            }
            return true;
        }

        /// <summary>
        /// Set Load Position
        /// </summary>
        /// <param name="value">Load Position</param>
        /// <returns>If success returns true, else it returns false and error is generated</returns>
        public bool SetLoadPosition(int value)
        {
            if (!SendCommandString($"{Axis}CIOfflineData[1]=1", out _))
            {
                return false;
            }
            else if (!SendCommandString($"{Axis}CIOfflineData[2]=86", out _))
            {
                return false;
            }
            else if (!SendCommandString($"{Axis}CIOfflineData[3]={value}", out _))
            {
                return false;
            }
            else if (!SendCommandString($"{Axis}CIOfflineSend", out _))
            {
                return false;
            }
            return true;
        }

        /// <summary>
        /// Set Position Settings
        /// </summary>
        /// <param name="value">Position Settings</param>
        /// <returns>If success returns true, else it returns false and error is generated</returns>
        public bool SetPositionSettings(int value)
        {
            if (!SendCommandString($"{Axis}CIOfflineData[1]=1", out _))
            {
                return false;
            }
            else if (!SendCommandString($"{Axis}CIOfflineData[2]=98", out _))
            {
                return false;
            }
            else if (!SendCommandString($"{Axis}CIOfflineData[3]={value}", out _))
            {
                return false;
            }
            else if (!SendCommandString($"{Axis}CIOfflineSend", out _))
            {
                return false;
            }
            return true;
        }


        /// <summary>
        /// Set Output Mux
        /// </summary>
        /// <param name="value">Output Mux</param>
        /// <returns>If success returns true, else it returns false and error is generated</returns>
        public bool SetOutputMux(int value)
        {
            if (!SendCommandString($"{Axis}CIOfflineData[1]=1", out _))
            {
                return false;
            }
            else if (!SendCommandString($"{Axis}CIOfflineData[2]=24", out _))
            {
                return false;
            }
            else if (!SendCommandString($"{Axis}CIOfflineData[3]={value}", out _))
            {
                return false;
            }
            else if (!SendCommandString($"{Axis}CIOfflineSend", out _))
            {
                return false;
            }
            return true;
        }

        /// <summary>
        /// Sends a string command to the controller
        /// </summary>
        /// <param name="rawCommand">String to send</param>
        /// <param name="response">If success, The command response.</param>
        /// <returns>If success returns true, else it returns false and error is generated</returns>
        public bool SendCommandString(string rawCommand, out string response) => SendAndRecieveWrapped(CommandList.SendRawCmd, out response, rawCommand);


        /// <summary>
        /// Writes to the Start settings
        /// </summary>
        /// <param name="value">False to low, true to high</param>
        /// <returns>If success returns true, else it returns false and error is generated</returns>
        public bool SetStart(bool value)
        {
            // Each setter clears its own field of the current settings before writing it. The
            // read-modify-write takes two separate round trips, so another writer in between can be
            // overwritten.
            if (!ReadPositionSettings(out int currentSettings))
            {
                return false;
            }
            // Bit 0 is start; the methods below use bit 1 for load, 2 for direction, 3 for
            // polarity, 4 for pulse or toggle, and 5 for reset counter.
            currentSettings = (currentSettings & ~1) | (value ? 1 : 0);
            if (!SetPositionSettings(currentSettings))
            {
                return false;
            }
            return true;
        }

        /// <summary>
        /// Writes to the Load settings
        /// </summary>
        /// <param name="value">False to low, true to high</param>
        /// <returns>If success returns true, else it returns false and error is generated</returns>
        public bool SetLoad(bool value)
        {
            if (!ReadPositionSettings(out int currentSettings))
            {
                return false;
            }
            currentSettings = (currentSettings & ~(1 << 1)) | ((value ? 1 : 0) << 1);
            if (!SetPositionSettings(currentSettings))
            {
                return false;
            }
            return true;
        }

        /// <summary>
        /// Writes to the nPos/Neg settings
        /// </summary>
        /// <param name="value">False to low, true to high</param>
        /// <returns>If success returns true, else it returns false and error is generated</returns>
        public bool SetDir_nPos_Neg(bool value)
        {
            if (!ReadPositionSettings(out int currentSettings))
            {
                return false;
            }
            currentSettings = (currentSettings & ~(1 << 2)) | ((value ? 1 : 0) << 2);
            if (!SetPositionSettings(currentSettings))
            {
                return false;
            }
            return true;
        }

        /// <summary>
        /// Writes to the Polarity settings
        /// </summary>
        /// <param name="value">False to low, true to high</param>
        /// <returns>If success returns true, else it returns false and error is generated</returns>
        public bool SetPolarity(bool value)
        {
            if (!ReadPositionSettings(out int currentSettings))
            {
                return false;
            }
            currentSettings = (currentSettings & ~(1 << 3)) | ((value ? 1 : 0) << 3);
            if (!SetPositionSettings(currentSettings))
            {
                return false;
            }
            return true;
        }

        /// <summary>
        /// Writes to the nPulse/Toggle settings
        /// </summary>
        /// <param name="value">False to low, true to high</param>
        /// <returns>If success returns true, else it returns false and error is generated</returns>
        public bool SetnPulse_Toggle(bool value)
        {
            if (!ReadPositionSettings(out int currentSettings))
            {
                return false;
            }
            currentSettings = (currentSettings & ~(1 << 4)) | ((value ? 1 : 0) << 4);
            if (!SetPositionSettings(currentSettings))
            {
                return false;
            }
            return true;
        }

        /// <summary>
        /// Writes to the Reset Counter settings
        /// </summary>
        /// <param name="value">False to low, true to high</param>
        /// <returns>If success returns true, else it returns false and error is generated</returns>
        public bool SetResetCounter(bool value)
        {
            if (!ReadPositionSettings(out int currentSettings))
            {
                return false;
            }
            currentSettings = (currentSettings & ~(1 << 5)) | ((value ? 1 : 0) << 5);
            if (!SetPositionSettings(currentSettings))
            {
                return false;
            }
            return true;
        }

        /// <summary>
        /// Writes to the Pulse width settings
        /// </summary>
        /// <param name="value">Pulse width</param>
        /// <returns>If success returns true, else it returns false and error is generated</returns>
        public bool SetPulseWidth(int value)
        {
            if (!ReadPositionSettings(out int currentSettings))
            {
                return false;
            }
            // Pulse width is masked to 13 bits and placed at bits 16 to 28. For example, 0x2005
            // keeps only 0x0005, which lands as 0x50000, replacing the old width.
            currentSettings = (currentSettings & ~(0x1FFF << 16)) | ((value & 0x1FFF) << 16);
            if (!SetPositionSettings(currentSettings))
            {
                return false;
            }
            return true;
        }

        /// <summary>
        /// Writes to the Resolution settings
        /// </summary>
        /// <param name="value">False to low, true to high</param>
        /// <returns>If success returns true, else it returns false and error is generated</returns>
        public bool SetResolution(bool value)
        {
            if (!ReadPositionSettings(out int currentSettings))
            {
                return false;
            }
            // Bit 31 is the sign bit of int, so setting it makes the stored settings value
            // negative.
            currentSettings = (currentSettings & ~(1 << 31)) | ((value ? 1 : 0) << 31);
            if (!SetPositionSettings(currentSettings))
            {
                return false;
            }
            return true;
        }

        /// <summary>
        /// Writes to the complete settings word
        /// </summary>
        /// <param name="highRes">False to low, true to high</param>
        /// <param name="pulseWidth">Pulse width</param>
        /// <param name="resetCounter">False to low, true to high</param>
        /// <param name="toggleMode">False to low, true to high</param>
        /// <param name="activeHigh">False to low, true to high</param>
        /// <param name="negativeDir">False to low, true to high</param>
        /// <param name="doLoad">False to low, true to high</param>
        /// <param name="doStart">False to low, true to high</param>
        /// <returns>If success returns true, else it returns false and error is generated</returns>
        public bool SetMultiSettings(bool highRes, int pulseWidth, bool resetCounter, bool toggleMode, bool activeHigh,
            bool negativeDir, bool doLoad, bool doStart)
        {
            if (!ReadPositionSettings(out int currentSettings))
            {
                return false;
            }

            // The same layout as the single-bit setters, combined into one write; every field it
            // names is cleared first, so false arguments clear bits that are already set.
            currentSettings = (currentSettings & ~((1 << 31) | (0x1FFF << 16) | 0x3F)) | (((highRes ? 1 : 0) << 31) | ((pulseWidth & 0x1FFF) << 16) | ((resetCounter ? 1 : 0) << 5) |
                ((toggleMode ? 1 : 0) << 4) | ((activeHigh ? 1 : 0) << 3) | ((negativeDir ? 1 : 0) << 2) | ((doLoad ? 1 : 0) << 1) |
                (doStart ? 1 : 0));
            
            if (!SetPositionSettings(currentSettings))
            {
                return false;
            }
            return true;
        }
        #endregion

    }
    #endregion
}
