/*
 * Drives axis B of a connected AGC300 through moves, jogging, homing, position lock, user
 * parameters, map table, gantry and force or current settings. Each result is checked both through
 * the axis object and by reading the controller directly with Raw or Bulk. Bulk takes several
 * semicolon-separated commands, and the asserts expect its replies joined by '>' in command order.
 */
using System.IO;
using System.Linq;
using RalleRio;
using Xunit;
using static TestDevices;

public class SingleAxisTests
{
    /// <summary>
    /// Mask for the in-motion bit of MotionStat; each check ANDs it in, so other status bits do not
    /// matter.
    /// </summary>
    const int InMotion = (int)eMotionStat.IN_MOTION_BIT_SET;

    // Moves end at their targets, a jog runs until stopped, a move with the motor
    // off is refused; replies keep arriving after SetTimeOutForSending.
    [Fact]
    public void MovesEndAtTheirTargetsAndAreRefusedWithTheMotorOff()
    {
        var c = Connected<AGC300>(13);
        var b = c.B;
        c.SetTimeOutForSending(300);
        Assert.True(b.MotorOn(), b.ErrorMessage);
        Assert.True(b.MoveAbs(400), b.ErrorMessage);
        Assert.True(b.MoveRel(-100), b.ErrorMessage);
        Assert.True(c.UpdateInternalStatus());
        // 400 absolute then -100 relative puts both actual and reference position at 300, read
        // after UpdateInternalStatus refreshes the axis fields.
        Assert.Equal(new[] { 300, 300 }, new[] { b.Pos, b.PosRef });
        Assert.Equal("300", Raw(c, "BPos"));

        // A jog has no end point, so the in-motion bit stays set until Stop, and VelRef drops to 0
        // only once the status is refreshed.
        Assert.True(b.Jog(200), b.ErrorMessage);
        Assert.Equal(200, b.VelRef);
        Assert.Equal(InMotion, b.MotionStat & InMotion);
        Assert.True(b.Stop());
        Assert.True(c.UpdateInternalStatus());
        Assert.Equal(0, b.MotionStat & InMotion);
        Assert.Equal(0, b.VelRef);

        // After a jog and after a repetitive move, an absolute move is a point-to-point move again.
        Assert.True(b.SetPosition(50));
        Assert.True(c.UpdateInternalStatus());
        Assert.Equal(50, b.Pos);
        // No status refresh comes between MoveAbs and these reads, so the asserts expect the final
        // position and a clear motion bit as soon as MoveAbs returns.
        Assert.True(b.MoveAbs(250), b.ErrorMessage);
        Assert.Equal(250, b.Pos);
        Assert.Equal(0, b.MotionStat & InMotion);

        // The second argument lands in BRptWait; unlike MoveAbs, the repetitive move is still in
        // motion on return and runs until StopRep.
        Assert.True(b.MoveAbsRepetitive(120, 10), b.ErrorMessage);
        Assert.Equal(120, b.Pos);
        Assert.Equal("10", Raw(c, "BRptWait"));
        Assert.Equal(InMotion, b.MotionStat & InMotion);
        Assert.True(b.StopRep());
        Assert.True(c.UpdateInternalStatus());
        Assert.Equal(0, b.MotionStat & InMotion);
        Assert.True(b.MoveAbs(-30), b.ErrorMessage);
        Assert.Equal(-30, b.Pos);
        Assert.Equal(0, b.MotionStat & InMotion);

        // With the motor off the controller answers ERR, which ends up in ErrorMessage after the
        // method name, and the refused moves leave Pos at -30.
        Assert.True(b.MotorOff());
        Assert.True(c.UpdateInternalStatus());
        Assert.Equal(0, b.MotorOnStatus);
        Assert.False(b.MoveRel(10));
        Assert.StartsWith("MoveRel: ", b.ErrorMessage);
        Assert.Contains("ERR", b.ErrorMessage);
        Assert.False(b.MoveAbs(10));
        Assert.Contains("ERR", b.ErrorMessage);
        Assert.Equal(-30, b.Pos);
    }

