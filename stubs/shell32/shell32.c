/* A plain stand-in, written for this project, of the Windows library shell32.dll: the one call the viewer makes,
   SHGetFileInfo (Forms/FileProperties.cs), with SHGFI_TYPENAME (the type name of a file) or SHGFI_ICON with
   SHGFI_USEFILEATTRIBUTES (a 32x32 icon for a file of that name). Linux keeps no registry of file types, so every
   type gets what Windows gives a type nobody registered: the name "<EXTENSION> File" ("File" without an
   extension) and the blank document icon. Mono's System.Drawing takes an icon handle to be a libgdiplus bitmap.
   Mono loads it for [DllImport("shell32.dll")] as libshell32.so from the folder of the program:
   gcc -shared -fPIC -o 001_VelvarioHPVSolo/bin/libshell32.so stubs/shell32/shell32.c -lgdiplus */
#include <ctype.h>
#include <stdio.h>
#include <string.h>

#define SHGFI_ICON 0x100
#define SHGFI_TYPENAME 0x400
#define PixelFormat32bppARGB 0x26200A

typedef struct
{
	void *hIcon;
	int iIcon;
	int dwAttributes;
	char szDisplayName[260];
	char szTypeName[80];
} SHFILEINFO;

int GdipCreateBitmapFromScan0(int width, int height, int stride, int format, unsigned char *scan0, void **bitmap);
int GdipBitmapSetPixel(void *bitmap, int x, int y, unsigned int argb);

/* The blank document: a white page with a grey edge and its top right corner folded down. */
static void *DocumentIcon(void)
{
	void *bitmap = 0;
	int x, y;
	if (GdipCreateBitmapFromScan0(32, 32, 0, PixelFormat32bppARGB, 0, &bitmap) != 0)
		return 0;
	for (y = 0; y < 32; y++)
		for (x = 0; x < 32; x++)
		{
			unsigned int argb = 0;
			int fold = x - 18 > y - 2;              /* above the fold: outside the page */
			if (x >= 6 && x <= 25 && y >= 2 && y <= 29 && !fold)
			{
				if (x == 6 || x == 25 || y == 2 || y == 29 || x - 18 == y - 2 || (y == 9 && x >= 18) || (x == 18 && y <= 9))
					argb = 0xFF808080;
				else
					argb = 0xFFFFFFFF;
			}
			GdipBitmapSetPixel(bitmap, x, y, argb);
		}
	return bitmap;
}

void *SHGetFileInfo(const char *path, int attributes, SHFILEINFO *info, int size, int flags)
{
	const char *name, *dot;
	int i;
	if (path == 0 || info == 0 || size < (int)sizeof(SHFILEINFO))
		return 0;
	memset(info, 0, sizeof(SHFILEINFO));
	if (flags & SHGFI_TYPENAME)
	{
		name = strrchr(path, '/');
		name = name ? name + 1 : path;
		dot = strrchr(name, '.');
		if (dot == 0 || dot[1] == 0)
			strcpy(info->szTypeName, "File");
		else
		{
			for (i = 0; dot[i + 1] != 0 && i < 70; i++)
				info->szTypeName[i] = (char)toupper((unsigned char)dot[i + 1]);
			strcpy(info->szTypeName + i, " File");
		}
	}
	if (flags & SHGFI_ICON)
	{
		info->hIcon = DocumentIcon();
		if (info->hIcon == 0)
			return 0;
	}
	return (void *)1;
}
