// Stand-in for the PDF service: the gRPC server over TLS that 007_QuamebexPdfService starts as
// java -cp "<jar>" com.so.pdfService.Main --port <port> --timeout <seconds> --fileLog <level>.
package com.so.pdfService;

import io.grpc.Metadata;
import io.grpc.Server;
import io.grpc.ServerCall;
import io.grpc.ServerCallHandler;
import io.grpc.ServerInterceptors;
import io.grpc.netty.GrpcSslContexts;
import io.grpc.netty.NettyServerBuilder;
import io.netty.handler.ssl.SslContextBuilder;
import io.netty.handler.ssl.SslProvider;
import java.io.File;
import java.io.IOException;
import java.io.InputStream;
import java.net.InetAddress;
import java.net.InetSocketAddress;
import java.util.HashMap;
import java.util.Map;
import java.util.concurrent.TimeUnit;
import java.util.logging.FileHandler;
import java.util.logging.Handler;
import java.util.logging.Level;
import java.util.logging.Logger;
import java.util.logging.SimpleFormatter;

/**
 * Serves {@link PdfServiceImpl} on localhost with the certificate bundled in the jar, and exits on
 * Terminate, when the process that started it ends, or when no call came within {@code --timeout} seconds.
 */
public final class Main {
    static final Logger log = Logger.getLogger("com.so.pdfService");
    private static volatile boolean called;
    private static volatile boolean stop;
    private static Server server;

    public static void main(String[] args) throws Exception {
        System.setProperty("java.awt.headless", "true");
        Map<String, String> options = new HashMap<>();
        for (int i = 0; i + 1 < args.length; i += 2)
            options.put(args[i], args[i + 1]);
        int port = Integer.parseInt(options.getOrDefault("--port", "50051"));
        int timeout = Integer.parseInt(options.getOrDefault("--timeout", "30"));
        fileLog(Integer.parseInt(options.getOrDefault("--fileLog", "0")));

        // 007 may start it through a shell (sh -c "java ..."), which stays while it runs: the starter is above it.
        // Once the starter ends, the process just below it has another parent, even before the starter is waited for.
        ProcessHandle below = ProcessHandle.current();
        ProcessHandle starter = below.parent().orElse(below);
        while (starter.info().command().orElse("").matches(".*(sh|cmd\\.exe)") && starter.parent().isPresent()) {
            below = starter;
            starter = starter.parent().get();
        }
        long starterPid = starter.pid();
        long started = System.nanoTime();
        PdfServiceImpl service = new PdfServiceImpl();
        SslContextBuilder tls = SslContextBuilder.forServer(resource("ca-cert.pem"), resource("server-key.pem"));
        server = NettyServerBuilder
            .forAddress(new InetSocketAddress(InetAddress.getLoopbackAddress(), port))
            .sslContext(GrpcSslContexts.configure(tls, SslProvider.OPENSSL).build())
            .addService(ServerInterceptors.intercept(service, Main::track))
            .build()
            .start();
        log.info("Listening on port " + port);

        while (!stop && below.parent().map(p -> p.pid() == starterPid).orElse(false) && (called || timeout <= 0
                || System.nanoTime() - started <= TimeUnit.SECONDS.toNanos(timeout)))
            Thread.sleep(200);
        log.info(stop ? "Terminated." : "The starting process ended, or no call came in " + timeout + " s: shutting down.");
        server.shutdown().awaitTermination(2, TimeUnit.SECONDS);
        System.exit(0);
    }

    /** Stops listening at once and ends the service once the current replies are sent (Terminate). */
    static void stop() {
        server.shutdown();
        stop = true;
    }

    static InputStream resource(String name) {
        return Main.class.getResourceAsStream(name);
    }

    /** Notes that a call came, for the wait for the first call. */
    private static <Q, R> ServerCall.Listener<Q> track(ServerCall<Q, R> call, Metadata headers, ServerCallHandler<Q, R> next) {
        called = true;
        log.fine(call.getMethodDescriptor().getFullMethodName());
        return next.startCall(call, headers);
    }

    /** File log levels as 007 passes them: Off = 0, Info = 1, Debug = 2, Error = 7; the file is pdfService.log in the temp folder. */
    private static void fileLog(int level) throws IOException {
        Logger root = Logger.getLogger("");
        for (Handler handler : root.getHandlers())
            root.removeHandler(handler);
        Level threshold = level == 0 ? Level.OFF : level == 1 ? Level.INFO : level == 2 ? Level.FINE : Level.SEVERE;
        // Debug details are the service's own; the libraries (netty's frame dumps) stay at Info.
        root.setLevel(level == 2 ? Level.INFO : threshold);
        log.setLevel(threshold);
        if (level == 0)
            return;
        FileHandler file = new FileHandler(new File(System.getProperty("java.io.tmpdir"), "pdfService.log").getPath(), true);
        file.setFormatter(new SimpleFormatter());
        file.setLevel(threshold);
        root.addHandler(file);
    }
}
