/*
 * Wraps a motion controller reached through CommunicatorInterface: it connects by IP address,
 * exposes identity and status values, and keeps node objects refreshed. A periodic timer started
 * in the constructor calls TimerEvent. While connected, TimerEvent requests all-axis status using
 * the command chosen by product type, then refreshes every node in NodeList. NodeList must first
 * be built by ConstructNodeList from the five node dictionaries. Two logging sessions run on
 * background tasks: one samples an axis position into a CSV buffer, the other polls the
 * controller's slow logger and splits each upload into records; each has a stop method that ends
 * its loop and writes a file. NC file reading is handed to the shared ReadNC instance.
 */
using System;
using System.Collections;
using System.Collections.Generic;
using System.Net;
using System.Text;
using System.Threading;
using System.Threading.Tasks;
using System.Timers;
using System.IO;
using System.Linq;
using AAComm.Shared;

namespace RalleRio
{
    /// <summary>
    /// Motion Controller
    /// </summary>
    public abstract class MotionController : Node, IMotionController
    {
        #region Fields

        /// <summary>
        /// Passed as the axis argument of every all-axis status request, in TimerEvent and in
        /// UpdateInternalStatus.
        /// </summary>
        private const int AllAxes = 255;
        /// <summary>
        /// Product type codes compared with IdentityContainer.ProductType to pick the status
        /// command; each S variant shares its base model's command, and any other code gets no
        /// status request at all.
        /// </summary>
        private const int ProductTypeAGC30X = 5;
        private const int ProductTypeAGC30XS = 11;
        private const int ProductTypeAGD155 = 9;
        private const int ProductTypeAGD155S = 12;
        private const int ProductTypeAGM400 = 6;
        private const int ProductTypeAGM800 = 10;
        /// <summary>
        /// Error text set by Connect when the address does not parse as an IP address.
        /// </summary>
        private const string MethodArgumentUnknownNotSupported = "Method Argument Unknown or Not Supported";

        /// <summary>
        /// One dictionary per node kind, keyed by axis. The public properties below hand out these
        /// same instances, so entries added through them are what ConstructNodeList later collects.
        /// </summary>
        private Dictionary<AxisRef, ISingleAxis> _axisList = new Dictionary<AxisRef, ISingleAxis>();
        private Dictionary<AxisRef, IIOModule> _ioList = new Dictionary<AxisRef, IIOModule>();
        private Dictionary<AxisRef, IVector> _vectorList = new Dictionary<AxisRef, IVector>();
        private Dictionary<AxisRef, IPositionEventEx> _posEventList = new Dictionary<AxisRef, IPositionEventEx>();
        private Dictionary<AxisRef, IGroupAxis> _groupList = new Dictionary<AxisRef, IGroupAxis>();

        public Dictionary<AxisRef, ISingleAxis> AxisList { get { return _axisList; } }
        public Dictionary<AxisRef, IIOModule> IOList { get { return _ioList; } }
        public Dictionary<AxisRef, IPositionEventEx> PositionEventList { get { return _posEventList; } }
        public Dictionary<AxisRef, IVector> VectorList { get { return _vectorList; } }
        public Dictionary<AxisRef, IGroupAxis> GroupList { get { return _groupList; } }

        /// <summary>
        /// Flat list of every node, rebuilt by ConstructNodeList and walked by TimerEvent on each
        /// connected tick; it stays null until ConstructNodeList has run.
        /// </summary>
        public List<INode> NodeList;
        /// <summary>
        /// Optional callback invoked at the start of every tick, before the connection check, so it
        /// runs whether or not the controller is connected.
        /// </summary>
        public ElapsedEventHandler TimerHandler { get; set; }
        private TimerExtension timer = new TimerExtension();

        #endregion

        #region Constructors

