/*
 * vostubs.c: libvostubs.so, the native stand-in used when the code runs under Mono on Linux.
 *
 * It stands in for:
 *   - kernel32.dll: the file-handle, lock, INI-file, module-name and debug-output entry points
 *     the code calls, as working replacements over POSIX calls;
 *   - user32.dll: CharToOemBuffA/OemToCharBuffA (Windows-1252 <-> code page 437) and LoadStringW
 *     (no string tables here: always "not found");
 *   - the IDE's repository engine cavoadam.dll and its cavosupp.dll: a plain stand-in that serves
 *     a repository read from a text file (format below) instead of the IDE's own repository.
 *
 * Mono finds these functions through the <dllmap>/<dllentry> lines of the .config file beside
 * each assembly (SDKDef28.dll.config, Facelift.dll.config, VulcanRTFuncs.dll.config,
 * FaceliftProConsole.exe.config). Decorated names such as _AppOpen@4 cannot be ELF export names,
 * so each is mapped there to the plain C name used here (AppOpen).
 *
 * Errors: the imports are declared SetLastError=true, and under Mono Marshal.GetLastWin32Error
 * reads errno right after the call, so every failing kernel32 function leaves the Windows error
 * code (2 file not found, 3 path not found, 5 access denied, 6 invalid handle, 32 sharing
 * violation, 33 lock violation, 80 file exists, ...) in errno.
 *
 * Strings: the kernel32 "A" functions take bytes as they are. The DllImports of CreateFileW,
 * GetModuleHandleW and OutputDebugStringW use CharSet.Auto with a string parameter, which Mono
 * on Linux marshals as UTF-8, so those "W" functions take char* here too.
 *
 * Repository file
 * ---------------
 * The path comes from the environment variable FACELIFT_REPOSITORY. The file is read on the first
 * repository call and read again whenever the variable or the file changes. Without it, the
 * repository is empty and every query answers "unknown".
 *
 * One item per line, fields separated by '|'. Blank lines and lines starting with '#' are
 * skipped. The last field of a line takes the rest of the line, '|' included. Fields are taken
 * as written (no trimming). Numbers are decimal or 0x-hexadecimal. Text fields may carry the
 * escapes \n, \r, \t and \\.
 *
 *   project|<name>|<directory>
 *   app|<aid>|<name>|<exported name>|<exe name>|<expanded exe name>|<group>|<syslib 0/1>|<used aids>
 *   module|<rid>|<name>|<exported name>|<extern file>|<visible 0/1>
 *   entity|<rid>|<module rid>|<name>|<type>|<block type>|<subtype>|<visibility>|<prototype>
 *   data|<entity rid>|<kind>|<text>
 *
 * <used aids> is a comma-separated list of application ids (may be empty): the applications this
 * one uses as libraries, in search-path order. Module and entity rids carry the id of their
 * application in the top byte (Rid2Aid(rid) = rid >> 24), e.g. module 0x01000001 of application
 * 1. <type>, <block type>, <subtype> and <visibility> are numbers (block type 17 Function,
 * 21 Method, 23 Class, ...; visibility 2 exported, 1 module). A data line gives an entity its data
 * record of that kind (4 custom data, 6 static source, 7 source); the record's length is the
 * byte length of the unescaped text. Entity names become atoms: _EntQueryName answers an atom
 * id that _SysGetAtomName turns back into the name.
 *
 * Example:
 *   project|Demo|/tmp/demo
 *   app|1|Base Library|BaseLib|base.dll|/tmp/demo/base.dll|Libraries|0|
 *   app|2|Demo App|DemoApp|demo.exe|/tmp/demo/demo.exe|Programs|0|1
 *   module|0x02000001|Start|Start|start.prg|1
 *   entity|0x02000010|0x02000001|Start|1|17|0|2|FUNCTION Start() AS VOID
 *   data|0x02000010|7|FUNCTION Start() AS VOID\n? "Hello"\nRETURN
 *
 * Repository calls answer status 0 on success and 1 for an unknown id or the end of a list.
 * Text comes back NUL-terminated in the caller's buffer, cut to its length. Out-values are
 * 4-byte (uint or BOOL), except the application ids of _AppSPathGetFirst/_AppSPathGetNext,
 * which are 2-byte (ushort). Pointers returned by _RecGet, _RecLoaded, _RecStore and
 * _SysGetAtomName belong to this library and stay valid for the process; the text _ExpandSysVars
 * returns belongs to it too and stays valid for the next eight calls.
 */

#define _GNU_SOURCE
#include <ctype.h>
#include <errno.h>
#include <fcntl.h>
#include <libgen.h>
#include <limits.h>
#include <pthread.h>
#include <stdint.h>
#include <stdio.h>
#include <stdlib.h>
#include <string.h>
#include <strings.h>
#include <sys/stat.h>
#include <sys/types.h>
#include <unistd.h>

#define EXPORT __attribute__((visibility("default")))

/* Windows error codes left in errno. */
#define ERROR_FILE_NOT_FOUND          2
#define ERROR_PATH_NOT_FOUND          3
#define ERROR_TOO_MANY_OPEN_FILES     4
#define ERROR_ACCESS_DENIED           5
#define ERROR_INVALID_HANDLE          6
#define ERROR_NOT_ENOUGH_MEMORY       8
#define ERROR_WRITE_PROTECT           19
#define ERROR_GEN_FAILURE             31
#define ERROR_SHARING_VIOLATION       32
#define ERROR_LOCK_VIOLATION          33
#define ERROR_FILE_EXISTS             80
#define ERROR_INVALID_PARAMETER       87
#define ERROR_DISK_FULL               112
#define ERROR_INSUFFICIENT_BUFFER     122
#define ERROR_MOD_NOT_FOUND           126
#define ERROR_NEGATIVE_SEEK           131
#define ERROR_NOT_LOCKED              158
#define ERROR_FILENAME_EXCED_RANGE    206
#define ERROR_RESOURCE_NAME_NOT_FOUND 1814

/* ------------------------------------------------------------------------------------------
 * Shared helpers: errno to Windows codes, Windows paths.
 * ------------------------------------------------------------------------------------------ */

static pthread_mutex_t lock_all = PTHREAD_MUTEX_INITIALIZER;

/* A path with '\' separators (as Windows code builds them) gets '/' instead. Caller frees. */
static char *posix_path(const char *p)
{
    char *s = strdup(p), *c;
    if (!s) return NULL;
    for (c = s; *c; c++)
        if (*c == '\\') *c = '/';
    return s;
}

static int parent_missing(const char *path)
{
    struct stat st;
    char *d = strdup(path);
    int missing;
    if (!d) return 0;
    missing = !(stat(dirname(d), &st) == 0 && S_ISDIR(st.st_mode));
    free(d);
    return missing;
}

/* Windows code for the errno of a failed call on path (path may be NULL). */
static int win_error(int e, const char *path)
{
    switch (e) {
    case ENOENT:       return (path && parent_missing(path)) ? ERROR_PATH_NOT_FOUND : ERROR_FILE_NOT_FOUND;
    case ENOTDIR:      return ERROR_PATH_NOT_FOUND;
    case EACCES:
    case EPERM:
    case EISDIR:       return ERROR_ACCESS_DENIED;
    case EROFS:        return ERROR_WRITE_PROTECT;
    case EEXIST:       return ERROR_FILE_EXISTS;
    case EMFILE:
    case ENFILE:       return ERROR_TOO_MANY_OPEN_FILES;
    case EBADF:        return ERROR_INVALID_HANDLE;
    case ENOSPC:       return ERROR_DISK_FULL;
    case ENAMETOOLONG: return ERROR_FILENAME_EXCED_RANGE;
    case EINVAL:       return ERROR_INVALID_PARAMETER;
    case ENOMEM:       return ERROR_NOT_ENOUGH_MEMORY;
    case EAGAIN:       return ERROR_LOCK_VIOLATION;
    default:           return ERROR_GEN_FAILURE;
    }
}

