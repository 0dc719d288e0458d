/*
 * Declares the controller node, whose connection is opened and closed by device address. Raw and
 * bulk command strings return replies through out strings, and a separate call updates internal
 * status. Read-only members give identity and capability values and live readings such as VBus and
 * PwrTemp. Two dictionaries hold the axis nodes and I/O nodes, each keyed by AxisRef.
 */
namespace RalleRio
{
    public interface IMotionController : INode
    {
        /// <summary>
        /// Dictionary keys are unique, so each AxisRef maps to at most one axis node here and at
        /// most one I/O node in IOList.
        /// </summary>
        System.Collections.Generic.Dictionary<AxisRef, ISingleAxis> AxisList { get; }  
        System.Collections.Generic.Dictionary<AxisRef, IIOModule> IOList { get; } 
        
        bool IsInBootMode { get; } 
        int ProductType { get; }
        int SerialNumber { get; }
        int HardwareVersion { get; } 
        int FirmwareVersion { get; }
        int FPGAVersion { get; } 
        int ManufacturingDate { get; } 
        int TesterCode { get; }
        int CustomerCode { get; }
        int MaxContCurrent { get; } 
        int MaxPeakCurrent { get; }
        int MinimalBusVoltage { get; }
        int MaximalBusVoltage { get; } 
        int CurrentLoopSampleRate { get; }
        int MaxDataRecordingPoints { get; } 
        int MaxNumberOfVectorsForRecording { get; } 
        int NumberOfAxes { get; }
        int BootFirmwareVersion { get; }
        int UP_NumOfThreads { get; } 
        int UP_DepthOfNumStack { get; } 
        int PWMMax { get; } 
        int NumberOfMessages {  get; }
        int ConnectedCableType { get; } 
        int NumOfServoAxes { get; } 
        int AnalogInputSampleRate { get; } 
        int BoardTemp { get; }
        int NewFeatures_1 { get; }
        
        bool IsConnected { get; }
        /// <summary>
        /// Per-program status and error arrays, one slot for each of the eight programs.
        /// </summary>
        int[] ProgStat { get; } 
        int[] UProgErr { get; } 
        int Time { get; }
        int VBus { get; }
        int VLogic { get; }
        int PwrTemp { get; }
        int MotorTemp { get; }

        bool Connect(string deviceAddress);
        bool Disconnect();
        /// <summary>
        /// Dispose is a plain member rather than coming from IDisposable, so an IMotionController
        /// variable cannot be used directly in a using statement.
        /// </summary>
        void Dispose();
        bool SendCommandString(string rawCommand, out string response);
        bool SendBulkCommandString(string rawCommand, out string response);
        bool UpdateInternalStatus(); 
        void CloseAACommServer(); 
        /// <summary>
        /// The ArrayList is passed by ref, so the callee may replace the caller's list instance as
        /// well as fill it.
        /// </summary>
        bool AnalyzeLine(string path, ref System.Collections.ArrayList arrayList, int resx, int resb, int resz);

    }
}
