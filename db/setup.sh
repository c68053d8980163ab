#!/usr/bin/env bash
# Starts MariaDB and creates the database "infra", its user and the tables of TKurs.
set -eu
cd "$(dirname "$0")/.."
service mariadb start
mariadb -e "CREATE DATABASE IF NOT EXISTS infra; CREATE USER IF NOT EXISTS 'infra'@'localhost' IDENTIFIED BY 'infra'; GRANT ALL ON infra.* TO 'infra'@'localhost';"
mariadb infra < src/Infra/Bazy/Kursy.sql
