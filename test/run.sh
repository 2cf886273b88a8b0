# Runs bin/Example.exe against the version server stand-in; started by `make test` under xvfb-run.
pass=0 fail=0 o=$(mktemp)

# try VERSION BOX: publish VERSION ('' for no server), run the example, answer a box when BOX is set
try() {
    [ -n "$1" ] && { python3 stubs/versrv.py 8089 "$1" 2>/dev/null & srv=$!; sleep 1; }
    http_proxy=http://127.0.0.1:8089 timeout 60 mono bin/Example.exe 2>/dev/null | cat >"$o" &
    box=no
    [ -n "$2" ] && timeout 30 xdotool search --sync --onlyvisible --name OK >/dev/null &&
        sleep 1 && timeout 10 xdotool key Return && box=yes
    wait $!
    [ -n "$1" ] && kill $srv
}
ok() {
    if [ $? = 0 ]; then pass=$((pass + 1)); echo "ok: $1"; else fail=$((fail + 1)); echo "FAILED: $1"; cat "$o"; fi
}

try 3.4 1
[ $box = yes ] && [ "$(cat "$o")" = 'update.exe: package http://download.vendor.example/qyqqqf_update.rar for Example.exe' ]
ok 'newer version: box, then update.exe with the package and the program, and the program ends'
try 3.3
[ "$(cat "$o")" = '3.3 is the newest version' ]
ok 'same version: no box, CheckUpdate returns'
LANG=de_DE.UTF-8 try 3.3
[ "$(cat "$o")" = '3,3 is the newest version' ]
ok 'same version, comma locale: the version is read as 3.3, not 33'
try 'Not found' 1
[ $box = yes ] && [ ! -s "$o" ]
ok 'text that is no version: error box, and the program ends'
try '' 1
[ $box = yes ] && [ ! -s "$o" ]
ok 'no server: error box, and the program ends'
rm -f "$o"
echo "$pass passed, $fail failed"
[ $fail = 0 ]
