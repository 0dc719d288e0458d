/*
 * Mirrors one axis's I/O configuration between the device and a shared per-axis cache held in
 * CommunicatorInterface.PropertyList[Axis]. Getters never talk to the device: they read that
 * cache, either IOSettings for configuration or Statuses for live port readings. Setters send a
 * command through SendAndRecieveWrapped and write the cache only when the call reports success, so
 * a failed write leaves the old value readable and throws nothing. Per-channel settings are
 * exposed as lazily built intArray objects whose set and get events route through the same
 * send-then-cache path, indexed from 1. The digital output bit commands bypass the cache and raise
 * IORefreshRequired instead.
 */
using System.Collections.Generic;

namespace RalleRio
{
    /// <summary>
    /// Axis and CommunicatorInterface, used by every member below, are not declared here and come
    /// from the Node base through the constructor arguments.
    /// </summary>
    internal class IOModule : Node, IIOModule
    {
        /// <summary>
        /// Each backing field stays null until its property is first read and then holds one
        /// intArray for the module's lifetime; the whole-array setters push values to the device
        /// but never replace the field.
        /// </summary>
        private intArray _DInMode;
        private intArray _DOutMode;
        private intArray _DOutSelect;
        private intArray _AInFilt;
        private intArray _AInOffSet;
        private intArray _AInDB;
        private intArray _AInGain;
        private intArray _AInMode;
        private intArray _AOutOffset;
        private intArray _AOutShifts;
        private intArray _AOutMode;
        private intArray _AOutPort;
        /// <summary>
        /// Read at the moment each AOutPort value is sent, so flipping it affects the next write
        /// from either the indexed set event or the whole-array setter; the default false selects
        /// CommandList.SetAOutPort.
        /// </summary>
        public bool SetAnalogOutputOpenLoop { get; set; } = false;
        public Dictionary<eIOSetting, intArray> IOSettingArrayVariables = new Dictionary<eIOSetting, intArray>();

        /// <summary>
        /// Nothing is read at construction; array sizes come from the NumOf counts on first access,
        /// so those counts must already be known when an array property is first read.
        /// </summary>
        public IOModule(AxisRef axis,CommunicatorInterface communicatorInterface) : base(axis,communicatorInterface) { }

        /// <summary>
        /// Getter returns the cached setting without a device round trip; after a set, the getter
        /// shows the new value only if SendAndRecieveWrapped returned true.
        /// </summary>
        public int DInLog
        {
            get => CommunicatorInterface.PropertyList[Axis].IOSettings[eIOSetting.DInLog];
            set
            {
                if (SendAndRecieveWrapped(CommandList.SetDInLog, value))
                    CommunicatorInterface.PropertyList[Axis].SetIOPropertySetting(eIOSetting.DInLog, value);
            }
        }

        /// <summary>
        /// Same send-then-cache rule as DInLog, keyed by DInLogHigh in both the command and the
        /// cache.
        /// </summary>
        public int DInLogHigh
        {
            get => CommunicatorInterface.PropertyList[Axis].IOSettings[eIOSetting.DInLogHigh];
            set
            {
                if (SendAndRecieveWrapped(CommandList.SetDInLogHigh, value))
                    CommunicatorInterface.PropertyList[Axis].SetIOPropertySetting(eIOSetting.DInLogHigh, value);
            }
        }

        /// <summary>
        /// Same send-then-cache rule, with the filter value sent as the single argument.
        /// </summary>
        public int DInFilt
        {
            get => CommunicatorInterface.PropertyList[Axis].IOSettings[eIOSetting.DInFilt];
            set
            {
                if (SendAndRecieveWrapped(CommandList.SetDInFilt, value))
                    CommunicatorInterface.PropertyList[Axis].SetIOPropertySetting(eIOSetting.DInFilt, value);
            }
        }

