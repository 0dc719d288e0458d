// Stand-in for the outside AAComm library (not the maker's code): the connection object the
// RalleRio library talks through. Behind it is SimulatedController, an in-process device per
// address listed in the AACOMM_DEVICES setting. See README.md, "The AAComm stand-in".
using AAComm.Shared;

namespace AAComm
{
    public class CommAPI
    {
        private SimulatedController device;

        public IdentityContainer IdentityContainer { get; private set; } = new IdentityContainer();

        public MessagesContainer MessagesContainer { get; private set; } = new MessagesContainer();

        public bool IsConnected => device != null;

        /// <summary>There is no server process in the stand-in; the devices live in this process.</summary>
        public static void StartAACommServer(string args) { }

        public void CloseAACommServer(bool force) => Disconnect();

        public bool TestConnection(ConnectionData connectionData, bool force) => SimulatedController.Find(connectionData.Address) != null;

        public ConnectResult Connect(ConnectionData connectionData, bool force)
        {
            SimulatedController found = SimulatedController.Find(connectionData.Address);
            if (found == null)
                return ConnectResult.NoDeviceAtAddress;
            if (device != null && !force)
                return ConnectResult.AlreadyConnected2;
            device = found;
            IdentityContainer = found.Identity;
            MessagesContainer = found.Messages;
            return ConnectResult.NoError;
        }

        public void Disconnect()
        {
            device = null;
            IdentityContainer = new IdentityContainer();
        }

        public AACommReply SendReceive(AACommMessage message)
        {
            SimulatedController target = device;
            return new AACommReply { MsgReceived = target == null ? "ERR not connected" : target.Receive(message.Text, message.Type) };
        }
    }
}
