/*
 * Tests how MiriLix reads its controller file and connects. ControllerFile writes a temporary XML
 * config with IP, Controller and Axis sections, each holding one Item per controller in the same
 * order; this is how an address is paired with its model and its global axis numbers. The tests
 * check the file validation codes, which controllers connect and which are listed as failed, stop
 * bits that follow the file's axis order, and CNC segments run through the facade. The collection
 * definition keeps these tests from running alongside the motion tests.
 */
using System;
using System.Collections.Generic;
using System.IO;
using MiriLix;
using Xunit;
using static TestDevices;

/// <summary>
/// MiriLix keeps its controllers in static fields, so every test that goes through it is in
/// this one collection and they never run at the same time. Each test disconnects at its end.
/// </summary>
[CollectionDefinition("MiriLix", DisableParallelization = true)]
public class MiriLixCollection { }

[Collection("MiriLix")]
public class MiriLixTests
{
    /// <summary>Writes a controller file; each controller is (address, model, axis list).</summary>
    internal static string ControllerFile(params (string ip, string model, string axes)[] controllers)
    {
        // Section pulls one field from every controller in turn, so item i of each section belongs
        // to controller i.
        string Section(string name, Func<(string ip, string model, string axes), string> value)
        {
            string items = "";
            foreach (var c in controllers) items += $"<Item>{value(c)}</Item>";
            return $"<{name}>{items}</{name}>";
        }
        string path = Path.GetTempFileName();
        File.WriteAllText(path, "<Config>" + Section("IP", c => c.ip) + Section("Controller", c => c.model) + Section("Axis", c => c.axes) + "</Config>");
        return path;
    }

    // The controller file.
    [Fact]
    public void AddControllerChecksTheFileSections()
    {
        var lix = new MiriLix.MiriLix();
        // An empty entry in the axis list, "0,,2", makes AddController return 1.
        Assert.Equal(1, lix.AG_AddController(ControllerFile((Address("AGC300", 30), "AGC300", "0,,2"))));
        string uneven = Path.GetTempFileName();
        // Here two IP entries meet one model and one axis list, under other tag names;
        // AddController returns 2, a following Connect also returns 2, and a valid file still
        // loads afterwards.
        File.WriteAllText(uneven, "<Config><IP><I>127.0.1.30</I><I>127.0.1.31</I></IP><Controller><C>AGC300</C></Controller><Axis><A>0,1,2</A></Axis></Config>");
        Assert.Equal(2, lix.AG_AddController(uneven));
        Assert.Equal(2, lix.AG_Connect(out _));
        Assert.Equal(0, lix.AG_AddController(ControllerFile((Address("AGC300", 30), "AGC300", "0,1,2"))));
    }

    // Connect, check, disconnect.
    [Fact]
    public void ConnectReportsTheAddressWithoutDeviceAndKeepsTheOthers()
    {
        var lix = new MiriLix.MiriLix();
        Assert.Equal(0, lix.AG_AddController(ControllerFile(
            (Address("AGC300", 30), "AGC300", "0,1,2"),
            (Address("AGD155", 30), "AGD155", "3"))));
        Assert.Equal(0, lix.AG_Connect(out List<int> failure));
        Assert.Empty(failure);
        // IsConnect takes a 1-based controller number and returns 0 for a connected one and 2 for
        // one that is not.
        Assert.Equal(0, lix.AG_IsConnect(1));
        Assert.Equal(0, lix.AG_IsConnect(2));
        Assert.Equal(0, lix.AG_DisConnect(out failure));

        Assert.Equal(0, lix.AG_AddController(ControllerFile(
            ("127.0.9.30", "AGC300", "0,1,2"),
            (Address("AGM800", 30), "AGM800", "3,4,5,6,7,8,9,10"))));
        // The first address has no device: Connect returns 1 and lists controller 1 as failed,
        // while controller 2 stays connected and its Axis_4 still switches on.
        Assert.Equal(1, lix.AG_Connect(out failure));
        Assert.Equal(new List<int> { 1 }, failure);
        Assert.Equal(0, lix.AG_IsConnect(2));
        Assert.Equal(2, lix.AG_IsConnect(1));
        Assert.Equal(0, lix.AG_AxisOn(AxisNumber.Axis_4));
        Assert.Equal(0, lix.AG_AllAxisOn());
        Assert.Equal(1, lix.AG_AllAxisOff(1));
        // Stop bits follow the file's axis order, the failed controller's axes included.
        Assert.Equal(0, lix.AG_JogMode(AxisNumber.Axis_10));
        Assert.Equal(1, lix.AG_StartJog(AxisNumber.Axis_10, 400, 0));
        // Bit 10 reaches Axis_10 because the failed controller's axes 0 to 2 still count in the
        // file order; bit 0 belongs to the failed controller, so that stop returns 0.
        Assert.Equal(1, lix.AG_Stop(1 << 10, 0));
        WaitFor(() => lix.AG_GetStatus(AxisNumber.Axis_10, out int status) == 1 && (status & 1) == 0);
        Assert.Equal(0, lix.AG_Stop(1, 0));
        Assert.Equal(0, lix.AG_DisConnect(out failure));
        Assert.Equal(2, lix.AG_Connect(out failure));

        // No controller connects: a retry, with or without a disconnect between, reports it again.
        Assert.Equal(0, lix.AG_AddController(ControllerFile(("127.0.9.30", "AGC300", "0,1,2"))));
        // With the only listed controller absent, Connect returns 1, DisConnect returns 1, and a
        // second Connect returns 1 again.
        Assert.Equal(1, lix.AG_Connect(out failure));
        Assert.Equal(1, lix.AG_DisConnect(out failure));
        Assert.Equal(1, lix.AG_Connect(out failure));
        Assert.Equal(2, lix.AG_IsConnect(1));
    }

