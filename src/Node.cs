/*
 * Base for devices addressed by an AxisRef that exchange commands with a controller through a
 * CommunicatorInterface. Every send overload funnels into one of two core methods. Each core
 * method pushes a QueuePushData carrying this node's axis, the command and the arguments, then
 * copies back the command string and the integer and string replies. On failure it records the
 * command and error string in the node's Error and returns Error.Set's result. Refresh uses the
 * node's runtime type and per-axis flags to request full settings as internal commands, and
 * AllStatUpdate picks a status command by product type.
 */
using System;
using AAComm.Shared;

namespace RalleRio
{
    public abstract class Node : INode
    {
        /// <summary>
        /// Supplied by the constructor; it provides the property list, product identity and send
        /// timeout that the methods here read.
        /// </summary>
        protected CommunicatorInterface CommunicatorInterface;
        internal virtual void Refresh()
        {
			 // Nothing is requested unless the communicator reports that axis properties were
			 // updated from the controller. The type checks below are not chained with else, so a
			 // node matching several types issues every matching request.
			 if(CommunicatorInterface.AxisInternalPropertyUpdatedFromController)
				{
					if(this is SingleAxis)
					{
						// Each flag is read from PropertyList at this node's axis, and each true
						// flag triggers its own request. The return values are ignored, so a
						// failed request shows only in Error.
						if (CommunicatorInterface.PropertyList[this.Axis].SARefreshRequired)
							this.SendAndRecieveWrappedCustom(CommandList.GetAllSettingsSingleAxis, CommandType.Internal);
						if (CommunicatorInterface.PropertyList[this.Axis].EventRefreshRequired)
							this.SendAndRecieveWrappedCustom(CommandList.GetAllSettingsAxisEvent, CommandType.Internal);
						if (CommunicatorInterface.PropertyList[this.Axis].ForceCurrentParametersRefreshRequired)
							this.SendAndRecieveWrappedCustom(CommandList.GetAlllSettingsAxisForceCurrent, CommandType.Internal);
						if (CommunicatorInterface.PropertyList[this.Axis].UserPWMRefreshRequired)
							this.SendAndRecieveWrappedCustom(CommandList.GetAllSettingUserPWM, CommandType.Internal);
						if (CommunicatorInterface.PropertyList[this.Axis].ErrMapRefreshRequired)
							this.SendAndRecieveWrappedCustom(CommandList.GetAllSettingErrMap, CommandType.Internal);
					}
					if (this is IOModule)
					{
						// Inside the IOModule branch, CiIOModule nodes get the CiMaster digital
						// and analog requests, and every other IOModule gets the AG300 pair.
						if(this is CiIOModule)
						{
							if (CommunicatorInterface.PropertyList[this.Axis].IORefreshRequired)
							{
								this.SendAndRecieveWrappedCustom(CommandList.GetAllSettingsDIOCiMaster, CommandType.Internal);
								this.SendAndRecieveWrappedCustom(CommandList.GetAllSettingsAIOCiMaster, CommandType.Internal);
							}
						}
						else
						{
							if (CommunicatorInterface.PropertyList[this.Axis].IORefreshRequired)
							{
								this.SendAndRecieveWrappedCustom(CommandList.GetAllSettingsDIOAG300, CommandType.Internal);
								this.SendAndRecieveWrappedCustom(CommandList.GetAllSettingsAIOAG300, CommandType.Internal);
							}
						}
					}
					if (this is GroupAxis)
						if (CommunicatorInterface.PropertyList[this.Axis].GroupRefreshRequired)
							this.SendAndRecieveWrappedCustom(CommandList.GetAllSettingsGroupAG300, CommandType.Internal);
					// Unlike the other cases, ICiSlave nodes are queried on every refresh with no
					// per-axis flag.
					if (this is ICiSlave)
						this.SendAndRecieveWrappedCustom(CommandList.GetAllSettingsCiSlave, CommandType.Internal);
				}
        }
        public AxisRef Axis { get; private set; }
        internal Error Error { get; }
        public int ErrorCode { get => (int)Error.Code; }
        public string ErrorMessage { get => Error.Message; }
        internal Node(AxisRef axis, CommunicatorInterface communicatorInterface)
        {
			CommunicatorInterface = communicatorInterface;
			Axis = axis;
			// Created here, so ErrorCode and ErrorMessage can be read before any command has been
			// sent.
			Error = new Error();
		}
        /// <summary>
        /// The shorter overloads discard the outputs they don't expose. The plain ones always send
        /// as External, while the Custom ones let the caller choose the command type.
        /// </summary>
        internal bool SendAndRecieveWrapped(CommandList cmd, params Object[] inputArgs)
        {
			return SendAndRecieveWrapped(cmd, out _, out _, out _, inputArgs);
		}
        internal bool SendAndRecieveWrappedCustom(CommandList cmd, CommandType cmdType, params Object[] inputArgs)
        {
			return SendAndRecieveWrappedCustom(cmd, out _, out _, out _, cmdType, inputArgs);
		}
        internal bool SendAndRecieveWrappedCustom(CommandList cmd, out string cmdString, out string replyString, CommandType cmdType, params Object[] inputArgs)
        {
			return SendAndRecieveWrappedCustom(cmd, out cmdString, out _, out replyString, cmdType, inputArgs);
		}
        internal bool SendAndRecieveWrapped(CommandList cmd, out int reply, params Object[] inputArgs)
        {
			return SendAndRecieveWrapped(cmd, out _, out reply, out _, inputArgs);
		}
        internal bool SendAndRecieveWrapped(CommandList cmd, out string reply, params Object[] inputArgs)
        {
			return SendAndRecieveWrapped(cmd, out _, out _, out reply, inputArgs);
		}
        internal bool SendAndRecieveWrapped(CommandList cmd, out string cmdString, out int replyInt, out string replyString, params Object[] inputArgs)
        {
			QueuePopData popData;
			string cmd_string;
			bool sendSuccess = CommunicatorInterface.SendAndRecieve(new QueuePushData()
			{
				Axis = Axis,
				MsgCommand = cmd,
				Value = inputArgs
			}, out popData, out cmd_string, CommandType.External);
			
			// Even on failure the outputs are filled from popData, so callers still see whatever
			// reply the communicator returned.
			if (!sendSuccess)
			{
				replyInt = popData.Value;
				replyString = popData.ValueString;
				cmdString = cmd_string;
				return Error.Set(cmd, popData.ErrorString);
			}
			replyInt = popData.Value;
			replyString = popData.ValueString;
			cmdString = cmd_string;
			return true;
		}
        /// <summary>
        /// Same flow as the External version, but with the command type chosen by the caller;
        /// Refresh passes Internal.
        /// </summary>
        internal bool SendAndRecieveWrappedCustom(CommandList cmd, out string cmdString, out int replyInt, out string replyString, CommandType cmdType = CommandType.External, params Object[] inputArgs)
        {
			string cmd_string;
			QueuePopData popData;
			bool sendSuccess = CommunicatorInterface.SendAndRecieve(new QueuePushData()
			{
				Axis = Axis,
				MsgCommand = cmd,
				Value = inputArgs
			}, out popData, out cmd_string, cmdType);
			if (!sendSuccess)
			{
				cmdString = cmd_string;
				replyInt = popData.Value;
				replyString = popData.ValueString;
				return Error.Set(cmd, popData.ErrorString);
			}
			cmdString = cmd_string;
			replyInt = popData.Value;
			replyString = popData.ValueString;
			return true;
		}
        public bool AllStatUpdate()
        {
			// The product type selects the status command. AGC30X and AGD155 share a command with
			// their BetaUS variants. Each branch passes U255Max as the single argument.
			if (CommunicatorInterface.CommApi.IdentityContainer.ProductType 
											== (int)ProductTypeValues.AGC30X || 
				CommunicatorInterface.CommApi.IdentityContainer.ProductType == 
											(int)ProductTypeValues.AGC30XBetaUS)
			{
				return SendAndRecieveWrapped(CommandList.GetAllAxisStatAGC30X, (int)UInt8Values.U255Max);
			}
			else if (CommunicatorInterface.CommApi.IdentityContainer.ProductType == 
											(int)ProductTypeValues.AGD155 || 
				CommunicatorInterface.CommApi.IdentityContainer.ProductType == 
											(int)ProductTypeValues.AGD155BetaUS)
			{
				return SendAndRecieveWrapped(CommandList.GetAllAxisStatAGD155, (int)UInt8Values.U255Max);
			}
			else if (CommunicatorInterface.CommApi.IdentityContainer.ProductType == 
											(int)ProductTypeValues.AGM400)
			{
				return SendAndRecieveWrapped(CommandList.GetAllAxisStatAGM400, (int)UInt8Values.U255Max);
			}
			else if (CommunicatorInterface.CommApi.IdentityContainer.ProductType == 
											(int)ProductTypeValues.AGM800)
			{
				return SendAndRecieveWrapped(CommandList.GetAllAxisStatAGM800, (int)UInt8Values.U255Max);
			}
			// Any other product type sends nothing and returns false without setting Error.
			return false;
		}
        public void SetTimeOutForSending(int ms)
        {
            // The value is set on the communicator object rather than on the node, so any other
            // holder of that object sees it too.
            CommunicatorInterface.TimeoutMsForSending = ms;
        }
    }
}
