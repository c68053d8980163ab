/*
 * Sets up .NET Remoting on the client side, so that creating a WalutownikRemoteObject gives a
 * proxy to an object served over TCP on the local machine.
 */
using System;

namespace Infra.Typy
{
    public partial class WalutownikRemoteObject : MarshalByRefObject, IWalutownik
    {
        /// <summary>
        /// Call once per process: registering a second default TcpChannel throws.
        /// </summary>
        public static void Init()
        {
            System.Runtime.Remoting.Channels.Tcp.TcpChannel chan =
                new System.Runtime.Remoting.Channels.Tcp.TcpChannel();
            System.Runtime.Remoting.Channels.ChannelServices.RegisterChannel(chan, false);

            System.Runtime.Remoting.WellKnownClientTypeEntry entry =
                new System.Runtime.Remoting.WellKnownClientTypeEntry(typeof(WalutownikRemoteObject), "tcp://127.0.0.1:3843/RemoteWalutownik");
            System.Runtime.Remoting.RemotingConfiguration.RegisterWellKnownClientType(entry);
        }
    }
}
