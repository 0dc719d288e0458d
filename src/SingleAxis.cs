/*
 * Gives one controller axis a property-and-method interface backed by the per-axis cache
 * `CommunicatorInterface.PropertyList[Axis]`. Most getters read that cache (settings tables or the
 * Statuses record) and send nothing; a few, such as LockSrc and the gantry values, query the
 * controller on every read. Setters send a command through SendAndRecieveWrapped and write the
 * cache only when that call returns true. Grouped controller commands take several values at once,
 * so each group setter sends its new value together with the cached values of its siblings. The
 * bulk table helpers build semicolon-joined raw queries and split replies on '>'. Motion methods
 * send the move, then call AllStatUpdate.
 */
using System;
using System.Linq;

using AAComm;
using AAComm.Services;
using System.Runtime.InteropServices;

namespace RalleRio
{
    /// <summary>
    /// Each instance serves one axis; every cache access is keyed as `PropertyList[this.Axis]`, and
    /// the bulk queries prefix each element name with the axis's string form.
    /// </summary>
    class SingleAxis: Node, ISingleAxis
    {
       /// <summary>
       /// Allocates the six 21-element profile arrays. ForceCurr_SetCurrCmdSource and
       /// ForceCurr_SetForceCmdSource fill slots 1..20 from caller input and send all 21 slots,
       /// including slot 0, as one multi-element command each.
       /// </summary>
       public SingleAxis(AxisRef axis, CommunicatorInterface communicatorInterface) : base(axis, communicatorInterface)
        {
            this.CurrCmdSlope = new int[21];
            this.CurrCmdHTime = new int[21];
            this.CurrCmdVal = new int[21];

            this.ForceCurrSlope = new int[21];
            this.ForceCmdHTime = new int[21];
            this.ForceCmdVal = new int[21];
        }

        #region Class Properties

        /// <summary>
        /// The getter returns the cached SASettings entry and sends nothing. The setter sends
        /// SetSpeed and stores the value through SetSAPropertySetting only when the send returns
        /// true, so a rejected value leaves the old cached speed in place.
        /// </summary>
        public int Speed
        {
            get
            {
                return this.CommunicatorInterface.PropertyList[this.Axis].SASettings[eAxisSetting.Speed];
            }
            set
            {
                if (SendAndRecieveWrapped(CommandList.SetSpeed, value))
                    this.CommunicatorInterface.PropertyList[this.Axis].SetSAPropertySetting(eAxisSetting.Speed, value);
            }
        }

        /// <summary>
        /// Accel and Decel work like Speed. The move methods also write these same cache slots
        /// directly through UpdateInternalMotionProfile, so the getter may return a value that was
        /// given to a single move rather than one set here.
        /// </summary>
        public int Accel
        {
            get
            {
                return this.CommunicatorInterface.PropertyList[this.Axis].SASettings[eAxisSetting.Accel];
            }
            set
            {
                if (SendAndRecieveWrapped(CommandList.SetAccel, value))
                    this.CommunicatorInterface.PropertyList[this.Axis].SetSAPropertySetting(eAxisSetting.Accel, value);
            }
        }

        public int Decel
        {
            get
            {
                return this.CommunicatorInterface.PropertyList[this.Axis].SASettings[eAxisSetting.Decel];
            }
            set
            {
                if (SendAndRecieveWrapped(CommandList.SetDecel, value))
                    this.CommunicatorInterface.PropertyList[this.Axis].SetSAPropertySetting(eAxisSetting.Decel, value);
            }
        }

        /// <summary>
        /// The value is stored under the eAxisSetting.EmrgDec key. The emergency deceleration
        /// passed to Home goes out with the homing command only and does not change this cache
        /// entry.
        /// </summary>
        public int EmrgDecel 
        { 
            get 
            {
                return this.CommunicatorInterface.PropertyList[this.Axis].SASettings[eAxisSetting.EmrgDec];
            }
            set
            {
                if (SendAndRecieveWrapped(CommandList.SetEmrgDecel, value))
                    this.CommunicatorInterface.PropertyList[this.Axis].SetSAPropertySetting(eAxisSetting.EmrgDec, value);
            }
        }

        /// <summary>
        /// The smoothing factor is sent with SetSmoothFactor but cached under the eAxisSetting.Jerk
        /// key, so code reading the settings table directly must use Jerk.
        /// </summary>
        public int SmoothFact
        {
            get
            {
                return this.CommunicatorInterface.PropertyList[this.Axis].SASettings[eAxisSetting.Jerk];
            }
            set
            {
                if (SendAndRecieveWrapped(CommandList.SetSmoothFactor, value))
                    this.CommunicatorInterface.PropertyList[this.Axis].SetSAPropertySetting(eAxisSetting.Jerk, value);
            }
        }

        public int MotorType
        {
            get
            {
                return this.CommunicatorInterface.PropertyList[this.Axis].SASettings[eAxisSetting.MotorType];
            }
            set
            {
                if (SendAndRecieveWrapped(CommandList.SetMotorType, value))
                    this.CommunicatorInterface.PropertyList[this.Axis].SetSAPropertySetting(eAxisSetting.MotorType, value);
            }
        }

        /// <summary>
        /// MoveAbs reads this cached mode to decide whether to switch to PTP. MoveRelRepetitive,
        /// MoveAbsRepetitive and Jog write the cache slot directly without sending SetMotionMode,
        /// so the cached mode can change without this setter running.
        /// </summary>
        public int MotionMode
        {
            get
            {
                return this.CommunicatorInterface.PropertyList[this.Axis].SASettings[eAxisSetting.MotionMode];
            }
            set
            {
                if (SendAndRecieveWrapped(CommandList.SetMotionMode, value))
                    this.CommunicatorInterface.PropertyList[this.Axis].SetSAPropertySetting(eAxisSetting.MotionMode, value);
            }
        }

        public int InTargetTol
        {
            get
            {
                return this.CommunicatorInterface.PropertyList[this.Axis].SASettings[eAxisSetting.InTargetTol];
            }
            set
            {
                if (SendAndRecieveWrapped(CommandList.SetInTargetTol, value))
                    this.CommunicatorInterface.PropertyList[this.Axis].SetSAPropertySetting(eAxisSetting.InTargetTol, value);
            }
        }

        public int InTargetTime
        {
            get
            {
                return this.CommunicatorInterface.PropertyList[this.Axis].SASettings[eAxisSetting.InTargetTime];
            }
            set
            {
                if (SendAndRecieveWrapped(CommandList.SetInTargetTime, value))
                    this.CommunicatorInterface.PropertyList[this.Axis].SetSAPropertySetting(eAxisSetting.InTargetTime, value);
            }
        }

        /// <summary>
        /// MaxVel and MaxAcc are read-only views of the cached settings table; no command in this
        /// class writes them.
        /// </summary>
        public int MaxVel
        {
            get
            {
                return this.CommunicatorInterface.PropertyList[this.Axis].SASettings[eAxisSetting.MaxVel];
            }
        }

        public int MaxAcc
        {
            get
            {
                return this.CommunicatorInterface.PropertyList[this.Axis].SASettings[eAxisSetting.MaxAcc];
            }
        }

        /// <summary>
        /// This getter and the other Statuses-backed getters below read the last stored status
        /// record. They send no command, so their values change only when that record is refreshed
        /// elsewhere, for example during the AllStatUpdate calls made by the move methods.
        /// </summary>
        public int Pos
        {
            get
            {
                return this.CommunicatorInterface.PropertyList[this.Axis].Statuses.Pos;
            }
        }

        public int PosRef
        {
            get
            {
                return this.CommunicatorInterface.PropertyList[this.Axis].Statuses.PosRef;
            }
        }

        public int dPosRef
        {
            get
            {
                return this.CommunicatorInterface.PropertyList[this.Axis].Statuses.dPosRef;
            }
        }

        /// <summary>
        /// Builds a new four-element array on each read. It is zero-based: index 0 holds Vel_1 and
        /// index 3 holds Vel_4. UserParam and the Map* arrays are one-based by contrast.
        /// </summary>
        public int[] Vel
        {
            get 
            {
                int[] Val = { this.CommunicatorInterface.PropertyList[this.Axis].Statuses.Vel_1, this.CommunicatorInterface.PropertyList[this.Axis].Statuses.Vel_2, this.CommunicatorInterface.PropertyList[this.Axis].Statuses.Vel_3, this.CommunicatorInterface.PropertyList[this.Axis].Statuses.Vel_4 };
                return Val;
            }
        }

        public int VelRef
        {
            get
            {
                return this.CommunicatorInterface.PropertyList[this.Axis].Statuses.VelRef;
            }
        }

        public int CommutationStatus
        {
            get
            {
                return this.CommunicatorInterface.PropertyList[this.Axis].Statuses.ComtStatus_1;
            }
        }

        public int MotionStat
        {
            get
            {
                return this.CommunicatorInterface.PropertyList[this.Axis].Statuses.MotionStat;
            }
        }

        public int HomingStat
        {
            get
            {
                return this.CommunicatorInterface.PropertyList[this.Axis].Statuses.HomingStat;
            }
        }

        public int ConFlt
        {
            get
            {
                return this.CommunicatorInterface.PropertyList[this.Axis].Statuses.ConFlt;
            }
        }

        /// <summary>
        /// Translates the cached ConFlt code into text through the ControllerErrorInterpreter
        /// singleton. The text reflects the same stored status as ConFlt, so both change together.
        /// </summary>
        public string ConFaultMsg
        {
            get
            {
                return ControllerErrorInterpreter.Instance.GetErrorDescriptionByCode(this.CommunicatorInterface.PropertyList[this.Axis].Statuses.ConFlt);
            }
        }

        public int MotionReason
        {
            get
            {
                return this.CommunicatorInterface.PropertyList[this.Axis].Statuses.MotionReason;
            }
        }

        public int MotorOnStatus
        {
            get
            {
                return this.CommunicatorInterface.PropertyList[this.Axis].Statuses.MotorOn;
            }
        }

        /// <summary>
        /// Returns a zero-based five-element copy, where index 0 is FifoStatus_1. Changing the
        /// array does not affect the cache.
        /// </summary>
        public int[] FifoStatus
        {
            get
            {
                int[] Val = new int[5] { this.CommunicatorInterface.PropertyList[this.Axis].Statuses.FifoStatus_1, this.CommunicatorInterface.PropertyList[this.Axis].Statuses.FifoStatus_2, this.CommunicatorInterface.PropertyList[this.Axis].Statuses.FifoStatus_3, this.CommunicatorInterface.PropertyList[this.Axis].Statuses.FifoStatus_4, this.CommunicatorInterface.PropertyList[this.Axis].Statuses.FifoStatus_5 };
                return Val;
            }
        }

        /// <summary>
        /// Returns a zero-based three-element copy, where index 0 is MotionSamples_1.
        /// </summary>
        public int[] MotionSamples
        {
            get
            {
                int[] Val = new int[3] { this.CommunicatorInterface.PropertyList[this.Axis].Statuses.MotionSamples_1, this.CommunicatorInterface.PropertyList[this.Axis].Statuses.MotionSamples_2, this.CommunicatorInterface.PropertyList[this.Axis].Statuses.MotionSamples_3 };
                return Val;
            }
        }

        public int Ia
        {
            get
            {
                return this.CommunicatorInterface.PropertyList[this.Axis].Statuses.Ia;
            }
        }

        public int Ib
        {
            get
            {
                return this.CommunicatorInterface.PropertyList[this.Axis].Statuses.Ib;
            }
        }

        public int Id
        {
            get
            {
                return this.CommunicatorInterface.PropertyList[this.Axis].Statuses.Id;
            }
        }

