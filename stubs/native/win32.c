/*
 * Stand-in for the few user32.dll / kernel32.dll functions the classroom forms P/Invoke (mapped to libwin32stub.so by
 * dllmap entries in LanriLor.exe.config). They have no effect here: there is no power manager to keep awake
 * (SetThreadExecutionState answers as if it succeeded), and the Mono windows are no native windows, so FindWindow finds
 * none and PostMessage to a window it did not find delivers nothing.
 */
#include <stdint.h>
#include <stddef.h>

void *FindWindow(const char *class_name, const char *window_name)
{
    (void)class_name;
    (void)window_name;
    return NULL;
}

int PostMessage(void *hwnd, int msg, intptr_t wparam, intptr_t lparam)
{
    (void)msg;
    (void)wparam;
    (void)lparam;
    return hwnd != NULL;
}

static uint32_t previous_state = 0x80000000u; /* ES_CONTINUOUS */

uint32_t SetThreadExecutionState(uint32_t flags)
{
    uint32_t previous = previous_state;
    previous_state = flags;
    return previous;
}