    // The three kinds of homing, homing from flash and from a file all end at home.
    [Fact]
    public void HomingOfEachKindEndsAtHomeAndAFileSendsItsSteps()
    {
        var c = Connected<AGC300>(14);
        var b = c.B;
        Assert.True(b.MotorOn());
        // Each tuple is limit switch, index and the expected start of the step table: limit alone
        // puts 1 in HomingDef[1], index alone 4, and both put 1 in step 1 and 4 in step 11.
        foreach (var (limit, index, firstStep) in new[] { (true, false, "1"), (false, true, "4"), (true, true, "1>4") })
        {
            Assert.True(b.SetPosition(500));
            // Clearing HomingStat on the controller first makes the success checked below come
            // from this run rather than an earlier one.
            Raw(c, "BHomingStat=0");
            Assert.True(b.Home(limit, index, 1000, 20000, 40000, 5, 2), b.ErrorMessage);
            Assert.Equal((int)eHomingStat.FINISHED_SUCCESSFULLY, b.HomingStat);
            Assert.Equal(0, b.Pos);
            Assert.StartsWith(firstStep, Bulk(c, limit && index ? "BHomingDef[1];BHomingDef[11]" : "BHomingDef[1]"));
        }
        // The third to fifth arguments of Home, 1000, 20000 and 40000, land in HomingDef[2] to
        // [4].
        Assert.Equal("1000>20000>40000>32000", Bulk(c, "BHomingDef[2];BHomingDef[3];BHomingDef[4];BHomingDef[5]"));

        Assert.True(b.SetPosition(500));
        Assert.True(b.Home(), b.ErrorMessage);
        Assert.Equal(0, b.Pos);

        string path = Path.Combine(Path.GetTempPath(), "axis_homing_" + System.Guid.NewGuid() + ".txt");
        // The keys carry no axis letter; the asserts expect them written under the B prefix, with
        // the comment line skipped.
        File.WriteAllLines(path, new[] { "; homing steps of axis B", "HomingDef[1]=4", "HomingDef[2]=700", "HomingDef[11]=0" });
        Assert.True(b.SetPosition(500));
        Assert.True(b.Home(path), b.ErrorMessage);
        Assert.Equal("4>700>0", Bulk(c, "BHomingDef[1];BHomingDef[2];BHomingDef[11]"));
        Assert.Equal(0, b.Pos);
        // A file with no homing steps is refused, and the axis is not homed.
        File.WriteAllLines(path, new[] { "; no steps" });
        Assert.True(b.SetPosition(500));
        Assert.False(b.Home(path));
        File.Delete(path);
        // The raw position stays 500, showing the refused file started no homing.
        Assert.Equal("500", Raw(c, "BPos"));

        Assert.True(b.MotorOff());
        Assert.False(b.Home(true, false, 1000, 20000, 40000, 5, 2));
        Assert.Equal((int)eHomingStat.FAILED_DUE_TO_UNEXPECTED_MOTOR_OFF, b.HomingStat);
    }

    // Lock enable and source round trip; the latched table reads back singly and in bulk.
    [Fact]
    public void PositionLockSettingsAndTableReadBack()
    {
        var c = Connected<AGC300>(15);
        var b = c.B;
        b.LockEn = 1;
        b.LockSrc = 3;
        Assert.Equal("1>3", Bulk(c, "BLockEn;BLockSrc"));
        // Values written straight to the controller reach LockVal and LockCntr only after
        // UpdateInternalStatus.
        Bulk(c, "BLockVal=70;BLockCntr=2;BLockValTable[4]=40;BLockValTable[5]=50;BLockValTable[6]=60");
        Assert.True(c.UpdateInternalStatus());
        Assert.Equal(new[] { 1, 3, 70, 2 }, new[] { b.LockEn, b.LockSrc, b.LockVal, b.LockCntr });
        Assert.Equal(50, b.GetLockValTable(5));
        // GetMultiLockValTable takes a start index and a count, so 4 and 3 read entries 4 to 6.
        Assert.Equal(new[] { 40, 50, 60 }, b.GetMultiLockValTable(4, 3));
    }

    // User parameters written singly and in bulk read back from the controller and the status.
    [Fact]
    public void UserParametersReachTheControllerAndTheStatus()
    {
        var c = Connected<AGC300>(16);
        var b = c.B;
        Assert.True(b.SetUserParam(2, 22), b.ErrorMessage);
        Assert.Equal("22", Raw(c, "BUserParam[2]"));
        Assert.Equal(22, b.UserParam[2]);
        Assert.Equal(22, b.GetUserParam(2));

        Assert.True(b.SetMultiUserParam(3, new[] { 33, 44, 55 }), b.ErrorMessage);
        Assert.Equal("33>44>55", Bulk(c, "BUserParam[3];BUserParam[4];BUserParam[5]"));
        // Reading four entries from index 2 spans the single write and the three bulk ones.
        Assert.Equal(new[] { 22, 33, 44, 55 }, b.GetMultiUserParam(2, 4));
        Assert.True(c.UpdateInternalStatus());
        Assert.Equal(55, b.UserParam[5]);
    }

