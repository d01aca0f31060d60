/*
 * Stand-in for tunnel.dll, the native service library of lantavex (lantavex.NativeLibrary).
 * Not the real library: a small TCP server on 127.0.0.1 written from the declarations in
 * NativeLibrary.cs. Built as libtunnel.so next to lantavex.exe by lantavex/lantavex.csproj.
 *
 * Wire form of a message (both ways): u32 little-endian part count, then for each part a u32
 * little-endian byte length and the bytes (no terminating zero).
 */
#include <arpa/inet.h>
#include <netinet/in.h>
#include <pthread.h>
#include <signal.h>
#include <stdint.h>
#include <stdio.h>
#include <stdlib.h>
#include <string.h>
#include <sys/socket.h>
#include <unistd.h>

typedef struct msg { int count; char **parts; struct msg *next; struct peer *peer; } msg_t;
typedef struct peer { int fd, closed; char ip[INET_ADDRSTRLEN]; pthread_mutex_t lock; struct server *srv; struct peer *next; } peer_t;
typedef struct server {
    int fd, closed;
    char *admins;
    pthread_mutex_t lock;
    pthread_cond_t cond;
    msg_t *head, *tail;
    peer_t *peers;
} server_t;

int verbose_base(const char *msg)
{
    fprintf(stderr, "%s\n", msg);
    fflush(stderr);
    return 0;
}

server_t *tunnel_server_new(const char *admins, void *onMessage)
{
    server_t *s = calloc(1, sizeof(server_t));
    (void)onMessage;
    s->fd = -1;
    s->admins = strdup(admins ? admins : "");
    pthread_mutex_init(&s->lock, NULL);
    pthread_cond_init(&s->cond, NULL);
    return s;
}

int tunnel_server_open(server_t *s, int port)
{
    struct sockaddr_in a;
    int on = 1;
    memset(&a, 0, sizeof(a));
    a.sin_family = AF_INET;
    a.sin_port = htons(port);
    a.sin_addr.s_addr = htonl(INADDR_LOOPBACK);
    s->fd = socket(AF_INET, SOCK_STREAM, 0);
    setsockopt(s->fd, SOL_SOCKET, SO_REUSEADDR, &on, sizeof(on));
    if (s->fd < 0 || bind(s->fd, (struct sockaddr *)&a, sizeof(a)) != 0 || listen(s->fd, 16) != 0)
        return -1;
    return 0;
}

static int readn(int fd, void *buf, size_t n)
{
    size_t got = 0;
    while (got < n) {
        ssize_t r = recv(fd, (char *)buf + got, n - got, 0);
        if (r <= 0)
            return -1;
        got += r;
    }
    return 0;
}

void tunnel_message_free(msg_t *m)
{
    if (!m)
        return;
    for (int i = 0; i < m->count; i++)
        free(m->parts[i]);
    free(m->parts);
    free(m);
}

msg_t *tunnel_message_add(msg_t *m, const char *str)
{
    if (!m)
        m = calloc(1, sizeof(msg_t));
    m->parts = realloc(m->parts, sizeof(char *) * (m->count + 1));
    m->parts[m->count++] = strdup(str ? str : "");
    return m;
}

int tunnel_message_count(msg_t *m) { return m ? m->count : 0; }

const char *tunnel_message_index(msg_t *m, int i) { return (m && i >= 0 && i < m->count) ? m->parts[i] : NULL; }

static void *peer_reader(void *arg)
{
    peer_t *p = arg;
    server_t *s = p->srv;
    uint32_t n, len;
    for (;;) {
        msg_t *m = calloc(1, sizeof(msg_t));
        if (readn(p->fd, &n, 4) != 0)
            goto end;
        n = le32toh(n);
        for (uint32_t i = 0; i < n; i++) {
            char *str;
            if (readn(p->fd, &len, 4) != 0)
                goto end;
            len = le32toh(len);
            str = malloc(len + 1);
            if (readn(p->fd, str, len) != 0) {
                free(str);
                goto end;
            }
            str[len] = 0;
            m = tunnel_message_add(m, str);
            free(str);
        }
        m->peer = p;
        pthread_mutex_lock(&s->lock);
        if (s->tail)
            s->tail->next = m;
        else
            s->head = m;
        s->tail = m;
        pthread_cond_signal(&s->cond);
        pthread_mutex_unlock(&s->lock);
        continue;
end:
        tunnel_message_free(m);
        break;
    }
    pthread_mutex_lock(&p->lock);
    p->closed = 1;
    close(p->fd);
    pthread_mutex_unlock(&p->lock);
    return NULL;
}

