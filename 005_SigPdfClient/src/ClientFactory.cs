using System;
using System.Threading.Tasks;

namespace Sig.PdfClient
{
    // ReSharper disable once InconsistentNaming
    public static class ClientFactory
    {
        /// <summary>
        /// Provides a warm <see cref="IClient"/>.
        /// Consider switching to <see cref="BuildDefaultAsync()"/>.
        /// </summary>
        [Obsolete("Consider switching to BuildDefaultAsync.")]
        public static IClient BuildDefault()
        {
            // Blocks the calling thread until the connection task finishes. ConfigureAwait here
            // has no effect on Wait, and Result rethrows a fault wrapped in an AggregateException.
            var builder = Client.ConnectAsync(Connector.DefaultAddress, Client.DefaultPort);
            builder.ConfigureAwait(false);
            // Waiting synchronously on a thread with a synchronization context can deadlock if
            // ConnectAsync resumes on that context.
            builder.Wait();
            return builder.Result;
        }

        /// <summary>
        /// The service PDF service will be started on the requested port.
        /// If there is already a service available, starting a request is avoided.
        /// Clients are isolated (different sets of documents, but
        /// the service is shared.
        /// Pdf image rendering may take some time, not the service startup.
        /// Provides a warm <see cref="IClient"/>.
        /// Consider switching to <see cref="BuildDefaultAsync(int)"/>.
        /// </summary>
        [Obsolete("Consider switching to BuildDefaultAsync.")]
        public static IClient BuildDefault(int port)
        {
            // A null address is passed here, while the async overloads without a port use
            // Connector.DefaultAddress, so how the address is resolved is left to
            // Client.ConnectAsync.
            var builder = Client.ConnectAsync(null, port);
            builder.ConfigureAwait(false);
            builder.Wait();
            return builder.Result;
        }

        /// <summary>
        /// The service PDF service will be started on port 50051. Creates a <see cref="Task"/> to enable client tasks to be awaited.
        /// If there is already a service available, starting a request to the service is avoided.
        /// Clients are isolated (different sets of documents, but
        /// the service is shared.
        /// Starting the service (if needed) is non-blocking.
        /// </summary>
        public static async Task<IClient> BuildDefaultAsync() => await Client.ConnectAsync(Connector.DefaultAddress, Client.DefaultPort).NoSync();

        /// <summary>
        /// The service PDF service will be started on the requested port. Creates a <see cref="Task"/> to enable client tasks to be awaited.
        /// If there is already a service available, starting a request to the service is avoided.
        /// Clients are isolated (different sets of documents, but
        /// the service is shared.
        /// Starting the service (if needed) is non-blocking.
        /// </summary>
        public static async Task<IClient> BuildDefaultAsync(int port) => await Client.ConnectAsync(null, port).NoSync();
    }
}
