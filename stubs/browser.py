# Stand-in for the SQL Server Browser: answers UDP port 1434 with the instances named as arguments.
import socket, sys

text = ''.join('ServerName;%s;InstanceName;%s;;' % tuple((name + '\\MSSQLSERVER').split('\\')[:2])
               for name in sys.argv[1:]).encode()
server = socket.socket(socket.AF_INET, socket.SOCK_DGRAM)
server.bind(('', 1434))
while True:
    peer = server.recvfrom(64)[1]
    server.sendto(b'\x05' + len(text).to_bytes(2, 'little') + text, peer)
