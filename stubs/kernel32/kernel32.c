/*
 * Stand-in for the two kernel32 INI-file calls that Board.cs imports with DllImport("kernel32"),
 * built as libkernel32.so beside ElraRex.exe, where Mono finds it. Only what Board calls, written
 * from its callers: read a key of a [section], and write or replace one.
 */
#include <stdio.h>
#include <stdlib.h>
#include <string.h>
#include <strings.h>
#include <ctype.h>

typedef struct {
    const char *start;
    size_t len;
} span;

/* The whole file, NUL-terminated, or NULL when it can't be read. */
static char *read_file(const char *path, size_t *len)
{
    FILE *f = fopen(path, "rb");
    char *buf;
    long n;
    *len = 0;
    if (f == NULL)
        return NULL;
    fseek(f, 0, SEEK_END);
    n = ftell(f);
    fseek(f, 0, SEEK_SET);
    buf = malloc(n > 0 ? n + 1 : 1);
    if (buf != NULL) {
        *len = fread(buf, 1, n > 0 ? n : 0, f);
        buf[*len] = '\0';
    }
    fclose(f);
    return buf;
}

/* The line at p, without its line ending; returns where the next line starts. */
static const char *next_line(const char *p, const char *end, span *line)
{
    line->start = p;
    while (p < end && *p != '\n')
        p++;
    line->len = p - line->start;
    if (line->len > 0 && line->start[line->len - 1] == '\r')
        line->len--;
    return p < end ? p + 1 : p;
}

static span trim(span s)
{
    while (s.len > 0 && isspace((unsigned char)s.start[0])) {
        s.start++;
        s.len--;
    }
    while (s.len > 0 && isspace((unsigned char)s.start[s.len - 1]))
        s.len--;
    return s;
}

static int same_name(span s, const char *name)
{
    return s.len == strlen(name) && strncasecmp(s.start, name, s.len) == 0;
}

/* A "[name]" line: its trimmed name, or a span of NULL. */
static span section_name(span line)
{
    span s = trim(line), name = { NULL, 0 };
    if (s.len >= 2 && s.start[0] == '[' && s.start[s.len - 1] == ']') {
        name.start = s.start + 1;
        name.len = s.len - 2;
        name = trim(name);
    }
    return name;
}

/* In a "key=value" line of that key, sets value and returns 1. */
static int key_value(span line, const char *key, span *value)
{
    const char *eq = memchr(line.start, '=', line.len);
    span k;
    if (eq == NULL)
        return 0;
    k.start = line.start;
    k.len = eq - line.start;
    if (!same_name(trim(k), key))
        return 0;
    value->start = eq + 1;
    value->len = line.len - (eq + 1 - line.start);
    *value = trim(*value);
    return 1;
}

/*
 * Copies the value of key in [section] into ret (at most size - 1 characters and a NUL), or def
 * when the file, the section or the key is missing; returns the number of characters copied.
 */
int GetPrivateProfileString(const char *section, const char *key, const char *def,
                            char *ret, int size, const char *path)
{
    size_t len, n;
    char *buf = read_file(path, &len);
    span value = { def != NULL ? def : "", 0 }, line, name;
    const char *p, *end;
    int in_section = 0;

    value.len = strlen(value.start);
    if (buf != NULL && section != NULL && key != NULL) {
        for (p = buf, end = buf + len; p < end;) {
            p = next_line(p, end, &line);
            name = section_name(line);
            if (name.start != NULL)
                in_section = same_name(name, section);
            else if (in_section && key_value(line, key, &value))
                break;
        }
    }
    if (size <= 0) {
        free(buf);
        return 0;
    }
    n = value.len < (size_t)size ? value.len : (size_t)size - 1;
    memmove(ret, value.start, n);
    ret[n] = '\0';
    free(buf);
    return (int)n;
}

/*
 * Sets key=val in [section]: replaces the key's line, or adds it at the end of the section, or
 * adds the section at the end of the file; a missing file is made. Returns 1, or 0 on failure.
 */
long WritePrivateProfileString(const char *section, const char *key, const char *val,
                               const char *path)
{
    size_t len, from = 0, to = 0;
    char *buf;
    const char *p, *end, *start;
    span line, name, value;
    int in_section = 0, found_section = 0;
    FILE *f;

    if (section == NULL || key == NULL)
        return 0;
    if (val == NULL)
        val = "";
    buf = read_file(path, &len);
    if (buf == NULL)
        len = 0;
    for (p = buf, end = buf + len; p != NULL && p < end;) {
        start = p;
        p = next_line(p, end, &line);
        name = section_name(line);
        if (name.start != NULL) {
            if (found_section && in_section)
                break;
            in_section = same_name(name, section);
            if (in_section) {
                found_section = 1;
                from = to = p - buf;
            }
        } else if (in_section && key_value(line, key, &value)) {
            from = start - buf;
            to = p - buf;
            break;
        } else if (in_section && trim(line).len > 0) {
            from = to = p - buf;
        }
    }
    if (!found_section)
        from = to = len;

    f = fopen(path, "wb");
    if (f == NULL) {
        free(buf);
        return 0;
    }
    fwrite(buf != NULL ? buf : "", 1, from, f);
    if (from > 0 && buf[from - 1] != '\n')
        fputc('\n', f);
    if (!found_section)
        fprintf(f, "[%s]\n", section);
    fprintf(f, "%s=%s\n", key, val);
    if (buf != NULL)
        fwrite(buf + to, 1, len - to, f);
    fclose(f);
    free(buf);
    return 1;
}
