#!/bin/bash
# Stand-in for the PDF service: builds pdfService-<version>-jar-with-dependencies.jar into [outdir]
# (default: stubs/pdfService/build), then checks that the jar starts and listens.
# Usage: stubs/pdfService/build.sh [outdir]   (the check uses port 50061, or PDF_SERVICE_CHECK_PORT)
# Needs the Debian packages (installed by .ci/run, not here):
#   openjdk-17-jdk-headless libpdfbox2-java libgrpc-java libnetty-java libnetty-tcnative-java
#   libnetty-tcnative-jni libperfmark-java libprotobuf-java libguava-java
#   libgeronimo-annotation-1.3-spec-java protobuf-compiler protobuf-compiler-grpc-java-plugin
set -euo pipefail
here=$(cd "$(dirname "$0")" && pwd)
out=$(mkdir -p "${1:-$here/build}" && cd "${1:-$here/build}" && pwd)
version=1.0.0
jar="$out/pdfService-$version-jar-with-dependencies.jar"
lib=/usr/share/java
runtime="grpc-api grpc-context grpc-core grpc-netty grpc-protobuf grpc-protobuf-lite grpc-stub protobuf guava
  perfmark-api netty-buffer netty-codec netty-codec-http netty-codec-http2 netty-codec-socks netty-common
  netty-handler netty-handler-proxy netty-resolver netty-transport netty-tcnative pdfbox2 fontbox2 commons-logging"

work=$(mktemp -d)
trap 'rm -rf "$work"' EXIT
mkdir -p "$work/java" "$work/classes/com/so/pdfService" "$work/classes/META-INF/native"

# Java code of the schema that 006_comso shares, generated here and never committed.
protoc --proto_path="$here/../../006_comso/src/PdfService" --java_out="$work/java" \
  --plugin=protoc-gen-grpc-java=/usr/bin/grpc_java_plugin --grpc-java_out="$work/java" pdfService.proto

classpath=$lib/geronimo-annotation-1.3-spec.jar
for name in $runtime; do classpath="$classpath:$lib/$name.jar"; done
javac -nowarn -encoding UTF-8 --release 17 -d "$work/classes" -cp "$classpath" \
  $(find "$work/java" "$here/src" -name '*.java')
cp "$here/ca-cert.pem" "$here/server-key.pem" "$here/print.sh" "$work/classes/com/so/pdfService/"

# Debian's netty has no JDK ALPN, so TLS runs on netty-tcnative, loaded from the jar under netty's name.
case $(uname -m) in aarch64) arch=aarch_64 ;; *) arch=$(uname -m) ;; esac
cp "$(ls /usr/lib/*/jni/libnetty-tcnative.so | head -n 1)" "$work/classes/META-INF/native/libnetty_tcnative_linux_$arch.so"

{
  echo "Main-Class: com.so.pdfService.Main"
  echo "Class-Path: "
  for name in $runtime; do echo "  file:$lib/$name.jar"; done
} > "$work/manifest"
rm -f "$jar"
jar --create --file "$jar" --manifest "$work/manifest" -C "$work/classes" .
echo "Built $jar"

# Smoke check: started as 007's StartInfo starts it, the service must listen.
port=${PDF_SERVICE_CHECK_PORT:-50061}
java -cp "$jar" com.so.pdfService.Main --port "$port" --timeout 30 --fileLog 0 &
pid=$!
for _ in $(seq 100); do
  if (exec 3<>"/dev/tcp/127.0.0.1/$port") 2>/dev/null; then
    kill "$pid"; wait "$pid" 2>/dev/null || true
    echo "The service started and listened on port $port."
    exit 0
  fi
  kill -0 "$pid" 2>/dev/null || break
  sleep 0.2
done
kill "$pid" 2>/dev/null || true
echo "The service did not listen on port $port." >&2
exit 1
