/*
 * Turns group motion and data requests into CNC segment strings and hands them to the controller,
 * one per request or in batches. Each segment method builds a type word with ParseType and, for
 * the nullable forms, a mask and field list with ParseMask and ParsePos, then calls
 * SendAndRecieveCNCPushSeg. That method sends the segment at once as CNCAPushSeg, or, while
 * multi-segment mode is on, puts it on _multiSegQueue. A periodic timer started by MultiSegmentOn
 * drains that queue as CNCAPushMultiSeg. The queue object is also the lock shared by enqueueing,
 * counting, clearing and each timer tick.
 */
using System;
using System.Collections.Generic;
using System.Numerics;
using System.Timers;

namespace RalleRio
{
    /// <summary>
    /// The controller's CNC group. It has no axis letter of its own: it is registered under A and
    /// its settings refresh reads PropertyList[A]. Every motion or data request becomes one CNC
    /// segment, "typeWord,field,...", where the type word holds the CNCType in the high 16 bits
    /// and the axis mask in the low 16 bits, and positions follow in mask-bit order.
    /// </summary>
    class GroupAxis : Node, IGroupAxis
    {
        /// <summary>
        /// Timer period in milliseconds and batch size that MultiSegmentOn uses when its arguments
        /// are null.
        /// </summary>
        private const int DefaultMultiSegInterval = 250;
        private const int DefaultMultiSegQueueSize = 10;
        /// <summary>
        /// Number of CNCAStatus entries that Status reads, and the length of the array it returns.
        /// </summary>
        private const int CncStatusCount = 12;

        /// <summary>
        /// Holds segments waiting for the timer while multi-segment mode is on. The queue object
        /// itself is the lock for the mode check, enqueueing, counting, clearing and each timer
        /// batch.
        /// </summary>
        private readonly Queue<string> _multiSegQueue = new Queue<string>();
        /// <summary>
        /// Read by SendAndRecieveCNCPushSeg to decide whether a segment is queued or sent at once.
        /// </summary>
        private bool _multiSegmentOn = false;
        /// <summary>
        /// Each MultiSegmentOn creates a new timer here, and MultiSegmentOff stops the current one.
        /// </summary>
        private TimerExtension _multiSegTimer;
        private EventHandler _multiSegErrorHandler;
        /// <summary>
        /// In the code here only CommandPosition and CommandVelocity read this flag; when it is
        /// false they report 0 instead of the cached status.
        /// </summary>
        private bool _cncBulkMessaging = true;

        /// <summary>
        /// The base node gets axis A, so Axis is A in every member here: it is the letter prefixing
        /// the Status queries and the index 0 that WriteDOutPort sends.
        /// </summary>
        public GroupAxis(CommunicatorInterface communicatorInterface) : base(AxisRef.A, communicatorInterface) { }

        #region Class Properties

        public int EmrgDec
        {
            get
            {
                // The getters return the cached group setting without asking the controller. They
                // are only as fresh as the last settings refresh or accepted write.
                return this.CommunicatorInterface.PropertyList[this.Axis].GroupSettings[eGroupSetting.EmergencyDeceleration];
            }
            set
            {
                // As with the single-axis settings, the cache changes only after the controller
                // accepts the value.
                if (SendAndRecieveWrapped(CommandList.SetEmergencyDeceleration, value))
                    this.CommunicatorInterface.PropertyList[this.Axis].SetGroupPropertySetting(eGroupSetting.EmergencyDeceleration, value);
            }
        }

        public int SpeedPercentage
        {
            get
            {
                return this.CommunicatorInterface.PropertyList[this.Axis].GroupSettings[eGroupSetting.SpeedPercent];
            }
            set
            {
                if (SendAndRecieveWrapped(CommandList.SetSpeedPercent, value))
                    this.CommunicatorInterface.PropertyList[this.Axis].SetGroupPropertySetting(eGroupSetting.SpeedPercent, value);
            }
        }

