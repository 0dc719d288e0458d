/*
 * Checks the controller link and the raw command channel. Connect reports the model's identity and
 * starts a timer whose handler fires repeatedly. A host name and an address with no device are
 * refused. Raw and bulk command strings write and read controller variables. Axis property setters
 * reach the controller, while limits such as MaxVel show up on the axis only through the settings
 * refresh.
 */
using System.Threading;
using RalleRio;
using Xunit;
using static TestDevices;

public class ControllerTests
{
    // Link and identity.
    [Fact]
    public void ConnectReportsTheIdentityOfTheModelAtThatAddress()
    {
        var m800 = Connected<AGM800>(1);
        Assert.True(m800.IsConnected);
        Assert.Equal(10, m800.ProductType);
        Assert.Equal(12, m800.NumberOfAxes);
        Assert.Equal(48000, m800.VBus);
        int ticks = 0;
        // The handler runs off the test thread, so the counter is bumped with Interlocked; waiting
        // for more than one tick shows that the timer repeats.
        m800.TimerHandler = (s, e) => Interlocked.Increment(ref ticks);
        WaitFor(() => ticks > 1);
        Assert.True(m800.Disconnect());
        Assert.False(m800.IsConnected);

        // A different model at the same address number reports its own product type, 5.
        Assert.Equal(5, Connected<AGC300>(1).ProductType);
    }

    [Fact]
    public void ConnectRefusesAHostNameAndAnAddressWithoutDevice()
    {
        var controller = new AGC300();
        // A host name is refused as an unknown argument rather than resolved. An address with no
        // device fails with its own message and leaves the controller disconnected.
        Assert.False(controller.Connect("localhost"));
        Assert.Contains("Method Argument Unknown", controller.ErrorMessage);
        Assert.False(controller.Connect("127.0.9.1"));
        Assert.Contains("NoDeviceAtAddress", controller.ErrorMessage);
        Assert.False(controller.IsConnected);
    }

    // Raw commands.
    [Fact]
    public void RawCommandsWriteAndReadBackAndBulkQueriesReturnEveryValue()
    {
        var controller = Connected<AGC300>(2);
        Assert.Equal("OK", Raw(controller, "BUserParam[7]=42"));
        Assert.Equal("42", Raw(controller, "BUserParam[7]"));
        Assert.True(controller.SendBulkCommandString("BUserParam[7];BMaxVel;BUserParam[8]", out string reply), controller.ErrorMessage);
        // Query order is kept in the reply: BUserParam[7] reads the 42 just written, BMaxVel reads
        // 100000, and BUserParam[8], never written, reads 0.
        Assert.Equal("42>100000>0", reply);

        // A query for a variable the controller does not answer returns false, and ErrorMessage
        // carries the controller's ERR reply.
        Assert.False(controller.SendCommandString("DSpeed", out _));
        Assert.Contains("ERR", controller.ErrorMessage);
    }

    // Axis profile settings reach the controller, and the refresh brings back what it reports.
    [Fact]
    public void AxisSettingsReachTheControllerAndTheRefreshReadsItsLimits()
    {
        var controller = Connected<AGC300>(3);
        var axis = controller.B;
        axis.Speed = 1500;
        axis.Accel = 20000;
        axis.Decel = 30000;
        axis.EmrgDecel = 40000;
        axis.SmoothFact = 50;
        axis.MotorType = 4;
        axis.MotionMode = 1;
        axis.InTargetTol = 7;
        axis.InTargetTime = 8;
        // SmoothFact lands in BJerk and EmrgDecel in BEmrgDec, so property names differ from the
        // variables they write.
        Assert.Equal("1500>20000>30000>40000>50>4>1>7>8",
            Bulk(controller, "BSpeed;BAccel;BDecel;BEmrgDec;BJerk;BMotorType;BMotionMode;BInTargetTol;BInTargetTime"));
        Assert.Equal(1500, axis.Speed);

        // The controller reports its limits only through the settings refresh.
        Raw(controller, "BMaxVel=54321");
        // MaxVel, changed by the raw write, appears on the axis only once the refresh runs, so it
        // is polled. Speed keeps the newer 1600 instead of being reset by that refresh.
        axis.Speed = 1600;
        WaitFor(() => axis.MaxVel == 54321);
        Assert.Equal(2000000, axis.MaxAcc);
        Assert.Equal(1600, axis.Speed);
    }
}
