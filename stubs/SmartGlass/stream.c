/* Stands in for the native SmartGlass plug-in (libSmartGlass.so): the companion's auxiliary
 * stream, played as a loopback. The bytes written come back, in order, to the reader; a read
 * takes all the bytes it asks for or none. Open reports a connection, Write reports what was
 * sent and received, and a write or read on a closed stream reports an error. */
#include <pthread.h>
#include <stdlib.h>
#include <string.h>
#include "smartglass.h"

/* Error code reported when the stream is used while it is not open. */
#define SG_AUX_ERROR_CLOSED 1

static struct {
	int open;
	uint8_t *buffer;
	size_t length, capacity;
	uint64_t sent, received;
	int32_t error;
} g_stream;

static struct sg_cblist g_on_connect, g_on_error, g_on_receive, g_on_send;

/* The event payloads read the stream's live state and are never released by the wrappers,
 * so each kind has one handle. */
static intptr_t h_read_stats, h_write_stats, h_connect, h_error;

static intptr_t payload(void *handle) { return *(intptr_t *)handle; }

static pthread_once_t g_payloads_once = PTHREAD_ONCE_INIT;

static void make_payloads(void)
{
	h_read_stats = sg_new(K_READ_STATS, NULL, NULL);
	h_write_stats = sg_new(K_WRITE_STATS, NULL, NULL);
	h_connect = sg_new(K_CONNECT, NULL, NULL);
	h_error = sg_new(K_ERROR, NULL, NULL);
}

static void fire(struct sg_cblist *l, intptr_t *handle)
{
	pthread_once(&g_payloads_once, make_payloads);
	sg_fire(l, payload, handle);
}

static int fail_closed(void)
{
	sg_lock();
	g_stream.error = SG_AUX_ERROR_CLOSED;
	sg_unlock();
	fire(&g_on_error, &h_error);
	return 0;
}

void SmartGlassAuxiliaryStream_Open(intptr_t self)
{
	if (sg_kind(self) != K_STREAM)
		return;
	sg_lock();
	int was_open = g_stream.open;
	g_stream.open = 1;
	sg_unlock();
	if (!was_open)
		fire(&g_on_connect, &h_connect);
}

/* Closing drops the bytes nobody has read. */
void SmartGlassAuxiliaryStream_Close(intptr_t self)
{
	if (sg_kind(self) != K_STREAM)
		return;
	sg_lock();
	g_stream.open = 0;
	g_stream.length = 0;
	sg_unlock();
}

int SmartGlassAuxiliaryStream_Write(intptr_t self, const uint8_t *data, int32_t length)
{
	if (sg_kind(self) != K_STREAM || length < 0)
		return 0;
	sg_lock();
	if (!g_stream.open) {
		sg_unlock();
		return fail_closed();
	}
	if (g_stream.length + (size_t)length > g_stream.capacity) {
		g_stream.capacity = (g_stream.length + (size_t)length) * 2;
		g_stream.buffer = realloc(g_stream.buffer, g_stream.capacity);
	}
	memcpy(g_stream.buffer + g_stream.length, data, (size_t)length);
	g_stream.length += (size_t)length;
	g_stream.sent += (uint64_t)length;
	g_stream.received += (uint64_t)length;
	sg_unlock();
	fire(&g_on_send, &h_write_stats);
	fire(&g_on_receive, &h_read_stats);
	return 1;
}

int SmartGlassAuxiliaryStream_Read(intptr_t self, uint8_t *data, int32_t length)
{
	if (sg_kind(self) != K_STREAM || length < 0)
		return 0;
	sg_lock();
	if (!g_stream.open) {
		sg_unlock();
		return fail_closed();
	}
	int enough = (size_t)length <= g_stream.length;
	if (enough) {
		memcpy(data, g_stream.buffer, (size_t)length);
		g_stream.length -= (size_t)length;
		memmove(g_stream.buffer, g_stream.buffer + length, g_stream.length);
	}
	sg_unlock();
	return enough;
}

void SmartGlassAuxiliaryStream_Dispose(intptr_t self) { sg_release(self, K_STREAM); }

#define STREAM_STAT(type, name, kind, expr) \
	type name(intptr_t self) \
	{ if (sg_kind(self) != kind) return 0; sg_lock(); type v = (type)(expr); sg_unlock(); return v; }
STREAM_STAT(uint32_t, SmartGlassAuxStreamReadStatsWrapper_AvailableBytes, K_READ_STATS, g_stream.length)
STREAM_STAT(uint64_t, SmartGlassAuxStreamReadStatsWrapper_ReceivedBytes, K_READ_STATS, g_stream.received)
/* The loopback hands every write on at once, so no byte waits in the send queue. */
STREAM_STAT(uint32_t, SmartGlassAuxStreamWriteStatsWrapper_QueuedBytes, K_WRITE_STATS, 0)
STREAM_STAT(uint64_t, SmartGlassAuxStreamWriteStatsWrapper_SentBytes, K_WRITE_STATS, g_stream.sent)
STREAM_STAT(int32_t, SmartGlassAuxStreamOnErrorWrapper_errorCode, K_ERROR, g_stream.error)
/* The connect payload carries no information: pad is the padding of an empty record. */
STREAM_STAT(int32_t, SmartGlassAuxStreamOnConnectWrapper_pad, K_CONNECT, 0)

int64_t SmartGlassAuxiliaryStreamCallbacks_RegisterForOnConnectCallback(ObjectResultCallback cb, intptr_t ud) { return sg_cb_add(&g_on_connect, (sg_fn)cb, ud); }
int SmartGlassAuxiliaryStreamCallbacks_UnRegisterForOnConnectCallback(int64_t h) { return sg_cb_remove(&g_on_connect, h); }
int64_t SmartGlassAuxiliaryStreamCallbacks_RegisterForOnErrorCallback(ObjectResultCallback cb, intptr_t ud) { return sg_cb_add(&g_on_error, (sg_fn)cb, ud); }
int SmartGlassAuxiliaryStreamCallbacks_UnRegisterForOnErrorCallback(int64_t h) { return sg_cb_remove(&g_on_error, h); }
int64_t SmartGlassAuxiliaryStreamCallbacks_RegisterForOnReceiveCallback(ObjectResultCallback cb, intptr_t ud) { return sg_cb_add(&g_on_receive, (sg_fn)cb, ud); }
int SmartGlassAuxiliaryStreamCallbacks_UnRegisterForOnReceiveCallback(int64_t h) { return sg_cb_remove(&g_on_receive, h); }
int64_t SmartGlassAuxiliaryStreamCallbacks_RegisterForOnSendCallback(ObjectResultCallback cb, intptr_t ud) { return sg_cb_add(&g_on_send, (sg_fn)cb, ud); }
int SmartGlassAuxiliaryStreamCallbacks_UnRegisterForOnSendCallback(int64_t h) { return sg_cb_remove(&g_on_send, h); }
