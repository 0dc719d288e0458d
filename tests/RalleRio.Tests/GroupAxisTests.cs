/*
 * Covers the CNC group. Queued segments move the axes only on Begin and not while paused, and
 * ClearBuffer empties the queue. Data segments write outputs, general data and user parameters.
 * Group settings reach the controller, and Enable puts only the masked axes into group motion
 * mode. The multi-segment mode holds segments on the PC before sending them. Queue state is read
 * from the Status array through eCncStatusParams indexes.
 */
using RalleRio;
using Xunit;
using static TestDevices;

public class GroupAxisTests
{
    // Queued segments move the group's axes only when begun, and not while paused.
    [Fact]
    public void SegmentsMoveTheAxesOnBeginAndPauseHoldsThem()
    {
        var c = Connected<AGC300>(10);
        var group = c.Group;
        Assert.True(c.A.MotorOn());
        Assert.True(group.LinearAbsoluteXY(100, 200, 500, 0));
        Assert.True(group.LinearAbsoluteYZ(300, 400, 500, 0));
        // Two pushed segments give LastPushed_Entry 2 and a nonzero motion status, yet B still
        // reads 0 until Begin.
        Assert.Equal(2, group.Status[(int)eCncStatusParams.LastPushed_Entry]);
        Assert.NotEqual(0, group.Status[(int)eCncStatusParams.CncFifo_Motion_Status]);
        Assert.True(c.UpdateInternalStatus());
        Assert.Equal(0, c.B.Pos);

        Assert.True(group.Begin(), group.ErrorMessage);
        Assert.True(c.UpdateInternalStatus());
        // The XY segment sets A to 100, and the YZ segment then sets B and C to 300 and 400;
        // CommandPosition follows A.
        Assert.Equal(new[] { 100, 300, 400 }, new[] { c.A.Pos, c.B.Pos, c.C.Pos });
        Assert.Equal(100, group.CommandPosition);

        Assert.True(group.Pause());
        // An arc queued and begun while paused leaves A at 100; Resume lets it finish at A -50, B
        // 60.
        Assert.True(group.ArcXY(-50, 60, 0, 0, 1, 500, 0));
        Assert.True(group.Begin());
        Assert.True(c.UpdateInternalStatus());
        Assert.Equal(100, c.A.Pos);
        Assert.True(group.Resume());
        Assert.True(c.UpdateInternalStatus());
        Assert.Equal(new[] { -50, 60 }, new[] { c.A.Pos, c.B.Pos });

        // With bulk messaging off, CommandPosition reads 0; turning it back on brings back A's
        // -50.
        group.DisableCNCBulkMessaging();
        Assert.Equal(0, group.CommandPosition);
        group.EnableCNCBulkMessaging();
        Assert.Equal(-50, group.CommandPosition);
    }

    [Fact]
    public void ClearEmptiesTheQueueAndNullPositionsSendNothing()
    {
        var c = Connected<AGC301>(10);
        var group = c.Group;
        // All-null targets send nothing and return false. A partial call leaves the null axes out,
        // so the line and the delay take two entries: 1000 free drops to 998.
        Assert.False(group.LinearAbsolute(null, null, null, 500, 0));
        Assert.True(group.LinearAbsolute(10, null, 30, 500, 0));
        Assert.True(group.Delay(5));
        Assert.Equal(998, group.Status[(int)eCncStatusParams.FreeSpace]);
        // ClearBuffer restores 1000 free entries, so the later Begin has nothing to run and C
        // stays at 0.
        Assert.True(group.ClearBuffer());
        Assert.Equal(1000, group.Status[(int)eCncStatusParams.FreeSpace]);
        Assert.True(c.A.MotorOn());
        Assert.True(group.Begin());
        Assert.True(c.UpdateInternalStatus());
        Assert.Equal(0, c.C.Pos);
    }