        /// <summary>
        /// Per-input digital modes as a 1-based intArray; slot 0 exists but is never sent by the
        /// setter below.
        /// </summary>
        public intArray DInMode
        {
            get
            {
                if (_DInMode == null)
                {
                    // Length is the input count plus one so channels can be addressed by their own
                    // number, e.g. NumOfDIn = 8 gives length 9 with channels 1 to 8.
                    _DInMode = new intArray(eIOSetting.DInMode,CommunicatorInterface.PropertyList[Axis].NumOfDIn + 1);
                    // An indexed write sends the value with its channel index and updates the
                    // cached array entry only when the device call succeeds.
                    _DInMode.setIOPropertySettingArrayEvent += new SetIOPropertySettingArrayEvent((sender, e) =>
                    {
                        if (SendAndRecieveWrapped(CommandList.SetDInMode,e.value,e.index))
                        {
                            CommunicatorInterface.PropertyList[Axis].SetIOPropertySettingArray(eIOSetting.DInMode, e.value, e.index);
                        }
                    });
                    // Unlike the other arrays, this read handler names DInMode explicitly instead
                    // of using the setting carried in the event arguments.
                    _DInMode.getIOPropertySettingArrayEvent += new GetIOPropertySettingArrayEvent((sender, e) => CommunicatorInterface.PropertyList[Axis].IOSettingsArray[eIOSetting.DInMode][e.index]);
                }
                return _DInMode;
            }
            set
            {
                // Sends each element from index 1 up to value.array.Length - 1 as a separate
                // command, so the bound comes from the passed array, not from NumOfDIn; e.g. a
                // length-5 array sends channels 1 to 4, and a failed channel is simply left
                // uncached while the loop continues.
                for (int i = 1; i < value.array.Length; i++)
                    if (SendAndRecieveWrapped(CommandList.SetDInMode, value.array[i], i))
                    {
                        CommunicatorInterface.PropertyList[Axis].SetIOPropertySettingArray(eIOSetting.DInMode, value.array[i], i);
                    }
            }
        }

        /// <summary>
        /// Read-only live status from Statuses, not a setting, so it reflects whatever the last
        /// status update stored and has no device write path.
        /// </summary>
        public int DInPort
        {
            get => CommunicatorInterface.PropertyList[Axis].Statuses.DInPort;
        }

        public int DInPortHigh
        {
            get => CommunicatorInterface.PropertyList[Axis].Statuses.DInPortHigh;
        }

        /// <summary>
        /// Same send-then-cache rule as the other scalar settings, keyed by DOutLog.
        /// </summary>
        public int DOutLog
        {
            get => CommunicatorInterface.PropertyList[Axis].IOSettings[eIOSetting.DOutLog];
            set
            {
                if (SendAndRecieveWrapped(CommandList.SetDOutLog, value))
                    CommunicatorInterface.PropertyList[Axis].SetIOPropertySetting(eIOSetting.DOutLog, value);
            }
        }

        /// <summary>
        /// Per-output digital modes, sized from NumOfDOut plus one and built on first read like
        /// DInMode.
        /// </summary>
        public intArray DOutMode
        {
            get
            {
                if (_DOutMode == null)
                {
                    _DOutMode = new intArray(eIOSetting.DOutMode, CommunicatorInterface.PropertyList[Axis].NumOfDOut + 1);
                    _DOutMode.setIOPropertySettingArrayEvent += new SetIOPropertySettingArrayEvent((sender, e) =>
                    {
                        if (SendAndRecieveWrapped(CommandList.SetDOutMode,e.value, e.index))
                        {
                            CommunicatorInterface.PropertyList[Axis].SetIOPropertySettingArray(eIOSetting.DOutMode, e.value, e.index);
                        }
                    });
                    // Reads the cache under the setting carried in the event arguments, which for
                    // this array is expected to be DOutMode.
                    _DOutMode.getIOPropertySettingArrayEvent += new GetIOPropertySettingArrayEvent((sender, e) => CommunicatorInterface.PropertyList[Axis].IOSettingsArray[e.eIOSetting][e.index]);
                }
                return _DOutMode;
            }
            set
            {
                for (int i = 1; i < value.array.Length; i++)
                    if (SendAndRecieveWrapped(CommandList.SetDOutMode, value.array[i], i))
                    {
                        CommunicatorInterface.PropertyList[Axis].SetIOPropertySettingArray(eIOSetting.DOutMode, value.array[i], i);
                    }
            }
        }

