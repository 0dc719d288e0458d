// Stand-in for the outside AAComm library (not the maker's code): the shared data types the
// RalleRio library uses. See README.md, "The AAComm stand-in".
using System.Collections.Generic;

namespace AAComm.Shared
{
    public enum MessageType { ProtocolCommand, MultiVariable, SingleVariableArray, CNCABin1, CNCABin2, Query }

    public enum ChannelType { Ethernet }

    /// <summary>Connect outcome; NoDeviceAtAddress is what an address without a device gives.</summary>
    public enum ConnectResult { NoError, AlreadyConnected2, NoDeviceAtAddress }

    public enum ProductTypeValues { AGC30X = 5, AGM400 = 6, AGD155 = 9, AGM800 = 10, AGC30XBetaUS = 11, AGD155BetaUS = 12 }

    public enum UInt8Values { U255Max = 255 }

    public class ConnectionData
    {
        public string Name;
        public ChannelType CommChannelType;
        public int ET_IP_1, ET_IP_2, ET_IP_3, ET_IP_4;

        public string Address => ET_IP_1 + "." + ET_IP_2 + "." + ET_IP_3 + "." + ET_IP_4;
    }

    public class AACommMessage
    {
        public readonly string Text;
        public readonly MessageType Type;
        public readonly int TimeoutMs;

        public AACommMessage(string text, MessageType type, int timeoutMs)
        {
            Text = text;
            Type = type;
            TimeoutMs = timeoutMs;
        }
    }

    public class AACommReply
    {
        public string MsgReceived;
    }

    public class MessageData
    {
        public int MaxArrayIndex;
        public int MaxValue;
    }

    public class MessagesContainer
    {
        public Dictionary<string, MessageData> MnemonicToData = new Dictionary<string, MessageData>();
    }

    /// <summary>Identity of the connected model; all zero while not connected.</summary>
    public class IdentityContainer
    {
        public int ProductType, NumberOfAxes, NumOfServoAxes, FirmwareVersion, FPGAVersion, BootFirmwareVersion,
            SerialNumber, HardwareVersion, ManufacturingDate, TesterCode, CustomerCode, MaxContCurrent, MaxPeakCurrent,
            MinimalBusVoltage, MaximalBusVoltage, CurrentLoopSampleRate, AnalogInputSampleRate, MaxDataRecordingPoints,
            MaxNumOfRecVectors, UP_NumOfThreads, UP_DepthOfNumStack, PWMMax, NumberOfMessages, ConnectedCableType, NewFeatures_1;
        public bool IsInBootMode;
    }

    /// <summary>
    /// One axis of an AllStat reply. Each field shows the device variable of the same name; a
    /// field Name_n shows Name[n]. The order of the fields is the order of the reply.
    /// </summary>
    public class AllStatAxisData
    {
        public int Pos, PosRef, dPosRef, VelRef, Vel_1, Vel_2, Vel_3, Vel_4, PosErr, VelErr, MotionStat, MotionReason,
            MotorOn, HomingStat, ConFlt, StatReg, InTargetStat, LimitStat, InjectType, ScheduleSet, ComtStatus_1,
            FifoStatus_1, FifoStatus_2, FifoStatus_3, FifoStatus_4, FifoStatus_5, MotionSamples_1, MotionSamples_2, MotionSamples_3,
            Ia, Ib, Id, Iq, Va, Vb, Vc, MotorCurr, CurrRef, DInPort, DInPortHigh, AInPort_1, AInPort_2, AInPort_3, AInPort_4,
            EventOn, EventCntr, EventNextPos, EventSelect, LockEn, LockCntr, LockVal,
            UserParam_1, UserParam_2, UserParam_3, UserParam_4, UserParam_5,
            CiStatus_1, CiStatus_2, CiStatus_3, CiStatus_4, CiStatus_5, CiStatus_6, CiStatus_7,
            ProgStat_1, ProgStat_2, ProgStat_3, ProgStat_4, ProgStat_5, ProgStat_6, ProgStat_7, ProgStat_8,
            ProgErr_1, ProgErr_2, ProgErr_3, ProgErr_4, ProgErr_5, ProgErr_6, ProgErr_7, ProgErr_8,
            Time, VBus, VLogic, PwrTemp, MotorTemp, BoardTemp;
    }

    public class AllStatData
    {
        public bool IsParsedOK;
        public AllStatAxisData A, B, C, D, E, F, G, H, I, J, K, L;
    }
}