        public int Iq
        {
            get
            {
                return this.CommunicatorInterface.PropertyList[this.Axis].Statuses.Iq;
            }
        }

        public int Va
        {
            get
            {
                return this.CommunicatorInterface.PropertyList[this.Axis].Statuses.Va;
            }
        }

        public int Vb
        {
            get
            {
                return this.CommunicatorInterface.PropertyList[this.Axis].Statuses.Vb;
            }
        }

        public int Vc
        {
            get
            {
                return this.CommunicatorInterface.PropertyList[this.Axis].Statuses.Vc;
            }
        }

        /// <summary>
        /// Reads the same Statuses.MotorCurr field as the MotorCurr property further down, so both
        /// always return the same value.
        /// </summary>
        public int MotorCurrent
        {
            get
            {
                return this.CommunicatorInterface.PropertyList[this.Axis].Statuses.MotorCurr;
            }
        }

        public int LimitStat
        {
            get
            {
                return this.CommunicatorInterface.PropertyList[this.Axis].Statuses.LimitStat;
            }
        }

        public int PosErr
        {
            get
            {
                return this.CommunicatorInterface.PropertyList[this.Axis].Statuses.PosErr;
            }
        }

        public int VelErr
        {
            get
            {
                return this.CommunicatorInterface.PropertyList[this.Axis].Statuses.VelErr;
            }
        }

        public int StatReg
        {
            get
            {
                return this.CommunicatorInterface.PropertyList[this.Axis].Statuses.StatReg;
            }
        }

        public int InTargetStat
        {
            get
            {
                return this.CommunicatorInterface.PropertyList[this.Axis].Statuses.InTargetStat;
            }
        }

        public int InjectType
        {
            get
            {
                return this.CommunicatorInterface.PropertyList[this.Axis].Statuses.InjectType;
            }
        }

        public int ScheduleSet
        {
            get
            {
                return this.CommunicatorInterface.PropertyList[this.Axis].Statuses.ScheduleSet;
            }
        }

        /// <summary>
        /// The I/O counts are read from the PropertyList entry itself rather than from Statuses,
        /// and no setter here changes them.
        /// </summary>
        public int NumOfDIn
        {
            get
            {
                return this.CommunicatorInterface.PropertyList[this.Axis].NumOfDIn;
            }
        }

        public int NumOfDOut
        {
            get
            {
                return this.CommunicatorInterface.PropertyList[this.Axis].NumOfDOut;
            }
        }

        public int NumOfAIn
        {
            get
            {
                return this.CommunicatorInterface.PropertyList[this.Axis].NumOfAIn;
            }
        }

        public int NumOfAOut
        {
            get
            {
                return this.CommunicatorInterface.PropertyList[this.Axis].NumOfAOut;
            }
        }

        /// <summary>
        /// Unlike the settings setters, this one writes straight into the Statuses record after a
        /// successful SetLockEn. A later status refresh can overwrite the value.
        /// </summary>
        public int LockEn
        {
            get
            {
                return this.CommunicatorInterface.PropertyList[this.Axis].Statuses.LockEn;
            }
            set
            {
                if (SendAndRecieveWrapped(CommandList.SetLockEn, value))
                    this.CommunicatorInterface.PropertyList[this.Axis].Statuses.LockEn = value;
            }
        }

        public int LockCntr
        {
            get
            {
                return this.CommunicatorInterface.PropertyList[this.Axis].Statuses.LockCntr;
            }
        }

        public int LockVal
        {
            get
            {
                return this.CommunicatorInterface.PropertyList[this.Axis].Statuses.LockVal;
            }
        }

        /// <summary>
        /// The getter queries the controller on every read instead of using the cache. It returns 0
        /// when the call fails, so 0 also stands for a failed read. A non-numeric reply makes
        /// int.Parse throw. The setter sends SetLockSrc and caches nothing.
        /// </summary>
        public int LockSrc
        {
            get
            {
                string result;
                if (SendAndRecieveWrapped(CommandList.GetLockSrc, out result))
                    return int.Parse(result);
                return 0;
            }

            set
            {
                SendAndRecieveWrapped(CommandList.SetLockSrc, value);
            }
        }

        /// <summary>
        /// Reads one lock value table entry from the controller. It returns the sentinel -100 when
        /// the call fails. int.Parse throws on a reply that is not an integer.
        /// </summary>
        public int GetLockValTable(int tableindex)
        {
            string result;
            if (SendAndRecieveWrapped(CommandList.GetLockValTable, out result, tableindex))
                return int.Parse(result);
            return -100;
        }

        /// <summary>
        /// Accepts only ranges inside entries 1..100: length at most 100, startindex at least 1 and
        /// startindex+length at most 101. For example, startindex 98 with length 3 passes (101),
        /// while startindex 99 with length 3 gives 102 and returns null without sending anything.
        /// </summary>
        public int[] GetMultiLockValTable(int startindex, int length)
        {
            
            if (length <= 100 && startindex > 0 && startindex + length <= 101)
            {
                string query = "";
                string response = "";
                int[] values = new int[length];
                for (int i = 0; i < length; i++)
                {
                    // Every element except the last ends with ';'. For startindex 5 and length 2
                    // the query is "<axis>LockValTable[5];<axis>LockValTable[6]".
                    if (i == length - 1)
                    {
                        query += string.Format("{0}LockValTable[{1}]", Axis, startindex + i);
                    }
                    else
                    {
                        query += string.Format("{0}LockValTable[{1}];", Axis, startindex + i);
                    }

                }

                // The whole range goes out as one SendBulkRawCmd request. A failed call returns
                // null rather than a partial array.
                if (SendAndRecieveWrapped(CommandList.SendBulkRawCmd, out response, query))
                {
                    // The reply carries one value per queried entry, separated by '>'. A reply
                    // containing more pieces than length would overrun values, and a
                    // non-numeric piece throws from Convert.ToInt32.
                    string[] vs = response.Split('>');
                    for (int i = 0; i < vs.Length; i++)
                        values[i] = Convert.ToInt32(vs[i]);
                    return values;
                }
                else
                    return null;
            }
            else 
                return null;
        }

        /// <summary>
        /// Returns a six-element one-based array: index n holds UserParam_n for n = 1..5, and index
        /// 0 always stays 0.
        /// </summary>
        public int[] UserParam
        {
            get
            {
                int[] UserParamList = new int[6];
                UserParamList[1] = this.CommunicatorInterface.PropertyList[this.Axis].Statuses.UserParam_1;
                UserParamList[2] = this.CommunicatorInterface.PropertyList[this.Axis].Statuses.UserParam_2;
                UserParamList[3] = this.CommunicatorInterface.PropertyList[this.Axis].Statuses.UserParam_3;
                UserParamList[4] = this.CommunicatorInterface.PropertyList[this.Axis].Statuses.UserParam_4;
                UserParamList[5] = this.CommunicatorInterface.PropertyList[this.Axis].Statuses.UserParam_5;
                return UserParamList;
            }
        }

        /// <summary>
        /// Reads a single user parameter from the controller and returns -100 when the call fails,
        /// like GetLockValTable.
        /// </summary>
        public int GetUserParam(int tableindex)
        {
            string result;
            if (SendAndRecieveWrapped(CommandList.GetUserParam, out result, tableindex))
                return int.Parse(result);
            return -100;
        }

        /// <summary>
        /// Uses the same query and reply handling as GetMultiLockValTable, with the range limited
        /// to entries 1..50. For example, startindex 48 with length 3 gives 51 and passes, while
        /// startindex 49 with length 3 returns null.
        /// </summary>
        public int[] GetMultiUserParam(int startindex, int length)
        {

            if (length <= 50 && startindex > 0 && startindex + length <= 51)
            {
                string query = "";
                string response = "";
                int[] values = new int[length];

                for (int i = 0; i < length; i++)
                {
                    if (i == length - 1)
                    {
                        query += string.Format("{0}UserParam[{1}]", Axis, startindex + i);
                    }
                    else
                    {
                        query += string.Format("{0}UserParam[{1}];", Axis, startindex + i);
                    }

                }

                if (SendAndRecieveWrapped(CommandList.SendBulkRawCmd, out response, query))
                {
                    // The reply is split on '>' into one value per queried entry, parsed in the
                    // order the entries were queried.
                    string[] vs = response.Split('>');
                    for (int i = 0; i < vs.Length; i++)
                        values[i] = Convert.ToInt32(vs[i]);
                    return values;
                }
                else
                    return null;
            }
            else
                return null;
        }

        /// <summary>
        /// Both the send and AllStatUpdate must succeed for true. Because || short-circuits,
        /// AllStatUpdate is skipped when the send fails.
        /// </summary>
        public bool SetUserParam(int index, int value)
        {
            if (!SendAndRecieveWrapped(CommandList.SetUserParam, index, value) || !AllStatUpdate())
                return false;
            return true;
        }


        /// <summary>
        /// Writes consecutive user parameters in one raw command. The range limits are the same as
        /// GetMultiUserParam (1..50). A null table throws at table.Length. For startindex 3 and
        /// table {7, 8} the query is "&lt;axis&gt;UserParam[3]=7;&lt;axis&gt;UserParam[4]=8".
        /// </summary>
        public bool SetMultiUserParam(int startindex, int[] table)
        {
            
            int length = table.Length;

            
            if (length <= 50 && startindex > 0 && startindex + length <= 51)
            {
                string query = "";

                for (int i = 0; i < length; i++)
                {
                    if (i == length - 1)
                    {
                        query += string.Format("{0}UserParam[{1}]={2}", Axis, startindex + i, table[i]);
                    }
                    else
                    {
                        query += string.Format("{0}UserParam[{1}]={2};", Axis, startindex + i, table[i]);
                    }

                }

                // The result depends only on the send. No cache entry is updated and no status
                // refresh follows, unlike SetUserParam.
                if (SendAndRecieveWrapped(CommandList.SendBulkRawCmd, query))
                {
                    return true;
                }
                else
                    return false;

            }
            return false;

        }

        /// <summary>
        /// SetUserPWM carries all three PWM values, so this setter sends the new first value with
        /// the cached UserPWM_2 and UserPWMDiv. On success it writes the cache entry and raises
        /// UserPWMRefreshRequired.
        /// </summary>
        public int UserPWM_1
        { 
            get
            { 
                return this.CommunicatorInterface.PropertyList[this.Axis].UserPWMSetting[eUserPWMSetting.UserPWM1];
            }
            set
            {
                if(SendAndRecieveWrapped(CommandList.SetUserPWM, value, this.UserPWM_2, this.UserPWMDiv))
                {
                    this.CommunicatorInterface.PropertyList[this.Axis].UserPWMSetting[eUserPWMSetting.UserPWM1] = value;
                    this.CommunicatorInterface.PropertyList[this.Axis].UserPWMRefreshRequired = true;
                }

            }
        }

        /// <summary>
        /// Sends the cached UserPWM_1 and UserPWMDiv around the new second value, keeping the
        /// positional order of SetUserPWM.
        /// </summary>
        public int UserPWM_2
        {
            get
            {
                return this.CommunicatorInterface.PropertyList[this.Axis].UserPWMSetting[eUserPWMSetting.UserPWM2];
            }
            set
            {
                if (SendAndRecieveWrapped(CommandList.SetUserPWM, this.UserPWM_1, value, this.UserPWMDiv))
                {
                    this.CommunicatorInterface.PropertyList[this.Axis].UserPWMSetting[eUserPWMSetting.UserPWM2] = value;
                    this.CommunicatorInterface.PropertyList[this.Axis].UserPWMRefreshRequired = true;
                }
            }
        }