        public int EncRatio
        {
            get
            {
                return this.CommunicatorInterface.PropertyList[this.Axis].GroupSettings[eGroupSetting.EncRatio];
            }
            set
            {
                if (SendAndRecieveWrapped(CommandList.SetEncRatio, value))
                    this.CommunicatorInterface.PropertyList[this.Axis].SetGroupPropertySetting(eGroupSetting.EncRatio, value);
            }
        }

        /// <summary>
        /// The twelve eCncStatusParams values, read in one bulk query of CNCAStatus[1..12]. A failed
        /// read gives twelve zeros, never null.
        /// </summary>
        public int[] Status
        {
            get
            {
                int[] status = new int[CncStatusCount];
                // Builds "ACNCAStatus[1];ACNCAStatus[2];...;ACNCAStatus[12]" with no trailing
                // separator, so all twelve values come back in one round trip.
                string query = "";
                for (int i = 1; i <= CncStatusCount; i++)
                    query += string.Format(i == CncStatusCount ? "{0}CNCAStatus[{1}]" : "{0}CNCAStatus[{1}];", Axis, i);

                if (SendAndRecieveWrapped(CommandList.SendBulkRawCmd, out string response, query))
                {
                    // The replies come back joined by '>', one per statement, and reply k fills
                    // status[k-1]. A short response leaves the remaining entries at 0, and extra
                    // replies are ignored.
                    string[] vs = response.Split('>');
                    for (int i = 0; i < vs.Length && i < CncStatusCount; i++)
                        status[i] = Convert.ToInt32(vs[i]);
                }
                return status;
            }
        }

        /// <summary>
        /// The group axis's commanded position and velocity from the last status poll; 0 while CNC
        /// bulk messaging is disabled.
        /// </summary>
        public int CommandPosition => _cncBulkMessaging ? this.CommunicatorInterface.PropertyList[this.Axis].Statuses.PosRef : 0;

        public int CommandVelocity => _cncBulkMessaging ? this.CommunicatorInterface.PropertyList[this.Axis].Statuses.dPosRef : 0;

        /// <summary>
        /// Read under the queue lock, so it never sees a batch that the timer has only half
        /// removed.
        /// </summary>
        public int MultiSegmentQueueCount
        {
            get
            {
                lock (_multiSegQueue)
                    return _multiSegQueue.Count;
            }
        }

        /// <summary>
        /// Upper bound on the segments per timer batch. MultiSegmentOn overwrites it, so a value
        /// set before that call lasts only until the call.
        /// </summary>
        public int MultiSegQueueSize { get; set; } = DefaultMultiSegQueueSize;

        #endregion

        #region Class Functions

        /// <summary>
        /// These group commands go straight to SendAndRecieveWrapped and bypass the multi-segment
        /// queue. They act at once even while segments are still waiting on the PC, and each
        /// returns whether the controller accepted it.
        /// </summary>
        public bool Pause() => SendAndRecieveWrapped(CommandList.GroupPause);

        public bool Resume() => SendAndRecieveWrapped(CommandList.GroupResume);

        public bool ClearBuffer() => SendAndRecieveWrapped(CommandList.GroupClearBuffer);

        public bool Begin() => SendAndRecieveWrapped(CommandList.MotionBegin);

        public bool Abort() => SendAndRecieveWrapped(CommandList.Abort);

        public bool Stop() => SendAndRecieveWrapped(CommandList.GroupStop);