/* ------------------------------------------------------------------------------------------
 * kernel32: file handles. A handle is a small number ((slot + 1) * 4) so that the runtime's
 * IntPtr.ToInt32() tests work; INVALID_HANDLE_VALUE is -1. Share modes are checked between the
 * handles of this process as Windows does (error 32).
 * ------------------------------------------------------------------------------------------ */

#define INVALID_HANDLE_VALUE ((void *)(intptr_t)-1)
#define GENERIC_READ   0x80000000u
#define GENERIC_WRITE  0x40000000u
#define GENERIC_ALL    0x10000000u
#define FILE_SHARE_READ  1u
#define FILE_SHARE_WRITE 2u

typedef struct {
    int used;
    int fd;
    dev_t dev;
    ino_t ino;
    int can_read, can_write;
    uint32_t share;
} FileSlot;

static FileSlot *slots;
static int nslots;

static FileSlot *slot_of(void *h)
{
    intptr_t v = (intptr_t)h;
    if (v <= 0 || v % 4 != 0 || v / 4 > nslots || !slots[v / 4 - 1].used) return NULL;
    return &slots[v / 4 - 1];
}

EXPORT void *CreateFileW(const char *lpFileName, uint32_t dwDesiredAccess, uint32_t dwShareMode,
                         void *lpSecurityAttributes, uint32_t dwCreationDisposition,
                         uint32_t dwFlagsAndAttributes, void *hTemplateFile)
{
    int rd, wr, flags, fd, i, err, truncate = 0;
    char *path;
    struct stat st;
    (void)lpSecurityAttributes; (void)hTemplateFile;

    if (!lpFileName) { errno = ERROR_INVALID_PARAMETER; return INVALID_HANDLE_VALUE; }
    rd = (dwDesiredAccess & (GENERIC_READ | GENERIC_ALL | 0x1u)) != 0;
    wr = (dwDesiredAccess & (GENERIC_WRITE | GENERIC_ALL | 0x2u | 0x4u)) != 0;
    flags = (rd && wr) ? O_RDWR : (wr ? O_WRONLY : O_RDONLY);
    switch (dwCreationDisposition) {
    case 1: flags |= O_CREAT | O_EXCL; break;          /* CREATE_NEW */
    case 2: flags |= O_CREAT; truncate = 1; break;     /* CREATE_ALWAYS */
    case 3: break;                                     /* OPEN_EXISTING */
    case 4: flags |= O_CREAT; break;                   /* OPEN_ALWAYS */
    case 5: truncate = 1; break;                       /* TRUNCATE_EXISTING */
    default: errno = ERROR_INVALID_PARAMETER; return INVALID_HANDLE_VALUE;
    }
    path = posix_path(lpFileName);
    if (!path) { errno = ERROR_NOT_ENOUGH_MEMORY; return INVALID_HANDLE_VALUE; }
    /* FILE_ATTRIBUTE_READONLY on a new file. */
    fd = open(path, flags | O_CLOEXEC, (dwFlagsAndAttributes & 1u) ? 0444 : 0666);
    if (fd < 0) {
        err = win_error(errno, path);
        free(path);
        errno = err;
        return INVALID_HANDLE_VALUE;
    }
    free(path);
    fstat(fd, &st);
    if (S_ISDIR(st.st_mode)) {
        close(fd);
        errno = ERROR_ACCESS_DENIED;
        return INVALID_HANDLE_VALUE;
    }

    pthread_mutex_lock(&lock_all);
    for (i = 0; i < nslots; i++) {
        FileSlot *o = &slots[i];
        if (!o->used || o->dev != st.st_dev || o->ino != st.st_ino) continue;
        if ((rd && !(o->share & FILE_SHARE_READ)) || (wr && !(o->share & FILE_SHARE_WRITE)) ||
            (o->can_read && !(dwShareMode & FILE_SHARE_READ)) ||
            (o->can_write && !(dwShareMode & FILE_SHARE_WRITE))) {
            pthread_mutex_unlock(&lock_all);
            close(fd);
            errno = ERROR_SHARING_VIOLATION;
            return INVALID_HANDLE_VALUE;
        }
    }
    for (i = 0; i < nslots && slots[i].used; i++)
        ;
    if (i == nslots) {
        FileSlot *n = realloc(slots, sizeof(FileSlot) * (nslots + 16));
        if (!n) {
            pthread_mutex_unlock(&lock_all);
            close(fd);
            errno = ERROR_NOT_ENOUGH_MEMORY;
            return INVALID_HANDLE_VALUE;
        }
        memset(n + nslots, 0, sizeof(FileSlot) * 16);
        slots = n;
        nslots += 16;
    }
    slots[i].used = 1;
    slots[i].fd = fd;
    slots[i].dev = st.st_dev;
    slots[i].ino = st.st_ino;
    slots[i].can_read = rd;
    slots[i].can_write = wr;
    slots[i].share = dwShareMode;
    pthread_mutex_unlock(&lock_all);

    if (truncate && ftruncate(fd, 0) != 0) {
        err = win_error(errno, NULL);
        pthread_mutex_lock(&lock_all);
        slots[i].used = 0;
        pthread_mutex_unlock(&lock_all);
        close(fd);
        errno = err;
        return INVALID_HANDLE_VALUE;
    }
    errno = 0;
    return (void *)(intptr_t)((i + 1) * 4);
}

/* The descriptor behind a handle, or -1 with errno 6. */
static int fd_of(void *h)
{
    FileSlot *s;
    int fd;
    pthread_mutex_lock(&lock_all);
    s = slot_of(h);
    fd = s ? s->fd : -1;
    pthread_mutex_unlock(&lock_all);
    if (fd < 0) errno = ERROR_INVALID_HANDLE;
    return fd;
}

/* A read or write on a handle opened without that access is "access denied" on Windows. */
static int io_error(int e)
{
    return e == EBADF ? ERROR_ACCESS_DENIED : win_error(e, NULL);
}

EXPORT int ReadFile(void *hFile, void *lpBuffer, uint32_t nNumberOfBytesToRead,
                    uint32_t *lpNumberOfBytesRead, void *lpOverlapped)
{
    int fd = fd_of(hFile);
    uint32_t done = 0;
    ssize_t n;
    (void)lpOverlapped;
    if (lpNumberOfBytesRead) *lpNumberOfBytesRead = 0;
    if (fd < 0) return 0;
    while (done < nNumberOfBytesToRead) {
        n = read(fd, (char *)lpBuffer + done, nNumberOfBytesToRead - done);
        if (n < 0) {
            if (errno == EINTR) continue;
            errno = io_error(errno);
            return 0;
        }
        if (n == 0) break;
        done += (uint32_t)n;
    }
    if (lpNumberOfBytesRead) *lpNumberOfBytesRead = done;
    errno = 0;
    return 1;
}

EXPORT int WriteFile(void *hFile, const void *lpBuffer, uint32_t nNumberOfBytesToWrite,
                     uint32_t *lpNumberOfBytesWritten, void *lpOverlapped)
{
    int fd = fd_of(hFile);
    uint32_t done = 0;
    ssize_t n;
    (void)lpOverlapped;
    if (lpNumberOfBytesWritten) *lpNumberOfBytesWritten = 0;
    if (fd < 0) return 0;
    while (done < nNumberOfBytesToWrite) {
        n = write(fd, (const char *)lpBuffer + done, nNumberOfBytesToWrite - done);
        if (n < 0) {
            if (errno == EINTR) continue;
            errno = io_error(errno);
            if (lpNumberOfBytesWritten) *lpNumberOfBytesWritten = done;
            return 0;
        }
        done += (uint32_t)n;
    }
    if (lpNumberOfBytesWritten) *lpNumberOfBytesWritten = done;
    errno = 0;
    return 1;
}

