using System;
using System.Collections.Generic;
using System.Globalization;
using System.IO;
using System.Text.RegularExpressions;

namespace RalleRio
{
    public class ReadNC
    {
        /// <summary>
        /// The instance is created on the first read of Instance; with the constructor private,
        /// Instance is the only way to obtain one.
        /// </summary>
        private static ReadNC instance;
        /// <summary>
        /// This is the shared working record: ReadGcodeFile sets its moveMode, while AnalyzeLine
        /// and SetLinePoints overwrite its other fields for each line before it is added to the
        /// output.
        /// </summary>
        public LineMessage lineMessage;

        #region RegularExpressions
        /// <summary>
        /// This matches G followed by one or more digits; for example "g01 X5" gives "g01", which
        /// is upper-cased later to "G01". Only the first match on a line is used, so "G90 G01 X5"
        /// yields "G90", which falls to the default case and gives GCodeType.None.
        /// </summary>
        private Regex regexG = new Regex(@"[G](\d*)\d", RegexOptions.IgnoreCase);
        private Regex regexM = new Regex(@"[M](\d*)\d", RegexOptions.IgnoreCase);
        /// <summary>
        /// The axis and parameter patterns take a letter, an optional minus, digits and an optional
        /// fraction of 1 to 9 digits. "X-12.5" matches, but "X.5" and "X+5" do not, so such words
        /// are treated as absent.
        /// </summary>
        private Regex regexX = new Regex(@"[X](\-)?\d+(\.\d{1,9})?", RegexOptions.IgnoreCase);
        private Regex regexB = new Regex(@"[B](\-)?\d+(\.\d{1,9})?", RegexOptions.IgnoreCase);
        private Regex regexZ = new Regex(@"[Z](\-)?\d+(\.\d{1,9})?", RegexOptions.IgnoreCase);
        private Regex regexE = new Regex(@"[E](\-)?\d+(\.\d{1,9})?", RegexOptions.IgnoreCase);
        private Regex regexF = new Regex(@"[F](\-)?\d+(\.\d{1,9})?", RegexOptions.IgnoreCase);
        private Regex regexS = new Regex(@"[S](\-)?\d+(\.\d{1,9})?", RegexOptions.IgnoreCase);
        private Regex regexI = new Regex(@"[I](\-)?\d+(\.\d{1,9})?", RegexOptions.IgnoreCase);
        private Regex regexJ = new Regex(@"[J](\-)?\d+(\.\d{1,9})?", RegexOptions.IgnoreCase);
        #endregion
        /// <summary>
        /// These are multipliers on parsed X, B and Z values; they start at 1, so values pass
        /// through unscaled until SetResParam is called.
        /// </summary>
        private int resX = 1; //X轴分辨率  
        private int resB = 1; //B轴分辨率
        private int resZ = 1; //Z轴分辨率
        private ReadNC()
        {

        }
    
