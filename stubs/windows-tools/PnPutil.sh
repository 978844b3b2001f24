#!/bin/sh
# Stand-in for the Windows tool PnPutil.exe (driver store); not the real tool.
# It keeps its driver store in the folder $PNPUTIL_STORE (default: $TMPDIR/pnputil-store).
#   /add-driver <inf> [/subdirs] [/install]  copies the .inf into the store
#   /enum-drivers                            lists the stored packages by file name
store="${PNPUTIL_STORE:-${TMPDIR:-/tmp}/pnputil-store}"
mkdir -p "$store"
case "$1" in
  /add-driver)
    inf=$(printf '%s' "$2" | tr '\\' '/')
    if [ ! -f "$inf" ]; then
      printf "Adding driver package failed: %s: the system cannot find the file specified.\n" "$2" >&2
      exit 2
    fi
    name=$(basename "$inf" | tr 'A-Z' 'a-z')
    cp "$inf" "$store/$name"
    printf "Driver package added successfully: %s (%s)\n" "$name" "$*"
    ;;
  /enum-drivers)
    echo "Microsoft PnP Utility"
    for f in "$store"/*.inf; do
      [ -f "$f" ] && printf 'Published Name: %s\nOriginal Name: %s\n\n' "$(basename "$f")" "$(basename "$f")"
    done
    ;;
  *)
    echo "Unknown command: $*" >&2
    exit 1
    ;;
esac
exit 0
