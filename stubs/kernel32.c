/*
 * Stand-in for the two kernel32 INI functions that ConfigFile calls, for systems without
 * Windows. It reads and writes a real INI file of "[section]" lines followed by "key=value"
 * lines. Sections and keys match without regard to case, and a backslash in the file path is a
 * directory separator, as on Windows. Values are stored as given.
 */
#define _GNU_SOURCE
#include <ctype.h>
#include <stdio.h>
#include <stdlib.h>
#include <string.h>
#include <strings.h>

typedef struct
{
    char **lines;
    int count;
} Profile;

static char *unix_path(const char *path)
{
    char *copy = strdup(path);
    for (char *c = copy; *c; c++)
        if (*c == '\\')
            *c = '/';
    return copy;
}

static void insert_line(Profile *profile, int index, char *line)
{
    profile->lines = realloc(profile->lines, (profile->count + 1) * sizeof(char *));
    memmove(profile->lines + index + 1, profile->lines + index, (profile->count - index) * sizeof(char *));
    profile->lines[index] = line;
    profile->count++;
}

/* A missing file loads as an empty profile. */
static void load(const char *path, Profile *profile)
{
    char *file_path = unix_path(path), *line = NULL;
    size_t capacity = 0;
    FILE *file = fopen(file_path, "rb");

    profile->lines = NULL;
    profile->count = 0;
    while (file && getline(&line, &capacity, file) >= 0)
    {
        line[strcspn(line, "\r\n")] = '\0';
        insert_line(profile, profile->count, strdup(line));
    }
    if (file)
        fclose(file);
    free(line);
    free(file_path);
}

static int save(const char *path, Profile *profile)
{
    char *file_path = unix_path(path);
    FILE *file = fopen(file_path, "wb");

    free(file_path);
    if (!file)
        return 0;
    for (int i = 0; i < profile->count; i++)
        fprintf(file, "%s\r\n", profile->lines[i]);
    return fclose(file) == 0;
}

static void release(Profile *profile)
{
    for (int i = 0; i < profile->count; i++)
        free(profile->lines[i]);
    free(profile->lines);
}

/* Compares the text from start to end, without its surrounding blanks, with name. */
static int names_equal(const char *start, const char *end, const char *name)
{
    while (start < end && isspace((unsigned char)*start))
        start++;
    while (end > start && isspace((unsigned char)end[-1]))
        end--;
    return (size_t)(end - start) == strlen(name) && strncasecmp(start, name, end - start) == 0;
}

/* Returns the text after '=' when line holds key, else NULL. */
static const char *key_value(const char *line, const char *key)
{
    const char *equals = strchr(line, '=');
    return equals && names_equal(line, equals, key) ? equals + 1 : NULL;
}

/* Finds the section's header line, its last non-blank line and the key's line; -1 when missing. */
static void find(Profile *profile, const char *section, const char *key, int *header, int *last, int *found)
{
    int inside = 0;

    *header = *last = *found = -1;
    for (int i = 0; i < profile->count; i++)
    {
        const char *line = profile->lines[i] + strspn(profile->lines[i], " \t");

        if (*line == '[')
        {
            const char *close = strchr(line, ']');
            inside = *header < 0 && close && names_equal(line + 1, close, section);
            if (inside)
                *header = *last = i;
        }
        else if (inside)
        {
            if (*line)
                *last = i;
            if (*found < 0 && key_value(line, key))
                *found = i;
        }
    }
}

/* Copies the key's value, or the default when the file, section or key is missing. */
int GetPrivateProfileString(const char *section, const char *key, const char *default_value, char *result, int size, const char *path)
{
    Profile profile;
    int header, last, found, length = 0;
    const char *value = default_value ? default_value : "";
    const char *end;

    load(path, &profile);
    find(&profile, section, key, &header, &last, &found);
    if (found >= 0)
        value = key_value(profile.lines[found], key);
    while (isspace((unsigned char)*value))
        value++;
    end = value + strlen(value);
    while (end > value && isspace((unsigned char)end[-1]))
        end--;
    if (size > 0)
    {
        length = end - value < size - 1 ? (int)(end - value) : size - 1;
        memcpy(result, value, length);
        result[length] = '\0';
    }
    release(&profile);
    return length;
}

/* Replaces the key's line, or adds the key to its section, or the section to the file. */
long WritePrivateProfileString(const char *section, const char *key, const char *value, const char *path)
{
    Profile profile;
    int header, last, found, written;
    char *line;

    load(path, &profile);
    find(&profile, section, key, &header, &last, &found);
    line = malloc(strlen(key) + strlen(value) + 2);
    sprintf(line, "%s=%s", key, value);
    if (found >= 0)
    {
        free(profile.lines[found]);
        profile.lines[found] = line;
    }
    else
    {
        if (header < 0)
        {
            char *header_line = malloc(strlen(section) + 3);
            sprintf(header_line, "[%s]", section);
            last = profile.count;
            insert_line(&profile, last, header_line);
        }
        insert_line(&profile, last + 1, line);
    }
    written = save(path, &profile);
    release(&profile);
    return written;
}
