/*
 * Extends a single axis with the same Ci status, voltage, temperature and Ci setting accessors as
 * the I/O module, and adds spline motion commands. Spline data is staged in the public BuffTime
 * and BuffPos arrays and sent point by point. Separate commands then set spline and edge mode,
 * slopes and cycle count, calculate the buffer, begin motion and query status, each returning the
 * SendAndRecieveWrapped result. intArray is an indexer over a local int array that passes each
 * valid read and write to get and set events, and the two event argument types carry those calls.
 */
using System;
using System.Collections.Generic;


namespace RalleRio
{
    class CiSingleAxis : SingleAxis, ICiSingleAxis
    {
        #region CSharp New Commands

        /// <summary>
        /// Buffers hold 2001 entries; the upload loop starts at index 1, so indexes 1 to 2000 carry
        /// points, and CopyTo throws for an input array longer than 2001.
        /// </summary>
        private const int TotalSplineBufSize = 2001;
        /// <summary>
        /// Public so a caller can fill them in place and pass them back, in which case
        /// ConfigSplineBuffTimePositon skips the copy.
        /// </summary>
        public int[] BuffTime = new int[TotalSplineBufSize], BuffPos = new int[TotalSplineBufSize];
        public int BuffSplineMod = 3, BuffEdgeMode = 1;
        public int[] BuffSlopes = new int[3];
        public int BuffCycles = 1;

        #endregion


        public CiSingleAxis(AxisRef axis, CommunicatorInterface communicatorInterface) : base(axis, communicatorInterface) { }

        public int[] CiStatus
        {
            get
            {
                return new int[7]
                {
                    CommunicatorInterface.PropertyList[Axis].Statuses.CiStatus_1,
                    CommunicatorInterface.PropertyList[Axis].Statuses.CiStatus_2,
                    CommunicatorInterface.PropertyList[Axis].Statuses.CiStatus_3,
                    CommunicatorInterface.PropertyList[Axis].Statuses.CiStatus_4,
                    CommunicatorInterface.PropertyList[Axis].Statuses.CiStatus_5,
                    CommunicatorInterface.PropertyList[Axis].Statuses.CiStatus_6,
                    CommunicatorInterface.PropertyList[Axis].Statuses.CiStatus_7
                };
            }
        }

        public int[] CiIdentity
        {
            get
            {
                // Always a new one-element array holding 0; nothing is read from the property list
                // here.
                return new int[1] { 0 };
            }
        }

        public int VBus
        {
            get
            {
                return CommunicatorInterface.PropertyList[Axis].Statuses.VBus;
            }
        }

        public int VLogic
        {
            get
            {
                return CommunicatorInterface.PropertyList[Axis].Statuses.VLogic;
            }
        }

        public int PwrTemp
        {
            get
            {
                return CommunicatorInterface.PropertyList[Axis].Statuses.PwrTemp;
            }
        }

        public int MotorTemp
        {
            get
            {
                return CommunicatorInterface.PropertyList[Axis].Statuses.MotorTemp;
            }
        }

        
        public int CiSyncDef
        {
            get
            {
                return CommunicatorInterface.PropertyList[Axis].CiSlaveSettings[eCiSlaveSetting.CiSyncDef];
            }
            set
            {
                if (SendAndRecieveWrapped(CommandList.SetCiSyncDef, value))
                    CommunicatorInterface.PropertyList[Axis].SetCiSlavePropertySetting(eCiSlaveSetting.CiSyncDef, value);
            }
        }

        public int CiDeviceType
        {
            get
            {
                return CommunicatorInterface.PropertyList[Axis].CiSlaveSettings[eCiSlaveSetting.CiDeviceType];
            }
            set
            {
                if (SendAndRecieveWrapped(CommandList.SetCiDeviceType, value))
                    CommunicatorInterface.PropertyList[Axis].SetCiSlavePropertySetting(eCiSlaveSetting.CiDeviceType, value);
            }
        }

        public bool Connect()
        {
            return SendAndRecieveWrapped(CommandList.CiConnect);
        }

        public bool Disconnect()
        {
            return SendAndRecieveWrapped(CommandList.CiDisconnect);
        }

        public bool ConfigSplineBuffTimePositon(int[] buffTime, int[] buffPos)
        {
            if (buffTime == null) return false;
            if (buffPos == null) return false;

            // Reference comparison: passing BuffTime itself skips the copy, otherwise the caller's
            // values overwrite the start of BuffTime and later entries keep their earlier
            // contents.
            if (buffTime != BuffTime)   //not the same object
                buffTime.CopyTo(BuffTime, 0);

            if (buffPos != BuffPos)   //not the same object
                buffPos.CopyTo(BuffPos, 0);

            // Sends one point per command, starting at index 1, for as many points as buffTime
            // holds, and returns false if any point was not taken. If buffPos is shorter than
            // buffTime, the remaining positions come from earlier contents of BuffPos.
            bool result = true;
            // Index 0 is never sent; a 4-element buffTime sends indexes 1, 2 and 3. Because &=
            // evaluates its right side every time, later points are still sent after one fails.
            for (int i = 1; i < buffTime.Length; i++)
            {
                result &= SendAndRecieveWrapped(CommandList.SetSplineBufferTableTime_Position, i, BuffTime[i], BuffPos[i]);
            }
            return result;
        }

