/*
 * Drives the MiriLix facade over controllers described in a generated controller file. It covers
 * servo switching, jog, point-to-point and repetitive moves, profile readback, and stop by bit
 * mask. Global axis numbers come from the file's axis lists, so Axis_4 in the two-controller test
 * is an AGM400 axis. Success codes differ by call: 0 for the connect and servo calls, but 1 for
 * the jog, PTP and stop calls, so each assert uses its own call's value. Some tests open a second
 * direct link to the same device to see the effect on the controller.
 */
using System.Collections.Generic;
using MiriLix;
using RalleRio;
using Xunit;
using static MiriLixTests;
using static TestDevices;

/// <summary>The facade's servo, jog, point-to-point, repetitive, readback and stop calls.</summary>
[Collection("MiriLix")]
public class MiriLixMotionTests
{
    /// <summary>
    /// Loads the file and connects; both calls must return 0 before the facade is handed back.
    /// </summary>
    static MiriLix.MiriLix Connect(params (string ip, string model, string axes)[] controllers)
    {
        var lix = new MiriLix.MiriLix();
        Assert.Equal(0, lix.AG_AddController(ControllerFile(controllers)));
        Assert.Equal(0, lix.AG_Connect(out _));
        return lix;
    }

    // Servo on and off, seen on the controller through a second link to the same device.
    [Fact]
    public void ServoCallsSwitchTheMotorsOnTheController()
    {
        var lix = Connect((Address("AGC300", 20), "AGC300", "0,1,2"));
        // The direct link sees motor state asynchronously, so its checks poll with WaitFor.
        var device = Connected<AGC300>(20);
        try
        {
            Assert.Equal(0, lix.AG_AxisOn(AxisNumber.Axis_1));
            WaitFor(() => device.B.MotorOnStatus == 1);
            Assert.Equal(0, lix.AG_AllAxisOn(1));
            WaitFor(() => device.A.MotorOnStatus == 1 && device.C.MotorOnStatus == 1);
            Assert.Equal(0, lix.AG_MultiAxisOff(new List<AxisNumber> { AxisNumber.Axis_0, AxisNumber.Axis_2 }));
            WaitFor(() => device.A.MotorOnStatus == 0 && device.C.MotorOnStatus == 0);
            // Turning off axes 0 and 2 leaves axis 1 on.
            Assert.Equal(1, device.B.MotorOnStatus);
            // Axis_7 is not in the file's axis list, so the call returns 2.
            Assert.Equal(2, lix.AG_AxisOn(AxisNumber.Axis_7));
        }
        finally
        {
            device.Disconnect();
            lix.AG_DisConnect(out _);
        }
    }

    // Jog.
    [Fact]
    public void JogRunsAtTheSignedVelocityOnlyWithTheMotorOn()
    {
        var lix = Connect((Address("AGC300", 21), "AGC300", "0,1,2"));
        try
        {
            var prm = new JogPrm { acc = 20000, dec = 30000, emrgdec = 40000, smooth = 50 };
            Assert.Equal(1, lix.AG_SetJogPrm(AxisNumber.Axis_0, prm));
            Assert.Equal(1, lix.AG_GetJogPrm(AxisNumber.Axis_0, out JogPrm read));
            // The jog parameters round-trip unchanged, compared as whole structs.
            Assert.Equal(prm, read);

            Assert.Equal(0, lix.AG_JogMode(AxisNumber.Axis_0));
            // With the motor off StartJog returns 0, and after AxisOn it returns 1. Direction 1
            // gives velocity -500 here, while direction 0 gives +300 in a later test.
            Assert.Equal(0, lix.AG_StartJog(AxisNumber.Axis_0, 500, 1));
            Assert.Equal(0, lix.AG_AxisOn(AxisNumber.Axis_0));
            Assert.Equal(1, lix.AG_StartJog(AxisNumber.Axis_0, 500, 1));
            lix.AG_GetStatus(AxisNumber.Axis_0, out int status);
            // Bit 0 of the status is set while the axis is jogging.
            Assert.Equal(1, status & 1);
            lix.AG_GetPrfVel(AxisNumber.Axis_0, out int vel);
            Assert.Equal(-500, vel);
            Assert.Equal(1, lix.AG_GetJogVel(AxisNumber.Axis_0, out int speed));
            Assert.Equal(-500, speed);
        }
        finally
        {
            lix.AG_DisConnect(out _);
        }
    }

    // Point-to-point moves on axes of two controllers.
    [Fact]
    public void PtpMovesEndAtTheAbsoluteAndRelativeTargets()
    {
        var lix = Connect((Address("AGC300", 22), "AGC300", "0,1,2"), (Address("AGM400", 22), "AGM400", "3,4,5,6"));
        try
        {
            var prm = new PtpPrm { acc = 21000, dec = 31000, emrgdec = 41000, smooth = 51 };
            Assert.Equal(1, lix.AG_SetPtpPrm(AxisNumber.Axis_4, prm));
            Assert.Equal(1, lix.AG_GetPtpPrm(AxisNumber.Axis_4, out PtpPrm read));
            Assert.Equal(prm, read);

            // Axis_1 is on the AGC300 and Axis_4 on the AGM400, so one loop covers both
            // controllers.
            foreach (var axis in new[] { AxisNumber.Axis_1, AxisNumber.Axis_4 })
            {
                Assert.Equal(0, lix.AG_AxisOn(axis));
                Assert.Equal(1, lix.AG_PtpMode(axis));
                // With 1 the target is absolute, giving 1000; with 0 the 250 is added, giving
                // 1250. GetPtpVel reports the last velocity, 3000.
                Assert.Equal(1, lix.AG_StartPtp(axis, 1, 1000, 2000));
                lix.AG_GetPrfPos(axis, out int pos);
                Assert.Equal(1000, pos);
                Assert.Equal(1, lix.AG_StartPtp(axis, 0, 250, 3000));
                lix.AG_GetPrfPos(axis, out pos);
                Assert.Equal(1250, pos);
                Assert.Equal(1, lix.AG_GetPtpVel(axis, out int vel));
                Assert.Equal(3000, vel);
            }
        }
        finally
        {
            lix.AG_DisConnect(out _);
        }
    }