        /// <summary>
        /// The lazy getter creates the instance only when the field is still null and returns the
        /// same object on every later read.
        /// </summary>
        public static ReadNC Instance
        {
            get
            {
                if (instance == null)
                {
                    instance = new ReadNC();
                }
                return instance;
            }
        }
        //读G代码文件
        public List<string> ReadGcodeFile(ref List<string> listIn, string path)
        {
            // Lines are read until ReadLine returns null; listIn is appended to rather than
            // cleared, and that same list is returned.
            StreamReader sr = new StreamReader(path);  //创建一个StreamReader的实例来读取文件 
            string line = sr.ReadLine();
            while (line != null)
            {
                if (line.Trim() != "")
                {
                    // The mode test looks at the raw line before comment stripping, so a G90 or
                    // G91 inside a ';' comment also counts, and only the exact spellings
                    // "G91"/"g91" and "G90"/"g90" match. G90 is tested second, so a line holding
                    // both sets G90. After the whole file the mode is the one from the last such
                    // line, and AnalyzeLine applies that single value to every line.
                    if (line.Contains("G91") || line.Contains("g91"))
                    { lineMessage.moveMode = MoveMode.IsExistG91; }
                    if (line.Contains("G90") || line.Contains("g90"))
                    { lineMessage.moveMode = MoveMode.IsExistG90; }
                    if (line.Trim().Contains(";"))//行语句
                    {
                        // A line starting with ';' is dropped entirely; otherwise only the text
                        // before the first ';' is kept, so "G1 X5 ;move" keeps "G1 X5 " with its
                        // trailing space.
                        if (line.Trim().StartsWith(";"))
                        {
                        }
                        else
                        {
                            int index = line.Trim().IndexOf(";");
                            listIn.Add(line.Trim().Substring(0, index));
                        }
                    }
                    else
                    {
                        listIn.Add(line.Trim());       // 将一行的内容加入到列表容器中
                    }
                    line = sr.ReadLine();//继续读取G代码文件内容
                }
                else
                {
                    line = sr.ReadLine();//继续读取G代码文件内容
                }
            }
            sr.Close(); //关闭文件
            return listIn;
        }
        //设置分辨率
        public void SetResParam(int ratex, int rateb, int ratez)
        {
            // New factors take effect on the next AnalyzeLine call; end points already held in
            // lineMessage or tempX, tempB and tempZ are not rescaled.
            resX = ratex;
            resB = rateb;
            resZ = ratez;
        }
        //读行参数，协议转换
        public void AnalyzeLine(List<string> listIn, ref System.Collections.ArrayList GcodeOut)
        {
            GcodeOut.Clear();
            lineMessage.gCodeType = GCodeType.None;
            lineMessage.mcodeType = MCodeType.None;
            for (int i = 0; i < listIn.Count; i++)
            {
                //取得G命令
                if (regexG.Match(listIn[i]).Value.ToUpper() != "")
                {
                    // The matched word is upper-cased before the switch, so "g1" and "G01" both
                    // reach the G01 case; a code outside the listed cases sets None.
                    switch (regexG.Match(listIn[i]).Value.ToUpper())
                    {
                        case "G0":  //	G00	G0	快速定位
                        case "G00":
                            lineMessage.gCodeType = GCodeType.G00;
                            break;
                        case "G1":  //	G01	G1	直线插补
                        case "G01":
                            lineMessage.gCodeType = GCodeType.G01;
                            break;
                        case "G2":  //	G02	G2	顺时针圆弧插补
                        case "G02":
                            lineMessage.gCodeType = GCodeType.G02;
                            break;
                        case "G3":  //	G03	G3	逆时针圆弧插补
                        case "G03":
                            lineMessage.gCodeType = GCodeType.G03;
                            break;
                        case "G4":  //	G04	G4	暂停时间
                        case "G04":
                            lineMessage.gCodeType = GCodeType.G04;
                            break;
                        case "G28":  //G28	原点回归
                            lineMessage.gCodeType = GCodeType.G28;
                            break;
                        case "G92":  //	G92	G92	设置参考点
                            lineMessage.gCodeType = GCodeType.G92;
                            break;
                        default:
                            lineMessage.gCodeType = GCodeType.None;
                            break;
                    }
                }
                else
                {
                    // With no G word on the line, gCodeType goes back to None, so a G code never
                    // carries over to following lines.
                    lineMessage.gCodeType = GCodeType.None;

                }
                //取得M命令
                if (regexM.Match(listIn[i]).Value.ToUpper() != "")
                {
                    // Only the listed spellings are recognized; "M2" gives None because only "M02"
                    // is a case, and "M3" gives None as well.
                    switch (regexM.Match(listIn[i]).Value.ToUpper())
                    {
                        case "M02":   //M02	M02	程序结束
                            lineMessage.mcodeType = MCodeType.M02;
                            break;
                        case "M30":   //M30 M30 程序结束
                            lineMessage.mcodeType = MCodeType.M30;
                            break;
                        case "M101":  //M101	M101	主轴正向运行
                            lineMessage.mcodeType = MCodeType.M101;
                            break;
                        case "M102":  //M102	M102	主轴反向运行
                            lineMessage.mcodeType = MCodeType.M102;
                            break;
                        case "M103":  //M103	M103	主轴停止运行
                            lineMessage.mcodeType = MCodeType.M103;
                            break;
                        case "M104":  //M104	M104	等待主轴正转到位
                            lineMessage.mcodeType = MCodeType.M104;
                            break;
                        case "M105":  //M105	M105	等待主轴反转到位
                            lineMessage.mcodeType = MCodeType.M105;
                            break;
                        case "M106":  //M106	M106	气缸前进
                            lineMessage.mcodeType = MCodeType.M106;
                            break;
                        case "M107":  //M107	M107	气缸后退
                            lineMessage.mcodeType = MCodeType.M107;
                            break;
                        case "M108":  //M108	M108	等待气缸前进到位
                            lineMessage.mcodeType = MCodeType.M108;
                            break;
                        default:
                            lineMessage.mcodeType = MCodeType.None;
                            break;
                    }
                }
                else
                {
                    lineMessage.mcodeType = MCodeType.None;
                }
                //取得xzb坐标 判断是否是G91还是G90的行模式
                if (lineMessage.moveMode == MoveMode.IsExistG91)
                {
                    // In G91 mode the parsed values are added to the previous end point; otherwise
                    // the base is 0 and they are absolute. With resX 1 and a previous end X of 10,
                    // "G1 X5" gives an end X of 15 under G91 and 5 under G90.
                    SetLinePoints(tempX, tempB, tempZ, listIn[i]);
                }
                else
                {
                    SetLinePoints(0, 0, 0, listIn[i]);
                }
                //前一行的终点值为后一行的起点
                tempX = lineMessage.endxValue;
                // The previous line's end becomes the next line's start; a line with no X, B or Z
                // keeps the same point.
                tempB = lineMessage.endbValue;
                tempZ = lineMessage.endzValue;
                //获取F值
                if (regexF.Match(listIn[i]).Value != "")
                    lineMessage.fValue = Convert.ToDouble(regexF.Match(listIn[i]).Value.ToUpper().Replace("F", "").Trim(), CultureInfo.InvariantCulture);
                //获取S值
                if (regexS.Match(listIn[i]).Value != "")
                    lineMessage.sValue = Convert.ToDouble(regexS.Match(listIn[i]).Value.ToUpper().Replace("S", "").Trim(), CultureInfo.InvariantCulture);
                //获取I值
                if (regexI.Match(listIn[i]).Value != "")
                    lineMessage.iValue = Convert.ToDouble(regexI.Match(listIn[i]).Value.ToUpper().Replace("I", "").Trim(), CultureInfo.InvariantCulture);
                //获取J值
                if (regexJ.Match(listIn[i]).Value != "")
                    lineMessage.jValue = Convert.ToDouble(regexJ.Match(listIn[i]).Value.ToUpper().Replace("J", "").Trim(), CultureInfo.InvariantCulture);
                GcodeOut.Add(lineMessage);  //加入该行的参数        
            }
        }
        /// <summary>
        /// These public fields hold the previous line's end point, already scaled; they persist
        /// between AnalyzeLine calls.
        /// </summary>
        public double tempX = 0;
        public double tempB = 0;
        public double tempZ = 0;
        public double tempE = 0;
        //存储数据 判断是否是G91还是G90的行模式
        private void SetLinePoints(double baseX, double baseB, double baseZ, string line)
        {
            // The start point always comes from the previous end in tempX, tempB and tempZ, not
            // from the base arguments; the B start is stored in startyValue.
            lineMessage.startxValue = tempX;
            lineMessage.startyValue = tempB;
            lineMessage.startzValue = tempZ;
            if (regexX.Match(line).Value != "")
            {
                // The parsed number is scaled before being added: with resX 1000, "X0.25" adds
                // 250. Under G91, baseX is the previous end, which is already scaled, so scaling
                // applies only to the new increment.
                lineMessage.endxValue = baseX + Convert.ToDouble(regexX.Match(line).Value.ToUpper().Replace("X", "").Trim(), CultureInfo.InvariantCulture) * resX;
            }
            else
            {
                // When the line has no X word, the end equals the start; B and Z below follow the
                // same rule.
                lineMessage.endxValue = lineMessage.startxValue;//坐标不变
            }
            if (regexB.Match(line).Value != "")
            {
                lineMessage.endbValue = baseB + Convert.ToDouble(regexB.Match(line).Value.ToUpper().Replace("B", "").Trim(), CultureInfo.InvariantCulture) * resB;
            }
            else
            {
                lineMessage.endbValue = lineMessage.startyValue;
            }
            if (regexZ.Match(line).Value != "")
            {
                lineMessage.endzValue = baseZ + Convert.ToDouble(regexZ.Match(line).Value.ToUpper().Replace("Z", "").Trim(), CultureInfo.InvariantCulture) * resZ;
            }
            else
            {
                lineMessage.endzValue = lineMessage.startzValue;
            }
        }
    }
}