        /// <summary>
        /// Puts every axis of the mask in group motion mode; the first refusal ends it with false.
        /// </summary>
        public bool Enable(AxisRef groupAxisMask)
        {
            if (groupAxisMask == AxisRef.None) return false;
            // Walks every AxisRef value and keeps those whose bits are in the mask, so a mask of
            // A|C sends the command to A and then to C.
            foreach (AxisRef axis in Enum.GetValues(typeof(AxisRef)))
            {
                if (axis == AxisRef.None || (groupAxisMask & axis) == 0)
                    continue;
                // The template addresses its {0} axis, so each member is sent under its own letter
                // rather than this node's.
                QueuePopData popData;
                if (!CommunicatorInterface.SendAndRecieve(new QueuePushData { Axis = axis, MsgCommand = CommandList.SetGroupMotionMode, Value = new object[0] }, out popData, out _))
                    return Error.Set(CommandList.SetGroupMotionMode, popData.ErrorString);
            }
            // Reached only when every member accepted. After an earlier refusal, the axes already
            // switched stay in group motion mode, because nothing is undone.
            return true;
        }

        public void DisableCNCBulkMessaging() => _cncBulkMessaging = false;

        public void EnableCNCBulkMessaging() => _cncBulkMessaging = true;

        public bool LinearAbsolute(int? aPos, int? bPos, int? cPos, int velCruise, int velEnd)
        {
            // A null position leaves its axis out of both the mask and the fields. With aPos 100,
            // bPos null and cPos 300 the mask is 1|4 = 5, and the segment reads
            // "typeWord,100,300,velCruise,velEnd". If all three are null the mask is None, and the
            // call returns false without sending anything.
            AxisRef axisMask = ParseMask(aPos, bPos, cPos);
            if (axisMask == AxisRef.None) return false;
            return SendAndRecieveCNCPushSeg(string.Format("{0},{1},{2},{3}", ParseType(CNCType.Linear, axisMask), ParsePos(aPos, bPos, cPos), velCruise, velEnd));
        }

        /// <summary>
        /// X, Y and Z stand for the A, B and C axes.
        /// </summary>
        public bool LinearAbsoluteX(int xPos, int velCruise, int velEnd)
        {
            // The fixed-axis forms skip ParseMask, so every position is required and the method
            // itself fixes the mask.
            return SendAndRecieveCNCPushSeg(string.Format("{0},{1},{2},{3}", ParseType(CNCType.Linear, AxisRef.A), xPos, velCruise, velEnd));
        }

        public bool LinearAbsoluteY(int yPos, int velCruise, int velEnd)
        {
            return SendAndRecieveCNCPushSeg(string.Format("{0},{1},{2},{3}", ParseType(CNCType.Linear, AxisRef.B), yPos, velCruise, velEnd));
        }

        public bool LinearAbsoluteZ(int zPos, int velCruise, int velEnd)
        {
            return SendAndRecieveCNCPushSeg(string.Format("{0},{1},{2},{3}", ParseType(CNCType.Linear, AxisRef.C), zPos, velCruise, velEnd));
        }

        public bool LinearAbsoluteXY(int xPos, int yPos, int velCruise, int velEnd)
        {
            return SendAndRecieveCNCPushSeg(string.Format("{0},{1},{2},{3},{4}", ParseType(CNCType.Linear, AxisRef.A | AxisRef.B), xPos, yPos, velCruise, velEnd));
        }

        public bool LinearAbsoluteXZ(int xPos, int zPos, int velCruise, int velEnd)
        {
            return SendAndRecieveCNCPushSeg(string.Format("{0},{1},{2},{3},{4}", ParseType(CNCType.Linear, AxisRef.A | AxisRef.C), xPos, zPos, velCruise, velEnd));
        }

        public bool LinearAbsoluteYZ(int yPos, int zPos, int velCruise, int velEnd)
        {
            return SendAndRecieveCNCPushSeg(string.Format("{0},{1},{2},{3},{4}", ParseType(CNCType.Linear, AxisRef.B | AxisRef.C), yPos, zPos, velCruise, velEnd));
        }

        public bool LinearAbsoluteXYZ(int xPos, int yPos, int zPos, int velCruise, int velEnd)
        {
            return SendAndRecieveCNCPushSeg(string.Format("{0},{1},{2},{3},{4},{5}", ParseType(CNCType.Linear, AxisRef.A | AxisRef.B | AxisRef.C), xPos, yPos, zPos, velCruise, velEnd));
        }

