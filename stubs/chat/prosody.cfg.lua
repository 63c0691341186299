-- Chat server for runs on this machine: Debian's prosody on 127.0.0.1, domain localhost, TLS
-- required as the station program connects with STARTTLS. stubs/chat/start writes the
-- certificate and starts it.
run_as_root = true
pidfile = "/tmp/galvenex-chat/prosody.pid"
data_path = "/tmp/galvenex-chat/data"
certificates = "/tmp/galvenex-chat"
interfaces = { "127.0.0.1" }
c2s_ports = { 5222 }
modules_enabled = { "roster", "saslauth", "tls", "disco", "ping", "posix" }
modules_disabled = { "s2s" }
authentication = "internal_plain"
c2s_require_encryption = true
log = { info = "/tmp/galvenex-chat/prosody.log" }

VirtualHost "localhost"
    ssl = { key = "/tmp/galvenex-chat/localhost.key", certificate = "/tmp/galvenex-chat/localhost.crt" }
