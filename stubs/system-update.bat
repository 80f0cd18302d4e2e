#!/bin/sh
# Stand-in for the product's updater, started by the UPDATE resource off Windows:
# it only records that an update check was asked for.
echo "$(date '+%Y-%m-%d %H:%M:%S') verificando atualização" >> system-update.log
