/*
 * Turns queued command requests into controller message strings, sends them through a CommAPI
 * connection one exchange at a time, and parses the replies into per-axis InternalProperty
 * records. SendAndRecieve is the entry point. It handles Connect, Disconnect and homing from a
 * file itself. For any other command it fills a template from CommandDirectory.list with the axis
 * and values, lets ReBuildMessage widen the I/O settings queries, and passes the text to Send.
 * Send runs the exchange, fails on any reply containing "ERR", and writes AllStat and Internal
 * replies into PropertyList. A successful Connect must come before other commands, since it
 * creates AllStat and the PropertyList entries that Send and ReBuildMessage index.
 */
using System;
using System.Collections.Generic;
using System.Threading;
using System.IO;
using AAComm;
using AAComm.Services;
using AAComm.Shared;

namespace RalleRio
{
    /// <summary>
    /// A motors communications and motion interface object that provides access to various motors settings and general 
    /// commands, provides extensive feedback and error checking. MOST motor functions are accessable through 
    /// the motors Communicator object.
    /// </summary>

    public class CommunicatorInterface : IDisposable
    {
        #region members

        /// <summary>
        /// Interpreter for the controller's AllStat replies
        /// </summary>
        public AAComm.Services.AllStatInterpreter AllStat;

        /// <summary>
        /// Prefix of the names of automatically created connections
        /// </summary>
        public const string AutoConnectionNamePrefix = "Auto";

        /// <summary>
        /// Current loop sample rate reported by the controller
        /// </summary>
        public int SampleRate { get { return CommApi.IdentityContainer.CurrentLoopSampleRate; } }

        /// <summary>
        /// Holds one InternalProperty per axis, added on a successful Connect. ReBuildMessage reads
        /// the I/O counts from it, and the Parse methods and the AllStat branches of Send write
        /// into it. Entries that already exist are kept on a later Connect.
        /// </summary>
        internal Dictionary<AxisRef, InternalProperty> PropertyList = new Dictionary<AxisRef, InternalProperty>();
        /// <summary>
        /// Only SendAndRecieve takes this lock, so each whole request (connect, file read, or send
        /// and reply) finishes before the next one starts. Send and the Parse methods take no lock
        /// of their own.
        /// </summary>
        private readonly object SendAndRecieveLock = new object();

        /// <summary>
        /// AACommAPI object which handles the physical interface layer for communications
        /// </summary>
        public readonly AAComm.CommAPI CommApi = new CommAPI();

        // Events 
        private readonly ManualResetEvent _commandRecievedEvent = new ManualResetEvent(false);
        /// <summary>
        /// HandleDisconnect sets this event. As a ManualResetEvent it stays signalled until it is
        /// reset.
        /// </summary>
        private readonly ManualResetEvent _disconnectedEvent = new ManualResetEvent(false);
        
        // Timeouts
        /// <summary>
        /// Timeout to attempt to communicate to the controller
        /// </summary>
        public int TimeoutMsForSending = 2000;
        
        // Flags on the status of this AAMotion communicator
        /// <summary>
        /// Flag if the Axis internal proerpty has been updated from controller
        /// </summary>
        public bool AxisInternalPropertyUpdatedFromController = false;

        #endregion members

        #region Constructors

        /// <summary>
        /// A motors communications and motion interface object, Communicator.
        /// </summary>
        public CommunicatorInterface()
        {
            // Each new instance starts the AAComm server through the static CommAPI call, before
            // any connection exists. OpenAACommServer makes the same call.
            CommAPI.StartAACommServer("");
        }
        #endregion Constructors

        #region Open & Close Connections

        /// <summary>
        /// Gets whether this connection is connected.
        /// </summary>
        /// <value>
        /// True if this connection is connected; false, otherwise.
        /// </value>
        public bool IsConnected { get { return CommApi.IsConnected; } }

#endregion Open & Close Connections

        #region Communication

