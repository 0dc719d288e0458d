/*
 * Exposes the Ci status, identity, supply voltages and temperatures of one module as read-only
 * views of CommunicatorInterface.PropertyList[Axis], and lets the sync definition and device type
 * be set. Each setter sends its command first and updates the cached setting only when
 * SendAndRecieveWrapped reports success, so the getters return the last value the controller
 * accepted. Connect and Disconnect each send one command and return its result.
 */
namespace RalleRio
{
    class CiIOModule : IOModule, ICiIOModule
    {
        public CiIOModule(AxisRef axis, CommunicatorInterface communicatorInterface) : base(axis, communicatorInterface) { }

        public int[] CiStatus
        {
            get
            {
                // A new seven-element array is built on every read, so index 0 holds CiStatus_1
                // and index 6 holds CiStatus_7.
                return new int[7]
                {
                    CommunicatorInterface.PropertyList[Axis].Statuses.CiStatus_1,
                    CommunicatorInterface.PropertyList[Axis].Statuses.CiStatus_2,
                    CommunicatorInterface.PropertyList[Axis].Statuses.CiStatus_3,
                    CommunicatorInterface.PropertyList[Axis].Statuses.CiStatus_4,
                    CommunicatorInterface.PropertyList[Axis].Statuses.CiStatus_5,
                    CommunicatorInterface.PropertyList[Axis].Statuses.CiStatus_6,
                    CommunicatorInterface.PropertyList[Axis].Statuses.CiStatus_7
                };
            }
        }

        public int[] CiIdentity
        {
            get
            {
                // Returns the array held in the settings entry directly, with no copy made here.
                return CommunicatorInterface.PropertyList[Axis].CiSlaveSettingsArray[eCiSlaveSetting.CiIdentity];
            }
        }

        public int VBus
        {
            get
            {
                return CommunicatorInterface.PropertyList[Axis].Statuses.VBus;
            }
        }

        public int VLogic
        {
            get
            {
                return CommunicatorInterface.PropertyList[Axis].Statuses.VLogic;
            }
        }

        public int PwrTemp
        {
            get
            {
                return CommunicatorInterface.PropertyList[Axis].Statuses.PwrTemp;
            }
        }

        public int MotorTemp
        {
            get
            {
                return CommunicatorInterface.PropertyList[Axis].Statuses.MotorTemp;
            }
        }

        
        public int CiSyncDef
        {
            get
            {
                return CommunicatorInterface.PropertyList[Axis].CiSlaveSettings[eCiSlaveSetting.CiSyncDef];
            }
            set
            {
                // On a failed send the cached value is left unchanged and no error is raised; a
                // property setter gives the caller no result to check.
                if (SendAndRecieveWrapped(CommandList.SetCiSyncDef, value))
                    CommunicatorInterface.PropertyList[Axis].SetCiSlavePropertySetting(eCiSlaveSetting.CiSyncDef, value);
            }
        }

        public int CiDeviceType
        {
            get
            {
                return CommunicatorInterface.PropertyList[Axis].CiSlaveSettings[eCiSlaveSetting.CiDeviceType];
            }
            set
            {
                // Same send-then-cache order as CiSyncDef.
                if (SendAndRecieveWrapped(CommandList.SetCiDeviceType, value))
                    CommunicatorInterface.PropertyList[Axis].SetCiSlavePropertySetting(eCiSlaveSetting.CiDeviceType, value);
            }
        }

        public bool Connect()
        {
            // Returns only whether the command went through; no cached state changes here.
            return SendAndRecieveWrapped(CommandList.CiConnect);
        }

        public bool Disconnect()
        {
            return SendAndRecieveWrapped(CommandList.CiDisconnect);
        }
    }
}
