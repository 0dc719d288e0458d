/*
 * Builds comma-separated motion segment strings for a group of axes and hands each one to
 * SendAndRecieveCNCPushSeg, returning its bool result. Every string starts with the ParseType text
 * for the segment kind and axis mask, then the axis positions, then the trailing fields. The
 * nullable overloads derive the mask from which positions are given and list only those positions,
 * through ParsePos, in a, b, c, d (e, f) order, so mask bits and position fields stay in the same
 * order. The fixed-named helpers hard-code the mask, with X, Y, Z and T on AxisRef.A, B, C and D.
 */
using System;

namespace RalleRio
{
    class CiGroupAxis : GroupAxis, ICiGroupAxis
    {
        public CiGroupAxis(CommunicatorInterface communicatorInterface) : base(communicatorInterface) { }

        public bool LinearAbsolute(int? aPos, int? bPos, int? cPos, int? dPos, int velCruise, int velEnd)
        {
            // Each non-null position sets one bit: a=1, b=2, c=4, d=8. For example aPos=100 and
            // cPos=-50 with b and d null gives 1|4 = 5, and ParsePos then yields "100,-50".
            AxisRef axisMask = (AxisRef)((aPos != null ? 1 : 0) | (bPos != null ? 2 : 0) | (cPos != null ? 4 : 0) | (dPos != null ? 8 : 0));
            // A mask equal to AxisRef.None is refused with false before anything is sent.
            if (axisMask == AxisRef.None) return false;
            // Sends type, positions, cruise velocity and end velocity, e.g.
            // "<type>,100,-50,2000,0" for the example above.
            return SendAndRecieveCNCPushSeg(string.Format("{0},{1},{2},{3}", ParseType(CNCType.Linear, axisMask), ParsePos(aPos, bPos, cPos, dPos), velCruise, velEnd));
        }

        public bool LinearAbsolute(int? aPos, int? bPos, int? cPos, int? dPos, int? ePos, int? fPos, int velCruise, int velEnd)
        {
            // Same bit scheme extended to six axes with e=16 and f=32, so all six given yields 63.
            AxisRef axisMask = (AxisRef)((aPos != null ? 1 : 0) | (bPos != null ? 2 : 0) | (cPos != null ? 4 : 0) | (dPos != null ? 8 : 0) | (ePos != null ? 16 : 0) | (fPos != null ? 32 : 0));
            if (axisMask == AxisRef.None) return false;
            return SendAndRecieveCNCPushSeg(string.Format("{0},{1},{2},{3}", ParseType(CNCType.Linear, axisMask), ParsePos(aPos, bPos, cPos, dPos, ePos, fPos), velCruise, velEnd));
        }

        /// <summary>
        /// The mask is used as given and is not compared with which positions are non-null;
        /// ParsePos still lists only the non-null positions, so the caller has to keep the two in
        /// agreement.
        /// </summary>
        public bool LinearAbsolute(AxisRef groupAxisMask, int? aPos, int? bPos, int? cPos, int? dPos, int? ePos, int? fPos, int velCruise, int velEnd)
        {
            if (groupAxisMask == AxisRef.None) return false;
            return SendAndRecieveCNCPushSeg(string.Format("{0},{1},{2},{3}", ParseType(CNCType.Linear, groupAxisMask), ParsePos(aPos, bPos, cPos, dPos, ePos, fPos), velCruise, velEnd));
        }

        public bool LinearAbsoluteT(int tPos, int velCruise, int velEnd)
        {
            // Single-axis T move: the mask is AxisRef.D alone and tPos is the only position field.
            return SendAndRecieveCNCPushSeg(string.Format("{0},{1},{2},{3}", ParseType(CNCType.Linear, AxisRef.D), tPos, velCruise, velEnd));
        }

        public bool LinearAbsoluteXT(int xPos, int tPos, int velCruise, int velEnd)
        {
            // Positions follow the mask bit order, X (A) before T (D); the same holds for the
            // other two- to four-axis helpers below.
            return SendAndRecieveCNCPushSeg(string.Format("{0},{1},{2},{3},{4}", ParseType(CNCType.Linear, AxisRef.A | AxisRef.D), xPos, tPos, velCruise, velEnd));
        }

        public bool LinearAbsoluteYT(int yPos, int tPos, int velCruise, int velEnd)
        {
            return SendAndRecieveCNCPushSeg(string.Format("{0},{1},{2},{3},{4}", ParseType(CNCType.Linear, AxisRef.B | AxisRef.D), yPos, tPos, velCruise, velEnd));
        }

        public bool LinearAbsoluteZT(int zPos, int tPos, int velCruise, int velEnd)
        {
            return SendAndRecieveCNCPushSeg(string.Format("{0},{1},{2},{3},{4}", ParseType(CNCType.Linear, AxisRef.C | AxisRef.D), zPos, tPos, velCruise, velEnd));
        }