        /// <summary>
        /// Sends both cached PWM values with the new divider. If the cached values differ from the
        /// controller's, this send also overwrites the controller's PWM values with them.
        /// </summary>
        public int UserPWMDiv
        {
            get
            {
                return this.CommunicatorInterface.PropertyList[this.Axis].UserPWMSetting[eUserPWMSetting.UserPWMDiv];
            }
            set
            {
                if (SendAndRecieveWrapped(CommandList.SetUserPWM, this.UserPWM_1, this.UserPWM_2, value))
                {
                    this.CommunicatorInterface.PropertyList[this.Axis].UserPWMSetting[eUserPWMSetting.UserPWMDiv] = value;
                    this.CommunicatorInterface.PropertyList[this.Axis].UserPWMRefreshRequired = true;
                }
                    
            }
        }

        /// <summary>
        /// The getter returns a one-based four-element array with slot 0 set to 0. The setter
        /// expects the same layout and ignores value[0].
        /// </summary>
        public int[] MapEncoder
        {
            get
            {
                int[] MapEncoderList = new int[4];
                MapEncoderList[1] = this.CommunicatorInterface.PropertyList[this.Axis].ErrMapSetting[eErrMapSetting.MapEncoder1];
                MapEncoderList[2] = this.CommunicatorInterface.PropertyList[this.Axis].ErrMapSetting[eErrMapSetting.MapEncoder2];
                MapEncoderList[3] = this.CommunicatorInterface.PropertyList[this.Axis].ErrMapSetting[eErrMapSetting.MapEncoder3];
                return MapEncoderList;
            }
            set
            {
                int[] MapEncoderList = this.MapEncoder;
                // length is value.Length - 1 capped at 3. A four-element value copies 3 slots; a
                // two-element value gives Min(3, 1) = 1 and copies only slot 1. A one-element
                // value copies nothing and resends the cached values. An empty value gives -1, and
                // Array.Copy throws.
                int length = Math.Min(3, value.Length - 1);
                // Copies value[1..3] into slots 1..3. The cache updates below read the merged
                // slots, so a shorter value array keeps the current settings of the slots it lacks.
                Array.Copy(value, 1, MapEncoderList, 1, length);
                // Slots 1..3 are sent as MapEncoder[1..3] in one multi-element command.
                var queries = MapEncoderList.Skip(1).Select(x => x.ToString()).ToArray();

                // The cache is written only when both the send and AllStatUpdate succeed. Because
                // && short-circuits, AllStatUpdate is skipped after a failed send.
                if (SendAndRecieveWrapped(CommandList.SetMapEncoder, queries) && AllStatUpdate())
                {
                    this.CommunicatorInterface.PropertyList[this.Axis].SetErrMapSetting(eErrMapSetting.MapEncoder1, MapEncoderList[1]);
                    this.CommunicatorInterface.PropertyList[this.Axis].SetErrMapSetting(eErrMapSetting.MapEncoder2, MapEncoderList[2]);
                    this.CommunicatorInterface.PropertyList[this.Axis].SetErrMapSetting(eErrMapSetting.MapEncoder3, MapEncoderList[3]);
                }
            }
        }

        /// <summary>
        /// Follows the MapEncoder pattern with the MapLength1..3 keys and the SetMapLength command:
        /// a one-based getter and a merge-then-send setter.
        /// </summary>
        public int[] MapLength
        {
            get
            {
                int[] MapLengthList = new int[4];
                MapLengthList[1] = this.CommunicatorInterface.PropertyList[this.Axis].ErrMapSetting[eErrMapSetting.MapLength1];
                MapLengthList[2] = this.CommunicatorInterface.PropertyList[this.Axis].ErrMapSetting[eErrMapSetting.MapLength2];
                MapLengthList[3] = this.CommunicatorInterface.PropertyList[this.Axis].ErrMapSetting[eErrMapSetting.MapLength3];
                return MapLengthList;
            }
            set
            {
                int[] MapLengthList = this.MapLength;
                // For example, value {0, 40, 60} gives length Min(3, 2) = 2. Slots 1 and 2 become
                // 40 and 60, slot 3 keeps its cached value, and all three go out as one command.
                int length = Math.Min(3, value.Length - 1);
                Array.Copy(value, 1, MapLengthList, 1, length);
                var queries = MapLengthList.Skip(1).Select(x => x.ToString()).ToArray();

                if (SendAndRecieveWrapped(CommandList.SetMapLength, queries) && AllStatUpdate())
                {
                    this.CommunicatorInterface.PropertyList[this.Axis].SetErrMapSetting(eErrMapSetting.MapLength1, MapLengthList[1]);
                    this.CommunicatorInterface.PropertyList[this.Axis].SetErrMapSetting(eErrMapSetting.MapLength2, MapLengthList[2]);
                    this.CommunicatorInterface.PropertyList[this.Axis].SetErrMapSetting(eErrMapSetting.MapLength3, MapLengthList[3]);
                }
            }
        }

        /// <summary>
        /// Same merge-then-send pattern as MapEncoder, using the MapPosGap1..3 keys and the
        /// SetMapPosGap command.
        /// </summary>
        public int[] MapPosGap
        {
            get
            {
                int[] MapPosGapList = new int[4];
                MapPosGapList[1] = this.CommunicatorInterface.PropertyList[this.Axis].ErrMapSetting[eErrMapSetting.MapPosGap1];
                MapPosGapList[2] = this.CommunicatorInterface.PropertyList[this.Axis].ErrMapSetting[eErrMapSetting.MapPosGap2];
                MapPosGapList[3] = this.CommunicatorInterface.PropertyList[this.Axis].ErrMapSetting[eErrMapSetting.MapPosGap3];
                return MapPosGapList;
            }
            set
            {
                int[] MapPosGapList = this.MapPosGap;
                int length = Math.Min(3, value.Length - 1);
                Array.Copy(value, 1, MapPosGapList, 1, length);
                var queries = MapPosGapList.Skip(1).Select(x => x.ToString()).ToArray();

                if (SendAndRecieveWrapped(CommandList.SetMapPosGap, queries) && AllStatUpdate())
                {
                    this.CommunicatorInterface.PropertyList[this.Axis].SetErrMapSetting(eErrMapSetting.MapPosGap1, MapPosGapList[1]);
                    this.CommunicatorInterface.PropertyList[this.Axis].SetErrMapSetting(eErrMapSetting.MapPosGap2, MapPosGapList[2]);
                    this.CommunicatorInterface.PropertyList[this.Axis].SetErrMapSetting(eErrMapSetting.MapPosGap3, MapPosGapList[3]);
                }
            }
        }
        
        /// <summary>
        /// The cache is written only when the send and the following AllStatUpdate both succeed.
        /// </summary>
        public int MapStartIndex
        {
            get
            {
                return this.CommunicatorInterface.PropertyList[this.Axis].ErrMapSetting[eErrMapSetting.MapStartIndex];
            }
            set
            {
                if (SendAndRecieveWrapped(CommandList.SetMapStartIndex, value) && AllStatUpdate())
                    this.CommunicatorInterface.PropertyList[this.Axis].SetErrMapSetting(eErrMapSetting.MapStartIndex, value);
            }
        }

        /// <summary>
        /// Same one-based, merge-then-send pattern as MapEncoder, using the MapStartPos1..3 keys.
        /// </summary>
        public int[] MapStartPos
        {
            get
            {
                int[] MapStartPosList = new int[4];
                MapStartPosList[1] = this.CommunicatorInterface.PropertyList[this.Axis].ErrMapSetting[eErrMapSetting.MapStartPos1];
                MapStartPosList[2] = this.CommunicatorInterface.PropertyList[this.Axis].ErrMapSetting[eErrMapSetting.MapStartPos2];
                MapStartPosList[3] = this.CommunicatorInterface.PropertyList[this.Axis].ErrMapSetting[eErrMapSetting.MapStartPos3];
                return MapStartPosList;
            }
            set
            {
                int[] MapStartPosList = this.MapStartPos;
                int length = Math.Min(3, value.Length - 1);
                Array.Copy(value, 1, MapStartPosList, 1, length);
                var queries = MapStartPosList.Skip(1).Select(x => x.ToString()).ToArray();

                if (SendAndRecieveWrapped(CommandList.SetMapStartPos, queries) && AllStatUpdate())
                {
                    this.CommunicatorInterface.PropertyList[this.Axis].SetErrMapSetting(eErrMapSetting.MapStartPos1, MapStartPosList[1]);
                    this.CommunicatorInterface.PropertyList[this.Axis].SetErrMapSetting(eErrMapSetting.MapStartPos2, MapStartPosList[2]);
                    this.CommunicatorInterface.PropertyList[this.Axis].SetErrMapSetting(eErrMapSetting.MapStartPos3, MapStartPosList[3]);
                }
            }
        }

        /// <summary>
        /// Like MapStartIndex, the cache changes only after both the send and AllStatUpdate
        /// succeed.
        /// </summary>
        public int MapType
        {
            get
            {
                return this.CommunicatorInterface.PropertyList[this.Axis].ErrMapSetting[eErrMapSetting.MapType];
            }
            set
            {
                if (SendAndRecieveWrapped(CommandList.SetMapType, value) && AllStatUpdate())
                    this.CommunicatorInterface.PropertyList[this.Axis].SetErrMapSetting(eErrMapSetting.MapType, value);
            }
        }

        /// <summary>
        /// Writes a single MapTable entry. It neither updates a cache nor calls AllStatUpdate.
        /// </summary>
        public bool SetMapTable(int index, int value)
        {
            if (!SendAndRecieveWrapped(CommandList.SetMapTable, index, value))
                return false;
            return true;
        }

        /// <summary>
        /// Returns the controller's MapTable entry, or -100 when the call fails.
        /// </summary>
        public int GetMapTable(int tableindex)
        {
            string result;
            if (SendAndRecieveWrapped(CommandList.GetMapTable, out result, tableindex))
                return int.Parse(result);
            return -100;
        }

        /// <summary>
        /// Writes up to 3000 MapTable entries, starting at startindex and limited to indices
        /// 1..3000. For example, startindex 2990 with length 11 reaches 3001 and passes, while
        /// length 12 returns false. A null table throws at table.Length.
        /// </summary>
        public bool SetMultiMapTable(int startindex, int[] table)
        {

            int length = table.Length;


            if (length <= 3000 && startindex > 0 && startindex + length <= 3001)
            {
                string query = "";

                // Up to 100 entries go out as one semicolon-joined query, so a length of exactly
                // 100 also takes this branch.
                if (length < 101)
                {
                    for (int i = 0; i < length; i++)
                    {
                        if (i == length - 1)
                        {
                            query += string.Format("{0}MapTable[{1}]={2}", Axis, startindex + i, table[i]);
                        }
                        else
                        {
                            query += string.Format("{0}MapTable[{1}]={2};", Axis, startindex + i, table[i]);
                        }
                    }

                    if (!SendAndRecieveWrapped(CommandList.SendBulkRawCmd, query))
                    {              
                        return false;
                    }
                }
                else
                {
                    // chunkCount is length/100 rounded up. For length 250: (250+99)/100 = 3
                    // chunks, and lastChunkSize = 250 - 200 = 50. Chunk i writes table[100*i + j]
                    // to MapTable[startindex + 100*i + j]. For length 101 this gives 2 chunks, the
                    // last holding one entry.
                    int chunkCount = (length + 99) / 100;
                    int lastChunkSize = length - 100 * (chunkCount - 1);
                    for (int i = 0; i < chunkCount; ++i)
                    {
                        if (i == chunkCount-1)
                        {
                            // The last chunk holds lastChunkSize entries and builds on the query
                            // that was reset after the previous full chunk.
                            for (int j = 0; j < lastChunkSize; j++)
                            {
                                if (j == lastChunkSize - 1)
                                {
                                    query += string.Format("{0}MapTable[{1}]={2}", Axis, startindex + 100 * i + j, table[100 * i + j]);
                                }
                                else
                                {
                                    query += string.Format("{0}MapTable[{1}]={2};", Axis, startindex + 100 * i + j, table[100 * i + j]);
                                }

                            }
                            // When a chunk fails, the method returns false right away. Chunks
                            // already sent stay written on the controller.
                            if (!SendAndRecieveWrapped(CommandList.SendBulkRawCmd, query))
                                return false;

                        }
                        else
                        {
                            // A full chunk always has 100 entries. j == 99 is its last entry, so
                            // that entry gets no trailing ';'.
                            for (int j = 0; j < 100; j++)
                            {
                                
                                if (j == 99)
                                {
                                    query += string.Format("{0}MapTable[{1}]={2}", Axis, startindex + 100 * i + j, table[100 * i + j]);
                                }
                                else
                                {
                                    query += string.Format("{0}MapTable[{1}]={2};", Axis, startindex + 100 * i + j, table[100 * i + j]);
                                }

                            }
                            if (!SendAndRecieveWrapped(CommandList.SendBulkRawCmd, query))
                                return false;
                            //Need to initialize query string again.
                            query = "";
                        
                        }
                    }
                }

                // Reached only when every chunk, or the single query, was accepted.
                return true;

            }
            return false;

        }

