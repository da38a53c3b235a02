/*
 * Stand-in for the two user32 calls that the plugin makes (FindWindowEx, SendMessageTimeout),
 * built with gcc by stubs/server/server.csproj. It holds one console window, as the game
 * server's process has, with two Edit children; the second one holds the console's text.
 * The argument types follow the plugin's own DllImport declarations.
 */
#include <pthread.h>
#include <stdint.h>
#include <stdlib.h>
#include <string.h>

#define WM_SETTEXT 0x000C
#define WM_GETTEXT 0x000D

struct window { intptr_t handle, parent; const char *class_name; char *text; };

static struct window windows[] = {
    { 1, 0, "ConsoleWindowClass", NULL },
    { 2, 1, "Edit", NULL },
    { 3, 1, "Edit", NULL },
};
static const int count = sizeof windows / sizeof windows[0];
static pthread_mutex_t lock = PTHREAD_MUTEX_INITIALIZER;

/* The next child of parent with that class, after the child childAfter (0: from the first). */
intptr_t FindWindowEx(intptr_t parent, intptr_t childAfter, const char *className, const char *title)
{
    int i = 0;
    if (childAfter != 0)
    {
        while (i < count && windows[i].handle != childAfter) i++;
        i++;
    }
    for (; i < count; i++)
        if (windows[i].parent == parent && (className == NULL || strcmp(windows[i].class_name, className) == 0))
            return windows[i].handle;
    return 0;
}

int SendMessageTimeout(intptr_t hWnd, unsigned int msg, unsigned int wParam, char *lParam,
                       unsigned int flags, unsigned int timeout, uintptr_t *result)
{
    struct window *w = NULL;
    size_t n = 0;
    for (int i = 0; i < count; i++)
        if (windows[i].handle == hWnd) w = &windows[i];
    if (w == NULL) return 0;
    pthread_mutex_lock(&lock);
    if (msg == WM_SETTEXT)
    {
        free(w->text);
        w->text = strdup(lParam);
        n = 1;
    }
    else if (msg == WM_GETTEXT && wParam > 0)
    {
        n = w->text ? strlen(w->text) : 0;
        if (n > wParam - 1) n = wParam - 1;
        memcpy(lParam, w->text ? w->text : "", n);
        lParam[n] = '\0';
    }
    pthread_mutex_unlock(&lock);
    if (result != NULL) *result = n;
    return 1;
}