        /// <summary>
        /// Scalar output type setting; cache changes only after a successful send.
        /// </summary>
        public int DOutType
        {
            get => CommunicatorInterface.PropertyList[Axis].IOSettings[eIOSetting.DOutType];
            set
            {
                if (SendAndRecieveWrapped(CommandList.SetDOutType, value))
                    CommunicatorInterface.PropertyList[Axis].SetIOPropertySetting(eIOSetting.DOutType, value);
            }
        }

        /// <summary>
        /// Unlike DInPort, this is a writable setting kept in IOSettings, so the getter returns the
        /// last successfully sent port value rather than a live status.
        /// </summary>
        public int DOutPort
        {
            get => CommunicatorInterface.PropertyList[Axis].IOSettings[eIOSetting.DOutPort];
            set
            {
                if (SendAndRecieveWrapped(CommandList.SetDOutPort, value))
                    CommunicatorInterface.PropertyList[Axis].SetIOPropertySetting(eIOSetting.DOutPort, value);
            }
        }

        /// <summary>
        /// Per-output selection values, sharing NumOfDOut sizing and the 1-based indexing of
        /// DOutMode.
        /// </summary>
        public intArray DOutSelect
        {
            get
            {
                if (_DOutSelect == null)
                {
                    _DOutSelect = new intArray(eIOSetting.DOutSelect,CommunicatorInterface.PropertyList[Axis].NumOfDOut + 1);
                    _DOutSelect.setIOPropertySettingArrayEvent += new SetIOPropertySettingArrayEvent((sender, e) =>
                    {
                        if (SendAndRecieveWrapped(CommandList.SetDOutSelect, e.value, e.index))
                        {
                            CommunicatorInterface.PropertyList[Axis].SetIOPropertySettingArray(eIOSetting.DOutSelect, e.value, e.index);
                        }
                    });
                    _DOutSelect.getIOPropertySettingArrayEvent += new GetIOPropertySettingArrayEvent((sender,e) => CommunicatorInterface.PropertyList[Axis].IOSettingsArray[e.eIOSetting][e.index]);
                }
                return _DOutSelect;
            }
            set
            {
                // Each channel is sent on its own; a failure on one does not stop the rest or roll
                // back earlier ones.
                for (int i = 1; i < value.array.Length; i++)
                    if (SendAndRecieveWrapped(CommandList.SetDOutSelect, value.array[i], i))
                    {
                        CommunicatorInterface.PropertyList[Axis].SetIOPropertySettingArray(eIOSetting.DOutSelect, value.array[i], i);
                    }
            }
        }

        /// <summary>
        /// Sends a single clear command for the given bit index without touching the cached
        /// DOutPort value.
        /// </summary>
        public bool DOutClearBit(int index)
        {
            bool succeeded = SendAndRecieveWrapped(CommandList.DOutPortClear, index);
            // Raised whether or not the send succeeded, so a refresh is requested even after a
            // failed command.
            CommunicatorInterface.PropertyList[Axis].IORefreshRequired = true;

            return succeeded;
        }

        /// <summary>
        /// Same shape as DOutClearBit but with the set command; the index is passed through
        /// unchecked.
        /// </summary>
        public bool DOutSetBit(int index)
        {
            bool succeeded = 
            SendAndRecieveWrapped(CommandList.DOutPortSet, index);
            CommunicatorInterface.PropertyList[Axis].IORefreshRequired = true;

            return succeeded;
        }

