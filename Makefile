MCS = mcs -sdk:4.8
PORT = 8089

all: bin/BizQQSend.Update.dll bin/Example.exe bin/update.exe

bin/BizQQSend.Update.dll: $(wildcard src/BizQQSend.Update/*.cs)
	mkdir -p bin
	$(MCS) -t:library -r:System.Windows.Forms.dll -out:$@ $^

bin/Example.exe: example/Example.cs bin/BizQQSend.Update.dll
	$(MCS) -r:bin/BizQQSend.Update.dll -out:$@ $<

bin/update.exe: stubs/update.cs
	mkdir -p bin
	$(MCS) -out:$@ $<

test: all
	xvfb-run -a sh test/run.sh

run: all
	$(if $(VERSION),python3 stubs/versrv.py $(PORT) $(VERSION) & sleep 1;) http_proxy=http://127.0.0.1:$(PORT) mono bin/Example.exe; $(if $(VERSION),kill $$!)
