/* A plain stand-in, written for this project, of the Windows library kernel32.dll: the one call the viewer makes
   through it, GetShortPathName (Forms/FileProperties.cs). It gives the path of an existing file in MS-DOS form,
   as Windows does: a part of the path that is a valid 8.3 name stays as it is; any other part becomes the first six
   characters of its name (upper case, without spaces and dots, "_" for a character 8.3 names forbid), "~" and its
   number among the names of its folder that shorten alike (in name order), and the first three characters of its
   extension. The parts are joined with "\". Too small a buffer gets the size needed (with the end zero), and a path
   that does not exist gets 0.
   Mono's own configuration sends kernel32.dll to the runtime itself, so the program's configuration file maps it
   (<dllmap dll="kernel32.dll" target="libkernel32.so"/>) to this library, built into the folder of the program:
   gcc -shared -fPIC -o 001_VelvarioHPVSolo/bin/libkernel32.so stubs/kernel32/kernel32.c */
#include <ctype.h>
#include <dirent.h>
#include <stdio.h>
#include <stdlib.h>
#include <string.h>
#include <sys/stat.h>

static int Allowed(char c)
{
	return isalnum((unsigned char)c) || (c != 0 && strchr("!#$%&'()-@^_`{}~", c) != 0);
}

/* A valid 8.3 name: 1-8 characters, then perhaps a dot and 1-3 characters, all of them allowed. */
static int IsShort(const char *name)
{
	const char *dot = strchr(name, '.');
	int i, base = dot ? (int)(dot - name) : (int)strlen(name);
	if (base < 1 || base > 8 || (dot && (strlen(dot + 1) < 1 || strlen(dot + 1) > 3 || strchr(dot + 1, '.'))))
		return 0;
	for (i = 0; name[i] != 0; i++)
		if (name[i] != '.' && !Allowed(name[i]))
			return 0;
	return 1;
}

/* The first six characters and the extension of the short form of a name that is not a valid 8.3 name. */
static void Stem(const char *name, char *stem, char *ext)
{
	const char *dot = strrchr(name, '.');
	int n = 0;
	const char *p;
	if (dot == name)
		dot = 0;
	for (p = name; *p != 0 && (dot == 0 || p < dot) && n < 6; p++)
		if (*p != ' ' && *p != '.')
			stem[n++] = Allowed(*p) ? (char)toupper((unsigned char)*p) : '_';
	stem[n] = 0;
	n = 0;
	if (dot != 0)
		for (p = dot + 1; *p != 0 && n < 3; p++)
			if (*p != ' ')
				ext[n++] = Allowed(*p) ? (char)toupper((unsigned char)*p) : '_';
	ext[n] = 0;
}

/* Appends the short form of the part name of the folder dir to out. */
static void AppendShort(char *out, const char *dir, const char *name)
{
	char stem[8], ext[4], s2[8], e2[4], number[12];
	int count = 1;
	DIR *d;
	struct dirent *entry;
	if (IsShort(name))
	{
		strcat(out, name);
		return;
	}
	Stem(name, stem, ext);
	d = opendir(dir);
	if (d != 0)
	{
		while ((entry = readdir(d)) != 0)
		{
			if (IsShort(entry->d_name) || strcmp(entry->d_name, name) >= 0)
				continue;
			Stem(entry->d_name, s2, e2);
			if (strcmp(s2, stem) == 0 && strcmp(e2, ext) == 0)
				count++;
		}
		closedir(d);
	}
	sprintf(number, "~%d", count);
	strcat(out, stem);
	strcat(out, number);
	if (ext[0] != 0)
	{
		strcat(out, ".");
		strcat(out, ext);
	}
}

int GetShortPathName(const char *path, char *shortPath, int length)
{
	struct stat info;
	char *dir, *out, *part, *rest;
	int size;
	if (path == 0 || stat(path, &info) != 0)
		return 0;
	dir = malloc(strlen(path) + 2);
	out = malloc(strlen(path) * 2 + 16);
	rest = strdup(path);
	strcpy(dir, path[0] == '/' ? "/" : ".");
	out[0] = 0;
	for (part = strtok(rest, "/"); part != 0; part = strtok(0, "/"))
	{
		if (out[0] != 0 || path[0] == '/')
			strcat(out, "\\");
		AppendShort(out, dir, part);
		if (strcmp(dir, "/") != 0)
			strcat(dir, "/");
		dir = realloc(dir, strlen(dir) + strlen(part) + 2);
		strcat(dir, part);
	}
	size = (int)strlen(out);
	if (size < length && shortPath != 0)
		strcpy(shortPath, out);
	else
		size++;
	free(dir);
	free(out);
	free(rest);
	return size;
}
