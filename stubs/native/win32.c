/*
 * Stand-in for the kernel32.dll function the classroom forms P/Invoke (mapped to libwin32stub.so by a dllmap entry in
 * LanriLor.exe.config). It has no effect here: there is no power manager to keep awake, so SetThreadExecutionState
 * answers as if it succeeded.
 */
#include <stdint.h>

static uint32_t previous_state = 0x80000000u; /* ES_CONTINUOUS */

uint32_t SetThreadExecutionState(uint32_t flags)
{
    uint32_t previous = previous_state;
    previous_state = flags;
    return previous;
}
