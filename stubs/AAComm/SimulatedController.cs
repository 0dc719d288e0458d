// Stand-in for the controller device behind AAComm (not the maker's code): an in-process
// simulated controller, one per address listed in the AACOMM_DEVICES setting
// ("127.0.0.1:AGC300,127.0.0.2:AGM800"). It keeps every axis's variables for the life of the
// process and answers the text statements the library sends, at once (a move ends when begun).
// Its own conventions, which the real device need not share:
// - DOutPortSBit/CBit/TBit[i] work on output i counted from 1 (bit i-1 of DOutPort).
// - GoToPosMode, GoToCurrMode, GoToForceMode set OperationMode to 0, 1, 2.
// - CiConnect/CiDisconnect set CiStatus[1] to 1/0.
// - Slow logger: code k in LoggerParams[i] (1 = first axis, 2 = second, ...) records that axis's
//   Pos; other codes record 0. A sample is taken at each LoggerUpload while logging.
// - CNC segments: the type word is (type << 16) | axis mask; lines, arcs and set-position
//   segments put the mask's axes, lowest bit first, at the fields after the type word; a
//   WriteDOPort segment is (axis index, value); general data go to GenData[index], a user
//   parameter segment to UserParam[index] of its mask's axis, the multi forms to index..index+3.
// - Controller-wide values (CNCAAccel, CNCADccel, CNCAStepMode, GenData) are kept with axis A.
// - BuffStatus[i] is 1 once BuffCalc[i] ran and 2 once that buffer's motion ended.
using System;
using System.Collections.Generic;
using System.Linq;
using System.Text.RegularExpressions;
using AAComm.Services;
using AAComm.Shared;

namespace AAComm
{
    internal class SimulatedController
    {
        private const int CncCapacity = 1000;
        private const int InMotion = 1;
        private static readonly Dictionary<string, SimulatedController> Devices = new Dictionary<string, SimulatedController>();
        private static readonly Regex Key = new Regex(@"^[A-Z_][A-Z0-9_]*(\[(\d+)\])?$");
        private static readonly string[] ControllerWide = { "CNCAACCEL=", "CNCADCCEL=", "CNCASTEPMODE=" };
        private static readonly Dictionary<string, int> Defaults = new Dictionary<string, int>
        {
            { "MAXVEL", 100000 }, { "MAXACC", 2000000 }, { "VBUS", 48000 }, { "VLOGIC", 24000 },
            { "PWRTEMP", 3000 }, { "MOTORTEMP", 2800 }, { "BOARDTEMP", 3500 },
        };

        public readonly string Model;
        public readonly IdentityContainer Identity = new IdentityContainer();
        public readonly MessagesContainer Messages = new MessagesContainer();
        private readonly int letters;
        private readonly Dictionary<string, int>[] vars;
        private readonly Dictionary<int, int>[] offline;
        private readonly List<int[]> cnc = new List<int[]>();
        private bool cncPaused, cncBegun;
        private int cncPushed, cncExecuted;
        private bool logging;
        private readonly List<int[]> samples = new List<int[]>();
        private int uploaded;

        private SimulatedController(string model)
        {
            Model = model;
            // product type, axis letters, digital in/out, analog in/out, DInLogHigh max value
            int[] m = model switch
            {
                "AGC300" => new[] { 5, 3, 8, 8, 2, 2, 0 },
                "AGC301" => new[] { 11, 3, 8, 8, 2, 2, 0 },
                "AGD155" => new[] { 9, 1, 4, 4, 1, 1, 0 },
                "AGM400" => new[] { 6, 6, 4, 4, 2, 1, 15 },
                "AGM800" => new[] { 10, 12, 8, 8, 4, 2, 255 },
                _ => throw new ArgumentException("unknown model " + model),
            };
            letters = m[1];
            Identity.ProductType = m[0];
            Identity.NumberOfAxes = Identity.NumOfServoAxes = letters;
            Identity.FirmwareVersion = 300 + m[0];
            Identity.FPGAVersion = 20 + m[0];
            Identity.BootFirmwareVersion = 10;
            Identity.SerialNumber = 10000 + m[0];
            Identity.HardwareVersion = 2;
            Identity.CurrentLoopSampleRate = 16000;
            Identity.AnalogInputSampleRate = 1000;
            Identity.MinimalBusVoltage = 12000;
            Identity.MaximalBusVoltage = 80000;
            Identity.MaxContCurrent = 5000;
            Identity.MaxPeakCurrent = 10000;
            Identity.MaxDataRecordingPoints = 10000;
            Identity.MaxNumOfRecVectors = 16;
            Identity.PWMMax = 1000;
            Messages.MnemonicToData["DINMODE"] = new MessageData { MaxArrayIndex = m[2] };
            Messages.MnemonicToData["DOUTMODE"] = new MessageData { MaxArrayIndex = m[3] };
            Messages.MnemonicToData["AINMODE"] = new MessageData { MaxArrayIndex = m[4] };
            Messages.MnemonicToData["AOUTMODE"] = new MessageData { MaxArrayIndex = m[5] };
            Messages.MnemonicToData["DINLOGHIGH"] = new MessageData { MaxValue = m[6] };
            vars = Enumerable.Range(0, letters).Select(_ => new Dictionary<string, int>()).ToArray();
            offline = Enumerable.Range(0, letters).Select(_ => new Dictionary<int, int>()).ToArray();
        }

