/*
 * Stand-in for JCPlayer.dll, the native courseware-video player that src/AnyChat/JCPlayer.cs binds (cdecl; mapped to
 * libjcplayer.so by a dllmap in LanriLor.exe.config). It decodes nothing: exe_main(path) checks that the file exists,
 * takes the length from the file's header (MP4/MOV "mvhd", FLV "onMetaData" duration; 30 s when neither is found),
 * reports length (seconds) and volume (0..100) through the duration callback, then "plays" in real time until the end,
 * video_stop or ffplay_quit: the position (whole seconds) goes to the position callback when it changes, and a
 * generated 640x360 picture (32-bit B,G,R,unused pixels, top row first) showing the progress goes to the frame
 * callback five times a second. video_playorpause(1) plays and (0) pauses, video_seek_bar(0..1000) seeks to that
 * share of the length, update_vol(0..100) sets the volume.
 */
#include <pthread.h>
#include <stdint.h>
#include <stdio.h>
#include <stdlib.h>
#include <string.h>
#include <time.h>

typedef void (*frame_callback)(void *data, int width, int height);
typedef void (*duration_callback)(int duration, int volume);
typedef void (*position_callback)(int current_clock);

#define FRAME_WIDTH 640
#define FRAME_HEIGHT 360
#define TICK_MS 200
#define DEFAULT_DURATION 30

static pthread_mutex_t lock = PTHREAD_MUTEX_INITIALIZER;
static frame_callback on_frame;
static duration_callback on_duration;
static position_callback on_position;
static int paused;
static int stopped;
static int seek_to = -1;     /* bar value 0..1000, -1 = none */
static int volume = 100;

static uint32_t be32(const unsigned char *p)
{
    return ((uint32_t)p[0] << 24) | ((uint32_t)p[1] << 16) | ((uint32_t)p[2] << 8) | p[3];
}

/* Length in seconds from an MP4/MOV movie header or an FLV onMetaData "duration" (AMF number); 0 when not found. */
static int header_duration(const char *path)
{
    FILE *f = fopen(path, "rb");
    if (!f)
        return -1;
    size_t cap = 4 * 1024 * 1024;
    unsigned char *buf = malloc(cap);
    size_t n = buf ? fread(buf, 1, cap, f) : 0;
    int seconds = 0;
    if (n == cap) {
        /* mvhd may sit at the end of the file (moov after mdat): look there too */
        if (fseek(f, -(long)(cap / 2), SEEK_END) == 0)
            n = cap / 2 + fread(buf + cap / 2, 1, cap / 2, f);
    }
    fclose(f);
    for (size_t i = 4; buf && i + 32 < n && seconds == 0; i++) {
        if (memcmp(buf + i, "mvhd", 4) == 0) {
            const unsigned char *p = buf + i + 4;
            uint64_t scale, length;
            if (p[0] == 1) {
                scale = be32(p + 20);
                length = ((uint64_t)be32(p + 24) << 32) | be32(p + 28);
            } else {
                scale = be32(p + 12);
                length = be32(p + 16);
            }
            if (scale > 0)
                seconds = (int)((length + scale / 2) / scale);
        } else if (memcmp(buf + i, "duration", 8) == 0 && buf[i + 8] == 0 && i + 17 < n) {
            uint64_t bits = 0;
            double value;
            for (int k = 0; k < 8; k++)
                bits = (bits << 8) | buf[i + 9 + k];
            memcpy(&value, &bits, sizeof value);
            if (value > 0 && value < 1e7)
                seconds = (int)(value + 0.5);
        }
    }
    free(buf);
    return seconds;
}

