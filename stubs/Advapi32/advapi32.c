/* Stand-in for ConvertSidToStringSid of Windows' advapi32.dll, which the snap-in calls to show a directory
   object's objectSid as "S-1-5-21-...". Mono looks for the DLL as libadvapi32.so next to the calling assembly;
   the string is allocated with malloc, which Marshal.FreeHGlobal frees under Mono on Linux. */
#include <stdint.h>
#include <stdio.h>
#include <stdlib.h>

int ConvertSidToStringSid(const uint8_t *sid, char **result)
{
	if (!sid || !result || sid[0] != 1 || sid[1] > 15) return 0;
	uint64_t authority = 0;
	for (int i = 2; i < 8; i++) authority = (authority << 8) | sid[i];
	char *text = malloc(20 + 11 * 15 + 1);
	if (!text) return 0;
	int length = sprintf(text, "S-1-%llu", (unsigned long long)authority);
	for (int i = 0; i < sid[1]; i++) {
		const uint8_t *p = sid + 8 + 4 * i;
		length += sprintf(text + length, "-%u", (unsigned)(p[0] | p[1] << 8 | p[2] << 16 | (uint32_t)p[3] << 24));
	}
	*result = text;
	return 1;
}