/* Returns the low 32 bits of the new position, 0xFFFFFFFF on failure (131 for a position
 * before the start). Without lpDistanceToMoveHigh the distance is a signed 32-bit number. */
EXPORT uint32_t SetFilePointer(void *hFile, int32_t lDistanceToMove, int32_t *lpDistanceToMoveHigh,
                               uint32_t dwMoveMethod)
{
    int fd = fd_of(hFile);
    int64_t dist;
    off_t pos;
    if (fd < 0) return 0xFFFFFFFFu;
    if (dwMoveMethod > 2) { errno = ERROR_INVALID_PARAMETER; return 0xFFFFFFFFu; }
    dist = lpDistanceToMoveHigh ? (int64_t)(((uint64_t)(uint32_t)*lpDistanceToMoveHigh << 32) | (uint32_t)lDistanceToMove)
                                : (int64_t)lDistanceToMove;
    pos = lseek(fd, (off_t)dist, dwMoveMethod == 0 ? SEEK_SET : dwMoveMethod == 1 ? SEEK_CUR : SEEK_END);
    if (pos < 0) {
        errno = errno == EINVAL ? ERROR_NEGATIVE_SEEK : win_error(errno, NULL);
        return 0xFFFFFFFFu;
    }
    if (lpDistanceToMoveHigh) *lpDistanceToMoveHigh = (int32_t)((uint64_t)pos >> 32);
    errno = 0;
    return (uint32_t)pos;
}

/* The file ends at the current position. */
EXPORT int SetEndOfFile(void *hFile)
{
    int fd = fd_of(hFile);
    off_t pos;
    if (fd < 0) return 0;
    pos = lseek(fd, 0, SEEK_CUR);
    if (pos < 0 || ftruncate(fd, pos) != 0) {
        errno = io_error(errno);
        return 0;
    }
    errno = 0;
    return 1;
}

EXPORT int FlushFileBuffers(void *hFile)
{
    int fd = fd_of(hFile);
    if (fd < 0) return 0;
    if (fsync(fd) != 0 && errno != EINVAL) {
        errno = io_error(errno);
        return 0;
    }
    errno = 0;
    return 1;
}

/* ------------------------------------------------------------------------------------------
 * kernel32: byte-range locks. As on Windows, a region that overlaps a region locked through any
 * handle of this process fails with 33, even through the same handle; an open-file-description
 * lock also keeps other processes out. UnlockFile needs the exact region that was locked.
 * ------------------------------------------------------------------------------------------ */

typedef struct {
    int slot;
    dev_t dev;
    ino_t ino;
    uint64_t off, len;
} RangeLock;

static RangeLock *rlocks;
static int nrlocks, caprlocks;

static void ofd_lock(int fd, short type, uint64_t off, uint64_t len, int *conflict)
{
    struct flock fl;
    memset(&fl, 0, sizeof fl);
    fl.l_type = type;
    fl.l_whence = SEEK_SET;
    fl.l_start = (off_t)off;
    fl.l_len = (off_t)len;
    if (fcntl(fd, F_OFD_SETLK, &fl) != 0 && conflict)
        *conflict = (errno == EAGAIN || errno == EACCES);
}

EXPORT int LockFile(void *hFile, uint32_t dwFileOffsetLow, uint32_t dwFileOffsetHigh,
                    uint32_t nNumberOfBytesToLockLow, uint32_t nNumberOfBytesToLockHigh)
{
    uint64_t off = ((uint64_t)dwFileOffsetHigh << 32) | dwFileOffsetLow;
    uint64_t len = ((uint64_t)nNumberOfBytesToLockHigh << 32) | nNumberOfBytesToLockLow;
    FileSlot *s;
    int i, conflict = 0;

    pthread_mutex_lock(&lock_all);
    s = slot_of(hFile);
    if (!s) { pthread_mutex_unlock(&lock_all); errno = ERROR_INVALID_HANDLE; return 0; }
    for (i = 0; i < nrlocks; i++) {
        RangeLock *r = &rlocks[i];
        if (r->dev == s->dev && r->ino == s->ino && len && r->len &&
            off < r->off + r->len && r->off < off + len) {
            pthread_mutex_unlock(&lock_all);
            errno = ERROR_LOCK_VIOLATION;
            return 0;
        }
    }
    if (len) ofd_lock(s->fd, s->can_write ? F_WRLCK : F_RDLCK, off, len, &conflict);
    if (conflict) { pthread_mutex_unlock(&lock_all); errno = ERROR_LOCK_VIOLATION; return 0; }
    if (nrlocks == caprlocks) {
        RangeLock *n = realloc(rlocks, sizeof(RangeLock) * (caprlocks + 16));
        if (!n) { pthread_mutex_unlock(&lock_all); errno = ERROR_NOT_ENOUGH_MEMORY; return 0; }
        rlocks = n;
        caprlocks += 16;
    }
    rlocks[nrlocks].slot = (int)(s - slots);
    rlocks[nrlocks].dev = s->dev;
    rlocks[nrlocks].ino = s->ino;
    rlocks[nrlocks].off = off;
    rlocks[nrlocks].len = len;
    nrlocks++;
    pthread_mutex_unlock(&lock_all);
    errno = 0;
    return 1;
}

EXPORT int UnlockFile(void *hFile, uint32_t dwFileOffsetLow, uint32_t dwFileOffsetHigh,
                      uint32_t nNumberOfBytesToUnlockLow, uint32_t nNumberOfBytesToUnlockHigh)
{
    uint64_t off = ((uint64_t)dwFileOffsetHigh << 32) | dwFileOffsetLow;
    uint64_t len = ((uint64_t)nNumberOfBytesToUnlockHigh << 32) | nNumberOfBytesToUnlockLow;
    FileSlot *s;
    int i;

    pthread_mutex_lock(&lock_all);
    s = slot_of(hFile);
    if (!s) { pthread_mutex_unlock(&lock_all); errno = ERROR_INVALID_HANDLE; return 0; }
    for (i = 0; i < nrlocks; i++) {
        if (rlocks[i].slot == (int)(s - slots) && rlocks[i].off == off && rlocks[i].len == len) {
            if (len) ofd_lock(s->fd, F_UNLCK, off, len, NULL);
            rlocks[i] = rlocks[--nrlocks];
            pthread_mutex_unlock(&lock_all);
            errno = 0;
            return 1;
        }
    }
    pthread_mutex_unlock(&lock_all);
    errno = ERROR_NOT_LOCKED;
    return 0;
}

/* Closing a handle releases its locks, as on Windows. */
EXPORT int CloseHandle(void *hObject)
{
    FileSlot *s;
    int i, fd;
    pthread_mutex_lock(&lock_all);
    s = slot_of(hObject);
    if (!s) { pthread_mutex_unlock(&lock_all); errno = ERROR_INVALID_HANDLE; return 0; }
    for (i = 0; i < nrlocks; )
        if (rlocks[i].slot == (int)(s - slots)) rlocks[i] = rlocks[--nrlocks];
        else i++;
    fd = s->fd;
    s->used = 0;
    pthread_mutex_unlock(&lock_all);
    close(fd);
    errno = 0;
    return 1;
}

/* ------------------------------------------------------------------------------------------
 * kernel32: INI files (GetPrivateProfileStringA, GetPrivateProfileIntA,
 * WritePrivateProfileStringA). "[section]" lines and "key=value" lines; sections and keys are
 * matched without regard to case; values are trimmed and lose one pair of enclosing quotes.
 * A NULL section (or key) lists the section (or key) names; writing a NULL value removes the key
 * and a NULL key removes the section. Writing creates the file, keeping its line ends.
 * ------------------------------------------------------------------------------------------ */

typedef struct {
    char **line;
    int n, cap;
    const char *eol;
} IniFile;

static void ini_free(IniFile *f)
{
    int i;
    for (i = 0; i < f->n; i++) free(f->line[i]);
    free(f->line);
}

