/*
 * Checks I/O and position events on AGC300, AGM800 and AGM400 controllers. Digital output arrays
 * and bit operations reach the controller, and analog output moves to the open-loop current
 * variable when that mode is on. The position-event list holds one node per axis. The Ci
 * position-event setters each replace only their own field of the packed settings word.
 */
using System.Linq;
using RalleRio;
using Xunit;
using static TestDevices;

public class IOAndEventTests
{
    // Digital I/O arrays and bits.
    [Fact]
    public void DigitalOutputSettingsAndBitsReachTheController()
    {
        var c = Connected<AGC300>(31);
        var io = c.IO;
        io.DOutSelect[2] = 6;
        Assert.Equal("6", Raw(c, "ADOutSelect[2]"));
        // The indexed setter writes straight through, and the indexer reads the same value back.
        Assert.Equal(6, io.DOutSelect[2]);
        io.DOutMode[3] = 2;
        Assert.Equal("2", Raw(c, "ADOutMode[3]"));
        io.DOutPort = 1;
        // Bits count from 1. Port 1 with bit 3 set (value 4) gives 5, toggling bit 1 gives 4, and
        // clearing bit 3 then gives 0.
        Assert.True(io.DOutSetBit(3));
        Assert.True(io.DOutToggleBit(1));
        Assert.Equal("4", Raw(c, "ADOutPort"));
        Assert.True(io.DOutClearBit(3));
        Assert.Equal("0", Raw(c, "ADOutPort"));
        Raw(c, "ADInPort=9");
        // DInPort changes only through the status refresh.
        Assert.True(c.UpdateInternalStatus());
        Assert.Equal(9, io.DInPort);
    }

    // Analog output, plain and open loop.
    [Fact]
    public void AnalogOutputGoesOutAsTheOpenLoopCurrentWhenThatModeIsOn()
    {
        var c = Connected<AGC300>(32);
        var io = c.IO;
        io.AOutPort[1] = 300;
        Assert.Equal("300", Raw(c, "AAOutPort[1]"));
        // With open loop on, a write to AOutPort[1] goes to AOpenLoopCurr and sets AOpenLoopOn,
        // leaving AAOutPort[1] at the earlier 300.
        io.SetAnalogOutputOpenLoop = true;
        io.AOutPort[1] = 450;
        Assert.Equal("450", Raw(c, "AOpenLoopCurr"));
        Assert.Equal("1", Raw(c, "AOpenLoopOn"));
        Assert.Equal("300", Raw(c, "AAOutPort[1]"));

        // Force mode's input setting reports whether the controller took it.
        Assert.True(io.SetAnalogInputInCurrentForceMode(1, 3));
        Assert.Equal("3", Raw(c, "AAInMode[1]"));
        Assert.True(c.Disconnect());
        // Disconnected, the input-mode setter returns false.
        Assert.False(io.SetAnalogInputInCurrentForceMode(2, 4));
    }

    // The position-event nodes of every axis.
    [Fact]
    public void PositionEventListHoldsANodePerAxisThatReachesTheController()
    {
        var c = Connected<AGC300>(33);
        // The keys are one per axis, in axis order; an AGM800 gives 8 nodes.
        Assert.Equal(new[] { AxisRef.A, AxisRef.B, AxisRef.C }, c.PositionEventList.Keys.ToArray());
        Assert.Equal(8, Connected<AGM800>(33).PositionEventList.Count);
        var ev = c.PositionEventList[AxisRef.B];
        ev.EventGap = 125;
        Assert.True(ev.EnableEvent());
        Assert.Equal("125", Raw(c, "BEventGap"));
        Assert.True(c.UpdateInternalStatus());
        // EventStat reads 1 only after a refresh.
        Assert.Equal(1, ev.EventStat);
        Assert.Equal(125, ev.EventGap);
    }

    // Pulse settings through the Ci offline data.
    [Fact]
    public void PositionEventSettersReplaceTheirOwnField()
    {
        var c = Connected<AGM800>(34);
        var ev = c.PositionEvent_A;
        Assert.True(ev.SetStart(true));
        Assert.True(ev.SetPolarity(true));
        Assert.True(ev.ReadPositionSettings(out int settings));
        // Start and polarity set bits 0 and 3, giving 0b1001; clearing start then leaves 0b1000.
        Assert.Equal(0b1001, settings);
        Assert.True(ev.SetStart(false));
        Assert.True(ev.SetPulseWidth(5));
        // The width sits from bit 16 up and is replaced, not ORed: 5 then 2 leaves 2, where an OR
        // would give 7.
        Assert.True(ev.SetPulseWidth(2));
        Assert.True(ev.ReadPositionSettings(out settings));
        Assert.Equal((2 << 16) | 0b1000, settings);
        // The multi setter rewrites the whole word: polarity's bit 3 is cleared, width 3 goes from
        // bit 16 up, and bits 0 and 4 are set.
        Assert.True(ev.SetMultiSettings(false, 3, false, true, false, false, false, true));
        Assert.True(ev.ReadPositionSettings(out settings));
        Assert.Equal((3 << 16) | 0b10001, settings);
        // An AGM400 also exposes PositionEvent_F.
        Assert.NotNull(Connected<AGM400>(34).PositionEvent_F);
    }
}
