#!/usr/bin/python3
# Stand-in for the FTP server of the IBM i (AS/400), for running EZVTransfer here.
# Not the real server: pyftpdlib (Debian package python3-pyftpdlib) serves a folder,
# a library is a folder, a file is a file (e.g. E17DEZV/EMT940BIG).
# Beside plain FTP it answers what FtpClient sends to an IBM i:
#   SITE NAMEFMT 0   accepted
#   RCMD <command>   appends the command to rcmd.log in the root and, standing in for
#                    the AS/400 program it calls, appends the content of the file stored
#                    last in this session to processed.log and empties that file.
# Usage: /usr/bin/python3 stubs/as400_ftp.py ROOT USER PASSWORD   (127.0.0.1, port 21)
import os
import sys

from pyftpdlib.authorizers import DummyAuthorizer
from pyftpdlib.handlers import FTPHandler
from pyftpdlib.servers import FTPServer


class AS400Handler(FTPHandler):
    proto_cmds = dict(FTPHandler.proto_cmds)
    proto_cmds['SITE NAMEFMT'] = dict(perm=None, auth=True, arg=True,
                                      help='Syntax: SITE NAMEFMT <SP> 0|1 (naming format).')
    proto_cmds['RCMD'] = dict(perm=None, auth=True, arg=True,
                              help='Syntax: RCMD <SP> command (run a CL command).')
    last_stored = None

    def ftp_SITE_NAMEFMT(self, arg):
        self.respond('250 Now using naming format "%s".' % arg.strip())

    def on_file_received(self, file):
        self.last_stored = file

    def ftp_RCMD(self, line):
        root = self.authorizer.get_home_dir(self.username)
        with open(os.path.join(root, 'rcmd.log'), 'a') as log:
            log.write(line + '\n')
        if self.last_stored and os.path.isfile(self.last_stored):
            with open(self.last_stored, 'rb') as f:
                data = f.read()
            with open(os.path.join(root, 'processed.log'), 'ab') as out:
                out.write(data)
            open(self.last_stored, 'wb').close()
        self.respond('250 Command %s successful.' % line)


def main():
    root, user, password = sys.argv[1:4]
    authorizer = DummyAuthorizer()
    authorizer.add_user(user, password, os.path.abspath(root), perm='elradfmw')
    AS400Handler.authorizer = authorizer
    FTPServer(('127.0.0.1', 21), AS400Handler).serve_forever()


if __name__ == '__main__':
    main()