        /// <summary>
        /// Chunked read that mirrors SetMultiMapTable. Chunk i fills values[100*i ..]. On any
        /// failure it returns null and discards the values already read.
        /// </summary>
        public int[] GetMultMapTable(int startindex, int length)
        {
            // Takes the same 1..3000 range as SetMultiMapTable. Out-of-range requests return null
            // without sending.
            if (length <= 3000 && startindex > 0 && startindex + length <= 3001)
            {
                string query = "";
                string response = "";
                int[] values = new int[length];

                // A request of 100 entries or fewer is read with one query, and the '>'-split
                // reply is written from values[0].
                if (length <101)
                {
                    for (int i = 0; i < length; i++)
                    {
                        if (i == length - 1)
                        {
                            query += string.Format("{0}MapTable[{1}]", Axis, startindex + i);
                        }
                        else
                        {
                            query += string.Format("{0}MapTable[{1}];", Axis, startindex + i);
                        }
                    }

                    if (!SendAndRecieveWrapped(CommandList.SendBulkRawCmd, out response, query))
                    {
                        return null;
                    }


                    // Reply pieces are stored by position, so the controller must answer in query
                    // order for values[k] to match MapTable[startindex + k].
                    string[] vs = response.Split('>');
                    for (int i = 0; i < vs.Length; i++)
                        values[i] = Convert.ToInt32(vs[i]);        
                }
                else
                {
                    // Uses the same chunk arithmetic as SetMultiMapTable. For length 230 there are
                    // 3 chunks; the last has 30 entries and fills values[200..229].
                    int chunkCount = (length + 99) / 100;
                    int lastChunkSize = length - 100 * (chunkCount - 1);
                    for (int i = 0; i < chunkCount; ++i)
                    {
                        if (i == chunkCount - 1)
                        {
                            for (int j = 0; j < lastChunkSize; j++)
                            {
                                if (j == lastChunkSize - 1)
                                {
                                    query += string.Format("{0}MapTable[{1}]", Axis, startindex + 100 * i + j);
                                }
                                else
                                {
                                    query += string.Format("{0}MapTable[{1}];", Axis, startindex + 100 * i + j);
                                }

                            }
                            if (!SendAndRecieveWrapped(CommandList.SendBulkRawCmd, out response, query))           
                                return null;

                            string[] vs = response.Split('>');
                            // The last chunk's reply pieces go to values[100*i + j], following on
                            // from the full chunks before it.
                            for (int j = 0; j < vs.Length; j++)
                                values[100 * i + j] = Convert.ToInt32(vs[j]);

                        }
                        else
                        {
                            for (int j = 0; j < 100; j++)
                            {

                                if (j == 99)
                                {
                                    query += string.Format("{0}MapTable[{1}]", Axis, startindex + 100 * i + j);
                                }
                                else
                                {
                                    query += string.Format("{0}MapTable[{1}];", Axis, startindex + 100 * i + j);
                                }

                            }
                            if (!SendAndRecieveWrapped(CommandList.SendBulkRawCmd, out response, query))
                                return null;
                            string[] vs = response.Split('>');
                            for (int j = 0; j < vs.Length; j++)
                                values[100 * i + j] = Convert.ToInt32(vs[j]);
                            //Need to initialize query string again.
                            query = "";

                        }
                    }
                }

                return values;

            }

            return null;

        }

    /// <summary>
    /// The getter queries GetGantryOn on every read and returns 0 when the call fails. The setter
    /// stores the value through SetGantrySetting, but no gantry getter here reads that cache, so
    /// reads always go to the controller.
    /// </summary>
    public int GantryOn
    {
            get
            {
                string result;
                if (SendAndRecieveWrapped(CommandList.GetGantryOn, out result))
                    return int.Parse(result);
                return 0;
            }
            set
            {
                if (SendAndRecieveWrapped(CommandList.SetGantryOn, value))
                    this.CommunicatorInterface.PropertyList[this.Axis].SetGantrySetting(eGantrySetting.GantryOn, value);
            }
        }

        /// <summary>
        /// Same pattern as GantryOn: a live query on get (0 on failure) and a cached write on a
        /// successful set.
        /// </summary>
        public int GantryAccFFW
        {
            get
            {
                string result;
                if (SendAndRecieveWrapped(CommandList.GetGantryAccFFW, out result))
                    return int.Parse(result);
                return 0;
            }
            set
            {
                if (SendAndRecieveWrapped(CommandList.SetGantryAccFFW, value))
                    this.CommunicatorInterface.PropertyList[this.Axis].SetGantrySetting(eGantrySetting.GantryAccFFW, value);
            }
        }

        public int GantryPosGain
        {
            get
            {
                string result;
                if (SendAndRecieveWrapped(CommandList.GetGantryPosGain, out result))
                    return int.Parse(result);
                return 0;
            }
            set
            {
                if (SendAndRecieveWrapped(CommandList.SetGantryPosGain, value))
                    this.CommunicatorInterface.PropertyList[this.Axis].SetGantrySetting(eGantrySetting.GantryPosGain, value);
            }
        }

        public int GantryVelGain
        {
            get
            {
                string result;
                if (SendAndRecieveWrapped(CommandList.GetGantryVelGain, out result))
                    return int.Parse(result);
                return 0;
            }
            set
            {
                if (SendAndRecieveWrapped(CommandList.SetGantryVelGain, value))
                    this.CommunicatorInterface.PropertyList[this.Axis].SetGantrySetting(eGantrySetting.GantryVelGain, value);
            }
        }

        public int GantryVelKi
        {
            get
            {
                string result;
                if (SendAndRecieveWrapped(CommandList.GetGantryVelKi, out result))
                    return int.Parse(result);
                return 0;
            }
            set
            {
                if (SendAndRecieveWrapped(CommandList.SetGantryVelKi, value))
                    this.CommunicatorInterface.PropertyList[this.Axis].SetGantrySetting(eGantrySetting.GantryVelKi, value);
            }
        }

        /// <summary>
        /// GantryFdbk and GantryOffset are read-only live queries. They return 0 when the call
        /// fails, and int.Parse throws on a non-numeric reply.
        /// </summary>
        public int GantryFdbk
        {
            get
            {
                string result;
                if (SendAndRecieveWrapped(CommandList.GetGantryFdbk, out result))
                    return int.Parse(result);
                return 0;
            }
        }

        public int GantryOffset
        {
            get
            {
                string result;
                if (SendAndRecieveWrapped(CommandList.GetGantryOffset, out result))
                    return int.Parse(result);
                return 0;
            }            
        }

        /// <summary>
        /// Same get/set pattern as the other gantry properties, using GetGantryYawRef and
        /// SetGantryYawRef.
        /// </summary>
        public int GantryYawRef
        {
            get
            {
                string result;
                if (SendAndRecieveWrapped(CommandList.GetGantryYawRef, out result))
                    return int.Parse(result);
                return 0;
            }
            set
            {
                if (SendAndRecieveWrapped(CommandList.SetGantryYawRef, value))
                    this.CommunicatorInterface.PropertyList[this.Axis].SetGantrySetting(eGantrySetting.GantryYawRef, value);
            }
        }

        /// <summary>
        /// The event status getters read the stored Statuses record and send nothing.
        /// </summary>
        public int EventOn
        {
            get
            {
                return this.CommunicatorInterface.PropertyList[this.Axis].Statuses.EventOn;                                
            }                
        }

        public int EventCntr
        {
            get
            {
                return this.CommunicatorInterface.PropertyList[this.Axis].Statuses.EventCntr;
            }            
        }

        public int EventNextPos
        {
            get
            {           
                return this.CommunicatorInterface.PropertyList[this.Axis].Statuses.EventNextPos;
            }            
        }

        /// <summary>
        /// Reads Statuses.EventOn, the same field as EventOn, so the two properties return the same
        /// value.
        /// </summary>
        public int EventStat
        {
            get
            {
                return this.CommunicatorInterface.PropertyList[this.Axis].Statuses.EventOn;
            }            
        }

        /// <summary>
        /// The getter reads the same stored field as EventCntr. The setter sends the EventCntr
        /// command and caches nothing, so the getter shows the new value only after the status
        /// record is refreshed.
        /// </summary>
        public int EventCounter
        {
            get
            {
                return this.CommunicatorInterface.PropertyList[this.Axis].Statuses.EventCntr;
            }
            set 
            {
                SendAndRecieveWrapped(CommandList.EventCntr, value);
            }
        }

        public int EventSelect
        {
            get
            {
                return this.CommunicatorInterface.PropertyList[this.Axis].Statuses.EventSelect;
            }            
        }

        /// <summary>
        /// Reads Statuses.EventNextPos, the same field as EventNextPos.
        /// </summary>
        public int EventNextPosition
        {
            get
            {
                return this.CommunicatorInterface.PropertyList[this.Axis].Statuses.EventNextPos;
            }            
        }

        /// <summary>
        /// EnableEvent and DisableEvent send argument-free commands and return the call's result.
        /// They do not touch the cached EventOn value.
        /// </summary>
        public bool EnableEvent()
        {
            return SendAndRecieveWrapped(CommandList.EventOn);   
        }
        public bool DisableEvent()
        {
            return SendAndRecieveWrapped(CommandList.EventOff);        
        }
        
