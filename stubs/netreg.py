"""Stand-in for what Windows writes into HKEY_LOCAL_MACHINE about the network: one card under
SOFTWARE\\Microsoft\\Windows NT\\CurrentVersion\\NetworkCards for each interface of this machine
with an IPv4 address, its TCP/IP values (IPAddress, SubnetMask, DefaultGateway) under
SYSTEM\\CurrentControlSet\\Services\\<ServiceName>\\Parameters\\Tcpip, and the resolver's name
servers as NameServer under SYSTEM\\CurrentControlSet\\Services\\Tcpip\\Parameters.
Read from `ip` and /etc/resolv.conf, written in Mono's registry store format (a folder a key,
lower case, values in values.xml) under the folder given, as MONO_REGISTRY_PATH uses it.
Usage: python3 stubs/netreg.py REGISTRY_FOLDER"""
import ipaddress, os, subprocess, sys
from xml.sax.saxutils import escape


def write_key(root, path, values):
    folder = os.path.join(root, "LocalMachine", *path.lower().split("\\"))
    os.makedirs(folder, exist_ok=True)
    lines = ["<values>"]
    for name, value in values.items():
        if isinstance(value, list):
            items = "".join("\n<string>%s</string>" % escape(v) for v in value)
            lines.append('<value name="%s"\ntype="string-array">%s\n</value>' % (name, items))
        else:
            lines.append('<value name="%s"\ntype="string">%s</value>' % (name, escape(value)))
    lines.append("</values>")
    with open(os.path.join(folder, "values.xml"), "w") as f:
        f.write("\n".join(lines) + "\n")


def ip(*args):
    return subprocess.run(["ip", "-4", "-o", *args], capture_output=True, text=True, check=True).stdout.splitlines()


root = sys.argv[1]
cards = {}
for line in ip("addr", "show"):
    words = line.split()
    net = ipaddress.ip_interface(words[3])
    card = cards.setdefault(words[1], {"IPAddress": [], "SubnetMask": [], "DefaultGateway": []})
    card["IPAddress"].append(str(net.ip))
    card["SubnetMask"].append(str(net.netmask))
for line in ip("route", "show", "default"):
    words = line.split()
    if "via" in words and "dev" in words and words[words.index("dev") + 1] in cards:
        cards[words[words.index("dev") + 1]]["DefaultGateway"].append(words[words.index("via") + 1])

for number, (name, values) in enumerate(sorted(cards.items()), 1):
    write_key(root, "SOFTWARE\\Microsoft\\Windows NT\\CurrentVersion\\NetworkCards\\%d" % number,
              {"ServiceName": name, "Description": name})
    write_key(root, "SYSTEM\\CurrentControlSet\\Services\\%s\\Parameters\\Tcpip" % name, values)

servers = []
if os.path.exists("/etc/resolv.conf"):
    for line in open("/etc/resolv.conf"):
        words = line.split()
        if len(words) > 1 and words[0] == "nameserver":
            servers.append(words[1])
write_key(root, "SYSTEM\\CurrentControlSet\\Services\\Tcpip\\Parameters", {"NameServer": ",".join(servers)})
