/*
 * Declares the vector motion node, whose motion settings are ints and whose target, position
 * reference and motion status are read-only. It provides Pause and Continue and linear moves in
 * the VectorLinear and VectorLinearAbs forms. It also provides an arc over two axes and a call
 * that sets speed, accel, decel, emrgdec and smooth together.
 */
namespace RalleRio
{ 
    public interface IVector : INode
    {
        int VecAbsTrgt { get; }
        int VecAccel { get; set; }
        int VecArcCenter { get; set; }
        int VecArcDir { get; set; }
        int VecDecel { get; set; }
        int VecdPosRef { get; }
        int VecEmrgDec { get; set; }
        int VecEncRatio { get; set; }
        int VecJerk { get; set; }
        int VecMemberAxes { get; set; }
        int VecMotionStat { get; }
        int VecPause { get; set; }
        int VecPosRef { get; }
        int VecSpeed { get; set; }
        int VecType { get; set; }

        bool Pause();
        bool Continue();
        /// <summary>
        /// Each of the eight positions is nullable, so an axis can be passed as null, while the
        /// motion values are always required.
        /// </summary>
        bool VectorLinear(int? aPos, int? bPos, int? cPos, int? dPos, int? ePos, int? fPos, int? gpos, int? hpos, int speed, int accel, int decel, int emrgdec, int smooth);
        bool VectorLinearAbs(int? aPos, int? bPos, int? cPos, int? dPos, int? ePos, int? fPos, int? gPos, int? hPos, int speed, int accel, int decel, int emrgdec, int smooth);
        /// <summary>
        /// This overload picks axes through an AxisRef mask and takes positions as params, for
        /// example VectorLinear(mask, s, a, d, e, sm, 1000, 2000).
        /// </summary>
        bool VectorLinear(AxisRef axisMask, int speed, int accel, int decel, int emrgdec, int smooth, params int[] pos);
        bool VectorArc(AxisRef axis1, AxisRef axis2, int center1, int center2, int pos1, int pos2, int dir, int circles, int speed, int accel, int decel, int emrgdec, int smooth);
        bool SetVectorParam(int speed, int accel, int decel, int emrgdec, int smooth);
    }
}
