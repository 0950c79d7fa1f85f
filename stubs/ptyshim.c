/*
 * Stand-in for the modem lines of a real serial port: a tiny LD_PRELOAD library. A pty has no
 * modem lines, so TIOCMGET, TIOCMSET, TIOCMBIS and TIOCMBIC fail on it and Mono's SerialPort.Open
 * throws; with this library those four calls succeed on a pty (TIOCMGET reports DTR, RTS, CTS, DSR
 * and CD on). Every other call goes through unchanged.
 */
#define _GNU_SOURCE
#include <dlfcn.h>
#include <errno.h>
#include <stdarg.h>
#include <sys/ioctl.h>

int ioctl(int fd, unsigned long request, ...)
{
	static int (*real_ioctl)(int, unsigned long, ...);
	va_list ap;
	void *arg;
	int rc;

	va_start(ap, request);
	arg = va_arg(ap, void *);
	va_end(ap);
	if (!real_ioctl)
		real_ioctl = (int (*)(int, unsigned long, ...))dlsym(RTLD_NEXT, "ioctl");
	rc = real_ioctl(fd, request, arg);
	if (rc < 0 && (errno == ENOTTY || errno == EINVAL)) {
		switch (request) {
		case TIOCMGET:
			*(int *)arg = TIOCM_DTR | TIOCM_RTS | TIOCM_CTS | TIOCM_DSR | TIOCM_CD;
			return 0;
		case TIOCMSET:
		case TIOCMBIS:
		case TIOCMBIC:
			return 0;
		}
	}
	return rc;
}
