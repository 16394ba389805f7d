/*
 * Stand-in for kernel32's INI calls (GetPrivateProfileStringW, WritePrivateProfileString),
 * which Mono does not have. It does the real work on real INI files, kept as UTF-8 text.
 * Built with gcc into the app folder as libkernel32.so; Updater.exe.config and
 * WavPlayer.exe.config map "kernel32" to it with a Mono <dllmap>.
 *
 * - a value by section and key, or the default;
 * - a null section lists the section names, a null key lists the key names of the section,
 *   each name ended by '\0' and the list by "\0\0";
 * - writing creates the file and the section and replaces a key's value; a null key deletes
 *   the section and a null value deletes the key;
 * - section and key names match without regard to case; '\' in a path is taken as '/'.
 */
#include <stdio.h>
#include <stdlib.h>
#include <string.h>
#include <strings.h>
#include <stdint.h>

typedef struct
{
    char **lines;
    int count;
    int capacity;
    const char *newline;
} IniText;

static char *Utf16ToUtf8(const uint16_t *s)
{
    size_t n = 0, i = 0, o = 0;
    char *out;
    if (s == NULL)
        return NULL;
    while (s[n])
        n++;
    out = malloc(n * 4 + 1);
    while (i < n)
    {
        uint32_t c = s[i++];
        if (c >= 0xD800 && c < 0xDC00 && i < n && s[i] >= 0xDC00 && s[i] < 0xE000)
            c = 0x10000 + ((c - 0xD800) << 10) + (s[i++] - 0xDC00);
        if (c < 0x80)
            out[o++] = (char)c;
        else if (c < 0x800)
        {
            out[o++] = (char)(0xC0 | (c >> 6));
            out[o++] = (char)(0x80 | (c & 0x3F));
        }
        else if (c < 0x10000)
        {
            out[o++] = (char)(0xE0 | (c >> 12));
            out[o++] = (char)(0x80 | ((c >> 6) & 0x3F));
            out[o++] = (char)(0x80 | (c & 0x3F));
        }
        else
        {
            out[o++] = (char)(0xF0 | (c >> 18));
            out[o++] = (char)(0x80 | ((c >> 12) & 0x3F));
            out[o++] = (char)(0x80 | ((c >> 6) & 0x3F));
            out[o++] = (char)(0x80 | (c & 0x3F));
        }
    }
    out[o] = 0;
    return out;
}

/* Appends the UTF-8 text s as UTF-16 to out, at most Room units; returns the units written. */
static int Utf8ToUtf16(const char *s, uint16_t *out, int Room)
{
    const unsigned char *p = (const unsigned char *)s;
    int o = 0;
    while (*p && o < Room)
    {
        uint32_t c = *p++;
        if (c >= 0xF0 && p[0] && p[1] && p[2])
        {
            c = ((c & 0x07) << 18) | ((p[0] & 0x3F) << 12) | ((p[1] & 0x3F) << 6) | (p[2] & 0x3F);
            p += 3;
        }
        else if (c >= 0xE0 && p[0] && p[1])
        {
            c = ((c & 0x0F) << 12) | ((p[0] & 0x3F) << 6) | (p[1] & 0x3F);
            p += 2;
        }
        else if (c >= 0xC0 && p[0])
        {
            c = ((c & 0x1F) << 6) | (p[0] & 0x3F);
            p += 1;
        }
        if (c >= 0x10000)
        {
            if (o + 2 > Room)
                break;
            c -= 0x10000;
            out[o++] = (uint16_t)(0xD800 + (c >> 10));
            out[o++] = (uint16_t)(0xDC00 + (c & 0x3FF));
        }
        else
            out[o++] = (uint16_t)c;
    }
    return o;
}

static char *FixPath(char *Path)
{
    char *p;
    for (p = Path; *p; p++)
        if (*p == '\\')
            *p = '/';
    return Path;
}

static void AddLine(IniText *t, const char *Start, size_t Length)
{
    if (t->count == t->capacity)
    {
        t->capacity = t->capacity ? t->capacity * 2 : 64;
        t->lines = realloc(t->lines, sizeof(char *) * t->capacity);
    }
    t->lines[t->count] = malloc(Length + 1);
    memcpy(t->lines[t->count], Start, Length);
    t->lines[t->count][Length] = 0;
    t->count++;
}