        /// <summary>
        /// The seven-argument arcs are the eight-argument ones with no additional cycles.
        /// </summary>
        public bool ArcXY(int xPos, int yPos, int iPos, int jPos, int dir, int velCruise, int velEnd) => ArcXY(xPos, yPos, iPos, jPos, dir, velCruise, velEnd, 0);

        public bool ArcXZ(int xPos, int zPos, int iPos, int kPos, int dir, int velCruise, int velEnd) => ArcXZ(xPos, zPos, iPos, kPos, dir, velCruise, velEnd, 0);

        public bool ArcYZ(int yPos, int zPos, int jPos, int kPos, int dir, int velCruise, int velEnd) => ArcYZ(yPos, zPos, jPos, kPos, dir, velCruise, velEnd, 0);

        /// <summary>
        /// Same fields as CiGroupAxis's arcs, with the additional cycles in the first of the two
        /// trailing fields.
        /// </summary>
        public bool ArcXY(int xPos, int yPos, int iPos, int jPos, int dir, int velCruise, int velEnd, int addtionalCycles)
        {
            // The last field is always 0.
            return SendAndRecieveCNCPushSeg(string.Format("{0},{1},{2},{3},{4},{5},{6},{7},{8},{9}", ParseType(CNCType.Arc, AxisRef.A | AxisRef.B), xPos, yPos, iPos, jPos, dir, velCruise, velEnd, addtionalCycles, 0));
        }

        public bool ArcXZ(int xPos, int zPos, int iPos, int kPos, int dir, int velCruise, int velEnd, int addtionalCycles)
        {
            return SendAndRecieveCNCPushSeg(string.Format("{0},{1},{2},{3},{4},{5},{6},{7},{8},{9}", ParseType(CNCType.Arc, AxisRef.A | AxisRef.C), xPos, zPos, iPos, kPos, dir, velCruise, velEnd, addtionalCycles, 0));
        }

        public bool ArcYZ(int yPos, int zPos, int jPos, int kPos, int dir, int velCruise, int velEnd, int addtionalCycles)
        {
            return SendAndRecieveCNCPushSeg(string.Format("{0},{1},{2},{3},{4},{5},{6},{7},{8},{9}", ParseType(CNCType.Arc, AxisRef.B | AxisRef.C), yPos, zPos, jPos, kPos, dir, velCruise, velEnd, addtionalCycles, 0));
        }

        public bool Delay(int ms)
        {
            // Delay, motion profile and corner segments carry mask None, so their type word is
            // just the type shifted left 16.
            return SendAndRecieveCNCPushSeg(string.Format("{0},{1}", ParseType(CNCType.Delay, AxisRef.None), ms));
        }

        public bool SetMotionProfile(int percentage, int accel, int decel, int sfactor)
        {
            return SendAndRecieveCNCPushSeg(string.Format("{0},{1},{2},{3},{4}", ParseType(CNCType.VectorParams, AxisRef.None), percentage, accel, decel, sfactor));
        }

        public bool SetCornerParams(int cornerType, int radiusMethod, int radiusOrError, int axisAccel, int minAngle, int accelLimitType)
        {
            return SendAndRecieveCNCPushSeg(string.Format("{0},{1},{2},{3},{4},{5},{6}", ParseType(CNCType.CornerParams, AxisRef.None), cornerType, radiusMethod, radiusOrError, axisAccel, minAngle, accelLimitType));
        }

        public bool SetStartPositions(AxisRef groupAxisMask, int xPosCurrent, int yPosCurrent, int zPosCurrent)
        {
            return SendAndRecieveCNCPushSeg(string.Format("{0},{1},{2},{3}", ParseType(CNCType.SetPosition, groupAxisMask), xPosCurrent, yPosCurrent, zPosCurrent));
        }

