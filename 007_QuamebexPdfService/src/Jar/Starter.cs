using System.Diagnostics;

namespace Quamebex.PdfService.Jar
{
    using System;

    using NLog;

    using static System.Environment;

    /// <summary>
    /// Starts a <c>java/cmd</c> <see cref="Process"/>.
    /// </summary>
    public class Starter : IDisposable
    {
        private const int defaultPort = 50051;

        private const int defaultTimeout = 10;

        private static readonly Logger logger = LogManager.GetCurrentClassLogger();

        /// <summary>
        /// Replaced by the public constructor's argument; a null locator makes Start throw.
        /// </summary>
        private readonly Locator locator = new Locator();

        private Starter()
        {
        }

        /// <summary>
        /// Initializes a new instance of the <see cref="Starter"/> class.
        /// </summary>
        /// <param name="locator">
        /// The locator.
        /// </param>
        public Starter(Locator locator)
        {
            // Locate must already have been called on the locator, since Start only reads
            // PdfServiceJarPath.
            this.locator = locator;
        }

        /// <summary>
        /// Gets the port.
        /// </summary>
        /// <value>
        /// The port.
        /// </value>
        public int Port { get; private set; }

        /// <summary>
        /// Gets the timeout.
        /// </summary>
        /// <value>
        /// The timeout.
        /// </value>
        public int Timeout { get; private set; }

        /// <summary>
        /// Gets the process.
        /// </summary>
        /// <value>
        /// The process.
        /// </value>
        public Process Process { get; private set; }

        private void Log()
        {
            // Process stays null when an earlier step throws before it is assigned.
            if (this.Process is null)
            {
                return;
            }

            var message = $"Starting a process {this.Process.ProcessName} "
                + $"with id {this.Process.Id} and arguments:"
                + NewLine
                + this.Process.StartInfo.Arguments;
            logger.Error(message);
        }

        private void ReadOutput()
        {
            this.Process.OutputDataReceived += (sender, line) => logger.Info(line.Data);
            this.Process.ErrorDataReceived += (sender, line) => logger.Error(line.Data);
            this.Process.BeginOutputReadLine();
            this.Process.BeginErrorReadLine();
        }

        private void StartProcess(string pdfServiceJarPath, int port, int timeout)
        {
            // The jar path is quoted, so a path with spaces stays one argument.
            var args = $" -cp \"{pdfServiceJarPath}\""
                + $" com.so.pdfService.Main "
                + $" --port {port}"
                + $" --timeout {timeout}";

            // Only Windows and Unix are supported; on other platforms Port and Timeout keep their
            // previous values.
            if (PlatformID.Win32NT == OSVersion.Platform)
            {
                try
                {
                    this.Process = new Process();
                    this.Process.StartInfo.FileName = "cmd.exe";
                    this.Process.StartInfo.UseShellExecute = false;
                    // Both streams are redirected and read asynchronously once the process has
                    // started, so the pipe buffers do not fill.
                    this.Process.StartInfo.RedirectStandardOutput = true;
                    this.Process.StartInfo.RedirectStandardError = true;
                    // /C makes cmd run the java command and then exit.
                    this.Process.StartInfo.Arguments = "/C java " + args;

                    this.Process.Start();
                    this.Log();
                    this.ReadOutput();
                }
                catch (Exception e)
                {
                    logger.Error(e.Message);
                }
            }
            else if (PlatformID.Unix == OSVersion.Platform)
            {
                try
                {
                    this.Process = new Process();
                    this.Process.StartInfo.FileName = "/usr/bin/env";
                    this.Process.StartInfo.UseShellExecute = false;
                    this.Process.StartInfo.RedirectStandardOutput = true;
                    this.Process.StartInfo.RedirectStandardError = true;
                    // The whole java command is passed as one quoted sh argument so the shell
                    // resolves java on PATH.
                    this.Process.StartInfo.Arguments = "sh -c \"java " + args.Replace("\"", "\\\"") + "\"";

                    this.Process.Start();
                    this.Log();
                    this.ReadOutput();
                }
                catch (Exception e)
                {
                    logger.Error(e.Message);
                    // Output can only be read once the process has exited; a failed Start leaves
                    // HasExited throwing, and that exception is not caught.
                    if (this.Process?.HasExited is true)
                    {
                        logger.Error(this.Process.StandardOutput.ReadToEnd());
                        logger.Error(this.Process.StandardError.ReadToEnd());
                    }
                }
            }
            else
            {
                logger.Error("Windows and Unix only. Will not start.");
                return;
            }

            // Set even when the process failed to start, because the catch blocks swallow the
            // exception.
            this.Port = port;
            this.Timeout = timeout;
        }

        /// <summary>
        /// Starts the process for service.
        /// </summary>
        /// <param name="port">
        /// The port.
        /// </param>
        /// <param name="timeout">
        /// The timeout.
        /// </param>
        public void Start(int port = defaultPort, int timeout = defaultTimeout)
        {
            // A locator that was never located, or found nothing, leads to an early return and no
            // process.
            if (this.locator.PdfServiceJarPath is null)
            {
                logger.Error("The pdf-service jar could not be found.");
                return;
            }

            logger.Warn(this.locator.PdfServiceJarPath);
            this.StartProcess(this.locator.PdfServiceJarPath, port, timeout);
            // Flushes the log so start-up messages are written before the caller continues.
            LogManager.Flush();
        }

        /// <inheritdoc/>
        public void Dispose() => this.Process?.Dispose();
    }
}