static int ini_add(IniFile *f, int at, const char *text, size_t len)
{
    char *s;
    if (f->n == f->cap) {
        char **n = realloc(f->line, sizeof(char *) * (f->cap + 32));
        if (!n) return 0;
        f->line = n;
        f->cap += 32;
    }
    s = malloc(len + 1);
    if (!s) return 0;
    memcpy(s, text, len);
    s[len] = 0;
    memmove(f->line + at + 1, f->line + at, sizeof(char *) * (f->n - at));
    f->line[at] = s;
    f->n++;
    return 1;
}

static void ini_remove(IniFile *f, int at)
{
    free(f->line[at]);
    memmove(f->line + at, f->line + at + 1, sizeof(char *) * (f->n - at - 1));
    f->n--;
}

/* Reads the file (a missing file is empty). Returns 0 on a read error other than "missing". */
static int ini_load(const char *path, IniFile *f)
{
    FILE *fp;
    char *buf = NULL;
    size_t cap = 0;
    ssize_t len;
    memset(f, 0, sizeof *f);
    f->eol = "\n";
    fp = fopen(path, "rb");
    if (!fp) return errno == ENOENT;
    while ((len = getline(&buf, &cap, fp)) >= 0) {
        if (len && buf[len - 1] == '\n') {
            len--;
            if (len && buf[len - 1] == '\r') { len--; f->eol = "\r\n"; }
        }
        if (!ini_add(f, f->n, buf, (size_t)len)) break;
    }
    free(buf);
    fclose(fp);
    return 1;
}

static const char *skip_space(const char *s)
{
    while (*s == ' ' || *s == '\t') s++;
    return s;
}

/* Length of s without trailing blanks. */
static size_t trimmed_len(const char *s, size_t n)
{
    while (n && (s[n - 1] == ' ' || s[n - 1] == '\t')) n--;
    return n;
}

/* If line is a section header, its name (start, length). */
static int ini_section(const char *line, const char **name, size_t *len)
{
    const char *s = skip_space(line), *e;
    if (*s != '[') return 0;
    s = skip_space(s + 1);
    e = strchr(s, ']');
    if (!e) e = s + strlen(s);
    *name = s;
    *len = trimmed_len(s, (size_t)(e - s));
    return 1;
}

/* If line is "key=value", the key (start, length) and the value's start. */
static int ini_key(const char *line, const char **key, size_t *len, const char **value)
{
    const char *s = skip_space(line), *eq;
    if (*s == ';' || *s == '[' || *s == 0) return 0;
    eq = strchr(s, '=');
    if (!eq) return 0;
    *key = s;
    *len = trimmed_len(s, (size_t)(eq - s));
    *value = eq + 1;
    return 1;
}

static int same_name(const char *a, size_t alen, const char *b)
{
    return strlen(b) == alen && strncasecmp(a, b, alen) == 0;
}

/* Index of the header of section, or -1. */
static int ini_find_section(IniFile *f, const char *section)
{
    const char *name;
    size_t len;
    int i;
    for (i = 0; i < f->n; i++)
        if (ini_section(f->line[i], &name, &len) && same_name(name, len, section)) return i;
    return -1;
}

/* Index of the line after the last line of the section whose header is at sec. */
static int ini_section_end(IniFile *f, int sec)
{
    const char *name;
    size_t len;
    int i;
    for (i = sec + 1; i < f->n; i++)
        if (ini_section(f->line[i], &name, &len)) break;
    return i;
}

static int ini_find_key(IniFile *f, int sec, const char *key, const char **value)
{
    const char *k;
    size_t klen;
    int i, end = ini_section_end(f, sec);
    for (i = sec + 1; i < end; i++)
        if (ini_key(f->line[i], &k, &klen, value) && same_name(k, klen, key)) return i;
    return -1;
}

/* Copies len bytes of text into buf of size, cut and NUL-terminated; returns the count copied. */
static uint32_t copy_cut(char *buf, uint32_t size, const char *text, size_t len)
{
    if (!buf || !size) return 0;
    if (len > size - 1) len = size - 1;
    memcpy(buf, text, len);
    buf[len] = 0;
    return (uint32_t)len;
}

/* Appends a NUL-terminated name to a double-NUL list in buf; returns 0 when it did not fit. */
static int list_add(char *buf, uint32_t size, uint32_t *used, const char *name, size_t len)
{
    if (*used + len + 2 > size) {
        if (size >= 2) {
            uint32_t room = size - 2 > *used ? size - 2 - *used : 0;
            memcpy(buf + *used, name, room < len ? room : len);
            *used += room < len ? room : (uint32_t)len;
            buf[*used] = 0;
            buf[*used + 1] = 0;
        }
        return 0;
    }
    memcpy(buf + *used, name, len);
    *used += (uint32_t)len;
    buf[(*used)++] = 0;
    buf[*used] = 0;
    return 1;
}

EXPORT uint32_t GetPrivateProfileStringA(const char *lpAppName, const char *lpKeyName, const char *lpDefault,
                                         char *lpReturnedString, uint32_t nSize, const char *lpFileName)
{
    IniFile f;
    char *path;
    const char *value, *name;
    size_t len;
    uint32_t used = 0, ret;
    int sec, i;

    if (!lpReturnedString || !nSize) return 0;
    lpReturnedString[0] = 0;
    if (nSize > 1) lpReturnedString[1] = 0;
    if (!lpFileName) { errno = ERROR_INVALID_PARAMETER; return 0; }
    path = posix_path(lpFileName);
    if (!path) return 0;
    ini_load(path, &f);
    free(path);
    sec = lpAppName ? ini_find_section(&f, lpAppName) : -1;

    if (!lpAppName || !lpKeyName) {
        /* Lists: all section names, or all key names of the section. */
        for (i = 0; i < f.n; i++) {
            if (!lpAppName) {
                if (ini_section(f.line[i], &name, &len) && !list_add(lpReturnedString, nSize, &used, name, len)) break;
            } else if (sec >= 0 && i > sec && i < ini_section_end(&f, sec)) {
                if (ini_key(f.line[i], &name, &len, &value) && !list_add(lpReturnedString, nSize, &used, name, len)) break;
            }
        }
        ret = i < f.n ? (nSize >= 2 ? nSize - 2 : 0) : used;
        ini_free(&f);
        errno = 0;
        return ret;
    }

    if (sec >= 0 && ini_find_key(&f, sec, lpKeyName, &value) >= 0) {
        value = skip_space(value);
        len = trimmed_len(value, strlen(value));
        if (len >= 2 && (value[0] == '"' || value[0] == '\'') && value[len - 1] == value[0]) {
            value++;
            len -= 2;
        }
        ret = copy_cut(lpReturnedString, nSize, value, len);
        errno = 0;
    } else {
        value = lpDefault ? lpDefault : "";
        ret = copy_cut(lpReturnedString, nSize, value, trimmed_len(value, strlen(value)));
        errno = ERROR_FILE_NOT_FOUND;
    }
    ini_free(&f);
    return ret;
}

EXPORT uint32_t GetPrivateProfileIntA(const char *lpAppName, const char *lpKeyName, int32_t nDefault,
                                      const char *lpFileName)
{
    char buf[256];
    const char *s;
    int neg = 0;
    int64_t v = 0;

    if (!lpAppName || !lpKeyName) return (uint32_t)nDefault;
    if (GetPrivateProfileStringA(lpAppName, lpKeyName, "", buf, sizeof buf, lpFileName) == 0)
        return (uint32_t)nDefault;
    s = skip_space(buf);
    if (*s == '-' || *s == '+') neg = *s++ == '-';
    if (s[0] == '0' && (s[1] == 'x' || s[1] == 'X'))
        for (s += 2; isxdigit((unsigned char)*s); s++)
            v = v * 16 + (isdigit((unsigned char)*s) ? *s - '0' : (tolower((unsigned char)*s) - 'a' + 10));
    else
        for (; isdigit((unsigned char)*s); s++)
            v = v * 10 + (*s - '0');
    errno = 0;
    return (uint32_t)(int32_t)(neg ? -v : v);
}