        /// <summary>The device at this address, or null when AACOMM_DEVICES lists none there.</summary>
        internal static SimulatedController Find(string address)
        {
            string table = Environment.GetEnvironmentVariable("AACOMM_DEVICES") ?? "";
            string entry = table.Split(',').Select(e => e.Trim().Split(':')).FirstOrDefault(e => e.Length == 2 && e[0] == address)?[1];
            if (entry == null)
                return null;
            lock (Devices)
            {
                if (!Devices.TryGetValue(address, out SimulatedController device) || device.Model != entry)
                    Devices[address] = device = new SimulatedController(entry);
                return device;
            }
        }

        internal string Receive(string text, MessageType type)
        {
            lock (this)
            {
                if (type == MessageType.CNCABin1 || type == MessageType.CNCABin2)
                    return Push(type == MessageType.CNCABin2 ? text.Split(';') : new[] { text });
                var replies = new List<string>();
                foreach (string statement in text.Split(';').Select(s => s.Trim()).Where(s => s.Length > 0))
                {
                    string reply = Execute(statement.ToUpperInvariant());
                    replies.Add(reply);
                    if (reply.StartsWith("ERR"))
                        break;
                }
                return string.Join(">", replies);
            }
        }

        private string Execute(string st)
        {
            if (st == "CLEARERR")
            {
                foreach (var axis in vars) axis["CONFLT"] = 0;
                return "OK";
            }
            if (ControllerWide.Any(st.StartsWith))
            {
                string[] parts = st.Split('=');
                if (!int.TryParse(parts[1], out int v)) return "ERR bad value: " + st;
                vars[0][parts[0]] = v;
                return "OK";
            }
            int a = st[0] - 'A';
            if (a < 0 || a >= 12) return "ERR unknown statement: " + st;
            if (a >= letters) return "ERR " + Model + " has no axis " + st[0];
            string rest = st.Substring(1);
            if (rest.StartsWith("ALLSTAT[")) return AllStat(rest);
            int comma = rest.IndexOf(',');
            if (comma >= 0)
            {
                if (rest.Substring(0, comma) != "SETPOSITION" || !int.TryParse(rest.Substring(comma + 1), out int p))
                    return "ERR bad statement: " + st;
                vars[a]["POS"] = vars[a]["POSREF"] = p;
                return "OK";
            }
            int eq = rest.IndexOf('=');
            string key = eq >= 0 ? rest.Substring(0, eq) : rest;
            Match match = Key.Match(key);
            if (!match.Success) return "ERR bad name: " + st;
            int index = match.Groups[2].Success ? int.Parse(match.Groups[2].Value) : 0;
            string name = match.Groups[2].Success ? key.Substring(0, key.IndexOf('[')) : key;
            if (eq >= 0)
            {
                if (!int.TryParse(rest.Substring(eq + 1), out int v)) return "ERR bad value: " + st;
                return Assign(a, key, v);
            }
            return Act(a, name, index) ?? Query(a, name, index, key);
        }

        private int Get(int a, string key) => vars[a].TryGetValue(key, out int v) ? v : Defaults.TryGetValue(key, out int d) ? d : 0;

