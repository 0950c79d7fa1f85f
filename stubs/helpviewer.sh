#!/usr/bin/env bash
# Stands in for the Windows help viewer (a host program): Mono's Help.ShowHelp starts the program
# named by MONO_HELP_VIEWER with the help file's path; this turns any backslash into a slash and
# opens the file in xchm (Debian package xchm).
exec xchm "${1//\\//}"
