/* Stand-in for plcommpro.dll, the pull SDK of the InBio access panels (not the real library):
 * the functions watchComm's InBioDLLImport calls, in the form it calls them. There is no network:
 * each ipaddress:port reaches a panel held in the memory of this process, with its parameters,
 * clock and tables (user, userauthorize, templatev10, timezone, transaction). Rows are kept as
 * "Field=value\tField=value"; GetDeviceData answers a header line and one comma-separated line
 * per row with the fields asked. A filter "Field=value" selects rows; any other filter (the
 * library sends "Pin<0" to empty a table) selects them all. Clock and DateTime are seconds since
 * 2000 on the panel's calendar of 31-day months.
 *   Standin_Swipe(ip, port, pin)   a user shows the card at door 1: a transaction is kept.
 * Built as ZkemkeeperAnyCpu/X64/plcommpro.dll next to the assembly that loads it. */
#include <stdio.h>
#include <stdlib.h>
#include <string.h>
#include <strings.h>
#include <time.h>
#include <pthread.h>

#define MAXDEV 8
#define NTABLES 5
static const char *tables[NTABLES] = { "user", "userauthorize", "templatev10", "timezone", "transaction" };
/* Fields that identify a row of each table: a row sent again with the same ones replaces it. */
static const char *keys[NTABLES] = { "Pin", "Pin\tAuthorizeDoorId", "Pin\tFingerID", "TimezoneId", "" };

struct table { char **rows; int *read; int n, cap; };
struct panel {
    char ip[64]; int port; long offset; int rt;
    char *params;
    struct table t[NTABLES];
};

static struct panel panels[MAXDEV];
static int npanels, lasterror;
static pthread_mutex_t lock = PTHREAD_MUTEX_INITIALIZER;

/* Value of a field of a row (case of the name ignored); 0 when absent. */
static int field(const char *row, const char *name, char *out, int size)
{
    int len = strlen(name);
    const char *p = row;
    while (p && *p) {
        if (strncasecmp(p, name, len) == 0 && p[len] == '=') {
            const char *v = p + len + 1, *end = strchr(v, '\t');
            int n = end ? (int)(end - v) : (int)strlen(v);
            if (n >= size) n = size - 1;
            memcpy(out, v, n);
            out[n] = 0;
            return 1;
        }
        p = strchr(p, '\t');
        if (p) p++;
    }
    return 0;
}

/* Sets one field of a row held in *row (appended when absent). */
static void set_field(char **row, const char *name, const char *value)
{
    char *r = *row, *s = malloc(strlen(r) + strlen(name) + strlen(value) + 3), *p;
    s[0] = 0;
    int found = 0;
    for (p = r; *p; ) {
        char *end = strchr(p, '\t');
        int n = end ? (int)(end - p) : (int)strlen(p);
        if (*s) strcat(s, "\t");
        if (strncasecmp(p, name, strlen(name)) == 0 && p[strlen(name)] == '=') {
            sprintf(s + strlen(s), "%s=%s", name, value);
            found = 1;
        } else
            strncat(s, p, n);
        p = end ? end + 1 : p + n;
    }
    if (!found)
        sprintf(s + strlen(s), "%s%s=%s", *s ? "\t" : "", name, value);
    free(r);
    *row = s;
}

static struct panel *panel_of(void *h)
{
    long i = (long)h - 1;
    return i >= 0 && i < npanels ? &panels[i] : NULL;
}

static int table_of(const char *name)
{
    for (int i = 0; i < NTABLES; i++)
        if (strcasecmp(name, tables[i]) == 0) return i;
    return -1;
}

static long ticks(struct panel *p)
{
    time_t now = time(NULL);
    struct tm tm;
    localtime_r(&now, &tm);
    long t = ((long)(tm.tm_year + 1900 - 2000) * 12 * 31 + tm.tm_mon * 31 + tm.tm_mday - 1) * 86400L
             + tm.tm_hour * 3600 + tm.tm_min * 60 + tm.tm_sec;
    return t + p->offset;
}

static void add_row(struct table *t, const char *row)
{
    if (t->n == t->cap) {
        t->cap = t->cap ? t->cap * 2 : 16;
        t->rows = realloc(t->rows, t->cap * sizeof(char *));
        t->read = realloc(t->read, t->cap * sizeof(int));
    }
    t->rows[t->n] = strdup(row);
    t->read[t->n++] = 0;
}

static int matches(const char *row, const char *filter)
{
    char name[64], want[256], have[256];
    const char *eq = strchr(filter, '=');
    if (!eq || eq - filter >= (int)sizeof(name)) return 1;
    memcpy(name, filter, eq - filter);
    name[eq - filter] = 0;
    snprintf(want, sizeof want, "%s", eq + 1);
    return field(row, name, have, sizeof have) && strcmp(have, want) == 0;
}

