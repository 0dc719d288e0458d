using System;

namespace RalleRio
{
    /// <summary>
    /// Class for position event commands.
    /// </summary>
    internal class PositionEventEx : Node, IPositionEventEx
    {
        /// <summary>
        /// Axis and communicator are handed to the base Node; every member here goes through them,
        /// so this class keeps no state of its own.
        /// </summary>
        public PositionEventEx(AxisRef axis, CommunicatorInterface communicatorInterface)
            : base(axis, communicatorInterface)
        {

        }

        /// <summary>
        /// Position event status.
        /// </summary>
        public int EventStat
        {
            get
            {
                // Read from the cached statuses of this axis; no command is sent, so the value is
                // only as current as the last status the communicator stored.
                return CommunicatorInterface.PropertyList[this.Axis].Statuses.EventOn;
            }
        }

        /// <summary>
        /// Occurrence count of position event.
        /// </summary>
        public int EventCounter
        {
            get
            {
                return CommunicatorInterface.PropertyList[this.Axis].Statuses.EventCntr;
            }
            set
            {
                // Unlike the other setters, the result is not cached here; the getter reads the
                // counter from the axis statuses, so a written value shows up only once those
                // statuses hold it.
                SendAndRecieveWrapped(CommandList.EventCntr, value);
            }
        }

        /// <summary>
        /// Read-only; the selection is written through SetEventSelect, and the value here comes
        /// from the axis statuses rather than from that call.
        /// </summary>
        public int EventSelect
        {
            get
            {
                return CommunicatorInterface.PropertyList[this.Axis].Statuses.EventSelect;
            }
        }

        /// <summary>
        /// Read-only status of this axis; nothing in this class writes it.
        /// </summary>
        public int EventNextPosition
        {
            get
            {
                return CommunicatorInterface.PropertyList[this.Axis].Statuses.EventNextPos;
            }
        }

        /// <summary>
        /// Set position event to valid, enable position event function.
        /// </summary>
        /// <returns>Return true if enable event function is successful, return false if failed.</returns>
        public bool EnableEvent()
        {
            // The controller's answer is the only result; no local state is changed, so EventStat
            // reflects the change only through the statuses.
            if (!SendAndRecieveWrapped(CommandList.EventOn))
            {
                return false;
            }
            else
                return true;
        }

        /// <summary>
        /// Set position event to invalid, disable position event function.
        /// </summary>
        /// <returns>Return true if disable event function is successful, return false if failed.</returns>
        public bool DisableEvent()
        {
            // As with EnableEvent, nothing is cached; the outcome is the success of the command
            // alone.
            if (!SendAndRecieveWrapped(CommandList.EventOff))
            {
                return false;
            }
            else
                return true;
        }

        /// <summary>
        /// Pulse width of position event output signal.
        /// </summary>
        public int PulseWidth
        {
            get
            {
                // Reads the cached value for this axis rather than querying the controller, so it
                // reflects only what was last accepted through the setter.
                return CommunicatorInterface.PropertyList[this.Axis].EventSettings[eEventSetting.PulseWidth];
            }
            set
            {
                // The cached setting is updated only after the controller accepts the command; on
                // failure the getter keeps returning the last accepted value and the setter gives
                // no sign of the rejection.
                if (SendAndRecieveWrapped(CommandList.SetPulseWidth, value))
                {
                    CommunicatorInterface.PropertyList[this.Axis].SetEventSetting(eEventSetting.PulseWidth, value);
                }
            }
        }

        /// <summary>
        /// Type of position event output signal.
        /// </summary>
        public int EventType
        {
            get
            {
                return CommunicatorInterface.PropertyList[this.Axis].EventSettings[eEventSetting.EventType];
            }
            set
            {
                if (SendAndRecieveWrapped(CommandList.SetEventType, value))
                {
                    CommunicatorInterface.PropertyList[this.Axis].SetEventSetting(eEventSetting.EventType, value);
                }
            }
        }

        /// <summary>
        /// Beginning position to start position event function.
        /// </summary>
        public int EventBeginPosition
        {
            get
            {
                return CommunicatorInterface.PropertyList[this.Axis].EventSettings[eEventSetting.EventBeginPosition];
            }
            set
            {
                if (SendAndRecieveWrapped(CommandList.SetEventBeginPos, value))
                {
                    CommunicatorInterface.PropertyList[this.Axis].SetEventSetting(eEventSetting.EventBeginPosition, value);
                }
            }
        }