        /// <summary>
        /// The event settings setters share one pattern: send, then on success write EventSettings
        /// through SetEventSetting and raise EventRefreshRequired.
        /// </summary>
        public int PulseWidth
        {
            get
            {
                return this.CommunicatorInterface.PropertyList[this.Axis].EventSettings[eEventSetting.PulseWidth];
            }
            set
            {
                if (SendAndRecieveWrapped(CommandList.SetPulseWidth, value))
                {
                    this.CommunicatorInterface.PropertyList[this.Axis].SetEventSetting(eEventSetting.PulseWidth, value);
                    this.CommunicatorInterface.PropertyList[this.Axis].EventRefreshRequired = true;
                }
            }
        }
        /// <summary>
        /// Same pattern as PulseWidth, using the SetEventType command.
        /// </summary>
        public int EventType
        {
            get
            {
                return this.CommunicatorInterface.PropertyList[this.Axis].EventSettings[eEventSetting.EventType];
            }
            set 
            {
                if (SendAndRecieveWrapped(CommandList.SetEventType, value))
                {
                    this.CommunicatorInterface.PropertyList[this.Axis].SetEventSetting(eEventSetting.EventType, value);
                    this.CommunicatorInterface.PropertyList[this.Axis].EventRefreshRequired = true;
                }
                    
            }          
        }
        public int EventBeginPosition
        {
            get
            {
                return this.CommunicatorInterface.PropertyList[this.Axis].EventSettings[eEventSetting.EventBeginPosition];
            }
            set
            {
                if (SendAndRecieveWrapped(CommandList.SetEventBeginPos, value))
                {
                    this.CommunicatorInterface.PropertyList[this.Axis].SetEventSetting(eEventSetting.EventBeginPosition, value);
                    this.CommunicatorInterface.PropertyList[this.Axis].EventRefreshRequired = true;
                }
            }            
        }
        public int EventEndPositon
        {            
            get
            {
                return this.CommunicatorInterface.PropertyList[this.Axis].EventSettings[eEventSetting.EventEndPositon];
            }
            set
            {
                if (SendAndRecieveWrapped(CommandList.SetEventEndPos, value))
                {
                    this.CommunicatorInterface.PropertyList[this.Axis].SetEventSetting(eEventSetting.EventEndPositon, value);
                    this.CommunicatorInterface.PropertyList[this.Axis].EventRefreshRequired = true;
                }
            }            
        }
        public int EventGap
        {
            get
            {
                return this.CommunicatorInterface.PropertyList[this.Axis].EventSettings[eEventSetting.EventGap];
            }
            set
            { 
                if(SendAndRecieveWrapped(CommandList.SetEventGap, value))
                { 
                    this.CommunicatorInterface.PropertyList[this.Axis].SetEventSetting(eEventSetting.EventGap, value);
                    this.CommunicatorInterface.PropertyList[this.Axis].EventRefreshRequired = true;
                }
            }            
        }

        /// <summary>
        /// SetEventSelect and the event table setters below pass their arguments straight to one
        /// command and return its result, without caching.
        /// </summary>
        public bool SetEventSelect(int selectEvent)
        { 
            return SendAndRecieveWrapped(CommandList.SelectEvent, selectEvent);    
        }

        public bool SetEventTableBeginIndex(int eventTableBeginIndex)
        {
            return SendAndRecieveWrapped(CommandList.SetEventTableBegIdx, eventTableBeginIndex);
        }

        public bool SetEventTableEndIndex(int eventTableEndIndex)
        {
            return SendAndRecieveWrapped(CommandList.SetEventTableEndIdx, eventTableEndIndex);        
        }

        /// <summary>
        /// Takes a table index and an event selector as two positional arguments of
        /// SetEventTableSelect. SetEventTableValue likewise sends an index and a position.
        /// </summary>
        public bool SetEventTableSelect(int tableIndex, int eventSelect)
        {
            return SendAndRecieveWrapped(CommandList.SetEventTableSelect, tableIndex, eventSelect);        
        }

        public bool SetEventTableValue(int tableIndex, int position)
        { 
            return SendAndRecieveWrapped(CommandList.SetEventTablePosition, tableIndex, position);        
        }
        /// <summary>
        /// Read-only. No method in this class writes the cached operation mode.
        /// </summary>
        public int OperationMode
        {
            get
            {
                return this.CommunicatorInterface.PropertyList[this.Axis].ForceCurrentSetting[eForceCurrentSetting.mOperationMode];
            }
        }

        /// <summary>
        /// Returns a one-based three-element array: index 0 is always 0, and indices 1 and 2 hold
        /// the two cached mode switch positions.
        /// </summary>
        public int[] ModeSwitchPos
        {
            get
            {
                int[] Val = { 0, this.CommunicatorInterface.PropertyList[this.Axis].ForceCurrentSetting[eForceCurrentSetting.mModeSwitchPos1], this.CommunicatorInterface.PropertyList[this.Axis].ForceCurrentSetting[eForceCurrentSetting.mModeSwitchPos2] };
                return Val;
            }
        }

        /// <summary>
        /// SetAutoSwitchPos carries both the flag and the threshold, so this setter sends the new
        /// flag with the cached PosPosTh. On success it writes the cache and raises
        /// ForceCurrentParametersRefreshRequired.
        /// </summary>
        public int PosPosFlag
        {
            get
            {
                return this.CommunicatorInterface.PropertyList[this.Axis].ForceCurrentSetting[eForceCurrentSetting.mPosPosFlag];
            }
            set
            {
                if (SendAndRecieveWrapped(CommandList.SetAutoSwitchPos, value, this.PosPosTh))
                {
                    this.CommunicatorInterface.PropertyList[this.Axis].ForceCurrentSetting[eForceCurrentSetting.mPosPosFlag] = value ;
                    this.CommunicatorInterface.PropertyList[this.Axis].ForceCurrentParametersRefreshRequired = true;
                }                    
            }
        }

        /// <summary>
        /// Sends the cached PosPosFlag first and the new threshold second, matching the argument
        /// order used by PosPosFlag.
        /// </summary>
        public int PosPosTh
        {
            get
            {
                return this.CommunicatorInterface.PropertyList[this.Axis].ForceCurrentSetting[eForceCurrentSetting.mPosPosTh];
            }
            set
            {
                if (SendAndRecieveWrapped(CommandList.SetAutoSwitchPos, this.PosPosFlag, value))
                {
                    this.CommunicatorInterface.PropertyList[this.Axis].ForceCurrentSetting[eForceCurrentSetting.mPosPosTh] = value;
                    this.CommunicatorInterface.PropertyList[this.Axis].ForceCurrentParametersRefreshRequired = true;
                }
            }
        }

        /// <summary>
        /// CurrGain and CurrKi form one SetCurrTunePI pair, in the order gain then Ki. Each setter
        /// sends its new value with the cached partner.
        /// </summary>
        public int CurrGain
        {
            get
            {
                return this.CommunicatorInterface.PropertyList[this.Axis].ForceCurrentSetting[eForceCurrentSetting.mCurrGain];
            }
            set
            {
                if(SendAndRecieveWrapped(CommandList.SetCurrTunePI, value, this.CurrKi))
                {
                    this.CommunicatorInterface.PropertyList[this.Axis].ForceCurrentSetting[eForceCurrentSetting.mCurrGain] = value;
                    this.CommunicatorInterface.PropertyList[this.Axis].ForceCurrentParametersRefreshRequired = true;
                }                    
            }
        }

        public int CurrKi
        {
            get
            {
                return this.CommunicatorInterface.PropertyList[this.Axis].ForceCurrentSetting[eForceCurrentSetting.mCurrKi];
            }
            set
            {
                if(SendAndRecieveWrapped(CommandList.SetCurrTunePI, this.CurrGain, value))
                {
                    this.CommunicatorInterface.PropertyList[this.Axis].ForceCurrentSetting[eForceCurrentSetting.mCurrKi] = value;
                    this.CommunicatorInterface.PropertyList[this.Axis].ForceCurrentParametersRefreshRequired = true;
                }
            }
        }

        public int CurrRef
        {
            get
            {
                return this.CommunicatorInterface.PropertyList[this.Axis].Statuses.CurrRef;
            }
        }

        public int MotorCurr
        {
            get
            {
                return this.CommunicatorInterface.PropertyList[this.Axis].Statuses.MotorCurr;
            }
        }

        /// <summary>
        /// SetCurrModeSWTrigSrc takes four values in the order PosErrTh, CurrTh, CurrThDir, AInTh.
        /// Each of the four setters keeps that order, replacing only its own slot with the new
        /// value.
        /// </summary>
        public int CurrPosErrTh
        {
            get
            {
                return this.CommunicatorInterface.PropertyList[this.Axis].ForceCurrentSetting[eForceCurrentSetting.mCurrPosErrTh];
            }
            set
            {
                if(SendAndRecieveWrapped(CommandList.SetCurrModeSWTrigSrc, value, this.CurrCurrTh, this.CurrCurrThDir, this.CurrAInTh))
                {
                    this.CommunicatorInterface.PropertyList[this.Axis].ForceCurrentSetting[eForceCurrentSetting.mCurrPosErrTh] = value;
                    this.CommunicatorInterface.PropertyList[this.Axis].ForceCurrentParametersRefreshRequired = true;
                }                    
            }
        }

        public int CurrCurrTh
        {
            get
            {
                return this.CommunicatorInterface.PropertyList[this.Axis].ForceCurrentSetting[eForceCurrentSetting.mCurrCurrTh];
            }
            set
            {
                if(SendAndRecieveWrapped(CommandList.SetCurrModeSWTrigSrc, this.CurrPosErrTh, value, this.CurrCurrThDir, this.CurrAInTh))
                {
                    this.CommunicatorInterface.PropertyList[this.Axis].ForceCurrentSetting[eForceCurrentSetting.mCurrCurrTh] = value;
                    this.CommunicatorInterface.PropertyList[this.Axis].ForceCurrentParametersRefreshRequired = true;
                }
            }
        }

        public int CurrCurrThDir
        {
            get
            {
                return this.CommunicatorInterface.PropertyList[this.Axis].ForceCurrentSetting[eForceCurrentSetting.mCurrCurrThDir];
            }
            set
            {
                if(SendAndRecieveWrapped(CommandList.SetCurrModeSWTrigSrc, this.CurrPosErrTh, this.CurrCurrTh, value, this.CurrAInTh))
                {
                    this.CommunicatorInterface.PropertyList[this.Axis].ForceCurrentSetting[eForceCurrentSetting.mCurrCurrThDir] = value;
                    this.CommunicatorInterface.PropertyList[this.Axis].ForceCurrentParametersRefreshRequired = true;
                }
            }
        }

        public int CurrAInTh
        {
            get
            {
                return this.CommunicatorInterface.PropertyList[this.Axis].ForceCurrentSetting[eForceCurrentSetting.mCurrAInTh];
            }
            set
            {
                if(SendAndRecieveWrapped(CommandList.SetCurrModeSWTrigSrc, this.CurrPosErrTh, this.CurrCurrTh, this.CurrCurrThDir, value))
                {
                    this.CommunicatorInterface.PropertyList[this.Axis].ForceCurrentSetting[eForceCurrentSetting.mCurrAInTh] = value;
                    this.CommunicatorInterface.PropertyList[this.Axis].ForceCurrentParametersRefreshRequired = true;
                }                    
            }
        }

        /// <summary>
        /// A single-value command. ForceCurr_SetCurrCmdSource calls this setter and then sends the
        /// cached source again.
        /// </summary>
        public int CurrCmdSrc
        {
            get
            {
                return this.CommunicatorInterface.PropertyList[this.Axis].ForceCurrentSetting[eForceCurrentSetting.mCurrCmdSrc];
            }
            set
            {
                if (SendAndRecieveWrapped(CommandList.SetCurrCmdSource, value))
                {
                    this.CommunicatorInterface.PropertyList[this.Axis].ForceCurrentSetting[eForceCurrentSetting.mCurrCmdSrc] = value;
                    this.CommunicatorInterface.PropertyList[this.Axis].ForceCurrentParametersRefreshRequired = true;
                }
            }
        }

        /// <summary>
        /// These three arrays are the buffers allocated in the constructor and filled by
        /// ForceCurr_SetCurrCmdSource. If a caller assigns a different array, that method sends the
        /// new array in full, whatever its length.
        /// </summary>
        public int[] CurrCmdSlope { get; set; }

        public int[] CurrCmdHTime { get; set; }

        public int[] CurrCmdVal { get; set; }

