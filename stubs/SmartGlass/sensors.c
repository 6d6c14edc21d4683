/* Stands in for the native SmartGlass plug-in (libSmartGlass.so): the companion's six sensors.
 * A sensor reports the last reading that SmartGlassStub_Set*Reading gave it (the program or a
 * test plays the device's motion and light that way), stamped with the time it was set; before
 * that it has no reading. Each GetCurrentReading hands out a copy that its handle owns. */
#include <stdlib.h>
#include <string.h>
#include "smartglass.h"

enum { S_ACCELEROMETER, S_GYROMETER, S_INCLINOMETER, S_COMPASS, S_LIGHT, S_ORIENTATION, S_COUNT };

/* Milliseconds; the shortest interval the sensors report at, and the one they start with. */
#define SG_MIN_REPORT_INTERVAL 16u

/* v holds x, y, z (or pitch, roll, yaw; or the heading, or the lux). */
struct reading { double v[3]; uint64_t timestamp; };

static struct sensor {
	uint32_t report_interval;
	int has_reading;
	struct reading reading;
} g_sensor[S_COUNT] = { [0 ... S_COUNT - 1] = { SG_MIN_REPORT_INTERVAL, 0, { { 0 }, 0 } } };

static void set_reading(int type, double a, double b, double c)
{
	struct reading r = { { a, b, c }, sg_now_filetime() };
	sg_lock();
	g_sensor[type].reading = r;
	g_sensor[type].has_reading = 1;
	sg_unlock();
}

void SmartGlassStub_SetAccelerometerReading(double x, double y, double z) { set_reading(S_ACCELEROMETER, x, y, z); }
void SmartGlassStub_SetGyrometerReading(double x, double y, double z) { set_reading(S_GYROMETER, x, y, z); }
void SmartGlassStub_SetInclinometerReading(float pitch, float roll, float yaw) { set_reading(S_INCLINOMETER, pitch, roll, yaw); }
void SmartGlassStub_SetCompassReading(double headingMagneticNorth) { set_reading(S_COMPASS, headingMagneticNorth, 0, 0); }
void SmartGlassStub_SetLightSensorReading(float illuminanceInLux) { set_reading(S_LIGHT, illuminanceInLux, 0, 0); }
/* The wrappers read only the orientation reading's time. */
void SmartGlassStub_SetOrientationSensorReading(void) { set_reading(S_ORIENTATION, 0, 0, 0); }

static intptr_t new_sensor(int type) { return sg_new(K_SENSOR, &g_sensor[type], NULL); }

static uint32_t report_interval(intptr_t self)
{
	sg_lock();
	struct sensor *s = sg_get_locked(self, K_SENSOR);
	uint32_t v = s ? s->report_interval : 0;
	sg_unlock();
	return v;
}

static void set_report_interval(intptr_t self, uint32_t value)
{
	sg_lock();
	struct sensor *s = sg_get_locked(self, K_SENSOR);
	if (s)
		s->report_interval = value;
	sg_unlock();
}

static intptr_t current_reading(intptr_t self)
{
	struct reading *copy = NULL;
	sg_lock();
	struct sensor *s = sg_get_locked(self, K_SENSOR);
	if (s && s->has_reading) {
		copy = malloc(sizeof *copy);
		*copy = s->reading;
	}
	sg_unlock();
	return copy ? sg_new(K_READING, copy, free) : 0;
}

static struct reading reading_of(intptr_t self)
{
	struct reading r;
	memset(&r, 0, sizeof r);
	sg_copy(self, K_READING, &r, sizeof r);
	return r;
}

#define SENSOR(Name, type) \
	uint32_t Name##_MinimumReportInterval(intptr_t self) { return sg_kind(self) == K_SENSOR ? SG_MIN_REPORT_INTERVAL : 0; } \
	uint32_t Name##_ReportInterval(intptr_t self) { return report_interval(self); } \
	void Name##_SetReportInterval(intptr_t self, uint32_t val) { set_report_interval(self, val); } \
	void Name##_Dispose(intptr_t self) { sg_release(self, K_SENSOR); } \
	intptr_t Name##_GetCurrentReading(intptr_t self) { return current_reading(self); } \
	intptr_t Name##_GetDefault(void) { return new_sensor(type); } \
	uint64_t Name##Reading_Timestamp(intptr_t self) { return reading_of(self).timestamp; } \
	void Name##Reading_Dispose(intptr_t self) { sg_release(self, K_READING); }
SENSOR(Accelerometer, S_ACCELEROMETER)
SENSOR(Gyrometer, S_GYROMETER)
SENSOR(Inclinometer, S_INCLINOMETER)
SENSOR(Compass, S_COMPASS)
SENSOR(LightSensor, S_LIGHT)
SENSOR(OrientationSensor, S_ORIENTATION)

#define READING_VALUE(type, name, i) \
	type name(intptr_t self) { return (type)reading_of(self).v[i]; }
READING_VALUE(double, AccelerometerReading_AccelerationX, 0)
READING_VALUE(double, AccelerometerReading_AccelerationY, 1)
READING_VALUE(double, AccelerometerReading_AccelerationZ, 2)
READING_VALUE(double, GyrometerReading_AngularVelocityX, 0)
READING_VALUE(double, GyrometerReading_AngularVelocityY, 1)
READING_VALUE(double, GyrometerReading_AngularVelocityZ, 2)
READING_VALUE(float, InclinometerReading_PitchDegrees, 0)
READING_VALUE(float, InclinometerReading_RollDegrees, 1)
READING_VALUE(float, InclinometerReading_YawDegrees, 2)
READING_VALUE(double, CompassReading_HeadingMagneticNorth, 0)
READING_VALUE(float, LightSensorReading_IlluminanceInLux, 0)

/* The sensors of the HTML surface: the device's own, as GetDefault gives them. */
#define SURFACE_SENSOR(Name, type) \
	intptr_t SmartGlassSensors_##Name(intptr_t self) { return sg_kind(self) == K_SENSORS ? new_sensor(type) : 0; }
SURFACE_SENSOR(Accelerometer, S_ACCELEROMETER)
SURFACE_SENSOR(Compass, S_COMPASS)
SURFACE_SENSOR(Gyrometer, S_GYROMETER)
SURFACE_SENSOR(Inclinometer, S_INCLINOMETER)
SURFACE_SENSOR(OrientationSensor, S_ORIENTATION)
void SmartGlassSensors_Dispose(intptr_t self) { sg_release(self, K_SENSORS); }
