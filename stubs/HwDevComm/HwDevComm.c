/* Stand-in for HwDevComm.dll, the SDK of the FaceHanvon F810 face terminals (not the real
 * library): HwDev_Execute and HwDev_Finish as watchComm's FaceHanvonProtocol calls them. There is
 * no network: the DeviceInfo(... ip_address="" port_number="" password="") of each call reaches a
 * terminal held in the memory of this process. A command is text, Name(tag="value" ...); the
 * answer is Return(result="success" tag="value" ...) or Return(result="fail" reason="..."):
 *   SetX(...) / GetX()        settings kept as sent (Volume, DayLight, NetInfo, MAC_SN, ...)
 *   SetDateTime / GetDateTime the terminal's clock
 *   Set/Get/DeleteEmployee, GetEmployeeID, DeleteAllEmployee, and the same for Manager
 *   SetBell / GetBell         bells by bell_number; GetRecord(start_time end_time), DeleteAllRecord
 *   GetDeviceInfo             counts of users, faces, managers and records
 * The password of DeviceInfo must match the commukey of SetNetInfo (empty at first).
 *   Standin_FaceCheck(ip, port, id)   a user shows the face: a record is kept. */
#include <stdio.h>
#include <stdlib.h>
#include <string.h>
#include <time.h>
#include <pthread.h>

#define MAXDEV 8
#define NSECT 11
static const char *sections[NSECT] = { "Volume", "DayLight", "AttendanceInterval", "OnOffSchedule", "RelayTime", "NetInfo",
    "MagneAlarm", "FRAlarm", "RemoveAlarm", "MAC_SN", "WiegandOut" };
static const char *defaults[NSECT] = { "volume=\"5\"", "status=\"disable\" start_time=\"1-1 1\" end_time=\"2-1 1\" format=\"month_date\"",
    "interval=\"1\"", "turn_on_status=\"disable\" turn_on_time=\"07:00\" turn_off_status=\"disable\" turn_off_time=\"22:00\"",
    "relay_time=\"3\"", "ip=\"127000000001\" netmask=\"255255255000\" gateway=\"127000000001\" commukey=\"\"",
    "status=\"disable\" magne_delay=\"0\" magne_period=\"0\"", "status=\"disable\" fr_times=\"0\" fr_period=\"0\"", "status=\"disable\"",
    "SN=\"F810-0001\" MAC=\"00-1B-29-00-08-10\"",
    "pattern=\"w26\" content=\"CardNumber\" pulse_width=\"100\" interval=\"1000\" site_code=\"0\" oem_bit=\"0\" oem_value=\"0\" "
    "area_bit=\"0\" area_value=\"0\" card_bit=\"24\" event_start=\"0\" event_end=\"12\" odd_start=\"13\" odd_end=\"25\"" };

struct list { char **item; int n; };
struct terminal {
    char ip[64], port[16];
    long offset;
    char *sect[NSECT];
    struct list employees, managers, bells, records;
};

static struct terminal terms[MAXDEV];
static int nterms;
static pthread_mutex_t lock = PTHREAD_MUTEX_INITIALIZER;

/* Value of tag="value" in text; the tag must start the text or follow a space or '('. */
static int tag(const char *text, const char *name, char *out, int size)
{
    int len = strlen(name);
    for (const char *p = strstr(text, name); p; p = strstr(p + 1, name)) {
        if ((p == text || p[-1] == ' ' || p[-1] == '(') && p[len] == '=' && p[len + 1] == '"') {
            const char *v = p + len + 2, *end = strchr(v, '"');
            int n = end ? (int)(end - v) : (int)strlen(v);
            if (n >= size) n = size - 1;
            memcpy(out, v, n);
            out[n] = 0;
            return 1;
        }
    }
    return 0;
}

static void put(struct list *l, int at, const char *text)
{
    if (at < l->n) { free(l->item[at]); l->item[at] = strdup(text); return; }
    l->item = realloc(l->item, (l->n + 1) * sizeof(char *));
    l->item[l->n++] = strdup(text);
}

static void drop(struct list *l, int at)
{
    free(l->item[at]);
    memmove(l->item + at, l->item + at + 1, (l->n - at - 1) * sizeof(char *));
    l->n--;
}

/* Index of the entry whose key tag has the value, or l->n. */
static int find(struct list *l, const char *key, const char *value)
{
    char v[64];
    int i;
    for (i = 0; i < l->n; i++)
        if (tag(l->item[i], key, v, sizeof v) && strcmp(v, value) == 0) break;
    return i;
}