        /// <summary>
        /// SetSlowApproach takes its values in the order Pos, Dir, New, On. Each of the four
        /// setters sends the cached values of the other three in those positions.
        /// </summary>
        public int SpeedChgOn
        {
            get
            {
                return this.CommunicatorInterface.PropertyList[this.Axis].ForceCurrentSetting[eForceCurrentSetting.mSpeedChgOn];
            }
            set
            {
                if(SendAndRecieveWrapped(CommandList.SetSlowApproach, this.SpeedChgPos, this.SpeedChgDir, this.SpeedChgNew, value))
                {
                    this.CommunicatorInterface.PropertyList[this.Axis].ForceCurrentSetting[eForceCurrentSetting.mSpeedChgOn] = value;
                    this.CommunicatorInterface.PropertyList[this.Axis].ForceCurrentParametersRefreshRequired = true;
                }
            }
        }

        public int SpeedChgPos
        {
            get
            {
                return this.CommunicatorInterface.PropertyList[this.Axis].ForceCurrentSetting[eForceCurrentSetting.mSpeedChgPos];
            }
            set
            {
                if(SendAndRecieveWrapped(CommandList.SetSlowApproach, value, this.SpeedChgDir, this.SpeedChgNew, this.SpeedChgOn))
                {
                    this.CommunicatorInterface.PropertyList[this.Axis].ForceCurrentSetting[eForceCurrentSetting.mSpeedChgPos] = value;
                    this.CommunicatorInterface.PropertyList[this.Axis].ForceCurrentParametersRefreshRequired = true;
                }
            }
        }

        public int SpeedChgDir
        {
            get
            {
                return this.CommunicatorInterface.PropertyList[this.Axis].ForceCurrentSetting[eForceCurrentSetting.mSpeedChgDir];
            }
            set
            {
                if(SendAndRecieveWrapped(CommandList.SetSlowApproach, this.SpeedChgPos, value, this.SpeedChgNew, this.SpeedChgOn))
                {
                    this.CommunicatorInterface.PropertyList[this.Axis].ForceCurrentSetting[eForceCurrentSetting.mSpeedChgDir] = value;
                    this.CommunicatorInterface.PropertyList[this.Axis].ForceCurrentParametersRefreshRequired = true;
                }
            }
        }

        public int SpeedChgNew
        {
            get
            {
                return this.CommunicatorInterface.PropertyList[this.Axis].ForceCurrentSetting[eForceCurrentSetting.mSpeedChgNew];
            }
            set
            {
                if(SendAndRecieveWrapped(CommandList.SetSlowApproach, this.SpeedChgPos, this.SpeedChgDir, value, this.SpeedChgOn))
                {
                    this.CommunicatorInterface.PropertyList[this.Axis].ForceCurrentSetting[eForceCurrentSetting.mSpeedChgNew] = value;
                    this.CommunicatorInterface.PropertyList[this.Axis].ForceCurrentParametersRefreshRequired = true;
                }
            }
        }

        /// <summary>
        /// ForceRef, Force and ForceErr read the ForceCurrentSetting table, not Statuses, and
        /// nothing in this class writes them.
        /// </summary>
        public int ForceRef
        {
            get
            {
                return this.CommunicatorInterface.PropertyList[this.Axis].ForceCurrentSetting[eForceCurrentSetting.mForceRef];
            }
        }

        public int Force
        {
            get
            {
                return this.CommunicatorInterface.PropertyList[this.Axis].ForceCurrentSetting[eForceCurrentSetting.mForce];
            }
        }

        public int ForceErr
        {
            get
            {
                return this.CommunicatorInterface.PropertyList[this.Axis].ForceCurrentSetting[eForceCurrentSetting.mForceErr];
            }
        }

        /// <summary>
        /// SetForceTunePID takes five values in the order Gain, Ki, Kd, FFW, VelFFW. Each setter
        /// sends the new value in its slot and the cached values in the rest.
        /// </summary>
        public int ForceGain
        {
            get
            {
                return this.CommunicatorInterface.PropertyList[this.Axis].ForceCurrentSetting[eForceCurrentSetting.mForceGain];
            }
            set
            {
                if(SendAndRecieveWrapped(CommandList.SetForceTunePID, value, this.ForceKi, this.ForceKd, this.ForceFFW, this.ForceVelFFW))
                {
                    this.CommunicatorInterface.PropertyList[this.Axis].ForceCurrentSetting[eForceCurrentSetting.mForceGain] = value;
                    this.CommunicatorInterface.PropertyList[this.Axis].ForceCurrentParametersRefreshRequired = true;
                }
            }
        }

        public int ForceKi
        {
            get
            {
                return this.CommunicatorInterface.PropertyList[this.Axis].ForceCurrentSetting[eForceCurrentSetting.mForceKi];
            }
            set
            {
                if(SendAndRecieveWrapped(CommandList.SetForceTunePID, this.ForceGain, value, this.ForceKd, this.ForceFFW, this.ForceVelFFW))
                {
                    this.CommunicatorInterface.PropertyList[this.Axis].ForceCurrentSetting[eForceCurrentSetting.mForceKi] = value;
                    this.CommunicatorInterface.PropertyList[this.Axis].ForceCurrentParametersRefreshRequired = true;
                }
            }
        }

        public int ForceKd
        {
            get
            {
                return this.CommunicatorInterface.PropertyList[this.Axis].ForceCurrentSetting[eForceCurrentSetting.mForceKd];
            }
            set
            {
                if (SendAndRecieveWrapped(CommandList.SetForceTunePID, this.ForceGain, this.ForceKi, value, this.ForceFFW, this.ForceVelFFW))
                {
                    this.CommunicatorInterface.PropertyList[this.Axis].ForceCurrentSetting[eForceCurrentSetting.mForceKd] = value;
                    this.CommunicatorInterface.PropertyList[this.Axis].ForceCurrentParametersRefreshRequired = true;
                }
            }
        }

        public int ForceFFW
        {
            get
            {
                return this.CommunicatorInterface.PropertyList[this.Axis].ForceCurrentSetting[eForceCurrentSetting.mForceFFW];
            }
            set
            {
                if(SendAndRecieveWrapped(CommandList.SetForceTunePID, this.ForceGain, this.ForceKi, this.ForceKd, value, this.ForceVelFFW))
                {
                    this.CommunicatorInterface.PropertyList[this.Axis].ForceCurrentSetting[eForceCurrentSetting.mForceFFW] = value;
                    this.CommunicatorInterface.PropertyList[this.Axis].ForceCurrentParametersRefreshRequired = true;
                }
            }
        }

        public int ForceVelFFW
        {
            get
            {
                return this.CommunicatorInterface.PropertyList[this.Axis].ForceCurrentSetting[eForceCurrentSetting.mForceVelFFW];
            }
            set
            {
                if(SendAndRecieveWrapped(CommandList.SetForceTunePID, this.ForceGain, this.ForceKi, this.ForceKd, this.ForceFFW, value))
                {
                    this.CommunicatorInterface.PropertyList[this.Axis].ForceCurrentSetting[eForceCurrentSetting.mForceVelFFW] = value;
                    this.CommunicatorInterface.PropertyList[this.Axis].ForceCurrentParametersRefreshRequired = true;
                }
            }
        }

        /// <summary>
        /// SetForceRefFilt takes four values in the order RefFilt, MaxForceErr, MaxForceErrOL,
        /// RelFOn. This setter fills the last slot.
        /// </summary>
        public int ForceRelFOn
        {
            get
            {
                return this.CommunicatorInterface.PropertyList[this.Axis].ForceCurrentSetting[eForceCurrentSetting.mForceRelFOn];
            }
            set
            {
                if(SendAndRecieveWrapped(CommandList.SetForceRefFilt, this.ForceRefFilt, this.MaxForceErr, this.MaxForceErrOL, value))
                {
                    this.CommunicatorInterface.PropertyList[this.Axis].ForceCurrentSetting[eForceCurrentSetting.mForceRelFOn] = value;
                    this.CommunicatorInterface.PropertyList[this.Axis].ForceCurrentParametersRefreshRequired = true;
                }
            }
        }

        public int ForceRefFilt
        {
            get
            {
                return this.CommunicatorInterface.PropertyList[this.Axis].ForceCurrentSetting[eForceCurrentSetting.mForceRefFilt];
            }
            set
            {
                if(SendAndRecieveWrapped(CommandList.SetForceRefFilt, value, this.MaxForceErr, this.MaxForceErrOL, this.ForceRelFOn))
                {
                    this.CommunicatorInterface.PropertyList[this.Axis].ForceCurrentSetting[eForceCurrentSetting.mForceRefFilt] = value;
                    this.CommunicatorInterface.PropertyList[this.Axis].ForceCurrentParametersRefreshRequired = true;
                }
            }
        }

        public int MaxForceErr
        {
            get
            {
                return this.CommunicatorInterface.PropertyList[this.Axis].ForceCurrentSetting[eForceCurrentSetting.mMaxForceErr];
            }
            set
            {
                if(SendAndRecieveWrapped(CommandList.SetForceRefFilt, this.ForceRefFilt, value, this.MaxForceErrOL, this.ForceRelFOn))
                {
                    this.CommunicatorInterface.PropertyList[this.Axis].ForceCurrentSetting[eForceCurrentSetting.mMaxForceErr] = value;
                    this.CommunicatorInterface.PropertyList[this.Axis].ForceCurrentParametersRefreshRequired = true;
                }
            }
        }

        public int MaxForceErrOL
        {
            get
            {
                return this.CommunicatorInterface.PropertyList[this.Axis].ForceCurrentSetting[eForceCurrentSetting.mMaxForceErrOL];
            }
            set
            {
                if(SendAndRecieveWrapped(CommandList.SetForceRefFilt, this.ForceRefFilt, this.MaxForceErr, value, this.ForceRelFOn))
                {
                    this.CommunicatorInterface.PropertyList[this.Axis].ForceCurrentSetting[eForceCurrentSetting.mMaxForceErrOL] = value;
                    this.CommunicatorInterface.PropertyList[this.Axis].ForceCurrentParametersRefreshRequired = true;
                }
            }
        }

        /// <summary>
        /// ForcePosErrTh and ForceAInTh form one SetForceModeSWTrigSrc pair, in the order PosErrTh
        /// then AInTh.
        /// </summary>
        public int ForcePosErrTh
        {
            get
            {
                return this.CommunicatorInterface.PropertyList[this.Axis].ForceCurrentSetting[eForceCurrentSetting.mForcePosErrTh];
            }
            set
            {
                if(SendAndRecieveWrapped(CommandList.SetForceModeSWTrigSrc, value, this.ForceAInTh))
                {
                    this.CommunicatorInterface.PropertyList[this.Axis].ForceCurrentSetting[eForceCurrentSetting.mForcePosErrTh] = value;
                    this.CommunicatorInterface.PropertyList[this.Axis].ForceCurrentParametersRefreshRequired = true;
                }
            }
        }

        public int ForceAInTh
        {
            get
            {
                return this.CommunicatorInterface.PropertyList[this.Axis].ForceCurrentSetting[eForceCurrentSetting.mForceAInTh];
            }
            set
            {
                if(SendAndRecieveWrapped(CommandList.SetForceModeSWTrigSrc, this.ForcePosErrTh, value))
                {
                    this.CommunicatorInterface.PropertyList[this.Axis].ForceCurrentSetting[eForceCurrentSetting.mForceAInTh] = value;
                    this.CommunicatorInterface.PropertyList[this.Axis].ForceCurrentParametersRefreshRequired = true;
                }
            }
        }

