/* Stand-in for the phone's CoreDll (Windows CE): the few window calls the program makes,
 * done on the X11 display the program runs on.
 *   FindWindow(class, name)  a viewable window whose name (or class) matches; 0 when none
 *   ShowWindow(hwnd, cmd)    SW_MINIMIZE iconifies, SW_HIDE unmaps, SW_SHOW maps
 *   SystemIdleTimerReset()   resets the X screen saver */
#include <string.h>
#include <X11/Xlib.h>
#include <X11/Xutil.h>

#define SW_HIDE 0
#define SW_SHOW 5
#define SW_MINIMIZE 6

static int matches(Display *display, Window window, const char *className, const char *name)
{
	XWindowAttributes attributes;
	XClassHint hint;
	char *title = NULL;
	int found = 0;
	if (!XGetWindowAttributes(display, window, &attributes) || attributes.map_state != IsViewable)
		return 0;
	if (name != NULL && XFetchName(display, window, &title) && title != NULL)
	{
		found = strcmp(title, name) == 0;
		XFree(title);
	}
	else if (name == NULL && className != NULL && XGetClassHint(display, window, &hint))
	{
		found = hint.res_class != NULL && strcmp(hint.res_class, className) == 0;
		XFree(hint.res_name);
		XFree(hint.res_class);
	}
	return found;
}

static Window search(Display *display, Window window, const char *className, const char *name)
{
	Window root, parent, *children = NULL, found = 0;
	unsigned int count, i;
	if (matches(display, window, className, name))
		return window;
	if (!XQueryTree(display, window, &root, &parent, &children, &count))
		return 0;
	for (i = 0; i < count && found == 0; i++)
		found = search(display, children[i], className, name);
	if (children != NULL)
		XFree(children);
	return found;
}

void *FindWindow(const char *className, const char *name)
{
	Display *display = XOpenDisplay(NULL);
	Window found = 0;
	if (display == NULL || (className == NULL && name == NULL))
		return 0;
	found = search(display, DefaultRootWindow(display), className, name);
	XCloseDisplay(display);
	return (void *)found;
}

int ShowWindow(void *hwnd, int cmd)
{
	Display *display;
	int done = 0;
	if (hwnd == NULL || (display = XOpenDisplay(NULL)) == NULL)
		return 0;
	if (cmd == SW_MINIMIZE)
		done = XIconifyWindow(display, (Window)hwnd, DefaultScreen(display));
	else if (cmd == SW_HIDE)
		done = XUnmapWindow(display, (Window)hwnd);
	else if (cmd == SW_SHOW)
		done = XMapWindow(display, (Window)hwnd);
	XCloseDisplay(display);
	return done != 0;
}

void SystemIdleTimerReset(void)
{
	Display *display = XOpenDisplay(NULL);
	if (display == NULL)
		return;
	XResetScreenSaver(display);
	XCloseDisplay(display);
}
