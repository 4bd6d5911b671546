/* Stand-in for ConvertSidToStringSid of advapi32.dll (Windows), which SystemHelper.GetSidString calls:
   it writes a binary security identifier in its string form, S-Revision-Authority-SubAuthority...,
   into memory that the caller frees. Reached as libadvapi32.so; Mono marshals its strings as UTF-8. */
#include <stdint.h>
#include <stdio.h>
#include <stdlib.h>

int ConvertSidToStringSidA(const uint8_t *sid, char **text)
{
	if (!sid || !text || sid[0] != 1 || sid[1] > 15)
		return 0;
	uint64_t authority = 0;
	for (int i = 2; i < 8; i++)
		authority = (authority << 8) | sid[i];
	char *out = malloc(32 + 11 * sid[1]);
	if (!out)
		return 0;
	int n = authority >> 32 ? sprintf(out, "S-1-0x%012llX", (unsigned long long)authority)
	                        : sprintf(out, "S-1-%llu", (unsigned long long)authority);
	for (int i = 0; i < sid[1]; i++) {
		const uint8_t *p = sid + 8 + 4 * i;
		n += sprintf(out + n, "-%u", (unsigned)(p[0] | p[1] << 8 | p[2] << 16 | (uint32_t)p[3] << 24));
	}
	*text = out;
	return 1;
}

int ConvertSidToStringSid(const uint8_t *sid, char **text)
{
	return ConvertSidToStringSidA(sid, text);
}