static struct terminal *terminal_of(const char *info)
{
    char ip[64] = "", port[16] = "";
    tag(info, "ip_address", ip, sizeof ip);
    tag(info, "port_number", port, sizeof port);
    for (int i = 0; i < nterms; i++)
        if (strcmp(terms[i].ip, ip) == 0 && strcmp(terms[i].port, port) == 0) return &terms[i];
    if (nterms == MAXDEV) return NULL;
    struct terminal *t = &terms[nterms++];
    snprintf(t->ip, sizeof t->ip, "%s", ip);
    snprintf(t->port, sizeof t->port, "%s", port);
    for (int i = 0; i < NSECT; i++) t->sect[i] = strdup(defaults[i]);
    return t;
}

static struct tm clock_of(struct terminal *t)
{
    time_t now = time(NULL) + t->offset;
    struct tm tm;
    localtime_r(&now, &tm);
    return tm;
}

static char *grow(char *s, const char *more)
{
    s = realloc(s, strlen(s) + strlen(more) + 1);
    return strcat(s, more);
}

/* Answers one command; returns a malloc'd text. */
static char *run(struct terminal *t, const char *cmd)
{
    char name[64] = "", v[64], w[64], line[512];
    const char *args = strchr(cmd, '(');
    char *ok = strdup("Return(result=\"success\" ");
    struct list *people = NULL;
    int n = args ? (int)(args - cmd) : 0, i;
    if (!args || n >= (int)sizeof name) { free(ok); return strdup("Return(result=\"fail\" reason=\"unknown command\")"); }
    memcpy(name, cmd, n);
    args++;
    const char *close = strrchr(args, ')');
    char *body = strndup(args, close ? (size_t)(close - args) : strlen(args));
    if (strstr(name, "Employee")) people = &t->employees;
    if (strstr(name, "Manager")) people = &t->managers;
    for (i = 0; i < NSECT; i++)
        if (strcmp(name + 3, sections[i]) == 0) break;
    if (i < NSECT && strncmp(name, "Set", 3) == 0) {
        free(t->sect[i]);
        t->sect[i] = strdup(body);
    } else if (i < NSECT && strncmp(name, "Get", 3) == 0)
        ok = grow(ok, t->sect[i]);
    else if (strcmp(name, "SetDateTime") == 0) {
        struct tm tm = { 0 };
        if (!tag(args, "date", v, sizeof v) || !tag(args, "time", w, sizeof w)
            || sscanf(v, "%d-%d-%d", &tm.tm_year, &tm.tm_mon, &tm.tm_mday) != 3
            || sscanf(w, "%d:%d:%d", &tm.tm_hour, &tm.tm_min, &tm.tm_sec) != 3) goto bad;
        tm.tm_year -= 1900; tm.tm_mon--; tm.tm_isdst = -1;
        t->offset = (long)(mktime(&tm) - time(NULL));
    } else if (strcmp(name, "GetDateTime") == 0) {
        struct tm tm = clock_of(t);
        strftime(line, sizeof line, "date=\"%Y-%m-%d\" time=\"%H:%M:%S\" ", &tm);
        ok = grow(ok, line);
    } else if (people && strncmp(name, "Set", 3) == 0) {
        if (!tag(args, "id", v, sizeof v)) goto bad;
        put(people, find(people, "id", v), body);
    } else if (people && strstr(name, "ID")) {
        for (int k = 0; k < people->n; k++) {
            tag(people->item[k], "id", v, sizeof v);
            snprintf(line, sizeof line, "id=\"%s\" ", v);
            ok = grow(ok, line);
        }
    } else if (people && strstr(name, "All")) {
        while (people->n) drop(people, 0);
    } else if (people) {
        int k;
        if (!tag(args, "id", v, sizeof v) || (k = find(people, "id", v)) == people->n) {
            free(ok); free(body);
            return strdup("Return(result=\"fail\" reason=\"unknown id\")");
        }
        if (name[0] == 'G') ok = grow(ok, people->item[k]);
        else drop(people, k);
    } else if (strcmp(name, "SetBell") == 0) {
        char num[16], st[16], snd[16], at[16], times[16];
        int h = 0, m = 0;
        if (!tag(args, "bell_number", num, sizeof num)) goto bad;
        tag(args, "status", st, sizeof st); tag(args, "bell_sound", snd, sizeof snd);
        tag(args, "alarm_time", at, sizeof at); tag(args, "bell_times", times, sizeof times);
        sscanf(at, "%d:%d", &h, &m);
        snprintf(line, sizeof line, "bell_number=\"%s\" bell_sound=\"%s\" alarm_time=\"%02d:%02d\" bell_times=\"%s\" status=\"%s\" ",
                 num, snd, h, m, times, st);
        put(&t->bells, find(&t->bells, "bell_number", num), line);
    } else if (strcmp(name, "GetBell") == 0) {
        for (int k = 0; k < t->bells.n; k++) ok = grow(ok, t->bells.item[k]);
    } else if (strcmp(name, "GetRecord") == 0) {
        char from[32] = "", to[32] = "9999";
        tag(args, "start_time", from, sizeof from);
        tag(args, "end_time", to, sizeof to);
        ok = grow(ok, "\r\n");
        for (int k = 0; k < t->records.n; k++) {
            tag(t->records.item[k], "time", v, sizeof v);
            if (strcmp(v, from) >= 0 && strcmp(v, to) <= 0) { ok = grow(ok, t->records.item[k]); ok = grow(ok, "\r\n"); }
        }
    } else if (strcmp(name, "DeleteAllRecord") == 0) {
        while (t->records.n) drop(&t->records, 0);
    } else if (strcmp(name, "GetDeviceInfo") == 0) {
        int faces = 0;
        for (int k = 0; k < t->employees.n; k++)
            if (strstr(t->employees.item[k], "face_data=")) faces++;
        struct tm tm = clock_of(t);
        strftime(w, sizeof w, "%Y-%m-%d %H:%M:%S", &tm);
        snprintf(line, sizeof line, "time=\"%s\" edition=\"F810 stand-in 1.0\" max_managernum=\"10\" managernum=\"%d\" "
                 "max_faceregist=\"1000\" real_faceregist=\"%d\" max_cardregist=\"1000\" real_cardregist=\"%d\" "
                 "max_facerecord=\"100000\" real_facerecord=\"%d\" max_photorecord=\"1000\" real_photorecord=\"0\" ",
                 w, t->managers.n, faces, t->employees.n, t->records.n);
        ok = grow(ok, line);
    } else if (strcmp(name, "OpenDoor") && strcmp(name, "InitDevice") && strcmp(name, "RestartDevice")) {
        free(ok); free(body);
        return strdup("Return(result=\"fail\" reason=\"unknown command\")");
    }
    free(body);
    return grow(ok, ")");
bad:
    free(ok); free(body);
    return strdup("Return(result=\"fail\" reason=\"bad parameter\")");
}

