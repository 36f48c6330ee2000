# One command each: make build, make test, make run-sdk, make run-excel, make run-word,
# make run-belrenia (see README.md).
NUGET ?= $(HOME)/.nuget/packages
XUNIT = mono $(NUGET)/xunit.runner.console/2.9.3/tools/net472/xunit.console.exe
SOLUTION = SlpImDB.slnx
export MONO_IOMAP = all

.PHONY: build test run-sdk run-excel run-word run-belrenia

# Native stand-ins (stubs/native) for hosts this machine lacks.
STUB_BIN = stubs/bin
NATIVE_STUBS = $(STUB_BIN)/libSlp6log.so $(STUB_BIN)/libuser32.so $(STUB_BIN)/SlpApp.exe \
               $(STUB_BIN)/libSPSWE_GUL.so $(STUB_BIN)/libSPSWL_API.so

$(STUB_BIN)/lib%.so: stubs/native/%.c stubs/native/stublog.h stubs/native/stubconf.h
	mkdir -p $(STUB_BIN) && gcc -shared -fPIC -O2 -o $@ $< -lpthread

$(STUB_BIN)/%.exe: stubs/native/%.c stubs/native/stublog.h
	mkdir -p $(STUB_BIN) && gcc -O2 -o $@ $<

build: $(NATIVE_STUBS)
	dotnet build $(SOLUTION) -nologo -v q

test: build
	xvfb-run -a $(XUNIT) $$(ls tests/*/bin/Debug/*.Tests.dll) -noshadow -parallel none

run-sdk: build
	mono 004_ALVIRIOSDKSlp8/examples/StatusExample/bin/Debug/StatusExample.exe 9

run-excel: build
	xvfb-run -a mono 001_SlpImDB/examples/ExcelExample/bin/Debug/ExcelExample.exe

run-word: build
	xvfb-run -a mono 002_SlpImDB/examples/WordExample/bin/Debug/WordExample.exe

# BelreNia's window; under xvfb-run where there is no display.
run-belrenia: build
	$(if $(DISPLAY),,xvfb-run -a) mono 003_BelreNia/bin/Debug/BelreNia.exe
