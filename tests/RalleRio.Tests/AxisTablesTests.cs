/*
 * Checks that per-axis setting tables travel both ways between axis A and the simulated
 * controller. Property writes are read back with a bulk query that joins values with '>'. Raw
 * writes made on the controller show in the properties only after a refresh, which WaitFor polls
 * for.
 */
using RalleRio;
using Xunit;
using static TestDevices;

public class AxisTablesTests
{
    // User PWM values come back from the controller through the refresh.
    [Fact]
    public void UserPwmSetOnTheControllerAppearsAfterTheRefresh()
    {
        var c = Connected<AGC300>(35);
        c.A.UserPWMDiv = 4;
        // Both PWM slots still read 0 because only the divisor has been set so far.
        Assert.Equal("0>0>4", Bulk(c, "AUserPWM[1];AUserPWM[2];AUserPWMDiv"));
        Raw(c, "AUserPWM[1]=70");
        Raw(c, "AUserPWM[2]=30");
        // A new connection refreshes every setting group.
        Assert.True(c.Disconnect());
        Assert.True(c.Connect(Address("AGC300", 35)));
        WaitFor(() => c.A.UserPWM_1 == 70);
        Assert.Equal(30, c.A.UserPWM_2);
        Assert.Equal(4, c.A.UserPWMDiv);
    }

    // The error-map settings, 1-based slots 1..3.
    [Fact]
    public void MapSettingsReachTheControllerInTheirSlots()
    {
        var c = Connected<AGC301>(35);
        c.A.MapEncoder = new[] { 0, 11, 22, 33 };
        Assert.Equal("11>22>33", Bulk(c, "AMapEncoder[1];AMapEncoder[2];AMapEncoder[3]"));
        c.A.MapStartPos = new[] { 0, -5, 6, 7 };
        Assert.Equal("-5>6>7", Bulk(c, "AMapStartPos[1];AMapStartPos[2];AMapStartPos[3]"));
        c.A.MapStartIndex = 5;
        c.A.MapType = 2;
        Assert.Equal("5>2", Bulk(c, "AMapStartIndex;AMapType"));
        // Waiting here makes the later whole-array asserts compare against refreshed values rather
        // than stale ones.
        WaitFor(() => c.A.MapType == 2 && c.A.MapEncoder[3] == 33);

        // A shorter array sets the slots it holds; the others keep their values.
        c.A.MapEncoder = new[] { 0, 44, 55 };
        c.A.MapLength = new[] { 0, 9 };
        c.A.MapPosGap = new[] { 0, 1, 2 };
        c.A.MapStartPos = new[] { 0, 8 };
        // Traced: encoder slot 3 keeps 33, MapLength[2] keeps 0, and start slots 2 and 3 keep 6
        // and 7 from the first write.
        Assert.Equal("44>55>33>9>0>1>2>0>8>6>7", Bulk(c, "AMapEncoder[1];AMapEncoder[2];AMapEncoder[3];AMapLength[1];AMapLength[2];" +
            "AMapPosGap[1];AMapPosGap[2];AMapPosGap[3];AMapStartPos[1];AMapStartPos[2];AMapStartPos[3]"));
        // The property gives back the full four-slot table, the short write plus the kept slot.
        Assert.Equal(new[] { 0, 44, 55, 33 }, c.A.MapEncoder);
        Assert.Equal(new[] { 0, 8, 6, 7 }, c.A.MapStartPos);
    }
}
