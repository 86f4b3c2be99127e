/*
 * Stand-in for the Windows profile-string call that Ini.cs makes through KERNEL32.DLL,
 * GetPrivateProfileStringW, so that the program can read its INI files (errors.txt) under
 * Mono on Linux. App.config maps KERNEL32.DLL to this library with a <dllmap>.
 *
 * It reads INI files: "[section]" lines, "key=value" lines, and ';' or '#' comment
 * lines. Section and key names match without regard to ASCII case; names and values are
 * trimmed. Strings arrive as UTF-16 (16-bit units, not the 32-bit Linux wchar_t) and the file
 * is UTF-8. Paths may use '\' as the separator; it is turned into '/'.
 */
#include <stdint.h>
#include <stdio.h>
#include <stdlib.h>
#include <string.h>
#include <strings.h>
#include <ctype.h>

/* UTF-16 to a malloc'd UTF-8 string. */
static char *from_utf16(const uint16_t *s)
{
    size_t n = 0;
    while (s[n] != 0)
    {
        n++;
    }
    char *out = malloc(4 * n + 1);
    char *p = out;
    for (size_t i = 0; i < n; i++)
    {
        uint32_t c = s[i];
        if (c >= 0xD800 && c < 0xDC00 && s[i + 1] >= 0xDC00 && s[i + 1] < 0xE000)
        {
            c = 0x10000 + ((c - 0xD800) << 10) + (s[i + 1] - 0xDC00);
            i++;
        }
        if (c < 0x80)
        {
            *p++ = (char)c;
        }
        else if (c < 0x800)
        {
            *p++ = (char)(0xC0 | (c >> 6));
            *p++ = (char)(0x80 | (c & 0x3F));
        }
        else if (c < 0x10000)
        {
            *p++ = (char)(0xE0 | (c >> 12));
            *p++ = (char)(0x80 | ((c >> 6) & 0x3F));
            *p++ = (char)(0x80 | (c & 0x3F));
        }
        else
        {
            *p++ = (char)(0xF0 | (c >> 18));
            *p++ = (char)(0x80 | ((c >> 12) & 0x3F));
            *p++ = (char)(0x80 | ((c >> 6) & 0x3F));
            *p++ = (char)(0x80 | (c & 0x3F));
        }
    }
    *p = 0;
    return out;
}

/* UTF-8 into a UTF-16 buffer of size units: at most size - 1 units and a terminating 0.
 * Returns the number of units written, without the terminator. */
static int to_utf16(const char *s, uint16_t *out, int size)
{
    const unsigned char *p = (const unsigned char *)s;
    int n = 0;
    if (size <= 0)
    {
        return 0;
    }
    while (*p != 0)
    {
        uint32_t c = *p++;
        int extra = (c >= 0xF0) ? 3 : (c >= 0xE0) ? 2 : (c >= 0xC0) ? 1 : 0;
        if (extra > 0)
        {
            c &= 0x3F >> extra;
        }
        while (extra-- > 0 && (*p & 0xC0) == 0x80)
        {
            c = (c << 6) | (*p++ & 0x3F);
        }
        if (c >= 0x10000)
        {
            if (n + 2 > size - 1)
            {
                break;
            }
            c -= 0x10000;
            out[n++] = (uint16_t)(0xD800 + (c >> 10));
            out[n++] = (uint16_t)(0xDC00 + (c & 0x3FF));
        }
        else
        {
            if (n + 1 > size - 1)
            {
                break;
            }
            out[n++] = (uint16_t)c;
        }
    }
    out[n] = 0;
    return n;
}

static char *file_path(const uint16_t *file)
{
    char *path = from_utf16(file);
    for (char *p = path; *p != 0; p++)
    {
        if (*p == '\\')
        {
            *p = '/';
        }
    }
    return path;
}

/* Trims blanks at both ends in place and returns the start. */
static char *trim(char *s)
{
    char *end = s + strlen(s);
    while (*s != 0 && isspace((unsigned char)*s))
    {
        s++;
    }
    while (end > s && isspace((unsigned char)end[-1]))
    {
        *--end = 0;
    }
    return s;
}

/* If line (trimmed) is a section header, returns its trimmed name (in place), else NULL. */
static char *section_name(char *line)
{
    char *close;
    if (line[0] != '[' || (close = strchr(line, ']')) == NULL)
    {
        return NULL;
    }
    *close = 0;
    return trim(line + 1);
}

/* If line (trimmed) is "key=value", splits it in place and returns the trimmed key. */
static char *key_value(char *line, char **value)
{
    char *eq = strchr(line, '=');
    if (eq == NULL || line[0] == ';' || line[0] == '#')
    {
        return NULL;
    }
    *eq = 0;
    *value = trim(eq + 1);
    return trim(line);
}

int GetPrivateProfileStringW(const uint16_t *lpAppName, const uint16_t *lpKeyName,
                             const uint16_t *lpDefault, uint16_t *lpReturnedString,
                             int nSize, const uint16_t *lpFileName)
{
    char *section = from_utf16(lpAppName);
    char *key = from_utf16(lpKeyName);
    char *path = file_path(lpFileName);
    char *found = NULL;
    int result;

    FILE *f = fopen(path, "r");
    if (f != NULL)
    {
        char *line = NULL;
        size_t cap = 0;
        int in_section = 0;
        while (found == NULL && getline(&line, &cap, f) != -1)
        {
            char *text = trim(line);
            char *name = section_name(text);
            char *value;
            if (name != NULL)
            {
                in_section = (strcasecmp(name, section) == 0);
            }
            else if (in_section && (name = key_value(text, &value)) != NULL &&
                     strcasecmp(name, key) == 0)
            {
                found = strdup(value);
            }
        }
        free(line);
        fclose(f);
    }

    if (found != NULL)
    {
        result = to_utf16(found, lpReturnedString, nSize);
        free(found);
    }
    else
    {
        static const uint16_t empty[1] = { 0 };
        char *def = from_utf16(lpDefault != NULL ? lpDefault : empty);
        result = to_utf16(def, lpReturnedString, nSize);
        free(def);
    }
    free(section);
    free(key);
    free(path);
    return result;
}