static void make_frame(uint32_t *pixels, int position, int duration, int is_paused)
{
    int done = duration > 0 ? FRAME_WIDTH * position / duration : 0;
    for (int y = 0; y < FRAME_HEIGHT; y++) {
        for (int x = 0; x < FRAME_WIDTH; x++) {
            uint32_t c = 0x00203040u + ((uint32_t)(x * 255 / FRAME_WIDTH) << 8) + (uint32_t)(y * 255 / FRAME_HEIGHT);
            if (y >= FRAME_HEIGHT - 24 && y < FRAME_HEIGHT - 8)
                c = x < done ? 0x0000a0e9u : 0x00606060u;
            pixels[y * FRAME_WIDTH + x] = c;
        }
    }
    /* a box that moves with the clock, grey while paused */
    int bx = (position * 37) % (FRAME_WIDTH - 64), by = 40 + (position * 23) % (FRAME_HEIGHT - 140);
    for (int y = by; y < by + 64; y++)
        for (int x = bx; x < bx + 64; x++)
            pixels[y * FRAME_WIDTH + x] = is_paused ? 0x00909090u : 0x00f0c020u;
}

static void sleep_ms(int ms)
{
    struct timespec ts = { ms / 1000, (long)(ms % 1000) * 1000000L };
    nanosleep(&ts, NULL);
}

void exe_main(const char *fname)
{
    int duration = fname ? header_duration(fname) : -1;
    if (duration < 0) {
        fprintf(stderr, "jcplayer: cannot open %s\n", fname ? fname : "(null)");
        return;
    }
    if (duration == 0)
        duration = DEFAULT_DURATION;

    pthread_mutex_lock(&lock);
    stopped = 0;
    paused = 0;
    seek_to = -1;
    int vol = volume;
    duration_callback dcb = on_duration;
    pthread_mutex_unlock(&lock);
    if (dcb)
        dcb(duration, vol);

    uint32_t *pixels = malloc(sizeof(uint32_t) * FRAME_WIDTH * FRAME_HEIGHT);
    long clock_ms = 0;
    int reported = -1;
    for (;;) {
        pthread_mutex_lock(&lock);
        int stop = stopped, is_paused = paused, seek = seek_to;
        seek_to = -1;
        frame_callback fcb = on_frame;
        position_callback pcb = on_position;
        pthread_mutex_unlock(&lock);
        if (stop)
            break;
        if (seek >= 0)
            clock_ms = (long)duration * 1000L * seek / 1000;
        else if (!is_paused)
            clock_ms += TICK_MS;
        if (clock_ms > (long)duration * 1000L)
            clock_ms = (long)duration * 1000L;
        int position = (int)(clock_ms / 1000);
        if (fcb && pixels) {
            make_frame(pixels, position, duration, is_paused);
            fcb(pixels, FRAME_WIDTH, FRAME_HEIGHT);
        }
        if (pcb && position != reported) {
            reported = position;
            pcb(position);
        }
        if (clock_ms >= (long)duration * 1000L && !is_paused)
            break;   /* end of the file */
        sleep_ms(TICK_MS);
    }
    free(pixels);
}

void video_playorpause(int ispause)
{
    pthread_mutex_lock(&lock);
    paused = ispause == 0;
    pthread_mutex_unlock(&lock);
}

void video_seek_bar(int position)
{
    if (position < 0)
        position = 0;
    if (position > 1000)
        position = 1000;
    pthread_mutex_lock(&lock);
    seek_to = position;
    pthread_mutex_unlock(&lock);
}

void update_vol(int vol)
{
    if (vol < 0)
        vol = 0;
    if (vol > 100)
        vol = 100;
    pthread_mutex_lock(&lock);
    volume = vol;
    pthread_mutex_unlock(&lock);
}

void video_stop(void)
{
    pthread_mutex_lock(&lock);
    stopped = 1;
    pthread_mutex_unlock(&lock);
}

void ffplay_quit(void)
{
    video_stop();
}

int set_frame_callback(void *callback)
{
    pthread_mutex_lock(&lock);
    on_frame = (frame_callback)callback;
    pthread_mutex_unlock(&lock);
    return 0;
}

void set_video_duartion_callback(void *callback)
{
    pthread_mutex_lock(&lock);
    on_duration = (duration_callback)callback;
    pthread_mutex_unlock(&lock);
}

void get_video_position_callback(void *callback)
{
    pthread_mutex_lock(&lock);
    on_position = (position_callback)callback;
    pthread_mutex_unlock(&lock);
}
