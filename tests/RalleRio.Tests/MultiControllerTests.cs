using RalleRio;
using Xunit;
using static TestDevices;

public class MultiControllerTests
{
    // A coordinated move shares the speed in the ratio of the distances, capped by each
    // axis's MaxVel, and ends at the targets; an axis with its motor off stops it all.
    [Fact]
    public void CoordinatedMovesEndAtTheTargetsWithSpeedsInTheRatioOfTheDistances()
    {
        var c = Connected<AGC300>(38);
        Assert.True(c.A.MotorOn());
        Assert.True(c.B.MotorOn());
        Raw(c, "BMaxVel=500");
        c.B.Speed = 1;
        WaitFor(() => c.A.MaxVel == 100000 && c.B.MaxVel == 500);
        Assert.True(c.UpdateInternalStatus());

        Assert.True(MultiController.MoveAbs(10000, 1000, 10000, c.A, 300, c.B, 400));
        Assert.Equal("375>500", Bulk(c, "ASpeed;BSpeed"));
        Assert.True(c.UpdateInternalStatus());
        Assert.Equal(new[] { 300, 400 }, new[] { c.A.Pos, c.B.Pos });

        Assert.True(MultiController.MoveRel(10000, 100, 10000, c.A, 30, c.B, 40));
        Assert.Equal("60>80", Bulk(c, "ASpeed;BSpeed"));
        Assert.True(c.UpdateInternalStatus());
        Assert.Equal(new[] { 330, 440 }, new[] { c.A.Pos, c.B.Pos });

        // Backward moves get magnitudes, and a short move among long ones still gets at least 1.
        Assert.True(MultiController.MoveAbs(10000, 100, 5000, c.A, -2670, c.B, 439));
        Assert.Equal("99>1>9999>3>4999>1", Bulk(c, "ASpeed;BSpeed;AAccel;BAccel;ADecel;BDecel"));
        Assert.True(c.UpdateInternalStatus());
        Assert.Equal(new[] { -2670, 439 }, new[] { c.A.Pos, c.B.Pos });

        Assert.True(c.B.MotorOff());
        Assert.True(c.UpdateInternalStatus());
        Assert.False(MultiController.MoveAbs(10000, 1000, 10000, c.A, 0, c.B, 0));
        Assert.Equal("-2670>439>99", Bulk(c, "APos;BPos;ASpeed"));
    }
}