        /// <summary>
        /// The controller itself is a node on axis A with a fresh CommunicatorInterface; its status
        /// properties read the PropertyList entry for that axis.
        /// </summary>
        protected MotionController() : base(AxisRef.A, new CommunicatorInterface())
        {
            //Start a 50ms oriented timer
            // Period is fixed at 50 ms here; the overload below takes the period from the caller
            // instead.
            timer.Initialize(TimerEvent, 50, TimerExtension.TimerMode.Periodic);
            timer.Start();
        }

        /// <summary>
        /// updateRateMs is passed unchanged as the timer period.
        /// </summary>
        protected MotionController(int updateRateMs) : base(AxisRef.A, new CommunicatorInterface())
        {
            //Start a periodic timer
            timer.Initialize(TimerEvent, updateRateMs, TimerExtension.TimerMode.Periodic);
            timer.Start();
        }

        #endregion

        #region Destructors

        /// <summary>
        /// Disconnect runs before Shutdown, so the disconnect command is sent while the
        /// communication server is still open.
        /// </summary>
        ~MotionController()
        {
            Disconnect();
            Shutdown();
        }

        #endregion

        #region Privates

        /// <summary>
        /// Rebuilds NodeList from scratch in a fixed order: axes, IO modules, position events,
        /// groups, then vectors, which is also the order TimerEvent refreshes them in. Entries
        /// added to the dictionaries afterwards are not picked up until this runs again.
        /// </summary>
        protected void ConstructNodeList()
        {
            NodeList = new List<INode>();

            foreach (var item in AxisList)
            {
                NodeList.Add(item.Value);
            }

            foreach (var item in IOList)
            {
                NodeList.Add(item.Value);
            }

            foreach (var item in PositionEventList)
            {
                NodeList.Add(item.Value);
            }
            
            foreach (var item in GroupList)
            {
                NodeList.Add(item.Value);
            }

            foreach (var item in VectorList)
            {
                NodeList.Add(item.Value);
            }
        }

        /// <summary>
        /// Each tick runs the external handler, then, while connected, requests status for all axes
        /// and refreshes every node. The sender is stopped before that work and started again after
        /// it.
        /// </summary>
        private void TimerEvent(object sender, ElapsedEventArgs elapsedEventArgs)
        {
            //Call external code
            TimerHandler?.Invoke(sender, elapsedEventArgs);

            //Stop the timer 
            ((TimerExtension)sender).Stop();

            //Code execution
            if (IsConnected)
            {
                //Update the status
                if ((CommunicatorInterface.CommApi.IdentityContainer.ProductType == ProductTypeAGC30X) ||
                    (CommunicatorInterface.CommApi.IdentityContainer.ProductType == ProductTypeAGC30XS))
                {
                    // Both AGC30X codes use this request; its result is not checked before the
                    // nodes are refreshed below, and an unlisted product type skips straight to
                    // the refresh.
                    SendAndRecieveWrapped(CommandList.GetAllAxisStatAGC30X, AllAxes);
                }
                else if ((CommunicatorInterface.CommApi.IdentityContainer.ProductType == ProductTypeAGD155) ||
                    (CommunicatorInterface.CommApi.IdentityContainer.ProductType == ProductTypeAGD155S))
                {
                    SendAndRecieveWrapped(CommandList.GetAllAxisStatAGD155, AllAxes);
                }
                else if (CommunicatorInterface.CommApi.IdentityContainer.ProductType == ProductTypeAGM400)
                {
                    SendAndRecieveWrapped(CommandList.GetAllAxisStatAGM400, AllAxes);
                }
                else if (CommunicatorInterface.CommApi.IdentityContainer.ProductType == ProductTypeAGM800)
                {
                    SendAndRecieveWrapped(CommandList.GetAllAxisStatAGM800, AllAxes);
                }

                // Each entry is cast to Node, so NodeList may hold only Node-derived objects; if
                // ConstructNodeList has not run, NodeList is null here.
                foreach (var node in NodeList)
                {
                    ((Node)node).Refresh();
                }
            }

            //Re-Start the timer
            ((TimerExtension)sender).Start();
        }
        #endregion

