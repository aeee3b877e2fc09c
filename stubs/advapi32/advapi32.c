/*
 * Stand-in for the two functions of Windows' advapi32.dll that Uteis.Comum.ControlSID calls.
 * Built as libadvapi32.so beside the assemblies (Uteis.Comum's project does it off Windows), where
 * Mono looks for "advapi32.dll". Accounts come from this machine's user database (getpwnam); the
 * SID of a Unix user is S-1-22-1-<uid>, the form used for Unix users, and the domain is the host
 * name. Errors are left in errno, which Marshal.GetLastWin32Error returns under Mono.
 */
#include <errno.h>
#include <pwd.h>
#include <stdio.h>
#include <stdlib.h>
#include <string.h>
#include <unistd.h>

#define ERROR_NOT_ENOUGH_MEMORY 8
#define ERROR_INSUFFICIENT_BUFFER 122
#define ERROR_NONE_MAPPED 1332
#define SID_TYPE_USER 1
/* revision, sub-authority count, 6-byte authority, then two 4-byte sub-authorities */
#define TAMANHO_SID 16

static void grava_inteiro(unsigned char *destino, unsigned int valor)
{
    int i;
    for (i = 0; i < 4; i++)
        destino[i] = (unsigned char)(valor >> (8 * i));
}

static unsigned int le_inteiro(const unsigned char *origem)
{
    return origem[0] | origem[1] << 8 | origem[2] << 16 | (unsigned int)origem[3] << 24;
}

int LookupAccountName(const char *sistema, const char *conta, unsigned char *sid, int *tamanho_sid,
                      char *dominio, int *tamanho_dominio, int *uso)
{
    char maquina[256];
    struct passwd *usuario = getpwnam(conta);
    int tamanho_necessario;

    (void)sistema;
    if (usuario == NULL) {
        errno = ERROR_NONE_MAPPED;
        return 0;
    }
    gethostname(maquina, sizeof maquina);
    maquina[sizeof maquina - 1] = '\0';
    tamanho_necessario = (int)strlen(maquina) + 1;

    if (sid == NULL || *tamanho_sid < TAMANHO_SID || dominio == NULL || *tamanho_dominio < tamanho_necessario) {
        *tamanho_sid = TAMANHO_SID;
        *tamanho_dominio = tamanho_necessario;
        errno = ERROR_INSUFFICIENT_BUFFER;
        return 0;
    }

    memset(sid, 0, TAMANHO_SID);
    sid[0] = 1;   /* revision */
    sid[1] = 2;   /* sub-authorities */
    sid[7] = 22;  /* authority, big-endian */
    grava_inteiro(sid + 8, 1);
    grava_inteiro(sid + 12, (unsigned int)usuario->pw_uid);
    strcpy(dominio, maquina);
    *tamanho_sid = TAMANHO_SID;
    *tamanho_dominio = tamanho_necessario - 1;
    *uso = SID_TYPE_USER;
    errno = 0;
    return 1;
}

int ConvertSidToStringSid(const unsigned char *sid, char **texto_sid)
{
    unsigned long long autoridade = 0;
    size_t usado;
    int i;
    char *texto = malloc(16 + 11 * (size_t)sid[1] + 24);

    if (texto == NULL) {
        errno = ERROR_NOT_ENOUGH_MEMORY;
        return 0;
    }
    for (i = 2; i < 8; i++)
        autoridade = autoridade << 8 | sid[i];
    usado = (size_t)sprintf(texto, "S-%u-%llu", sid[0], autoridade);
    for (i = 0; i < sid[1]; i++)
        usado += (size_t)sprintf(texto + usado, "-%u", le_inteiro(sid + 8 + 4 * i));
    *texto_sid = texto;
    errno = 0;
    return 1;
}
