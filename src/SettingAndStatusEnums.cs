/*
 * Declares named integer values for motion, schedule and I/O modes, for setting selectors, for
 * homing, commutation and CNC status, for motion status and status register bit masks, and for G/M
 * code types. Enums with explicit numbers keep those values whatever their order. The setting
 * selectors have no explicit numbers, so they count from 0 in declaration order and inserting a
 * member shifts every later value. The gantry, current/force, user PWM, error map and Ci slave
 * selectors are internal to the assembly.
 */
namespace RalleRio
{
    /// <summary>
    /// The modes run without gaps from JOG = 0 to VECTOR = 16; INVALID = -1 lies outside that
    /// range, so a check of value &gt;= 0 separates it.
    /// </summary>
    public enum MotionModeEnum
    {
        INVALID = -1,
        JOG = 0,
        PTP = 1,
        PTP_REP = 2,
        PD_DIRECT = 3,
        PD_INDIRECT = 4,
        GEAR_DIRECT = 5,
        GEAR_INDIRECT = 6,
        ECAM_DIRECT = 7,
        ECAM_INDIRECT = 8,
        FIFO = 9,
        SLAVE_POSREF = 10,
        CNCA = 11,
        JOYSTICK_POS_DIRECT = 12,
        JOYSTICK_POS_INDIRECT = 13,
        JOYSTICK_VEL_DIRECT = 14,
        JOYSTICK_VEL_INDIRECT = 15,
        VECTOR = 16
    }

    /// <summary>
    /// Runs without gaps from 0 to 10; the interpolated velocity and position range modes are 9 and
    /// 10, apart from their plain forms 4 and 5.
    /// </summary>
    public enum eScheduleMode
    {
        SCHEDULE_MODE_NONE = 0,
        SCHEDULE_MODE_MANUAL_DINPORT = 1,
        SCHEDULE_MODE_OPTIMAL_SETTLING_BY_TIME = 2,
        SCHEDULE_MODE_OPTIMAL_SETTLING_BY_IN_TARGET = 3,
        SCHEDULE_MODE_BY_VELOCITY_RANGE = 4,
        SCHEDULE_MODE_BY_POSITION_RANGE = 5,
        SCHEDULE_MODE_BY_QUIET_STANDING = 6,
        SCHEDULE_MODE_BY_PD_PULSES = 7,
        SCHEDULE_MODE_BY_TEMPERATURE_RANGE = 8,
        SCHEDULE_MODE_BY_VELOCITY_RANGE_INTERPOLATED = 9,
        SCHEDULE_MODE_BY_POSITION_RANGE_INTERPOLATED = 10,
    }

    /// <summary>
    /// Numbered 0 to 8, with 0 as the user input mode.
    /// </summary>
    public enum eAInMode
    {
        ANALOG_USER_INPUT = 0,
        ANALOG_VELOCITY_COMMAND = 1,
        ANALOG_CURRENT_COMMAND = 2,
        ANALOG_FORCE_FEEDBACK = 3,
        ANALOG_FORCE_COMMAND = 4,
        ANALOG_JOYSTICK_INPUT = 5,
        ANALOG_TORQUE_COMP_INPUT = 6,
        ANALOG_INPUT_REVERSE_TORQUE_LIMIT = 7,
        ANALOG_INPUT_FORWARD_TORQUE_LIMIT = 8
    }

    /// <summary>
    /// Numbered 0 to 21 without gaps.
    /// </summary>
    public enum eDInMode
    {
        USER_INPUT = 0,
        DEDICATED_HW_FUNCTION = 1,
        MOTOR_ON_INPUT = 2,
        BEGIN_MOTION = 3,
        STOP_MOTION = 4,
        CLEAR_IN_PULSES = 5,
        ABORT_RESUME_MOTION = 6,
        ALARM_RESET = 7,
        ABORT_MOTION = 8,
        REV_LIMIT = 9,
        FWD_LIMIT = 10,
        TORQUE_LIMIT_ON = 11,
        ACTIVATE_DYNAMIC_BRAKE = 12,
        LOCK_STATIC_BRAKE = 13,
        CONTROL_SET_CHANGE = 14,
        ADD_FILTER = 15,
        MODE_SWITCH_VEL_POS = 16,
        MODE_SWITCH_VEL_CUR = 17,
        MODE_SWITCH_POS_CUR = 18,
        CLEAR_ABS_ENC = 19,
        CHANGE_SPEED = 20,
        HOME = 21       // home
    }