        public bool SetStartPositions(int? aPos, int? bPos, int? cPos)
        {
            // Follows the same mask and field rule as LinearAbsolute, without velocities.
            // SetCurrPositions below differs only in its CNCType.
            AxisRef axisMask = ParseMask(aPos, bPos, cPos);
            if (axisMask == AxisRef.None) return false;
            return SendAndRecieveCNCPushSeg(string.Format("{0},{1}", ParseType(CNCType.SetPosition, axisMask), ParsePos(aPos, bPos, cPos)));
        }

        public bool SetCurrPositions(int? aPos, int? bPos, int? cPos)
        {
            AxisRef axisMask = ParseMask(aPos, bPos, cPos);
            if (axisMask == AxisRef.None) return false;
            return SendAndRecieveCNCPushSeg(string.Format("{0},{1}", ParseType(CNCType.SetCurrPosition, axisMask), ParsePos(aPos, bPos, cPos)));
        }

        public bool AutoCorner(AxisRef axisRef)
        {
            // An AutoCorner segment is the type word alone, with axisRef as its mask and no
            // fields.
            return SendAndRecieveCNCPushSeg(string.Format("{0}", ParseType(CNCType.AutoCorner, axisRef)));
        }

        public bool SetMaxVelJumpParams(int? aMaxVJ, int? bMaxVJ, int? cMaxVJ, int jumpMode)
        {
            AxisRef axisMask = ParseMask(aMaxVJ, bMaxVJ, cMaxVJ);
            if (axisMask == AxisRef.None) return false;
            // Example: aMaxVJ 500, bMaxVJ null, cMaxVJ 700 and jumpMode 1 give mask 5 and the
            // fields "500,700,1", with jumpMode always last.
            return SendAndRecieveCNCPushSeg(string.Format("{0},{1},{2}", ParseType(CNCType.MaxVelJump, axisMask), ParsePos(aMaxVJ, bMaxVJ, cMaxVJ), jumpMode));
        }

        public bool SetMaxAccelParams(int? aMaxAccel, int? bMaxAccel, int? cMaxAccel)
        {
            AxisRef axisMask = ParseMask(aMaxAccel, bMaxAccel, cMaxAccel);
            if (axisMask == AxisRef.None) return false;
            return SendAndRecieveCNCPushSeg(string.Format("{0},{1}", ParseType(CNCType.MaxAcc, axisMask), ParsePos(aMaxAccel, bMaxAccel, cMaxAccel)));
        }

        /// <summary>
        /// Writes the output port of this group's axis, named in a field of its own as in
        /// CiGroupAxis.WriteDOutPort.
        /// </summary>
        public bool WriteDOutPort(int dOutPortValue)
        {
            // ParseAxis turns this node's axis A into bit index 0, so the segment reads
            // "typeWord,0,value".
            return SendAndRecieveCNCPushSeg(string.Format("{0},{1},{2}", ParseType(CNCType.WriteDOPort, AxisRef.None), ParseAxis(Axis), dOutPortValue));
        }

        // General data and user parameters share the data segment types: a general-data segment
        // carries mask None, a user-parameter segment carries its axis as the mask.

        public bool WriteGenData(int gendataIndex, int gendataValue)
        {
            return SendAndRecieveCNCPushSeg(string.Format("{0},{1},{2}", ParseType(CNCType.WriteGenData, AxisRef.None), gendataIndex, gendataValue));
        }

        public bool WriteUserParam(AxisRef axisRef, int userparamIndex, int userparamValue)
        {
            return SendAndRecieveCNCPushSeg(string.Format("{0},{1},{2}", ParseType(CNCType.WriteGenData, axisRef), userparamIndex, userparamValue));
        }

        public bool GenDataWait(int gendataIndex, int trigTyp, int trigVal)
        {
            return SendAndRecieveCNCPushSeg(string.Format("{0},{1},{2},{3}", ParseType(CNCType.WaitGenData, AxisRef.None), gendataIndex, trigTyp, trigVal));
        }

