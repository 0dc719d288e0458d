/*
 * Declares the single-axis node, which covers read-only position, error, reference and status
 * values, motion settings and I/O counts. It also holds lock, user parameter and map tables, user
 * PWM and gantry settings, homing, position events, current/force settings and motion commands.
 * Each table pairs a one-index accessor with a multi-entry accessor that takes a start index plus
 * either a length or an array. Commands and setter methods return a bool status, while table
 * getters return values. Every settable current/force group also has a ForceCurr_ method that
 * takes the whole group at once.
 */
namespace RalleRio
{
    public interface ISingleAxis : INode
    {
        #region Read-Only Properties 
        int MotorOnStatus { get; }
        int InjectType { get; }
        int ScheduleSet { get; } 
        /// <summary>
        /// MotionSamples, FifoStatus and Vel return arrays; the other values in this region are
        /// single ints, apart from the ConFaultMsg string.
        /// </summary>
        int[] MotionSamples { get; }
        int[] FifoStatus { get; }
        int Pos { get; }
        int PosErr { get; }
        int[] Vel { get; }
        int VelErr { get; } 
        int PosRef { get; }
        int dPosRef { get; }
        int VelRef { get; }
        int Ia { get; }
        int Ib { get; }
        int Id { get; }
        int Iq { get; }
        int Va { get; }
        int Vb { get; }
        int Vc { get; } 
        int HomingStat { get; }
        
        int StatReg { get; }

        int InTargetStat { get; }
        int MotionStat {  get; }
        int LimitStat { get; }
        int ConFlt { get; }
        string ConFaultMsg { get; }
        #endregion

        #region Settings

        #region int
        /// <summary>
        /// Motion settings are read-write ints, except MaxVel and MaxAcc, which have getters only.
        /// </summary>
        int MotorType { get; set; }
        int MotionMode { get; set; }
        int SmoothFact { get; set; }
        int Accel { get; set; }
        int Decel { get; set; }
        int EmrgDecel { get; set; }
        int Speed { get; set; }
        int MaxVel { get; }
        int MaxAcc { get; }
        int InTargetTol { get; set; }
        int InTargetTime { get; set; }
        #endregion     

        #endregion

        #region Methods
        bool SetPosition(int value); 
        bool GroupEnable();
        #endregion


        /// <summary>
        /// The input and output counts are read-only.
        /// </summary>
        int NumOfDIn { get; }
        int NumOfDOut { get; }
        int NumOfAIn { get; }
        int NumOfAOut { get; }


        /// <summary>
        /// LockEn and LockSrc can be set, while LockCntr, LockVal and the table are only read. The
        /// table is read by one index or as length entries from startindex, so
        /// GetMultiLockValTable(4, 3) asks for entries 4, 5 and 6.
        /// </summary>
        int LockEn { get; set; }
        int LockCntr { get; }
        int LockVal { get; }
        int LockSrc { get; set; }
        int GetLockValTable(int tableindex);
        int[] GetMultiLockValTable(int startindex, int length);



        /// <summary>
        /// User parameters are read as the UserParam array or by index, and written one index at a
        /// time or as a table starting at startindex.
        /// </summary>
        int[] UserParam { get; }
        int GetUserParam(int tableindex);
        int[] GetMultiUserParam(int startindex, int length);
        bool SetUserParam(int index, int value);
        bool SetMultiUserParam(int startindex, int[] table);
        int UserPWM_1 { get; set; }
        int UserPWM_2 { get; set; }
        int UserPWMDiv { get; set; }




        /// <summary>
        /// The map settings are arrays except MapStartIndex and MapType; GetMultMapTable is the
        /// multi-entry reader that pairs with SetMultiMapTable.
        /// </summary>
        int[] MapEncoder { get; set; }
        int[] MapLength { get; set; }
        int[] MapPosGap { get; set; }
        int MapStartIndex { get; set; }
        int[] MapStartPos { get; set; }
        int MapType { get; set; }
        bool SetMapTable(int index, int value);
        int GetMapTable(int tableindex);
        bool SetMultiMapTable(int startindex, int[] table);
        int[] GetMultMapTable(int startindex, int length);


        /// <summary>
        /// Gantry values are read-write except GantryFdbk and GantryOffset; eGantrySetting lists
        /// the same eight names in the same order.
        /// </summary>
        int GantryOn { get; set; }
        int GantryAccFFW { get; set; }
        int GantryPosGain { get; set; }
        int GantryVelGain { get; set; }
        int GantryVelKi { get; set; }
        int GantryFdbk { get; }
        int GantryOffset { get; }
        int GantryYawRef { get; set; }




        #region Homing methods
        /// <summary>
        /// The full overload takes unsigned acceleration, emergency deceleration and timeout but a
        /// signed velocity and offset. The other two overloads take nothing or a file path.
        /// </summary>
        bool Home(bool isHomeToLimit, bool isHomeToIndex, int velocity, uint acceleration, uint emergencydeceleration, int homeoffset, uint timeOut);
        bool Home();
        bool Home(string filepath);
        #endregion






        #region Position Event

        /// <summary>
        /// These members are the same as in IPositionEventEx, but ISingleAxis extends only INode,
        /// so an ISingleAxis reference does not convert to IPositionEventEx.
        /// </summary>
        int EventStat { get; }
        int EventCounter { get; set; }
        int EventSelect { get; }
        int EventNextPosition { get; }
        int PulseWidth { get; set; }
        int EventType { get; set; }
        int EventBeginPosition { get; set; }
        int EventEndPositon { get; set; }
        int EventGap { get; set; }


