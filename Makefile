# One command each: make build, make test, make run-sdk (see README.md).
NUGET ?= $(HOME)/.nuget/packages
XUNIT = mono $(NUGET)/xunit.runner.console/2.9.3/tools/net472/xunit.console.exe
SOLUTION = SlpImDB.slnx
export MONO_IOMAP = all

.PHONY: build test run-sdk

build:
	dotnet build $(SOLUTION) -nologo -v q

test: build
	xvfb-run -a $(XUNIT) $$(ls tests/*/bin/Debug/*.Tests.dll)

run-sdk: build
	mono 004_ALVIRIOSDKSlp8/examples/StatusExample/bin/Debug/StatusExample.exe 9