        /// <summary>
        /// Toggle variant; the resulting port state is not computed here and is left to the refresh
        /// that IORefreshRequired requests.
        /// </summary>
        public bool DOutToggleBit(int index)
        {
            bool succeeded = SendAndRecieveWrapped(CommandList.DOutPortToggle, index);
            CommunicatorInterface.PropertyList[Axis].IORefreshRequired = true;

            return succeeded;
        }

        /// <summary>
        /// Per-analog-input filter values, sized from NumOfAIn plus one; the other AIn arrays below
        /// follow the same build-on-first-read pattern.
        /// </summary>
        public intArray AInFilt
        {
            get
            {
                if (_AInFilt == null)
                {
                    _AInFilt = new intArray(eIOSetting.AInFilt, CommunicatorInterface.PropertyList[Axis].NumOfAIn + 1);
                    _AInFilt.setIOPropertySettingArrayEvent += new SetIOPropertySettingArrayEvent((sender, e) =>
                    {
                        if (SendAndRecieveWrapped(CommandList.SetAInFilt, e.value, e.index))
                        {
                            CommunicatorInterface.PropertyList[Axis].SetIOPropertySettingArray(eIOSetting.AInFilt, e.value, e.index);
                        }
                    });
                    _AInFilt.getIOPropertySettingArrayEvent += new GetIOPropertySettingArrayEvent((sender, e) => CommunicatorInterface.PropertyList[Axis].IOSettingsArray[e.eIOSetting][e.index]);
                }
                return _AInFilt;
            }
            set
            {
                for (int i = 1; i < value.array.Length; i++)
                    if (SendAndRecieveWrapped(CommandList.SetAInFilt, value.array[i], i))
                    {
                        CommunicatorInterface.PropertyList[Axis].SetIOPropertySettingArray(eIOSetting.AInFilt, value.array[i], i);
                    }
            }
        }

        public intArray AInOffSet
        {
            get
            {
                if (_AInOffSet == null)
                {
                    // The setting key is AInOffset even though the property and field are spelled
                    // AInOffSet; the cache and command both use the key.
                    _AInOffSet = new intArray(eIOSetting.AInOffset, CommunicatorInterface.PropertyList[Axis].NumOfAIn + 1);
                    _AInOffSet.setIOPropertySettingArrayEvent += new SetIOPropertySettingArrayEvent((sender, e) =>
                    {
                        if (SendAndRecieveWrapped(CommandList.SetAInOffset, e.value, e.index))
                        {
                            CommunicatorInterface.PropertyList[Axis].SetIOPropertySettingArray(eIOSetting.AInOffset, e.value, e.index);
                        }
                    });
                    _AInOffSet.getIOPropertySettingArrayEvent += new GetIOPropertySettingArrayEvent((sender, e) => CommunicatorInterface.PropertyList[Axis].IOSettingsArray[e.eIOSetting][e.index]);
                }
                return _AInOffSet;
            }
            set
            {
                for (int i = 1; i < value.array.Length; i++)
                    if (SendAndRecieveWrapped(CommandList.SetAInOffset, value.array[i], i))
                    {
                        CommunicatorInterface.PropertyList[Axis].SetIOPropertySettingArray(eIOSetting.AInOffset, value.array[i], i);
                    }
            }
        }

        /// <summary>
        /// Per-input values sent with SetAInDB and cached under AInDB, one command per channel.
        /// </summary>
        public intArray AInDB
        {
            get
            {
                if (_AInDB == null)
                {
                    _AInDB = new intArray(eIOSetting.AInDB, CommunicatorInterface.PropertyList[Axis].NumOfAIn + 1);
                    _AInDB.setIOPropertySettingArrayEvent += new SetIOPropertySettingArrayEvent((sender, e) =>
                    {
                        if (SendAndRecieveWrapped(CommandList.SetAInDB, e.value, e.index))
                        {
                            CommunicatorInterface.PropertyList[Axis].SetIOPropertySettingArray(eIOSetting.AInDB, e.value, e.index);
                        }
                    });
                    _AInDB.getIOPropertySettingArrayEvent += new GetIOPropertySettingArrayEvent((sender, e) => CommunicatorInterface.PropertyList[Axis].IOSettingsArray[e.eIOSetting][e.index]);
                }
                return _AInDB;
            }
            set
            {
                for (int i = 1; i < value.array.Length; i++)
                    if (SendAndRecieveWrapped(CommandList.SetAInDB, value.array[i], i))
                    {
                        CommunicatorInterface.PropertyList[Axis].SetIOPropertySettingArray(eIOSetting.AInDB, value.array[i], i);
                    }
            }
        }

