/*
 * Runs vector moves on an AGM800 with axis A as leader: parameters go through Vector_A, member
 * axes and targets are loaded on the controller, and nothing moves until A.Begin.
 */
using RalleRio;
using Xunit;
using static TestDevices;

public class VectorTests
{
    // The leader's vector settings round trip, and its linear and arc moves take the
    // member axes to their targets when the leader begins.
    [Fact]
    public void VectorMovesTakeTheMemberAxesToTheirTargetsOnTheLeadersBegin()
    {
        var c = Connected<AGM800>(37);
        var vector = c.Vector_A;
        c.A.MotionMode = (int)MotionModeEnum.VECTOR;
        Assert.True(c.A.MotorOn());

        Assert.True(vector.SetVectorParam(1000, 20000, 30000, 40000, 50), vector.ErrorMessage);
        // The reply order shows the fourth argument, 40000, is the emergency deceleration and the
        // fifth, 50, the jerk.
        Assert.Equal("1000>20000>30000>50>40000", Bulk(c, "AVecSpeed;AVecAccel;AVecDecel;AVecJerk;AVecEmrgDec"));
        vector.VecType = 1;
        vector.VecSpeed = 1100;
        vector.VecAccel = 21000;
        vector.VecDecel = 31000;
        vector.VecJerk = 60;
        vector.VecEmrgDec = 41000;
        vector.VecArcDir = 1;
        vector.VecArcCenter = 5;
        vector.VecEncRatio = 2;
        vector.VecMemberAxes = 3;
        Assert.Equal(new[] { 1, 1100, 21000, 31000, 60, 41000, 1, 5, 2, 3 },
            new[] { vector.VecType, vector.VecSpeed, vector.VecAccel, vector.VecDecel, vector.VecJerk, vector.VecEmrgDec,
                    vector.VecArcDir, vector.VecArcCenter, vector.VecEncRatio, vector.VecMemberAxes });

        Assert.True(vector.VectorLinearAbs(100, 200, null, null, null, null, null, null, 1000, 20000, 30000, 40000, 50), vector.ErrorMessage);
        Assert.Equal("0>3>100>200", Bulk(c, "AVecType;AVecMemberAxes;AAbsTrgt;BAbsTrgt"));
        Assert.True(c.UpdateInternalStatus());
        // Loading the linear move leaves B at 0; it reaches 200 only after the leader's Begin.
        Assert.Equal(0, c.B.Pos);
        Assert.True(c.A.Begin(), c.A.ErrorMessage);
        Assert.True(c.UpdateInternalStatus());
        Assert.Equal(new[] { 100, 200 }, new[] { c.A.Pos, c.B.Pos });

        Assert.True(vector.VectorArc(AxisRef.C, AxisRef.A, 30, 10, 300, 150, 1, 2, 1000, 20000, 30000, 40000, 50), vector.ErrorMessage);
        // The arguments read as first axis C and second axis A, their centres 30 and 10, targets
        // 300 and 150, direction 1 and two circles; the member mask goes from 3 to 5, and B, no
        // longer a member, stays at 200.
        Assert.Equal("1>5>1>2>150>10>300>30", Bulk(c, "AVecType;AVecMemberAxes;AVecArcDir;AVecNumCircles;AAbsTrgt;AVecArcCenter;CAbsTrgt;CVecArcCenter"));
        Assert.True(c.A.Begin());
        Assert.True(c.UpdateInternalStatus());
        Assert.Equal(new[] { 150, 200, 300 }, new[] { c.A.Pos, c.B.Pos, c.C.Pos });

        Assert.True(vector.Pause());
        Assert.Equal(1, vector.VecPause);
        Assert.True(vector.Continue());
        // Pause is seen on the vector object, Continue by a raw read of AVecPause.
        Assert.Equal("0", Raw(c, "AVecPause"));
    }

    // A G or H target is a member and moves.
    [Fact]
    public void VectorLinearMakesEveryGivenAxisAMember()
    {
        var c = Connected<AGM800>(35);
        Assert.True(c.Vector_A.VectorLinear(100, null, null, null, null, null, 700, 800, 1000, 10000, 10000, 20000, 50));
        // The expected 193 is 1 + 64 + 128, in line with 3 for A and B and 5 for A and C in the
        // other test.
        Assert.Equal("193", Raw(c, "AVecMemberAxes"));
        c.A.MotionMode = (int)MotionModeEnum.VECTOR;
        Assert.True(c.A.MotorOn());
        // Here the move is loaded before the motion mode and motor are set; only Begin has to come
        // after them.
        Assert.True(c.A.Begin(), c.A.ErrorMessage);
        Assert.True(c.UpdateInternalStatus());
        Assert.Equal(new[] { 100, 700, 800 }, new[] { c.A.Pos, c.G.Pos, c.H.Pos });
    }
}