    // CNC lines and arcs through the facade.
    [Fact]
    public void CncSegmentsMoveTheGroupAxesOnlyAfterBegin()
    {
        var lix = new MiriLix.MiriLix();
        Assert.Equal(0, lix.AG_AddController(ControllerFile(
            (Address("AGC300", 26), "AGC300", "0,1,2"),
            (Address("AGD155", 26), "AGD155", "3"))));
        try
        {
            Assert.Equal(0, lix.AG_Connect(out _));
            Assert.Equal(0, lix.AG_AxisOn(AxisNumber.Axis_0));
            // One queued line leaves 999 free entries. Pausing before Begin keeps it queued, still
            // at 999, and Resume then runs it to B 200 and C 300.
            Assert.Equal(1, lix.AG_LineYZ(AxisNumber.Axis_0, 200, 300, 1000, 1000, 500, 0));
            Assert.Equal(1, lix.AG_CncStatus(AxisNumber.Axis_0, out int[] status));
            Assert.Equal(999, status[(int)RalleRio.eCncStatusParams.FreeSpace]);
            Assert.Equal(1, lix.AG_CncPause(AxisNumber.Axis_0));
            Assert.Equal(1, lix.AG_CncBegin(AxisNumber.Axis_0));
            Assert.Equal(1, lix.AG_CncStatus(AxisNumber.Axis_0, out status));
            Assert.Equal(999, status[(int)RalleRio.eCncStatusParams.FreeSpace]);
            Assert.Equal(1, lix.AG_CncResume(AxisNumber.Axis_0));
            WaitFor(() => PrfPos(lix, AxisNumber.Axis_1) == 200 && PrfPos(lix, AxisNumber.Axis_2) == 300);

            Assert.Equal(1, lix.AG_LineXYZ(AxisNumber.Axis_0, 10, 20, 30, 1000, 1000, 500, 0));
            // ClearBuffer drops the queued XYZ line, so Begin runs only the arc: A and B go to 40
            // and 50 while C keeps 300.
            Assert.Equal(1, lix.AG_CncClearBuffer(AxisNumber.Axis_0));
            Assert.Equal(1, lix.AG_ArcXY(AxisNumber.Axis_0, 40, 50, 0, 0, 1, 1000, 1000, 500, 0));
            Assert.Equal(1, lix.AG_CncBegin(AxisNumber.Axis_0));
            WaitFor(() => PrfPos(lix, AxisNumber.Axis_0) == 40 && PrfPos(lix, AxisNumber.Axis_1) == 50 && PrfPos(lix, AxisNumber.Axis_2) == 300);
            Assert.Equal(1, lix.AG_LineXYZ(AxisNumber.Axis_0, 10, 20, 30, 1000, 1000, 500, 0));
            Assert.Equal(1, lix.AG_CncBegin(AxisNumber.Axis_0));
            WaitFor(() => PrfPos(lix, AxisNumber.Axis_0) == 10 && PrfPos(lix, AxisNumber.Axis_1) == 20 && PrfPos(lix, AxisNumber.Axis_2) == 30);

            // Axis_3 belongs to the AGD155, and CNC calls on it return 0.
            Assert.Equal(0, lix.AG_LineXY(AxisNumber.Axis_3, 1, 2, 1000, 1000, 500, 0));
            Assert.Equal(0, lix.AG_CncBegin(AxisNumber.Axis_3));
        }
        finally
        {
            lix.AG_DisConnect(out _);
        }
    }

    /// <summary>
    /// Drops GetPrfPos's return code and gives only the position, so it can be used inside WaitFor
    /// conditions.
    /// </summary>
    static int PrfPos(MiriLix.MiriLix lix, AxisNumber axis)
    {
        lix.AG_GetPrfPos(axis, out int pos);
        return pos;
    }
}
