/* A plain stand-in, written for this project, of the Windows library wininet.dll: the one call the viewer makes,
   InternetQueryOption(NULL, INTERNET_OPTION_CONNECTED_STATE, ...) (Utils/CentralCheck.cs). Linux has no
   "Work Offline" switch, so the state is INTERNET_STATE_CONNECTED, never "disconnected by user".
   Mono loads it for [DllImport("wininet.dll")] as libwininet.so from the folder of the program:
   gcc -shared -fPIC -o 001_VelvarioHPVSolo/bin/libwininet.so stubs/wininet/wininet.c */
#define INTERNET_OPTION_CONNECTED_STATE 50
#define INTERNET_STATE_CONNECTED 1

int InternetQueryOption(void *internet, int option, void *buffer, int *length)
{
	if (option != INTERNET_OPTION_CONNECTED_STATE || buffer == 0 || *length < 4)
		return 0;
	*(int *)buffer = INTERNET_STATE_CONNECTED;
	*length = 4;
	return 1;
}