        /// <summary>
        /// Ending position to end position event function.
        /// </summary>
        public int EventEndPositon
        {
            get
            {
                // The property and setting key are spelled EventEndPositon; they are matched by
                // name elsewhere, so renaming must change both sides.
                return CommunicatorInterface.PropertyList[this.Axis].EventSettings[eEventSetting.EventEndPositon];
            }
            set
            {
                if (SendAndRecieveWrapped(CommandList.SetEventEndPos, value))
                {
                    CommunicatorInterface.PropertyList[this.Axis].SetEventSetting(eEventSetting.EventEndPositon, value);
                }
            }
        }

        /// <summary>
        /// Interval between output of position event positive direction and negative direction.
        /// </summary>
        public int EventGap
        {
            get
            {
                return CommunicatorInterface.PropertyList[this.Axis].EventSettings[eEventSetting.EventGap];
            }
            set
            {
                if (SendAndRecieveWrapped(CommandList.SetEventGap, value))
                {
                    CommunicatorInterface.PropertyList[this.Axis].SetEventSetting(eEventSetting.EventGap, value);
                }
            }
        }

        /// <summary>
        /// Select event function.
        /// </summary>
        /// <param name="selectEvent">Desired value. Item name of eParamValue is specified (ONCE, LINEAR, TABLE).</param>
        /// <returns>Return true if the command is successful, return false if failed.</returns>
        public bool SetEventSelect(int selectEvent)
        {
            // No range check is done here; any out-of-range selection is left to the controller to
            // reject, and then false is returned.
            if (!SendAndRecieveWrapped(CommandList.SelectEvent, selectEvent))
            {
                return false;
            }
            else
                return true;
        }

        /// <summary>
        /// Set beginning numbers of event table.
        /// </summary>
        /// <param name="eventTableBeginIndex">Desired value. Set the beginning numbers of event table in the range of 0 to 15.</param>
        /// <returns>Return true if the command is successful, return false if failed.</returns>
        public bool SetEventTableBeginIndex(int eventTableBeginIndex)
        {
            // The 0 to 15 range is not checked locally; an index outside it is sent as is and only
            // the controller's reply decides the result.
            if (!SendAndRecieveWrapped(CommandList.SetEventTableBegIdx, eventTableBeginIndex))
            {
                return false;
            }
            else
                return true;
        }

        /// <summary>
        /// Set ending numbers of event table.
        /// </summary>
        /// <param name="eventTableEndIndex"> Desired value. Set the ending numbers of event table in the range of 0 to 15.</param>
        /// <returns>Return true if the command is successful, return false if failed.</returns>
        public bool SetEventTableEndIndex(int eventTableEndIndex)
        {
            if (!SendAndRecieveWrapped(CommandList.SetEventTableEndIdx, eventTableEndIndex))
            {
                return false;
            }
            else
                return true;
        }

        /// <summary>
        /// Select use/unuse of event position specified in event table.
        /// </summary>
        /// <param name="tableIndex">Desired value. Set the specified number of event position in the range of 0 to 15. </param>
        /// <param name="eventSelect">Desired value. Item name of eParamValue is specified (OFF, ON).</param>
        /// <returns>Return true if the command is successful, return false if failed.</returns>
        public bool SetEventTableSelect(int tableIndex, int eventSelect)
        {
            // Both index and flag go in one command, so a single failed reply means neither is
            // applied; nothing is cached for table entries.
            if (!SendAndRecieveWrapped(CommandList.SetEventTableSelect, tableIndex, eventSelect))
            {
                return false;
            }
            else
                return true;
        }

        /// <summary>
        /// Specify specified position of event position specified in event table with number.
        /// </summary>
        /// <param name="tableIndex">Desired value. Set the specified number of event position in the range of 0 to 15.</param>
        /// <param name="position">Desired value. Set the counter value of the specified position.</param>
        /// <returns>Return true if the command is successful, return false if failed.</returns>
        public bool SetEventTableValue(int tableIndex, int position)
        {
            // Table positions are not cached, so there is no getter for them; the controller holds
            // the only copy.
            if (!SendAndRecieveWrapped(CommandList.SetEventTablePosition, tableIndex, position))
            {
                return false;
            }
            else
                return true;
        }

    }
}