    // Map table entries written singly and over several chunks read back.
    [Fact]
    public void MapTableEntriesReadBackSinglyAndOverSeveralChunks()
    {
        var c = Connected<AGC300>(17);
        var b = c.B;
        Assert.True(b.SetMapTable(7, -70), b.ErrorMessage);
        Assert.Equal("-70", Raw(c, "BMapTable[7]"));
        Assert.Equal(-70, b.GetMapTable(7));

        int[] table = Enumerable.Range(1, 250).Select(i => i * 3).ToArray();
        Assert.True(b.SetMultiMapTable(10, table), b.ErrorMessage);
        // Element j of the table, value 3*(j+1), lands at index 10+j, so index 109 holds 300 and
        // 110 holds 303, either side of the hundredth element, and 259 holds the last, 750.
        Assert.Equal("3>300>303>750", Bulk(c, "BMapTable[10];BMapTable[109];BMapTable[110];BMapTable[259]"));
        Assert.Equal(table, b.GetMultMapTable(10, 250));
    }

    // Each gantry setting written reads back from the controller.
    [Fact]
    public void GantrySettingsReadBackFromTheController()
    {
        var c = Connected<AGC300>(18);
        var b = c.B;
        b.GantryOn = 1;
        b.GantryAccFFW = 2;
        b.GantryPosGain = 3;
        b.GantryVelGain = 4;
        b.GantryVelKi = 5;
        b.GantryYawRef = 6;
        Assert.Equal("1>2>3>4>5>6", Bulk(c, "BGantryOn;BGantryAccFFW;BGantryPosGain;BGantryVelGain;BGantryVelKi;BGantryYawRef"));
        // Feedback and offset are written on the controller directly, and the getters below are
        // expected to return them with no status refresh in between.
        Bulk(c, "BGantryFdbk=7;BGantryOffset=8");
        Assert.Equal(new[] { 1, 2, 3, 4, 5, 6, 7, 8 },
            new[] { b.GantryOn, b.GantryAccFFW, b.GantryPosGain, b.GantryVelGain, b.GantryVelKi, b.GantryYawRef, b.GantryFdbk, b.GantryOffset });
    }

    // Mode changes, current and force settings and the profile tables reach the controller.
    [Fact]
    public void ForceAndCurrentModesSettingsAndTablesReachTheController()
    {
        var c = Connected<AGC300>(19);
        var b = c.B;
        Assert.True(b.ForceCurr_GotoForceMode());
        // Each mode call is checked by its raw OperationMode: force 2, current 1, position 0.
        Assert.Equal("2", Raw(c, "BOperationMode"));
        Assert.True(b.ForceCurr_GotoCurrMode());
        Assert.Equal("1", Raw(c, "BOperationMode"));
        Assert.True(b.ForceCurr_GotoPosMode());
        Assert.Equal("0", Raw(c, "BOperationMode"));

        b.CurrGain = 11;
        b.ForceGain = 21;
        Assert.Equal("11>21", Bulk(c, "BCurrGain;BForceGain"));
        Bulk(c, "BCurrCurrTh=31;BForceAInTh=41");
        b.ForceKd = 5;
        // The two thresholds written on the controller are awaited with WaitFor instead of read
        // once, since they are not expected to show at once.
        WaitFor(() => b.CurrCurrTh == 31 && b.ForceAInTh == 41);
        Assert.Equal(new[] { 11, 21, 5 }, new[] { b.CurrGain, b.ForceGain, b.ForceKd });

        // Array element i lands at controller index i, so slopes 5 and 6 go to [1] and [2] and
        // HTime[2] and Val[2] get 200 and 2000; the force call below follows the same indexing.
        Assert.True(b.ForceCurr_SetCurrCmdSource(1, new[] { 0, 5, 6 }, new[] { 0, 100, 200 }, new[] { 0, 1000, 2000 }), b.ErrorMessage);
        Assert.Equal("1>5>6>1>200>2000>0", Bulk(c, "BCurrCmdSrc;BCurrCmdSlope[1];BCurrCmdSlope[2];BCurrCmdSlope[3];BCurrCmdHTime[2];BCurrCmdVal[2];BCurrCmdVal[20]"));
        Assert.True(b.ForceCurr_SetForceCmdSource(2, new[] { 0, 7, 8 }, new[] { 0, 300, 400 }, new[] { 0, 3000, 4000 }), b.ErrorMessage);
        Assert.Equal("2>8>300>4000", Bulk(c, "BForceCmdSrc;BForceCmdSlope[2];BForceCmdHTime[1];BForceCmdVal[2]"));
    }
}