        private string Assign(int a, string key, int v)
        {
            switch (key)
            {
                case "MOTORON":
                    vars[a][key] = v == 0 ? 0 : 1;
                    if (v == 0) EndMotion(a, 8);
                    return "OK";
                case "HOMINGON":
                    if (v == 0) return "OK";
                    if (Get(a, "MOTORON") == 0)
                    {
                        vars[a]["HOMINGSTAT"] = -3;
                        return "ERR homing with the motor off";
                    }
                    vars[a]["POS"] = vars[a]["POSREF"] = 0;
                    vars[a]["HOMINGSTAT"] = 100;
                    EndMotion(a, 0);
                    return "OK";
                case "CNCAPAUSE":
                    cncPaused = v != 0;
                    if (!cncPaused && cncBegun) RunCnc();
                    return "OK";
                case "LOGGERON":
                    logging = v != 0;
                    if (logging)
                    {
                        samples.Clear();
                        uploaded = 0;
                    }
                    return "OK";
            }
            vars[a][key] = v;
            return "OK";
        }

        /// <summary>Carries out an action word; null when the name is none.</summary>
        private string Act(int a, string name, int index)
        {
            switch (name)
            {
                case "BEGIN": return Begin(a);
                case "STOP": EndMotion(a, 1); return "OK";
                case "ABORT": EndMotion(a, 2); return "OK";
                case "STOPREP": EndMotion(a, 3); return "OK";
                case "STOPCNCA":
                case "CNCACLEAR":
                    cnc.Clear();
                    cncBegun = false;
                    return "OK";
                case "CICONNECT": vars[a]["CISTATUS[1]"] = 1; return "OK";
                case "CIDISCONNECT": vars[a]["CISTATUS[1]"] = 0; return "OK";
                case "GOTOPOSMODE": vars[a]["OPERATIONMODE"] = 0; return "OK";
                case "GOTOCURRMODE": vars[a]["OPERATIONMODE"] = 1; return "OK";
                case "GOTOFORCEMODE": vars[a]["OPERATIONMODE"] = 2; return "OK";
                case "CIOFFLINESEND":
                    int register = Get(a, "CIOFFLINEDATA[2]");
                    if (Get(a, "CIOFFLINEDATA[1]") == 1)
                        offline[a][register] = Get(a, "CIOFFLINEDATA[3]");
                    else
                        vars[a]["CIOFFLINEDATA[4]"] = offline[a].TryGetValue(register, out int r) ? r : 0;
                    return "OK";
                case "LOGGERUPLOAD": return Upload();
                case "DOUTPORTSBIT":
                case "DOUTPORTCBIT":
                case "DOUTPORTTBIT":
                    if (index < 1 || index > 32) return "ERR no output " + index;
                    int bit = 1 << (index - 1), port = Get(a, "DOUTPORT");
                    vars[a]["DOUTPORT"] = name == "DOUTPORTSBIT" ? port | bit : name == "DOUTPORTCBIT" ? port & ~bit : port ^ bit;
                    return "OK";
                case "BUFFCALC":
                    if (!vars[a].ContainsKey("BUFFPOS[1]")) return "ERR no spline points loaded";
                    vars[a]["BUFFCALC"] = index;
                    vars[a]["BUFFSTATUS[" + index + "]"] = 1;
                    return "OK";
            }
            return null;
        }

        private string Query(int a, string name, int index, string key)
        {
            if (name == "CNCASTATUS")
            {
                switch (index - 1)
                {
                    case 0: return cncExecuted.ToString();
                    case 1: return cncPushed.ToString();
                    case 6: return (CncCapacity - cnc.Count).ToString();
                    case 9: return (cnc.Count == 0 ? 0 : cncPaused ? 4096 : 8192).ToString();
                    case 10: return cnc.Aggregate(0, (m, s) => m | (s[0] & 0xFFFF)).ToString();
                    default: return "0";
                }
            }
            if (name == "LOGGERSTATUS")
                return (index == 1 ? PacketSize() : index == 3 ? (logging ? 1 : 0) : index == 4 ? samples.Count : 0).ToString();
            return Get(a, key).ToString();
        }

        private string Begin(int a)
        {
            if (Get(a, "MOTORON") == 0) return "ERR Begin with the motor off";
            if (cnc.Count > 0)
            {
                cncBegun = true;
                if (!cncPaused) RunCnc();
                return "OK";
            }
            int buffer = Get(a, "BUFFCALC");
            if (buffer > 0 && Get(a, "BUFFSTATUS[" + buffer + "]") == 1)
            {
                int last = vars[a].Keys.Where(k => k.StartsWith("BUFFPOS[")).Max(k => int.Parse(k.Substring(8, k.Length - 9)));
                MoveTo(a, Get(a, "BUFFPOS[" + last + "]"));
                vars[a]["BUFFSTATUS[" + buffer + "]"] = 2;
                return "OK";
            }
            int target = Get(a, "RELTRGT") != 0 ? Get(a, "POS") + Get(a, "RELTRGT") : Get(a, "ABSTRGT");
            switch (Get(a, "MOTIONMODE"))
            {
                case 0:
                    vars[a]["VELREF"] = vars[a]["DPOSREF"] = Get(a, "SPEED");
                    vars[a]["MOTIONSTAT"] = InMotion;
                    break;
                case 1:
                    MoveTo(a, target);
                    break;
                case 2:
                    MoveTo(a, target);
                    vars[a]["MOTIONSTAT"] = InMotion;
                    break;
                case 16:
                    int members = Get(a, "VECMEMBERAXES");
                    for (int b = 0; b < letters; b++)
                        if ((members & (1 << b)) != 0) MoveTo(b, Get(b, "ABSTRGT"));
                    break;
            }
            return "OK";
        }