        /// <summary>
        /// Per-input gain values; a failed indexed write leaves the cached gain unchanged.
        /// </summary>
        public intArray AInGain
        {
            get
            {
                if (_AInGain == null)
                {
                    _AInGain = new intArray(eIOSetting.AInGain, CommunicatorInterface.PropertyList[Axis].NumOfAIn + 1);
                    _AInGain.setIOPropertySettingArrayEvent += new SetIOPropertySettingArrayEvent((sender, e) =>
                    {
                        if (SendAndRecieveWrapped(CommandList.SetAInGain, e.value, e.index))
                        {
                            CommunicatorInterface.PropertyList[Axis].SetIOPropertySettingArray(eIOSetting.AInGain, e.value, e.index);
                        }
                    });
                    _AInGain.getIOPropertySettingArrayEvent += new GetIOPropertySettingArrayEvent((sender, e) => CommunicatorInterface.PropertyList[Axis].IOSettingsArray[e.eIOSetting][e.index]);
                }
                return _AInGain;
            }
            set
            {
                for (int i = 1; i < value.array.Length; i++)
                    if (SendAndRecieveWrapped(CommandList.SetAInGain, value.array[i], i))
                    {
                        CommunicatorInterface.PropertyList[Axis].SetIOPropertySettingArray(eIOSetting.AInGain, value.array[i], i);
                    }
            }
        }

        /// <summary>
        /// Per-input analog modes; SetAnalogInputInCurrentForceMode at the end of the class writes
        /// through this array.
        /// </summary>
        public intArray AInMode
        {
            get
            {
                if (_AInMode == null)
                {
                    _AInMode = new intArray(eIOSetting.AInMode, CommunicatorInterface.PropertyList[Axis].NumOfAIn + 1);
                    _AInMode.setIOPropertySettingArrayEvent += new SetIOPropertySettingArrayEvent((sender, e) =>
                    {
                        if (SendAndRecieveWrapped(CommandList.SetAInMode, e.value, e.index))
                        {
                            CommunicatorInterface.PropertyList[Axis].SetIOPropertySettingArray(eIOSetting.AInMode, e.value, e.index);
                        }
                    });
                    _AInMode.getIOPropertySettingArrayEvent += new GetIOPropertySettingArrayEvent((sender, e) => CommunicatorInterface.PropertyList[Axis].IOSettingsArray[e.eIOSetting][e.index]);
                }
                return _AInMode;
            }
            set
            {
                for (int i = 1; i < value.array.Length; i++)
                    if (SendAndRecieveWrapped(CommandList.SetAInMode, value.array[i], i))
                    {
                        CommunicatorInterface.PropertyList[Axis].SetIOPropertySettingArray(eIOSetting.AInMode, value.array[i], i);
                    }
            }
        }

        /// <summary>
        /// Builds a fresh four-element array on every read from four separate status fields, so its
        /// length stays 4 whatever NumOfAIn is, it is 0-based (element 0 holds AInPort_1) unlike
        /// the intArray properties, and writing into the returned array changes nothing.
        /// </summary>
        public int[] AInPort => 
            new int[]{ CommunicatorInterface.PropertyList[Axis].Statuses.AInPort_1,
                        CommunicatorInterface.PropertyList[Axis].Statuses.AInPort_2,
                        CommunicatorInterface.PropertyList[Axis].Statuses.AInPort_3,
                        CommunicatorInterface.PropertyList[Axis].Statuses.AInPort_4};