        #region Publics

        #region Communication Properties
        /// <summary>
        /// Passthroughs to the communicator; the identity values below come from IdentityContainer
        /// and are read on every access rather than kept here.
        /// </summary>
        public bool IsConnected => CommunicatorInterface.CommApi.IsConnected;

        public int FirmwareVersion => CommunicatorInterface.CommApi.IdentityContainer.FirmwareVersion;

        public int FPGAVersion => CommunicatorInterface.CommApi.IdentityContainer.FPGAVersion;

        /// <summary>
        /// Builds a new eight-element array on each read. Until
        /// AxisInternalPropertyUpdatedFromController is true, every entry is -1.
        /// </summary>
        public int[] ProgStat => new int[]
        {
            CommunicatorInterface.AxisInternalPropertyUpdatedFromController ? CommunicatorInterface.PropertyList[Axis].Statuses.ProgStat_1 : -1,
            CommunicatorInterface.AxisInternalPropertyUpdatedFromController ? CommunicatorInterface.PropertyList[Axis].Statuses.ProgStat_2 : -1,
            CommunicatorInterface.AxisInternalPropertyUpdatedFromController ? CommunicatorInterface.PropertyList[Axis].Statuses.ProgStat_3 : -1,
            CommunicatorInterface.AxisInternalPropertyUpdatedFromController ? CommunicatorInterface.PropertyList[Axis].Statuses.ProgStat_4 : -1,
            CommunicatorInterface.AxisInternalPropertyUpdatedFromController ? CommunicatorInterface.PropertyList[Axis].Statuses.ProgStat_5 : -1,
            CommunicatorInterface.AxisInternalPropertyUpdatedFromController ? CommunicatorInterface.PropertyList[Axis].Statuses.ProgStat_6 : -1,
            CommunicatorInterface.AxisInternalPropertyUpdatedFromController ? CommunicatorInterface.PropertyList[Axis].Statuses.ProgStat_7 : -1,
            CommunicatorInterface.AxisInternalPropertyUpdatedFromController ? CommunicatorInterface.PropertyList[Axis].Statuses.ProgStat_8 : -1
        };

        /// <summary>
        /// Same shape as ProgStat, but unread entries are 0 instead of -1, so a zero can mean
        /// either no error or no status received yet.
        /// </summary>
        public int[] UProgErr => new int[]
        {
            CommunicatorInterface.AxisInternalPropertyUpdatedFromController ? CommunicatorInterface.PropertyList[Axis].Statuses.ProgErr_1 : 0,
            CommunicatorInterface.AxisInternalPropertyUpdatedFromController ? CommunicatorInterface.PropertyList[Axis].Statuses.ProgErr_2 : 0,
            CommunicatorInterface.AxisInternalPropertyUpdatedFromController ? CommunicatorInterface.PropertyList[Axis].Statuses.ProgErr_3 : 0,
            CommunicatorInterface.AxisInternalPropertyUpdatedFromController ? CommunicatorInterface.PropertyList[Axis].Statuses.ProgErr_4 : 0,
            CommunicatorInterface.AxisInternalPropertyUpdatedFromController ? CommunicatorInterface.PropertyList[Axis].Statuses.ProgErr_5 : 0,
            CommunicatorInterface.AxisInternalPropertyUpdatedFromController ? CommunicatorInterface.PropertyList[Axis].Statuses.ProgErr_6 : 0,
            CommunicatorInterface.AxisInternalPropertyUpdatedFromController ? CommunicatorInterface.PropertyList[Axis].Statuses.ProgErr_7 : 0,
            CommunicatorInterface.AxisInternalPropertyUpdatedFromController ? CommunicatorInterface.PropertyList[Axis].Statuses.ProgErr_8 : 0
        };

