/*
 * Builds a six-axis controller from the Ci variants of the axis, IO and group types on the
 * MotionController base. Each constructor creates axes A to F and one IO module per axis letter.
 * It also makes one group axis and two event objects per letter: a PositionEvent kept in a public
 * field, and a separate PositionEventEx that is the one registered in PositionEventList. All parts
 * share the base's CommunicatorInterface. ConstructNodeList is called once the lists are filled.
 * The update-rate constructor passes its value to the base and otherwise repeats the same steps.
 */
using AAComm;

namespace RalleRio
{
    /// <summary>
    /// AGM400     
    /// </summary>
    public class AGM400 : MotionController
    {
        #region Constructor
        /// <summary>
        /// These fields are typed with the Ci interfaces, unlike the ISingleAxis and IIOModule
        /// fields of the three-axis models; each is assigned once in each constructor and points at
        /// the object registered in the matching list.
        /// </summary>
        public readonly ICiSingleAxis A;
        public readonly ICiSingleAxis B;
        public readonly ICiSingleAxis C;
        public readonly ICiSingleAxis D;
        public readonly ICiSingleAxis E;
        public readonly ICiSingleAxis F;
        public readonly ICiIOModule IO_A;
        public readonly ICiIOModule IO_B;
        public readonly ICiIOModule IO_C;
        public readonly ICiIOModule IO_D;
        public readonly ICiIOModule IO_E;
        public readonly ICiIOModule IO_F;
        public readonly ICiGroupAxis Group;
        /// <summary>
        /// The PositionEvent_ fields are a different set of objects from the PositionEventEx
        /// instances placed in PositionEventList, so code that looks events up through the list
        /// does not reach these fields.
        /// </summary>
        public readonly IPositionEvent PositionEvent_A;
        public readonly IPositionEvent PositionEvent_B;
        public readonly IPositionEvent PositionEvent_C;
        public readonly IPositionEvent PositionEvent_D;
        public readonly IPositionEvent PositionEvent_E;
        public readonly IPositionEvent PositionEvent_F;
   
        /// <summary>
        /// The default constructor takes the update rate from the base class's parameterless
        /// constructor.
        /// </summary>
        public AGM400()
        {
            A = new CiSingleAxis(AxisRef.A, CommunicatorInterface);
            B = new CiSingleAxis(AxisRef.B, CommunicatorInterface);
            C = new CiSingleAxis(AxisRef.C, CommunicatorInterface);
            D = new CiSingleAxis(AxisRef.D, CommunicatorInterface);
            E = new CiSingleAxis(AxisRef.E, CommunicatorInterface);
            F = new CiSingleAxis(AxisRef.F, CommunicatorInterface);
            // AxisList holds each axis as an ISingleAxis, the one common type across all models.
            AxisList.Add(AxisRef.A, A);
            AxisList.Add(AxisRef.B, B);
            AxisList.Add(AxisRef.C, C);
            AxisList.Add(AxisRef.D, D);
            AxisList.Add(AxisRef.E, E);
            AxisList.Add(AxisRef.F, F);

            // IO modules are created per axis letter, A to F, pairing one-for-one with the axes
            // above.
            IO_A = new CiIOModule(AxisRef.A, CommunicatorInterface);
            IO_B = new CiIOModule(AxisRef.B, CommunicatorInterface);
            IO_C = new CiIOModule(AxisRef.C, CommunicatorInterface);
            IO_D = new CiIOModule(AxisRef.D, CommunicatorInterface);
            IO_E = new CiIOModule(AxisRef.E, CommunicatorInterface);
            IO_F = new CiIOModule(AxisRef.F, CommunicatorInterface);
            // IOList holds each Ci module as an IIOModule, keyed the same way as the axes.
            IOList.Add(AxisRef.A, IO_A);
            IOList.Add(AxisRef.B, IO_B);
            IOList.Add(AxisRef.C, IO_C);
            IOList.Add(AxisRef.D, IO_D);
            IOList.Add(AxisRef.E, IO_E);
            IOList.Add(AxisRef.F, IO_F);

            // The group axis is keyed by AxisRef.A in GroupList.
            Group = new CiGroupAxis(CommunicatorInterface);
            GroupList.Add(AxisRef.A, Group);
            // Each PositionEvent made here is stored only in its field; the list lines below
            // create fresh PositionEventEx objects for the same letters.
            PositionEvent_A = new PositionEvent(AxisRef.A, CommunicatorInterface);
            PositionEvent_B = new PositionEvent(AxisRef.B, CommunicatorInterface);
            PositionEvent_C = new PositionEvent(AxisRef.C, CommunicatorInterface);
            PositionEvent_D = new PositionEvent(AxisRef.D, CommunicatorInterface);
            PositionEvent_E = new PositionEvent(AxisRef.E, CommunicatorInterface);
            PositionEvent_F = new PositionEvent(AxisRef.F, CommunicatorInterface);
            PositionEventList.Add(AxisRef.A, new PositionEventEx(AxisRef.A, CommunicatorInterface));
            PositionEventList.Add(AxisRef.B, new PositionEventEx(AxisRef.B, CommunicatorInterface));
            PositionEventList.Add(AxisRef.C, new PositionEventEx(AxisRef.C, CommunicatorInterface));
            PositionEventList.Add(AxisRef.D, new PositionEventEx(AxisRef.D, CommunicatorInterface));
            PositionEventList.Add(AxisRef.E, new PositionEventEx(AxisRef.E, CommunicatorInterface));
            PositionEventList.Add(AxisRef.F, new PositionEventEx(AxisRef.F, CommunicatorInterface));
            // This is called last, so it sees all six axes, six IO modules, the group and the position events.
            ConstructNodeList();
        }
 