EXPORT int WritePrivateProfileStringA(const char *lpAppName, const char *lpKeyName, const char *lpString,
                                      const char *lpFileName)
{
    IniFile f;
    char *path, *text;
    const char *value;
    FILE *fp;
    int sec, key, end, i, err;
    size_t tlen;

    if (!lpAppName || !lpFileName) { errno = ERROR_INVALID_PARAMETER; return 0; }
    path = posix_path(lpFileName);
    if (!path) { errno = ERROR_NOT_ENOUGH_MEMORY; return 0; }
    if (!ini_load(path, &f)) {
        err = win_error(errno, path);
        free(path);
        ini_free(&f);
        errno = err;
        return 0;
    }
    sec = ini_find_section(&f, lpAppName);
    if (!lpKeyName) {
        if (sec >= 0)
            for (end = ini_section_end(&f, sec); end > sec; end--) ini_remove(&f, sec);
    } else {
        const char *kname = lpKeyName;
        size_t klen = strlen(lpKeyName);
        key = sec >= 0 ? ini_find_key(&f, sec, lpKeyName, &value) : -1;
        /* A replaced value keeps the key as the file spells it. */
        if (key >= 0) ini_key(f.line[key], &kname, &klen, &value);
        if (lpString) {
            tlen = klen + strlen(lpString) + 2;
            text = malloc(tlen);
            if (!text) { free(path); ini_free(&f); errno = ERROR_NOT_ENOUGH_MEMORY; return 0; }
            snprintf(text, tlen, "%.*s=%s", (int)klen, kname, lpString);
            if (key >= 0) ini_remove(&f, key);
            if (key < 0) {
                if (sec < 0) {
                    if (f.n && f.line[f.n - 1][0]) ini_add(&f, f.n, "", 0);
                    tlen = strlen(lpAppName) + 3;
                    {
                        char *hdr = malloc(tlen);
                        if (hdr) {
                            snprintf(hdr, tlen, "[%s]", lpAppName);
                            ini_add(&f, f.n, hdr, strlen(hdr));
                            free(hdr);
                        }
                    }
                    key = f.n;
                } else {
                    /* After the section's last non-blank line. */
                    for (key = ini_section_end(&f, sec); key > sec + 1 && !*skip_space(f.line[key - 1]); key--)
                        ;
                }
            }
            ini_add(&f, key, text, strlen(text));
            free(text);
        } else if (key >= 0) {
            ini_remove(&f, key);
        }
    }
    fp = fopen(path, "wb");
    if (!fp) {
        err = win_error(errno, path);
        free(path);
        ini_free(&f);
        errno = err;
        return 0;
    }
    for (i = 0; i < f.n; i++) {
        fputs(f.line[i], fp);
        fputs(f.eol, fp);
    }
    err = fclose(fp) != 0 ? win_error(errno, path) : 0;
    free(path);
    ini_free(&f);
    errno = err;
    return err == 0;
}

/* ------------------------------------------------------------------------------------------
 * kernel32: module name and handle, debug output.
 * ------------------------------------------------------------------------------------------ */

/* The handle GetModuleHandleW(NULL) gives for the program being run. */
#define PROGRAM_HANDLE ((void *)(intptr_t)0x400000)

/* The program being run: under mono the first argument ending in .exe or .dll, made absolute;
 * otherwise the executable itself. */
static int program_path(char *out, size_t size)
{
    char args[8192], *a;
    ssize_t n;
    int fd = open("/proc/self/cmdline", O_RDONLY | O_CLOEXEC);
    if (fd >= 0) {
        n = read(fd, args, sizeof args - 1);
        close(fd);
        if (n > 0) {
            args[n] = 0;
            for (a = args; a < args + n; a += strlen(a) + 1) {
                size_t l = strlen(a);
                if (l > 4 && (strcasecmp(a + l - 4, ".exe") == 0 || strcasecmp(a + l - 4, ".dll") == 0)) {
                    char full[PATH_MAX];
                    snprintf(out, size, "%s", realpath(a, full) ? full : a);
                    return 1;
                }
            }
        }
    }
    n = readlink("/proc/self/exe", out, size - 1);
    if (n < 0) return 0;
    out[n] = 0;
    return 1;
}

EXPORT uint32_t GetModuleFileNameA(void *hModule, char *lpFilename, uint32_t nSize)
{
    char path[PATH_MAX + 1];
    size_t len;
    if (hModule && hModule != PROGRAM_HANDLE) { errno = ERROR_MOD_NOT_FOUND; return 0; }
    if (!program_path(path, sizeof path)) { errno = ERROR_FILE_NOT_FOUND; return 0; }
    if (!lpFilename || !nSize) { errno = ERROR_INSUFFICIENT_BUFFER; return 0; }
    len = strlen(path);
    if (len >= nSize) {
        copy_cut(lpFilename, nSize, path, len);
        errno = ERROR_INSUFFICIENT_BUFFER;
        return nSize;
    }
    memcpy(lpFilename, path, len + 1);
    errno = 0;
    return (uint32_t)len;
}

/* Only the program itself is a module here; named modules are "not found". */
EXPORT void *GetModuleHandleW(const char *lpModuleName)
{
    if (lpModuleName) { errno = ERROR_MOD_NOT_FOUND; return NULL; }
    errno = 0;
    return PROGRAM_HANDLE;
}

EXPORT void OutputDebugStringA(const char *lpOutputString)
{
    size_t len;
    if (!lpOutputString) return;
    len = strlen(lpOutputString);
    fputs(lpOutputString, stderr);
    if (!len || lpOutputString[len - 1] != '\n') fputc('\n', stderr);
    fflush(stderr);
}

EXPORT void OutputDebugStringW(const char *lpOutputString)
{
    OutputDebugStringA(lpOutputString);
}

/* ------------------------------------------------------------------------------------------
 * user32: OEM conversion between Windows-1252 (ANSI) and code page 437 (OEM), bytes 0x80-0xFF;
 * characters without a match take a close look-alike or '?'. String resources: none.
 * ------------------------------------------------------------------------------------------ */

static const unsigned char ansi_to_oem[128] = {
    0x3F, 0x3F, 0x3F, 0x9F, 0x3F, 0x3F, 0x3F, 0x3F, 0x3F, 0x3F, 0x53, 0x3F, 0x3F, 0x3F, 0x5A, 0x3F,
    0x3F, 0x3F, 0x3F, 0x3F, 0x3F, 0x3F, 0x3F, 0x3F, 0x3F, 0x54, 0x73, 0x3F, 0x3F, 0x3F, 0x7A, 0x59,
    0xFF, 0xAD, 0x9B, 0x9C, 0x3F, 0x9D, 0x3F, 0x3F, 0x3F, 0x3F, 0xA6, 0xAE, 0xAA, 0x3F, 0x3F, 0x3F,
    0xF8, 0xF1, 0xFD, 0x33, 0x3F, 0xE6, 0x3F, 0xFA, 0x3F, 0x31, 0xA7, 0xAF, 0xAC, 0xAB, 0x33, 0xA8,
    0x41, 0x41, 0x41, 0x41, 0x8E, 0x8F, 0x92, 0x80, 0x45, 0x90, 0x45, 0x45, 0x49, 0x49, 0x49, 0x49,
    0x3F, 0xA5, 0x4F, 0x4F, 0x4F, 0x4F, 0x99, 0x3F, 0x3F, 0x55, 0x55, 0x55, 0x9A, 0x59, 0x3F, 0xE1,
    0x85, 0xA0, 0x83, 0x61, 0x84, 0x86, 0x91, 0x87, 0x8A, 0x82, 0x88, 0x89, 0x8D, 0xA1, 0x8C, 0x8B,
    0x3F, 0xA4, 0x95, 0xA2, 0x93, 0x6F, 0x94, 0xF6, 0x3F, 0x97, 0xA3, 0x96, 0x81, 0x79, 0x3F, 0x98
};