        /// <summary>
        /// Per-analog-output offsets, sized from NumOfAOut plus one; AOutShifts, AOutMode and
        /// AOutPort below use the same sizing.
        /// </summary>
        public intArray AOutOffset
        {
            get
            {
                if (_AOutOffset == null)
                {
                    _AOutOffset = new intArray(eIOSetting.AOutOffset, CommunicatorInterface.PropertyList[Axis].NumOfAOut + 1);
                    _AOutOffset.setIOPropertySettingArrayEvent += new SetIOPropertySettingArrayEvent((sender, e) =>
                    {
                        if (SendAndRecieveWrapped(CommandList.SetAOutOffset, e.value, e.index))
                        {
                            CommunicatorInterface.PropertyList[Axis].SetIOPropertySettingArray(eIOSetting.AOutOffset, e.value, e.index);
                        }
                    });
                    _AOutOffset.getIOPropertySettingArrayEvent += new GetIOPropertySettingArrayEvent((sender, e) => CommunicatorInterface.PropertyList[Axis].IOSettingsArray[e.eIOSetting][e.index]);
                }
                return _AOutOffset;
            }
            set
            {
                for (int i = 1; i < value.array.Length; i++)
                    if (SendAndRecieveWrapped(CommandList.SetAOutOffset, value.array[i], i))
                    {
                        CommunicatorInterface.PropertyList[Axis].SetIOPropertySettingArray(eIOSetting.AOutOffset, value.array[i], i);
                    }
            }
        }

        /// <summary>
        /// Per-output shift values, sent and cached one channel at a time.
        /// </summary>
        public intArray AOutShifts
        {
            get
            {
                if (_AOutShifts == null)
                {
                    _AOutShifts = new intArray(eIOSetting.AOutShifts, CommunicatorInterface.PropertyList[Axis].NumOfAOut + 1);
                    _AOutShifts.setIOPropertySettingArrayEvent += new SetIOPropertySettingArrayEvent((sender, e) =>
                    {
                        if (SendAndRecieveWrapped(CommandList.SetAOutShifts, e.value, e.index))
                        {
                            CommunicatorInterface.PropertyList[Axis].SetIOPropertySettingArray(eIOSetting.AOutShifts, e.value, e.index);
                        }
                    });
                    _AOutShifts.getIOPropertySettingArrayEvent += new GetIOPropertySettingArrayEvent((sender, e) => CommunicatorInterface.PropertyList[Axis].IOSettingsArray[e.eIOSetting][e.index]);
                }
                return _AOutShifts;
            }
            set
            {
                for (int i = 1; i < value.array.Length; i++)
                    if (SendAndRecieveWrapped(CommandList.SetAOutShifts, value.array[i], i))
                    {
                        CommunicatorInterface.PropertyList[Axis].SetIOPropertySettingArray(eIOSetting.AOutShifts, value.array[i], i);
                    }
            }
        }

        public intArray AOutMode
        {
            get
            {
                if (_AOutMode == null)
                {
                    _AOutMode = new intArray(eIOSetting.AOutMode, CommunicatorInterface.PropertyList[Axis].NumOfAOut + 1);
                    _AOutMode.setIOPropertySettingArrayEvent += new SetIOPropertySettingArrayEvent((sender, e) =>
                    {
                        if (SendAndRecieveWrapped(CommandList.SetAOutMode, e.value, e.index))
                        {
                            CommunicatorInterface.PropertyList[Axis].SetIOPropertySettingArray(eIOSetting.AOutMode, e.value, e.index);
                        }
                    });
                    _AOutMode.getIOPropertySettingArrayEvent += new GetIOPropertySettingArrayEvent((sender, e) => CommunicatorInterface.PropertyList[Axis].IOSettingsArray[e.eIOSetting][e.index]);
                }
                return _AOutMode;
            }
            set
            {
                for (int i = 1; i < value.array.Length; i++)
                    if (SendAndRecieveWrapped(CommandList.SetAOutMode, value.array[i], i))
                    {
                        CommunicatorInterface.PropertyList[Axis].SetIOPropertySettingArray(eIOSetting.AOutMode, value.array[i], i);
                    }
            }
        }

