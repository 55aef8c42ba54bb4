/* Stand-in for the Win32 global memory calls of kernel32.dll (GlobalAlloc, GlobalLock,
 * GlobalUnlock, GlobalFree), mapped here by the program's App.config on non-Windows systems.
 * Blocks are zero-filled; a handle is the block's pointer. Like the OS, calls with null, an
 * unknown or an already freed handle do nothing, so a table of live blocks is kept. */
#include <pthread.h>
#include <stdlib.h>

static void **live;
static size_t nlive, cap;
static pthread_mutex_t lock = PTHREAD_MUTEX_INITIALIZER;

static long find(void *h)   /* index in the table, or -1; call with the lock held */
{
    size_t i;
    for (i = 0; h && i < nlive; i++)
        if (live[i] == h)
            return (long)i;
    return -1;
}

void *GlobalAlloc(unsigned flags, long long bytes)
{
    void *p = bytes < 0 ? NULL : calloc(1, bytes ? (size_t)bytes : 1);
    pthread_mutex_lock(&lock);
    if (p && nlive == cap) {
        void **t = realloc(live, (cap ? cap * 2 : 64) * sizeof *live);
        if (t) {
            live = t;
            cap = cap ? cap * 2 : 64;
        } else {
            free(p);
            p = NULL;
        }
    }
    if (p)
        live[nlive++] = p;
    pthread_mutex_unlock(&lock);
    return p;
}

void *GlobalLock(void *h)
{
    long i;
    pthread_mutex_lock(&lock);
    i = find(h);
    pthread_mutex_unlock(&lock);
    return i < 0 ? NULL : h;
}

int GlobalUnlock(void *h)   /* 0: the block is not locked any more (locks are not counted) */
{
    return 0;
}

void *GlobalFree(void *h)   /* NULL on success, the handle itself when it is not a live block */
{
    long i;
    pthread_mutex_lock(&lock);
    i = find(h);
    if (i >= 0) {
        free(h);
        live[i] = live[--nlive];
    }
    pthread_mutex_unlock(&lock);
    return i < 0 && h ? h : NULL;
}
