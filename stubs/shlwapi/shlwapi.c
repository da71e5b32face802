/* Stand-in for the one shlwapi.dll call FileSize.GetFormatSize makes (StrFormatByteSize): there is
 * no Windows shell here, so the size is written the way the shell writes it -- whole bytes below
 * 1 KB, otherwise three significant digits (cut, not rounded) with KB, MB, GB, TB, PB or EB.
 * Mono marshals the buffer as UTF-8 (CharSet.Auto) and reaches this library through the dllmap in
 * X.CommLib.dll.config. */
#include <stdio.h>

long long StrFormatByteSize(long long size, char *buffer, int bufferSize)
{
    static const char *units[] = { "KB", "MB", "GB", "TB", "PB", "EB" };
    double v = (double)size;
    int u = -1;
    if (size < 1024) {
        snprintf(buffer, bufferSize, "%lld 字节", size);
        return 0;
    }
    while (v >= 1024 && u < 5) {
        v /= 1024;
        u++;
    }
    if (v < 10)
        snprintf(buffer, bufferSize, "%.2f %s", (long long)(v * 100) / 100.0, units[u]);
    else if (v < 100)
        snprintf(buffer, bufferSize, "%.1f %s", (long long)(v * 10) / 10.0, units[u]);
    else
        snprintf(buffer, bufferSize, "%lld %s", (long long)v, units[u]);
    return 0;
}