        /// <summary>
        /// Returns true when the request succeeded. outData carries the integer value, the reply
        /// text and any error text. CommandString returns the text actually sent, the word
        /// "Connect" or "Disconnect" for those two commands, or an empty string when a homing file
        /// has no HomingDef line. cmdType reaches the controller message only on the default path,
        /// where Internal lets Send parse the reply into PropertyList. Exceptions from the file
        /// reader, the formatting or the parsers pass out of the method, and the lock is released
        /// as they do.
        /// </summary>
        internal bool SendAndRecieve(QueuePushData inData, out QueuePopData outData, out string CommandString, CommandType cmdType = CommandType.External)
        {
            // Every return path, including the early failures, hands back a value of 0 and empty
            // strings instead of nulls. Callers may therefore read ValueString and ErrorString
            // without checking for null.
            outData = new QueuePopData { Value = default(int), ValueString = string.Empty, ErrorString = string.Empty };

            // The lock covers the whole switch, so a slow connect or a long homing file also
            // blocks other callers.
            lock (SendAndRecieveLock)
            {
                bool returnFlag;
                string _msgReceived;
                string _errorString;
                int _lastReturnedValue;

                // Connect, Disconnect and HomeSequeceFromFile are handled here. Every other
                // command goes through the default template path.
                switch (inData.MsgCommand)
                {
                    case CommandList.Connect:
                        // Value[0] is cast to the channel type. Value[1] must be a byte array of
                        // at least four bytes, whose first four bytes become ET_IP_1 to ET_IP_4 in
                        // order.
                        ConnectionData CurrentConnectionData = new ConnectionData
                        {
                            Name = AutoConnectionNamePrefix + " (Ethernet)",
                            CommChannelType = (ChannelType)inData.Value[0],
                            ET_IP_1 = ((byte[])inData.Value[1])[0],
                            ET_IP_2 = ((byte[])inData.Value[1])[1],
                            ET_IP_3 = ((byte[])inData.Value[1])[2],
                            ET_IP_4 = ((byte[])inData.Value[1])[3],
                        };

                        // The result of TestConnection is not checked. Only the results of Connect
                        // decide whether the request succeeds.
                        CommApi.TestConnection(CurrentConnectionData, false);
                        var connectResults = CommApi.Connect(CurrentConnectionData, false);
                        if (connectResults != ConnectResult.NoError)
                        {
                            // When the controller reports it is already connected, the connect is
                            // retried with the second argument set to true. A retry that fails
                            // too fails the connect.
                            if (connectResults == ConnectResult.AlreadyConnected2)
                            {
                                connectResults = CommApi.Connect(CurrentConnectionData, true);
                            }
                            if (connectResults != ConnectResult.NoError)
                            {
                                // The error text is the name of the ConnectResult value that the
                                // connect, or its retry, returned.
                                outData.ErrorString = connectResults.ToString();
                                CommandString = "Connect";

                                return false;
                            }
                        }
                        // Send parses AllStat replies with this interpreter, so AllStat queries
                        // work only after a successful Connect. It is rebuilt from the
                        // controller's identity on each successful connect.
                        AllStat = new AAComm.Services.AllStatInterpreter(CommApi.IdentityContainer.NewFeatures_1);
                        // Adds one entry for each value of the AxisRef enum. The ContainsKey check
                        // keeps the objects from an earlier connect, so their stored settings and
                        // counts survive a reconnect.
                        foreach (AxisRef axis in Enum.GetValues(typeof(AxisRef)))
                        {
                            if (!PropertyList.ContainsKey(axis))
                                PropertyList.Add(axis, new InternalProperty(CommApi));
                        }

                        // Set on each successful connect. Nothing in this class clears it, and a
                        // disconnect leaves it true.
                        AxisInternalPropertyUpdatedFromController = true;
                        CommandString = "Connect";
                        return true;
                    // Always returns true, whatever Disconnect does. outData keeps its empty
                    // initial values.
                    case CommandList.Disconnect:
                        CommApi.Disconnect();
                        CommandString = "Disconnect";
                        return true;
                    // Sends the homing sequence read from the file named in Value[0]. Lines before
                    // the first one starting with "HomingDef" are skipped. That line and every
                    // line after it are sent, each prefixed with the axis letter and ended with
                    // ';'. After them the command turns homing on with "<axis>HomingOn=1;". The
                    // whole sequence goes out as one message. A file with no such line sends
                    // nothing and fails. The reader is closed however the block is left.
                    case CommandList.HomeSequeceFromFile:
                    {
                        // Slot 0 stays empty because filling starts at index 1, so slots 1 to 599
                        // hold the HomingDef line and the lines after it.
                        object[] lines = new object[600];

                        using StreamReader sr = new StreamReader((string)inData.Value[0]);
                        // Reads the file named in Value[0] line by line and discards lines until
                        // one starts with "HomingDef".
                        string line = sr.ReadLine();
                        while (line != null && !line.StartsWith("HomingDef"))
                        {
                            line = sr.ReadLine();
                        }
                        if (line == null)
                        {
                            outData.ErrorString = "No HomingDef line in " + inData.Value[0];
                            CommandString = string.Empty;
                            return false;
                        }

                        // x is the next free slot. After the loop it is one past the last stored
                        // line, which is the bound the joining loop uses.
                        int x = 1;

                        while (line != null)
                        {
                            // Example: for axis B, the line "HomingDef=1" is stored as
                            // "BHomingDef=1;". The enum name of the axis is the prefix.
                            lines[x] = inData.Axis.ToString() + line + ";";
                            line = sr.ReadLine();
                            x = x + 1;
                        }

                        sr.Close();

                        string commandMsg = string.Empty;
                        // Joins slots 1 to x-1 in file order with no separator beyond each line's
                        // own ';'. A file whose lines from HomingDef on are "HomingDef=1" and
                        // "HomingSpeed=5" yields, for axis B, "BHomingDef=1;BHomingSpeed=5;".
                        for (int i = 1; i < x; i++)
                        {
                            commandMsg += lines[i];
                        }

                        // The homing-on assignment always goes last. The example above becomes
                        // "BHomingDef=1;BHomingSpeed=5;BHomingOn=1;".
                        commandMsg = commandMsg + inData.Axis.ToString() + "HomingOn=1;";

                        // Only the message type is taken from the directory entry for this
                        // command. The template text is replaced by the lines built from the file.
                        Command cmd = new Command
                        {
                            Type = CommandDirectory.list[inData.MsgCommand].Type,
                            Value = commandMsg
                        };
                        // The timeout passed is null, so Send uses its 2000 ms default rather than
                        // TimeoutMsForSending. CmdType is not set on this command.
                        returnFlag = this.Send(cmd, null, out _msgReceived, out _errorString, out _lastReturnedValue);
                        outData.Value = _lastReturnedValue;
                        outData.ValueString = _msgReceived;
                        outData.ErrorString = _errorString;
                        CommandString = commandMsg;
                        return returnFlag;
                    }

                    default:
                        // Slot 0 holds the axis and slots 1 onward hold the request values in
                        // order, so {0} in a template is the axis letter and {1} the first value.
                        // string.Format writes unused null slots as empty text.
                        object[] formatArgs = new object[600];
                        formatArgs[0] = inData.Axis;
                        for (int i = 0; i < inData.Value.Length; i++)
                            formatArgs[i + 1] = inData.Value[i];

                        // Templates for this command expect the negated first value in slot 6. The
                        // assignment overwrites any sixth request value.
                        if (inData.MsgCommand == CommandList.HomeToLimitThenIndex)
                        {
                            // Example: a first value of 5000 puts 5000 in slot 1 and -5000 in slot
                            // 6. Convert.ToInt32 accepts the value whether it is boxed as a number
                            // or held as numeric text.
                            formatArgs[6] = -1 * Convert.ToInt32(formatArgs[1]);
                        }
                        // The template from CommandDirectory.list for this command supplies both
                        // the message text pattern and, below, the message type.
                        string buildMsgIn = string.Format(CommandDirectory.list[inData.MsgCommand].Value, formatArgs);

                        // Only the GetAllSettings DIO and AIO commands are changed. Their
                        // single-channel templates are widened to the axis's actual channel
                        // counts.
                        buildMsgIn = ReBuildMessage(inData.Axis, inData.MsgCommand, buildMsgIn);

                        // Unlike the homing path, this one uses the configurable
                        // TimeoutMsForSending and passes cmdType on. The cmdType lets Send parse
                        // Internal replies into PropertyList.
                        returnFlag = this.Send(new Command
                        {
                            Type = CommandDirectory.list[inData.MsgCommand].Type,
                            Value = buildMsgIn,
                            CmdType = cmdType
                        },
                        TimeoutMsForSending, out _msgReceived, out _errorString, out _lastReturnedValue);
                        outData.Value = _lastReturnedValue;
                        outData.ValueString = _msgReceived;
                        outData.ErrorString = _errorString;
                        CommandString = buildMsgIn;
                        return returnFlag;

                }
            }
        }

