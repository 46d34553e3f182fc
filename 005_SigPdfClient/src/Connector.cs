/*
 * Launches the PDF service as a separate process and probes whether a TCP listener answers on a
 * local port. StartService looks up process start info for a port and shutdown timeout. It starts
 * the process if the info is found and only logs when it isn't. IsSocketConnectable is a separate
 * check that callers can run to see whether a service is already listening.
 */
using LanguageExt;
using NLog;
using System;
using System.Diagnostics;
using System.Net.Sockets;
using System.Threading.Tasks;

namespace Sig.PdfClient
{
    /// <summary>
    /// Starts the service in a separate process.
    /// Checks whether the local service socket can be connected.
    /// </summary>
    internal static class Connector
    {
        private static readonly Logger logger = LogManager.GetCurrentClassLogger();
        internal const string DefaultAddress = "localhost";
        private const int serviceShutdownTimeout = 30;// seconds
        private const int connectionTimeout = 3000;// ms

        internal static void StartService(int port)
        {
            StartService(port, serviceShutdownTimeout);
        }

        private static void EnableHttp2Unencrypted()// For CoreCLR
        {
            AppContext.SetSwitch("System.Net.Http.SocketsHttpHandler.Http2UnencryptedSupport", true);
        }

        private static void StartService(int port, int timeout)
        {
            // Get yields an optional start info. When present, it is wrapped in a new Process and
            // started; otherwise NotFound logs an error. The discard drops the resulting value.
            _ = Quamebex.PdfService.Jar.StartInfo.Get(port, timeout)
                .Map(startInfo => new Process {StartInfo = startInfo})
                .Do(Start)
                .IfNone(NotFound);
        }

        private static void NotFound()
        {
            logger.Error("Could not find pdfService-<version>-jar-with-dependencies.jar");
        }

        /// <summary>
        /// Start failures are logged and swallowed, so a launch problem shows only in the log,
        /// never as an exception to the caller.
        /// </summary>
        private static void Start(Process process)
        {
            try
            {
                logger.Warn("Starting PDF service" + NewLine + process.StartInfo.FileName + NewLine + process.StartInfo.Arguments);
                process.Start();
            }
            catch (Exception e)
            {
                logger.Error(e);
            }
        }

        private static string NewLine => Environment.NewLine;

        /// <summary>
        /// Returns true only when the TCP connect succeeds. Any SocketException yields false, and
        /// only a refused connection is logged.
        /// </summary>
        internal static async Task<bool> IsSocketConnectable(string address, int port, int timeout_ms)
        {
            var running = false;
            using var socket = new Socket(System.Net.Sockets.AddressFamily.InterNetwork, System.Net.Sockets.SocketType.Stream, System.Net.Sockets.ProtocolType.Tcp)
            {
                SendTimeout = timeout_ms, ReceiveTimeout = timeout_ms
            };
            try
            {
                await socket.ConnectAsync(address, port).NoSync();
                logger.Info("Local service socket seems to be listening at port {port}.", port);
                running = true;
            }
            catch (SocketException x)
            {
                // Socket connect logging
                if (x.SocketErrorCode == SocketError.ConnectionRefused)
                {
                    logger.Error("Could not connect with local service socket expected at port {port}.", port);
                }
            }
            finally
            {
                socket.Close();
            }

            return running;
        }
    }
}
