#!/usr/bin/env bash
# Stands in for the shop's Windows printers: a CUPS queue "PDF" (Debian's cups and printer-driver-cups-pdf)
# made the default printer, so the receipts and the slips the program prints land as PDF files in
# /var/spool/cups-pdf/ANONYMOUS. Starts cupsd when it is not running. Run as root.
set -u
out=/var/spool/cups-pdf/ANONYMOUS
sed -i "s|^Out .*|Out $out|" /etc/cups/cups-pdf.conf
mkdir -p "$out"
lpstat -r 2>/dev/null | grep -q "is running" || cupsd
for i in $(seq 50); do lpstat -r 2>/dev/null | grep -q "is running" && break; sleep 0.1; done
lpstat -p PDF >/dev/null 2>&1 || lpadmin -p PDF -E -v cups-pdf:/ -P /usr/share/ppd/cups-pdf/CUPS-PDF_opt.ppd
lpadmin -d PDF
