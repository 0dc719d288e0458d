/*
 * Builds an eight-axis controller from the Ci axis, IO and group types on the MotionController
 * base. Each constructor creates axes A to H, twelve IO modules A to L and eight Vector objects A
 * to H, plus one group axis. It also makes, per axis letter, a PositionEvent kept in a public
 * field and a separate PositionEventEx that goes into PositionEventList. Every part is built with
 * the base's CommunicatorInterface and registered in the base's lists. ConstructNodeList runs
 * after that. The update-rate constructor hands its value to the base first and then repeats the
 * same sequence.
 */
using AAComm;

namespace RalleRio
{
    /// <summary>
    /// AGM800     
    /// </summary>
    public class AGM800 : MotionController
    {
        #region Public members

        /// <summary>
        /// The eight axis fields reference the same objects later registered in AxisList; they are
        /// readonly and set once per constructor.
        /// </summary>
        public readonly ICiSingleAxis A;
        public readonly ICiSingleAxis B;
        public readonly ICiSingleAxis C;
        public readonly ICiSingleAxis D;
        public readonly ICiSingleAxis E;
        public readonly ICiSingleAxis F;
        public readonly ICiSingleAxis G;
        public readonly ICiSingleAxis H;
        /// <summary>
        /// There are twelve IO modules, A to L, against eight axes, so IO_I to IO_L have no axis,
        /// vector or position event of the same letter.
        /// </summary>
        public readonly ICiIOModule IO_A;
        public readonly ICiIOModule IO_B;
        public readonly ICiIOModule IO_C;
        public readonly ICiIOModule IO_D;
        public readonly ICiIOModule IO_E;
        public readonly ICiIOModule IO_F;
        public readonly ICiIOModule IO_G;
        public readonly ICiIOModule IO_H;
        public readonly ICiIOModule IO_I;
        public readonly ICiIOModule IO_J;
        public readonly ICiIOModule IO_K;
        public readonly ICiIOModule IO_L;
        /// <summary>
        /// One group axis serves the whole controller.
        /// </summary>
        public readonly ICiGroupAxis Group;
        /// <summary>
        /// These PositionEvent fields are distinct instances from the PositionEventEx objects in
        /// PositionEventList; neither set is reachable through the other.
        /// </summary>
        public readonly IPositionEvent PositionEvent_A;
        public readonly IPositionEvent PositionEvent_B;
        public readonly IPositionEvent PositionEvent_C;
        public readonly IPositionEvent PositionEvent_D;
        public readonly IPositionEvent PositionEvent_E;
        public readonly IPositionEvent PositionEvent_F;
        public readonly IPositionEvent PositionEvent_G;
        public readonly IPositionEvent PositionEvent_H;
        /// <summary>
        /// Among these controller classes, only this one creates Vector objects and fills
        /// VectorList, one vector per axis letter A to H.
        /// </summary>
        public readonly IVector Vector_A;
        public readonly IVector Vector_B;
        public readonly IVector Vector_C;
        public readonly IVector Vector_D;
        public readonly IVector Vector_E;
        public readonly IVector Vector_F;
        public readonly IVector Vector_G;
        public readonly IVector Vector_H;
        #endregion Public members

