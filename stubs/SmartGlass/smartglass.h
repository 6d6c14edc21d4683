/* Stands in for the native SmartGlass plug-in (libSmartGlass.so): what its parts share.
 * It plays one companion device. Objects reach managed code as handles: ids that are never
 * reused, kept in one table that a mutex guards, so that a release may come twice and from
 * the finalizer's thread. Callbacks are called with the mutex released. */
#ifndef SMARTGLASS_STUB_H
#define SMARTGLASS_STUB_H

#include <stddef.h>
#include <stdint.h>

/* The delegates of UnityAOT, as the marshaller passes them. */
typedef void (*ObjectResultCallback)(uint32_t result, intptr_t lresult, intptr_t userData);
typedef void (*GenericBoolCallback)(uint32_t result, uint8_t lresult, intptr_t userData);
typedef void (*GenericActionCallback)(uint32_t result, intptr_t userData);

enum sg_kind {
	K_DEVICE = 1, K_COLLECTION, K_STREAM, K_HTML, K_TEXT, K_SENSORS, K_SENSOR, K_READING,
	K_READ_STATS, K_WRITE_STATS, K_CONNECT, K_ERROR, K_MESSAGE, K_POINT
};

#define SG_OK 0u
#define SG_E_NOTFOUND 0x80070490u

/* What follows is shared by the library's files and not exported. */
#pragma GCC visibility push(hidden)

/* Handle table. sg_new takes ownership of data when release is not NULL; handles of the
 * device's own parts carry no data, and sg_kind tells whether such a handle is live. */
void sg_lock(void);
void sg_unlock(void);
intptr_t sg_new(int kind, void *data, void (*release)(void *));
void *sg_get_locked(intptr_t h, int kind);
int sg_kind(intptr_t h);
int sg_copy(intptr_t h, int kind, void *out, size_t size);
void sg_release(intptr_t h, int kind);

/* Now, in 100 ns ticks since 1601 (UTC), as Utils.MarshalCachedDateTime reads a timestamp. */
uint64_t sg_now_filetime(void);

/* UTF-16 strings, as the wrappers' LPWStr parameters and Marshal.PtrToStringUni use them. */
uint16_t *sg_strdup16(const uint16_t *s);
int sg_streq16(const uint16_t *a, const uint16_t *b);

/* Registered callbacks, kept as one function pointer type and called as their own. */
typedef void (*sg_fn)(void);
struct sg_cb { int64_t id; sg_fn fn; intptr_t user; };
struct sg_cblist { struct sg_cb *items; int count; };
int64_t sg_cb_add(struct sg_cblist *l, sg_fn fn, intptr_t user);
int sg_cb_remove(struct sg_cblist *l, int64_t id);
/* Calls every ObjectResultCallback of l with a payload that make(ctx) builds for each one. */
void sg_fire(struct sg_cblist *l, intptr_t (*make)(void *ctx), void *ctx);
void sg_fire_bool(struct sg_cblist *l, int value);

#pragma GCC visibility pop

#endif
