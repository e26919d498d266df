#!/bin/bash
# Runs 003_SetupSupport's installer (SetupSupport.Installer) in its host, Mono's installutil.exe,
# under Xvfb, and answers its dialogs with xdotool as a person would.
# Needs the Debian packages mono-complete, xvfb, xauth, xdotool and gcc (for stubs/Kernel32Ini).
# 1. Commit: imports an old installation folder into a new one (files, Tws.ini keys, backups).
# 2. Rollback: Commit fails (the new installation has no "Master files" folder), the error is
#    shown and the installer rolls back.
set -u
HERE=$(cd "$(dirname "$0")" && pwd)
REPO=$(cd "$HERE/../.." && pwd)
# Lower case only: Mono's InstallContext lower-cases parameter values, TARGETDIR included.
WORK=/tmp/setupsupport-test-$$
rm -rf "$WORK"; mkdir -p "$WORK"
trap 'rm -rf "$WORK"' EXIT
PASSED=0
FAILED=0

dotnet build "$REPO/003_SetupSupport/SetupSupport.csproj" -o "$WORK/bin" >"$WORK/build.log" 2>&1 \
    || { cat "$WORK/build.log"; echo "0 passed, 2 failed"; exit 1; }

check() {  # check DESCRIPTION COMMAND...
    if "${@:2}"; then return 0; fi
    echo "  FAILED: $1"; OK=0
}

ini_value() {  # ini_value FILE SECTION KEY
    awk -F= -v s="[$2]" -v k="$3" '/^\[/{ins=($0==s)} ins && $1==k {print $2}' "$1" | tr -d '\r'
}

# Old installation, in the folder the dialog offers: ~/Desktop.
make_old() {
    local old="$1/home/Desktop/OldBolt"
    mkdir -p "$old/Profile" "$old/Sub Systems"
    printf '[Download Settings]\nBOLTPROCURVER=0110\nLastDownload=20240101\n' > "$old/Profile/Tws.ini"
    echo "user profile" > "$old/Profile/User1.ini"
    printf '[RSC]\nTermId=4711\nBranch=7\n' > "$old/Bolt.ini"
    echo "download settings" > "$old/Dload32.ini"
    echo "reo" > "$old/Sub Systems/ZALVITRO.REO"
    echo "help" > "$old/TWS32.HLP"
    echo "access" > "$old/Sub Systems/ATFILE.txt"
}

# Runs installutil with TARGETDIR=$1/new/ and answers: Yes, folder OldBolt, OK; then presses OK
# on any message box that follows. Leaves "error box seen" in $1/errorbox.
run_installer() {
    local dir="$1"
    (
        cd "$dir"
        cp -r "$WORK/bin" installer
        HOME="$dir/home" MONO_IOMAP=all xvfb-run -a -s "-screen 0 1024x768x24" bash -c '
            wait_for() { for i in $(seq 150); do w=$(xdotool search --onlyvisible --name "$1" 2>/dev/null | head -1); [ -n "$w" ] && { echo $w; return 0; }; sleep 0.2; done; return 1; }
            # installutil takes options and assemblies in order, and an absolute assembly path
            # would read as an option: the assembly goes first and relative. It then takes
            # /TARGETDIR for an unknown option and prints its help: its exit code tells nothing.
            mono /usr/lib/mono/4.5/installutil.exe installer/SetupSupport.dll "/TARGETDIR='"$dir"'/new/" > installutil.log 2>&1 &
            P=$!
            wait_for "^Yes$" >/dev/null && sleep 0.5 && xdotool key Return
            if d=$(wait_for "^Browse For Folder$"); then
                eval $(xdotool getwindowgeometry --shell $d)
                sleep 1
                xdotool mousemove $((X + 97)) $((Y + 135)) click 1; sleep 1      # OldBolt, below Personal, My Computer, My Network
                xdotool mousemove $((X + 175)) $((Y + 296)) click 1; sleep 1     # OK
            fi
            for i in $(seq 20); do
                kill -0 $P 2>/dev/null || break
                if xdotool search --onlyvisible --name "^OK$" >/dev/null 2>&1; then
                    echo seen > errorbox; sleep 0.5; xdotool key Return
                fi
                sleep 0.5
            done
            kill $P 2>/dev/null && echo "installutil did not finish" >> installutil.log
            wait $P
        '
    )
}

# 1. Commit
T="$WORK/commit"; mkdir -p "$T"; make_old "$T"
NEW="$T/new/BoltPro"
# The installer names this folder PROFILE and Profile (one folder on Windows). Mono's MONO_IOMAP
# maps backslashes but not the case of a folder to create, so the test names it as the table does.
mkdir -p "$NEW/PROFILE" "$NEW/Master files" "$NEW/Sub Systems"
echo "shipped" > "$NEW/Master files/Scrip.dat"
echo "kept" > "$NEW/Master files/Scrip.dat.backup"
run_installer "$T"
OK=1
OLD="$T/home/Desktop/OldBolt"
for f in Profile/User1.ini Bolt.ini Dload32.ini TWS32.HLP "Sub Systems/ZALVITRO.REO" "Sub Systems/ATFILE.txt"; do
    target="$NEW/$f"; [ "${f%%/*}" = Profile ] && target="$NEW/PROFILE/${f#Profile/}"
    check "$f copied" cmp -s "$OLD/$f" "$target"
done
TWS="$NEW/PROFILE/Tws.ini"
check "BOLTPROCURVER" [ "$(ini_value "$TWS" "Download Settings" BOLTPROCURVER)" = "0115" ]
check "BOLTPROEXENAME" [ "$(ini_value "$TWS" "Download Settings" BOLTPROEXENAME)" = "BoltPro0115.exe" ]
check "old Tws.ini key kept" [ "$(ini_value "$TWS" "Download Settings" LastDownload)" = "20240101" ]
check "TermId from bolt.ini" [ "$(ini_value "$TWS" RSC TermId)" = "4711" ]
check "backup restored" [ "$(cat "$NEW/Master files/Scrip.dat")" = "kept" ]
check "no error box" [ ! -f "$T/errorbox" ]
if [ $OK = 1 ]; then echo "PASS commit"; PASSED=$((PASSED + 1)); else echo "FAIL commit"; cat "$T/installutil.log"; FAILED=$((FAILED + 1)); fi

# 2. Rollback
T="$WORK/rollback"; mkdir -p "$T"; make_old "$T"
NEW="$T/new/BoltPro"
mkdir -p "$NEW/PROFILE" "$NEW/Sub Systems"
echo "shipped" > "$NEW/Sub Systems/Index.dat"
echo "kept" > "$NEW/Sub Systems/Index.dat.backup"
run_installer "$T"
OK=1
check "error box shown" [ -f "$T/errorbox" ]
check "installutil finished" bash -c "! grep -q 'did not finish' '$T/installutil.log'"
check "files copied before the failure stay" cmp -s "$T/home/Desktop/OldBolt/Bolt.ini" "$NEW/Bolt.ini"
check "no restore after the failure" [ "$(cat "$NEW/Sub Systems/Index.dat")" = "shipped" ]
if [ $OK = 1 ]; then echo "PASS rollback"; PASSED=$((PASSED + 1)); else echo "FAIL rollback"; cat "$T/installutil.log"; FAILED=$((FAILED + 1)); fi

echo "$PASSED passed, $FAILED failed"
[ $FAILED = 0 ]
