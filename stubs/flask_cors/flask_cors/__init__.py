"""Stand-in for the flask_cors package, which this machine's Python lacks.

moto_server (the local S3 stand-in that the S3 step's tests and example talk to) imports
flask_cors.CORS and calls it once on its Flask app. This shim does the same plain job: every
response gets the headers that let any origin call the server, and a preflight OPTIONS request
is answered with the methods and headers the caller asked for.
"""


def CORS(app, origins="*"):
    @app.after_request
    def _add_cors_headers(response):
        from flask import request

        response.headers.setdefault("Access-Control-Allow-Origin", origins)
        if request.method == "OPTIONS":
            response.headers.setdefault(
                "Access-Control-Allow-Methods",
                request.headers.get("Access-Control-Request-Method", "GET, PUT, POST, DELETE, HEAD"))
            asked = request.headers.get("Access-Control-Request-Headers")
            if asked:
                response.headers.setdefault("Access-Control-Allow-Headers", asked)
        return response

    return app
