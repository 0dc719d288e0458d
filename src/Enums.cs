namespace RalleRio
{
	public enum AxisHomeMethod
	{
		PositiveToIndex = 0,
		NegativeToIndex = 1,
		PositiveToLimit = 2,
		NegativeToLimit = 3,
		PositiveToLimitNegativeToIndex = 4,
		NegativeToLimitPositiveToIndex = 5,
	}

	/// <summary>
	/// Single-bit flags so axes can be OR'd into a group mask. A|C is 5.
	/// </summary>
	public enum AxisRef
	{
		None = 0,
		A = 1,
		B = 2,
		C = 4,
		D = 8,
		E = 16,
		F = 32,
		G = 64,
		H = 128,
		I = 256,
		J = 512,
		K = 1024,
		L = 2048,
	}

	public enum CNCMotionStatus
	{
		InMotion = 1,
		InStopRequest = 8,
		InAcceleration = 16,
		InDeceleration = 32,
		/// <summary>
		/// Equals InAcceleration | InDeceleration (16 | 32), so these are bit flags and should be
		/// tested with a mask.
		/// </summary>
		InAccelerationDeceleration = 48,
		InWaitEndSmooth = 64,
		InWaitForInput = 512,
		InStop = 4096,
		WaitFirstSegment = 8192,
	}

	/// <summary>
	/// Numeric codes are stored and compared, so existing values must not be renumbered. Null (0)
	/// means "no error" to Error.Set.
	/// </summary>
	internal enum CommandList
	{
		Null = 0,
		Connect = 1,
		Disconnect = 2,
		ServoOn = 3,
		ServoOff = 4,
		CommuteDefault = 5,
		SetPosition = 6,
		GetAllAxisStatAGC30X = 7,
		GetAllAxisStatAGD155 = 8,
		GetAllAxisStatAGM400 = 9,
		GetAllAxisStatAGM800 = 10,
		GetAllSettingsSingleAxis = 11,
		GetAllSettingsSingleAxisOthers1 = 12,
		GetAllSettingsDIOAG300 = 13,
		GetAllSettingsAIOAG300 = 14,
		GetAllSettingsGroupAG300 = 15,
		GetAllSettingsDIOCiMaster = 16,
		GetAllSettingsAIOCiMaster = 17,
		GetAllSettingsGroupCiMaster = 18,
		GetAllSettingsCiSlave = 19,
		HomeToLimit = 20,
		HomeToIndex = 21,
		HomeToLimitThenIndex = 22,
		HomeSequenceFromFlash = 23,
		HomeSequeceFromFile = 24,
		MoveAbs = 25,
		MoveAbsRepetitive = 26,
		MoveRel = 27,
		MoveRelRepetitive = 28,
		Jog = 29,
		Abort = 30,
		Stop = 31,
		StopRepetitive = 32,
		SetSpeed = 33,
		SetAccel = 34,
		SetDecel = 35,
		SetEmrgDecel = 36,
		SetSmoothFactor = 37,
		SetMotorType = 38,
		SetMotionMode = 39,
		SetInTargetTol = 40,
		SetInTargetTime = 41,
		SetGroupMotionMode = 42,
		GroupClearBuffer = 43,
		MotionBegin = 44,
		GroupPause = 45,
		GroupResume = 46,
		GroupStop = 47,
		CNCAPushSeg = 48,
		CNCAPushMultiSeg = 49,
		CNCAPushType = 50,
		CNCAPushParam = 51,
		SetEncRatio = 52,
		SetSpeedPercent = 53,
		SetEmergencyDeceleration = 54,
		DOutPortToggle = 55,
		DOutPortClear = 56,
		DOutPortSet = 57,
		SetDOutSelect = 58,
		SetDOutPort = 59,
		SetDOutLog = 60,
		SetDOutMode = 61,
		SetDOutType = 62,
		SetDInLog = 63,
		SetDInLogHigh = 64,
		SetDInFilt = 65,
		SetDInMode = 66,
		SetAInMode = 67,
		SetAInFilt = 68,
		SetAInOffset = 69,
		SetAInDB = 70,
		SetAInGain = 71,
		SetAOutPort = 72,
		SetAOutPort_OpenLoop = 73,
		SetAOutMode = 74,
		SetAOutShifts = 75,
		SetAOutOffset = 76,
		SetBiDirConfig = 77,
		CiConnect = 78,
		CiDisconnect = 79,
		GetAllCiSlaveSettings = 80,
		SetCiDeviceType = 81,
		SetCiSyncDef = 82,
		SendRawCmd = 83,
		SendBulkRawCmd = 84,
		GetAllSettingsAxisEvent = 85,
		EventOn = 86,
		EventOff = 87,
		SetPulseWidth = 88,
		SetEventType = 89,
		SelectEvent = 90,
		SetEventBeginPos = 91,
		SetEventEndPos = 92,
		SetEventGap = 93,
		SetEventTableBegIdx = 94,
		SetEventTableEndIdx = 95,
		SetEventTableSelect = 96,
		SetEventTablePosition = 97,
		EventCntr = 98,
		SetLockEn = 99,
		GetLockSrc = 100,
		SetLockSrc = 101,
		GetLockValTable = 102,
		GetUserParam = 103,
		SetUserParam = 104,
		SetUserPWM = 105,
		GetAllSettingUserPWM = 106,
		GetAllSettingErrMap = 107,
		SetMapEncoder = 108,
		SetMapLength = 109,
		SetMapPosGap = 110,
		SetMapStartIndex = 111,
		SetMapStartPos = 112,
		SetMapType = 113,
		SetMapTable = 114,
		GetMapTable = 115,
		GetGantryOn = 116,
		SetGantryOn = 117,
		GetGantryAccFFW = 118,
		SetGantryAccFFW = 119,
		GetGantryPosGain = 120,
		SetGantryPosGain = 121,
		GetGantryVelGain = 122,
		SetGantryVelGain = 123,
		GetGantryVelKi = 124,
		SetGantryVelKi = 125,
		GetGantryFdbk = 126,
		SetGantryFdbk = 127,
		GetGantryOffset = 128,
		SetGantryOffset = 129,
		GetGantryYawRef = 130,
		SetGantryYawRef = 131,
		GetOperateModeSwitch = 132,
		GotoForceMode = 133,
		GotoCurrMode = 134,
		GotoPosMode = 135,
		SetAutoSwitchPos = 136,
		SetAutoRetract = 137,
		GetCurrStatus = 138,
		SetCurrTunePI = 139,
		SetCurrModeSWTrigSrc = 140,
		SetCurrCmdSource = 141,
		SetCurrCmdSlope = 142,
		SetCurrCmdHTime = 143,
		SetCurrCmdVal = 144,
		SetSlowApproach = 145,
		GetForceStattus = 146,
		SetForceTunePID = 147,
		SetForceRefFilt = 148,
		SetForceModeSWTrigSrc = 149,
		SetForceCmdSource = 150,
		SetForceCmdSlope = 151,
		SetForceCmdHTime = 152,
		SetForceCmdVal = 153,
		SetSlowLoggerMode_Gap = 154,
		SetSlowLoggerOnOff = 155,
		SetSlowLoggerParams = 156,
		SetSlowLoggerUpLoad = 157,
		GetSlowLoggerStatus = 158,
		SetSplineBufferTableTime_Position = 159,
		SetSplineModeEdgeModeSlopesCycleNum = 160,
		CalculateSplineInternalBuffer = 161,
		GetSplineStatus = 162,
		GetAlllSettingsAxisForceCurrent = 163,
		GetAlllSettingsAxisForceCurrentArray = 164,
		GetVecAbsTrgt = 165,
		GetVecAccel = 166,
		SetVecAccel = 167,
		GetVecArcCenter = 168,
		SetVecArcCenter = 169,
		GetVecArcDir = 170,
		SetVecArcDir = 171,
		GetVecDecel = 172,
		SetVecDecel = 173,
		GetVecdPosRef = 174,
		GetVecEmrgDec = 175,
		SetVecEmrgDec = 176,
		GetVecEncRatio = 177,
		SetVecEncRatio = 178,
		GetVecJerk = 179,
		SetVecJerk = 180,
		GetVecMemberAxes = 181,
		SetVecMemberAxes = 182,
		GetVecMotionStat = 183,
		GetVecPause = 184,
		SetVecPause = 185,
		GetVecPosRef = 186,
		GetVecSpeed = 187,
		SetVecSpeed = 188,
		GetVecType = 189,
		SetVecType = 190,
		SetVecLinearParam = 191,
		SetVecLinearTrgt = 192,
		SetVecLinearMotionAbsParam = 193,
		SetVecLinearMotionParam = 194,
		SetVecMotionProfile = 195,
		SetVecArcParam = 196,
	}

	public enum CommandType
	{
		External = 0,
		Internal = 1,
	}

	/// <summary>
	/// 1xxx values are controller faults and 2xxx values are load or configuration warnings. The
	/// numbers come from the controller, so they must not change.
	/// </summary>
	public enum ConFaultEnum
	{
		CON_FLT_NONE = 0,
		CON_FLT_ABORT = 1001,
		CON_FLT_SHORT = 1002,
		CON_FLT_ENCODER_DISCONNECTED = 1003,
		CON_FLT_WATCH_DOG = 1004,
		CON_FLT_DEAD_TIME = 1005,
		CON_FLT_HALLS_DISCONNECTED = 1006,
		CON_FLT_MOTOR_STUCK = 1007,
		CON_FLT_BUS_OVER_VOLTAGE = 1008,
		CON_FLT_BUS_UNDER_VOLTAGE = 1009,
		CON_FLT_LOGIC_OVER_VOLTAGE = 1010,
		CON_FLT_LOGIC_UNDER_VOLTAGE = 1011,
		CON_FLT_HIGH_BUS_CURRENT = 1012,
		CON_FLT_PHASE_A_CURRENT = 1013,
		CON_FLT_PHASE_B_CURRENT = 1014,
		CON_FLT_PHASE_C_CURRENT = 1015,
		CON_FLT_MOTOR_CURRENT = 1016,
		CON_FLT_OVER_DRIVER_POWER = 1017,
		CON_FLT_HIGH_IPM_TEMP = 1018,
		CON_FLT_HIGH_VELOCITY = 1019,
		CON_FLT_HIGH_POS_ERR = 1020,
		CON_FLT_HIGH_VEL_ERR = 1021,
		CON_FLT_HIGH_CPU_TEMP = 1022,
		CON_FLT_BUS_OVER_VOLTAGE_ABS = 1023,
		CON_FLT_STO1 = 1024,
		CON_FLT_OVERCURR_A = 1025,
		CON_FLT_AUX_ENC_DISCONNECTED = 1026,
		CON_FLT_IPM_FAULT = 1027,
		CON_FLT_UNKNOWN_ENCODER_TYPE = 1028,
		CON_FLT_UNKNOWN_AUX_ENCODER_TYPE = 1029,
		CON_FLT_ECAM_MASTER_TOO_FAST = 1030,
		CON_FLT_FIFO_TOO_SMALL_ACCLERATION = 1031,
		CON_FLT_IMPROPER_MODULUS_USAGE = 1032,
		CON_FLT_BIT_FAILED = 1033,
		CON_FLT_STO2_OR_VCC_DRIVE = 1034,
		CON_FLT_POWER_CUTOFF = 1035,
		CON_FLT_OVERCURR_B = 1036,
		CON_FLT_LINEAR_AMPLIFIER_OVER_CURR_CONT = 1037,
		CON_FLT_LINEAR_AMPLIFIER_OVER_VOLTAGE = 1038,
		CON_FLT_LINEAR_PWM_AMPLIFIER_CONFLICT = 1039,
		CON_FLT_HIGH_MOTOR_TEMP = 1040,
		CON_FLT_LOGIC_PWR_CUTOFF = 1041,
		CON_FLT_5V_ISO = 1042,
		CON_FLT_CI_DISCONNECTED = 1043,
		CON_FLT_MOTOR_I2T = 1044,
		CON_FLT_BUS_VOLTAGE_FAULT = 1080,
		CON_FLT_STICKY_PULSES = 1081,
		CON_FLT_KILL_INPUT = 1180,
		LOAD_WARNING_INCREASED_ARRAY_SIZE = 2001,
		LOAD_WARNING_UNEXPECTED_FLASH_CONTENT = 2002,
		LOAD_WARNING_OUT_OF_VALUE_LIMITS = 2003,
		LOAD_WARNING_UNEXPECTED_EMPTY_FLASH = 2004,
		LOAD_WARNING_INCREASED_NUM_OF_AXES = 2005,
		LOAD_WARNING_DECREASED_NUM_OF_AXES = 2006,
		INPUT_SHAPING_ILLEGAL_PARAMETERS = 2007,
		MOTOR_POWER_LIMIT__ILLEGAL_PARAMETERS = 2008,
		PSTAT_WARNING_PARAMETER_INVALID = 2009,
		DINMODE_WARNING_TOO_MANY_FUNCS = 2010,
		DOUTMODE_WARNING_INVALID_AXIS = 2011,
		DOUTMODE_WARNING_TOO_MANY_FUNCS = 2012,
		AINMODE_OUT_OF_RANGE = 2013,
	}

	/// <summary>
	/// The values are not in declaration order and have gaps. Each is a device identifier and must
	/// stay as it is.
	/// </summary>
	public enum ControllerType
	{
		AGC300 = 5,
		AGC301 = 11,
		AGD155 = 9,
		Central_I = 6,
		AGM800 = 10,
	}

	public enum GCodeType
	{
		None = 0,
		G00 = 1,
		G01 = 2,
		G02 = 3,
		G03 = 4,
		G04 = 5,
		G28 = 6,
		G92 = 7,
	}

	/// <summary>
	/// CNC type of groups of motion blocks
	/// </summary>
	public enum CNCType
	{
		/// <summary>
		/// Empty segment, can be used for simple syncronization
		/// </summary>
		Empty = 0,

		/// <summary>
		/// Simple linear segment, moves the axes
		/// when motion is completed the velocity in this axis is reached
		/// </summary>
		Linear = 1,

		/// <summary>
		/// An arc block, connecting two points using a given point at the block center
		/// when motion is completed the velocity in this axis reaches 0
		/// </summary>
		Arc = 2,

		/// <summary>
		/// A Helix block, connecting two points in 3 axes, using bulge
		/// to set the center of rotation
		/// When motion is completed the velocity is not 0
		/// </summary>
		Helix = 3,

		/// <summary>
		/// Performs no motion, only delay time
		/// </summary>
		Delay = 4,

		/// <summary>
		/// Can modify accel, decel, speed, speed percentage,
		/// encoder ratio and motion profile parameters
		/// </summary>
		VectorParams = 5,

		/// <summary>
		/// Sets corner parameters
		/// </summary>
		CornerParams = 6,

		/// <summary>
		/// Set real and commanded positions
		/// </summary>
		SetPosition = 7,

		/// <summary>
		/// Write the digital output port
		/// </summary>
		WriteDOPort = 8,

		/// <summary>
		/// Write general data
		/// </summary>
		WriteGenData = 9,

		/// <summary>
		/// Set the motion in absolute or incremental mode
		/// </summary>
		RelativeAbsoluteMode = 10,

		/// <summary>
		/// work with offset: on or off, set or get
		/// </summary>
		CoordinateOffset = 11,

		/// <summary>
		/// internal flag - do not use
		/// </summary>
		WaitGenData = 12,

		/// <summary>
		/// internal flag - do not use
		/// </summary>
		SetCurrPosition = 13,

		/// <summary>
		/// Set auto corner. Use auto calculations for
		/// this corner rather than exact commands
		/// </summary>
		AutoCorner = 14,
		/// <summary>
		/// When axis planned speed is smaller than a third of speed of previous and next move 
		/// it affect the motion of this and next move - see help for exact behavior
		/// Use this command to set the params of this feature
		/// </summary>
		MaxVelJump = 15,
		/// <summary>
		/// Per-axis acceleration limit segment, set with SetMaxAccelParams.
		/// </summary>
		MaxAcc = 16,
		/// <summary>
		/// Synchronously set the value of a general data to up to 4 boards
		/// </summary>
		MultiWriteGenData = 17,

		/// <summary>
		/// Synchronously set the value of a general data to up to 4 boards, after a timeout
		/// </summary>
		MultiWriteGenDataWait = 18
	};
}
