/*
 * Writes a small G-code program to a temporary file, parses it with AnalyzeLine while the current
 * culture uses a decimal comma, and checks the LineMessage list it fills. The culture is restored
 * and the file removed in the finally block.
 */
using System.Collections;
using System.Globalization;
using System.IO;
using System.Linq;
using RalleRio;
using Xunit;

public class ReadNCTests
{
    // One LineMessage per program line, with its codes and end points scaled by the
    // resolutions; a missing file gives false. The file's decimal points hold under a culture
    // that writes decimal commas.
    [Fact]
    public void AnalyzeLineGivesOneMessagePerProgramLine()
    {
        var culture = CultureInfo.CurrentCulture;
        var commas = (CultureInfo)CultureInfo.InvariantCulture.Clone();
        commas.NumberFormat.NumberDecimalSeparator = ",";
        commas.NumberFormat.NumberGroupSeparator = ".";
        // Any culture-dependent number parse would misread Z1.5 under this culture, so the
        // expected Z of 1500 shows the point is honoured.
        CultureInfo.CurrentCulture = commas;
        string path = Path.Combine(Path.GetTempPath(), "readnc_" + System.Guid.NewGuid() + ".nc");
        File.WriteAllLines(path, new[] { "G90", "G01 X10 B5 Z1.5 F200", "; a comment", "", "G02 X20 B10 I5 J-2", "M30" });
        try
        {
            MotionController c = new AGC300();
            var lines = new ArrayList();
            Assert.True(c.AnalyzeLine(path, ref lines, 100, 10, 1000));
            var m = lines.Cast<LineMessage>().ToArray();
            // The comment line and the empty line yield no message, so six file lines give four.
            Assert.Equal(4, m.Length);
            Assert.Equal(new[] { GCodeType.None, GCodeType.G01, GCodeType.G02, GCodeType.None }, m.Select(l => l.gCodeType));
            Assert.Equal(new[] { MCodeType.None, MCodeType.None, MCodeType.None, MCodeType.M30 }, m.Select(l => l.mcodeType));
            Assert.Equal(MoveMode.IsExistG90, m[1].moveMode);
            Assert.Equal(new[] { 1000.0, 50.0, 1500.0, 200.0 }, new[] { m[1].endxValue, m[1].endbValue, m[1].endzValue, m[1].fValue });
            // The arc starts where the previous line ended, X 1000 and B 50 in startyValue, and Z
            // carries 1500 because the line gives none.
            Assert.Equal(new[] { 1000.0, 50.0, 2000.0, 100.0, 1500.0, 5.0, -2.0 },
                new[] { m[2].startxValue, m[2].startyValue, m[2].endxValue, m[2].endbValue, m[2].endzValue, m[2].iValue, m[2].jValue });
            Assert.Equal(new[] { 2000.0, 100.0, 1500.0 }, new[] { m[3].endxValue, m[3].endbValue, m[3].endzValue });

            Assert.False(c.AnalyzeLine(path + ".missing", ref lines, 1, 1, 1));
        }
        finally
        {
            CultureInfo.CurrentCulture = culture;
            File.Delete(path);
        }
    }
}
