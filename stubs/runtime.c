/* Stand-in for the thin-client runtime: one native program, copied under the names acuthin.exe, acurcl.exe,
   g2.exe, Marshal.exe and vcredist/vcredist_x86_2012.exe, vcredist/vcredist_x86_2017.exe.
   Every call appends its own file name and its arguments to runtime.log in its own folder.
   acurcl.exe -info HOST -n PORT: exits 0 when a TCP connection to HOST:PORT succeeds, else 1.
   acuthin.exe HOST:PORT ...: connects to that server and runs until the server closes the connection.
   Any other call returns 0. */
#include <netdb.h>
#include <stdio.h>
#include <string.h>
#include <sys/socket.h>
#include <unistd.h>

static int connect_to(const char *host, const char *port)
{
    struct addrinfo hints, *list, *a;
    int fd = -1;

    memset(&hints, 0, sizeof hints);
    hints.ai_socktype = SOCK_STREAM;
    if (getaddrinfo(host, port, &hints, &list) != 0)
        return -1;
    for (a = list; a != NULL && fd < 0; a = a->ai_next)
    {
        fd = socket(a->ai_family, a->ai_socktype, a->ai_protocol);
        if (fd >= 0 && connect(fd, a->ai_addr, a->ai_addrlen) != 0)
        {
            close(fd);
            fd = -1;
        }
    }
    freeaddrinfo(list);
    return fd;
}

int main(int argc, char **argv)
{
    char folder[4096], log[4200], buffer[4096], server[256], *name, *colon;
    ssize_t length = readlink("/proc/self/exe", folder, sizeof folder - 1);
    FILE *file;
    int i, fd;

    if (length <= 0)
        return 1;
    folder[length] = '\0';
    name = strrchr(folder, '/');
    *name++ = '\0';
    snprintf(log, sizeof log, "%s/runtime.log", folder);
    file = fopen(log, "a");
    if (file != NULL)
    {
        fputs(name, file);
        for (i = 1; i < argc; i++)
            fprintf(file, " %s", argv[i]);
        fputc('\n', file);
        fclose(file);
    }

    if (strcmp(name, "acurcl.exe") == 0 && argc == 5 && strcmp(argv[1], "-info") == 0 && strcmp(argv[3], "-n") == 0)
    {
        fd = connect_to(argv[2], argv[4]);
        if (fd < 0)
            return 1;
        close(fd);
        return 0;
    }
    snprintf(server, sizeof server, "%s", argc > 1 ? argv[1] : "");
    if (strcmp(name, "acuthin.exe") == 0 && (colon = strrchr(server, ':')) != NULL)
    {
        *colon = '\0';
        fd = connect_to(server, colon + 1);
        if (fd < 0)
            return 1;
        while (read(fd, buffer, sizeof buffer) > 0)
            ;
        close(fd);
    }
    return 0;
}