        /// <summary>
        /// Gives -1 until status has been received from the controller.
        /// </summary>
        public int Time => CommunicatorInterface.AxisInternalPropertyUpdatedFromController ? CommunicatorInterface.PropertyList[Axis].Statuses.Time : -1;
        
        public bool IsInBootMode => CommunicatorInterface.CommApi.IdentityContainer.IsInBootMode;

        public int ProductType => CommunicatorInterface.CommApi.IdentityContainer.ProductType;

        public int SerialNumber => CommunicatorInterface.CommApi.IdentityContainer.SerialNumber;

        public int HardwareVersion => CommunicatorInterface.CommApi.IdentityContainer.HardwareVersion;

        public int ManufacturingDate => CommunicatorInterface.CommApi.IdentityContainer.ManufacturingDate;

        public int TesterCode => CommunicatorInterface.CommApi.IdentityContainer.TesterCode;

        public int CustomerCode => CommunicatorInterface.CommApi.IdentityContainer.CustomerCode;

        public int MaxContCurrent => CommunicatorInterface.CommApi.IdentityContainer.MaxContCurrent;

        public int MaxPeakCurrent => CommunicatorInterface.CommApi.IdentityContainer.MaxPeakCurrent;

        public int MinimalBusVoltage => CommunicatorInterface.CommApi.IdentityContainer.MinimalBusVoltage;

        public int MaximalBusVoltage => CommunicatorInterface.CommApi.IdentityContainer.MaximalBusVoltage;

        public int CurrentLoopSampleRate => CommunicatorInterface.CommApi.IdentityContainer.CurrentLoopSampleRate;

        public int MaxDataRecordingPoints => CommunicatorInterface.CommApi.IdentityContainer.MaxDataRecordingPoints;

        public int MaxNumberOfVectorsForRecording => CommunicatorInterface.CommApi.IdentityContainer.MaxNumOfRecVectors;

        public int NumberOfAxes => CommunicatorInterface.CommApi.IdentityContainer.NumberOfAxes;

        public int BootFirmwareVersion => CommunicatorInterface.CommApi.IdentityContainer.BootFirmwareVersion;

        public int UP_NumOfThreads => CommunicatorInterface.CommApi.IdentityContainer.UP_NumOfThreads;

        public int UP_DepthOfNumStack => CommunicatorInterface.CommApi.IdentityContainer.UP_DepthOfNumStack;

        public int PWMMax => CommunicatorInterface.CommApi.IdentityContainer.PWMMax;

        public int NumberOfMessages => CommunicatorInterface.CommApi.IdentityContainer.NumberOfMessages;

        public int ConnectedCableType => CommunicatorInterface.CommApi.IdentityContainer.ConnectedCableType;

        public int NumOfServoAxes => CommunicatorInterface.CommApi.IdentityContainer.NumOfServoAxes;

        public int AnalogInputSampleRate => CommunicatorInterface.CommApi.IdentityContainer.AnalogInputSampleRate;

        /// <summary>
        /// Unlike VBus and the values below, this reads PropertyList without checking
        /// AxisInternalPropertyUpdatedFromController, so before the first status update it returns
        /// whatever the entry holds.
        /// </summary>
        public int BoardTemp => CommunicatorInterface.PropertyList[Axis].Statuses.BoardTemp;

        public int NewFeatures_1 => CommunicatorInterface.CommApi.IdentityContainer.NewFeatures_1;

        public int VBus => CommunicatorInterface.AxisInternalPropertyUpdatedFromController ? CommunicatorInterface.PropertyList[Axis].Statuses.VBus : -1;

        public int VLogic => CommunicatorInterface.AxisInternalPropertyUpdatedFromController ? CommunicatorInterface.PropertyList[Axis].Statuses.VLogic : -1;

        public int PwrTemp => CommunicatorInterface.AxisInternalPropertyUpdatedFromController ? CommunicatorInterface.PropertyList[Axis].Statuses.PwrTemp : -1;