        /// <summary>
        /// Widens a GetAllSettings I/O query from channel 1 to every channel of the axis, using the
        /// counts in PropertyList. PropertyList must already have an entry for the axis. Every
        /// other command comes back unchanged.
        /// </summary>
        private string ReBuildMessage(AxisRef axis, CommandList MsgCommand, string buildMsgIn)
        {
            // The DIO template must contain the exact pieces "<axis>DInMode[1]" and
            // "<axis>DOutMode[1]" between ';' separators. Array.IndexOf returns -1 when a piece is
            // missing, and indexing with it throws.
            if (MsgCommand == CommandList.GetAllSettingsDIOCiMaster ||
                               MsgCommand == CommandList.GetAllSettingsDIOAG300)
            {
                string dInModes = null;
                string dOutModes = null;
                string buildMsg = buildMsgIn;
                string strBuildMsg = null;

                // Builds the queries for channels 2 up to NumOfDIn. Example: for axis A with
                // NumOfDIn = 3, m runs 1 and 2, giving "ADInMode[2];ADInMode[3];". With one input
                // or none the text stays null, and only a ';' is appended after channel 1.
                for (int m = 1; m < PropertyList[axis].NumOfDIn; m++)
                {
                    dInModes += string.Format("{0}DInMode[{1}];", axis, m + 1);
                }

                for (int n = 1; n < PropertyList[axis].NumOfDOut; n++)
                {
                    dOutModes += string.Format("{0}DOutMode[{1}];", axis, n + 1);
                }

                // Each piece between semicolons is one query. The extra channels are attached to
                // the channel-1 piece, so they are asked right after it, matching the positions
                // ParseDIOSettings reads.
                string[] buildMsgArray = buildMsg.Split(';');
                int ind = Array.IndexOf(buildMsgArray, string.Format("{0}DInMode[1]", axis));
                buildMsgArray[ind] = buildMsgArray[ind] + ";" + dInModes;
                ind = Array.IndexOf(buildMsgArray, string.Format("{0}DOutMode[1]", axis));
                buildMsgArray[ind] = buildMsgArray[ind] + ";" + dOutModes;

                // When the template ends in ';', the last split piece is empty, so this adds the
                // DInLogHigh query at the very end of the message. ParseDIOSettings reads that
                // value last, under the same NumOfDInHigh test.
                if (PropertyList[axis].NumOfDInHigh != 0)
                {
                    buildMsgArray[buildMsgArray.Length - 1] = buildMsgArray[buildMsgArray.Length - 1] + string.Format("{0}DInLogHigh;", axis);
                }

                // Puts a ';' back between pieces but not after the last piece, so the pieces
                // return in their original order with the added queries inside them.
                for (int n = 0; n < buildMsgArray.Length; n++)
                {
                    if (!(n == buildMsgArray.Length - 1))
                        strBuildMsg = strBuildMsg + buildMsgArray[n] + ";";
                    else
                        strBuildMsg = strBuildMsg + buildMsgArray[n];

                }

                return strBuildMsg;
            }
            else if (MsgCommand == CommandList.GetAllSettingsAIOCiMaster ||
                MsgCommand == CommandList.GetAllSettingsAIOAG300)
            {
                // The AIO path assumes the first nine pieces of the template are the channel-1
                // queries of the nine settings. It appends the matching channels 2 and up to each
                // piece, in the order the lists below are declared.
                string aInModes = null;
                string aInOffsets = null;

                string aInGains = null;
                string aInFilts = null;

                string aInDeadBands = null;
                string aOutModes = null;

                string aOutOffsets = null;
                string aOutShifts = null;

                string aOutPorts = null;
                string buildMsg = buildMsgIn;

                // Example: for axis B with NumOfAIn = 2, each input list gets one entry, such as
                // "BAInMode[2];". Piece 0 then becomes "BAInMode[1];BAInMode[2];".
                for (int m = 1; m < PropertyList[axis].NumOfAIn; m++)
                {
                    aInModes += string.Format("{0}AInMode[{1}];", axis, m + 1);
                    aInOffsets += string.Format("{0}AInOffset[{1}];", axis, m + 1);
                    aInGains += string.Format("{0}AInGain[{1}];", axis, m + 1);
                    aInFilts += string.Format("{0}AInFilt[{1}];", axis, m + 1);
                    aInDeadBands += string.Format("{0}AInDB[{1}];", axis, m + 1);
                }

                for (int n = 1; n < PropertyList[axis].NumOfAOut; n++)
                {
                    aOutModes += string.Format("{0}AOutMode[{1}];", axis, n + 1);
                    aOutOffsets += string.Format("{0}AOutOffset[{1}];", axis, n + 1);
                    aOutShifts += string.Format("{0}AOutShifts[{1}];", axis, n + 1);
                    aOutPorts += string.Format("{0}AOutPort[{1}];", axis, n + 1);
                }

                // The nine pieces are joined with no separator, because each piece now ends in ';'
                // from its own list, or from the ';' added before an empty list. Pieces after
                // index 8 are not part of the result.
                string[] buildMsgArray = buildMsg.Split(';');
                buildMsgArray[0] = buildMsgArray[0] + ";" + aInModes;
                buildMsgArray[1] = buildMsgArray[1] + ";" + aInOffsets;
                buildMsgArray[2] = buildMsgArray[2] + ";" + aInGains;
                buildMsgArray[3] = buildMsgArray[3] + ";" + aInFilts;
                buildMsgArray[4] = buildMsgArray[4] + ";" + aInDeadBands;
                buildMsgArray[5] = buildMsgArray[5] + ";" + aOutModes;
                buildMsgArray[6] = buildMsgArray[6] + ";" + aOutOffsets;
                buildMsgArray[7] = buildMsgArray[7] + ";" + aOutShifts;
                buildMsgArray[8] = buildMsgArray[8] + ";" + aOutPorts;
                // The rebuilt query lists all modes, then all offsets, and so on. This gives the
                // block layout that ParseAIOSettings reads: NumOfAIn values for each of five input
                // settings, then NumOfAOut values for each of four output settings.
                buildMsg = buildMsgArray[0] + buildMsgArray[1] + buildMsgArray[2] + buildMsgArray[3] + buildMsgArray[4] +
                           buildMsgArray[5] + buildMsgArray[6] + buildMsgArray[7] + buildMsgArray[8];

                return buildMsg;
            }
            // otherwise default
            return buildMsgIn;
        }

