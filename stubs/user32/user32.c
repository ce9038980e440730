/* A plain stand-in, written for this project, of the Windows library user32.dll: the one call the viewer makes,
   DestroyIcon (Forms/FileProperties.cs), for the icon shell32's stand-in made (a libgdiplus bitmap, which is what
   Mono's System.Drawing takes an icon handle to be).
   Mono loads it for [DllImport("User32.dll")] as libUser32.so from the folder of the program:
   gcc -shared -fPIC -o 001_VelvarioHPVSolo/bin/libUser32.so stubs/user32/user32.c -lgdiplus */
int GdipDisposeImage(void *image);

int DestroyIcon(void *icon)
{
	return icon != 0 && GdipDisposeImage(icon) == 0;
}
