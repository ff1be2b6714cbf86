"""Stand-in for the web (www.oberon.ch and any site asked for through http_proxy), which
these machines cannot reach: serves a folder on 127.0.0.1 at a port (80 by default).
A request line that carries a whole URL, as through a proxy, is answered by its path part.
Usage: python3 stubs/web.py [port] [folder]"""
import functools, http.server, os, sys, urllib.parse


class Handler(http.server.SimpleHTTPRequestHandler):
    def parse_request(self):
        ok = super().parse_request()
        if ok and "://" in self.path:
            self.path = urllib.parse.urlsplit(self.path).path or "/"
        return ok


port = int(sys.argv[1]) if len(sys.argv) > 1 else 80
folder = sys.argv[2] if len(sys.argv) > 2 else os.path.join(os.path.dirname(os.path.abspath(__file__)), "www")
http.server.ThreadingHTTPServer(("127.0.0.1", port), functools.partial(Handler, directory=folder)).serve_forever()
