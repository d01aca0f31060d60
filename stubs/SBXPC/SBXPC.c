/* Stand-in for SBXPC.dll, the SDK of the NU1100 access clocks (not the real library): the functions
 * watchComm's NU1100SBXPCDLLImport declares. There is no network: ConnectTcpip ties a machine
 * number to the clock at ip:port, held in the memory of this process (connection password 0): its
 * clock, parameters (GetDeviceInfo ids), enrolls by user and backup number (0-9 fingerprint
 * templates of 1404 bytes, 10 password, 11 card), names, access weeks, punch records, management
 * logs (kept for each change made through the SDK), door status and long-info blocks (kept as sent).
 * A false result leaves the reason in GetLastError (1 comport, 4 invalid parameter, 5 not carried
 * out, 6 end of data, 100 no device).
 *   Standin_Verify(ip, port, enroll, verifyMode)   a user identifies at the clock: a punch record. */
#include <stdio.h>
#include <stdlib.h>
#include <string.h>
#include <time.h>
#include <pthread.h>

#define MAXDEV 8
#define MAXMACH 16
#define MAXUSERS 256
#define MAXLOGS 1024
#define TEMPLATE 1404
#define LONGINFO 256

struct user { int enroll, used, privilege, week1, week2; unsigned mask; long long password, card; char name[64]; unsigned char fp[10][TEMPLATE]; };
struct log { int a, b, c, d; time_t when; int read; };
struct clock_ {
    char ip[64]; int port; long offset;
    int info[32], door;
    struct user users[MAXUSERS];
    struct log glogs[MAXLOGS], slogs[MAXLOGS];
    int nglogs, nslogs;
    int longinfo[8][LONGINFO];
};

static struct clock_ clocks[MAXDEV];
static int nclocks, lasterror;
static struct clock_ *machines[MAXMACH];
/* Read positions of ReadGeneralLogData/ReadSuperLogData (0) and ReadAllUserID (user, backup). */
static int cursor[MAXMACH][2];
static pthread_mutex_t lock = PTHREAD_MUTEX_INITIALIZER;

#define ENTER(m) struct clock_ *c; pthread_mutex_lock(&lock); \
    if ((m) < 0 || (m) >= MAXMACH || !(c = machines[m])) return fail(100);
#define DONE(r) do { int r_ = (r); pthread_mutex_unlock(&lock); return r_; } while (0)

static int fail(int error) { lasterror = error; pthread_mutex_unlock(&lock); return 0; }

static void slog(struct clock_ *c, int enroll, int manipulation, int backup)
{
    if (c->nslogs < MAXLOGS)
        c->slogs[c->nslogs++] = (struct log){ c->info[2], enroll, manipulation, backup, time(NULL) + c->offset, 0 };
}

static struct user *user_of(struct clock_ *c, int enroll, int create)
{
    struct user *free_ = NULL;
    for (int i = 0; i < MAXUSERS; i++) {
        if (c->users[i].used && c->users[i].enroll == enroll) return &c->users[i];
        if (!c->users[i].used && !free_) free_ = &c->users[i];
    }
    if (!create || !free_) return NULL;
    memset(free_, 0, sizeof *free_);
    free_->used = 1;
    free_->enroll = enroll;
    return free_;
}

static void split(time_t t, int *y, int *mo, int *d, int *h, int *mi, int *s)
{
    struct tm tm;
    localtime_r(&t, &tm);
    *y = tm.tm_year + 1900; *mo = tm.tm_mon + 1; *d = tm.tm_mday; *h = tm.tm_hour; *mi = tm.tm_min; *s = tm.tm_sec;
}

int ConnectTcpip(int machine, const char *ip, int port, int password)
{
    int i;
    pthread_mutex_lock(&lock);
    if (machine < 0 || machine >= MAXMACH) return fail(4);
    for (i = 0; i < nclocks; i++)
        if (strcmp(clocks[i].ip, ip) == 0 && clocks[i].port == port) break;
    if (i == nclocks) {
        if (nclocks == MAXDEV) return fail(1);
        struct clock_ *c = &clocks[nclocks++];
        snprintf(c->ip, sizeof c->ip, "%s", ip);
        c->port = port;
        int defaults[19] = { 0, 10, machine, 0, 0, 5, 100, 100, 10, 0, 0, 0, 0, 0, 0, 0, 10, 0, 0 };
        memcpy(c->info, defaults, sizeof defaults);
    }
    if (password != 0) return fail(1);
    machines[machine] = &clocks[i];
    DONE(1);
}

void Disconnect(int machine)
{
    pthread_mutex_lock(&lock);
    if (machine >= 0 && machine < MAXMACH) machines[machine] = NULL;
    pthread_mutex_unlock(&lock);
}

void GetLastError(int *error) { *error = lasterror; }