        /// <summary>
        /// Send a command to get data from allstat while waiting (Blocking)
        /// </summary>
        /// <param name="cmd"></param>
        /// <param name="_TimeoutMs"></param>
        /// <param name="_msgReceived"></param>
        /// <param name="_errorString"></param>
        /// <param name="_lastReturnedValue"></param>
        /// <returns></returns>
        private bool Send(Command cmd, int? _TimeoutMs, out string _msgReceived,
            out string _errorString, out int _lastReturnedValue)
        {
            // Runs one blocking request and reply through CommApi. _errorString is empty and
            // _lastReturnedValue is 0 unless set further down.
            _errorString = string.Empty;
            string command = cmd.Value;
            // A null timeout falls back to 2000 ms. SendAndRecieve passes null only on the
            // homing-file path.
            var reply = CommApi.SendReceive(new AACommMessage(cmd.Value, cmd.Type, _TimeoutMs ?? 2000));
            _msgReceived = reply.MsgReceived;

            _lastReturnedValue = 0;
            // A reply containing "ERR" anywhere fails at once. The whole reply becomes the error
            // text, and nothing is parsed into PropertyList.
            if (_msgReceived.Contains("ERR"))
            {
                _errorString = _msgReceived;
                return false;
            }

            // The number in brackets is passed to the parser together with the count of axes
            // copied out: 7 fills A to C, 1 fills A, 15 fills A to D and 4095 fills A to L. Each
            // number has that many low bits set. "AllStat[15]" does not contain "AllStat[1]", so
            // the tests do not overlap. A reply that fails to parse leaves the old statuses in
            // place, and the command still returns true.
            if (command.Contains("AllStat[7]"))
            {
                AAComm.Shared.AllStatData statData = AllStat.ParseAllStatData(7, 3, CommandDirectory.GroupMaskInAllStat, _msgReceived);
                if (statData.IsParsedOK)
                {
                    PropertyList[AxisRef.A].Statuses = statData.A;
                    PropertyList[AxisRef.B].Statuses = statData.B;
                    PropertyList[AxisRef.C].Statuses = statData.C;
                }
            }
            else if (command.Contains("AllStat[1]"))
            {
                AAComm.Shared.AllStatData statData = AllStat.ParseAllStatData(1, 1, CommandDirectory.GroupMaskInAllStat, _msgReceived);
                if (statData.IsParsedOK)
                {
                    PropertyList[AxisRef.A].Statuses = statData.A;
                }
            }
            else if (command.Contains("AllStat[15]"))
            {
                AAComm.Shared.AllStatData statData = AllStat.ParseAllStatData(15, 4, CommandDirectory.GroupMaskInAllStat, _msgReceived);
                if (statData.IsParsedOK)
                {
                    PropertyList[AxisRef.A].Statuses = statData.A;
                    PropertyList[AxisRef.B].Statuses = statData.B;
                    PropertyList[AxisRef.C].Statuses = statData.C;
                    PropertyList[AxisRef.D].Statuses = statData.D;
                }
            }
            else if (command.Contains("AllStat[4095]"))
            {
                AAComm.Shared.AllStatData statData = AllStat.ParseAllStatData(4095, 12, CommandDirectory.GroupMaskInAllStat, _msgReceived);
                if (statData.IsParsedOK)
                {
                    PropertyList[AxisRef.A].Statuses = statData.A;
                    PropertyList[AxisRef.B].Statuses = statData.B;
                    PropertyList[AxisRef.C].Statuses = statData.C;
                    PropertyList[AxisRef.D].Statuses = statData.D;
                    PropertyList[AxisRef.E].Statuses = statData.E;
                    PropertyList[AxisRef.F].Statuses = statData.F;
                    PropertyList[AxisRef.G].Statuses = statData.G;
                    PropertyList[AxisRef.H].Statuses = statData.H;
                    PropertyList[AxisRef.I].Statuses = statData.I;
                    PropertyList[AxisRef.J].Statuses = statData.J;
                    PropertyList[AxisRef.K].Statuses = statData.K;
                    PropertyList[AxisRef.L].Statuses = statData.L;
                }
            }
            // Internal commands are the settings refreshes that Node.Refresh sends; their replies
            // are parsed into PropertyList whatever their message type.
            else if (cmd.CmdType == CommandType.Internal)
            {
                // The axis whose settings are refreshed is taken from the first character of the
                // command. Any character other than 'A' to 'L' leaves the default A.
                var axis = AxisRef.A;
                switch (cmd.Value[0])
                {
                    case 'A':
                        axis = AxisRef.A;
                        break;
                    case 'B':
                        axis = AxisRef.B;
                        break;
                    case 'C':
                        axis = AxisRef.C;
                        break;
                    case 'D':
                        axis = AxisRef.D;
                        break;
                    case 'E':
                        axis = AxisRef.E;
                        break;
                    case 'F':
                        axis = AxisRef.F;
                        break;
                    case 'G':
                        axis = AxisRef.G;
                        break;
                    case 'H':
                        axis = AxisRef.H;
                        break;
                    case 'I':
                        axis = AxisRef.I;
                        break;
                    case 'J':
                        axis = AxisRef.J;
                        break;
                    case 'K':
                        axis = AxisRef.K;
                        break;
                    case 'L':
                        axis = AxisRef.L;
                        break;
                }

                // The parser is chosen by keywords in the command, not by its type. The tests run
                // in this order and the first one whose keywords all appear wins. A command
                // matching none parses nothing and still returns true. Each parser reads
                // '>'-separated integers by position with int.Parse, so a non-numeric or short
                // reply throws instead of returning false.
                if (command.Contains("Speed") && command.Contains("Accel") && command.Contains("Decel") &&
                    command.Contains("Jerk"))
                    ParseSingleAxisSettings(axis, _msgReceived);
                else if (command.Contains("MotionMode") && command.Contains("RelTrgt") && command.Contains("Begin") &&
                    command.Contains("MotionStat"))
                    ParseForMotionStat(axis, _msgReceived);
                else if (command.Contains("DInFilt") && command.Contains("DInLog") && command.Contains("BiDirConfig") &&
                    command.Contains("DInMode"))
                    ParseDIOSettings(axis, _msgReceived);
                else if (command.Contains("AInMode[1]") && command.Contains("AInOffset[1]") &&
                    command.Contains("AInGain[1]") && command.Contains("AInFilt[1]"))
                    ParseAIOSettings(axis, _msgReceived);
                else if (command.Contains("CNCAEmrgDec") && command.Contains("CNCAPercents") &&
                    command.Contains("CNCAEncRatio"))
                    ParseGroupSettings(axis, _msgReceived);
                else if (command.Contains("CiDeviceType") && command.Contains("CiSyncDef") &&
                    command.Contains("CiStatus"))
                    ParseCiSlaveSettings(axis, _msgReceived);
                else if (command.Contains("UserPWM") && command.Contains("UserPWMDiv"))
                    ParseAxisUserPWMSettings(axis, _msgReceived);
                else if (command.Contains("MapEncoder") && command.Contains("MapLength") && command.Contains("MapPosGap") &&
                    command.Contains("MapStartIndex") && command.Contains("MapStartPos") && command.Contains("MapType"))
                    ParseAxisErrMapSettings(axis, _msgReceived);
                else if (command.Contains("GantryOn") && command.Contains("GantryAccFFW") && command.Contains("GantryPosGain") &&
                    command.Contains("GantryVelGain") && command.Contains("GantryVelKi") && command.Contains("GantryFdbk") &&
                    command.Contains("GantryOffset") && command.Contains("GantryYawRef"))
                    ParseAxisGantrySettings(axis, _msgReceived);
                else if (command.Contains("OperationMode") && command.Contains("PosPosFlag") && command.Contains("PosPosTh") &&
                    command.Contains("ForceCmdSrc"))
                    ParseAxisForceCurrentSettings(axis, _msgReceived);

                // Internal commands that get past the "ERR" check always succeed.
                // _lastReturnedValue stays 0 for them.
                return true;
            }

            // AllStat queries succeed whether or not their reply parsed. This check comes after
            // the Internal branch, so an Internal AllStat command already returned through the
            // AllStat branches above.
            if (command.Contains("AllStat")) 
                return true;

            // Any other reply without "ERR" succeeds: "OK", a single integer, or several values
            // such as a multi-variable query's "v1>v2>...". A single integer is returned in
            // _lastReturnedValue, which stays 0 otherwise. Only an empty reply fails.
            return int.TryParse(_msgReceived, out _lastReturnedValue) || _msgReceived.Length > 0;
        }