static const unsigned char oem_to_ansi[128] = {
    0xC7, 0xFC, 0xE9, 0xE2, 0xE4, 0xE0, 0xE5, 0xE7, 0xEA, 0xEB, 0xE8, 0xEF, 0xEE, 0xEC, 0xC4, 0xC5,
    0xC9, 0xE6, 0xC6, 0xF4, 0xF6, 0xF2, 0xFB, 0xF9, 0xFF, 0xD6, 0xDC, 0xA2, 0xA3, 0xA5, 0x3F, 0x83,
    0xE1, 0xED, 0xF3, 0xFA, 0xF1, 0xD1, 0xAA, 0xBA, 0xBF, 0x3F, 0xAC, 0xBD, 0xBC, 0xA1, 0xAB, 0xBB,
    0x3F, 0x3F, 0x3F, 0x7C, 0x2B, 0x2B, 0x2B, 0x2B, 0x2B, 0x2B, 0x7C, 0x2B, 0x2B, 0x2B, 0x2B, 0x2B,
    0x2B, 0x2B, 0x2B, 0x2B, 0x2D, 0x2B, 0x2B, 0x2B, 0x2B, 0x2B, 0x2B, 0x2B, 0x2B, 0x2D, 0x2B, 0x2B,
    0x2B, 0x2B, 0x2B, 0x2B, 0x2B, 0x2B, 0x2B, 0x2B, 0x2B, 0x2B, 0x2B, 0x3F, 0x3F, 0x3F, 0x3F, 0x3F,
    0x3F, 0xDF, 0x3F, 0x3F, 0x3F, 0x3F, 0xB5, 0x3F, 0x3F, 0x3F, 0x3F, 0x3F, 0x3F, 0x3F, 0x3F, 0x3F,
    0x3F, 0xB1, 0x3F, 0x3F, 0x3F, 0x3F, 0xF7, 0x3F, 0xB0, 0x3F, 0xB7, 0x3F, 0x6E, 0xB2, 0x3F, 0xA0
};

static int convert_high(const unsigned char *src, unsigned char *dst, uint32_t n, const unsigned char *table)
{
    uint32_t i;
    if (!src || !dst) { errno = ERROR_INVALID_PARAMETER; return 0; }
    for (i = 0; i < n; i++)
        dst[i] = src[i] < 0x80 ? src[i] : table[src[i] - 0x80];
    return 1;
}

EXPORT int CharToOemBuffA(const unsigned char *lpszSrc, unsigned char *lpszDst, uint32_t cchDstLength)
{
    return convert_high(lpszSrc, lpszDst, cchDstLength, ansi_to_oem);
}

EXPORT int OemToCharBuffA(const unsigned char *lpszSrc, unsigned char *lpszDst, uint32_t cchDstLength)
{
    return convert_high(lpszSrc, lpszDst, cchDstLength, oem_to_ansi);
}

EXPORT int LoadStringW(void *hInstance, uint32_t uID, void *lpBuffer, int cchBufferMax)
{
    (void)hInstance; (void)uID; (void)lpBuffer; (void)cchBufferMax;
    errno = ERROR_RESOURCE_NAME_NOT_FOUND;
    return 0;
}

/* ------------------------------------------------------------------------------------------
 * cavosupp: atoms, kept in memory for the life of the process. Ids start at 1; the same text
 * always gives the same id.
 * ------------------------------------------------------------------------------------------ */

static char **atoms;
static uint32_t natoms, capatoms;

/* Call with lock_all held. */
static uint32_t atom_add(const char *name)
{
    uint32_t i;
    for (i = 0; i < natoms; i++)
        if (strcmp(atoms[i], name) == 0) return i + 1;
    if (natoms == capatoms) {
        char **n = realloc(atoms, sizeof(char *) * (capatoms + 64));
        if (!n) return 0;
        atoms = n;
        capatoms += 64;
    }
    atoms[natoms] = strdup(name);
    if (!atoms[natoms]) return 0;
    return ++natoms;
}

EXPORT uint32_t SysAddAtom(const char *name)
{
    uint32_t id;
    if (!name) return 0;
    pthread_mutex_lock(&lock_all);
    id = atom_add(name);
    pthread_mutex_unlock(&lock_all);
    return id;
}

EXPORT const char *SysGetAtomName(uint32_t atom)
{
    const char *s;
    pthread_mutex_lock(&lock_all);
    s = atom >= 1 && atom <= natoms ? atoms[atom - 1] : NULL;
    pthread_mutex_unlock(&lock_all);
    return s;
}

/* ------------------------------------------------------------------------------------------
 * cavoadam: the repository, read from the file named by FACELIFT_REPOSITORY (format in the
 * header comment). A repository that was replaced is not freed, so the pointers handed out
 * stay valid.
 * ------------------------------------------------------------------------------------------ */

typedef struct {
    uint32_t aid;
    char *name, *exp, *exe, *expexe, *group;
    int syslib;
    uint16_t *libs;
    int nlibs;
} App;

typedef struct {
    uint32_t rid;
    char *name, *exp, *ext;
    int visible;
} Mod;

typedef struct {
    uint32_t rid, mod, type, btype, subtype, vis, atom;
    char *name, *proto;
} Ent;

typedef struct {
    uint32_t rid, ent, kind, len;
    char *data;
} Rec;

typedef struct {
    char *prjname, *prjdir;
    App *apps; int napps;
    Mod *mods; int nmods;
    Ent *ents; int nents;
    Rec *recs; int nrecs;
} Repo;

static Repo empty_repo;
static Repo *repo = &empty_repo;
static char *repo_path;
static struct stat repo_stat;

/* Search-path cursor of AppSPathGetFirst/AppSPathGetNext. */
static const App *spath_app;
static int spath_pos;

static uint32_t parse_num(const char *s)
{
    s = skip_space(s);
    if (s[0] == '0' && (s[1] == 'x' || s[1] == 'X')) return (uint32_t)strtoul(s + 2, NULL, 16);
    return (uint32_t)strtoul(s, NULL, 10);
}

/* Unescapes \n \r \t \\ in place; returns the new length. */
static size_t unescape(char *s)
{
    char *r = s, *w = s;
    while (*r) {
        if (*r == '\\' && r[1]) {
            r++;
            switch (*r) {
            case 'n':  *w++ = '\n'; break;
            case 'r':  *w++ = '\r'; break;
            case 't':  *w++ = '\t'; break;
            case '\\': *w++ = '\\'; break;
            default:   *w++ = '\\'; *w++ = *r; break;  /* not an escape: kept as written */
            }
            r++;
        } else {
            *w++ = *r++;
        }
    }
    *w = 0;
    return (size_t)(w - s);
}

/* Splits line at '|' into at most max fields, the last taking the rest; returns the count. */
static int split(char *line, char **field, int max)
{
    int n = 0;
    field[n++] = line;
    while (n < max) {
        char *bar = strchr(field[n - 1], '|');
        if (!bar) break;
        *bar = 0;
        field[n++] = bar + 1;
    }
    return n;
}

static char *text(char *s)
{
    unescape(s);
    return strdup(s);
}

#define GROW(arr, n) ((arr) = realloc((arr), sizeof(*(arr)) * ((n) + 1)))