        public int MotorTemp => CommunicatorInterface.AxisInternalPropertyUpdatedFromController ? CommunicatorInterface.PropertyList[Axis].Statuses.MotorTemp : -1;
        #endregion

        #region Communication Methods
        /// <summary>
        /// Stops the refresh timer, so it no longer runs against the communicator or keeps this
        /// controller alive, then disconnects.
        /// </summary>
        public void Dispose()
        {
            timer.Stop();
            CommunicatorInterface.Dispose();
        }

        /// <summary>
        /// Triggers a connect sequence
        /// </summary>
        /// <returns>If success returns true, else it returns false and error is generated</returns>
        public bool Connect(string deviceAddress)
        {
            // Only a literal IPv4 or IPv6 address is accepted; a host name fails TryParse, and
            // Connect returns the result of Error.Set. A parsed address goes out as its raw bytes
            // over the Ethernet channel.
            if (IPAddress.TryParse(deviceAddress, out IPAddress addr))
            {
                if (!SendAndRecieveWrapped(CommandList.Connect, ChannelType.Ethernet, addr.GetAddressBytes()))
                {
                    return false;
                }
            }
            else
            {
                return Error.Set(CommandList.Connect, MethodArgumentUnknownNotSupported);
            }

            //Access the status update
            Error.Reset();
            // Fetches the first status snapshot; its result is ignored, so Connect returns true
            // even if this request fails or the product type has no status command.
            UpdateInternalStatus();
            return true;
        }

        /// <summary>
        /// Triggers a disconnect sequence
        /// </summary>
        /// <returns>If success returns true, else it returns false and error is generated</returns>
        public bool Disconnect()
        {
            //Send the command
            if (!SendAndRecieveWrapped(CommandList.Disconnect))
            {
                return false;
            }

            //Reset all properties
            Error.Reset();
            // Property entries are reset only after the disconnect command succeeds; on failure
            // the old values stay readable.
            foreach (var item in CommunicatorInterface.PropertyList)
            {
                item.Value.Reset();
            }
            return true;
        }

        /// <summary>
        /// Shutdown the controller
        /// </summary>
        public void Shutdown() => CommunicatorInterface.CloseAACommServer();

        /// <summary>
        /// Initialize the controller
        /// </summary>
        public void Init() => CommunicatorInterface.OpenAACommServer();

        /// <summary>
        /// Sends a string command to the controller
        /// </summary>
        /// <param name="rawCommand">String to send</param>
        /// <param name="response">If success, The command response.</param>
        /// <returns>If success returns true, else it returns false and error is generated</returns>
        public bool SendCommandString(string rawCommand, out string response) => SendAndRecieveWrapped(CommandList.SendRawCmd, out response, rawCommand);

        /// <summary>
        /// Sends a string command to the controller
        /// </summary>
        /// <param name="rawCommand">String to send</param>
        /// <param name="response">If success, The command response.</param>
        /// <returns>If success returns true, else it returns false and error is generated</returns>
        public bool SendBulkCommandString(string rawCommand, out string response) => SendAndRecieveWrapped(CommandList.SendBulkRawCmd, out response, rawCommand);
        
        /// <summary>
        /// Same product-type dispatch as TimerEvent, but returns the request's result. Returns
        /// false when disconnected or when ProductType matches none of the six codes; for example,
        /// ProductTypeAGD155S selects the AGD155 command.
        /// </summary>
        public bool UpdateInternalStatus()
        {
            if (IsConnected)
            {
                if ((CommunicatorInterface.CommApi.IdentityContainer.ProductType == ProductTypeAGC30X) ||
                    (CommunicatorInterface.CommApi.IdentityContainer.ProductType == ProductTypeAGC30XS))
                {
                    return SendAndRecieveWrapped(CommandList.GetAllAxisStatAGC30X, AllAxes);
                }
                else if ((CommunicatorInterface.CommApi.IdentityContainer.ProductType == ProductTypeAGD155) ||
                    (CommunicatorInterface.CommApi.IdentityContainer.ProductType == ProductTypeAGD155S))
                {
                    return SendAndRecieveWrapped(CommandList.GetAllAxisStatAGD155, AllAxes);
                }
                else if (CommunicatorInterface.CommApi.IdentityContainer.ProductType == ProductTypeAGM400)
                {
                    return SendAndRecieveWrapped(CommandList.GetAllAxisStatAGM400, AllAxes);
                }
                else if (CommunicatorInterface.CommApi.IdentityContainer.ProductType == ProductTypeAGM800)
                {
                    return SendAndRecieveWrapped(CommandList.GetAllAxisStatAGM800, AllAxes);
                }
            }
            return false;
        }

