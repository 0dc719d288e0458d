/*
 * Exercises two loggers. The host logger samples an axis variable from the PC and writes to a
 * fixed path. The slow logger records chosen columns on the controller and writes the upload to a
 * CSV when stopped. Both tests sleep to let samples build up, and they delete the output in
 * finally so a failed assert does not leave it behind.
 */
using System.IO;
using System.Linq;
using System.Threading;
using System.Threading.Tasks;
using RalleRio;
using Xunit;
using static TestDevices;

public class LoggerTests
{
    // The host logger writes a header and timed position samples to its fixed path.
    [Fact]
    public void HostLoggerWritesTheHeaderAndPositionSamples()
    {
        // StartLogData writes to this fixed path; deleting it afterwards keeps later runs from
        // reading an old file.
        const string logPath = @"c:\Temp\log.csv";
        var c = Connected<AGC300>(39);
        Assert.True(c.A.MotorOn());
        c.StartLogData('A', "Pos", 1);
        Assert.True(c.A.MoveAbs(1234));
        // Every row after the header must end in 1234, so the move has to be finished before the
        // first sample is taken.
        Thread.Sleep(1200);
        c.StopLogData();
        try
        {
            string[] lines = File.ReadAllLines(logPath);
            Assert.Equal(" Axis A Position: ", lines[0]);
            Assert.True(lines.Length >= 2, string.Join("|", lines));
            Assert.All(lines.Skip(1), l => Assert.EndsWith(":  1234", l));
        }
        finally
        {
            File.Delete(logPath);
        }
    }

    // The slow logger records its columns on the controller and the upload lands in a CSV.
    [Fact]
    public void SlowLoggerWritesTheHeaderAndRecordedRows()
    {
        string path = Path.Combine(Path.GetTempPath(), "slowlog_" + System.Guid.NewGuid() + ".csv");
        var c = Connected<AGC300>(39);
        Assert.True(c.B.MotorOn());
        Assert.True(c.B.MoveAbs(-20));
        c.ConfigSloweLogger(5, 1);
        // The call's 5 and 1 come back as full mode 1 and gap 5, the reverse of the argument
        // order.
        Assert.Equal("1>5", Bulk(c, "ALoggerFullMod;ALoggerGap"));
        c.WriteLoggerParamse(new[] { 0, 2, 3 });
        c.StartSLowLogProcess(50);
        Thread.Sleep(200);
        Assert.True(c.B.MoveAbs(700));
        Thread.Sleep(200);
        // The format takes two values per row to match the two header names; each row holds one of
        // B's two positions, with C at 0.
        c.StopSlowLogData(path, "{0},{1}\n", "PosB", "PosC");
        try
        {
            string[] lines = File.ReadAllLines(path);
            Assert.Equal("PosB,PosC", lines[0]);
            Assert.True(lines.Length >= 3, string.Join("|", lines));
            Assert.All(lines.Skip(1), l => Assert.Contains(l, new[] { "-20,0", "700,0" }));
            // Rows keep time order: the first is -20 and the last is 700.
            Assert.Equal("-20,0", lines[1]);
            Assert.Equal("700,0", lines.Last());

            // A second session writes only its own rows, and ends even when the controller no
            // longer answers.
            c.StartSLowLogProcess(50);
            // The second session rewrites the file with only its own 700 rows. The five-second
            // Wait checks that StopSlowLogData returns even though the controller is disconnected.
            Thread.Sleep(200);
            Assert.True(c.Disconnect());
            Assert.True(Task.Run(() => c.StopSlowLogData(path, "{0},{1}\n", "PosB", "PosC")).Wait(5000));
            lines = File.ReadAllLines(path);
            Assert.Equal("PosB,PosC", lines[0]);
            Assert.True(lines.Length >= 2, string.Join("|", lines));
            Assert.All(lines.Skip(1), l => Assert.Equal("700,0", l));
        }
        finally
        {
            File.Delete(path);
        }
    }
}
