/* Stand-in for the phone's HTC sensor driver (HTCSensorSDK.dll). Only the G-sensor (1) opens,
 * and only while the setting HTCSENSOR_FILE names a readable file; each data call reads the
 * tilt "x y z" from that file, so a try can wiggle the phone by writing to it. */
#include <stdio.h>
#include <stdlib.h>

#define GSENSOR 1

typedef struct
{
	short TiltX;
	short TiltY;
	short TiltZ;
} GSensorData;

static FILE *openTiltFile(void)
{
	const char *path = getenv("HTCSENSOR_FILE");
	return path == NULL ? NULL : fopen(path, "r");
}

void *HTCSensorOpen(int sensor)
{
	FILE *file;
	if (sensor != GSENSOR || (file = openTiltFile()) == NULL)
		return NULL;
	fclose(file);
	return (void *)1;
}

void HTCSensorClose(void *handle)
{
}

int HTCSensorGetDataOutput(void *handle, GSensorData *data)
{
	FILE *file;
	int x = 0, y = 0, z = 0, read = 0;
	if (handle == NULL || (file = openTiltFile()) == NULL)
		return 0;
	read = fscanf(file, "%d %d %d", &x, &y, &z);
	fclose(file);
	data->TiltX = (short)x;
	data->TiltY = (short)y;
	data->TiltZ = (short)z;
	return read == 3;
}
