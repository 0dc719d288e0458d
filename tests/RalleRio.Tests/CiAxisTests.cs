/*
 * Exercises the Ci side of an AGM400 controller. It checks slave connect and disconnect through
 * CiStatus, Ci settings written through properties and read back with bulk queries, and a spline
 * buffer loaded, calculated and begun on axis C. Values changed on the controller with raw
 * commands reach the property values only later, so those checks poll with WaitFor instead of
 * reading once.
 */
using RalleRio;
using Xunit;
using static TestDevices;

public class CiAxisTests
{
    // Ci slaves connect and disconnect, their settings reach the controller and come back
    // through the refresh, and CiStatus follows the status.
    [Fact]
    public void CiSlavesConnectAndTheirSettingsComeBackThroughTheRefresh()
    {
        var c = Connected<AGM400>(36);
        var axis = c.A;
        var io = c.IO_B;
        Assert.True(axis.Connect(), axis.ErrorMessage);
        Assert.True(io.Connect(), io.ErrorMessage);
        // CiStatus is read only after an explicit UpdateInternalStatus; the connect calls alone
        // are not what these asserts depend on.
        Assert.True(c.UpdateInternalStatus());
        Assert.Equal(1, axis.CiStatus[0]);
        Assert.Equal(1, io.CiStatus[0]);

        axis.CiSyncDef = 3;
        axis.CiDeviceType = 4;
        io.CiSyncDef = 5;
        io.CiDeviceType = 6;
        // Bulk answers keep query order with '>' between values, so 3>4>5>6 shows that each setter
        // wrote its own variable on its own slave.
        Assert.Equal("3>4>5>6", Bulk(c, "ACiSyncDef[1];ACiDeviceType;BCiSyncDef[1];BCiDeviceType"));
        // These raw writes go around the properties, which pick them up only through the
        // background refresh; hence the poll rather than an immediate assert.
        Raw(c, "ACiSyncDef[1]=7");
        Raw(c, "BCiDeviceType=8");
        WaitFor(() => axis.CiSyncDef == 7 && io.CiDeviceType == 8);
        // The settings the raw writes did not touch still read 4 and 5, so the refresh did not
        // overwrite them.
        Assert.Equal(4, axis.CiDeviceType);
        Assert.Equal(5, io.CiSyncDef);

        Assert.True(axis.Disconnect());
        Assert.True(io.Disconnect());
        Assert.True(c.UpdateInternalStatus());
        Assert.Equal(0, axis.CiStatus[0]);
        Assert.Equal(0, io.CiStatus[0]);
    }

    // A spline loaded, configured and calculated runs on Begin to its last point.
    [Fact]
    public void SplineRunsToItsLastPointOnBegin()
    {
        var c = Connected<AGM400>(36);
        var axis = c.C;
        Assert.True(axis.MotorOn());
        // Calculating with argument 3 must fail while no table has been loaded.
        Assert.False(axis.CalSplineMotionPositionCommand(3));
        // The arrays are buffer times and positions, indexed as sent: times {0,100,100,100} and
        // positions {0,1000,2500,4000} give BuffTime[2]=100, BuffPos[2]=2500 and BuffPos[3]=4000.
        Assert.True(axis.ConfigSplineBuffTimePositon(new[] { 0, 100, 100, 100 }, new[] { 0, 1000, 2500, 4000 }), axis.ErrorMessage);
        // Mode 3, edge mode 1, slopes {0,10,20} and cycles 2 come back as BuffSplineMod,
        // BuffEdgeMode, BuffSlopes[1..2] and BuffCycles.
        Assert.True(axis.ConfigSplineModeEdgeModeSlopesCycleNum(3, 1, new[] { 0, 10, 20 }, 2), axis.ErrorMessage);
        Assert.Equal("100>2500>4000>3>1>10>20>2",
            Bulk(c, "CBuffTime[2];CBuffPos[2];CBuffPos[3];CBuffSplineMod;CBuffEdgeMode;CBuffSlopes[1];CBuffSlopes[2];CBuffCycles"));
        // The status goes 0 before calculating, 1 after, and 2 once begun; argument 9 gives -1.
        Assert.Equal(0, axis.GetSplineMotionStatus(3));
        Assert.True(axis.CalSplineMotionPositionCommand(3), axis.ErrorMessage);
        Assert.Equal(1, axis.GetSplineMotionStatus(3));
        Assert.Equal(-1, axis.GetSplineMotionStatus(9));

        Assert.True(axis.Begin(), axis.ErrorMessage);
        Assert.Equal(2, axis.GetSplineMotionStatus(3));
        // After Begin and a refresh, the axis sits at the table's last position, 4000.
        Assert.True(c.UpdateInternalStatus());
        Assert.Equal(4000, axis.Pos);

        // A table the controller did not take is reported.
        Assert.True(c.Disconnect());
        // With the controller disconnected, the table write returns false instead of claiming
        // success.
        Assert.False(axis.ConfigSplineBuffTimePositon(new[] { 0, 100 }, new[] { 0, 10 }));
    }
}