        /// <summary>
        /// A single-value command, sent again from the cache by ForceCurr_SetForceCmdSource after
        /// it calls this setter.
        /// </summary>
        public int ForceCmdSrc
        {
            get
            {
                return this.CommunicatorInterface.PropertyList[this.Axis].ForceCurrentSetting[eForceCurrentSetting.mForceCmdSrc];
            }
            set
            {
                if (SendAndRecieveWrapped(CommandList.SetForceCmdSource, value))
                {
                    this.CommunicatorInterface.PropertyList[this.Axis].ForceCurrentSetting[eForceCurrentSetting.mForceCmdSrc] = value;
                    this.CommunicatorInterface.PropertyList[this.Axis].ForceCurrentParametersRefreshRequired = true;
                }
            }
        }

        /// <summary>
        /// These are the 21-slot force profile buffers filled by ForceCurr_SetForceCmdSource.
        /// Replacing an array changes what that method sends.
        /// </summary>
        public int[] ForceCurrSlope { get; set; }

        public int[] ForceCmdHTime { get; set; }

        public int[] ForceCmdVal { get; set; }
        #endregion

        #region Class Functions
        /// <summary>
        /// None of the homing parameters touches the cache. For example, isHomeToLimit true with
        /// isHomeToIndex false selects HomeToLimit, and both true selects HomeToLimitThenIndex.
        /// </summary>
        public bool Home(bool isHomeToLimit, bool isHomeToIndex, int velocity, uint acceleration, uint emergencydeceleration, int homeoffset, uint timeOut)
        {
            bool result;
            // Index-only and the fallback (neither limit nor index) both send HomeToIndex. The
            // timeout is multiplied by SampleRate, so 2 at a SampleRate of 1000 sends 2000.
            result = SendAndRecieveWrapped((isHomeToIndex && isHomeToLimit) ? CommandList.HomeToLimitThenIndex : (isHomeToIndex && !isHomeToLimit) ? CommandList.HomeToIndex : (!isHomeToIndex && isHomeToLimit) ? CommandList.HomeToLimit : CommandList.HomeToIndex, velocity, acceleration, emergencydeceleration, homeoffset, this.CommunicatorInterface.SampleRate*timeOut);
            // The non-short-circuit &= runs AllStatUpdate even when the homing command failed, and
            // the result is true only if both succeed.
            result &= AllStatUpdate();
            return result;
        }

        /// <summary>
        /// Starts the homing sequence stored in flash, then refreshes status. AllStatUpdate runs
        /// even when the start fails.
        /// </summary>
        public bool Home()
        {
            bool res = false;

            res = SendAndRecieveWrapped(CommandList.HomeSequenceFromFlash);

            res &= AllStatUpdate();
            return res;
        }

        /// <summary>
        /// Passes filepath as the single argument of the file-based homing command, then refreshes
        /// status the same way.
        /// </summary>
        public bool Home(string filepath)
        {
            bool res = false;

            res = SendAndRecieveWrapped(CommandList.HomeSequeceFromFile, filepath);

            res &= AllStatUpdate();
            return res;
        }

        /// <summary>
        /// Writes only the non-null values into the SASettings cache, using the indexer directly
        /// rather than SetSAPropertySetting. It sends nothing and always returns true.
        /// </summary>
        private bool UpdateInternalMotionProfile(int? speed, int? accel, int? decel)
        {
            if (speed != null) this.CommunicatorInterface.PropertyList[this.Axis].SASettings[eAxisSetting.Speed] = speed.Value;
            if (accel != null) this.CommunicatorInterface.PropertyList[this.Axis].SASettings[eAxisSetting.Accel] = accel.Value;
            if (decel != null) this.CommunicatorInterface.PropertyList[this.Axis].SASettings[eAxisSetting.Decel] = decel.Value;
            return true;
        }

        /// <summary>
        /// The optional profile values go out as assignments alongside the move instead of through
        /// the Speed, Accel and Decel setters. The cache copy follows only on success.
        /// </summary>
        public bool MoveRel(int distance, int? speed = null, int? accel = null, int? decel = null)
        {
            bool result;
            // Each non-null value adds one assignment ending in ';'. For example, speed 500 and
            // decel 200 with accel null give "<axis>Speed=500;<axis>Decel=200;", and with all
            // three null the string is empty.
            string profileCommands = (speed != null ? string.Format("{0}Speed={1};", this.Axis.ToString(), speed) : "") +
                                     (accel != null ? string.Format("{0}Accel={1};", this.Axis.ToString(), accel) : "") +
                                     (decel != null ? string.Format("{0}Decel={1};", this.Axis.ToString(), decel) : "");

            result = SendAndRecieveWrapped(CommandList.MoveRel, distance, profileCommands);
            // The cache takes the profile only when the controller took the move.
            if (result) UpdateInternalMotionProfile(speed, accel, decel);
            // The non-short-circuit &= means status is refreshed even after a failed move.
            result &= AllStatUpdate();
            
            return result;
        }

        /// <summary>
        /// Adds msDwellTime as the second argument; the profile string comes third.
        /// </summary>
        public bool MoveRelRepetitive(int distance, int msDwellTime, int? speed = null, int? accel = null, int? decel = null)
        {
            bool result;

            string profileCommands = (speed != null ? string.Format("{0}Speed={1};", this.Axis.ToString(), speed) : "") +
                                     (accel != null ? string.Format("{0}Accel={1};", this.Axis.ToString(), accel) : "") +
                                     (decel != null ? string.Format("{0}Decel={1};", this.Axis.ToString(), decel) : "");

            result = SendAndRecieveWrapped(CommandList.MoveRelRepetitive, distance, msDwellTime, profileCommands);
            // The cached mode is set to PTP_REP before the result is checked, so it changes even
            // when the command fails. Only the profile cache update waits for success.
            this.CommunicatorInterface.PropertyList[this.Axis].SASettings[eAxisSetting.MotionMode] = (int)MotionModeEnum.PTP_REP;
            if (result) UpdateInternalMotionProfile(speed, accel, decel);
            result &= AllStatUpdate();
            
            return result;
        }

        /// <summary>
        /// The order matters: switch to PTP if the cached mode differs, send the move with its
        /// profile assignments, update the profile cache, send MotionBegin if needed, then refresh
        /// status.
        /// </summary>
        public bool MoveAbs(int position, int? speed = null, int? accel = null, int? decel = null)
        {
            string profileCommands = (speed != null ? string.Format("{0}Speed={1};", this.Axis.ToString(), speed) : "") +
                                     (accel != null ? string.Format("{0}Accel={1};", this.Axis.ToString(), accel) : "") +
                                     (decel != null ? string.Format("{0}Decel={1};", this.Axis.ToString(), decel) : "");

            // The setter sends a command each time it runs, so it is only called when the cached
            // mode is not PTP.
            if (MotionMode != (int)MotionModeEnum.PTP)
                MotionMode = (int)MotionModeEnum.PTP;

            bool result = SendAndRecieveWrapped(CommandList.MoveAbs, position, profileCommands);
            if (result) UpdateInternalMotionProfile(speed, accel, decel);
            // If the in-motion bit of the cached motion status is clear, an explicit MotionBegin is
            // sent after the move.
            if ((MotionStat & (int)eMotionStat.IN_MOTION_BIT_SET) == 0)
                result &= SendAndRecieveWrapped(CommandList.MotionBegin);
            // Every step before this is combined into result, so a failed MotionBegin also makes
            // the call return false.
            result &= AllStatUpdate();

            return result;
        }

        /// <summary>
        /// Same sequence as MoveRelRepetitive, but with an absolute target. The cached mode becomes
        /// PTP_REP whether or not the command is accepted.
        /// </summary>
        public bool MoveAbsRepetitive(int position, int msDwellTime, int? speed = null, int? accel = null, int? decel = null)
        {
            bool result;

            string profileCommands = (speed != null ? string.Format("{0}Speed={1};", this.Axis.ToString(), speed) : "") +
                                     (accel != null ? string.Format("{0}Accel={1};", this.Axis.ToString(), accel) : "") +
                                     (decel != null ? string.Format("{0}Decel={1};", this.Axis.ToString(), decel) : "");

            result = SendAndRecieveWrapped(CommandList.MoveAbsRepetitive, position, msDwellTime, profileCommands);
            this.CommunicatorInterface.PropertyList[this.Axis].SASettings[eAxisSetting.MotionMode] = (int)MotionModeEnum.PTP_REP;
            if (result) UpdateInternalMotionProfile(speed, accel, decel);
            result &= AllStatUpdate();

            return result;
        }

        /// <summary>
        /// Sends the jog velocity and sets the cached mode to JOG regardless of the result.
        /// </summary>
        public bool Jog(int velocity)
        {
            bool result;
            result = SendAndRecieveWrapped(CommandList.Jog, velocity);
            this.CommunicatorInterface.PropertyList[this.Axis].SASettings[eAxisSetting.MotionMode] = (int)MotionModeEnum.JOG;
            result &= AllStatUpdate();
            // The speed cache is written after AllStatUpdate and whatever the command's result, so
            // Speed returns velocity when Jog returns. UpdateInternalMotionProfile returns true,
            // so this &= leaves result unchanged.
            result &= UpdateInternalMotionProfile(velocity, null, null);
            return result;
        }

        /// <summary>
        /// This method and the single-command methods below send one command each. They neither
        /// change the cache nor refresh status.
        /// </summary>
        public bool GroupEnable()
        {
            return SendAndRecieveWrapped(CommandList.SetGroupMotionMode);
        }

        public bool Commutate()
        {
            return SendAndRecieveWrapped(CommandList.CommuteDefault);
        } 

        public bool MotorOn()
        {
            return SendAndRecieveWrapped(CommandList.ServoOn);
        }

        public bool MotorOff()
        {
            return SendAndRecieveWrapped(CommandList.ServoOff);
        }

        public bool Stop()
        {
            return SendAndRecieveWrapped(CommandList.Stop);
        }

        public bool StopRep()
        {
            return SendAndRecieveWrapped(CommandList.StopRepetitive);
        }
        public bool Abort()
        {
            return SendAndRecieveWrapped(CommandList.Abort);
        }

        /// <summary>
        /// Sends the new position value. Pos changes only after the next status refresh.
        /// </summary>
        public bool SetPosition(int value)
        {
            return SendAndRecieveWrapped(CommandList.SetPosition, value);
        }
        #endregion

        #region ForceCurr Class Functions
        /// <summary>
        /// The three Goto methods return the result of one mode-switch command and do not update
        /// OperationMode in the cache.
        /// </summary>
        public bool ForceCurr_GotoForceMode()
        {
            if (SendAndRecieveWrapped(CommandList.GotoForceMode))
                return true;
            return false; 
        }

        public bool ForceCurr_GotoCurrMode()
        {        
            if (SendAndRecieveWrapped(CommandList.GotoCurrMode))
                return true;
            return false;       
        }

        public bool ForceCurr_GotoPosMode()
        {
            if (SendAndRecieveWrapped(CommandList.GotoPosMode))
                return true;
            return false;       
        }

        /// <summary>
        /// A flag of 0, 1 or 2 goes through the PosPosFlag setter, which already sends the pair.
        /// For flag 1 or 2 the PosPosTh setter sends again, and the final call sends a third time.
        /// A flag outside 0..2 changes nothing but still resends the cached pair.
        /// </summary>
        public bool ForceCurr_SetPosThForAutoSwToPosMode(int posPosFlag, int posPosTh)
        {
            //POSPOSFLAG PARAMETER
            //0 - DISABLED (A CMD FROM THE HOST IS REQUIRED)
            //1 - POSITION ERROR
            //2 - MOTOR CURRENT  (ABSOLUTE VALUE)
            if (posPosFlag == 0 || posPosFlag == 1 || posPosFlag == 2)
            {
                this.PosPosFlag = posPosFlag;
                //Set PosPosTh only when mode 1 or 2 is selected.
                if (posPosFlag == 1 || posPosFlag == 2)
                    this.PosPosTh = posPosTh;
            }

            // This final send uses the cached pair, so if an earlier setter was rejected, the
            // controller receives the old cached value for that slot.
            if (SendAndRecieveWrapped(CommandList.SetAutoSwitchPos, this.PosPosFlag, this.PosPosTh))
                return true;
            return false;
        }

