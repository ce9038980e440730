#!/bin/sh
# Sets up the stand-in printer the program prints to on this kind of machine: CUPS with Debian's PDF
# printer, as the queue "PDF", made the default. Printed pages land as PDF files in ~/PDF a moment
# after each job. Run as root (it installs packages and starts the CUPS daemon).
set -e
export DEBIAN_FRONTEND=noninteractive
apt-get update
apt-get install -y cups printer-driver-cups-pdf poppler-utils
if ! pgrep -x cupsd >/dev/null; then
	/usr/sbin/cupsd
fi
# cupsd needs a moment before it takes requests.
for i in 1 2 3 4 5 6 7 8 9 10; do
	lpstat -r >/dev/null 2>&1 && break
	sleep 1
done
lpadmin -p PDF -E -v cups-pdf:/ -m lsb/usr/cups-pdf/CUPS-PDF_opt.ppd
lpadmin -d PDF
# The folder the PDF printer writes to, there before the first job.
mkdir -p "$HOME/PDF"
lpstat -p -d
