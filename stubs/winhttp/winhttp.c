/* Stand-in for the one winhttp.dll call WebRequestCtrl makes (WinHttpGetIEProxyConfigForCurrentUser):
 * there is no WinHTTP or IE here, so the "IE proxy" is answered from the standard http_proxy
 * environment variable (Proxy is left NULL when it is unset, which means a direct connection).
 * Mono reaches this library through the dllmap in X.CommLib.Net.dll.config. */
#include <stdlib.h>
#include <string.h>

typedef struct {
    int fAutoDetect;
    unsigned short *lpszAutoConfigUrl;
    unsigned short *lpszProxy;
    unsigned short *lpszProxyBypass;
} WINHTTP_CURRENT_USER_IE_PROXY_CONFIG;

static unsigned short *to_utf16(const char *s)
{
    size_t n = strlen(s), i;
    unsigned short *w = malloc((n + 1) * sizeof(unsigned short));
    for (i = 0; i <= n; i++)
        w[i] = (unsigned char)s[i];
    return w;
}

int WinHttpGetIEProxyConfigForCurrentUser(WINHTTP_CURRENT_USER_IE_PROXY_CONFIG *config)
{
    const char *proxy = getenv("http_proxy");
    if (proxy == NULL || *proxy == '\0')
        proxy = getenv("HTTP_PROXY");
    memset(config, 0, sizeof(*config));
    if (proxy != NULL && *proxy != '\0')
        config->lpszProxy = to_utf16(proxy);
    return 1;
}