    /// <summary>
    /// Numbered 0 to 16; DEDICATED_HW_FUNCTION is 1 in both this enum and eDInMode, and the user
    /// entries are 0 in both.
    /// </summary>
    public enum eDOutMode
    {
        USER_OUTPUT = 0,
        DEDICATED_HW_FUNCTION = 1,
        MOTOR_ON = 2,
        IN_MOTION = 3,
        IN_ACCELERATION = 4,
        IN_DECELERATION = 5,
        IN_CONSTANT_SPEED = 6,
        END_OF_MOTION = 7,
        IN_TARGET = 8,
        ALARM = 9,
        WARNINGS_IN_LAST_MOTION = 10,
        SATURATIONS_IN_LAST_MOTION = 11,
        RLS_FLS_ACTIVE = 12,
        OUT_OF_TRAVEL = 13,
        REGENERATION_ACTIVE = 14,
        DYNAMIC_BRAKE_ACTIVE = 15,
        STATIC_BRAKE_LOCK = 16,
    }

    /// <summary>
    /// Numbered by position, so Speed = 0 and MaxAcc = 10.
    /// </summary>
    public enum eAxisSetting
    {
        Speed, 
        Accel, 
        Decel, 
        Jerk, 
        EmrgDec, 
        MotionMode, 
        MotorType, 
        InTargetTol, 
        InTargetTime, 
        MaxVel,
        MaxAcc, 
    }

    /// <summary>
    /// Numbered by position, so DInFilt = 0, AInOffset = 9 and BiDirConfig = 19.
    /// </summary>
    public enum eIOSetting
    { 
        DInFilt, 
        DInLog, 
        DInLogHigh, 
        DInMode, 
        DOutLog, 
        DOutMode, 
        DOutType, 
        DOutPort, 
        DOutSelect,
        AInOffset, 
        AInDB,
        AInGain, 
        AInFilt, 
        AInMode, 
        AInPort, 
        AOutOffset, 
        AOutShifts, 
        AOutMode, 
        AOutPort, 
        BiDirConfig
    }

    /// <summary>
    /// Numbered by position: EmergencyDeceleration = 0, SpeedPercent = 1, EncRatio = 2.
    /// </summary>
    public enum eGroupSetting
    {
        EmergencyDeceleration,
        SpeedPercent,
        EncRatio
    }

    /// <summary>
    /// Lists the settable IPositionEventEx values other than EventCounter, numbered 0 to 4.
    /// </summary>
    public enum eEventSetting
    { 
        PulseWidth,
        EventType,
        EventBeginPosition,
        EventEndPositon,
        EventGap
    }

    /// <summary>
    /// Numbered 0 to 7 in the same order as the gantry members of ISingleAxis, including the two
    /// members that are read-only there.
    /// </summary>
    enum eGantrySetting
    {
        GantryOn,
        GantryAccFFW,
        GantryPosGain,
        GantryVelGain,
        GantryVelKi,
        GantryFdbk,
        GantryOffset,
        GantryYawRef
    }

    /// <summary>
    /// Holds the scalar current/force values, numbered 0 to 32 by position; ModeSwitchPos appears
    /// here as mModeSwitchPos1 = 31 and mModeSwitchPos2 = 32.
    /// </summary>
    enum eForceCurrentSetting
    {
        mOperationMode,
        mPosPosFlag,
        mPosPosTh,
        mCurrGain,
        mCurrKi,
        mCurrRef,
        mMotorCurr,
        mCurrPosErrTh,
        mCurrCurrTh,
        mCurrCurrThDir,
        mCurrAInTh,
        mCurrCmdSrc,
        mSpeedChgOn,
        mSpeedChgPos,
        mSpeedChgDir,
        mSpeedChgNew,
        mForceRef,
        mForce,
        mForceErr,
        mForceGain,
        mForceKi,
        mForceKd,
        mForceFFW,
        mForceVelFFW,
        mForceRelFOn,
        mForceRefFilt,
        mMaxForceErr,
        mMaxForceErrOL,
        mForcePosErrTh,
        mForceAInTh,
        mForceCmdSrc,
        mModeSwitchPos1,
        mModeSwitchPos2
    }

    /// <summary>
    /// Holds the six array-valued current/force settings, numbered 0 to 5, kept apart from the
    /// scalar list.
    /// </summary>
    enum eForceCurrentArraySetting
    {
        mCurrCmdSlope,
        mCurrCmdHTime,
        mCurrCmdVal,
        mForceCurrSlope,
        mForceCmdHTime,
        mForceCmdVal
    }

    /// <summary>
    /// Numbered by position: UserPWM1 = 0, UserPWM2 = 1, UserPWMDiv = 2.
    /// </summary>
    enum eUserPWMSetting
    { 
        UserPWM1,
        UserPWM2,
        UserPWMDiv
    }