        /// <summary>
        /// Makes the same call as Shutdown.
        /// </summary>
        public void CloseAACommServer() => CommunicatorInterface.CloseAACommServer();
        #endregion
        #endregion

        #region Data Logger
        /// <summary>
        /// Buffer for StartLogData, shared with its background task; appends and the final file
        /// write take its lock.
        /// </summary>
        private StringBuilder csv = new StringBuilder();
        /// <summary>
        /// Loop flag read by the logging task; StopLogData clears it.
        /// </summary>
        private bool DataLogInProgress = false;
        public void StartLogData(char axis, string keyword, int secInterval)
        {
            // Converts whole seconds to milliseconds, treating anything below 1 as 1 second: 0 or
            // -5 give 1000 ms, and 3 gives 3000 ms.
            int intervalMs = secInterval < 1 ? 1000 : secInterval * 1000;
            DataLogInProgress = true;
            // Each session starts a new buffer, so its file begins with the header.
            lock (csv) csv.Clear();
            AxisRef logAxis = AxisRef.A;
            // A character outside A to L leaves logAxis at AxisRef.A, so those entries log axis A's
            // position while the header still names the given character.
            switch (axis)
            {
                case 'A':
                    logAxis = AxisRef.A;
                    break;
                case 'B':
                    logAxis = AxisRef.B;
                    break;
                case 'C':
                    logAxis = AxisRef.C;
                    break;
                case 'D':
                    logAxis = AxisRef.D;
                    break;
                case 'E':
                    logAxis = AxisRef.E;
                    break;
                case 'F':
                    logAxis = AxisRef.F;
                    break;
                case 'G':
                    logAxis = AxisRef.G;
                    break;
                case 'H':
                    logAxis = AxisRef.H;
                    break;
                case 'I':
                    logAxis = AxisRef.I;
                    break;
                case 'J':
                    logAxis = AxisRef.J;
                    break;
                case 'K':
                    logAxis = AxisRef.K;
                    break;
                case 'L':
                    logAxis = AxisRef.L;
                    break;
                default:
                    break;
            }
            // The task loops until DataLogInProgress is cleared. While keyword contains "Pos",
            // each pass appends one line: the header when the buffer is empty, otherwise the time
            // and the axis position. Other keywords log nothing, but the loop keeps sleeping.
            Task task = new Task(() =>
            {
                while (DataLogInProgress)
                {
                    if (keyword.Contains("Pos"))
                    {
                        string line;
                        // The first line of each session is the header, naming the axis character
                        // exactly as given.
                        if (csv.Length == 0) line = string.Format(" Axis {0} Position: ",axis);
                        else line = string.Format("{0}:  {1}",DateTime.Now,CommunicatorInterface.PropertyList[logAxis].Statuses.Pos);
                        lock (csv) csv.AppendLine(line);
                    }
                    // Sleeps after every pass, including the header pass, so the first position
                    // entry comes one interval after the header.
                    Thread.Sleep(intervalMs);
                }
            });
            task.Start();
        }