/* Reads the file into lines; a missing file reads as empty. Returns 0 when it is missing. */
static int ReadIni(const char *Path, IniText *t)
{
    FILE *f = fopen(Path, "rb");
    char *buf, *p, *start;
    long size;
    memset(t, 0, sizeof(*t));
    t->newline = "\r\n";
    if (f == NULL)
        return 0;
    fseek(f, 0, SEEK_END);
    size = ftell(f);
    fseek(f, 0, SEEK_SET);
    buf = malloc(size + 1);
    size = (long)fread(buf, 1, size, f);
    fclose(f);
    buf[size] = 0;
    start = buf;
    if (size >= 3 && (unsigned char)buf[0] == 0xEF && (unsigned char)buf[1] == 0xBB && (unsigned char)buf[2] == 0xBF)
        start += 3;
    if (strchr(start, '\n') != NULL && strstr(start, "\r\n") == NULL)
        t->newline = "\n";
    for (p = start; *p; p++)
    {
        if (*p == '\n')
        {
            size_t len = p - start;
            if (len > 0 && start[len - 1] == '\r')
                len--;
            AddLine(t, start, len);
            start = p + 1;
        }
    }
    if (*start)
        AddLine(t, start, strlen(start));
    free(buf);
    return 1;
}

static int WriteIni(const char *Path, IniText *t)
{
    int i;
    FILE *f = fopen(Path, "wb");
    if (f == NULL)
        return 0;
    for (i = 0; i < t->count; i++)
    {
        fputs(t->lines[i], f);
        fputs(t->newline, f);
    }
    fclose(f);
    return 1;
}

static void FreeIni(IniText *t)
{
    int i;
    for (i = 0; i < t->count; i++)
        free(t->lines[i]);
    free(t->lines);
}

static void RemoveLine(IniText *t, int Index)
{
    free(t->lines[Index]);
    memmove(&t->lines[Index], &t->lines[Index + 1], sizeof(char *) * (t->count - Index - 1));
    t->count--;
}

static void InsertLine(IniText *t, int Index, const char *Text)
{
    char *copy;
    AddLine(t, Text, strlen(Text));
    copy = t->lines[t->count - 1];
    memmove(&t->lines[Index + 1], &t->lines[Index], sizeof(char *) * (t->count - 1 - Index));
    t->lines[Index] = copy;
}

/* Trims the copy of [Start, Start+Length) of blanks; the result is malloc'ed. */
static char *Trimmed(const char *Start, size_t Length)
{
    char *out;
    while (Length > 0 && (*Start == ' ' || *Start == '\t'))
    {
        Start++;
        Length--;
    }
    while (Length > 0 && (Start[Length - 1] == ' ' || Start[Length - 1] == '\t'))
        Length--;
    out = malloc(Length + 1);
    memcpy(out, Start, Length);
    out[Length] = 0;
    return out;
}

/* The section name of a "[name]" line, or NULL. */
static char *SectionName(const char *Line)
{
    char *t = Trimmed(Line, strlen(Line)), *end;
    char *name = NULL;
    if (t[0] == '[' && (end = strchr(t, ']')) != NULL)
        name = Trimmed(t + 1, end - t - 1);
    free(t);
    return name;
}

/* The key of a "key=value" line (and its value when Value is not NULL), or NULL. */
static char *KeyName(const char *Line, char **Value)
{
    const char *eq;
    char *t = Trimmed(Line, strlen(Line));
    int comment = (t[0] == ';' || t[0] == '[');
    free(t);
    if (comment || (eq = strchr(Line, '=')) == NULL)
        return NULL;
    if (Value != NULL)
    {
        char *v = Trimmed(eq + 1, strlen(eq + 1));
        size_t n = strlen(v);
        if (n >= 2 && ((v[0] == '"' && v[n - 1] == '"') || (v[0] == '\'' && v[n - 1] == '\'')))
        {
            memmove(v, v + 1, n - 2);
            v[n - 2] = 0;
        }
        *Value = v;
    }
    return Trimmed(Line, eq - Line);
}

static int SameName(const char *Name, const char *Wanted)
{
    return Name != NULL && strcasecmp(Name, Wanted) == 0;
}

/* Copies a list of names (each ended by '\0', the list by another '\0') into the buffer. */
static int CopyList(char **Names, int Count, uint16_t *Ret, int Size)
{
    int o = 0, i;
    if (Size <= 0)
        return 0;
    if (Size == 1)
    {
        Ret[0] = 0;
        return 0;
    }
    for (i = 0; i < Count; i++)
    {
        int room = Size - 2 - o;
        int n = Utf8ToUtf16(Names[i], Ret + o, room);
        o += n;
        if (n < (int)strlen(Names[i]) && n == room)
        {
            Ret[o] = 0;
            Ret[o + 1] = 0;
            return Size - 2;
        }
        Ret[o++] = 0;
    }
    Ret[o] = 0;
    return o;
}