        #region Constructor
        /// <summary>
        /// constructor that uses the default update rate.
        /// </summary>
        public AGM800()
        {
            // The base constructor has already run, so CommunicatorInterface is ready here and
            // every part below is built on that one communicator.
            A = new CiSingleAxis(AxisRef.A, CommunicatorInterface);
            B = new CiSingleAxis(AxisRef.B, CommunicatorInterface);
            C = new CiSingleAxis(AxisRef.C, CommunicatorInterface);
            D = new CiSingleAxis(AxisRef.D, CommunicatorInterface);
            E = new CiSingleAxis(AxisRef.E, CommunicatorInterface);
            F = new CiSingleAxis(AxisRef.F, CommunicatorInterface);
            G = new CiSingleAxis(AxisRef.G, CommunicatorInterface);
            H = new CiSingleAxis(AxisRef.H, CommunicatorInterface);
            // Each axis goes into AxisList keyed by its own letter, A to H,
            // once each.
            AxisList.Add(AxisRef.A, A);
            AxisList.Add(AxisRef.B, B);
            AxisList.Add(AxisRef.C, C);
            AxisList.Add(AxisRef.D, D);
            AxisList.Add(AxisRef.E, E);
            AxisList.Add(AxisRef.F, F);
            AxisList.Add(AxisRef.G, G);
            AxisList.Add(AxisRef.H, H);

            // IO_I to IO_L use AxisRef letters beyond H, so AxisRef must define I, J, K and L for
            // these lines to compile.
            IO_A = new CiIOModule(AxisRef.A, CommunicatorInterface);
            IO_B = new CiIOModule(AxisRef.B, CommunicatorInterface);
            IO_C = new CiIOModule(AxisRef.C, CommunicatorInterface);
            IO_D = new CiIOModule(AxisRef.D, CommunicatorInterface);
            IO_E = new CiIOModule(AxisRef.E, CommunicatorInterface);
            IO_F = new CiIOModule(AxisRef.F, CommunicatorInterface);
            IO_G = new CiIOModule(AxisRef.G, CommunicatorInterface);
            IO_H = new CiIOModule(AxisRef.H, CommunicatorInterface);
            IO_I = new CiIOModule(AxisRef.I, CommunicatorInterface);
            IO_J = new CiIOModule(AxisRef.J, CommunicatorInterface);
            IO_K = new CiIOModule(AxisRef.K, CommunicatorInterface);
            IO_L = new CiIOModule(AxisRef.L, CommunicatorInterface);

            // Each IO module is keyed by its own letter, with no key
            // repeated.
            IOList.Add(AxisRef.A, IO_A);
            IOList.Add(AxisRef.B, IO_B);
            IOList.Add(AxisRef.C, IO_C);
            IOList.Add(AxisRef.D, IO_D);
            IOList.Add(AxisRef.E, IO_E);
            IOList.Add(AxisRef.F, IO_F);
            IOList.Add(AxisRef.G, IO_G);
            IOList.Add(AxisRef.H, IO_H);
            IOList.Add(AxisRef.I, IO_I);
            IOList.Add(AxisRef.J, IO_J);
            IOList.Add(AxisRef.K, IO_K);
            IOList.Add(AxisRef.L, IO_L);

            // Each Vector is created from its axis letter and the shared communicator, in the same
            // way as the axes and IO modules above.
            Vector_A = new Vector(AxisRef.A, CommunicatorInterface);
            Vector_B = new Vector(AxisRef.B, CommunicatorInterface);
            Vector_C = new Vector(AxisRef.C, CommunicatorInterface);
            Vector_D = new Vector(AxisRef.D, CommunicatorInterface);
            Vector_E = new Vector(AxisRef.E, CommunicatorInterface);
            Vector_F = new Vector(AxisRef.F, CommunicatorInterface);
            Vector_G = new Vector(AxisRef.G, CommunicatorInterface);
            Vector_H = new Vector(AxisRef.H, CommunicatorInterface);
            // VectorList takes the IVector fields directly.
            VectorList.Add(AxisRef.A, Vector_A);
            VectorList.Add(AxisRef.B, Vector_B);
            VectorList.Add(AxisRef.C, Vector_C);
            VectorList.Add(AxisRef.D, Vector_D);
            VectorList.Add(AxisRef.E, Vector_E);
            VectorList.Add(AxisRef.F, Vector_F);
            VectorList.Add(AxisRef.G, Vector_G);
            VectorList.Add(AxisRef.H, Vector_H);

            // The group is stored under AxisRef.A as in the other models, so a lookup by A in
            // GroupList finds it.
            Group = new CiGroupAxis(CommunicatorInterface);
            GroupList.Add(AxisRef.A, Group);
            // The PositionEvent objects made here live only in the public fields; the list entries
            // below are new PositionEventEx objects for the same eight letters.
            PositionEvent_A = new PositionEvent(AxisRef.A, CommunicatorInterface);
            PositionEvent_B = new PositionEvent(AxisRef.B, CommunicatorInterface);
            PositionEvent_C = new PositionEvent(AxisRef.C, CommunicatorInterface);
            PositionEvent_D = new PositionEvent(AxisRef.D, CommunicatorInterface);
            PositionEvent_E = new PositionEvent(AxisRef.E, CommunicatorInterface);
            PositionEvent_F = new PositionEvent(AxisRef.F, CommunicatorInterface);
            PositionEvent_G = new PositionEvent(AxisRef.G, CommunicatorInterface);
            PositionEvent_H = new PositionEvent(AxisRef.H, CommunicatorInterface);
            PositionEventList.Add(AxisRef.A, new PositionEventEx(AxisRef.A, CommunicatorInterface));
            PositionEventList.Add(AxisRef.B, new PositionEventEx(AxisRef.B, CommunicatorInterface));
            PositionEventList.Add(AxisRef.C, new PositionEventEx(AxisRef.C, CommunicatorInterface));
            PositionEventList.Add(AxisRef.D, new PositionEventEx(AxisRef.D, CommunicatorInterface));
            PositionEventList.Add(AxisRef.E, new PositionEventEx(AxisRef.E, CommunicatorInterface));
            PositionEventList.Add(AxisRef.F, new PositionEventEx(AxisRef.F, CommunicatorInterface));
            PositionEventList.Add(AxisRef.G, new PositionEventEx(AxisRef.G, CommunicatorInterface));
            PositionEventList.Add(AxisRef.H, new PositionEventEx(AxisRef.H, CommunicatorInterface));
            // This must come after all five lists are filled: axes, IO, vectors, group and position events.
            ConstructNodeList();
        }