int GetDeviceStatus(int machine, int status, int *value)
{
    ENTER(machine);
    int n[8] = { 0 };
    for (int i = 0; i < MAXUSERS; i++) {
        struct user *u = &c->users[i];
        if (!u->used) continue;
        n[0] += u->privilege != 0;
        n[1]++;
        for (int f = 0; f < 10; f++) n[2] += (u->mask >> f) & 1;
        n[3] += (u->mask >> 10) & 1;
        n[6] += (u->mask >> 11) & 1;
    }
    n[4] = c->nslogs;
    n[5] = c->nglogs;
    if (status < 1 || status > 8) return fail(4);
    *value = n[status - 1];
    DONE(1);
}

int GetDeviceInfo(int machine, int info, int *value)
{
    ENTER(machine);
    if (info < 1 || info >= 32) return fail(4);
    *value = c->info[info];
    DONE(1);
}

int SetDeviceInfo(int machine, int info, int value)
{
    ENTER(machine);
    if (info < 1 || info >= 32) return fail(4);
    c->info[info] = value;
    slog(c, 0, 9, 0);
    DONE(1);
}

int GetDeviceTime(int machine, int *y, int *mo, int *d, int *h, int *mi, int *s)
{
    ENTER(machine);
    split(time(NULL) + c->offset, y, mo, d, h, mi, s);
    DONE(1);
}

int SetDeviceTime1(int machine, int y, int mo, int d, int h, int mi, int s)
{
    ENTER(machine);
    struct tm tm = { .tm_year = y - 1900, .tm_mon = mo - 1, .tm_mday = d, .tm_hour = h, .tm_min = mi, .tm_sec = s, .tm_isdst = -1 };
    c->offset = (long)(mktime(&tm) - time(NULL));
    slog(c, 0, 10, 0);
    DONE(1);
}

int GetSerialNumber(int machine, char *serial)
{
    ENTER(machine);
    sprintf(serial, "NU1100-%05d", c->port);
    DONE(1);
}

int GetProductCode(int machine, char *code)
{
    ENTER(machine);
    strcpy(code, "NU1100");
    DONE(1);
}

int GetBackupNumber(int machine) { (void)machine; return 12; }

int ReadGeneralLogData(int machine, int readMark)
{
    ENTER(machine);
    (void)readMark;
    cursor[machine][0] = 0;
    DONE(1);
}

/* The next punch record not read yet; false with error 6 at the end. */
int GetGeneralLogData(int machine, int *tm_, int *enroll, int *em, int *verify, int *y, int *mo, int *d, int *h, int *mi, int *s)
{
    ENTER(machine);
    int *i = &cursor[machine][0];
    while (*i < c->nglogs && c->glogs[*i].read) (*i)++;
    if (*i >= c->nglogs) return fail(6);
    struct log *l = &c->glogs[(*i)++];
    l->read = 1;
    *tm_ = l->a; *enroll = l->b; *em = l->c; *verify = l->d;
    split(l->when, y, mo, d, h, mi, s);
    DONE(1);
}

int ReadSuperLogData(int machine)
{
    ENTER(machine);
    cursor[machine][0] = 0;
    DONE(1);
}

int GetSuperLogData(int machine, int *tm_, int *enroll, int *manipulation, int *backup, int *y, int *mo, int *d, int *h, int *mi, int *s)
{
    ENTER(machine);
    int *i = &cursor[machine][0];
    if (*i >= c->nslogs) return fail(6);
    struct log *l = &c->slogs[(*i)++];
    *tm_ = l->a; *enroll = l->b; *manipulation = l->c; *backup = l->d;
    split(l->when, y, mo, d, h, mi, s);
    DONE(1);
}

int EmptySuperLogData(int machine)
{
    ENTER(machine);
    c->nslogs = 0;
    DONE(1);
}

int ReadAllUserID(int machine)
{
    ENTER(machine);
    cursor[machine][0] = cursor[machine][1] = 0;
    DONE(1);
}

/* The next (user, backup number) enrolled; false with error 6 at the end. */
int GetAllUserID(int machine, int *enroll, int *backup, int *privilege, int *enable)
{
    ENTER(machine);
    int *u = &cursor[machine][0], *b = &cursor[machine][1];
    for (; *u < MAXUSERS; (*u)++, *b = 0)
        for (; *b < 12; (*b)++)
            if (c->users[*u].used && (c->users[*u].mask >> *b) & 1) {
                *enroll = c->users[*u].enroll; *backup = (*b)++; *privilege = c->users[*u].privilege; *enable = 1;
                DONE(1);
            }
    return fail(6);
}

int GetEnrollData(int machine, int enroll, int backup, int *privilege, unsigned char *data, long long *password)
{
    ENTER(machine);
    struct user *u = user_of(c, enroll, 0);
    if (!u || backup < 0 || backup > 11 || !((u->mask >> backup) & 1)) return fail(5);
    *privilege = u->privilege;
    if (backup < 10 && data) memcpy(data, u->fp[backup], TEMPLATE);
    if (backup == 10) *password = u->password;
    if (backup == 11) *password = u->card;
    DONE(1);
}

