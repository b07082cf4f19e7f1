/* Stand-in part for the serial line of the u-blox receiver: an LD_PRELOAD library for mono.
 *
 * Mono's SerialPort sets and reads the modem lines (DTR, RTS, ...) with TIOCMGET, TIOCMSET,
 * TIOCMBIS and TIOCMBIC. A pseudo-terminal has no modem lines, so those calls fail with
 * ENOTTY and SerialPort.Open throws "Inappropriate ioctl for device". This library answers
 * only those four requests, and only on a pty; every other call goes to the real ioctl.
 *
 * Build: gcc -shared -fPIC -O2 -o stubs/ptyshim.so stubs/ptyshim.c -ldl
 * Use:   LD_PRELOAD=$PWD/stubs/ptyshim.so mono Program.exe
 */
#define _GNU_SOURCE
#include <dlfcn.h>
#include <stdarg.h>
#include <sys/ioctl.h>
#include <sys/stat.h>
#include <sys/sysmacros.h>

/* The line state a real port would show: DTR and RTS as last set, the inputs all asserted. */
static int lines = TIOCM_DTR | TIOCM_RTS | TIOCM_CTS | TIOCM_DSR | TIOCM_CAR;

static int is_pty(int fd)
{
    struct stat st;
    if (fstat(fd, &st) != 0 || !S_ISCHR(st.st_mode))
        return 0;
    unsigned int ma = major(st.st_rdev), mi = minor(st.st_rdev);
    return (ma >= 136 && ma <= 143) || (ma == 5 && mi == 2);  /* /dev/pts/N or /dev/ptmx */
}

int ioctl(int fd, unsigned long request, ...)
{
    static int (*real_ioctl)(int, unsigned long, ...);
    va_list ap;
    va_start(ap, request);
    void *arg = va_arg(ap, void *);
    va_end(ap);

    if ((request == TIOCMGET || request == TIOCMSET || request == TIOCMBIS || request == TIOCMBIC)
        && arg != 0 && is_pty(fd)) {
        int *bits = (int *)arg, out = TIOCM_DTR | TIOCM_RTS;
        if (request == TIOCMGET)
            *bits = lines;
        else if (request == TIOCMSET)
            lines = (lines & ~out) | (*bits & out);
        else if (request == TIOCMBIS)
            lines |= *bits & out;
        else
            lines &= ~(*bits & out);
        return 0;
    }
    if (!real_ioctl)
        real_ioctl = (int (*)(int, unsigned long, ...))dlsym(RTLD_NEXT, "ioctl");
    return real_ioctl(fd, request, arg);
}