        bool EnableEvent();
        bool DisableEvent();
        bool SetEventSelect(int selectEvent);
        bool SetEventTableBeginIndex(int eventTableBeginIndex);
        bool SetEventTableEndIndex(int eventTableEndIndex);
        bool SetEventTableSelect(int tableIndex, int eventSelect);
        bool SetEventTableValue(int tableIndex, int position);
        #endregion





        #region Current Force





        /// <summary>
        /// ModeSwitchPos is one array here but appears as two separate entries in
        /// eForceCurrentSetting.
        /// </summary>
        int OperationMode { get; }
        int[] ModeSwitchPos { get; } 

        int PosPosFlag { get; set; }
        int PosPosTh { get; set; }

        int CurrGain { get; set; }
        int CurrKi { get; set; }

        /// <summary>
        /// CurrRef and MotorCurr here, and ForceRef, Force and ForceErr below, are read-only.
        /// </summary>
        int CurrRef { get; }
        int MotorCurr { get; }

        int CurrPosErrTh { get; set; }
        int CurrCurrTh { get; set; }
        int CurrCurrThDir { get; set; }
        int CurrAInTh { get; set; }
        int CurrCmdSrc { get; set; }
        /// <summary>
        /// ForceCurr_SetCurrCmdSource writes these three arrays together with CurrCmdSrc; the Force
        /// arrays are written the same way with ForceCmdSrc.
        /// </summary>
        int[] CurrCmdSlope { get; set; }
        int[] CurrCmdHTime { get; set; }
        int[] CurrCmdVal { get; set; }

        /// <summary>
        /// ForceCurr_SetSlowApproach takes speedChgOn last rather than first as listed here; named
        /// arguments prevent a silent swap of these ints.
        /// </summary>
        int SpeedChgOn { get; set; }
        int SpeedChgPos { get; set; }
        int SpeedChgDir { get; set; }
        int SpeedChgNew { get; set; }

        int ForceRef { get; }
        int Force { get; }
        int ForceErr { get; }

        int ForceGain { get; set; }
        int ForceKi { get; set; }
        int ForceKd { get; set; }
        int ForceFFW { get; set; }
        int ForceVelFFW { get; set; }

        /// <summary>
        /// ForceCurr_SetForceRefFilt takes forceRefFilt, maxForceErr, maxForceErrOL and then
        /// forceRelFOn, which differs from the order of these properties.
        /// </summary>
        int ForceRelFOn { get; set; }
        int ForceRefFilt { get; set; }
        int MaxForceErr { get; set; }
        int MaxForceErrOL { get; set; }

        int ForcePosErrTh { get; set; }
        int ForceAInTh { get; set; }
        int ForceCmdSrc { get; set; }
        int[] ForceCurrSlope { get; set; }
        int[] ForceCmdHTime { get; set; }
        int[] ForceCmdVal { get; set; }

        #endregion







        #region Methods

        bool Jog(int velocity); 
        /// <summary>
        /// Speed, accel and decel default to null, so a caller may pass only the target; the
        /// repetitive forms also take msDwellTime.
        /// </summary>
        bool MoveAbs(int position, int? speed = null, int? accel = null, int? decel = null);
        bool MoveAbsRepetitive(int position, int msDwellTime, int? speed = null, int? accel = null, int? decel = null);
        bool MoveRel(int distance, int? speed = null, int? accel = null, int? decel = null);
        bool MoveRelRepetitive(int distance, int msDwellTime, int? speed = null, int? accel = null, int? decel = null);

        bool MotorOff();
        bool MotorOn();
        bool Stop();
        bool StopRep();
        bool Abort();

        #region CurrForceMode 
        /// <summary>
        /// The three mode-switch calls take no arguments, while each setter below passes one whole
        /// property group.
        /// </summary>
        bool ForceCurr_GotoForceMode();
        bool ForceCurr_GotoCurrMode();
        bool ForceCurr_GotoPosMode();
        bool ForceCurr_SetPosThForAutoSwToPosMode(int posPosFlag, int posPosTh);
        bool ForceCurr_SetCurrTunePI(int currGain, int currKi);
        bool ForceCurr_SetCurrModeSWTrigSrc(int currPosErrTh, int currCurrTh, int currCurrThDir, int currAInTh);
        bool ForceCurr_SetCurrCmdSource(int currCmdSrc, int[] currCmdSlope, int[] currCmdHTime, int[] currCmdVal);
        bool ForceCurr_SetSlowApproach(int speedChgPos, int speedChgDir, int speedChgNew, int speedChgOn);
        bool ForceCurr_SetForceTunePID(int forceGain, int forceKi, int forceKd, int forceFFW, int forceVelFFW);
        bool ForceCurr_SetForceRefFilt(int forceRefFilt, int maxForceErr, int maxForceErrOL, int forceRelFOn);
        bool ForceCurr_SetForceModeSWTrigSrc(int forcePosErrTh, int forceAInTh);
        bool ForceCurr_SetForceCmdSource(int forceCmdSrc, int[] forceCurrSlope, int[] forceCmdHTime, int[] ForceCmdVal);
        #endregion
        #endregion
    }
}
