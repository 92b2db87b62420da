// Plain stand-in for Brivelin.CyUtil.IO's named pipe (not rebuilt): carries text over
// System.IO.Pipes (on Linux Mono makes the pipe a Unix socket). Written for this project from the
// callers in Brivelin.CyApp.
using System;
using System.IO;
using System.IO.Pipes;
using System.Text;

namespace Brivelin.CyUtil.IO
{
    /// <summary>
    /// One end of a named pipe. A message is UTF-8 text; the client sends one message per
    /// connection and closes its end, and the server's Receive returns it.
    /// </summary>
    public class ManagedPipe : IDisposable
    {
        public enum ManagedPipeType
        {
            ServerType,
            ClientType
        }

        public enum BlockingMode
        {
            Blocking,
            NonBlocking
        }

        private readonly string name;
        private readonly ManagedPipeType type;
        private readonly BlockingMode mode;
        private readonly int bufferSize;
        private PipeStream stream;

        public ManagedPipe(string name, ManagedPipeType type, BlockingMode mode, int bufferSize)
        {
            this.name = name;
            this.type = type;
            this.mode = mode;
            this.bufferSize = bufferSize;
        }

        /// <summary>
        /// Creates the server's pipe, or connects the client (waiting up to 5 s).
        /// </summary>
        public void Open()
        {
            if (type == ManagedPipeType.ServerType)
            {
                PipeOptions options = mode == BlockingMode.Blocking ? PipeOptions.None : PipeOptions.Asynchronous;
                stream = new NamedPipeServerStream(name, PipeDirection.InOut, 1, PipeTransmissionMode.Byte, options, bufferSize, bufferSize);
            }
            else
            {
                NamedPipeClientStream client = new NamedPipeClientStream(".", name, PipeDirection.InOut);
                client.Connect(5000);
                stream = client;
            }
        }

        /// <summary>
        /// Server: waits until a client connects.
        /// </summary>
        public void WaitForClientToConnect()
        {
            Server.WaitForConnection();
        }

        /// <summary>
        /// Server: the text the connected client sent, read until the client closed its end.
        /// </summary>
        public string Receive()
        {
            MemoryStream received = new MemoryStream();
            byte[] buffer = new byte[bufferSize];
            int count;
            while ((count = stream.Read(buffer, 0, buffer.Length)) > 0)
                received.Write(buffer, 0, count);
            return Encoding.UTF8.GetString(received.ToArray());
        }

        /// <summary>
        /// Client: sends the text (then Close ends the message).
        /// </summary>
        public void Send(string text)
        {
            byte[] bytes = Encoding.UTF8.GetBytes(text ?? string.Empty);
            stream.Write(bytes, 0, bytes.Length);
            stream.Flush();
        }

        /// <summary>
        /// Server: ends the connection so that the next client can connect.
        /// </summary>
        public void DisconnectClient()
        {
            Server.Disconnect();
        }

        public void Close()
        {
            if (stream != null)
                stream.Dispose();
            stream = null;
        }

        public void Dispose()
        {
            Close();
        }

        private NamedPipeServerStream Server
        {
            get
            {
                NamedPipeServerStream server = stream as NamedPipeServerStream;
                if (server == null)
                    throw new InvalidOperationException("The pipe '" + name + "' is not an open server.");
                return server;
            }
        }
    }
}
