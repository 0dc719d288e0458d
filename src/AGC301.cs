/*
 * Sets up a three-axis controller on the MotionController base: axes A to C, one IO module, one
 * group axis and a PositionEventEx per axis. Every part shares the base's CommunicatorInterface
 * and is registered in the base lists before ConstructNodeList runs. The two constructors build
 * identical contents and differ only in the base constructor used.
 */
using AAComm;

namespace RalleRio
{
    /// <summary>
    /// AGC301     
    /// </summary>
    public class AGC301 : MotionController
    {
        #region Constructor
        /// <summary>
        /// These fields are the same instances that are added to AxisList, IOList and GroupList
        /// below; they are readonly, so each constructor sets them once.
        /// </summary>
        public readonly ISingleAxis A;
        public readonly ISingleAxis B;
        public readonly ISingleAxis C;
        public readonly IIOModule IO;
        public readonly IGroupAxis Group;

        /// <summary>
        /// The default constructor relies on the base class's parameterless constructor for the
        /// update rate.
        /// </summary>
        public AGC301()
        {
            A = new SingleAxis(AxisRef.A, CommunicatorInterface);
            B = new SingleAxis(AxisRef.B, CommunicatorInterface);
            C = new SingleAxis(AxisRef.C, CommunicatorInterface);
            AxisList.Add(AxisRef.A, A);
            AxisList.Add(AxisRef.B, B);
            AxisList.Add(AxisRef.C, C);
            IO = new IOModule(AxisRef.A, CommunicatorInterface);
            IOList.Add(AxisRef.A, IO);
            Group = new GroupAxis(CommunicatorInterface);
            // The single group axis is stored under AxisRef.A, the same key used for axis A and
            // the IO module in their own lists.
            GroupList.Add(AxisRef.A, Group);
            PositionEventList.Add(AxisRef.A, new PositionEventEx(AxisRef.A, CommunicatorInterface));
            PositionEventList.Add(AxisRef.B, new PositionEventEx(AxisRef.B, CommunicatorInterface));
            PositionEventList.Add(AxisRef.C, new PositionEventEx(AxisRef.C, CommunicatorInterface));
            // This is called only once every list entry above is in place.
            ConstructNodeList();
        }
 

        // <summary>
        /// constructor that defines update rate.
        /// </summary>
        public AGC301(int updateRateMs) : base(updateRateMs)
        {
            // The body mirrors the default constructor step for step, so both constructors leave
            // the base lists with the same entries.
            A = new SingleAxis(AxisRef.A, CommunicatorInterface);
            B = new SingleAxis(AxisRef.B, CommunicatorInterface);
            C = new SingleAxis(AxisRef.C, CommunicatorInterface);
            AxisList.Add(AxisRef.A, A);
            AxisList.Add(AxisRef.B, B);
            AxisList.Add(AxisRef.C, C);
            IO = new IOModule(AxisRef.A, CommunicatorInterface);
            IOList.Add(AxisRef.A, IO);
            Group = new GroupAxis(CommunicatorInterface);
            GroupList.Add(AxisRef.A, Group);
            PositionEventList.Add(AxisRef.A, new PositionEventEx(AxisRef.A, CommunicatorInterface));
            PositionEventList.Add(AxisRef.B, new PositionEventEx(AxisRef.B, CommunicatorInterface));
            PositionEventList.Add(AxisRef.C, new PositionEventEx(AxisRef.C, CommunicatorInterface));
            ConstructNodeList();
        }
        #endregion Constructor
    }
}
