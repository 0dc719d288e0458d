namespace RalleRio
{
	/// <summary>
	/// Adds a fourth, T, axis to the group's linear and arc commands. The ArcXT, ArcYT and ArcZT
	/// take the center as iPos, jPos or kPos plus lPos for T.
	/// </summary>
	public interface ICiGroupAxis : IGroupAxis, INode
	{
		bool LinearAbsolute(int? aPos, int? bPos, int? cPos, int? dPos, int velCruise, int velEnd);

		bool LinearAbsolute(int? aPos, int? bPos, int? cPos, int? dPos, int? ePos, int? fPos, int velCruise, int velEnd);

		bool LinearAbsolute(AxisRef groupAxisMask, int? aPos, int? bPos, int? cPos, int? dPos, int? ePos, int? fPos, int velCruise, int velEnd);

		bool LinearAbsoluteT(int tPos, int velCruise, int velEnd);

		bool LinearAbsoluteXT(int xPos, int tPos, int velCruise, int velEnd);

		bool LinearAbsoluteYT(int yPos, int tPos, int velCruise, int velEnd);

		bool LinearAbsoluteZT(int zPos, int tPos, int velCruise, int velEnd);

		bool LinearAbsoluteXYT(int xPos, int yPos, int tPos, int velCruise, int velEnd);

		bool LinearAbsoluteXZT(int xPos, int zPos, int tPos, int velCruise, int velEnd);

		bool LinearAbsoluteYZT(int yPos, int zPos, int tPos, int velCruise, int velEnd);

		bool LinearAbsoluteXYZT(int xPos, int yPos, int zPos, int tPos, int velCruise, int velEnd);

		bool ArcXT(int xPos, int tPos, int iPos, int lPos, int dir, int velCruise, int velEnd);

		bool ArcYT(int yPos, int tPos, int jPos, int lPos, int dir, int velCruise, int velEnd);

		bool ArcZT(int zPos, int tPos, int kPos, int lPos, int dir, int velCruise, int velEnd);

		bool WriteDOutPort(AxisRef axis, int dOutPortValue);
	}

	public interface ICiSingleAxis : ISingleAxis, INode, ICiSlave
	{
		/// <summary>
		/// ConfigSplineBuffTimePositon : configure the data of spline motion buffers, include spline segment time & spline segment position.
		/// </summary>
		/// <param name="buffTime">poiter to the array of time data</param>
		/// <param name="buffPos">poiter to the array of position data</param>
		/// <returns>True when every point was taken</returns>
		bool ConfigSplineBuffTimePositon(int[] buffTime, int[] buffPos);

		/// <summary>
		/// ConfigSplineModeEdgeModeSlopesCycleNum : configure the data of spline mode, edge mode, slope derivatrives and number of cycle to run.
		/// </summary>
		/// <param name="splineMode">implement differernt calculation algorithom while planning spline speed</param>
		/// <param name="edgeMode">implement different behavior while spline motion end</param>
		/// <param name="slopeDeri">initial spline motion speed slop</param>
		/// <param name="cycleRun">number of spline motion run</param>
		/// <returns>True on success</returns>
		bool ConfigSplineModeEdgeModeSlopesCycleNum(int splineMode, int edgeMode, int[] slopeDeri, int cycleRun);

		/// <summary>
		/// CalSplineMotionPositionCommand : Calculate spline motion position command of the axis.
		/// </summary>
		/// <returns>True on success</returns>
		bool CalSplineMotionPositionCommand(int axisIndex);

		/// <summary>
		///	Begin : Begin the motion according to the axis motion status.
		/// </summary>
		/// <returns>True on success</returns>
		bool Begin();

		/// <summary>
		/// GetSplineMotionStatus : Get the motion status of a spline buffer
		/// </summary>
		/// <param name="indexOfBuffer">index number</param>
		/// <returns>The motion status of a spline buffer</returns>
		int GetSplineMotionStatus(int indexOfBuffer);
	}

	public interface ICiIOModule : IIOModule, INode, ICiSlave
	{
	}

	public interface ICiSlave
	{
		/// <summary>
		/// AGILiS CI Sync definition
		/// </summary>
		int CiSyncDef { get; set; }

		/// <summary>
		/// The device type that connect to CI master
		/// </summary>
		int CiDeviceType { get; set; }

		/// <summary>
		/// Identification string
		/// </summary>
		int[] CiIdentity { get; }

		/// <summary>
		/// CI Status
		/// </summary>
		int[] CiStatus { get; }

		/// <summary>
		/// Bus voltage (millivolts)
		/// </summary>
		int VBus { get; }

		/// <summary>
		/// Logic voltage (millivolts)
		/// </summary>
		int VLogic { get; }

		/// <summary>
		/// Power unit (IPM/BLS) temperature (centi-Celsius)
		/// </summary>
		int PwrTemp { get; }

		/// <summary>
		/// CI Motor temperature (centi-Celsius)
		/// </summary>
		int MotorTemp { get; }

		/// <summary>
		/// Connect Ci slave device
		/// </summary>
		/// <returns></returns>
		bool Connect();

		/// <summary>
		/// Disconnect Ci slave device
		/// </summary>
		/// <returns></returns>
		bool Disconnect();
	}

	public interface IGroupAxis : INode
	{
		/// <summary>
		/// Emergency deceleration
		/// </summary>
		int EmrgDec { get; set; }

		/// <summary>
		/// Percentage of last set speed value
		/// </summary>
		int SpeedPercentage { get; set; }

		/// <summary>
		/// Encoder ratio. User interface conversion
		/// </summary>
		int EncRatio { get; set; }

		/// <summary>
		/// Motion status flags array
		/// </summary>
		int[] Status { get; }

		/// <summary>
		/// Commanded values are what the group was told to do, not measured positions.
		/// </summary>
		int CommandPosition { get; }

		int CommandVelocity { get; }

		/// <summary>
		/// Number of messages that are waiting to be executed.
		/// Value returned is the number of files executed.
		/// For example, iCnt = 4 means that 4 linear files have been executed
		/// where note that a 2 axis ArcXY (or 3 axis helix) counts as 2 files.
		/// </summary>
		int MultiSegmentQueueCount { get; }

		/// <summary>
		/// Upper limit on segments queued from the PC, which MultiSegmentOn sets. Documented
		/// defaults are 10 segments at 250 ms.
		/// </summary>
		int MultiSegQueueSize { get; set; }

		/// <summary>
		/// Pause the group motion - can be resumed
		/// </summary>
		/// <returns></returns>
		bool Pause();

		/// <summary>
		/// Resume the group motion, used after Pause
		/// </summary>
		/// <returns></returns>
		bool Resume();

		/// <summary>
		/// Clear the CNC buffer
		/// </summary>
		/// <returns></returns>
		bool ClearBuffer();

		/// <summary>
		/// Takes an AxisRef mask, so several axes are combined with bitwise OR.
		/// </summary>
		bool Enable(AxisRef groupAxisMask);

		/// <summary>
		/// Start motion
		/// </summary>
		/// <returns></returns>
		bool Begin();

		/// <summary>
		///	Abort the group motion - cannot be resumed
		/// </summary>
		/// <returns></returns>
		bool Abort();

		/// <summary>
		/// Halt the group motion - cannot be resumed. Appears to be a more graceful ending to AbortMotion()
		/// </summary>
		/// <returns></returns>
		bool Stop();

		/// <summary>
		///	Disable bulk messages to the group for position, velocity, and time for
		///	performance improvement when polling the state frequently. 
		///	Note that these values are set to zero when bulk messages are disabled.
		/// </summary>
		void DisableCNCBulkMessaging();

		/// <summary>
		///	Enable bulk messages to the group for position, velocity, and time
		///	after doing a DisableCNCBulkMessaging
		/// </summary>
		void EnableCNCBulkMessaging();

		/// <summary>
		///	Linear move to position in up to three axes
		/// </summary>
		/// <param name="aPos">First axis position (null or no param to exclude)</param>
		/// <param name="bPos">Second axis position (null or no param to exclude)</param>
		/// <param name="cPos">Third axis position (null or no param to exclude)</param>
		/// <param name="velCruise">Velocity during the move</param>
		/// <param name="velEnd">Ending velocity (null or no param for end zero)</param>
		/// <returns></returns>
		bool LinearAbsolute(int? aPos, int? bPos, int? cPos, int velCruise, int velEnd);

		/// <summary>
		/// Single-axis forms of LinearAbsolute. Each moves only its named axis.
		/// </summary>
		bool LinearAbsoluteX(int xPos, int velCruise, int velEnd);

		bool LinearAbsoluteY(int yPos, int velCruise, int velEnd);

		bool LinearAbsoluteZ(int zPos, int velCruise, int velEnd);

		///<summary>
		/// Linear move to an X,Y position
		/// </summary>
		/// <param name="xPos">X axis position (ignored axis on AGS/CNCA, AGC30x, AGD155 master controllers)</param>
		/// <param name="yPos">Y axis position</param>
		/// <param name="velCruise">Velocity during the move</param>
		/// <param name="velEnd">Ending velocity (null or no param for end zero)</param>
		/// <returns></returns>
		bool LinearAbsoluteXY(int xPos, int yPos, int velCruise, int velEnd);

		/// <summary>
		///	Linear move to an X,Z position
		/// </summary>
		/// <param name="xPos">X axis position</param>
		/// <param name="zPos">Z axis position</param>
		/// <param name="velCruise">Velocity during the move</param>
		/// <param name="velEnd">Ending velocity (null or no param for end zero)</param>
		/// <returns></returns>
		bool LinearAbsoluteXZ(int xPos, int zPos, int velCruise, int velEnd);

		/// <summary>
		///	Linear move to an Y,Z position
		/// </summary>
		/// <param name="yPos">Y axis position</param>
		/// <param name="zPos">Z axis position</param>
		/// <param name="velCruise">Velocity during the move</param>
		/// <param name="velEnd">Ending velocity (null or no param for end zero)</param>
		/// <returns></returns>
		bool LinearAbsoluteYZ(int yPos, int zPos, int velCruise, int velEnd);

		/// <summary>
		///	Linear move to an X,Y,Z position
		/// </summary>
		/// <param name="xPos">X axis position</param>
		/// <param name="yPos">Y axis position</param>
		/// <param name="zPos">Z axis position</param>
		/// <param name="velCruise">Velocity during the move</param>
		/// <param name="velEnd">Ending velocity (null or no param for end zero)</param>
		/// <returns></returns>
		bool LinearAbsoluteXYZ(int xPos, int yPos, int zPos, int velCruise, int velEnd);

		/// <summary>
		///	Circular move to an X,Y position
		/// </summary>
		/// <param name="xPos">X axis position at end</param>
		/// <param name="yPos">Y axis position at end</param>
		/// <param name="iPos">X axix position at the center</param>
		/// <param name="jPos">Y axis position at the center</param>
		/// <param name="dir">Direction, clockwise or counterclockwise</param>
		/// <param name="velCruise">Velocity during the move</param>
		/// <param name="velEnd">Ending velocity (null or no param for end zero)</param>
		/// <returns></returns>
		bool ArcXY(int xPos, int yPos, int iPos, int jPos, int dir, int velCruise, int velEnd);

		/// <summary>
		///	Circular move to an X,Z position
		/// </summary>
		/// <param name="xPos">X axis position at end</param>
		/// <param name="zPos">Z axis position at end</param>
		/// <param name="iPos">X axix position at the center</param>
		/// <param name="kPos">Z axis position at the center</param>
		/// <param name="dir">Direction, clockwise or counterclockwise</param>
		/// <param name="velCruise">Velocity during the move</param>
		/// <param name="velEnd">Ending velocity (null or no param for end zero)</param>
		/// <returns></returns>
		bool ArcXZ(int xPos, int zPos, int iPos, int kPos, int dir, int velCruise, int velEnd);

		/// <summary>
		///	Circular move to an Y,Z position
		/// </summary>
		/// <param name="yPos">Y axis position at end</param>
		/// <param name="zPos">Z axis position at end</param>
		/// <param name="jPos">Y axix position at the center</param>
		/// <param name="kPos">Z axis position at the center</param>
		/// <param name="dir">Direction, clockwise or counterclockwise</param>
		/// <param name="velCruise">Velocity during the move</param>
		/// <param name="velEnd">Ending velocity (null or no param for end zero)</param>
		/// <returns></returns>
		bool ArcYZ(int yPos, int zPos, int jPos, int kPos, int dir, int velCruise, int velEnd);

		/// <summary>
		/// Circular move to a X,Y position with extra parameters
		/// </summary>
		/// <param name="xPos">X axis position</param>
		/// <param name="yPos">Y axis position</param>
		/// <param name="iPos">X axix position at the center</param>
		/// <param name="jPos">Y axis position at the center</param>
		/// <param name="dir">Direction, clockwise or counterclockwise</param>
		/// <param name="velCruise">Velocity during the move</param>
		/// <param name="velEnd">Ending velocity</param>
		/// <param name="addtionalCycles">Additional number of cycles</param>
		/// <returns></returns>
		bool ArcXY(int xPos, int yPos, int iPos, int jPos, int dir, int velCruise, int velEnd, int addtionalCycles);

		/// <summary>
		/// Circular move to a X,Z position with extra parameters
		/// </summary>
		/// <param name="xPos">X axis position</param>
		/// <param name="zPos">Z axis position</param>
		/// <param name="iPos">X axis position at the center</param>
		/// <param name="kPos">Z axis position at the center</param>
		/// <param name="dir">Direction, clockwise or counterclockwise</param>
		/// <param name="velCruise">Velocity during the move</param>
		/// <param name="velEnd">Ending velocity</param>
		/// <param name="addtionalCycles">Additional number of cycles</param>
		/// <returns></returns>
		bool ArcXZ(int xPos, int zPos, int iPos, int kPos, int dir, int velCruise, int velEnd, int addtionalCycles);

		/// <summary>
		/// Circular move to a Y,Z position with extra parameters
		/// </summary>
		/// <param name="yPos">Y axis position</param>
		/// <param name="zPos">Z axis position</param>
		/// <param name="jPos">Y axis position at the center</param>
		/// <param name="kPos">Z axis position at the center</param>
		/// <param name="dir">Direction, clockwise or counterclockwise</param>
		/// <param name="velCruise">Velocity during the move</param>
		/// <param name="velEnd">Ending velocity</param>
		/// <param name="addtionalCycles">Additional number of cycles</param>
		/// <returns></returns>
		bool ArcYZ(int yPos, int zPos, int jPos, int kPos, int dir, int velCruise, int velEnd, int addtionalCycles);

		/// <summary>
		///	Delay some time before continuing with next motion
		/// </summary>
		/// <param name="ms">Milliseconds to delay</param>
		/// <returns></returns>
		bool Delay(int ms);

		/// <summary>
		///	Set motion profile values
		/// </summary>
		/// <param name="percentage">Percentage from max speed, in percentage</param>
		/// <param name="accel">Acceleration value</param>
		/// <param name="decel">Decelration value</param>
		/// <param name="sfactor">Smoothing factor (smooth, less harsh)</param>
		/// <returns></returns>
		bool SetMotionProfile(int percentage, int accel, int decel, int sfactor);

		/// <summary>
		///	Set corner parameters
		/// </summary>
		/// <param name="cornerType">invalid, failBlend, blend, or arcs</param>
		/// <param name="radiusMethod">default, dynamic, or fixed</param>
		/// <param name="radiusOrError">radius is set if fixed, error is set if dynamic</param>
		/// <param name="axisAccel">maximum axis acceleration, compared to group</param>
		/// <param name="minAngle">minimum angle for radius/smooth corner, otherwise an exact stop will be made</param>
		/// <param name="accelLimitType">over, equal, or under</param>
		/// <returns></returns>
		bool SetCornerParams(int cornerType, int radiusMethod, int radiusOrError, int axisAccel, int minAngle, int accelLimitType);

		/// <summary>
		///	Define an offset, orientation of all the following GCode commands
		///	in respect to the machine origin (which is defined at the factory)
		/// </summary>
		/// <param name="groupAxisMask">Axis to affect, A-L</param>
		/// <param name="xPosCurrent">X commanded position</param>
		/// <param name="yPosCurrent">Y commanded position</param>
		/// <param name="zPosCurrent">Z commanded position</param>
		/// <returns></returns>
		bool SetStartPositions(AxisRef groupAxisMask, int xPosCurrent, int yPosCurrent, int zPosCurrent);

		/// <summary>
		///	Define an offset, orientation of all the following GCode commands
		///	in respect to the machine origin (which is defined at the factory)
		/// </summary>
		/// <param name="aPos">A Axis start position</param>
		/// <param name="bPos">B Axis start position</param>
		/// <param name="cPos">C Axis start position</param>
		/// <returns></returns>
		bool SetStartPositions(int? aPos, int? bPos, int? cPos);

		/// <summary>
		/// Write digital output port
		/// </summary>
		/// <param name="dOutPortValue"></param>
		/// <returns></returns>
		bool WriteDOutPort(int dOutPortValue);

		/// <summary>
		///	Synchronously write a floating-point parameter to the general data structure for AGS/CNCA masters:
		///	After linear and ARC motions, the ability to write inter arc/linear are set to user input by this command.
		/// AGC30x int userparamIndex (axis 1~32):
		///		1 = Motion status
		///		2 = Axis commanded position
		///		3 = Axis commanded velocity
		///
		/// AGM800 int userparamIndex (axis 1~16):
		///		1~12  = Ain  input
		///		13~16 = CIn  input
		///		17~20 = CIn2 input
		///		21~28 = Dcb  input
		///		29~30 = IMG  input
		///		41~44 = CIout  input
		///		45~48 = CIout2 input
		///		49~56 = Dcb(align 8 bits)  input
		///		57~58 = Dcb(align 32 bits) input
		/// </summary>
		/// <param name="gendataIndex">General data index, 1-31</param>
		/// <param name="gendataValue">General data value (floating-point)</param>
		/// <returns></returns>
		bool WriteGenData(int gendataIndex, int gendataValue);

		/// <summary>
		///	Synchronously write a floating-point parameter to the general data structure for AGC30x/AGD155/AGM800 masters:
		///	After linear and ARC motions, the ability to write intra arc/linear are set to user input by this command.
		/// AGM800 int userparamIndex (axis 1~16):
		/// 	1~12 = Ain  input
		/// 	13~16 = CIn  input
		/// 	17~20 = CIn2 input
		/// 	21~28 = Dcb  input
		/// 	29~30 = IMG  input
		/// 	41~44 = CIout  input
		/// 	45~48 = CIout2 input
		/// </summary>
		/// <param name="axisRef">Corresponding axis</param>
		/// <param name="userparamIndex">Userparam index, 1-10</param>
		/// <param name="userparamValue">Userparam value (floating-point)</param>
		/// <returns></returns>
		bool WriteUserParam(AxisRef axisRef, int userparamIndex, int userparamValue);

		/// <summary>
		/// Synchronously set the value of a general data to up to 4 boards, after a timeout
		/// </summary>
		/// <param name="gendataIndex">Corresponding general data index</param>
		/// <param name="trigTyp">Compared data Type: 1=CmdPos, 2=RealPos, 3=CmdVel,4=RealVel</param>
		/// <param name="trigVal">Compared data value</param>
		/// <returns></returns>
		bool GenDataWait(int gendataIndex, int trigTyp, int trigVal);

		/// <summary>
		///	 Synchronously set the value of a userparam to up to 4 boards, after a timeout.
		///	 After linear and ARC motions, inter arc/linear, motion will pause until specified data is outside the 
		///	 trigger value specified by trigger type. If no timeout triggered,launch corresponding inter arc/linear command.
		/// </summary>
		/// <param name="axisRef">Corresponding axis</param>
		/// <param name="userparamIndex">Userparam index,1-10</param>
		/// <param name="trigTyp">Compared data Type</param>
		/// <param name="trigVal">Compared data value</param>
		/// <returns></returns>
		bool UserParamWait(AxisRef axisRef, int userparamIndex, int trigTyp, int trigVal);

		/// <summary>
		///	Set current position based on axis real position reference.
		///	 For example:A1=100, A2=100, A3=0
		///	 Command: SetRealPos 300, 300, 0 -> Current position become to A1=200=A2=200, A3=0
		/// </summary>
		/// <param name="aPos">First axis position(null or no param to exclude)</param>
		/// <param name="bPos">Second axis position(null or no param to exclude)</param>
		/// <param name="cPos">Third axis position(null or no param to exclude)</param>
		/// <returns></returns>
		bool SetCurrPositions(int? aPos, int? bPos, int? cPos);

		/// <summary>
		///	Set auto corner. Use auto calculations for this corner rather than exact commands
		/// </summary>
		/// <param name="axisRef">Corresponding axis</param>
		/// <returns></returns>
		bool AutoCorner(AxisRef axisRef);

		/// <summary>
		///	When axis planned speed is smaller than speed of previous and next move, 
		///	it may affect the motion of this and next move - see help for exact behavior
		///	Use this command to set params of this feature
		///	jump mode: 0 = Min, 1 = Sum
		///	jump mode default = 0.
		/// </summary>
		/// <param name="aMaxVJ">First axis position</param>
		/// <param name="bMaxVJ">Second axis position</param>
		/// <param name="cMaxVJ">Third axis position</param>
		/// <param name="jumpMode">Jump mode:0 = Min, 1 = Sum</param>
		/// <returns></returns>
		bool SetMaxVelJumpParams(int? aMaxVJ, int? bMaxVJ, int? cMaxVJ, int jumpMode);

		/// <summary>
		///	Set accel params of the group
		///	When axis planned speed is smaller than speed of previous and next move, it may affect the motion: 
		///	the 'minimum per axis' and 'sum of the axes' will determine the additional max acceleration per axis
		/// </summary>
		/// <param name="aMaxAccel">First axis acceleration</param>
		/// <param name="bMaxAccel">Second axis acceleration</param>
		/// <param name="cMaxAccel">Third axis acceleration</param>
		/// <returns></returns>
		bool SetMaxAccelParams(int? aMaxAccel, int? bMaxAccel, int? cMaxAccel);

		/// <summary>
		///	Synchronously set the value of a general data to up to 4 boards
		/// </summary>
		/// <param name="gendataIndex">General data index</param>
		/// <param name="gendataValue1">First general data value</param>
		/// <param name="gendataValue2">Second general data value</param>
		/// <param name="gendataValue3">Third general data value</param>
		/// <param name="gendataValue4">Fourth general data value</param>
		/// <returns></returns>
		bool MultiWriteGenData(int gendataIndex, int gendataValue1, int gendataValue2, int gendataValue3, int gendataValue4);

		/// <summary>
		///	Synchronously set the value of a userparam to up to 4 boards.
		/// </summary>
		/// <param name="axisRef">Corresponding axis</param>
		/// <param name="userparamIndex">Userparam index,1-10</param>
		/// <param name="userparamValue1">First data value</param>
		/// <param name="userparamValue2">Second data value</param>
		/// <param name="userparamValue3">Third data value</param>
		/// <param name="userparamValue4">Fourth data value</param>
		/// <returns></returns>
		bool MultiWriteUserParam(AxisRef axisRef, int userparamIndex, int userparamValue1, int userparamValue2, int userparamValue3, int userparamValue4);

		/// <summary>
		///	Synchronously set the value of a general data to up to 4 boards,after a timeout
		/// </summary>
		/// <param name="gendataIndex">Corresponding general data index</param>
		/// <param name="gendataValue1">First general data value</param>
		/// <param name="gendataValue2">Second general data value</param>
		/// <param name="gendataValue3">Third general data value</param>
		/// <param name="gendataValue4">Fourth general data value</param>
		/// <param name="trigIndex">trigIndex=driver idex(1~4)</param>
		/// <param name="trigTyp">Triiger data type: 1=Real_Pos, 2=realVel, 3=cmdPos, 4=cmdVel</param>
		/// <param name="trigVal">Trigger data value</param>
		/// <returns></returns>
		bool MultiWriteGenDataWait(int gendataIndex, int gendataValue1, int gendataValue2, int gendataValue3, int gendataValue4, int trigIndex, int trigTyp, int trigVal);

		/// <summary>
		///	Synchronously set the value of a general data to up to 4 boards,after a timeout
		/// </summary>
		/// <param name="axisRef">Corresponding axis</param>
		/// <param name="userparamIndex">Corresponding userparam index</param>
		/// <param name="userparamValue1">First userparam value</param>
		/// <param name="userparamValue2">Second userparam value</param>
		/// <param name="userparamValue3">Third userparam value</param>
		/// <param name="userparamValue4">Fourth userparam value</param>
		/// <param name="trigIndex">trigIndex=driver idex(1~4)</param>
		/// <param name="trigTyp">Triiger data type: 1=Real_Pos, 2=realVel, 3=cmdPos, 4=cmdVel</param>
		/// <param name="trigVal">Trigger data value</param>
		/// <returns></returns>
		bool MultiWriteUserParamWait(AxisRef axisRef, int userparamIndex, int userparamValue1, int userparamValue2, int userparamValue3, int userparamValue4, int trigIndex, int trigTyp, int trigVal);

		/// <summary>
		/// Turn on the multi segment function. See the [Multi-Segment Linear and Arcs]
		/// </summary>
		/// <param name="errorHandler"> Multi segment execution error handler, callback called after error occurs</param>
		void MultiSegmentOn(System.EventHandler errorHandler);

		/// <summary>
		/// Turn on the multi segment function. See the [Multi-Segment Linear and Arcs]
		/// </summary>
		/// <param name="errorHandler">Multi segment execution error handler, callback called after error occurs</param>
		/// <param name="msInterval">Time interval that group axis send multi segment queue, maybe 30~300ms, recommend this interval bigger than 100ms.
		/// If no param, use default time 250ms</param>
		/// <param name="segQueueSize">Multi segment queue size that group axis can send. Recommend 5~20 is enough. 
		/// If no param, use default seg queue size 10</param>
		/// <returns></returns>
		bool MultiSegmentOn(System.EventHandler errorHandler, int? msInterval, int? segQueueSize);

		/// <summary>
		/// Turn off the multi segment function and clear multi segment queue.
		/// </summary>
		/// <returns></returns>
		bool MultiSegmentOff();

		/// <summary>
		/// Clear the multi segment queue that send from PC to controller.
		/// </summary>
		void ClearMultiSegmentQueue();
	}
}
