// Stand-in of the game's server (not part of the game).
using System.Net.Sockets;
using Net;

namespace GameServer
{
    /// <summary>
    /// One client connection and the player logged in on it.
    /// </summary>
    public class Session
    {
        public PlayerData player;
        public readonly TcpClient tcpClient;
        public readonly NetworkStream stream;

        public Session(TcpClient tcpClient)
        {
            this.tcpClient = tcpClient;
            stream = tcpClient.GetStream();
        }

        /// <summary>
        /// Sends one message to this client (a reply, or a push from another player's request).
        /// </summary>
        public void Send(int msgId, object msg)
        {
            try
            {
                NetClient.WriteFrame(stream, msgId, msg);
            }
            catch (System.IO.IOException)
            {
                tcpClient.Close();
            }
        }
    }
}