        public bool UserParamWait(AxisRef axisRef, int userparamIndex, int trigTyp, int trigVal)
        {
            return SendAndRecieveCNCPushSeg(string.Format("{0},{1},{2},{3}", ParseType(CNCType.WaitGenData, axisRef), userparamIndex, trigTyp, trigVal));
        }

        public bool MultiWriteGenData(int gendataIndex, int gendataValue1, int gendataValue2, int gendataValue3, int gendataValue4)
        {
            // The multi forms carry four values after the index. The wait forms then add a trigger
            // index, type and value.
            return SendAndRecieveCNCPushSeg(string.Format("{0},{1},{2},{3},{4},{5}", ParseType(CNCType.MultiWriteGenData, AxisRef.None), gendataIndex, gendataValue1, gendataValue2, gendataValue3, gendataValue4));
        }

        public bool MultiWriteUserParam(AxisRef axisRef, int userparamIndex, int userparamValue1, int userparamValue2, int userparamValue3, int userparamValue4)
        {
            return SendAndRecieveCNCPushSeg(string.Format("{0},{1},{2},{3},{4},{5}", ParseType(CNCType.MultiWriteGenData, axisRef), userparamIndex, userparamValue1, userparamValue2, userparamValue3, userparamValue4));
        }

        public bool MultiWriteGenDataWait(int gendataIndex, int gendataValue1, int gendataValue2, int gendataValue3, int gendataValue4, int trigIndex, int trigTyp, int trigVal)
        {
            return SendAndRecieveCNCPushSeg(string.Format("{0},{1},{2},{3},{4},{5},{6},{7},{8}", ParseType(CNCType.MultiWriteGenDataWait, AxisRef.None), gendataIndex, gendataValue1, gendataValue2, gendataValue3, gendataValue4, trigIndex, trigTyp, trigVal));
        }

        public bool MultiWriteUserParamWait(AxisRef axisRef, int userparamIndex, int userparamValue1, int userparamValue2, int userparamValue3, int userparamValue4, int trigIndex, int trigTyp, int trigVal)
        {
            return SendAndRecieveCNCPushSeg(string.Format("{0},{1},{2},{3},{4},{5},{6},{7},{8}", ParseType(CNCType.MultiWriteGenDataWait, axisRef), userparamIndex, userparamValue1, userparamValue2, userparamValue3, userparamValue4, trigIndex, trigTyp, trigVal));
        }

        /// <summary>
        /// Uses the default interval and batch size, and drops the bool result of the full
        /// overload.
        /// </summary>
        public void MultiSegmentOn(EventHandler errorHandler) => MultiSegmentOn(errorHandler, null, null);

        /// <summary>
        /// From now on segments are queued on the PC; every msInterval up to MultiSegQueueSize of
        /// them go to the controller in one message. A refused message calls errorHandler.
        /// </summary>
        public bool MultiSegmentOn(EventHandler errorHandler, int? msInterval, int? segQueueSize)
        {
            // Stopping first means a repeated call replaces the old timer and handler instead of
            // running two timers. It also drops any segments still queued from the previous
            // session.
            MultiSegmentOff();
            _multiSegErrorHandler = errorHandler;
            MultiSegQueueSize = segQueueSize ?? DefaultMultiSegQueueSize;
            _multiSegTimer = new TimerExtension();
            // SendMultiSegments runs on every tick until MultiSegmentOff stops this timer.
            _multiSegTimer.Initialize(SendMultiSegments, msInterval ?? DefaultMultiSegInterval, TimerExtension.TimerMode.Periodic);
            // The flag is raised before the timer starts. From here on every segment method queues
            // its segment instead of sending it.
            _multiSegmentOn = true;
            _multiSegTimer.Start();
            // Always true. Failures of queued segments show up only later, through errorHandler.
            return true;
        }

