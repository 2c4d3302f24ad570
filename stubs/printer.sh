#!/usr/bin/env bash
# Stand-in for the printer: no code of its own. It sets up CUPS with its PDF printer (see
# the README): installs the Debian packages when missing, starts cupsd without systemd
# (its PID kept in a file) and makes the default queue "PDF", which writes each job as a PDF
# into the output folder. Running it again changes nothing that is already in place.
# Usage: printer.sh [OUT]   (as root)
#   OUT            output folder for the PDFs (or env CUPS_PDF_OUT; default /tmp/cups-pdf)
#   CUPSD_PIDFILE  where the PID of cupsd is kept (default /tmp/cupsd.pid); stop: kill "$(cat it)"
#   CUPSD_LOG      cupsd's output (default /tmp/cupsd.log)
set -euo pipefail
OUT="${1:-${CUPS_PDF_OUT:-/tmp/cups-pdf}}"
PIDFILE="${CUPSD_PIDFILE:-/tmp/cupsd.pid}"
LOG="${CUPSD_LOG:-/tmp/cupsd.log}"
PKGS="libgdiplus cups printer-driver-cups-pdf poppler-utils"

missing=""
for p in $PKGS; do
  dpkg-query -W -f='${Status}' "$p" 2>/dev/null | grep -q "ok installed" || missing="$missing $p"
done
if [ -n "$missing" ]; then
  # apt's "policy-rc.d denied", "CUPS failed to reload" and "Skipped automated creation of the
  # PDF queue" are expected here.
  apt-get update -qq
  DEBIAN_FRONTEND=noninteractive apt-get install -y -qq $missing
fi

mkdir -p /run/cups "$OUT"
sed -i "s|^Out .*|Out $OUT|" /etc/cups/cups-pdf.conf

if ! lpstat -r 2>/dev/null | grep -qx "scheduler is running"; then
  setsid /usr/sbin/cupsd -f </dev/null >"$LOG" 2>&1 &
  echo $! >"$PIDFILE"
  for _ in $(seq 300); do
    lpstat -r 2>/dev/null | grep -qx "scheduler is running" && break
    sleep 0.1
  done
fi
lpstat -r | grep -qx "scheduler is running" || { echo "cupsd did not start, see $LOG" >&2; exit 1; }

# "drivers are deprecated" is harmless.
lpadmin -p PDF -E -v cups-pdf:/ -P /usr/share/ppd/cups-pdf/CUPS-PDF_opt.ppd 2>/dev/null
lpadmin -d PDF
echo "printer PDF ready, PDFs go to $OUT (cupsd PID $(cat "$PIDFILE" 2>/dev/null || echo '?'))"
