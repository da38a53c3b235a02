#!/usr/bin/env bash
# Installs Debian's mariadb-server when it is absent, starts it, and creates the shop's database
# and user, those of sv_config.ini's [Shop] section.
set -e
if ! dpkg -s mariadb-server >/dev/null 2>&1; then
    apt-get update -q
    DEBIAN_FRONTEND=noninteractive apt-get install -y -q mariadb-server
fi
service mariadb start
mariadb -e "CREATE DATABASE IF NOT EXISTS mw3shop;
CREATE USER IF NOT EXISTS 'mw3shop'@'localhost' IDENTIFIED BY 'mw3shop';
GRANT ALL ON mw3shop.* TO 'mw3shop'@'localhost';"