int SetEnrollData(int machine, int enroll, int backup, int privilege, const unsigned char *data, long long password)
{
    ENTER(machine);
    if (backup < 0 || backup > 11 || (backup < 10 && !data)) return fail(4);
    struct user *u = user_of(c, enroll, 1);
    if (!u) return fail(7);
    if (!u->mask) slog(c, enroll, privilege ? 4 : 3, backup);
    u->privilege = privilege;
    u->mask |= 1u << backup;
    if (backup < 10) memcpy(u->fp[backup], data, TEMPLATE);
    if (backup == 10) u->password = password;
    if (backup == 11) u->card = password;
    DONE(1);
}

/* Backup 0-11 deletes that enroll, 12 every enroll of the user, 13 its fingerprints. */
int DeleteEnrollData(int machine, int enroll, int backup)
{
    ENTER(machine);
    struct user *u = user_of(c, enroll, 0);
    unsigned mask = backup == 12 ? 0xFFF : backup == 13 ? 0x3FF : backup >= 0 && backup < 12 ? 1u << backup : 0;
    if (!u || !(u->mask & mask)) return fail(5);
    u->mask &= ~mask;
    if (!u->mask) u->used = 0;
    slog(c, enroll, backup == 10 ? 6 : backup == 11 ? 7 : 5, backup);
    DONE(1);
}

int EmptyEnrollData(int machine)
{
    ENTER(machine);
    memset(c->users, 0, sizeof c->users);
    slog(c, 0, 5, 12);
    DONE(1);
}

int ClearKeeperData(int machine)
{
    ENTER(machine);
    memset(c->users, 0, sizeof c->users);
    memset(c->longinfo, 0, sizeof c->longinfo);
    c->nglogs = c->nslogs = 0;
    slog(c, 0, 8, 0);
    DONE(1);
}

int GetUserName(int machine, int enroll, char *name)
{
    ENTER(machine);
    struct user *u = user_of(c, enroll, 0);
    if (!u) return fail(5);
    strcpy(name, u->name);
    DONE(1);
}

int SetUserName(int machine, int enroll, const char *name)
{
    ENTER(machine);
    struct user *u = user_of(c, enroll, 0);
    if (!u) return fail(5);
    snprintf(u->name, sizeof u->name, "%s", name);
    DONE(1);
}

int GetUserCtrl(int machine, int enroll, int *week1, int *week2)
{
    ENTER(machine);
    struct user *u = user_of(c, enroll, 0);
    if (!u) return fail(5);
    *week1 = u->week1; *week2 = u->week2;
    DONE(1);
}

int SetUserCtrl(int machine, int enroll, int week1, int week2)
{
    ENTER(machine);
    struct user *u = user_of(c, enroll, 0);
    if (!u) return fail(5);
    u->week1 = week1; u->week2 = week2;
    DONE(1);
}

/* One door (1). Statuses 1-4 (forced open, forced closed, opened by program, automatic) are kept
 * and read back as the same numbers; 0 is the user-controlled state the clock starts in. */
int GetDoorStatus(int machine, int door, int *status)
{
    ENTER(machine);
    if (door != 1) return fail(4);
    *status = c->door;
    DONE(1);
}

int SetDoorStatus(int machine, int door, int status)
{
    ENTER(machine);
    if (door != 1 || status < 1 || status > 6) return fail(4);
    if (status <= 4) c->door = status;
    DONE(1);
}

int GetDeviceLongInfo(int machine, int info, int *values)
{
    ENTER(machine);
    if (info < 1 || info > 6) return fail(4);
    memcpy(values, c->longinfo[info], sizeof c->longinfo[info]);
    DONE(1);
}

int SetDeviceLongInfo(int machine, int info, const int *values)
{
    ENTER(machine);
    if (info < 1 || info > 6) return fail(4);
    memcpy(c->longinfo[info], values, sizeof c->longinfo[info]);
    slog(c, 0, 13, 0);
    DONE(1);
}

int Standin_Verify(const char *ip, int port, int enroll, int verifyMode)
{
    int r = -1;
    pthread_mutex_lock(&lock);
    for (int i = 0; i < nclocks; i++) {
        struct clock_ *c = &clocks[i];
        if (strcmp(c->ip, ip) || c->port != port || !user_of(c, enroll, 0) || c->nglogs == MAXLOGS) continue;
        c->glogs[c->nglogs++] = (struct log){ c->info[2], enroll, c->info[2], verifyMode, time(NULL) + c->offset, 0 };
        r = 0;
    }
    pthread_mutex_unlock(&lock);
    return r;
}
