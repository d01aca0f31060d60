/*
 * Stand-in for siin.dll, the native library Brimeno.exe (acesso) calls: it is NOT the real
 * library. verbose_base writes the log line to standard output; conn_* make a plain HTTP/1.0 form
 * POST to host:port/path and keep the reply body; the result_* functions and conn_getData, which
 * the program declares but never calls, do nothing. Built by acesso/acesso.csproj into
 * libsiin.so next to Brimeno.exe, where Mono finds it for DllImport("siin.dll").
 */
#include <stdio.h>
#include <stdlib.h>
#include <string.h>
#include <time.h>
#include <unistd.h>
#include <netdb.h>
#include <sys/socket.h>

typedef struct {
    char *host, *port, *path;
    char *form;
    size_t form_len;
    char *body;
    int body_len;
} conn_t;

int verbose_base(const char *msg)
{
    char when[32];
    time_t now = time(NULL);
    strftime(when, sizeof when, "%Y-%m-%d %H:%M:%S", localtime(&now));
    int n = printf("%s %s\n", when, msg);
    fflush(stdout);
    return n;
}

const char *siin_version(void)
{
    return "siin stand-in 1.0";
}

void *conn_create(const char *host, const char *port, const char *path)
{
    conn_t *c = calloc(1, sizeof *c);
    c->host = strdup(host);
    c->port = strdup(port);
    c->path = malloc(strlen(path) + 2);
    sprintf(c->path, "%s%s", path[0] == '/' ? "" : "/", path);
    c->form = strdup("");
    c->body = strdup("");
    return c;
}

/* application/x-www-form-urlencoded: letters, digits and -_.~ stay, the rest is %XX. */
static void append_encoded(conn_t *c, const char *s)
{
    size_t n = strlen(s);
    c->form = realloc(c->form, c->form_len + n * 3 + 1);
    for (; *s; s++) {
        unsigned char ch = (unsigned char)*s;
        if ((ch >= 'a' && ch <= 'z') || (ch >= 'A' && ch <= 'Z') || (ch >= '0' && ch <= '9') || strchr("-_.~", ch))
            c->form[c->form_len++] = ch;
        else
            c->form_len += sprintf(c->form + c->form_len, "%%%02X", ch);
    }
    c->form[c->form_len] = 0;
}

static void append_char(conn_t *c, char ch)
{
    c->form = realloc(c->form, c->form_len + 2);
    c->form[c->form_len++] = ch;
    c->form[c->form_len] = 0;
}

void conn_addParam(void *conn, const char *key, const char *val)
{
    conn_t *c = conn;
    if (c->form_len > 0)
        append_char(c, '&');
    append_encoded(c, key);
    append_char(c, '=');
    append_encoded(c, val);
}

/* Returns the reply body, or "" when the server can't be reached or answers nothing. */
char *conn_execute(void *conn)
{
    conn_t *c = conn;
    struct addrinfo hints = {0}, *res;
    hints.ai_socktype = SOCK_STREAM;
    free(c->body);
    c->body = strdup("");
    c->body_len = 0;
    if (getaddrinfo(c->host, c->port, &hints, &res) != 0)
        return c->body;
    int fd = socket(res->ai_family, res->ai_socktype, res->ai_protocol);
    if (fd < 0 || connect(fd, res->ai_addr, res->ai_addrlen) != 0) {
        if (fd >= 0)
            close(fd);
        freeaddrinfo(res);
        return c->body;
    }
    freeaddrinfo(res);
    char *req = malloc(strlen(c->path) + strlen(c->host) + c->form_len + 256);
    int n = sprintf(req, "POST %s HTTP/1.0\r\nHost: %s\r\nContent-Type: application/x-www-form-urlencoded\r\n"
                    "Content-Length: %zu\r\n\r\n%s", c->path, c->host, c->form_len, c->form);
    for (int sent = 0, k; sent < n; sent += k)
        if ((k = send(fd, req + sent, n - sent, 0)) <= 0)
            break;
    free(req);
    size_t cap = 4096, len = 0;
    char *resp = malloc(cap);
    ssize_t k;
    while ((k = recv(fd, resp + len, cap - len - 1, 0)) > 0) {
        len += k;
        if (cap - len < 1024)
            resp = realloc(resp, cap *= 2);
    }
    close(fd);
    resp[len] = 0;
    char *start = strstr(resp, "\r\n\r\n");
    if (start) {
        free(c->body);
        c->body = strdup(start + 4);
        c->body_len = (int)strlen(c->body);
    }
    free(resp);
    return c->body;
}

int conn_get_content_length(void *conn)
{
    return ((conn_t *)conn)->body_len;
}

void conn_close(void *conn)
{
    conn_t *c = conn;
    if (!c)
        return;
    free(c->host);
    free(c->port);
    free(c->path);
    free(c->form);
    free(c->body);
    free(c);
}

void *conn_getData(void *conn) { (void)conn; return NULL; }
int result_count(void *rs) { (void)rs; return 0; }
void result_close(void *rs) { (void)rs; }
const char *result_getErrParam(void *rs, const char *param_name) { (void)rs; (void)param_name; return ""; }