void *Connect(const char *parameters)
{
    char ip[64] = "", port[16] = "0", passwd[64] = "", pwd[64] = "", buf[512], *p;
    snprintf(buf, sizeof buf, "%s", parameters);
    for (p = buf; *p; p++) if (*p == ',') *p = '\t';
    field(buf, "ipaddress", ip, sizeof ip);
    field(buf, "port", port, sizeof port);
    field(buf, "passwd", passwd, sizeof passwd);
    pthread_mutex_lock(&lock);
    int i;
    for (i = 0; i < npanels; i++)
        if (strcmp(panels[i].ip, ip) == 0 && panels[i].port == atoi(port)) break;
    if (i == npanels && npanels < MAXDEV) {
        struct panel *n = &panels[npanels++];
        snprintf(n->ip, sizeof n->ip, "%s", ip);
        n->port = atoi(port);
        n->params = strdup("ComPwd=\tIPAddress=127.0.0.1\tGATEIPAddress=127.0.0.1\tNetMask=255.255.255.0\t"
                           "RS232BaudRate=38400\t~SerialNumber=INBIO0001\tLockCount=4\tReaderCount=4\tAuxInCount=4\t"
                           "AuxOutCount=4\tFirmVer=AC Ver 4.3.4 (stand-in)\t~ZKFPVersion=10\tAntiPassback=0\tInterLock=0");
    }
    void *h = NULL;
    if (i < npanels) {
        field(panels[i].params, "ComPwd", pwd, sizeof pwd);
        if (strcmp(pwd, passwd) == 0) h = (void *)(long)(i + 1);
        else lasterror = -8;
    } else
        lasterror = -2;
    pthread_mutex_unlock(&lock);
    return h;
}

void Disconnect(void *h)
{
    (void)h;
}

int PullLastError(void)
{
    return lasterror;
}

int GetDeviceParam(void *h, char *buffer, int size, const char *items)
{
    char names[4096], value[1024], *name, *save;
    struct panel *p;
    pthread_mutex_lock(&lock);
    if (!(p = panel_of(h))) { pthread_mutex_unlock(&lock); return lasterror = -2; }
    snprintf(names, sizeof names, "%s", items);
    buffer[0] = 0;
    for (name = strtok_r(names, ",", &save); name; name = strtok_r(NULL, ",", &save)) {
        if (strcasecmp(name, "DateTime") == 0)
            sprintf(value, "%ld", ticks(p));
        else if (!field(p->params, name, value, sizeof value))
            value[0] = 0;
        if ((int)(strlen(buffer) + strlen(name) + strlen(value) + 3) > size) { pthread_mutex_unlock(&lock); return lasterror = -3; }
        sprintf(buffer + strlen(buffer), "%s%s=%s", buffer[0] ? "," : "", name, value);
    }
    pthread_mutex_unlock(&lock);
    return 0;
}

int SetDeviceParam(void *h, const char *items)
{
    char buf[4096], *item, *save;
    struct panel *p;
    pthread_mutex_lock(&lock);
    if (!(p = panel_of(h))) { pthread_mutex_unlock(&lock); return lasterror = -2; }
    snprintf(buf, sizeof buf, "%s", items);
    for (item = strtok_r(buf, ",", &save); item; item = strtok_r(NULL, ",", &save)) {
        char *eq = strchr(item, '=');
        if (!eq) { pthread_mutex_unlock(&lock); return lasterror = -11; }
        *eq = 0;
        if (strcasecmp(item, "DateTime") == 0)
            p->offset += atol(eq + 1) - ticks(p);
        else
            set_field(&p->params, item, eq + 1);
    }
    pthread_mutex_unlock(&lock);
    return 0;
}

/* Operation 1 drives an output (door param1, output param2, param3 seconds); it is logged. */
int ControlDevice(void *h, int operation, int p1, int p2, int p3, int p4, const char *options)
{
    char row[256];
    struct panel *p;
    (void)p3; (void)p4; (void)options;
    pthread_mutex_lock(&lock);
    if (!(p = panel_of(h)) || operation != 1) { pthread_mutex_unlock(&lock); return lasterror = p ? -13 : -2; }
    sprintf(row, "Cardno=0\tPin=0\tVerified=200\tDoorID=%d\tEventType=8\tInOutState=%d\tTime_second=%ld", p1, p2, ticks(p));
    add_row(&p->t[4], row);
    pthread_mutex_unlock(&lock);
    return 0;
}

int GetDeviceData(void *h, char *buffer, int size, const char *table, const char *fields, const char *filter, const char *options)
{
    char names[1024], value[8192], *line = malloc(65536), *name, *save;
    struct panel *p;
    int ti, count = 0, only_new = options && strstr(options, "NewRecord") != NULL;
    pthread_mutex_lock(&lock);
    if (!(p = panel_of(h)) || (ti = table_of(table)) < 0) { pthread_mutex_unlock(&lock); free(line); return lasterror = p ? -13 : -2; }
    struct table *t = &p->t[ti];
    snprintf(names, sizeof names, "%s", fields);
    for (char *c = names; *c; c++) if (*c == '\t') *c = ',';
    snprintf(buffer, size, "%s\r\n", names);
    for (int i = 0; i < t->n; i++) {
        if ((only_new && t->read[i]) || !matches(t->rows[i], filter)) continue;
        snprintf(names, sizeof names, "%s", fields);
        line[0] = 0;
        int nf = 0;
        for (name = strtok_r(names, "\t", &save); name; name = strtok_r(NULL, "\t", &save)) {
            if (!field(t->rows[i], name, value, sizeof value)) value[0] = 0;
            sprintf(line + strlen(line), "%s%s", nf++ ? "," : "", value);
        }
        if ((int)(strlen(buffer) + strlen(line) + 3) > size) { pthread_mutex_unlock(&lock); free(line); return lasterror = -3; }
        strcat(buffer, line);
        strcat(buffer, "\r\n");
        t->read[i] = 1;
        count++;
    }
    pthread_mutex_unlock(&lock);
    free(line);
    return count;
}