    /// <summary>
    /// Three numbered entries each for encoder, length, position gap and start position, with
    /// MapStartIndex = 9 between them and MapType = 13 at the end.
    /// </summary>
    enum eErrMapSetting
    { 
        MapEncoder1,
        MapEncoder2,
        MapEncoder3,
        MapLength1,
        MapLength2,
        MapLength3,
        MapPosGap1,
        MapPosGap2,
        MapPosGap3,
        MapStartIndex,
        MapStartPos1,
        MapStartPos2,
        MapStartPos3,
        MapType
    }

    /// <summary>
    /// Negative values name failure reasons, 0 means not started and 100 means success, so no name
    /// here covers 1 to 99.
    /// </summary>
    public enum eHomingStat
    {
        NOT_YET_STARTED = 0,
        FAILED_DUE_TO_WRONG_PARAMETER = (-1),
        FAILED_DUE_TO_TIMEOUT = (-2),
        FAILED_DUE_TO_UNEXPECTED_MOTOR_OFF = (-3),
        FAILED_DUE_TO_WRONG_MOTION_REASON = (-4),
        FAILED_DUE_TO_WRONG_STEP_TYPE = (-5),
        FAILED_DUE_TO_IN_MOTION = (-6),
        FAILED_DUE_TO_STEPS_OUT_OF_RANGE = (-7),
        FAILED_DUE_UNEXPECTED_LIMIT = (-8),
        FINISHED_SUCCESSFULLY = 100
    }

    /// <summary>
    /// Explicit values run from 0 to 11 without gaps.
    /// </summary>
    public enum eCncStatusParams
    {
        OldestEntry = 0,
        LastPushed_Entry = 1,
        LastSegment_Entry = 2,
        LastSegment_TotalNum_Paramaters = 3,
        LastSegment_Need_To_Push_Num_Paramters = 4,
        InMotion_Segment_Entry = 5,
        FreeSpace = 6,
        LastUsed_ID = 7,
        InMotion_ID = 8,
        CncFifo_Motion_Status = 9,
        CncFifo_Member_Axes = 10,
        CncFifo_Involved_Axes = 11
    }

    /// <summary>
    /// Three plain values, 0, 1 and 2, with no Flags attribute.
    /// </summary>
    public enum PosEventStatus
    {
        Ended = 0x00,
        Enabled = 0x01,
        Triggered = 0x02
    }

    /// <summary>
    /// Each member is a single bit except IN_ACC_DEC_BITS_SET = 48, which is 16 plus 32. The test
    /// (stat &amp; 48) != 0 is true in either phase, while (stat &amp; 48) == 48 holds only when
    /// both bits are set.
    /// </summary>
    public enum eMotionStat
    { 

        IN_MOTION_BIT_SET = (1),
        IN_WAITING_BIT_SET = (2),
        IN_REPETITIVE_STOP_BIT_SET = (4),
        IN_STOP_REQUEST_BIT_SET = (8),
        IN_ACCELERATION_BIT_SET = (16),
        IN_DECELERATION_BIT_SET = (32),
        IN_ACC_DEC_BITS_SET = (48),
        IN_WAIT_END_SMOOTH_BIT_SET = (64),
        IN_ECAM_STOP_BIT_SET = (128),
        IN_FIFO_STOP_BIT_SET = (256),
        IN_WAIT_FOR_INPUT_BIT_SET = (512),
        CNCA_MEMBER_BIT_SET = (1024),
        CNCA_INVOLVED_NOW_BIT_SET = (2048),
        IN_CNCA_STOP_BIT_SET = (4096)
    }

    /// <summary>
    /// Single-bit masks run up to HOME_SET = 2^30, and each two-bit warning field has a HIGH member
    /// equal to LOW plus MEDIUM. For example, the VBUS bits 128 and 256 give HIGH = 384, so (reg
    /// &amp; 384) == 384 tests for high, while (reg &amp; 128) != 0 is also true at high.
    /// </summary>
    public enum StatRegEnum
    {
        COMMUTATION_SET = (1),
        REGENRATION_SET = (2),
        REGENERATION_FEEDBACK_SET = (4),
        OVER_MAX_VBUS_SET = (8),
        UNDER_MIN_VBUS_SET = (16),
        INITIAL_DELAY_COMPLETED_SET = (32),
        OVER_MAX_VBUS_ABS_SET = (64),
        VBUS_WARNING_SET_LOW = (128),
        VBUS_WARNING_SET_MEDIUM = (256),
        VBUS_WARNING_SET_HIGH = ((128) + (256)),

        CURR_WARNING_SET_LOW = (512),
        CURR_WARNING_SET_MEDIUM = (1024),
        CURR_WARNING_SET_HIGH = ((512) + (1024)),

        TEMP_WARNING_SET_LOW = (2048),
        TEMP_WARNING_SET_MEDIUM = (4096),
        TEMP_WARNING_SET_HIGH = ((2048) + (4096)),