        /// <summary>
        /// Reads eleven values in fixed order, Speed at index 0 through MaxAcc at index 10. Extra
        /// values are ignored, and fewer than eleven throw.
        /// </summary>
        private void ParseSingleAxisSettings(AxisRef axis, string str)
        {
            string[] tmparr = str.Split('>');
            PropertyList[axis].SASettings[eAxisSetting.Speed] = int.Parse(tmparr[0]);
            PropertyList[axis].SASettings[eAxisSetting.Accel] = int.Parse(tmparr[1]);
            PropertyList[axis].SASettings[eAxisSetting.Decel] = int.Parse(tmparr[2]);
            PropertyList[axis].SASettings[eAxisSetting.Jerk] = int.Parse(tmparr[3]);
            PropertyList[axis].SASettings[eAxisSetting.EmrgDec] = int.Parse(tmparr[4]);
            PropertyList[axis].SASettings[eAxisSetting.MotionMode] = int.Parse(tmparr[5]);
            PropertyList[axis].SASettings[eAxisSetting.MotorType] = int.Parse(tmparr[6]);
            PropertyList[axis].SASettings[eAxisSetting.InTargetTol] = int.Parse(tmparr[7]);
            PropertyList[axis].SASettings[eAxisSetting.InTargetTime] = int.Parse(tmparr[8]);
            PropertyList[axis].SASettings[eAxisSetting.MaxVel] = int.Parse(tmparr[9]);
            PropertyList[axis].SASettings[eAxisSetting.MaxAcc] = int.Parse(tmparr[10]);
        }

