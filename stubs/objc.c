/* Stands in for libobjc.dylib with Google's native GoogleConversionPing class, which cannot run here:
   objc_msgSend prints the ping it gets on one line and keeps it for last_ping (). */
#include <stdio.h>

static char line[1024];

void objc_msgSend (const char *cls, const char *sel, const char *conversionId, const char *label, const char *value, int isRepeatable, int idfaOnly)
{
	snprintf (line, sizeof line, "%s %s %s %s %s %d %d", cls, sel, conversionId, label, value, isRepeatable, idfaOnly);
	puts (line);
	fflush (stdout);
}

const char *last_ping (void)
{
	return line;
}
