// Stand-in for the outside AAComm library (not the maker's code): the AllStat reader and the
// fault-code describer. See README.md, "The AAComm stand-in".
using System;
using System.Linq;
using System.Reflection;
using AAComm.Shared;

namespace AAComm.Services
{
    /// <summary>
    /// Reads the simulated controller's AllStat reply: one block per axis separated by '|', each
    /// block the AllStatAxisData fields in their declared order, separated by ','.
    /// </summary>
    public class AllStatInterpreter
    {
        internal static readonly FieldInfo[] Fields = typeof(AllStatAxisData).GetFields().OrderBy(f => f.MetadataToken).ToArray();
        private static readonly FieldInfo[] Axes = typeof(AllStatData).GetFields().Where(f => f.FieldType == typeof(AllStatAxisData)).OrderBy(f => f.MetadataToken).ToArray();

        public AllStatInterpreter(int newFeatures) { }

        public AllStatData ParseAllStatData(int index, int axisCount, int mask, string reply)
        {
            var data = new AllStatData();
            string[] blocks = reply.Split('|');
            if (blocks.Length < axisCount || axisCount > Axes.Length)
                return data;
            for (int a = 0; a < axisCount; a++)
            {
                string[] values = blocks[a].Split(',');
                if (values.Length != Fields.Length)
                    return data;
                var axis = new AllStatAxisData();
                for (int f = 0; f < Fields.Length; f++)
                {
                    if (!int.TryParse(values[f], out int v))
                        return data;
                    Fields[f].SetValue(axis, v);
                }
                Axes[a].SetValue(data, axis);
            }
            data.IsParsedOK = true;
            return data;
        }
    }

    public class ControllerErrorInterpreter
    {
        public static readonly ControllerErrorInterpreter Instance = new ControllerErrorInterpreter();

        /// <summary>Describes a ConFlt code by its range: 0 none, 1xxx faults, 2xxx warnings.</summary>
        public string GetErrorDescriptionByCode(int code)
        {
            if (code == 0) return "No fault";
            if (code >= 1000 && code < 2000) return "Controller fault " + code;
            if (code >= 2000 && code < 3000) return "Load or configuration warning " + code;
            return "Unknown code " + code;
        }
    }
}
