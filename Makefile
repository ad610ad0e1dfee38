NUGET_PACKAGES ?= $(HOME)/.nuget/packages
PLAYER = stubs/player

test: $(PLAYER)
	dotnet build tests
	$(PLAYER) $(NUGET_PACKAGES)/xunit.runner.console/2.9.3/tools/net48/xunit.console.exe tests/bin/Debug/net48/Tests.dll -parallel none

run: $(PLAYER)
	dotnet build example
	$(PLAYER) example/bin/Debug/net48/Example.exe

$(PLAYER): stubs/player.c
	gcc -o $@ $< $$(pkg-config --cflags --libs mono-2)

.PHONY: test run