        private void ParseForMotionStat(AxisRef axis, string str)
        {
            string[] tmparr = str.Split('>');
            // Only the last '>'-separated value is used, stored as the motion status. This keeps
            // the result correct however many values come before it.
            PropertyList[axis].Statuses.MotionStat = int.Parse(tmparr[tmparr.Length - 1]);
        }

        /// <summary>
        /// Reads the layout DInFilt, DInLog, BiDirConfig, then NumOfDIn DInMode values, then
        /// DOutLog, DOutType, DOutPort, then NumOfDOut DOutMode values, then DInLogHigh when
        /// NumOfDInHigh is not zero. Example with two inputs and two outputs: the DInModes sit at
        /// indices 3 to 4, DOutLog at 5, DOutPort at 7, the DOutModes at 8 to 9 and DInLogHigh at
        /// 10.
        /// </summary>
        private void ParseDIOSettings(AxisRef axis, string str)
        {
            string[] tmparr = str.Split('>');
            int j = 0;
            PropertyList[axis].IOSettings[eIOSetting.DInFilt] = int.Parse(tmparr[j++]);
            PropertyList[axis].IOSettings[eIOSetting.DInLog] = int.Parse(tmparr[j++]);
            PropertyList[axis].IOSettings[eIOSetting.BiDirConfig] = int.Parse(tmparr[j]);
            // Channel values are stored at indices 1 to NumOfDIn of the mode array, matching the
            // 1-based channel numbers in the query. Index 0 is not written.
            for (int i = 1; i <= PropertyList[axis].NumOfDIn; i++)
            {
                PropertyList[axis].IOSettingsArray[eIOSetting.DInMode][i] = int.Parse(tmparr[i + j]);
            }
            // j was left on BiDirConfig. Moving past NumOfDIn modes and one more lands on DOutLog,
            // at index 3 + NumOfDIn.
            j = j + PropertyList[axis].NumOfDIn + 1;
            PropertyList[axis].IOSettings[eIOSetting.DOutLog] = int.Parse(tmparr[j++]);
            PropertyList[axis].IOSettings[eIOSetting.DOutType] = int.Parse(tmparr[j++]);
            PropertyList[axis].IOSettings[eIOSetting.DOutPort] = int.Parse(tmparr[j]);
            for (int i = 1; i < PropertyList[axis].NumOfDOut + 1; i++)
            {
                PropertyList[axis].IOSettingsArray[eIOSetting.DOutMode][i] = int.Parse(tmparr[i + j]);
            }
            j = j + PropertyList[axis].NumOfDOut + 1;
            // Read only under the same condition that made ReBuildMessage append the DInLogHigh
            // query, so reply and query stay the same length.
            if (PropertyList[axis].NumOfDInHigh != 0)
                PropertyList[axis].IOSettings[eIOSetting.DInLogHigh] = int.Parse(tmparr[j++]);
        }

        /// <summary>
        /// Reads nine blocks in a row: NumOfAIn values each for AInMode, AInOffset, AInGain,
        /// AInFilt and AInDB, then NumOfAOut values each for AOutMode, AOutOffset, AOutShifts and
        /// AOutPort. Values go to 1-based channel indices. Example with two inputs and one output:
        /// AInOffset[1] is at index 2, AOutMode[1] at index 10, and the reply needs 14 values.
        /// </summary>
        private void ParseAIOSettings(AxisRef axis, string str)
        {
            string[] tmparr = str.Split('>');
            int j = 0;
            for (int i = 1; i <= PropertyList[axis].NumOfAIn; i++)
            {
                PropertyList[axis].IOSettingsArray[eIOSetting.AInMode][i] = int.Parse(tmparr[i - 1]);
            }
            // After each block, j holds the count of values already used. Channel i of the next
            // block therefore sits at index i + j - 1.
            j = PropertyList[axis].NumOfAIn;

            for (int i = 1; i <= PropertyList[axis].NumOfAIn; i++)
            {
                PropertyList[axis].IOSettingsArray[eIOSetting.AInOffset][i] = int.Parse(tmparr[i + j - 1]);
            }
            j = j + PropertyList[axis].NumOfAIn;

            for (int i = 1; i <= PropertyList[axis].NumOfAIn; i++)
            {
                PropertyList[axis].IOSettingsArray[eIOSetting.AInGain][i] = int.Parse(tmparr[i + j - 1]);
            }
            j = j + PropertyList[axis].NumOfAIn;

            for (int i = 1; i <= PropertyList[axis].NumOfAIn; i++)
            {
                PropertyList[axis].IOSettingsArray[eIOSetting.AInFilt][i] = int.Parse(tmparr[i + j - 1]);
            }
            j = j + PropertyList[axis].NumOfAIn;

            for (int i = 1; i <= PropertyList[axis].NumOfAIn; i++)
            {
                PropertyList[axis].IOSettingsArray[eIOSetting.AInDB][i] = int.Parse(tmparr[i + j - 1]);
            }
            j = j + PropertyList[axis].NumOfAIn;

            // The output blocks advance by NumOfAOut instead of NumOfAIn, so the input and output
            // counts may differ.
            for (int i = 1; i <= PropertyList[axis].NumOfAOut; i++)
            {
                PropertyList[axis].IOSettingsArray[eIOSetting.AOutMode][i] = int.Parse(tmparr[i + j - 1]);
            }
            j = j + PropertyList[axis].NumOfAOut;

            for (int i = 1; i <= PropertyList[axis].NumOfAOut; i++)
            {
                PropertyList[axis].IOSettingsArray[eIOSetting.AOutOffset][i] = int.Parse(tmparr[i + j - 1]);
            }
            j = j + PropertyList[axis].NumOfAOut;

            for (int i = 1; i <= PropertyList[axis].NumOfAOut; i++)
            {
                PropertyList[axis].IOSettingsArray[eIOSetting.AOutShifts][i] = int.Parse(tmparr[i + j - 1]);
            }
            j = j + PropertyList[axis].NumOfAOut;

            for (int i = 1; i <= PropertyList[axis].NumOfAOut; i++)
            {
                PropertyList[axis].IOSettingsArray[eIOSetting.AOutPort][i] = int.Parse(tmparr[i + j - 1]);
            }
        }