        public bool MultiSegmentOff()
        {
            // The flag drops first, so segments pushed from here on are sent directly instead of
            // queued behind a stopped timer.
            _multiSegmentOn = false;
            _multiSegTimer?.Stop();
            // Segments still queued are discarded, not sent. A tick that is already sending holds
            // the lock, so the clear waits until that batch is done.
            ClearMultiSegmentQueue();
            return true;
        }

        public void ClearMultiSegmentQueue()
        {
            lock (_multiSegQueue)
                _multiSegQueue.Clear();
        }

        #endregion

        #region Segment helpers

        /// <summary>
        /// Sends one segment, or queues it while the multi-segment queue is on.
        /// </summary>
        protected bool SendAndRecieveCNCPushSeg(string segment)
        {
            lock (_multiSegQueue)
            {
                if (_multiSegmentOn)
                {
                    _multiSegQueue.Enqueue(segment);
                    // Here true only means the segment was queued; the controller has not seen it
                    // yet.
                    return true;
                }
            }
            // The direct send happens outside the lock, so it neither waits for nor holds up a
            // running timer batch.
            return SendAndRecieveWrapped(CommandList.CNCAPushSeg, segment);
        }

        /// <summary>
        /// The segment's type word: type in the high 16 bits, axis mask in the low 16 bits.
        /// </summary>
        protected int ParseType(CNCType type, AxisRef mask)
        {
            // Example: a type whose value is 2, with mask A|B (3), gives 2*65536+3 = 131075. The
            // mask must fit in 16 bits, or it runs into the type field.
            return ((int)type << 16) | (int)mask;
        }

        /// <summary>
        /// The axis as its bit index: A = 0, B = 1, ...
        /// </summary>
        protected int ParseAxis(AxisRef axis)
        {
            // Axis C (4) gives 2. For a mask with several bits it returns the index of the lowest
            // bit, and None (0) gives 32.
            return BitOperations.TrailingZeroCount((int)axis);
        }

        private static AxisRef ParseMask(int? aPos, int? bPos, int? cPos)
        {
            // Bits 1, 2 and 4 mark a, b and c as present; for example (5, null, 7) gives 1|4 = 5.
            return (AxisRef)((aPos != null ? 1 : 0) | (bPos != null ? 2 : 0) | (cPos != null ? 4 : 0));
        }

        private static string ParsePos(int? aPos, int? bPos, int? cPos)
        {
            // Each present value is written with a trailing comma, and the last comma is trimmed.
            // So (5, null, 7) gives "5,7", in the same lowest-bit-first order as the mask.
            return (
                (aPos != null ? string.Format("{0},", aPos) : "") +
                (bPos != null ? string.Format("{0},", bPos) : "") +
                (cPos != null ? string.Format("{0},", cPos) : "")
                ).TrimEnd(new char[] { ',' });
        }

        private void SendMultiSegments(object sender, ElapsedEventArgs e)
        {
            // The queue stays locked through the send, so ticks that overlap keep segment order.
            lock (_multiSegQueue)
            {
                // An empty queue sends nothing, so idle ticks cause no controller traffic.
                if (_multiSegQueue.Count == 0)
                    return;
                List<string> segments = new List<string>();
                // Takes at most MultiSegQueueSize segments, in arrival order. With 23 queued and a
                // size of 10, three ticks send 10, 10 and 3.
                while (_multiSegQueue.Count > 0 && segments.Count < MultiSegQueueSize)
                    segments.Add(_multiSegQueue.Dequeue());
                // The batch goes out as one string of segments joined by ';'. A refused batch is
                // not put back on the queue: its segments are lost, and only errorHandler is told,
                // with this node as sender.
                if (!SendAndRecieveWrapped(CommandList.CNCAPushMultiSeg, string.Join(";", segments)))
                    _multiSegErrorHandler?.Invoke(this, EventArgs.Empty);
            }
        }

        #endregion
    }
}
