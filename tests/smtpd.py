# SMTP server for the e-mail job: aiosmtpd with STARTTLS required (TLS 1.0 let in, as
# Mono's SmtpClient uses it) and one account.
# python3 smtpd.py <port> <maildir> <cert> <key> <login> <password>
import ssl, sys, time
from aiosmtpd.controller import Controller
from aiosmtpd.handlers import Mailbox
from aiosmtpd.smtp import AuthResult
c = ssl.SSLContext(ssl.PROTOCOL_TLS_SERVER)
c.minimum_version = ssl.TLSVersion.TLSv1
c.set_ciphers('DEFAULT:@SECLEVEL=0')
c.load_cert_chain(sys.argv[3], sys.argv[4])
def auth(server, session, envelope, mechanism, data):
    return AuthResult(success=(data.login, data.password) == (sys.argv[5].encode(), sys.argv[6].encode()))
Controller(Mailbox(sys.argv[2]), hostname='127.0.0.1', port=int(sys.argv[1]), tls_context=c, require_starttls=True, authenticator=auth).start()
while True:
    time.sleep(60)