    // Repetitive move.
    [Fact]
    public void RepetitiveMoveKeepsTheWaitAndRunsUntilStopped()
    {
        var lix = Connect((Address("AGC300", 23), "AGC300", "0,1,2"));
        try
        {
            Assert.Equal(0, lix.AG_AxisOn(AxisNumber.Axis_2));
            Assert.Equal(2, lix.AG_PtpRepMode(AxisNumber.Axis_2));
            // The 200 passed as the wait is read back by GetPtpRepWait, and the move keeps running
            // until Stop.
            Assert.Equal(1, lix.AG_StartRepPtp(AxisNumber.Axis_2, 1, 500, 2000, 200));
            Assert.Equal(1, lix.AG_GetPtpRepWait(AxisNumber.Axis_2, out int wait));
            Assert.Equal(200, wait);
            lix.AG_GetStatus(AxisNumber.Axis_2, out int status);
            Assert.Equal(1, status & 1);
            // Mask 0b100 selects Axis_2; the poll waits until GetStatus returns 1 and the status
            // word reads 0.
            Assert.Equal(1, lix.AG_Stop(0b100, 0));
            WaitFor(() => lix.AG_GetStatus(AxisNumber.Axis_2, out status) == 1 && status == 0);
        }
        finally
        {
            lix.AG_DisConnect(out _);
        }
    }

    // Status and profile readback, and the fallback codes of an unknown axis.
    [Fact]
    public void ReadbackFollowsTheMovesAndUnknownAxesGiveFallbacks()
    {
        var lix = Connect((Address("AGC301", 24), "AGC301", "0,1,2"));
        try
        {
            Assert.Equal(0, lix.AG_AxisOn(AxisNumber.Axis_0));
            Assert.Equal(1, lix.AG_PtpMode(AxisNumber.Axis_0));
            Assert.Equal(1, lix.AG_StartPtp(AxisNumber.Axis_0, 1, 700, 2000));
            lix.AG_GetPrfMode(AxisNumber.Axis_0, out int mode);
            lix.AG_GetStatus(AxisNumber.Axis_0, out int status);
            lix.AG_GetPrfPos(AxisNumber.Axis_0, out int pos);
            // After the PTP move, mode reads 1 and status 0 at position 700. After switching to
            // jog, mode reads 0, status bit 0 is set and the velocity is 300.
            Assert.Equal((1, 0, 700), (mode, status, pos));

            Assert.Equal(0, lix.AG_JogMode(AxisNumber.Axis_0));
            Assert.Equal(1, lix.AG_StartJog(AxisNumber.Axis_0, 300, 0));
            lix.AG_GetPrfMode(AxisNumber.Axis_0, out mode);
            lix.AG_GetStatus(AxisNumber.Axis_0, out status);
            lix.AG_GetPrfVel(AxisNumber.Axis_0, out int vel);
            Assert.Equal((0, 1, 300), (mode, status & 1, vel));
            Assert.Equal(1, lix.CleStatus(AxisNumber.Axis_0));

            // Axis_9 is not in the file: GetStatus returns 0 with status 11, and GetPrfMode
            // returns 0 with mode 10.
            Assert.Equal(0, lix.AG_GetStatus(AxisNumber.Axis_9, out status));
            Assert.Equal(11, status);
            Assert.Equal(0, lix.AG_GetPrfMode(AxisNumber.Axis_9, out mode));
            Assert.Equal(10, mode);
        }
        finally
        {
            lix.AG_DisConnect(out _);
        }
    }

    // Stop by mask, abort by option, the rest keep moving; the reasons seen on the controller.
    [Fact]
    public void StopByMaskStopsAbortsAndLeavesTheOthers()
    {
        var lix = Connect((Address("AGC300", 25), "AGC300", "0,1,2"));
        var device = Connected<AGC300>(25);
        try
        {
            var axes = new[] { AxisNumber.Axis_0, AxisNumber.Axis_1, AxisNumber.Axis_2 };
            Assert.Equal(0, lix.AG_MultiAxisOn(new List<AxisNumber>(axes)));
            foreach (var axis in axes)
            {
                Assert.Equal(0, lix.AG_JogMode(axis));
                Assert.Equal(1, lix.AG_StartJog(axis, 400, 0));
            }
            // Stop mask 0b001 stops axis 0 and option 0b010 aborts axis 1, which the controller
            // reports as STOP and ABORT. Axis 2, in neither mask, keeps jogging at 400.
            Assert.Equal(1, lix.AG_Stop(0b001, 0b010));
            Assert.Equal(((int)MotionReasonEnum.STOP).ToString(), Raw(device, "AMotionReason"));
            Assert.Equal(((int)MotionReasonEnum.ABORT).ToString(), Raw(device, "BMotionReason"));
            WaitFor(() => device.A.MotionStat == 0 && device.B.MotionStat == 0);
            lix.AG_GetStatus(AxisNumber.Axis_2, out int status);
            Assert.Equal(1, status & 1);
            lix.AG_GetPrfVel(AxisNumber.Axis_2, out int vel);
            Assert.Equal(400, vel);
        }
        finally
        {
            device.Disconnect();
            lix.AG_DisConnect(out _);
        }
    }
}