        public bool ConfigSplineModeEdgeModeSlopesCycleNum(int splineMode, int edgeMode, int[] slopeDeri, int cycleRun)
        {
            // Only slopeDeri[1] and slopeDeri[2] are sent and index 0 is ignored, so the array
            // needs at least three elements; BuffSlopes is sized to fit.
            return SendAndRecieveWrapped(CommandList.SetSplineModeEdgeModeSlopesCycleNum, splineMode, edgeMode, slopeDeri[1], slopeDeri[2], cycleRun);
        }

        public bool CalSplineMotionPositionCommand(int axisIndex)
        {
            return SendAndRecieveWrapped(CommandList.CalculateSplineInternalBuffer, axisIndex);
        }

        public bool Begin()
        {
            return SendAndRecieveWrapped(CommandList.MotionBegin);
        }

        /// <summary>
        /// Buffer indexes 1 to 8 are queried; anything else, or a failed send, returns -1 without
        /// parsing. A reply that is not an integer makes int.Parse throw.
        /// </summary>
        public int GetSplineMotionStatus(int indexOfBuffer)
        {
            if (indexOfBuffer > 0 && indexOfBuffer < 9)
            {
                string msgRecv;
                if (SendAndRecieveWrapped(CommandList.GetSplineStatus, out msgRecv, indexOfBuffer))
                {
                    return int.Parse(msgRecv);
                }
                else return -1;
            }
            else return -1;
        }

    }

    /// <summary>
    /// Valid indexes run from 1 to capacity-1; index 0 and out-of-range indexes read as -1 and
    /// ignore writes. ix records the last valid index used.
    /// </summary>
    public class intArray
    {
        public event SetIOPropertySettingArrayEvent setIOPropertySettingArrayEvent;
        public event GetIOPropertySettingArrayEvent getIOPropertySettingArrayEvent;

        eIOSetting _eIOSetting;
        int arrayLen;
        public int[] array;

        public int ix;

        public intArray(eIOSetting eIOSetting, int capacity)
        {
            arrayLen = capacity;
            array = new int[capacity];
            _eIOSetting = eIOSetting;

            ix = 0;
        }

        public int this[int index]
        {
            get
            {
                if (index>0 && index < arrayLen)
                {
                    ix = index;
                    // Each read fetches a fresh value from the get handler, stores it in array and
                    // returns it; with no handler subscribed the stored and returned value is -1.
                    array[index] = getIOPropertySettingArrayEvent?.Invoke(this, new GetIOPropertySettingArrayEventArgs(_eIOSetting, index)) ?? -1;
                    return array[index];
                }
                else
                    return -1;
            }
            set
            {
                if (index>0 && index < arrayLen)
                {
                    ix = index;
                    // The local copy is written before the set event is raised, so a handler
                    // reading array through the sender sees the new value.
                    array[index] = value;
                    setIOPropertySettingArrayEvent?.Invoke(this, new SetIOPropertySettingArrayEventArgs(_eIOSetting, value, index));
                }
            }
        }      
    }

    /// <summary>
    /// Carries the setting, the written value and its index from the intArray setter to its
    /// handler; all three are fixed at construction.
    /// </summary>
    public class SetIOPropertySettingArrayEventArgs : EventArgs
    {
        eIOSetting _eIOSetting;
        int _value;
        int _index;

        public eIOSetting eIOSetting { get { return _eIOSetting; } }    // returns IOSetting enum
        public int value { get { return _value; } }                     // returns the set value
        public int index { get { return _index; } }                     // returns the array index

        public SetIOPropertySettingArrayEventArgs(eIOSetting eIOSetting, int value, int index)
        {
            _eIOSetting = eIOSetting;
            _value = value;
            _index = index;
        }
    }

    /// <summary>
    /// Carries the setting and index for a read; the handler's return value becomes the element's
    /// value.
    /// </summary>
    public class GetIOPropertySettingArrayEventArgs : EventArgs
    {
        eIOSetting _eIOSetting;
        int _index;

        public eIOSetting eIOSetting { get { return _eIOSetting; } }    // returns IOSetting enum
        public int index { get { return _index; } }                     // returns the array index

        public GetIOPropertySettingArrayEventArgs(eIOSetting eIOSetting, int index)
        {
            _eIOSetting = eIOSetting;
            _index = index;
        }
    }
}
