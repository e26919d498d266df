#!/bin/bash
# Starts the extranet servers that the BroadcastHelper tests use, on 127.0.0.1 only:
# vsftpd (FTP) and OpenSSH's sshd (SFTP, chrooted), both serving one folder, root/, with one
# test user. Installs nothing (needs the Debian packages vsftpd and openssh-server) and must run
# as root. Idempotent: when both servers are already running it only prints their settings.
# BH_SFTP_PORT, when set, is the port sshd listens on (else a free one).
# Prints KEY=VALUE lines: BH_FTP_PORT, BH_SFTP_PORT, BH_USER, BH_PASSWORD, BH_ROOT.
set -e
STATE=${BH_SERVERS_DIR:-/run/bh-servers}   # sshd's chroot needs root-owned parents, not /tmp
USER_NAME=bhtest
PASSWORD=bhtest-pw

alive() { [ -f "$1" ] && kill -0 "$(cat "$1")" 2>/dev/null; }

if alive "$STATE/vsftpd.pid" && alive "$STATE/sshd.pid" && [ -f "$STATE/env" ]; then
    cat "$STATE/env"; exit 0
fi
[ -f "$STATE/vsftpd.pid" ] && kill "$(cat "$STATE/vsftpd.pid")" 2>/dev/null || true
[ -f "$STATE/sshd.pid" ] && kill "$(cat "$STATE/sshd.pid")" 2>/dev/null || true

free_port() {
    local p
    while :; do
        p=$((20000 + RANDOM % 30000))
        (exec 3<>/dev/tcp/127.0.0.1/$p) 2>/dev/null || { echo $p; return; }
    done
}

mkdir -p "$STATE/root" "$STATE/empty" /run/sshd
chown root:root "$STATE" "$STATE/root"; chmod 755 "$STATE" "$STATE/root"
id "$USER_NAME" >/dev/null 2>&1 || useradd -M -d "$STATE/root" -s /bin/sh "$USER_NAME"
echo "$USER_NAME:$PASSWORD" | chpasswd
grep -qx /bin/sh /etc/shells || echo /bin/sh >> /etc/shells

FTP_PORT=$(free_port)
SFTP_PORT=${BH_SFTP_PORT:-$(free_port)}
while [ "$SFTP_PORT" = "$FTP_PORT" ]; do FTP_PORT=$(free_port); done

cat > "$STATE/vsftpd.conf" <<EOF
listen=YES
listen_ipv6=NO
listen_address=127.0.0.1
listen_port=$FTP_PORT
background=NO
anonymous_enable=NO
local_enable=YES
write_enable=YES
local_umask=022
local_root=$STATE/root
chroot_local_user=YES
port_enable=YES
connect_from_port_20=NO
pasv_enable=YES
pasv_address=127.0.0.1
userlist_enable=NO
pam_service_name=vsftpd
secure_chroot_dir=$STATE/empty
seccomp_sandbox=NO
isolate=NO
isolate_network=NO
xferlog_enable=NO
EOF

[ -f "$STATE/host_key" ] || ssh-keygen -q -t ed25519 -N '' -f "$STATE/host_key"
cat > "$STATE/sshd_config" <<EOF
ListenAddress 127.0.0.1
Port $SFTP_PORT
HostKey $STATE/host_key
PidFile $STATE/sshd.pid
UsePAM no
PasswordAuthentication yes
KbdInteractiveAuthentication no
StrictModes no
Subsystem sftp internal-sftp
Match User $USER_NAME
    ChrootDirectory $STATE/root
    ForceCommand internal-sftp
    AllowTcpForwarding no
EOF

setsid /usr/sbin/vsftpd "$STATE/vsftpd.conf" </dev/null >"$STATE/vsftpd.log" 2>&1 &
echo $! > "$STATE/vsftpd.pid"
/usr/sbin/sshd -f "$STATE/sshd_config" -E "$STATE/sshd.log"

for i in $(seq 50); do
    (exec 3<>/dev/tcp/127.0.0.1/$FTP_PORT) 2>/dev/null && (exec 3<>/dev/tcp/127.0.0.1/$SFTP_PORT) 2>/dev/null && break
    sleep 0.1
done

cat > "$STATE/env" <<EOF
BH_FTP_PORT=$FTP_PORT
BH_SFTP_PORT=$SFTP_PORT
BH_USER=$USER_NAME
BH_PASSWORD=$PASSWORD
BH_ROOT=$STATE/root
EOF
cat "$STATE/env"
