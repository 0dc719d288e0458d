/*
 * Holds a cache of controller settings, one dictionary per settings group, plus the status data in
 * Statuses. The constructor sizes the I/O arrays from mnemonic metadata in CommAPI and seeds every
 * enum member of each single-value group with 0. Each group has a refresh flag that starts true;
 * every Set method raises its group's flag before storing the value, and each flag getter returns
 * true once and clears itself, so whichever code checks the flag consumes the request. Reset
 * raises every flag and zeroes part of the cached values.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using AAComm;
using AAComm.Shared;
using AAComm.Services;

namespace RalleRio
{
    /// <summary>
    /// Class that implements the backup values from the controller for
    /// all the product property items.
    /// </summary>
    internal class InternalProperty
    {
        /// <summary>
        /// Mnemonic names looked up in CommAPI; each lookup uses their upper-cased form.
        /// </summary>
        private const string _DInMode = "DInMode";
        private const string _DOutMode = "DOutMode";
        private const string _AInMode = "AInMode";
        private const string _AOutMode = "AOutMode";
        private const string _DInLogHigh = "DInLogHigh";

        /// <summary>
        /// Highest array index each I/O kind reports; the arrays built from them get one more
        /// element so that index is usable, e.g. MaxArrayIndex 8 gives a 9-element array with
        /// indexes 0 to 8.
        /// </summary>
        public readonly int NumOfDIn;
        public readonly int NumOfDOut;
        public readonly int NumOfAIn;
        public readonly int NumOfAOut;
        public readonly int NumOfDInHigh;

        /// <summary>
        /// Returns the appropriate real world number (integer only)
        /// of "who" that is not necessarily the same as the max array index,
        /// but the maximum value for the last index.
        /// making sure that the max value of [2^n -1] is treated equal to [2^n]
        /// </summary>
        /// <param name="mnemonic">Integer value to get, usually min-max mnemonics</param>
        /// <returns>Number of items</returns>
        public static int GetNumByMaxValue(CommAPI CommApi, string mnemonic)
        {
            // check if it exist
            if (!CommApi.MessagesContainer.MnemonicToData.ContainsKey(mnemonic.ToUpper()))
                return 0;

            // The result is log2(MaxValue + 1) truncated toward zero, so MaxValue 300 gives
            // log2(301) ≈ 8.23 and thus 8, and MaxValue 0 gives 0; Math.Max keeps any negative
            // result at 0. A missing mnemonic has already returned 0 above.
            MessageData data = CommApi.MessagesContainer.MnemonicToData[mnemonic.ToUpper()];
            return Math.Max((int)Math.Log(data.MaxValue + 1d, 2), 0);
        }

        // Single Axis
        public Dictionary<eAxisSetting, int> SASettings = new Dictionary<eAxisSetting, int>();
        // I/O
        public Dictionary<eIOSetting, int> IOSettings = new Dictionary<eIOSetting, int>();
        // Group
        public Dictionary<eGroupSetting, int> GroupSettings = new Dictionary<eGroupSetting, int>();
        // Events
        public Dictionary<eEventSetting, int> EventSettings = new Dictionary<eEventSetting, int>();
        // CiSlaves
        public Dictionary<eCiSlaveSetting, int> CiSlaveSettings = new Dictionary<eCiSlaveSetting, int>();
        // I/O Arrays
        public Dictionary<eIOSetting, int[]> IOSettingsArray = new Dictionary<eIOSetting, int[]>();
        // CiSlave Arrays
        public Dictionary<eCiSlaveSetting, int[]> CiSlaveSettingsArray = new Dictionary<eCiSlaveSetting, int[]>();
        // Force Current
        public Dictionary<eForceCurrentSetting, int> ForceCurrentSetting = new Dictionary<eForceCurrentSetting, int>();
        // Force Current Array
        public Dictionary<eForceCurrentArraySetting, int[]> ForceCurrentArraySetting = new Dictionary<eForceCurrentArraySetting, int[]>();
        // User PWM
        public Dictionary<eUserPWMSetting, int> UserPWMSetting = new Dictionary<eUserPWMSetting, int>();
        // Error Map
        public Dictionary<eErrMapSetting, int> ErrMapSetting = new Dictionary<eErrMapSetting, int>();
        // Gantry
        public Dictionary<eGantrySetting, int> GantrySetting = new Dictionary<eGantrySetting, int>();

        public AllStatAxisData Statuses;

        /// <summary>
        /// All flags start true, so the first check of each group after construction reports that a
        /// refresh is needed.
        /// </summary>
        private bool _SARefreshRequired = true;
        private bool _IORefreshRequired = true;
        private bool _GroupRefreshRequired = true;
        private bool _EventRefreshRequired = true;
        private bool _CiSlaveRefreshRequired = true;
        private bool _ForceCurrentParametersRefreshRequired = true;
        private bool _UserPWMRefreshRequired = true;
        private bool _ErrMapRefreshRequired = true;
        private bool _GantryRefreshRequired = true;

        public InternalProperty(CommAPI CommApi)
        {
            // These four lookups are not guarded by ContainsKey as GetNumByMaxValue is, so each of
            // these mnemonics has to be present in MnemonicToData.
            NumOfDIn = CommApi.MessagesContainer.MnemonicToData[_DInMode.ToUpper()].MaxArrayIndex;
            NumOfDOut = CommApi.MessagesContainer.MnemonicToData[_DOutMode.ToUpper()].MaxArrayIndex;
            NumOfAIn = CommApi.MessagesContainer.MnemonicToData[_AInMode.ToUpper()].MaxArrayIndex;
            NumOfAOut = CommApi.MessagesContainer.MnemonicToData[_AOutMode.ToUpper()].MaxArrayIndex;
            NumOfDInHigh = GetNumByMaxValue(CommApi, _DInLogHigh);

            // Every enum member gets an entry of 0, so reading any setting before the first
            // refresh finds a key instead of throwing.
            foreach (eAxisSetting eAS in Enum.GetValues(typeof(eAxisSetting)))
                SASettings.Add(eAS, 0);

            foreach (eIOSetting eIO in Enum.GetValues(typeof(eIOSetting)))
                IOSettings.Add(eIO, 0);

            foreach (eGroupSetting eGS in Enum.GetValues(typeof(eGroupSetting)))
                GroupSettings.Add(eGS, 0);

            foreach (eEventSetting eES in Enum.GetValues(typeof(eEventSetting)))
                EventSettings.Add(eES, 0);

            foreach (eCiSlaveSetting eCS in Enum.GetValues(typeof(eCiSlaveSetting)))
                CiSlaveSettings.Add(eCS, 0);

            foreach (eForceCurrentSetting eFCS in Enum.GetValues(typeof(eForceCurrentSetting)))
                ForceCurrentSetting.Add(eFCS, 0);

            foreach (eUserPWMSetting eUPS in Enum.GetValues(typeof(eUserPWMSetting)))
                UserPWMSetting.Add(eUPS, 0);

            foreach(eErrMapSetting eErrMap in Enum.GetValues(typeof(eErrMapSetting)))
                ErrMapSetting.Add(eErrMap, 0);

            foreach (eGantrySetting eGS in Enum.GetValues(typeof(eGantrySetting)))
                GantrySetting.Add(eGS, 0);

            // Arrays exist for only these twelve I/O settings, each sized count+1 so the index
            // equal to the count is valid.
            IOSettingsArray.Add(eIOSetting.DInMode, new int[NumOfDIn + 1]);
            IOSettingsArray.Add(eIOSetting.DOutMode, new int[NumOfDOut + 1]);
            IOSettingsArray.Add(eIOSetting.DOutSelect, new int[NumOfDOut + 1]);
            IOSettingsArray.Add(eIOSetting.AInMode, new int[NumOfAIn + 1]);
            IOSettingsArray.Add(eIOSetting.AInFilt, new int[NumOfAIn + 1]);
            IOSettingsArray.Add(eIOSetting.AInOffset, new int[NumOfAIn + 1]);
            IOSettingsArray.Add(eIOSetting.AInDB, new int[NumOfAIn + 1]);
            IOSettingsArray.Add(eIOSetting.AInGain, new int[NumOfAIn + 1]);
            IOSettingsArray.Add(eIOSetting.AOutOffset, new int[NumOfAOut + 1]);
            IOSettingsArray.Add(eIOSetting.AOutShifts, new int[NumOfAOut + 1]);
            IOSettingsArray.Add(eIOSetting.AOutMode, new int[NumOfAOut + 1]);
            IOSettingsArray.Add(eIOSetting.AOutPort, new int[NumOfAOut + 1]);
            
            // Fixed sizes of 8 status entries and 20 identity entries, independent of the mnemonic
            // metadata.
            CiSlaveSettingsArray.Add(eCiSlaveSetting.CiStatus, new int[8]);
            CiSlaveSettingsArray.Add(eCiSlaveSetting.CiIdentity, new int[20]);

            // Each force/current table has 21 entries, indexes 0 to 20.
            ForceCurrentArraySetting.Add(eForceCurrentArraySetting.mCurrCmdSlope, new int[21]);
            ForceCurrentArraySetting.Add(eForceCurrentArraySetting.mCurrCmdHTime, new int[21]);
            ForceCurrentArraySetting.Add(eForceCurrentArraySetting.mCurrCmdVal, new int[21]);
            ForceCurrentArraySetting.Add(eForceCurrentArraySetting.mForceCurrSlope, new int[21]);
            ForceCurrentArraySetting.Add(eForceCurrentArraySetting.mForceCmdHTime, new int[21]);
            ForceCurrentArraySetting.Add(eForceCurrentArraySetting.mForceCmdVal, new int[21]);
        }

        /// <summary>
        /// Forcibly resets all properties. Think refresh
        /// </summary>
        public void Reset()
        {
            // Every group is flagged, so each one is re-read at the next refresh.
            _SARefreshRequired = true;
            _IORefreshRequired = true;
            _GroupRefreshRequired = true;
            _EventRefreshRequired = true;
            _ForceCurrentParametersRefreshRequired = true;
            _CiSlaveRefreshRequired = true;
            _UserPWMRefreshRequired = true;
            _ErrMapRefreshRequired = true;
            _GantryRefreshRequired = true;

            // Only the single-value SA, IO, Group, CiSlave and UserPWM groups are zeroed; Event,
            // ForceCurrent, ErrMap and Gantry values and all array dictionaries keep their
            // contents. ToDictionary builds new dictionary objects with the same keys, so a
            // reference taken to an old dictionary before Reset still sees the old values.
            SASettings = SASettings.ToDictionary(p => p.Key, p => 0);
            IOSettings = IOSettings.ToDictionary(p => p.Key, p => 0);
            GroupSettings = GroupSettings.ToDictionary(p => p.Key, p => 0);
            CiSlaveSettings = CiSlaveSettings.ToDictionary(p => p.Key, p => 0);
            UserPWMSetting = UserPWMSetting.ToDictionary(p => p.Key, p => 0);
        }

        /// <summary>
        /// Test-and-clear: the first read after the flag is raised returns true and lowers it, and
        /// later reads return false until a setter or Reset raises it again. Reading it only to
        /// inspect it therefore consumes the pending refresh.
        /// </summary>
        public bool SARefreshRequired
        {
            get
            {
                if (_SARefreshRequired)
                {
                    _SARefreshRequired = false;
                    return true;
                }
                else
                    return false;
            }
            set
            {
                _SARefreshRequired = value;
            }
        }

        /// <summary>
        /// Same read-once behaviour as SARefreshRequired, applied to the I/O group.
        /// </summary>
        public bool IORefreshRequired
        {
            get
            {
                if (_IORefreshRequired)
                {
                    _IORefreshRequired = false;
                    return true;
                }
                else
                    return false;
            }
            set
            {
                _IORefreshRequired = value;
            }
        }

        public bool GroupRefreshRequired
        {
            get
            {
                if (_GroupRefreshRequired)
                {
                    _GroupRefreshRequired = false;
                    return true;
                }
                else
                    return false;
            }
            set
            {
                _GroupRefreshRequired = value;
            }
        }

        public bool EventRefreshRequired
        {
            get
            {
                if (_EventRefreshRequired)
                {
                    _EventRefreshRequired = false;
                    return true;
                }
                else
                    return false;
            }
            set
            {
                _EventRefreshRequired = value;
            }
        }

        public bool CiSlaveRefreshRequired
        {
            get
            {
                if (_CiSlaveRefreshRequired)
                {
                    _CiSlaveRefreshRequired = false;
                    return true;
                }
                else
                    return false;
            }
            set
            {
                _CiSlaveRefreshRequired = value;
            }
        }

        public bool ForceCurrentParametersRefreshRequired
        {
            get
            {
                if (_ForceCurrentParametersRefreshRequired)
                {
                    _ForceCurrentParametersRefreshRequired = false;
                    return true;
                }
                else
                    return false;

            }
            set
            {
                _ForceCurrentParametersRefreshRequired = value;
            }
        }

        public bool UserPWMRefreshRequired
        {
            get
            {
                if (_UserPWMRefreshRequired)
                {
                    _UserPWMRefreshRequired = false;
                    return true;
                }
                else
                    return false;
            }
            set
            {
                _UserPWMRefreshRequired = value;
            }
        }

        public bool ErrMapRefreshRequired
        {
            get
            {
                if (_ErrMapRefreshRequired)
                {
                    _ErrMapRefreshRequired = false;
                    return true;
                }
                else
                    return false;
            }
            set
            {
                _ErrMapRefreshRequired = value;
            }
        }

        public bool GantryRefreshRequired
        {
            get
            {
                if (_GantryRefreshRequired)
                {
                    _GantryRefreshRequired = false;
                    return true;
                }
                else
                    return false;
            }
            set
            {
                _GantryRefreshRequired = value;
            }
        }

        /// <summary>
        /// The flag is raised through the property setter, then the value is stored; assigning
        /// through the indexer also adds a key that was not seeded.
        /// </summary>
        public void SetSAPropertySetting(eAxisSetting e, int value)
        {
            SARefreshRequired = true;
            SASettings[e] = value;
        }

        public void SetIOPropertySetting(eIOSetting e, int value)
        {
            IORefreshRequired = true;
            IOSettings[e] = value;
        }

        /// <summary>
        /// The index is not checked: outside the array's bounds, e.g. 20 for the 20-element
        /// CiIdentity array, it throws IndexOutOfRangeException, and an unregistered setting throws
        /// KeyNotFoundException.
        /// </summary>
        public void SetCiSlavePropertySettingArray(eCiSlaveSetting e, int value, int index)
        {
            CiSlaveRefreshRequired = true;
            CiSlaveSettingsArray[e][index] = value;
        }

        /// <summary>
        /// Same unchecked indexing; only the twelve I/O settings registered in the constructor have
        /// arrays.
        /// </summary>
        public void SetIOPropertySettingArray(eIOSetting e, int value, int index)
        {
            IORefreshRequired = true;
            IOSettingsArray[e][index] = value;
        }

        public void SetGroupPropertySetting(eGroupSetting e, int value)
        {
            GroupRefreshRequired = true;
            GroupSettings[e] = value;
        }

        /// <summary>
        /// Event values are left intact by Reset; only their flag is raised there.
        /// </summary>
        public void SetEventSetting(eEventSetting e, int value)
        {
            EventRefreshRequired = true;
            EventSettings[e] = value;
        }

        /// <summary>
        /// Raises the CiSlave flag, which the array setter above shares, so either kind of write
        /// marks the whole group.
        /// </summary>
        public void SetCiSlavePropertySetting(eCiSlaveSetting e, int value)
        {
            CiSlaveRefreshRequired = true;
            CiSlaveSettings[e] = value;
        }

        public void SetUserPWMSetting(eUserPWMSetting e, int value)
        {
            UserPWMRefreshRequired = true;
            UserPWMSetting[e] = value;
        }

        public void SetErrMapSetting(eErrMapSetting e, int value)
        {
            ErrMapRefreshRequired = true;
            ErrMapSetting[e] = value;
        }

        /// <summary>
        /// Gantry values are not zeroed by Reset, so a value stored here survives it while the flag
        /// is raised again.
        /// </summary>
        public void SetGantrySetting(eGantrySetting e, int value)
        {
            GantryRefreshRequired = true;
            GantrySetting[e] = value;
        }
    }
}