        // <summary>
        /// constructor that defines update rate.
        /// </summary>
        public AGM400(int updateRateMs) : base(updateRateMs)
        {
            // After base(updateRateMs) has run, this body repeats the default constructor exactly,
            // so any part added or removed above has to be changed here too for both constructors
            // to yield the same lists.
            A = new CiSingleAxis(AxisRef.A, CommunicatorInterface);
            B = new CiSingleAxis(AxisRef.B, CommunicatorInterface);
            C = new CiSingleAxis(AxisRef.C, CommunicatorInterface);
            D = new CiSingleAxis(AxisRef.D, CommunicatorInterface);
            E = new CiSingleAxis(AxisRef.E, CommunicatorInterface);
            F = new CiSingleAxis(AxisRef.F, CommunicatorInterface);
            AxisList.Add(AxisRef.A, A);
            AxisList.Add(AxisRef.B, B);
            AxisList.Add(AxisRef.C, C);
            AxisList.Add(AxisRef.D, D);
            AxisList.Add(AxisRef.E, E);
            AxisList.Add(AxisRef.F, F);

            IO_A = new CiIOModule(AxisRef.A, CommunicatorInterface);
            IO_B = new CiIOModule(AxisRef.B, CommunicatorInterface);
            IO_C = new CiIOModule(AxisRef.C, CommunicatorInterface);
            IO_D = new CiIOModule(AxisRef.D, CommunicatorInterface);
            IO_E = new CiIOModule(AxisRef.E, CommunicatorInterface);
            IO_F = new CiIOModule(AxisRef.F, CommunicatorInterface);
            IOList.Add(AxisRef.A, IO_A);
            IOList.Add(AxisRef.B, IO_B);
            IOList.Add(AxisRef.C, IO_C);
            IOList.Add(AxisRef.D, IO_D);
            IOList.Add(AxisRef.E, IO_E);
            IOList.Add(AxisRef.F, IO_F);
            // The group axis is again keyed by AxisRef.A, matching the default constructor.
            Group = new CiGroupAxis(CommunicatorInterface);
            GroupList.Add(AxisRef.A, Group);
            PositionEvent_A = new PositionEvent(AxisRef.A, CommunicatorInterface);
            PositionEvent_B = new PositionEvent(AxisRef.B, CommunicatorInterface);
            PositionEvent_C = new PositionEvent(AxisRef.C, CommunicatorInterface);
            PositionEvent_D = new PositionEvent(AxisRef.D, CommunicatorInterface);
            PositionEvent_E = new PositionEvent(AxisRef.E, CommunicatorInterface);
            PositionEvent_F = new PositionEvent(AxisRef.F, CommunicatorInterface);
            PositionEventList.Add(AxisRef.A, new PositionEventEx(AxisRef.A, CommunicatorInterface));
            PositionEventList.Add(AxisRef.B, new PositionEventEx(AxisRef.B, CommunicatorInterface));
            PositionEventList.Add(AxisRef.C, new PositionEventEx(AxisRef.C, CommunicatorInterface));
            PositionEventList.Add(AxisRef.D, new PositionEventEx(AxisRef.D, CommunicatorInterface));
            PositionEventList.Add(AxisRef.E, new PositionEventEx(AxisRef.E, CommunicatorInterface));
            PositionEventList.Add(AxisRef.F, new PositionEventEx(AxisRef.F, CommunicatorInterface));
            ConstructNodeList();
        }
        #endregion Constructor
    }
}