    [Fact]
    public void DataSegmentsWriteOutputsGeneralDataAndUserParameters()
    {
        var c = Connected<AGC300>(11);
        var group = c.Group;
        Assert.True(c.A.MotorOn());
        // These writes are checked only after Begin has executed the queue.
        Assert.True(group.WriteDOutPort(5));
        Assert.True(group.WriteGenData(3, 77));
        Assert.True(group.WriteUserParam(AxisRef.B, 2, 88));
        // Values are written to consecutive entries from index 10, so the fourth value, 4, lands
        // in GenData[13].
        Assert.True(group.MultiWriteGenData(10, 1, 2, 3, 4));
        // With nulls for the other axes, only B's start position is set, to 250.
        Assert.True(group.SetStartPositions(null, 250, null));
        Assert.True(group.Begin());
        Assert.Equal("5", Raw(c, "ADOutPort"));
        Assert.Equal("77", Raw(c, "AGenData[3]"));
        Assert.Equal("4", Raw(c, "AGenData[13]"));
        Assert.True(c.UpdateInternalStatus());
        Assert.Equal(88, c.B.UserParam[2]);
        Assert.Equal(250, c.B.Pos);
    }

    [Fact]
    public void SettingsReachTheControllerAndEnableSetsGroupModeOnTheMaskedAxes()
    {
        var c = Connected<AGC300>(12);
        var group = c.Group;
        group.EmrgDec = 9000;
        group.SpeedPercentage = 80;
        group.EncRatio = 3;
        // Group settings land in the controller's ACNCA variables: ACNCAEmrgDec and ACNCAPercents.
        Assert.Equal("9000", Raw(c, "ACNCAEmrgDec"));
        Assert.Equal("80", Raw(c, "ACNCAPercents"));
        Raw(c, "ACNCAEncRatio=4");
        // A further setter write, followed by polling, picks up the raw EncRatio change while
        // EmrgDec keeps its new 9100.
        group.EmrgDec = 9100;
        WaitFor(() => group.EncRatio == 4);
        Assert.Equal(9100, group.EmrgDec);

        // An empty mask is refused. With A and C masked, C gets motion mode 11 and B, outside the
        // mask, stays at 0.
        Assert.False(group.Enable(AxisRef.None));
        Assert.True(group.Enable(AxisRef.A | AxisRef.C));
        Assert.Equal("11", Raw(c, "CMotionMode"));
        Assert.Equal("0", Raw(c, "BMotionMode"));
    }

    [Fact]
    public void TheMultiSegmentQueueHoldsSegmentsOnThePcAndSendsThemInBatches()
    {
        var c = Connected<AGM400>(10);
        ICiGroupAxis group = c.Group;
        Assert.True(c.A.MotorOn());
        // In this configuration the two segments stay queued on the PC, and ClearMultiSegmentQueue
        // drops them unsent.
        Assert.True(group.MultiSegmentOn(null, 100000, 5));
        Assert.True(group.LinearAbsoluteXYZT(1, 2, 3, 4, 500, 0));
        Assert.True(group.LinearAbsoluteT(40, 500, 0));
        Assert.Equal(2, group.MultiSegmentQueueCount);
        group.ClearMultiSegmentQueue();
        Assert.Equal(0, group.MultiSegmentQueueCount);

        // With 50 in place of 100000, the queued segments go out: the PC queue empties and
        // LastPushed_Entry reaches 2.
        Assert.True(group.MultiSegmentOn(null, 50, 5));
        Assert.True(group.LinearAbsoluteXYZT(1, 2, 3, 4, 500, 0));
        Assert.True(group.ArcXT(7, 8, 0, 0, 1, 500, 0));
        WaitFor(() => group.MultiSegmentQueueCount == 0 && group.Status[(int)eCncStatusParams.LastPushed_Entry] == 2);
        Assert.True(group.MultiSegmentOff());
        Assert.True(group.Begin());
        Assert.True(c.UpdateInternalStatus());
        // The XYZT line then the XT arc leave A and D at the arc's 7 and 8, while B and C keep the
        // line's 2 and 3.
        Assert.Equal(new[] { 7, 2, 3, 8 }, new[] { c.A.Pos, c.B.Pos, c.C.Pos, c.D.Pos });
    }
}