static Repo *repo_load(const char *path)
{
    FILE *fp = fopen(path, "rb");
    Repo *r;
    char *line = NULL, *f[10];
    size_t cap = 0;
    ssize_t len;
    int n;

    if (!fp) return NULL;
    r = calloc(1, sizeof *r);
    if (!r) { fclose(fp); return NULL; }
    while ((len = getline(&line, &cap, fp)) >= 0) {
        while (len && (line[len - 1] == '\n' || line[len - 1] == '\r')) line[--len] = 0;
        if (!len || line[0] == '#') continue;
        if (strncmp(line, "project|", 8) == 0) {
            n = split(line, f, 3);
            if (n < 3) continue;
            r->prjname = text(f[1]);
            r->prjdir = text(f[2]);
        } else if (strncmp(line, "app|", 4) == 0) {
            App *a;
            char *c;
            n = split(line, f, 9);
            if (n < 9 || !GROW(r->apps, r->napps)) continue;
            a = &r->apps[r->napps++];
            memset(a, 0, sizeof *a);
            a->aid = parse_num(f[1]);
            a->name = text(f[2]);
            a->exp = text(f[3]);
            a->exe = text(f[4]);
            a->expexe = text(f[5]);
            a->group = text(f[6]);
            a->syslib = parse_num(f[7]) != 0;
            for (c = f[8]; *skip_space(c); ) {
                if (GROW(a->libs, a->nlibs)) a->libs[a->nlibs++] = (uint16_t)parse_num(c);
                c = strchr(c, ',');
                if (!c) break;
                c++;
            }
        } else if (strncmp(line, "module|", 7) == 0) {
            Mod *m;
            n = split(line, f, 6);
            if (n < 6 || !GROW(r->mods, r->nmods)) continue;
            m = &r->mods[r->nmods++];
            m->rid = parse_num(f[1]);
            m->name = text(f[2]);
            m->exp = text(f[3]);
            m->ext = text(f[4]);
            m->visible = parse_num(f[5]) != 0;
        } else if (strncmp(line, "entity|", 7) == 0) {
            Ent *e;
            n = split(line, f, 9);
            if (n < 9 || !GROW(r->ents, r->nents)) continue;
            e = &r->ents[r->nents++];
            e->rid = parse_num(f[1]);
            e->mod = parse_num(f[2]);
            e->name = text(f[3]);
            e->type = parse_num(f[4]);
            e->btype = parse_num(f[5]);
            e->subtype = parse_num(f[6]);
            e->vis = parse_num(f[7]);
            e->proto = text(f[8]);
            e->atom = e->name ? atom_add(e->name) : 0;
        } else if (strncmp(line, "data|", 5) == 0) {
            Rec *d;
            n = split(line, f, 4);
            if (n < 4 || !GROW(r->recs, r->nrecs)) continue;
            d = &r->recs[r->nrecs];
            d->rid = (uint32_t)r->nrecs + 1;
            d->ent = parse_num(f[1]);
            d->kind = parse_num(f[2]);
            d->len = (uint32_t)unescape(f[3]);
            d->data = malloc(d->len + 1);
            if (!d->data) continue;
            memcpy(d->data, f[3], d->len + 1);
            r->nrecs++;
        }
    }
    free(line);
    fclose(fp);
    return r;
}

/* Makes repo the repository of the file FACELIFT_REPOSITORY names now. Call with lock_all held. */
static void repo_check(void)
{
    const char *path = getenv("FACELIFT_REPOSITORY");
    struct stat st;
    Repo *r;

    if (!path || !*path || stat(path, &st) != 0) {
        repo = &empty_repo;
        free(repo_path);
        repo_path = NULL;
        return;
    }
    if (repo_path && strcmp(repo_path, path) == 0 && st.st_ino == repo_stat.st_ino &&
        st.st_size == repo_stat.st_size && st.st_mtim.tv_sec == repo_stat.st_mtim.tv_sec &&
        st.st_mtim.tv_nsec == repo_stat.st_mtim.tv_nsec)
        return;
    r = repo_load(path);
    repo = r ? r : &empty_repo;
    free(repo_path);
    repo_path = r ? strdup(path) : NULL;
    repo_stat = st;
    spath_app = NULL;
}

static App *find_app(uint32_t aid)
{
    int i;
    for (i = 0; i < repo->napps; i++)
        if (repo->apps[i].aid == aid) return &repo->apps[i];
    return NULL;
}

static Mod *find_mod(uint32_t rid)
{
    int i;
    for (i = 0; i < repo->nmods; i++)
        if (repo->mods[i].rid == rid) return &repo->mods[i];
    return NULL;
}

static Ent *find_ent(uint32_t rid)
{
    int i;
    for (i = 0; i < repo->nents; i++)
        if (repo->ents[i].rid == rid) return &repo->ents[i];
    return NULL;
}

static Rec *find_rec(uint32_t rid)
{
    return rid >= 1 && rid <= (uint32_t)repo->nrecs ? &repo->recs[rid - 1] : NULL;
}

#define ENTER() pthread_mutex_lock(&lock_all); repo_check()
#define LEAVE(v) do { pthread_mutex_unlock(&lock_all); return (v); } while (0)

/* Copies text into the caller's buffer: status 0, or 1 when there is no such item. */
static uint32_t answer_text(const char *s, void *buf, uint32_t len)
{
    if (!s) return 1;
    copy_cut(buf, len, s, strlen(s));
    return 0;
}

static uint32_t answer_num(int found, uint32_t value, void *out)
{
    if (!found) return 1;
    if (out) *(uint32_t *)out = value;
    return 0;
}

/* The body of a query that answers one field of the item find(id): text into the caller's
 * buffer (QUERY_TEXT) or a 4-byte number (QUERY_NUM). */
#define QUERY_TEXT(type, find, id, field, buf, len) \
    type *x; uint32_t st; ENTER(); x = find(id); st = answer_text(x ? x->field : NULL, buf, len); LEAVE(st)
#define QUERY_NUM(type, find, id, field, out) \
    type *x; uint32_t st; ENTER(); x = find(id); st = answer_num(x != NULL, x ? (uint32_t)x->field : 0, out); LEAVE(st)

/* Applications. */

EXPORT uint32_t AppOpen(uint16_t nAID)
{
    uint32_t st;
    ENTER();
    st = find_app(nAID) ? 0 : 1;
    LEAVE(st);
}

/* Opening and closing only check that the application exists. */
EXPORT uint32_t AppClose(uint16_t nAID)
{
    return AppOpen(nAID);
}

EXPORT uint32_t AppQueryName(uint16_t nAID, void *pBuffer, uint32_t nBufferSize)
{
    QUERY_TEXT(App, find_app, nAID, name, pBuffer, nBufferSize);
}

EXPORT uint32_t AppQueryExpName(uint16_t nAID, void *pBuffer, uint32_t nBufferSize)
{
    QUERY_TEXT(App, find_app, nAID, exp, pBuffer, nBufferSize);
}

EXPORT uint32_t AppQueryExeName(uint32_t nAid, void *pBufferName, uint32_t nBufferLen)
{
    QUERY_TEXT(App, find_app, nAid, exe, pBufferName, nBufferLen);
}

EXPORT uint32_t AppQueryExpandedExeName(uint32_t nAid, void *pBufferName, uint32_t nBufferLen)
{
    QUERY_TEXT(App, find_app, nAid, expexe, pBufferName, nBufferLen);
}

EXPORT uint32_t AppQueryGroupName(uint32_t nAid, void *pBufferName, uint32_t nBufferLen)
{
    QUERY_TEXT(App, find_app, nAid, group, pBufferName, nBufferLen);
}

/* Writes a 4-byte BOOL. */
EXPORT uint32_t AppQuerySysLib(uint16_t nAID, void *pIsSysLib)
{
    QUERY_NUM(App, find_app, nAID, syslib, pIsSysLib);
}

/* The search path of an application: the applications it uses, in file order. Ids are ushort.
 * Status 1 when the application is unknown or has no (more) entries. */
EXPORT uint32_t AppSPathGetFirst(uint16_t nAID, void *pAIDSearch)
{
    App *a;
    ENTER();
    a = find_app(nAID);
    spath_app = a;
    spath_pos = 0;
    if (!a || a->nlibs == 0) LEAVE(1);
    if (pAIDSearch) *(uint16_t *)pAIDSearch = a->libs[0];
    LEAVE(0);
}

