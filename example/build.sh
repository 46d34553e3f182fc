#!/usr/bin/env bash
# Builds the example host against nethost from the .NET SDK's host pack for this machine.
set -euo pipefail
here=$(cd "$(dirname "$0")" && pwd)
case "$(uname -m)" in
  x86_64) rid=linux-x64 ;;
  aarch64) rid=linux-arm64 ;;
  *) echo "unsupported machine $(uname -m)" >&2; exit 1 ;;
esac
root=$(dirname "$(readlink -f "$(command -v dotnet)")")
native=$(ls -d "$root"/packs/Microsoft.NETCore.App.Host.$rid/*/runtimes/$rid/native | sort -V | tail -n 1)
gcc -O2 -o "$here/host" "$here/host.c" -I"$native" -L"$native" -lnethost -ldl -Wl,-rpath,"$native"
