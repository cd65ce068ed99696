/* Stand-in helper for a real serial port: LD_PRELOAD library that lets Mono's SerialPort open a
 * pseudo-terminal. A pty refuses the modem-line ioctls (DTR/RTS/CTS...) with ENOTTY/EINVAL; this
 * takes them as done on a pty. A pty also refuses the parity bits Mono sets (and reads back), so the
 * shim sets the rest, keeps them per descriptor and reports them again. Nothing else is changed.
 * Build: gcc -shared -fPIC -o ptyshim.so ptyshim.c -ldl */
#define _GNU_SOURCE
#include <dlfcn.h>
#include <errno.h>
#include <stdarg.h>
#include <sys/ioctl.h>
#include <sys/stat.h>
#include <sys/sysmacros.h>
#include <termios.h>

static tcflag_t parity[1024]; /* PARENB/PARODD last set on each pty descriptor */

static int is_pty(int fd)
{
    struct stat st;
    return fstat(fd, &st) == 0 && S_ISCHR(st.st_mode) && major(st.st_rdev) >= 136 && major(st.st_rdev) <= 143;
}

int ioctl(int fd, unsigned long req, ...)
{
    static int (*real)(int, unsigned long, void *);
    va_list ap;
    va_start(ap, req);
    void *arg = va_arg(ap, void *);
    va_end(ap);
    if (!real)
        real = (int (*)(int, unsigned long, void *))dlsym(RTLD_NEXT, "ioctl");
    int r = real(fd, req, arg);
    if (r == -1 && (errno == ENOTTY || errno == EINVAL) && is_pty(fd)) {
        switch (req) {
        case TIOCMGET: /* lines up: DTR, RTS, CTS, DSR, CD */
            *(int *)arg = TIOCM_DTR | TIOCM_RTS | TIOCM_CTS | TIOCM_DSR | TIOCM_CAR;
            return 0;
        case TIOCMSET: case TIOCMBIS: case TIOCMBIC:
            return 0;
        }
    }
    return r;
}

int tcsetattr(int fd, int act, const struct termios *t)
{
    static int (*real)(int, int, const struct termios *);
    if (!real)
        real = (int (*)(int, int, const struct termios *))dlsym(RTLD_NEXT, "tcsetattr");
    if (fd < 0 || fd >= 1024 || !is_pty(fd))
        return real(fd, act, t);
    struct termios plain = *t; /* the pty refuses parity: set the rest, keep the parity bits */
    plain.c_cflag &= ~(PARENB | PARODD);
    int r = real(fd, act, &plain);
    if (r == 0)
        parity[fd] = t->c_cflag & (PARENB | PARODD);
    return r;
}

int tcgetattr(int fd, struct termios *t)
{
    static int (*real)(int, struct termios *);
    if (!real)
        real = (int (*)(int, struct termios *))dlsym(RTLD_NEXT, "tcgetattr");
    int r = real(fd, t);
    if (r == 0 && fd >= 0 && fd < 1024 && is_pty(fd))
        t->c_cflag |= parity[fd];
    return r;
}
