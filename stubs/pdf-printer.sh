#!/bin/bash
# Stand-in for a printer: Debian's CUPS with the cups-pdf virtual printer, which writes each
# printed job as a PDF (by default into ~/PDF of the printing user). Safe to run again.
set -e
if ! command -v cupsd >/dev/null || [ ! -d /usr/share/ppd/cups-pdf ]; then
    apt-get update
    DEBIAN_FRONTEND=noninteractive apt-get install -y cups printer-driver-cups-pdf
fi
running() { lpstat -r 2>/dev/null | grep -q 'scheduler is running'; }
running || cupsd
for i in $(seq 30); do running && break; sleep 1; done
lpadmin -p PDF -v cups-pdf:/ -E -P /usr/share/ppd/cups-pdf/CUPS-PDF_opt.ppd
lpoptions -d PDF >/dev/null
