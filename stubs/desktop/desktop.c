/* Stand-in for the two Windows desktop calls of Program.Main: GetDC (user32.dll) and
   GetDeviceCaps (gdi32.dll), which Mono lacks. App.config maps both libraries onto this one
   on non-Windows; the build compiles it with gcc. */

#define LOGPIXELSX 88
#define LOGPIXELSY 90

/* The desktop's device context: any handle that is not null. */
void *GetDC(void *hwnd)
{
    return (void *)1;
}

/* A plain desktop has 96 logical pixels per inch on both axes. */
int GetDeviceCaps(void *hdc, int index)
{
    if (index == LOGPIXELSX || index == LOGPIXELSY)
        return 96;
    return 0;
}