        SAT_WARNING_SET_LOW = (8192),
        SAT_WARNING_SET_MEDIUM = (16384),
        SAT_WARNING_SET_HIGH = ((8192) + (16384)),

        SPARE1_SET = (32768),
        SPARE2_SET = (65536),
        RLS_SET = (131072),
        FLS_SET = (262144),
        REVPLIM_SET = (524288),
        FWDPLIM_SET = (1048576),
        CURR_SAT_SET = (2097152),
        VOLTAGE_SAT_SET = (4194304),
        VEL_SAT_SET = (8388608),
        OTHER_WARNINGS_SET_LOW_TBD = (16777216),
        OTHER_WARNINGS_SET_POWER_LIMIT = (33554432),
        OTHER_WARNINGS_SET_HIGH_TBD = ((33554432) + (16777216)),
        FILTERS_MODIFIED_SET = (67108864),
        CALC_FILTERS_FAILED_SET = (134217728),
        DYNAMIC_BRAKE_STATUS_SET = (268435456),
        STATIC_BRAKE_LOCK_REQ_SET = (536870912),
        HOME_SET = (1073741824)
    }

    /// <summary>
    /// States are 0, 1 and 100 to 400 in steps of 100, while the negative values -1 to -8 name
    /// failure reasons.
    /// </summary>
    public enum eCommutationStat
    {
        NOT_DONE_YET = 0,
        IN_PROCESS = 1,
        FINISHED = 100,
        NOT_NEEDED = 200,
        USING_HALLS_WAIT_FOR_INDEX = 300,
        USING_HALLS_WAIT_FOR_HALL_CHANGE = 400,
        UNEXPECTED_MOTOR_OFF = (-1),
        UNKNOWN_COMMUTATION_METHOD = (-2),
        FAILED_OVER_360_DEGREES = (-3),
        NEED_TO_REPEAT_DISCONNECTED_ENCODER = (-4),
        NEED_TO_REPEAT_PARAMETER_MODIFIED = (-5),
        NO_READY_NEED_POWER_OFF_ON = (-6),
        ILLEGAL_HALLS_VALUE = (-7),
        CENTRAL_I_DISCONNECTED = (-8)
    }

    /// <summary>
    /// Numbered 0 to 8; a zero value reads as UNKNOWN.
    /// </summary>
    public enum eMotorType
    {
        UNKNOWN = 0,
        DC_BRUSH = 1,
        VOICE_COIL = 2,
        LINEAR_DC_BRUSHLESS = 3,
        ROTARY_DC_BRUSHLESS = 4,
        SIMULATION = 5,
        STEPPER_OPEN_LOOP = 6,
        STEPPER_CLOSED_LOOP = 7,
        STEPPER_CLOSED_LOOP_BL = 8
    }

    /// <summary>
    /// Numbered 0 to 4, from MOTOR_OFF to TARGET_REACHED.
    /// </summary>
    public enum InTargetStatEnum
    {
        MOTOR_OFF = 0,
        MOTOR_ON = 1,
        IN_MOTION = 2,
        WAITING_TARGET_TIME = 3,
        TARGET_REACHED = 4
    }

    /// <summary>
    /// Numbered 0 to 16 without gaps, with NONE at 0.
    /// </summary>
    public enum MotionReasonEnum
    {
        NONE = 0,
        STOP = 1,
        ABORT = 2,
        STOP_REP = 3,
        RLS = 4,
        FLS = 5,
        REV_PLIM = 6,
        FWD_PLIM = 7,
        MOTOR_OFF = 8,
        STOP_ECAM = 9,
        STOP_FIFO = 10,
        INDEX = 11,
        STOP_CNCA = 12,
        HOMING_TIMEOUT = 13,
        GO_TO_CURR = 14,
        HOMING_HARD_STOP = 15,
        HOME_CHANGE = 16
    }

    /// <summary>
    /// Internal selector numbered 0 to 3 by position.
    /// </summary>
    internal enum eCiSlaveSetting
    {
        CiDeviceType,
        CiSyncDef,
        CiIdentity,
        CiStatus
    }

    /// <summary>
    /// The values are ordinal positions, not code numbers: M02 = 1, M30 = 2 and M101 = 3, so
    /// (MCodeType)30 is not M30 and falls outside the defined values.
    /// </summary>
    public enum MCodeType
    {
        None = 0,
        M02 = 1,
        M30 = 2,
        M101 = 3,
        M102 = 4,
        M103 = 5,
        M104 = 6,
        M105 = 7,
        M106 = 8,
        M107 = 9,
        M108 = 10,
    }

    /// <summary>
    /// IsExistG90 is 0, so it is what a default-initialized MoveMode holds, including the moveMode
    /// field of a new LineMessage.
    /// </summary>
    public enum MoveMode
    {
        IsExistG90 = 0x00,
        IsExistG91 = 0x01,
    }
}