        /// <summary>
        /// Reads three values by position: emergency deceleration, speed percent and encoder ratio.
        /// </summary>
        private void ParseGroupSettings(AxisRef axis, string str)
        {
            string[] tmparr = str.Split('>');
            PropertyList[axis].GroupSettings[eGroupSetting.EmergencyDeceleration] = int.Parse(tmparr[0]);
            PropertyList[axis].GroupSettings[eGroupSetting.SpeedPercent] = int.Parse(tmparr[1]);
            PropertyList[axis].GroupSettings[eGroupSetting.EncRatio] = int.Parse(tmparr[2]);
        }

        private void ParseCiSlaveSettings(AxisRef axis, string str)
        {
            string[] tmparr = str.Split('>');
            PropertyList[axis].CiSlaveSettings[eCiSlaveSetting.CiDeviceType] = int.Parse(tmparr[0]);
            PropertyList[axis].CiSlaveSettings[eCiSlaveSetting.CiSyncDef] = int.Parse(tmparr[1]);
            // CiStatus goes into slot 0 of its array, unlike the I/O arrays, which start at
            // channel index 1.
            PropertyList[axis].CiSlaveSettingsArray[eCiSlaveSetting.CiStatus][0] = int.Parse(tmparr[2]);
        }

        /// <summary>
        /// Reads three values by position: UserPWM1, UserPWM2 and UserPWMDiv.
        /// </summary>
        private void ParseAxisUserPWMSettings(AxisRef axis, string str)
        {
            string[] tmparr = str.Split('>');
            PropertyList[axis].UserPWMSetting[eUserPWMSetting.UserPWM1] = int.Parse(tmparr[0]);
            PropertyList[axis].UserPWMSetting[eUserPWMSetting.UserPWM2] = int.Parse(tmparr[1]);
            PropertyList[axis].UserPWMSetting[eUserPWMSetting.UserPWMDiv] = int.Parse(tmparr[2]);
        }

        /// <summary>
        /// Reads fourteen values by position, indices 0 to 13. Each mapping field carries three
        /// values, in the order encoder, length, position gap and start position, with the start
        /// index and the map type placed between them as shown.
        /// </summary>
        private void ParseAxisErrMapSettings(AxisRef axis, string str)
        {
            string[] tmparr = str.Split('>');
            PropertyList[axis].ErrMapSetting[eErrMapSetting.MapEncoder1] = int.Parse(tmparr[0]);
            PropertyList[axis].ErrMapSetting[eErrMapSetting.MapEncoder2] = int.Parse(tmparr[1]);
            PropertyList[axis].ErrMapSetting[eErrMapSetting.MapEncoder3] = int.Parse(tmparr[2]);
            PropertyList[axis].ErrMapSetting[eErrMapSetting.MapLength1] = int.Parse(tmparr[3]);
            PropertyList[axis].ErrMapSetting[eErrMapSetting.MapLength2] = int.Parse(tmparr[4]);
            PropertyList[axis].ErrMapSetting[eErrMapSetting.MapLength3] = int.Parse(tmparr[5]);
            PropertyList[axis].ErrMapSetting[eErrMapSetting.MapPosGap1] = int.Parse(tmparr[6]);
            PropertyList[axis].ErrMapSetting[eErrMapSetting.MapPosGap2] = int.Parse(tmparr[7]);
            PropertyList[axis].ErrMapSetting[eErrMapSetting.MapPosGap3] = int.Parse(tmparr[8]);
            PropertyList[axis].ErrMapSetting[eErrMapSetting.MapStartIndex] = int.Parse(tmparr[9]);
            PropertyList[axis].ErrMapSetting[eErrMapSetting.MapStartPos1] = int.Parse(tmparr[10]);
            PropertyList[axis].ErrMapSetting[eErrMapSetting.MapStartPos2] = int.Parse(tmparr[11]);
            PropertyList[axis].ErrMapSetting[eErrMapSetting.MapStartPos3] = int.Parse(tmparr[12]);
            PropertyList[axis].ErrMapSetting[eErrMapSetting.MapType] = int.Parse(tmparr[13]);
        }

        /// <summary>
        /// Reads eight gantry values by position, indices 0 to 7, in the order the command's
        /// keywords are tested.
        /// </summary>
        private void ParseAxisGantrySettings(AxisRef axis, string str)
        {
            string[] tmparr = str.Split('>');
            PropertyList[axis].GantrySetting[eGantrySetting.GantryOn] = int.Parse(tmparr[0]);
            PropertyList[axis].GantrySetting[eGantrySetting.GantryAccFFW] = int.Parse(tmparr[1]);
            PropertyList[axis].GantrySetting[eGantrySetting.GantryPosGain] = int.Parse(tmparr[2]);
            PropertyList[axis].GantrySetting[eGantrySetting.GantryVelGain] = int.Parse(tmparr[3]);
            PropertyList[axis].GantrySetting[eGantrySetting.GantryVelKi] = int.Parse(tmparr[4]);
            PropertyList[axis].GantrySetting[eGantrySetting.GantryFdbk] = int.Parse(tmparr[5]);
            PropertyList[axis].GantrySetting[eGantrySetting.GantryOffset] = int.Parse(tmparr[6]);
            PropertyList[axis].GantrySetting[eGantrySetting.GantryYawRef] = int.Parse(tmparr[7]);
        }