        public void StopLogData()
        {
            // Clearing the flag ends the logging loop at its next check; the 3000 ms wait comes
            // before the buffer is copied to the file.
            DataLogInProgress = false;
            string logPath = @"c:\Temp\log.csv";
            Thread.Sleep(3000);
            if (File.Exists(logPath))
            {
                File.WriteAllText(logPath,string.Empty);
            }
            // The buffer is read under its lock, so a line being appended is either fully in the
            // file or not in it at all. The file is overwritten on every stop.
            lock (csv) File.WriteAllText(logPath, csv.ToString());
        }
        #endregion

        #region Slow Logger
        /// <summary>
        /// Records built from each upload, one comma-joined string per sample; filled by the
        /// polling task, then trimmed and written by StopSlowLogData.
        /// </summary>
        private List<string> SlowLoggerBuf = new List<string>();
        private bool SlowLogInProgress = false;
        /// <summary>
        /// Number of fields per record; it starts at 1 and is replaced by each positive status 1
        /// reply during polling.
        /// </summary>
        public int SlowLoggerPacketSize = 1;
        /// <summary>
        /// Passes loggerFullMod before loggerGap, the reverse of this method's parameter order; the
        /// send result is dropped.
        /// </summary>
        public void ConfigSloweLogger(int loggerGap, int loggerFullMod)
            => SendAndRecieveWrapped(CommandList.SetSlowLoggerMode_Gap, loggerFullMod, loggerGap);

        /// <summary>
        /// Sends 1 to enable and 0 to disable; the send result is dropped.
        /// </summary>
        public void SlowLoggerEnable(bool en)
            => SendAndRecieveWrapped(CommandList.SetSlowLoggerOnOff, en ? 1 : 0);

        public void WriteLoggerParamse(int[] loggerParams)
        {
            // Starts at index 1, so loggerParams[0] is never sent; each later entry goes out with
            // its own index. For {9, 4, 7} the calls are (1, 4) and (2, 7). Failures are not
            // reported.
            for (int i = 1; i < loggerParams.Length; i++)
            {
                SendAndRecieveWrapped(CommandList.SetSlowLoggerParams, i, loggerParams[i]);
            }
        }

        public string UploadSlowLoggerData()
        {
            // Returns str whether or not the request succeeded.
            SendAndRecieveWrapped(CommandList.SetSlowLoggerUpLoad, out string str);
            return str;
        }

        public int GetSlowLoggerStatus(int index)
        {
            // Only status indexes 1 to 5 are queried; any other index, and any failed request,
            // gives -1. A reply that is not an integer makes int.Parse throw.
            if ((index > 0) && (index < 6))
            {
                if (SendAndRecieveWrapped(CommandList.GetSlowLoggerStatus, out string str, index))
                {
                  return int.Parse(str);
                }
                else return -1;
            }
            else return -1;
        }

        public void StartSLowLogProcess(int milliSecInterval)
        {
            SlowLogInProgress = true;
            // Each session starts a new buffer, so the file holds only its own records.
            lock (SlowLoggerBuf) SlowLoggerBuf.Clear();
            SlowLoggerEnable(true);
            // The polling task reads each upload as a count followed by that many records of
            // SlowLoggerPacketSize fields. With packet size 2, "2,10,11,20,21" yields "10,11" and
            // "20,21".
            Task task = new Task(() =>
            {
                while (SlowLogInProgress)
                {
                    // Packet size is re-read each pass. A failed query (-1) keeps the last size
                    // read, so no record is built from no fields.
                    int packetSize = GetSlowLoggerStatus(1);
                    if (packetSize > 0) SlowLoggerPacketSize = packetSize;
                    var logStr = UploadSlowLoggerData();
                    string[] sList = logStr.Split(',');
                    // A first field that is not an integer adds nothing for this pass, but the
                    // sleep below still happens.
                    if (int.TryParse(sList[0],out int count))
                    {
                        if (count == 0)
                        {
                            // An empty upload loops again at once and skips the sleep, so the
                            // controller is polled back to back until data arrives.
                            continue;
                        }
                        int inx = 1;
                        for (int i = 0; i < count; i++)
                        {
                            string str = null;
                            for (int j = 0; j < SlowLoggerPacketSize; j++)
                            {
                                // Skips the count at index 0, then record i starts at 1 + i *
                                // size; with size 3, record 1 takes fields 4, 5 and 6. Fields are
                                // re-joined with commas, with no trailing comma.
                                str = str + sList[inx + i * SlowLoggerPacketSize + j];
                                if (j != SlowLoggerPacketSize - 1)
                                    str = str + ",";
                            }
                            lock (SlowLoggerBuf) SlowLoggerBuf.Add(str);
                        }
                    }
                    // Intervals under 50 ms mean no sleep at all between passes.
                    if (milliSecInterval >= 50)
                        Thread.Sleep(milliSecInterval);
                }
            });
            task.Start();
        }

