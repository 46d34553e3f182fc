#!/bin/sh
# Stand-in for the PDF service's print helper (the path PrintPath answers): the printer is the folder
# that the environment variable PDF_PRINT_DIR names, and printing copies the document into it.
# Called as: <helper> -p "<pdf>" [--dialog false] [--service "<name>"]; the only service is "Print folder".
doc= service=
while [ $# -gt 1 ]; do
  case $1 in
    -p) doc=$2 ;;
    --service) service=$2 ;;
  esac
  shift 2
done
if [ -z "$PDF_PRINT_DIR" ]; then echo "No printer: PDF_PRINT_DIR is not set." >&2; exit 2; fi
if [ -n "$service" ] && [ "$service" != "Print folder" ]; then echo "Unknown print service: $service" >&2; exit 3; fi
mkdir -p "$PDF_PRINT_DIR" && cp "$doc" "$PDF_PRINT_DIR/"
