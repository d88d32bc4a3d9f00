#!/bin/sh
# Stops the slapd that start-directory.sh started in FOLDER (stand-in for Active Directory).
# Usage: stop-directory.sh FOLDER
pid=$(cat "$1/slapd.pid") && kill "$pid" && while kill -0 "$pid" 2>/dev/null; do sleep 0.1; done