        /// <summary>
        /// Reads thirty-three values by position, indices 0 to 32, from mOperationMode through
        /// mModeSwitchPos2. The reply must contain at least that many '&gt;'-separated integers.
        /// </summary>
        private void ParseAxisForceCurrentSettings(AxisRef axis, string str)
        {
            string[] tmparr = str.Split('>');
            PropertyList[axis].ForceCurrentSetting[eForceCurrentSetting.mOperationMode] = int.Parse(tmparr[0]);
            PropertyList[axis].ForceCurrentSetting[eForceCurrentSetting.mPosPosFlag] = int.Parse(tmparr[1]);
            PropertyList[axis].ForceCurrentSetting[eForceCurrentSetting.mPosPosTh] = int.Parse(tmparr[2]);
            PropertyList[axis].ForceCurrentSetting[eForceCurrentSetting.mCurrGain] = int.Parse(tmparr[3]);
            PropertyList[axis].ForceCurrentSetting[eForceCurrentSetting.mCurrKi] = int.Parse(tmparr[4]);
            PropertyList[axis].ForceCurrentSetting[eForceCurrentSetting.mCurrRef] = int.Parse(tmparr[5]);
            PropertyList[axis].ForceCurrentSetting[eForceCurrentSetting.mMotorCurr] = int.Parse(tmparr[6]);
            PropertyList[axis].ForceCurrentSetting[eForceCurrentSetting.mCurrPosErrTh] = int.Parse(tmparr[7]);
            PropertyList[axis].ForceCurrentSetting[eForceCurrentSetting.mCurrCurrTh] = int.Parse(tmparr[8]);
            PropertyList[axis].ForceCurrentSetting[eForceCurrentSetting.mCurrCurrThDir] = int.Parse(tmparr[9]);
            PropertyList[axis].ForceCurrentSetting[eForceCurrentSetting.mCurrAInTh] = int.Parse(tmparr[10]);
            PropertyList[axis].ForceCurrentSetting[eForceCurrentSetting.mCurrCmdSrc] = int.Parse(tmparr[11]);
            PropertyList[axis].ForceCurrentSetting[eForceCurrentSetting.mSpeedChgOn] = int.Parse(tmparr[12]);
            PropertyList[axis].ForceCurrentSetting[eForceCurrentSetting.mSpeedChgPos] = int.Parse(tmparr[13]);
            PropertyList[axis].ForceCurrentSetting[eForceCurrentSetting.mSpeedChgDir] = int.Parse(tmparr[14]);
            PropertyList[axis].ForceCurrentSetting[eForceCurrentSetting.mSpeedChgNew] = int.Parse(tmparr[15]);
            PropertyList[axis].ForceCurrentSetting[eForceCurrentSetting.mForceRef] = int.Parse(tmparr[16]);
            PropertyList[axis].ForceCurrentSetting[eForceCurrentSetting.mForce] = int.Parse(tmparr[17]);
            PropertyList[axis].ForceCurrentSetting[eForceCurrentSetting.mForceErr] = int.Parse(tmparr[18]);
            PropertyList[axis].ForceCurrentSetting[eForceCurrentSetting.mForceGain] = int.Parse(tmparr[19]);
            PropertyList[axis].ForceCurrentSetting[eForceCurrentSetting.mForceKi] = int.Parse(tmparr[20]);
            PropertyList[axis].ForceCurrentSetting[eForceCurrentSetting.mForceKd] = int.Parse(tmparr[21]);
            PropertyList[axis].ForceCurrentSetting[eForceCurrentSetting.mForceFFW] = int.Parse(tmparr[22]);
            PropertyList[axis].ForceCurrentSetting[eForceCurrentSetting.mForceVelFFW] = int.Parse(tmparr[23]);
            PropertyList[axis].ForceCurrentSetting[eForceCurrentSetting.mForceRelFOn] = int.Parse(tmparr[24]);
            PropertyList[axis].ForceCurrentSetting[eForceCurrentSetting.mForceRefFilt] = int.Parse(tmparr[25]);
            PropertyList[axis].ForceCurrentSetting[eForceCurrentSetting.mMaxForceErr] = int.Parse(tmparr[26]);
            PropertyList[axis].ForceCurrentSetting[eForceCurrentSetting.mMaxForceErrOL] = int.Parse(tmparr[27]);
            PropertyList[axis].ForceCurrentSetting[eForceCurrentSetting.mForcePosErrTh] = int.Parse(tmparr[28]);
            PropertyList[axis].ForceCurrentSetting[eForceCurrentSetting.mForceAInTh] = int.Parse(tmparr[29]);
            PropertyList[axis].ForceCurrentSetting[eForceCurrentSetting.mForceCmdSrc] = int.Parse(tmparr[30]);
            PropertyList[axis].ForceCurrentSetting[eForceCurrentSetting.mModeSwitchPos1] = int.Parse(tmparr[31]);
            PropertyList[axis].ForceCurrentSetting[eForceCurrentSetting.mModeSwitchPos2] = int.Parse(tmparr[32]);
        }

        #endregion Comms

        /// <summary>
        /// Disposes this instance of CommunicatorInterface by disconnecting from the controller if connected
        /// </summary>
        public void Dispose()
        {
            // Only disconnects when a connection is open. The AAComm server and the events are
            // left as they are.
            if (IsConnected) CommApi.Disconnect();
        }

        /// <summary>
        /// Opens new AACommServer. Generally should only be used for debugging.
        /// </summary>
        public void OpenAACommServer()
        {
            // Same static start call the constructor makes, so a second server start happens if
            // the constructor has already run.
            CommAPI.StartAACommServer("");
        }

        /// <summary>
        /// Closes AACommServer that was opened 
        /// </summary>
        public void CloseAACommServer()
        {
            // Closes the server through this instance's CommApi, passing false.
            CommApi.CloseAACommServer(false);
        }
        #region Private Methods

        // event handlers
        private void HandleDisconnect(string message)
        {
            // The message text is ignored. Only the event is signalled.
            _disconnectedEvent.Set();
        }

      #endregion Private Methods
   }
}
