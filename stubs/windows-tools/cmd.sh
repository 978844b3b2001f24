#!/bin/sh
# Stand-in for the Windows shell cmd.exe; not the real shell.
# Only "/c <program> args..." is understood: a program whose name ends in PnPutil.exe (any case)
# is the PnPutil stand-in beside this file; any other program is started as named.
[ "$1" = "/c" ] || { echo "cmd stand-in: only /c is supported" >&2; exit 1; }
shift
program="$1"
shift
case "$(printf '%s' "$program" | tr 'A-Z' 'a-z')" in
  *pnputil.exe) exec "$(dirname "$(readlink -f "$0")")/PnPutil.exe" "$@" ;;
  *) exec "$program" "$@" ;;
esac
