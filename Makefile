# C# built with Mono's mcs into build/; the Java connector built and tested by Maven into target/.
CS = $(shell find src stubs -name '*.cs')

build/example.exe: $(CS) example/Example.cs
	mkdir -p build
	mcs -out:$@ $^

build/tests.exe: $(CS) tests/BindingTests.cs
	mkdir -p build
	mcs -out:$@ $^

run: build/example.exe
	mono build/example.exe

test: build/tests.exe
	mono build/tests.exe
	mvn -B -ntp test

.PHONY: run test
