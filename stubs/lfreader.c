/* Stand-in for the LF reader module on the handheld's serial port COM1, as the firmware loader
 * (FirmwareloaderLF) speaks to it. It opens a pseudo-terminal, links it as COM1 in the directory it is
 * started in (where the loader runs), and answers, each line ending in CR:
 *   @btrw, @soff   power on, off: "+" (while off it answers nothing else)
 *   @sv            its version line (argument 2)
 *   ```            the boot request: its boot banner, the boot kind (argument 1: AESboot, AESlite or BTboot)
 *   upload         after the boot banner: "Are you sure?"
 *   definitely     after upload: "Send the code.", then it takes the firmware packets: command (255 for AESboot,
 *                  15 for the others), address (low, high byte), data (512 bytes for AESboot, 16 for the
 *                  others), XOR of all bytes before it: "+", or an error line for a bad packet (which ends the
 *                  upload); the closing packet (command 0, XOR 0) is answered "+" and ends the upload.
 * What it gets and answers is logged on stdout. The loader needs libmodemlines.so preloaded for the port.
 * Usage: lfreader [AESboot|AESlite|BTboot] [version]; SIGTERM or SIGINT ends it and removes COM1. */
#define _GNU_SOURCE
#include <errno.h>
#include <fcntl.h>
#include <signal.h>
#include <stdio.h>
#include <stdlib.h>
#include <string.h>
#include <termios.h>
#include <unistd.h>

static int master; /* the pseudo-terminal's master side */

static void quit(int sig)
{
	unlink("COM1");
	_exit(0);
}

static void reply(const char *text)
{
	dprintf(master, "%s\r", text);
	printf("tx %s\n", text);
}

static int get(void)
{
	unsigned char c;
	ssize_t n;
	while ((n = read(master, &c, 1)) < 0 && errno == EINTR)
		;
	if (n != 1)
		quit(0);
	return c;
}

/* Takes one firmware packet; returns whether the upload goes on. */
static int packet(int cmd, int size)
{
	unsigned char p[3 + 512];
	int x = 0, i, c = get();
	if (c == 0) { /* closing packet */
		reply(get() == 0 ? "+" : "checksum error");
		return 0;
	}
	if (c != cmd) {
		printf("rx command %d\n", c);
		reply("bad command");
		return 0;
	}
	p[0] = c;
	for (i = 1; i < 3 + size; i++)
		p[i] = get();
	for (i = 0; i < 3 + size; i++)
		x ^= p[i];
	int adr = p[1] | p[2] << 8;
	printf("rx packet %d address %04x\n", cmd, adr);
	if (get() != x)
		reply("checksum error");
	else if (adr % size)
		reply("bad address");
	else {
		reply("+");
		return 1;
	}
	return 0;
}

int main(int argc, char **argv)
{
	const char *boot = argc > 1 ? argv[1] : "AESboot", *version = argc > 2 ? argv[2] : "LF btrw-hdx V1.00";
	int size = strcmp(boot, "AESboot") ? 16 : 512, cmd = size == 512 ? 255 : 15;
	struct termios t;
	master = posix_openpt(O_RDWR | O_NOCTTY);
	if (master < 0 || grantpt(master) || unlockpt(master)) {
		perror("pseudo-terminal");
		return 1;
	}
	int s = open(ptsname(master), O_RDWR | O_NOCTTY); /* kept open, so the loader can close and reopen the port */
	tcgetattr(s, &t);
	cfmakeraw(&t);
	tcsetattr(s, TCSANOW, &t);
	unlink("COM1");
	if (symlink(ptsname(master), "COM1")) {
		perror("COM1");
		return 1;
	}
	signal(SIGTERM, quit);
	signal(SIGINT, quit);
	setvbuf(stdout, NULL, _IOLBF, 0);
	printf("COM1 -> %s, %s\n", ptsname(master), boot);
	char line[64];
	int len = 0, on = 0, state = 0; /* 0 firmware, 1 boot, 2 upload asked, 3 code */
	for (;;) {
		if (state == 3) {
			state = packet(cmd, size) ? 3 : 0;
			continue;
		}
		int c = get(), boot_request = 0;
		if (c != '\r' && c != '\n') {
			if (len < (int)sizeof line - 1)
				line[len++] = c;
			line[len] = 0;
			if (len < 3 || strcmp(line + len - 3, "```"))
				continue;
			boot_request = 1;
		}
		if (len == 0)
			continue;
		printf("rx %s\n", line);
		len = 0;
		if (!strcmp(line, "@btrw")) {
			on = 1;
			reply("+");
		} else if (!on)
			continue;
		else if (!strcmp(line, "@soff")) {
			on = state = 0;
			reply("+");
		} else if (!strcmp(line, "@sv"))
			reply(version);
		else if (boot_request) {
			state = 1;
			reply(boot);
		} else if (state == 1 && !strcmp(line, "upload")) {
			state = 2;
			reply("Are you sure?");
		} else if (state == 2 && !strcmp(line, "definitely")) {
			state = 3;
			reply("Send the code.");
		} else
			reply("?");
	}
}
