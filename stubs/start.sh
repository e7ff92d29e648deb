#!/bin/sh
# Starts PELBEZA Token under Mono with its stand-ins: the PKCS#11 stand-in hands on to SoftHSM2, whose
# token store is $PELBEZA_STORE (default ~/.pelbeza-token), and the PC/SC stand-in's reader holds the
# card that $PELBEZA_CARD names (default stubs/card.txt; set it empty for an empty reader).
set -e
here=$(cd "$(dirname "$0")" && pwd)
store=${PELBEZA_STORE:-$HOME/.pelbeza-token}
exe=$here/../src/bin/Debug/net48/PELBEZA-Token.exe

mkdir -p "$store/tokens"
if [ ! -f "$store/softhsm2.conf" ]; then
    printf 'directories.tokendir = %s/tokens\nobjectstore.backend = file\nlog.level = ERROR\n' "$store" > "$store/softhsm2.conf"
fi
export SOFTHSM2_CONF="$store/softhsm2.conf"
# Tokens come from their maker initialized.
if [ -z "$(ls -A "$store/tokens")" ]; then
    softhsm2-util --init-token --free --label "PELBEZA" --so-pin 12345678 --pin 1234 > /dev/null
fi
export PELBEZA_CARD="${PELBEZA_CARD-$here/card.txt}"

[ -f "$exe" ] || dotnet build "$here/../src" -nologo -v q
cd "$(dirname "$exe")"
exec mono PELBEZA-Token.exe "$@"