static int is_admin(server_t *s, const char *ip)
{
    size_t l = strlen(ip);
    const char *a = s->admins;
    if (!*a)
        return 1;
    while (a && *a) {
        if (strncmp(a, ip, l) == 0 && (a[l] == ',' || a[l] == 0))
            return 1;
        a = strchr(a, ',');
        if (a)
            a++;
    }
    return 0;
}

peer_t *tunnel_server_accept(server_t *s, void *user_data)
{
    (void)user_data;
    for (;;) {
        struct sockaddr_in a;
        socklen_t al = sizeof(a);
        pthread_t t;
        int fd = accept(s->fd, (struct sockaddr *)&a, &al);
        if (fd < 0)
            return NULL;
        peer_t *p = calloc(1, sizeof(peer_t));
        p->fd = fd;
        p->srv = s;
        inet_ntop(AF_INET, &a.sin_addr, p->ip, sizeof(p->ip));
        if (!is_admin(s, p->ip)) {
            fprintf(stderr, "|tunnel| conexao recusada: %s\n", p->ip);
            close(fd);
            free(p);
            continue;
        }
        pthread_mutex_init(&p->lock, NULL);
        pthread_mutex_lock(&s->lock);
        p->next = s->peers;
        s->peers = p;
        pthread_mutex_unlock(&s->lock);
        pthread_create(&t, NULL, peer_reader, p);
        pthread_detach(t);
        return p;
    }
}

msg_t *tunnel_server_next_message(server_t *s, peer_t **peer)
{
    msg_t *m = NULL;
    pthread_mutex_lock(&s->lock);
    while (!s->closed && !s->head)
        pthread_cond_wait(&s->cond, &s->lock);
    if (!s->closed) {
        m = s->head;
        s->head = m->next;
        if (!s->head)
            s->tail = NULL;
        m->next = NULL;
        *peer = m->peer;
    }
    pthread_mutex_unlock(&s->lock);
    return m;
}

const char *tunnel_peer_get_ip(peer_t *p) { return p->ip; }

static int writen(int fd, const void *buf, size_t n)
{
    size_t put = 0;
    while (put < n) {
        ssize_t r = send(fd, (const char *)buf + put, n - put, MSG_NOSIGNAL);
        if (r <= 0)
            return -1;
        put += r;
    }
    return 0;
}

int tunnel_peer_sendMessage(peer_t *p, msg_t *m)
{
    int ret = 0, count = tunnel_message_count(m);
    uint32_t n = htole32(count);
    pthread_mutex_lock(&p->lock);
    if (p->closed || writen(p->fd, &n, 4) != 0)
        ret = -1;
    for (int i = 0; ret == 0 && i < count; i++) {
        uint32_t len = htole32(strlen(m->parts[i]));
        if (writen(p->fd, &len, 4) != 0 || writen(p->fd, m->parts[i], strlen(m->parts[i])) != 0)
            ret = -1;
    }
    pthread_mutex_unlock(&p->lock);
    return ret;
}

void tunnel_peer_close(peer_t *p)
{
    pthread_mutex_lock(&p->lock);
    if (!p->closed)
        shutdown(p->fd, SHUT_RDWR);
    pthread_mutex_unlock(&p->lock);
}

void tunnel_server_close(server_t *s)
{
    pthread_mutex_lock(&s->lock);
    s->closed = 1;
    pthread_cond_broadcast(&s->cond);
    pthread_mutex_unlock(&s->lock);
    if (s->fd >= 0)
        shutdown(s->fd, SHUT_RDWR);
}

void tunnel_server_free(server_t *s)
{
    while (s->head) {
        msg_t *m = s->head;
        s->head = m->next;
        tunnel_message_free(m);
    }
    for (peer_t *p = s->peers; p; p = p->next)
        tunnel_peer_close(p);
    if (s->fd >= 0)
        close(s->fd);
    free(s->admins);
    free(s);
}

static int sigpipe_fd[2];

static void on_signal(int sig)
{
    char c = (char)sig;
    if (write(sigpipe_fd[1], &c, 1) < 0)
        return;
}

/* Calls onStart, waits for SIGINT or SIGTERM, then calls onStop. */
void siin_start_service(void (*onStart)(void), void (*onStop)(void))
{
    struct sigaction sa;
    char c;
    if (pipe(sigpipe_fd) != 0)
        return;
    memset(&sa, 0, sizeof(sa));
    sa.sa_handler = on_signal;
    sigaction(SIGINT, &sa, NULL);
    sigaction(SIGTERM, &sa, NULL);
    onStart();
    while (read(sigpipe_fd[0], &c, 1) < 0)
        ;
    verbose_base("|tunnel| parando servico");
    onStop();
}
