/*
 * Internal carriers: push data holds an axis, a command and object arguments, and pop data holds a
 * value, text and an error string.
 */
namespace RalleRio
{
    internal struct QueuePushData
    {
        public AxisRef Axis;
        public CommandList MsgCommand;
        public object[] Value;
    }

    internal struct QueuePopData
    {
        public int Value;
        public string ValueString;
        public string ErrorString;
    }
}
