/*
 * Declares a property-based position event node in which EventStat, EventSelect and
 * EventNextPosition are read-only. The counter, pulse width, type, begin and end positions and gap
 * can be set. Methods enable or disable the event and fill an event table by index.
 */
using AAComm;

namespace RalleRio
{
    public interface IPositionEventEx : INode 
    {
        int EventStat { get; }
        int EventCounter { get; set; }
        int EventSelect { get; }
        int EventNextPosition { get; }
        int PulseWidth { get; set; }
        int EventType { get; set; }
        int EventBeginPosition { get; set; }
        int EventEndPositon { get; set; }
        int EventGap { get; set; }


        bool EnableEvent(); 
        bool DisableEvent(); 
        bool SetEventSelect(int selectEvent); 
        bool SetEventTableBeginIndex(int eventTableBeginIndex); 
        bool SetEventTableEndIndex(int eventTableEndIndex); 
        bool SetEventTableSelect(int tableIndex, int eventSelect); 
        bool SetEventTableValue(int tableIndex, int position);
     }
}
