/*
 * Shared base of the six node interfaces: an axis reference, an error code and an error message.
 */
namespace RalleRio
{
    public interface INode
    {
        AxisRef Axis {get;}  
        int ErrorCode {get;}
        string ErrorMessage {get;}
    }
}
