#!/bin/sh
# Stand-in for Active Directory: starts OpenLDAP's slapd (apt: slapd, ldap-utils) on
# ldap://127.0.0.1:PORT/ with its configuration and data in FOLDER, loaded with sample.ldif,
# and returns once it answers. Stop it with stop-directory.sh FOLDER. Run as root.
#   Search bases: ou=Sales,dc=example,dc=com and ou=Engineering,dc=example,dc=com
#   Bind (Basic): cn=replicator,dc=example,dc=com, password "replicate"
#   Changes (ldapadd/ldapmodify/ldapdelete): cn=admin,dc=example,dc=com, password "admin"
# Usage: start-directory.sh PORT FOLDER
set -e
port=$1
dir=$(realpath -m "$2")
mkdir -p "$dir/data"
cat > "$dir/slapd.conf" <<CONF
include /etc/ldap/schema/core.schema
include /etc/ldap/schema/cosine.schema
include /etc/ldap/schema/inetorgperson.schema
pidfile $dir/slapd.pid
modulepath /usr/lib/ldap
moduleload back_mdb
database mdb
suffix "dc=example,dc=com"
rootdn "cn=admin,dc=example,dc=com"
rootpw admin
directory $dir/data
CONF
# Loaded into a new folder only, so a restart keeps the changes made; the last entry of sample.ldif
# gets a description longer than 950 characters here.
[ -e "$dir/data/data.mdb" ] ||
   { cat "$(dirname "$0")/sample.ldif"; printf 'description: '; printf 'Long description text %.0s' $(seq 45); echo; } |
   slapadd -q -f "$dir/slapd.conf"
slapd -f "$dir/slapd.conf" -h "ldap://127.0.0.1:$port/"
for i in $(seq 50); do
   ldapsearch -x -H "ldap://127.0.0.1:$port/" -b "" -s base >/dev/null 2>&1 && exit 0
   sleep 0.2
done
echo "slapd does not answer on port $port" >&2
exit 1
