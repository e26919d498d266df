/*
 * Stand-in for the Windows functions that 003_SetupSupport (SetupSupport.Installer) calls through
 * DllImport, for running the installer under Mono on Linux:
 *   kernel32.dll  GetPrivateProfileString, WritePrivateProfileString  (real INI reads and writes)
 *   user32.dll    FindWindow  (always 0: no window owner, as Windows returns when none matches)
 * SetupSupport.dll.config maps those DLLs to this library (libKernel32Ini.so).
 * Paths may use backslashes and any letter case, as on Windows. Sections and keys match without
 * regard to case. Only the forms the installer uses are handled: no NULL section, key or value.
 */
#define _GNU_SOURCE
#include <dirent.h>
#include <stdio.h>
#include <stdlib.h>
#include <string.h>
#include <strings.h>
#include <sys/stat.h>

/* Windows path -> existing Linux path where one matches without regard to case. */
static void map_path(const char *win, char *out, size_t size)
{
    char buf[4096], *part, *save = NULL;
    snprintf(buf, sizeof buf, "%s", win);
    for (char *p = buf; *p; p++)
        if (*p == '\\')
            *p = '/';
    out[0] = '\0';
    if (buf[0] != '/')
        snprintf(out, size, ".");
    for (part = strtok_r(buf, "/", &save); part; part = strtok_r(NULL, "/", &save)) {
        char next[4096];
        struct stat st;
        snprintf(next, sizeof next, "%s/%s", out, part);
        if (stat(next, &st) != 0) {
            DIR *d = opendir(out[0] ? out : "/");
            struct dirent *e;
            while (d && (e = readdir(d)))
                if (strcasecmp(e->d_name, part) == 0) {
                    snprintf(next, sizeof next, "%s/%s", out, e->d_name);
                    break;
                }
            if (d)
                closedir(d);
        }
        snprintf(out, size, "%s", next);
    }
}

static char *trim(char *s)
{
    char *end;
    while (*s == ' ' || *s == '\t')
        s++;
    end = s + strlen(s);
    while (end > s && (end[-1] == ' ' || end[-1] == '\t' || end[-1] == '\r' || end[-1] == '\n'))
        *--end = '\0';
    return s;
}

/* Is line "[section]"? */
static int is_section(const char *line, const char *section)
{
    char buf[1024], *s;
    snprintf(buf, sizeof buf, "%s", line);
    s = trim(buf);
    if (*s != '[')
        return 0;
    char *close = strchr(s, ']');
    if (!close)
        return 0;
    *close = '\0';
    return section == NULL || strcasecmp(trim(s + 1), section) == 0;
}

/* Is line "key=value"? Then *value points into line. */
static int is_key(char *line, const char *key, char **value)
{
    char *eq = strchr(line, '=');
    char name[1024];
    if (!eq || (size_t)(eq - line) >= sizeof name)
        return 0;
    memcpy(name, line, eq - line);
    name[eq - line] = '\0';
    if (strcasecmp(trim(name), key) != 0)
        return 0;
    *value = eq + 1;
    return 1;
}

int GetPrivateProfileString(const char *section, const char *key, const char *deflt,
                            char *ret, int size, const char *file)
{
    char path[4096], line[4096], *value;
    const char *found = deflt ? deflt : "";
    char result[4096] = "";
    int in_section = 0;
    FILE *f;

    map_path(file, path, sizeof path);
    if ((f = fopen(path, "r")) != NULL) {
        while (fgets(line, sizeof line, f)) {
            if (is_section(line, NULL))
                in_section = is_section(line, section);
            else if (in_section && is_key(line, key, &value)) {
                snprintf(result, sizeof result, "%s", trim(value));
                found = result;
                break;
            }
        }
        fclose(f);
    }
    if (size <= 0)
        return 0;
    snprintf(ret, size, "%s", found);
    return (int)strlen(ret);
}

int WritePrivateProfileString(const char *section, const char *key, const char *value,
                              const char *file)
{
    char path[4096], line[4096], *old;
    char *text = NULL;
    size_t len = 0;
    int in_section = 0, section_seen = 0, done = 0;
    FILE *f, *mem;

    map_path(file, path, sizeof path);
    mem = open_memstream(&text, &len);
    if ((f = fopen(path, "r")) != NULL) {
        while (fgets(line, sizeof line, f)) {
            if (is_section(line, NULL)) {
                if (in_section && !done) {
                    fprintf(mem, "%s=%s\n", key, value);
                    done = 1;
                }
                in_section = is_section(line, section);
                section_seen |= in_section;
            } else if (in_section && !done && is_key(line, key, &old)) {
                fprintf(mem, "%s=%s\n", key, value);
                done = 1;
                continue;
            }
            fputs(line, mem);
            if (line[strlen(line) - 1] != '\n')
                fputc('\n', mem);
        }
        fclose(f);
    }
    if (!done) {
        if (!section_seen)
            fprintf(mem, "[%s]\n", section);
        fprintf(mem, "%s=%s\n", key, value);
    }
    fclose(mem);
    if ((f = fopen(path, "w")) == NULL) {
        free(text);
        return 0;
    }
    fwrite(text, 1, len, f);
    fclose(f);
    free(text);
    return 1;
}

void *FindWindow(const char *class_name, const char *window_name)
{
    (void)class_name;
    (void)window_name;
    return 0;
}
