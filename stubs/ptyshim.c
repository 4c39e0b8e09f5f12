/*
 * Stand-in for the modem lines of a real serial port (test and try runs only).
 *
 * Mono's SerialPort.Open() sets DTR, and the modem-line ioctls fail with ENOTTY on a
 * pseudo-terminal, so the port can't open there. Loaded with LD_PRELOAD, this ioctl calls the
 * real one and, only when that fails with ENOTTY or EINVAL, answers TIOCMGET, TIOCMSET,
 * TIOCMBIS and TIOCMBIC from one int of modem-line bits. Real serial ports are untouched.
 *
 * Build: gcc -shared -fPIC -o libptyshim.so ptyshim.c -ldl
 */
#define _GNU_SOURCE
#include <dlfcn.h>
#include <errno.h>
#include <stdarg.h>
#include <sys/ioctl.h>

static int modem_bits;

int ioctl(int fd, unsigned long request, ...)
{
    static int (*real_ioctl)(int, unsigned long, ...);
    va_list ap;
    va_start(ap, request);
    void *arg = va_arg(ap, void *);
    va_end(ap);

    if (!real_ioctl)
        real_ioctl = (int (*)(int, unsigned long, ...))dlsym(RTLD_NEXT, "ioctl");

    int rc = real_ioctl(fd, request, arg);
    if (rc == -1 && (errno == ENOTTY || errno == EINVAL))
    {
        int *bits = (int *)arg;
        switch (request)
        {
        case TIOCMGET: *bits = modem_bits; return 0;
        case TIOCMSET: modem_bits = *bits; return 0;
        case TIOCMBIS: modem_bits |= *bits; return 0;
        case TIOCMBIC: modem_bits &= ~*bits; return 0;
        }
    }
    return rc;
}
