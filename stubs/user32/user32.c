/* A plain stand-in of Windows' user32.dll (not its code): one game window whose title can be
 * changed, and the desktop wallpaper. It prints what it is asked to show. */
#include <stdint.h>
#include <stdio.h>
#include <string.h>

#define SPI_SETDESKWALLPAPER 20
#define SPI_GETDESKWALLPAPER 0x73

static char title[1024] = "Program";
static char wallpaper[4096] = "";

/* UTF-16 as Mono hands it for CharSet.Unicode, to UTF-8. */
static void utf8(const uint16_t *in, char *out, size_t size)
{
    size_t n = 0;
    for (; *in && n + 4 < size; in++) {
        uint32_t c = *in;
        if (c >= 0xD800 && c < 0xDC00 && in[1] >= 0xDC00 && in[1] < 0xE000)
            c = 0x10000 + ((c - 0xD800) << 10) + (*++in - 0xDC00);
        if (c < 0x80) out[n++] = (char)c;
        else if (c < 0x800) { out[n++] = (char)(0xC0 | c >> 6); out[n++] = (char)(0x80 | (c & 0x3F)); }
        else if (c < 0x10000) { out[n++] = (char)(0xE0 | c >> 12); out[n++] = (char)(0x80 | (c >> 6 & 0x3F)); out[n++] = (char)(0x80 | (c & 0x3F)); }
        else { out[n++] = (char)(0xF0 | c >> 18); out[n++] = (char)(0x80 | (c >> 12 & 0x3F)); out[n++] = (char)(0x80 | (c >> 6 & 0x3F)); out[n++] = (char)(0x80 | (c & 0x3F)); }
    }
    out[n] = 0;
}

/* The game's window is the only one; it is found by its current title. */
void *FindWindow(const uint16_t *className, const uint16_t *windowName)
{
    char name[1024];
    if (!windowName)
        return NULL;
    utf8(windowName, name, sizeof name);
    return strcmp(name, title) == 0 ? (void *)1 : NULL;
}

int SetWindowText(void *window, const uint16_t *text)
{
    if (window != (void *)1 || !text)
        return 0;
    utf8(text, title, sizeof title);
    printf("Window title: %s\n", title);
    fflush(stdout);
    return 1;
}

/* Strings come as UTF-8, as Mono hands them for CharSet.Auto. */
int SystemParametersInfo(int action, int param, char *value, int flags)
{
    if (action == SPI_SETDESKWALLPAPER && value) {
        snprintf(wallpaper, sizeof wallpaper, "%s", value);
        printf("Desktop wallpaper: %s\n", wallpaper);
        fflush(stdout);
        return 1;
    }
    if (action == SPI_GETDESKWALLPAPER && value && param > 0) {
        snprintf(value, (size_t)param, "%s", wallpaper);
        return 1;
    }
    return 0;
}