        /// <summary>
        /// constructor that defines update rate.
        /// </summary>
        public AGM800(int updateRateMs) : base(updateRateMs)
        {
            // After base(updateRateMs), this body follows the default constructor's order: axes,
            // IO modules, vectors, group, position events, then ConstructNodeList. The two bodies
            // have to stay in step, or what the lists hold would depend on which constructor a
            // caller used.
            A = new CiSingleAxis(AxisRef.A, CommunicatorInterface);
            B = new CiSingleAxis(AxisRef.B, CommunicatorInterface);
            C = new CiSingleAxis(AxisRef.C, CommunicatorInterface);
            D = new CiSingleAxis(AxisRef.D, CommunicatorInterface);
            E = new CiSingleAxis(AxisRef.E, CommunicatorInterface);
            F = new CiSingleAxis(AxisRef.F, CommunicatorInterface);
            G = new CiSingleAxis(AxisRef.G, CommunicatorInterface);
            H = new CiSingleAxis(AxisRef.H, CommunicatorInterface);
            AxisList.Add(AxisRef.A, A);
            AxisList.Add(AxisRef.B, B);
            AxisList.Add(AxisRef.C, C);
            AxisList.Add(AxisRef.D, D);
            AxisList.Add(AxisRef.E, E);
            AxisList.Add(AxisRef.F, F);
            AxisList.Add(AxisRef.G, G);
            AxisList.Add(AxisRef.H, H);

            // These are the same twelve IO modules, including IO_I to IO_L, which have no matching
            // axis.
            IO_A = new CiIOModule(AxisRef.A, CommunicatorInterface);
            IO_B = new CiIOModule(AxisRef.B, CommunicatorInterface);
            IO_C = new CiIOModule(AxisRef.C, CommunicatorInterface);
            IO_D = new CiIOModule(AxisRef.D, CommunicatorInterface);
            IO_E = new CiIOModule(AxisRef.E, CommunicatorInterface);
            IO_F = new CiIOModule(AxisRef.F, CommunicatorInterface);
            IO_G = new CiIOModule(AxisRef.G, CommunicatorInterface);
            IO_H = new CiIOModule(AxisRef.H, CommunicatorInterface);
            IO_I = new CiIOModule(AxisRef.I, CommunicatorInterface);
            IO_J = new CiIOModule(AxisRef.J, CommunicatorInterface);
            IO_K = new CiIOModule(AxisRef.K, CommunicatorInterface);
            IO_L = new CiIOModule(AxisRef.L, CommunicatorInterface);

            IOList.Add(AxisRef.A, IO_A);
            IOList.Add(AxisRef.B, IO_B);
            IOList.Add(AxisRef.C, IO_C);
            IOList.Add(AxisRef.D, IO_D);
            IOList.Add(AxisRef.E, IO_E);
            IOList.Add(AxisRef.F, IO_F);
            IOList.Add(AxisRef.G, IO_G);
            IOList.Add(AxisRef.H, IO_H);
            IOList.Add(AxisRef.I, IO_I);
            IOList.Add(AxisRef.J, IO_J);
            IOList.Add(AxisRef.K, IO_K);
            IOList.Add(AxisRef.L, IO_L);
            // Vectors are built and registered right after the IO modules, as in the default
            // constructor.
            Vector_A = new Vector(AxisRef.A, CommunicatorInterface);
            Vector_B = new Vector(AxisRef.B, CommunicatorInterface);
            Vector_C = new Vector(AxisRef.C, CommunicatorInterface);
            Vector_D = new Vector(AxisRef.D, CommunicatorInterface);
            Vector_E = new Vector(AxisRef.E, CommunicatorInterface);
            Vector_F = new Vector(AxisRef.F, CommunicatorInterface);
            Vector_G = new Vector(AxisRef.G, CommunicatorInterface);
            Vector_H = new Vector(AxisRef.H, CommunicatorInterface);
            VectorList.Add(AxisRef.A, Vector_A);
            VectorList.Add(AxisRef.B, Vector_B);
            VectorList.Add(AxisRef.C, Vector_C);
            VectorList.Add(AxisRef.D, Vector_D);
            VectorList.Add(AxisRef.E, Vector_E);
            VectorList.Add(AxisRef.F, Vector_F);
            VectorList.Add(AxisRef.G, Vector_G);
            VectorList.Add(AxisRef.H, Vector_H);

            // The group goes under AxisRef.A, the same key as in the default constructor.
            Group = new CiGroupAxis(CommunicatorInterface);
            GroupList.Add(AxisRef.A, Group);
            PositionEvent_A = new PositionEvent(AxisRef.A, CommunicatorInterface);
            PositionEvent_B = new PositionEvent(AxisRef.B, CommunicatorInterface);
            PositionEvent_C = new PositionEvent(AxisRef.C, CommunicatorInterface);
            PositionEvent_D = new PositionEvent(AxisRef.D, CommunicatorInterface);
            PositionEvent_E = new PositionEvent(AxisRef.E, CommunicatorInterface);
            PositionEvent_F = new PositionEvent(AxisRef.F, CommunicatorInterface);
            PositionEvent_G = new PositionEvent(AxisRef.G, CommunicatorInterface);
            PositionEvent_H = new PositionEvent(AxisRef.H, CommunicatorInterface);
            PositionEventList.Add(AxisRef.A, new PositionEventEx(AxisRef.A, CommunicatorInterface));
            PositionEventList.Add(AxisRef.B, new PositionEventEx(AxisRef.B, CommunicatorInterface));
            PositionEventList.Add(AxisRef.C, new PositionEventEx(AxisRef.C, CommunicatorInterface));
            PositionEventList.Add(AxisRef.D, new PositionEventEx(AxisRef.D, CommunicatorInterface));
            PositionEventList.Add(AxisRef.E, new PositionEventEx(AxisRef.E, CommunicatorInterface));
            PositionEventList.Add(AxisRef.F, new PositionEventEx(AxisRef.F, CommunicatorInterface));
            PositionEventList.Add(AxisRef.G, new PositionEventEx(AxisRef.G, CommunicatorInterface));
            PositionEventList.Add(AxisRef.H, new PositionEventEx(AxisRef.H, CommunicatorInterface));
            // ConstructNodeList stays the last statement here as well.
            ConstructNodeList();
        }
        #endregion Constructor
    }
}
