/* Stand-in for the controller's native checksum library (vsm2_crcManager.dll and
 * vsm2_crcManager_64.dll). CalcCheckSum writes the SHA-256 of a configuration file, computed with
 * OpenSSL's libcrypto, leaving out the value of the ConfigurationSeal element's own checksum
 * attribute, so that a file hashed with that value empty verifies once the value is written. */
#include <ctype.h>
#include <stdio.h>
#include <stdlib.h>
#include <string.h>
#include <openssl/evp.h>

static const char sealTag[] = "<ConfigurationSeal";
static const char checksumName[] = "checksum";

/* Finds the value of the checksum attribute in the ConfigurationSeal start tag: its first byte in
 * *start and the byte after it in *end. Leaves both as they are where there is none. */
static void FindSealChecksum(const char *text, size_t *start, size_t *end)
{
    const char *p = text;
    while ((p = strstr(p, sealTag)) != NULL) {
        p += sizeof sealTag - 1;
        if (isspace((unsigned char)*p) || *p == '>' || *p == '/')
            break;
    }
    if (p == NULL)
        return;

    for (;;) {
        while (isspace((unsigned char)*p))
            p++;
        const char *name = p;
        while (*p != '\0' && *p != '=' && *p != '>' && *p != '/' && !isspace((unsigned char)*p))
            p++;
        size_t nameLength = (size_t)(p - name);
        while (isspace((unsigned char)*p))
            p++;
        if (nameLength == 0 || *p != '=')
            return;
        p++;
        while (isspace((unsigned char)*p))
            p++;
        char quote = *p;
        if (quote != '"' && quote != '\'')
            return;
        const char *value = ++p;
        while (*p != '\0' && *p != quote)
            p++;
        if (*p == '\0')
            return;
        if (nameLength == sizeof checksumName - 1 && strncmp(name, checksumName, nameLength) == 0) {
            *start = (size_t)(value - text);
            *end = (size_t)(p - text);
            return;
        }
        p++;
    }
}

/* Writes the 32-byte checksum of the file. Returns 0, or non-zero when the file can't be read. */
int CalcCheckSum(const char *pFileName, unsigned char *checksum)
{
    FILE *file = fopen(pFileName, "rb");
    if (file == NULL)
        return 1;
    fseek(file, 0, SEEK_END);
    long length = ftell(file);
    fseek(file, 0, SEEK_SET);
    char *text = length < 0 ? NULL : malloc((size_t)length + 1);
    if (text == NULL || fread(text, 1, (size_t)length, file) != (size_t)length) {
        free(text);
        fclose(file);
        return 2;
    }
    fclose(file);
    text[length] = '\0';

    size_t start = (size_t)length, end = (size_t)length;
    FindSealChecksum(text, &start, &end);

    EVP_MD_CTX *context = EVP_MD_CTX_new();
    EVP_DigestInit_ex(context, EVP_sha256(), NULL);
    EVP_DigestUpdate(context, text, start);
    EVP_DigestUpdate(context, text + end, (size_t)length - end);
    EVP_DigestFinal_ex(context, checksum, NULL);
    EVP_MD_CTX_free(context);
    free(text);
    return 0;
}
