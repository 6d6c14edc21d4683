/* Stands in for the native SmartGlass plug-in (libSmartGlass.so): the handle table, strings,
 * callback lists, plug-in start-up and the log of exceptions thrown in managed callbacks. */
#include <pthread.h>
#include <stdio.h>
#include <stdlib.h>
#include <string.h>
#include <time.h>
#include "smartglass.h"

struct sg_entry { int kind; void *data; void (*release)(void *); };

static pthread_mutex_t g_mutex = PTHREAD_MUTEX_INITIALIZER;
static struct sg_entry *g_entries;
static size_t g_count, g_capacity;
static int64_t g_next_cb_id = 1;
static int g_initialized;

void sg_lock(void) { pthread_mutex_lock(&g_mutex); }
void sg_unlock(void) { pthread_mutex_unlock(&g_mutex); }

/* Handle h is entry h - 1; entries are only added, so an id is never given twice. */
intptr_t sg_new(int kind, void *data, void (*release)(void *))
{
	sg_lock();
	if (g_count == g_capacity) {
		g_capacity = g_capacity ? g_capacity * 2 : 64;
		g_entries = realloc(g_entries, g_capacity * sizeof *g_entries);
	}
	g_entries[g_count] = (struct sg_entry){ kind, data, release };
	intptr_t h = (intptr_t)++g_count;
	sg_unlock();
	return h;
}

static struct sg_entry *entry_locked(intptr_t h, int kind)
{
	if (h <= 0 || (size_t)h > g_count || g_entries[h - 1].kind != kind)
		return NULL;
	return &g_entries[h - 1];
}

void *sg_get_locked(intptr_t h, int kind)
{
	struct sg_entry *e = entry_locked(h, kind);
	return e ? e->data : NULL;
}

int sg_kind(intptr_t h)
{
	sg_lock();
	int kind = h > 0 && (size_t)h <= g_count ? g_entries[h - 1].kind : 0;
	sg_unlock();
	return kind;
}

int sg_copy(intptr_t h, int kind, void *out, size_t size)
{
	sg_lock();
	void *data = sg_get_locked(h, kind);
	if (data)
		memcpy(out, data, size);
	sg_unlock();
	return data != NULL;
}

/* A released entry keeps its slot with kind 0, so a second release finds nothing to do. */
void sg_release(intptr_t h, int kind)
{
	sg_lock();
	struct sg_entry *e = entry_locked(h, kind);
	void *data = NULL;
	void (*release)(void *) = NULL;
	if (e) {
		data = e->data;
		release = e->release;
		*e = (struct sg_entry){ 0, NULL, NULL };
	}
	sg_unlock();
	if (release)
		release(data);
}

uint64_t sg_now_filetime(void)
{
	struct timespec ts;
	clock_gettime(CLOCK_REALTIME, &ts);
	return ((uint64_t)ts.tv_sec + 11644473600ull) * 10000000ull + (uint64_t)ts.tv_nsec / 100;
}

uint16_t *sg_strdup16(const uint16_t *s)
{
	if (!s)
		return NULL;
	size_t n = 0;
	while (s[n])
		n++;
	uint16_t *copy = malloc((n + 1) * sizeof *copy);
	memcpy(copy, s, (n + 1) * sizeof *copy);
	return copy;
}

int sg_streq16(const uint16_t *a, const uint16_t *b)
{
	if (!a || !b)
		return a == b;
	while (*a && *a == *b)
		a++, b++;
	return *a == *b;
}

int64_t sg_cb_add(struct sg_cblist *l, sg_fn fn, intptr_t user)
{
	sg_lock();
	l->items = realloc(l->items, (l->count + 1) * sizeof *l->items);
	int64_t id = g_next_cb_id++;
	l->items[l->count++] = (struct sg_cb){ id, fn, user };
	sg_unlock();
	return id;
}

int sg_cb_remove(struct sg_cblist *l, int64_t id)
{
	int found = 0;
	sg_lock();
	for (int i = 0; i < l->count; i++) {
		if (l->items[i].id == id) {
			l->items[i] = l->items[--l->count];
			found = 1;
			break;
		}
	}
	sg_unlock();
	return found;
}

/* Copies the list under the lock, so that a callback may register or release freely. */
static int snapshot(struct sg_cblist *l, struct sg_cb **out)
{
	sg_lock();
	int n = l->count;
	*out = malloc((n ? n : 1) * sizeof **out);
	memcpy(*out, l->items, n * sizeof **out);
	sg_unlock();
	return n;
}

void sg_fire(struct sg_cblist *l, intptr_t (*make)(void *ctx), void *ctx)
{
	struct sg_cb *cbs;
	int n = snapshot(l, &cbs);
	for (int i = 0; i < n; i++)
		((ObjectResultCallback)cbs[i].fn)(SG_OK, make(ctx), cbs[i].user);
	free(cbs);
}

void sg_fire_bool(struct sg_cblist *l, int value)
{
	struct sg_cb *cbs;
	int n = snapshot(l, &cbs);
	for (int i = 0; i < n; i++)
		((GenericBoolCallback)cbs[i].fn)(SG_OK, value ? 1 : 0, cbs[i].user);
	free(cbs);
}

/* Events are called at once from the call that causes them, so there is no queue to pump. */
void UnitySetEventQueue(intptr_t eventQueue) { (void)eventQueue; }
void UpdatePlugin(void) {}

int InitializePlugin(uint32_t creationFlags)
{
	(void)creationFlags;
	sg_lock();
	g_initialized = 1;
	sg_unlock();
	return (int)SG_OK;
}

int AmFullyInitialized(void)
{
	sg_lock();
	int initialized = g_initialized;
	sg_unlock();
	return initialized;
}

static void put_utf8(uint32_t c, FILE *f)
{
	if (c < 0x80) {
		fputc((int)c, f);
	} else if (c < 0x800) {
		fputc(0xC0 | (c >> 6), f);
		fputc(0x80 | (c & 0x3F), f);
	} else if (c < 0x10000) {
		fputc(0xE0 | (c >> 12), f);
		fputc(0x80 | ((c >> 6) & 0x3F), f);
		fputc(0x80 | (c & 0x3F), f);
	} else {
		fputc(0xF0 | (c >> 18), f);
		fputc(0x80 | ((c >> 12) & 0x3F), f);
		fputc(0x80 | ((c >> 6) & 0x3F), f);
		fputc(0x80 | (c & 0x3F), f);
	}
}

void LogCallbackException(const uint16_t *message)
{
	fputs("SmartGlass: exception in a callback: ", stderr);
	for (const uint16_t *p = message; p && *p; p++) {
		uint32_t c = *p;
		if (c >= 0xD800 && c < 0xDC00 && p[1] >= 0xDC00 && p[1] < 0xE000) {
			c = 0x10000 + ((c - 0xD800) << 10) + (p[1] - 0xDC00);
			p++;
		}
		put_utf8(c, stderr);
	}
	fputc('\n', stderr);
}