        private void MoveTo(int a, int position)
        {
            vars[a]["POS"] = vars[a]["POSREF"] = position;
            EndMotion(a, 0);
        }

        private void EndMotion(int a, int reason)
        {
            vars[a]["VELREF"] = vars[a]["DPOSREF"] = vars[a]["MOTIONSTAT"] = 0;
            vars[a]["MOTIONREASON"] = reason;
        }

        private string Push(string[] segments)
        {
            var parsed = new List<int[]>();
            foreach (string segment in segments.Where(s => s.Trim().Length > 0))
            {
                string[] fields = segment.Split(',');
                var values = new int[fields.Length];
                for (int i = 0; i < fields.Length; i++)
                    if (!int.TryParse(fields[i], out values[i])) return "ERR bad segment: " + segment;
                parsed.Add(values);
            }
            if (parsed.Count == 0 || cnc.Count + parsed.Count > CncCapacity) return "ERR CNC queue";
            cnc.AddRange(parsed);
            cncPushed += parsed.Count;
            return "OK";
        }

        private void RunCnc()
        {
            foreach (int[] s in cnc)
            {
                int type = s[0] >> 16, mask = s[0] & 0xFFFF;
                switch (type)
                {
                    case 1: case 2: case 3: case 7: case 13:
                        int field = 1;
                        for (int b = 0; b < letters && field < s.Length; b++)
                            if ((mask & (1 << b)) != 0) MoveTo(b, s[field++]);
                        break;
                    case 8:
                        if (s.Length > 2 && s[1] >= 0 && s[1] < letters) vars[s[1]]["DOUTPORT"] = s[2];
                        break;
                    case 9: case 17: case 18:
                        int count = type == 9 ? 1 : 4;
                        int axis = Enumerable.Range(0, letters).FirstOrDefault(b => (mask & (1 << b)) != 0);
                        for (int k = 0; k < count && k + 2 < s.Length; k++)
                        {
                            if (mask == 0) vars[0]["GENDATA[" + (s[1] + k) + "]"] = s[2 + k];
                            else vars[axis]["USERPARAM[" + (s[1] + k) + "]"] = s[2 + k];
                        }
                        break;
                }
            }
            cncExecuted += cnc.Count;
            cnc.Clear();
            cncBegun = false;
        }

        private int PacketSize()
        {
            int size = 0;
            while (vars[0].ContainsKey("LOGGERPARAMS[" + (size + 1) + "]")) size++;
            return size;
        }

        private string Upload()
        {
            int size = PacketSize();
            if (logging)
            {
                samples.Add(Enumerable.Range(1, size).Select(i =>
                {
                    int code = Get(0, "LOGGERPARAMS[" + i + "]");
                    return code >= 1 && code <= letters ? Get(code - 1, "POS") : 0;
                }).ToArray());
            }
            var fresh = samples.Skip(uploaded).ToList();
            uploaded = samples.Count;
            return string.Join(",", new[] { fresh.Count.ToString() }.Concat(fresh.SelectMany(s => s.Select(v => v.ToString()))));
        }

        private string AllStat(string rest)
        {
            int close = rest.IndexOf(']');
            if (close < 0 || !int.TryParse(rest.Substring(8, close - 8), out int n)) return "ERR bad AllStat: " + rest;
            int count = Convert.ToString(n, 2).Count(c => c == '1');
            var blocks = new List<string>();
            for (int a = 0; a < count; a++)
            {
                blocks.Add(string.Join(",", AllStatInterpreter.Fields.Select(f =>
                {
                    if (a >= letters) return "0";
                    string key = Regex.Replace(f.Name.ToUpperInvariant(), @"_(\d+)$", "[$1]");
                    return Get(a, key).ToString();
                })));
            }
            return string.Join("|", blocks);
        }
    }
}
