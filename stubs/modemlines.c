/* Stand-in for the modem lines (RTS, DTR, CTS, DSR) of a serial port, for the LF reader stand-in (lfreader.c).
 * A pseudo-terminal has no modem lines: its ioctl TIOCMGET/TIOCMSET/TIOCMBIS/TIOCMBIC fails with ENOTTY, and
 * Mono's SerialPort then fails to open it. Preloaded (LD_PRELOAD) into the program that opens the port, this
 * library answers those calls for a pseudo-terminal: RTS and DTR keep what was set, CTS and DSR are on. */
#define _GNU_SOURCE
#include <dlfcn.h>
#include <errno.h>
#include <stdarg.h>
#include <sys/ioctl.h>
#include <sys/stat.h>
#include <sys/sysmacros.h>

static int lines; /* RTS and DTR as last set */

int ioctl(int fd, unsigned long req, ...)
{
	static int (*real)(int, unsigned long, ...);
	va_list ap;
	va_start(ap, req);
	void *arg = va_arg(ap, void *);
	va_end(ap);
	if (!real)
		real = (int (*)(int, unsigned long, ...))dlsym(RTLD_NEXT, "ioctl");
	int r = real(fd, req, arg);
	int err = errno;
	struct stat st;
	if (r == 0 || err != ENOTTY || fstat(fd, &st) != 0 || major(st.st_rdev) < 136 || major(st.st_rdev) > 143) {
		errno = err;
		return r; /* done, or not a pseudo-terminal (slave side, majors 136-143) */
	}
	int *bits = arg;
	switch (req) {
	case TIOCMGET: *bits = lines | TIOCM_CTS | TIOCM_DSR; return 0;
	case TIOCMSET: lines = *bits & (TIOCM_RTS | TIOCM_DTR); return 0;
	case TIOCMBIS: lines |= *bits & (TIOCM_RTS | TIOCM_DTR); return 0;
	case TIOCMBIC: lines &= ~*bits; return 0;
	}
	errno = err;
	return r;
}