int SetDeviceData(void *h, const char *table, const char *data, const char *options)
{
    char *rows = strdup(data), *row, *save, kbuf[64], *k, *ksave, a[256], b[256];
    struct panel *p;
    int ti;
    (void)options;
    pthread_mutex_lock(&lock);
    if (!(p = panel_of(h)) || (ti = table_of(table)) < 0) { pthread_mutex_unlock(&lock); free(rows); return lasterror = p ? -13 : -2; }
    struct table *t = &p->t[ti];
    for (row = strtok_r(rows, "\r\n", &save); row; row = strtok_r(NULL, "\r\n", &save)) {
        int i = t->n;
        if (*keys[ti])
            for (i = 0; i < t->n; i++) {
                int same = 1;
                snprintf(kbuf, sizeof kbuf, "%s", keys[ti]);
                for (k = strtok_r(kbuf, "\t", &ksave); k; k = strtok_r(NULL, "\t", &ksave))
                    if (!field(row, k, a, sizeof a) || !field(t->rows[i], k, b, sizeof b) || strcmp(a, b)) same = 0;
                if (same) break;
            }
        if (i < t->n) { free(t->rows[i]); t->rows[i] = strdup(row); }
        else add_row(t, row);
    }
    pthread_mutex_unlock(&lock);
    free(rows);
    return 0;
}

int DeleteDeviceData(void *h, const char *table, const char *filter, const char *options)
{
    struct panel *p;
    int ti, kept = 0;
    (void)options;
    pthread_mutex_lock(&lock);
    if (!(p = panel_of(h)) || (ti = table_of(table)) < 0) { pthread_mutex_unlock(&lock); return lasterror = p ? -13 : -2; }
    struct table *t = &p->t[ti];
    for (int i = 0; i < t->n; i++) {
        if (matches(t->rows[i], filter)) { free(t->rows[i]); continue; }
        t->read[kept] = t->read[i];
        t->rows[kept++] = t->rows[i];
    }
    t->n = kept;
    pthread_mutex_unlock(&lock);
    return 0;
}

/* The next event not yet reported: "time,pin,card,door,event,inout,verified"; 0 when none. */
int GetRTLog(void *h, char *buffer, int size)
{
    char pin[32], card[32], door[8], ev[8], io[8], vf[8], sec[32];
    struct panel *p;
    pthread_mutex_lock(&lock);
    if (!(p = panel_of(h))) { pthread_mutex_unlock(&lock); return lasterror = -2; }
    struct table *t = &p->t[4];
    if (p->rt >= t->n) { pthread_mutex_unlock(&lock); return 0; }
    const char *row = t->rows[p->rt++];
    field(row, "Pin", pin, sizeof pin); field(row, "Cardno", card, sizeof card); field(row, "DoorID", door, sizeof door);
    field(row, "EventType", ev, sizeof ev); field(row, "InOutState", io, sizeof io); field(row, "Verified", vf, sizeof vf);
    field(row, "Time_second", sec, sizeof sec);
    long s = atol(sec);
    snprintf(buffer, size, "%04ld-%02ld-%02ld %02ld:%02ld:%02ld,%s,%s,%s,%s,%s,%s\r\n", s / (86400L * 372) + 2000, s / (86400L * 31) % 12 + 1,
             s / 86400 % 31 + 1, s / 3600 % 24, s / 60 % 60, s % 60, pin, card, door, ev, io, vf);
    pthread_mutex_unlock(&lock);
    return 1;
}

/* A user shows the card at door 1 (entry); returns 0, or -1 for an unknown address or pin. */
int Standin_Swipe(const char *ip, int port, const char *pin)
{
    char row[256], want[64], card[64] = "0";
    int found = 0;
    pthread_mutex_lock(&lock);
    for (int i = 0; i < npanels; i++) {
        struct panel *p = &panels[i];
        if (strcmp(p->ip, ip) || p->port != port) continue;
        for (int u = 0; u < p->t[0].n; u++)
            if (field(p->t[0].rows[u], "Pin", want, sizeof want) && strcmp(want, pin) == 0) {
                field(p->t[0].rows[u], "CardNo", card, sizeof card);
                found = 1;
            }
        if (!found) break;
        sprintf(row, "Cardno=%s\tPin=%s\tVerified=4\tDoorID=1\tEventType=0\tInOutState=0\tTime_second=%ld", card, pin, ticks(p));
        add_row(&p->t[4], row);
    }
    pthread_mutex_unlock(&lock);
    return found ? 0 : -1;
}
