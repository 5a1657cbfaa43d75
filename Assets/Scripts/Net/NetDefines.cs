/*
 * Network contracts: a socket that connects, sends byte ranges and stops, and a handler that it
 * reports connect, send and receive results to, each with a SocketError.
 */
using System.Net.Sockets;

namespace Net
{
    public enum ErrorType
    {
        NONE = 0,
        ERROR = 1,
    }

    public interface INetSocket
    {
        void Connect(INetSocketHandler netHandler, string ip, int port);
        bool IsConnected();
        /// <summary>
        /// Sends length bytes starting at offset.
        /// </summary>
        void Send(byte[] msgBytes, int offset, int length);
        void Stop();
    }

    public interface INetSocketHandler
    {
        void OnDataReceived(byte[] bytes, int offset, int length, SocketError socketError);
        void OnDataSend(SocketError socketError);
        void OnConnect(SocketError socketError);
    }

    public enum NetEventType
    {
        CONNECT = 0,
        DATA_RECEIVE = 1,
        DIS_CONNECT = 2,
    }
}
