using AAComm;

namespace RalleRio
{
    /// <summary>
    /// AGD155     
    /// </summary>
    public class AGD155 : MotionController
    {
        #region Constructor
        /// <summary>
        /// AGD155 axis.
        /// </summary>
        public readonly ISingleAxis A;
        /// <summary>
        /// AGD155 IOModule.
        /// </summary>
        public readonly IIOModule IO;

        /// <summary>
        /// constructor that uses the default communication rate.
        /// </summary>
        public AGD155()
        {
            // A single axis and a single IO module are both keyed by AxisRef.A, each in its own
            // list.
            A = new SingleAxis(AxisRef.A, CommunicatorInterface);
            AxisList.Add(AxisRef.A, A);
            IO = new IOModule(AxisRef.A, CommunicatorInterface);
            IOList.Add(AxisRef.A, IO);
            PositionEventList.Add(AxisRef.A, new PositionEventEx(AxisRef.A, CommunicatorInterface));
            // This is called after both lists are filled.
            ConstructNodeList();
        }

        /// <summary>
        /// constructor that the communication rate of the device is set.
        /// </summary>
        public AGD155(int updateRateMs) : base(updateRateMs)
        {
            // This builds the same parts as the default constructor, with updateRateMs passed to
            // the base. Keep the two in step.
            A = new SingleAxis(AxisRef.A, CommunicatorInterface);
            AxisList.Add(AxisRef.A, A);
            IO = new IOModule(AxisRef.A, CommunicatorInterface);
            IOList.Add(AxisRef.A, IO);
            PositionEventList.Add(AxisRef.A, new PositionEventEx(AxisRef.A, CommunicatorInterface));
            // This must stay after the registrations above.
            ConstructNodeList();
        }
        #endregion Constructor
    }
}