        public bool LinearAbsoluteXYT(int xPos, int yPos, int tPos, int velCruise, int velEnd)
        {
            return SendAndRecieveCNCPushSeg(string.Format("{0},{1},{2},{3},{4},{5}", ParseType(CNCType.Linear, AxisRef.A | AxisRef.B | AxisRef.D), xPos, yPos, tPos, velCruise, velEnd));
        }

        public bool LinearAbsoluteXZT(int xPos, int zPos, int tPos, int velCruise, int velEnd)
        {
            return SendAndRecieveCNCPushSeg(string.Format("{0},{1},{2},{3},{4},{5}", ParseType(CNCType.Linear, AxisRef.A | AxisRef.C | AxisRef.D), xPos, zPos, tPos, velCruise, velEnd));
        }

        public bool LinearAbsoluteYZT(int yPos, int zPos, int tPos, int velCruise, int velEnd)
        {
            return SendAndRecieveCNCPushSeg(string.Format("{0},{1},{2},{3},{4},{5}", ParseType(CNCType.Linear, AxisRef.B | AxisRef.C | AxisRef.D), yPos, zPos, tPos, velCruise, velEnd));
        }

        public bool LinearAbsoluteXYZT(int xPos, int yPos, int zPos, int tPos, int velCruise, int velEnd)
        {
            return SendAndRecieveCNCPushSeg(string.Format("{0},{1},{2},{3},{4},{5},{6}", ParseType(CNCType.Linear, AxisRef.A | AxisRef.B | AxisRef.C | AxisRef.D), xPos, yPos, zPos, tPos, velCruise, velEnd));
        }

        public bool ArcXT(int xPos, int tPos, int iPos, int lPos, int dir, int velCruise, int velEnd)
        {
            // Ten fields: type, the two end positions, iPos, lPos, dir, cruise and end velocity,
            // then two literal zeros.
            return SendAndRecieveCNCPushSeg(string.Format("{0},{1},{2},{3},{4},{5},{6},{7},{8},{9}", ParseType(CNCType.Arc, AxisRef.A | AxisRef.D), xPos, tPos, iPos, lPos, dir, velCruise, velEnd, 0, 0));
        }

        public bool ArcYT(int yPos, int tPos, int jPos, int lPos, int dir, int velCruise, int velEnd)
        {
            return SendAndRecieveCNCPushSeg(string.Format("{0},{1},{2},{3},{4},{5},{6},{7},{8},{9}", ParseType(CNCType.Arc, AxisRef.B | AxisRef.D), yPos, tPos, jPos, lPos, dir, velCruise, velEnd, 0, 0));
        }

        public bool ArcZT(int zPos, int tPos, int kPos, int lPos, int dir, int velCruise, int velEnd)
        {
            return SendAndRecieveCNCPushSeg(string.Format("{0},{1},{2},{3},{4},{5},{6},{7},{8},{9}", ParseType(CNCType.Arc, AxisRef.C | AxisRef.D), zPos, tPos, kPos, lPos, dir, velCruise, velEnd, 0, 0));
        }

        public bool WriteDOutPort(AxisRef axis, int dOutPortValue)
        {
            // The segment type is built with AxisRef.None; the target axis goes in its own field
            // through ParseAxis, followed by the port value.
            return SendAndRecieveCNCPushSeg(string.Format("{0},{1},{2}", ParseType(CNCType.WriteDOPort, AxisRef.None), ParseAxis(axis), dOutPortValue));
        }

        /// <summary>
        /// Appends "value," for each non-null position in a, b, c, d order, then trims the trailing
        /// comma; (null, 7, null, 3) gives "7,3", and all null gives an empty string.
        /// </summary>
        public string ParsePos(int? aPos, int? bPos, int? cPos, int? dPos)
        {
            return (
                (aPos != null ? string.Format("{0},", aPos) : "") +
                (bPos != null ? string.Format("{0},", bPos) : "") +
                (cPos != null ? string.Format("{0},", cPos) : "") +
                (dPos != null ? string.Format("{0},", dPos) : "")
                ).TrimEnd(new char[] { ',' });
        }

        /// <summary>
        /// Six-axis form of the same builder, with e and f appended after d.
        /// </summary>
        public string ParsePos(int? aPos, int? bPos, int? cPos, int? dPos, int? ePos, int? fPos)
        {
            return (
                (aPos != null ? string.Format("{0},", aPos) : "") +
                (bPos != null ? string.Format("{0},", bPos) : "") +
                (cPos != null ? string.Format("{0},", cPos) : "") +
                (dPos != null ? string.Format("{0},", dPos) : "") +
                (ePos != null ? string.Format("{0},", ePos) : "") +
                (fPos != null ? string.Format("{0},", fPos) : "")
                ).TrimEnd(new char[] { ',' });
        }
    }
}
