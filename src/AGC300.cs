/*
 * Builds a three-axis controller on the MotionController base. Each constructor creates axes A, B
 * and C, one IO module, one group axis and one PositionEventEx per axis, all bound to the base's
 * CommunicatorInterface. It registers them in the base's AxisList, IOList, GroupList and
 * PositionEventList, then calls ConstructNodeList. The two constructors differ only in which base
 * constructor runs first.
 */
using AAComm;

namespace RalleRio
{
    /// <summary>
    /// AGC300     
    /// </summary>
    public class AGC300 : MotionController
    {
        #region Constructor

        /// <summary>
        /// Public handles to the same axis objects that go into AxisList, so callers can reach an
        /// axis either way; being readonly, they are assigned only in the constructors.
        /// </summary>
        public readonly ISingleAxis A;
        public readonly ISingleAxis B;
        public readonly ISingleAxis C;
        public readonly IIOModule IO;
        public readonly IGroupAxis Group;
        /// <summary>
        /// constructor that uses the default update rate.
        /// </summary>
        public AGC300()
        {
            // The base constructor has already run when this body starts, so CommunicatorInterface
            // is whatever the base set up, and every part created below shares it.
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
            // ConstructNodeList comes only after all four lists hold their entries.
            ConstructNodeList();
        }
 

        // <summary>
        /// constructor that defines update rate.
        /// </summary>
        public AGC300(int updateRateMs) : base(updateRateMs)
        {
            // These are the same steps as the default constructor, after the base has taken
            // updateRateMs.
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