        /// <summary>
        /// Per-output analog values whose send command depends on SetAnalogOutputOpenLoop at the
        /// time of each write.
        /// </summary>
        public intArray AOutPort
        {
            get
            {
                if (_AOutPort == null)
                {
                    _AOutPort = new intArray(eIOSetting.AOutPort, CommunicatorInterface.PropertyList[Axis].NumOfAOut + 1);
                    _AOutPort.setIOPropertySettingArrayEvent += new SetIOPropertySettingArrayEvent((sender, e) =>
                    {
                        // With SetAnalogOutputOpenLoop on, the value goes out as the open-loop
                        // current instead.
                        if (SendAndRecieveWrapped(SetAnalogOutputOpenLoop ? CommandList.SetAOutPort_OpenLoop : CommandList.SetAOutPort, e.value, e.index))
                        {
                            CommunicatorInterface.PropertyList[Axis].SetIOPropertySettingArray(eIOSetting.AOutPort, e.value, e.index);
                        }
                    });
                    _AOutPort.getIOPropertySettingArrayEvent += new GetIOPropertySettingArrayEvent((sender, e) => CommunicatorInterface.PropertyList[Axis].IOSettingsArray[e.eIOSetting][e.index]);
                }
                return _AOutPort;
            }
            set
            {
                for (int i = 1; i < value.array.Length; i++)
                    if (SendAndRecieveWrapped(SetAnalogOutputOpenLoop ? CommandList.SetAOutPort_OpenLoop : CommandList.SetAOutPort, value.array[i], i))
                    {
                        // The cache entry is stored under AOutPort whichever of the two commands
                        // was sent.
                        CommunicatorInterface.PropertyList[Axis].SetIOPropertySettingArray(eIOSetting.AOutPort, value.array[i], i);
                    }
            }
        }

        /// <summary>
        /// Scalar bidirectional configuration; same send-then-cache rule as the other scalar
        /// settings.
        /// </summary>
        public int BiDirConfig
        {
            get => CommunicatorInterface.PropertyList[Axis].IOSettings[eIOSetting.BiDirConfig];
            set
            {
                if (SendAndRecieveWrapped(CommandList.SetBiDirConfig, value))
                    CommunicatorInterface.PropertyList[Axis].SetIOPropertySetting(eIOSetting.BiDirConfig, value);
            }
        }


        /// <summary>
        /// Utility function that can be used when in force mode. This allows for set point to be set on the driver directly. 
        /// </summary>
        /// <param name="analInNum">Analog input number for force mode. This is a value of 1 - 4.</param>
        /// <param name="analInMode">There are three modes of the analog inputs.  The analog input can be configured to be overall torque (2), positive torque only (3), or negative torque only(4).</param>
        /// <returns>True if set was successful, false in unsussessful.</returns>
        public bool SetAnalogInputInCurrentForceMode(int analInNum, int analInMode)
        {
            // Channel must lie in 1 to NumOfAIn; e.g. with NumOfAIn = 4, inputs 0 and 5 both
            // return false before any command is sent.
            if (analInNum <= 0 || analInNum > CommunicatorInterface.PropertyList[Axis].NumOfAIn)
                return false;
            // Only modes 2, 3 and 4 pass; any other value returns false without a device write.
            if (analInMode < 2 || analInMode > 4)
                return false;

            // Reading AInMode builds the array on first use, and this assignment goes through that
            // intArray rather than sending SetAInMode directly.
            AInMode[analInNum] = analInMode;
            // True here means the input's mode now stands at the one asked for.
            return AInMode[analInNum] == analInMode;
        }
    }
}