        /// <summary>
        /// Each setter sends the gain/Ki pair on its own and caches only what the controller took,
        /// so true means both values now stand.
        /// </summary>
        public bool ForceCurr_SetCurrTunePI(int currGain, int currKi)
        {
            this.CurrGain = currGain;
            this.CurrKi = currKi;
            // A setter whose send fails leaves the old cached value, so this comparison is false
            // unless the cache already held the requested value.
            return this.CurrGain == currGain && this.CurrKi == currKi;
        }

        /// <summary>
        /// Only the first nonzero argument, checked in the order currPosErrTh, currCurrTh,
        /// currAInTh, is applied, and the other thresholds are zeroed. If all three are zero, no
        /// setter runs and the cached four values are resent.
        /// </summary>
        public bool ForceCurr_SetCurrModeSWTrigSrc
            (int currPosErrTh, int currCurrTh, int currCurrThDir, int currAInTh)
        {

            //Set only one parameter with value other than zero.
            if (currPosErrTh != 0)
            {
                this.CurrPosErrTh = currPosErrTh;
                this.CurrCurrTh = 0;
                this.CurrAInTh = 0;
            }
            else if (currCurrTh != 0)
            {
                this.CurrPosErrTh = 0;
                this.CurrCurrTh = currCurrTh;
                // A direction outside 0 or 1 keeps the cached CurrCurrThDir without failing the
                // call. Each setter above has already sent the full four-value command, so the
                // controller briefly receives mixed old and new thresholds.
                if (currCurrThDir == 0 || currCurrThDir == 1)
                    this.CurrCurrThDir = currCurrThDir;
                this.CurrAInTh = 0;
            }
            else if (currAInTh != 0)
            {
                this.CurrPosErrTh = 0;
                this.CurrCurrTh = 0;
                this.CurrAInTh = currAInTh;
            }


            // The final send repeats the four cached values, so the result depends only on this
            // call and not on the setter sends before it.
            if (SendAndRecieveWrapped(CommandList.SetCurrModeSWTrigSrc, this.CurrPosErrTh, this.CurrCurrTh, this.CurrCurrThDir, this.CurrAInTh))
                return true;
            return false;
        }

        /// <summary>
        /// A source outside 0..2 returns false without sending anything. For source 0 the arrays
        /// keep their previous contents and are still sent below. Null or empty profile arrays
        /// throw in the copy step.
        /// </summary>
        public bool ForceCurr_SetCurrCmdSource(int currCmdSrc, int[] currCmdSlope, int[] currCmdHTime, int[] currCmdVal)
        {


            // The source goes out twice: once inside the CurrCmdSrc setter and again at the first
            // send below.
            if (currCmdSrc == 0 || currCmdSrc == 1 || currCmdSrc == 2)
            {
                this.CurrCmdSrc = currCmdSrc;
                //Send if CurrCmdSrc == 1 or 2, Profile type or Table type.
                //In case of a constant value mode, CurrCmdSlope, HTime, and Val are ignored.
                if (currCmdSrc == 1 || currCmdSrc == 2)
                {
                    for (int i = 0; i < CurrCmdSlope.Length; i++)
                        this.CurrCmdSlope[i] = 1;

                    Array.Clear(CurrCmdHTime, 0, CurrCmdHTime.Length);
                    Array.Clear(CurrCmdVal, 0, CurrCmdVal.Length);

                    // Slots 1..20 take caller data, and slot 0 is never copied. length is the
                    // shortest input array capped at 21. For example, three 6-element arrays give
                    // length 6, so slots 1..5 are copied while slots 6..20 keep the defaults
                    // (slope 1, time and value 0). An empty input gives length 0, a count of -1,
                    // and Array.Copy throws.
                    int length = Math.Min(21, Math.Min(currCmdSlope.Length, Math.Min(currCmdHTime.Length, currCmdVal.Length)));
                    Array.Copy(currCmdSlope, 1, this.CurrCmdSlope, 1, length - 1);
                    Array.Copy(currCmdHTime, 1, this.CurrCmdHTime, 1, length - 1);
                    Array.Copy(currCmdVal, 1, this.CurrCmdVal, 1, length - 1);
                }

                // The four sends run in order: source, slope, hold time, value. The first failure
                // returns false, and the steps already sent stay applied.
                if (!SendAndRecieveWrapped(CommandList.SetCurrCmdSource, this.CurrCmdSrc))
                    return false;

                //Query used for multi-element command; CurrCmdSlope[21], CurrCmdHTime[21], CurrCmdVal[21]
                var queries = this.CurrCmdSlope.Select(x => x.ToString()).ToArray();
                // Each array is sent as 21 strings in one multi-element command, including slot 0.
                if (!SendAndRecieveWrapped(CommandList.SetCurrCmdSlope, queries))
                    return false;

                queries = this.CurrCmdHTime.Select(x => x.ToString()).ToArray();
                if (!SendAndRecieveWrapped(CommandList.SetCurrCmdHTime, queries))
                    return false;

                queries = this.CurrCmdVal.Select(x => x.ToString()).ToArray();
                if (!SendAndRecieveWrapped(CommandList.SetCurrCmdVal, queries))
                    return false;

                return true;

            }
            return false;
        }

        /// <summary>
        /// An invalid speedChgOn returns false before anything is sent. An invalid speedChgDir
        /// returns false only after the SpeedChgOn and SpeedChgPos setters have already sent their
        /// commands.
        /// </summary>
        public bool ForceCurr_SetSlowApproach(int speedChgPos, int speedChgDir, int speedChgNew, int speedChgOn)
        {
            //SPEEDCHGON PARAMETER
            //0 - DISABLED
            //1 - ENABLED
            if (speedChgOn == 0 || speedChgOn == 1)
                this.SpeedChgOn = speedChgOn;
            else
                return false;

            this.SpeedChgPos = speedChgPos;

            if (speedChgDir == 0 || speedChgDir == 1)
                this.SpeedChgDir = speedChgDir;
            else
                return false;

            this.SpeedChgNew = speedChgNew;

            // Each valid setter above sent the full four-value command, and this final send
            // repeats the cached values once more.
            if (SendAndRecieveWrapped(CommandList.SetSlowApproach, this.SpeedChgPos, this.SpeedChgDir, this.SpeedChgNew, this.SpeedChgOn))
                return true;
            return false;
        }

        /// <summary>
        /// The five setters each send the full five-value command, so the controller receives six
        /// SetForceTunePID commands in a row. Only the last one decides the return value.
        /// </summary>
        public bool ForceCurr_SetForceTunePID(int forceGain, int forceKi, int forceKd, int forceFFW, int forceVelFFW)
        {
            this.ForceGain = forceGain;
            this.ForceKi = forceKi;
            this.ForceKd = forceKd;
            this.ForceFFW = forceFFW;
            this.ForceVelFFW = forceVelFFW;

            if (SendAndRecieveWrapped(CommandList.SetForceTunePID, this.ForceGain, this.ForceKi, this.ForceKd, this.ForceFFW, this.ForceVelFFW))
                return true;
            return false;
        }

        /// <summary>
        /// Unlike ForceCurr_SetSlowApproach, an out-of-range forceRelFOn does not fail the call. It
        /// keeps the cached value, and the other three values are still set and sent.
        /// </summary>
        public bool ForceCurr_SetForceRefFilt(int forceRefFilt, int maxForceErr, int maxForceErrOL, int forceRelFOn)
        {
            //FORCERELFON PARAMETER
            //0 - FORCE ERROR FROM OPEN LOOP
            //1 - FORCE ERROR FROM CLOSED LOOP
            if(forceRelFOn == 0 || forceRelFOn == 1)
                this.ForceRelFOn = forceRelFOn;

            this.ForceRefFilt = forceRefFilt;
            this.MaxForceErr = maxForceErr;
            this.MaxForceErrOL = maxForceErrOL;


            if (SendAndRecieveWrapped(CommandList.SetForceRefFilt, this.ForceRefFilt, this.MaxForceErr, this.MaxForceErrOL, this.ForceRelFOn))
                return true;
            return false;
        }

        /// <summary>
        /// Only the first nonzero threshold, checking forcePosErrTh before forceAInTh, is applied,
        /// and the other is zeroed. If both are zero, nothing is set and the cached pair is resent.
        /// </summary>
        public bool ForceCurr_SetForceModeSWTrigSrc
            (int forcePosErrTh, int forceAInTh)
        {
            //Set only one parameter with value other than zero.
            if (forcePosErrTh != 0)
            {
                this.ForcePosErrTh = forcePosErrTh;
                this.ForceAInTh = 0;
            }
            else if (forceAInTh != 0)
            {
                this.ForcePosErrTh = 0;
                this.ForceAInTh = forceAInTh;
            }

            if (SendAndRecieveWrapped(CommandList.SetForceModeSWTrigSrc, this.ForcePosErrTh, this.ForceAInTh))
                return true;
            return false;
        }

        /// <summary>
        /// Mirrors ForceCurr_SetCurrCmdSource for the force buffers: validate the source, fill
        /// slots 1..20 with slope defaulting to 1, then send source, slope, hold time and value,
        /// stopping at the first failure.
        /// </summary>
        public bool ForceCurr_SetForceCmdSource(int forceCmdSrc, int[] forceCurrSlope, int[] forceCmdHTime, int[] forceCmdVal)
        {
            if (forceCmdSrc == 0 || forceCmdSrc == 1 || forceCmdSrc == 2)
            {
                this.ForceCmdSrc = forceCmdSrc;
                if (forceCmdSrc == 1 || forceCmdSrc == 2)
                {
                    for (int i = 0; i < ForceCurrSlope.Length; i++)
                        this.ForceCurrSlope[i] = 1;
                    

                    Array.Clear(ForceCmdHTime, 0, ForceCmdHTime.Length);
                    Array.Clear(ForceCmdVal, 0, ForceCmdVal.Length);

                    // For example, a forceCurrSlope of 30 elements with the other arrays of 10
                    // gives length 10, so only slots 1..9 take caller data.
                    int length = Math.Min(21, Math.Min(forceCurrSlope.Length, Math.Min(forceCmdHTime.Length, forceCmdVal.Length)));
                    Array.Copy(forceCurrSlope, 1, this.ForceCurrSlope, 1, length - 1);
                    Array.Copy(forceCmdHTime, 1, this.ForceCmdHTime, 1, length - 1);
                    Array.Copy(forceCmdVal, 1, this.ForceCmdVal, 1, length - 1);
                }
                if (!SendAndRecieveWrapped(CommandList.SetForceCmdSource, this.ForceCmdSrc))
                    return false;

                var queries = this.ForceCurrSlope.Select(x => x.ToString()).ToArray();
                if (!SendAndRecieveWrapped(CommandList.SetForceCmdSlope, queries))
                    return false;

                queries = this.ForceCmdHTime.Select(x => x.ToString()).ToArray();
                if (!SendAndRecieveWrapped(CommandList.SetForceCmdHTime, queries))
                    return false;

                queries = this.ForceCmdVal.Select(x => x.ToString()).ToArray();
                if (!SendAndRecieveWrapped(CommandList.SetForceCmdVal, queries))
                    return false;

                return true;

            }
            return false;
        }
        #endregion ForceCurr Class Functions
    }
}