int GetPrivateProfileStringW(const uint16_t *lpAppName, const uint16_t *lpKeyName, const uint16_t *lpDefault, uint16_t *lpReturnedString, int nSize, const uint16_t *lpFileName)
{
    char *file = FixPath(Utf16ToUtf8(lpFileName));
    char *app = Utf16ToUtf8(lpAppName);
    char *key = Utf16ToUtf8(lpKeyName);
    char *def = Utf16ToUtf8(lpDefault);
    char **names = NULL;
    char *found = NULL;
    int count = 0, i, result = 0, inSection = 0, sectionSeen = 0;
    IniText t;

    ReadIni(file, &t);
    names = malloc(sizeof(char *) * (t.count + 1));
    for (i = 0; i < t.count; i++)
    {
        char *section = SectionName(t.lines[i]);
        if (section != NULL)
        {
            if (app == NULL)
            {
                names[count++] = section;
                continue;
            }
            /* The first section of that name is the one read. */
            inSection = SameName(section, app) && !sectionSeen;
            if (inSection)
                sectionSeen = 1;
            free(section);
            continue;
        }
        if (app != NULL && inSection)
        {
            char *value = NULL;
            char *k = KeyName(t.lines[i], key != NULL ? &value : NULL);
            if (k == NULL)
                continue;
            if (key == NULL)
                names[count++] = k;
            else
            {
                if (found == NULL && SameName(k, key))
                    found = value;
                else
                    free(value);
                free(k);
            }
        }
    }

    if (app == NULL || key == NULL)
        result = CopyList(names, count, lpReturnedString, nSize);
    else if (nSize > 0)
    {
        const char *value = found != NULL ? found : (def != NULL ? def : "");
        char *copy = found != NULL ? strdup(value) : Trimmed(value, strlen(value));
        result = Utf8ToUtf16(copy, lpReturnedString, nSize - 1);
        lpReturnedString[result] = 0;
        free(copy);
    }

    for (i = 0; i < count; i++)
        free(names[i]);
    free(names);
    free(found);
    FreeIni(&t);
    free(file);
    free(app);
    free(key);
    free(def);
    return result;
}

long WritePrivateProfileString(const char *lpAppName, const char *lpKeyName, const char *lpString, const char *lpFileName)
{
    char *file;
    IniText t;
    int i, exists, sectionStart = -1, sectionEnd = -1, changed = 0, inSection = 0;
    long result;

    if (lpAppName == NULL || lpFileName == NULL)
        return 1;
    file = FixPath(strdup(lpFileName));
    exists = ReadIni(file, &t);

    for (i = 0; i < t.count; i++)
    {
        char *section = SectionName(t.lines[i]);
        if (section != NULL)
        {
            inSection = SameName(section, lpAppName);
            free(section);
            if (inSection && lpKeyName == NULL)
            {
                /* A null key deletes the section, its header and every line up to the next one. */
                RemoveLine(&t, i);
                while (i < t.count && (section = SectionName(t.lines[i])) == NULL)
                    RemoveLine(&t, i);
                free(section);
                i--;
                changed = 1;
                inSection = 0;
                continue;
            }
            if (inSection && sectionStart < 0)
            {
                sectionStart = i;
                sectionEnd = i + 1;
            }
            continue;
        }
        if (inSection && lpKeyName != NULL)
        {
            char *k = KeyName(t.lines[i], NULL);
            int same = SameName(k, lpKeyName);
            if (same)
            {
                if (lpString == NULL || changed)
                {
                    /* A null value deletes the key; a repeat of a key just written goes too. */
                    RemoveLine(&t, i);
                    i--;
                }
                else
                {
                    /* The key keeps the spelling it has in the file. */
                    size_t n = strlen(k) + strlen(lpString) + 2;
                    free(t.lines[i]);
                    t.lines[i] = malloc(n);
                    snprintf(t.lines[i], n, "%s=%s", k, lpString);
                }
                free(k);
                changed = 1;
                continue;
            }
            free(k);
            if (sectionStart >= 0 && t.lines[i][0] != 0 && i >= sectionEnd)
                sectionEnd = i + 1;
        }
    }

    if (lpKeyName != NULL && lpString != NULL && !changed)
    {
        size_t n = strlen(lpKeyName) + strlen(lpString) + 2;
        char *line = malloc(n);
        snprintf(line, n, "%s=%s", lpKeyName, lpString);
        if (sectionStart < 0)
        {
            size_t m = strlen(lpAppName) + 3;
            char *header = malloc(m);
            snprintf(header, m, "[%s]", lpAppName);
            AddLine(&t, header, strlen(header));
            free(header);
            AddLine(&t, line, strlen(line));
        }
        else
            InsertLine(&t, sectionEnd, line);
        free(line);
        changed = 1;
    }

    result = 1;
    if (changed || (!exists && lpKeyName != NULL && lpString != NULL))
        result = WriteIni(file, &t);
    FreeIni(&t);
    free(file);
    return result;
}
