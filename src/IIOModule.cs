/*
 * Declares the I/O module node, which covers digital input and output settings and ports,
 * single-bit operations on outputs, and analog input and output settings held as intArray values.
 * A separate call puts one analog input into a current/force mode. DInPort, DInPortHigh and
 * AInPort are read-only; the other port and setting members can also be written.
 */
using AAComm;

namespace RalleRio
{
    public interface IIOModule : INode
    {
        int DInLog { get; set; } 
        int DInLogHigh { get; set; }
        int DInFilt { get; set; } 

        intArray DInMode { get; set; } 
        int DInPort { get; }
        int DInPortHigh { get; }

        int DOutLog { get; set; } 
        intArray DOutMode { get; set; }
        int DOutType { get; set; } 
        int DOutPort { get; set; }
        intArray DOutSelect { get; set; }

        bool DOutClearBit(int index); 
        bool DOutSetBit(int index); 
        bool DOutToggleBit(int index); 
        
        intArray AInFilt { get; set; }
        intArray AInOffSet { get; set; } 
        intArray AInDB { get; set; }
        intArray AInGain { get; set; }
        intArray AInMode { get; set; }
        /// <summary>
        /// Unlike the other analog members, AInPort is a plain int array rather than an intArray.
        /// </summary>
        int[] AInPort { get; }
        intArray AOutMode { get; set; }
        intArray AOutOffset { get; set; }
        intArray AOutShifts { get; set; }
        bool SetAnalogOutputOpenLoop { get; set; }
        intArray AOutPort { get; set; } 
        int BiDirConfig { get; set; } 
        bool SetAnalogInputInCurrentForceMode(int analInNum, int analInMode);
    }
}