        /// <summary>
        /// string.Format is applied once to logDataNames for the header and once to each record's
        /// fields. Format therefore needs a placeholder for every field and must supply its own
        /// line ending, since nothing else adds one. A null path falls back to the default file.
        /// </summary>
        public void StopSlowLogData(string pathOfLogFile, string format, params string[] logDataNames)
        {
            StringBuilder fileText = new StringBuilder();
            string logPath = pathOfLogFile!= null? pathOfLogFile : @"c:\Temp\logger.csv";
            // The logger is disabled first, then the code waits on status 3 and pauses 100 ms, and
            // only then is the polling loop told to stop, so uploads during the wait can still add
            // records.
            SlowLoggerEnable(false);
            // Busy-waits with no delay until status 3 reads 0. A failed query returns -1, which
            // ends the wait as well, since the controller no longer answers.
            while (GetSlowLoggerStatus(3) > 0)
            {
                //wait
            }
            Thread.Sleep(100);
            SlowLogInProgress = false;
            // Status 4 gives the sample count the controller reports. Buffered records beyond that
            // count are dropped before writing; a failed query (-1) keeps them all. The polling
            // task may still be adding, so the trim and the copy hold the buffer's lock.
            int logSampleCnt = GetSlowLoggerStatus(4);
            List<string> records;
            lock (SlowLoggerBuf)
            {
                if (logSampleCnt >= 0 && SlowLoggerBuf.Count > logSampleCnt)
                SlowLoggerBuf.RemoveRange(logSampleCnt, SlowLoggerBuf.Count - logSampleCnt);
                records = SlowLoggerBuf.ToList();
            }
            // Header row, built from logDataNames.
            fileText.Append(string.Format(format, logDataNames));
            foreach (var item in records)
            {
                string[] value = item.Split(',');
                fileText.Append(string.Format(format, value));
            }
            // The file is overwritten on every stop, so it holds only this session's output.
            if (File.Exists(logPath))
            {
                File.WriteAllText(logPath, string.Empty);
            }
            File.WriteAllText(logPath, fileText.ToString());
        }
        #endregion

        #region Read NC code
        /// <summary>
        /// Reused across calls and cleared at the start of each AnalyzeLine.
        /// </summary>
        private List<string> readNCList = new List<string>();

        /// <summary>
        /// Analyze NC line
        /// </summary>
        /// <param name="path"></param>
        /// <param name="arrayList"></param>
        public bool AnalyzeLine(string path, ref ArrayList arrayList, int resx, int resb, int resz)
        {
            // Resolutions are set on the shared ReadNC instance before the file is read and stay
            // set for later users of that instance. Any exception from reading or analysing is
            // caught and reported only as a false return.
            try
            {
                //Clear the variables
                readNCList.Clear();
                ReadNC.Instance.SetResParam(resx, resb, resz);
                // ReadGcodeFile adds the file's lines to readNCList and returns that same list.
                ReadNC.Instance.ReadGcodeFile(ref readNCList, path);
                ReadNC.Instance.AnalyzeLine(readNCList, ref arrayList);
                return true;
            }
            catch (Exception)
            {
                return false;
            }
        }
        #endregion
    }
}