EXPORT uint32_t AppSPathGetNext(uint16_t *pAIDSearch)
{
    ENTER();
    if (!spath_app || spath_pos + 1 >= spath_app->nlibs) LEAVE(1);
    spath_pos++;
    if (pAIDSearch) *pAIDSearch = spath_app->libs[spath_pos];
    LEAVE(0);
}

/* Modules. */

EXPORT uint32_t ModQueryName(uint32_t nRIDMod, void *pBuffer, uint32_t nBufferLen)
{
    QUERY_TEXT(Mod, find_mod, nRIDMod, name, pBuffer, nBufferLen);
}

EXPORT uint32_t ModQueryExpName(uint32_t nRIDMod, void *pBuffer, uint32_t nBufferSize)
{
    QUERY_TEXT(Mod, find_mod, nRIDMod, exp, pBuffer, nBufferSize);
}

EXPORT uint32_t ModQueryExtern(uint32_t nRIDMod, void *pBufferName, uint32_t nBufferNameLen)
{
    QUERY_TEXT(Mod, find_mod, nRIDMod, ext, pBufferName, nBufferNameLen);
}

/* Writes a 4-byte BOOL (the import passes ref bool). */
EXPORT uint32_t ModQueryAppearance(uint32_t nRIDMod, int32_t *pVisible)
{
    QUERY_NUM(Mod, find_mod, nRIDMod, visible, pVisible);
}

/* The entities of a module in file order. ModGetNextEntity takes the current entity's rid and
 * replaces it with the next one's; status 1 at the end. */
EXPORT uint32_t ModGetFirstEntity(uint32_t nRIDMod, void *pRIDEnt)
{
    int i;
    ENTER();
    for (i = 0; i < repo->nents; i++)
        if (repo->ents[i].mod == nRIDMod) {
            if (pRIDEnt) *(uint32_t *)pRIDEnt = repo->ents[i].rid;
            LEAVE(0);
        }
    LEAVE(1);
}

EXPORT uint32_t ModGetNextEntity(void *pRIDEnt)
{
    Ent *e;
    int i;
    ENTER();
    if (!pRIDEnt || !(e = find_ent(*(uint32_t *)pRIDEnt))) LEAVE(1);
    for (i = (int)(e - repo->ents) + 1; i < repo->nents; i++)
        if (repo->ents[i].mod == e->mod) {
            *(uint32_t *)pRIDEnt = repo->ents[i].rid;
            LEAVE(0);
        }
    LEAVE(1);
}

/* Entities: 4-byte out-values. */

EXPORT uint32_t EntQueryName(uint32_t nRIDEnt, void *pAtomName)
{
    QUERY_NUM(Ent, find_ent, nRIDEnt, atom, pAtomName);
}

EXPORT uint32_t EntQueryType(uint32_t nRIDEnt, void *pType)
{
    QUERY_NUM(Ent, find_ent, nRIDEnt, type, pType);
}

EXPORT uint32_t EntQueryBlockType(uint32_t nRIDEnt, void *pType)
{
    QUERY_NUM(Ent, find_ent, nRIDEnt, btype, pType);
}

EXPORT uint32_t EntQuerySubType(uint32_t nRIDEnt, void *pSubType)
{
    QUERY_NUM(Ent, find_ent, nRIDEnt, subtype, pSubType);
}

EXPORT uint32_t EntQueryVis(uint32_t nRID, void *pVisibility)
{
    QUERY_NUM(Ent, find_ent, nRID, vis, pVisibility);
}

EXPORT uint32_t EntQueryProt(uint32_t nRIDEnt, void *pBufferProt, uint32_t nBufferLen)
{
    QUERY_TEXT(Ent, find_ent, nRIDEnt, proto, pBufferProt, nBufferLen);
}

/* The data record of one kind of an entity: its record rid and length (4-byte each); the
 * "resource" rid and length are 0. Status 1 when the entity has no such record. */
EXPORT uint32_t EntQueryData(uint32_t nRID, uint32_t nEntType, void *pRID, void *pLen, void *pRIDRes, void *pLenRes)
{
    int i;
    ENTER();
    if (pRIDRes) *(uint32_t *)pRIDRes = 0;
    if (pLenRes) *(uint32_t *)pLenRes = 0;
    for (i = 0; i < repo->nrecs; i++)
        if (repo->recs[i].ent == nRID && repo->recs[i].kind == nEntType) {
            if (pRID) *(uint32_t *)pRID = repo->recs[i].rid;
            if (pLen) *(uint32_t *)pLen = repo->recs[i].len;
            LEAVE(0);
        }
    if (pRID) *(uint32_t *)pRID = 0;
    if (pLen) *(uint32_t *)pLen = 0;
    LEAVE(1);
}

/* Records: the bytes live in this library; NULL for an unknown record. */

EXPORT void *RecGet(uint32_t nRID, uint32_t nRIDLen, uint32_t nType)
{
    Rec *r;
    (void)nRIDLen; (void)nType;
    ENTER();
    r = find_rec(nRID);
    LEAVE(r ? r->data : NULL);
}

EXPORT void *RecLoaded(uint32_t nRID, uint32_t nRecLen, uint32_t nType)
{
    return RecGet(nRID, nRecLen, nType);
}

EXPORT void *RecStore(uint32_t nRID)
{
    return RecGet(nRID, 0, 0);
}

EXPORT void *RecInvalidate(uint32_t nRID)
{
    (void)nRID;
    return NULL;
}

EXPORT uint32_t RecDiscard(uint32_t nRID, uint32_t nRecSize, uint32_t nType)
{
    uint32_t st;
    (void)nRecSize; (void)nType;
    ENTER();
    st = find_rec(nRID) ? 0 : 1;
    LEAVE(st);
}

/* Project. */

EXPORT uint32_t AdamQueryCurrentPrjName(void *pNameBuffer, uint32_t nNameBufferLen)
{
    uint32_t st;
    ENTER();
    st = answer_text(repo->prjname, pNameBuffer, nNameBufferLen);
    LEAVE(st);
}

/* The directory of the named project (compared without regard to case); the catalogue path
 * is not used. */
EXPORT uint32_t PrjQueryDir(const char *pszPrjName, void *pBufferDir, uint32_t nBufferLen, const char *pszPrjCatPath)
{
    uint32_t st;
    (void)pszPrjCatPath;
    ENTER();
    st = pszPrjName && repo->prjname && strcasecmp(pszPrjName, repo->prjname) == 0
             ? answer_text(repo->prjdir, pBufferDir, nBufferLen) : 1;
    LEAVE(st);
}

/* %NAME% replaced by the environment variable NAME; unknown names stay as they are. The
 * result belongs to this library. */
EXPORT const char *ExpandSysVars(const char *pIn)
{
    static char *last[8];
    static int next;
    size_t cap, n = 0;
    const char *s, *e, *v;
    char *out, name[256];

    if (!pIn) return NULL;
    cap = strlen(pIn) + 1;
    out = malloc(cap);
    if (!out) return NULL;
    for (s = pIn; *s; ) {
        v = NULL;
        if (*s == '%' && (e = strchr(s + 1, '%')) && (size_t)(e - s - 1) < sizeof name && e > s + 1) {
            memcpy(name, s + 1, (size_t)(e - s - 1));
            name[e - s - 1] = 0;
            v = getenv(name);
        }
        if (v) {
            size_t vl = strlen(v);
            char *grown = realloc(out, cap += vl);
            if (!grown) { free(out); return NULL; }
            out = grown;
            memcpy(out + n, v, vl);
            n += vl;
            s = e + 1;
        } else {
            out[n++] = *s++;
        }
    }
    out[n] = 0;
    /* Results are kept for the next eight calls. */
    pthread_mutex_lock(&lock_all);
    free(last[next]);
    last[next] = out;
    next = (next + 1) % 8;
    pthread_mutex_unlock(&lock_all);
    return out;
}
