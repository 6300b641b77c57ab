/*
 * Listens for OSC messages on a UDP port, passes each decoded one to OnMessage, and sends OSC
 * messages to a given host and port. Start opens the socket and runs the receive loop on a
 * background thread; Stop closes the socket, which makes the pending Receive throw and so ends
 * that loop.
 */
using System;
using System.Net;
using System.Net.Sockets;
using System.Threading;
using Rug.Osc;

namespace VMC_Websocket_OBS
{
    /// <summary>
    /// OSC over UDP: listens on a port and hands each message to OnMessage, and sends messages.
    /// </summary>
    public class VMC
    {
        private UdpClient udp;

        public Action<OscMessage> OnMessage;

        public void Start(int port)
        {
            var client = new UdpClient(port);
            udp = client;
            // A background thread does not keep the process alive after the main thread ends.
            new Thread(() => Receive(client)) { IsBackground = true }.Start();
        }

        public void Stop()
        {
            udp?.Close();
            udp = null;
        }

        public bool isConnected()
        {
            return udp != null;
        }

        /// <summary>
        /// Sends from the listening socket when there is one, else from localPort.
        /// </summary>
        public void SendMessage(OscMessage message, string ip, int port, int localPort)
        {
            byte[] data = message.ToByteArray();
            if (udp != null)
            {
                udp.Send(data, data.Length, ip, port);
                return;
            }
            // With no listening socket, a UdpClient bound to localPort is made for this one send
            // and disposed after it.
            using (var client = new UdpClient(localPort))
            {
                client.Send(data, data.Length, ip, port);
            }
        }

        private void Receive(UdpClient client)
        {
            var remote = new IPEndPoint(IPAddress.Any, 0);
            while (true)
            {
                byte[] data;
                try
                {
                    data = client.Receive(ref remote);
                }
                catch (Exception)
                {
                    // Any receive error ends the thread; this is the way Stop ends it.
                    return;
                }
                try
                {
                    // OnMessage runs on the receive thread; packets that OscMessage.Read rejects
                    // with FormatException are skipped and the loop goes on.
                    OnMessage?.Invoke(OscMessage.Read(data, data.Length));
                }
                catch (FormatException)
                {
                }
            }
        }
    }
}