int HwDev_Execute(const char *devInfo, int devInfoLen, const char *send, int sendLen, char **recv, unsigned *recvLen, void *progress)
{
    char key[64] = "", pwd[64] = "", *cmd = strndup(send, sendLen);
    (void)devInfoLen; (void)progress;
    pthread_mutex_lock(&lock);
    struct terminal *t = terminal_of(devInfo);
    tag(devInfo, "password", pwd, sizeof pwd);
    if (t) {
        int i;
        for (i = 0; strcmp(sections[i], "NetInfo"); i++) ;
        tag(t->sect[i], "commukey", key, sizeof key);
    }
    *recv = !t || strcmp(key, pwd) ? strdup("Return(result=\"fail\" reason=\"select socket error\")") : run(t, cmd);
    *recvLen = strlen(*recv);
    pthread_mutex_unlock(&lock);
    free(cmd);
    return 0;
}

int HwDev_Finish(char **recv)
{
    free(*recv);
    *recv = NULL;
    return 0;
}

/* A user shows the face: a record at the terminal's clock; -1 for an unknown address or id. */
int Standin_FaceCheck(const char *ip, int port, const char *id)
{
    char line[256], when[32], p[16];
    snprintf(p, sizeof p, "%d", port);
    int r = -1;
    pthread_mutex_lock(&lock);
    for (int i = 0; i < nterms; i++) {
        struct terminal *t = &terms[i];
        if (strcmp(t->ip, ip) || strcmp(t->port, p) || find(&t->employees, "id", id) == t->employees.n) continue;
        struct tm tm = clock_of(t);
        strftime(when, sizeof when, "%Y-%m-%d %H:%M:%S", &tm);
        snprintf(line, sizeof line, "time=\"%s\" id=\"%s\" workcode=\"0\" status=\"0\" card_src=\"from_check\"", when, id);
        put(&t->records, t->records.n, line);
        r = 0;
    }
    pthread_mutex_unlock(&lock);
    return r;
}
