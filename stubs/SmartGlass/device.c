/* Stands in for the native SmartGlass plug-in (libSmartGlass.so): the one companion device,
 * its discovery, its HTML and text-entry surfaces and their events. A message submitted to the
 * HTML surface comes back as a received message, and text set on the text-entry surface is
 * reported as changed, as the companion's page would echo them. The SmartGlassStub_* exports
 * play the companion's user: touching the HTML surface, typing and finishing the text entry. */
#include <stdlib.h>
#include "smartglass.h"

static const uint16_t k_device_id[] = u"SmartGlassStub-Companion-1";
static const uint16_t k_display_name[] = u"Companion device";
static const uint16_t k_user_xuid[] = u"1";
static const uint16_t k_html_id[] = u"HtmlSurface";
static const uint16_t k_text_id[] = u"TextEntrySurface";
#define DEVICE_USER_ID 1
#define DEVICE_DPI 96u

/* K_HTML or K_TEXT once SetActiveSurfaceAsync has shown that surface. */
static int g_active_surface;

static struct sg_cblist g_device_added, g_device_removed;
static struct sg_cblist g_message_received, g_pointer_moved, g_pointer_pressed, g_pointer_released;
static struct sg_cblist g_text_changed, g_text_finished;

static struct {
	uint16_t *flow_direction, *input_scope, *language, *prompt, *text;
	uint32_t max_length, options, result, selection_start, selection_length;
} g_text;

static intptr_t new_device(void)
{
	return sg_new(K_DEVICE, NULL, NULL);
}

/* Discovery: the collection holds the one device. */
int SmartGlassDevice_FindAllAsync(ObjectResultCallback callback, intptr_t userData)
{
	callback(SG_OK, sg_new(K_COLLECTION, NULL, NULL), userData);
	return 1;
}

int SmartGlassDevice_CreateFromIdAsync(const uint16_t *id, ObjectResultCallback callback, intptr_t userData)
{
	if (sg_streq16(id, k_device_id))
		callback(SG_OK, new_device(), userData);
	else
		callback(SG_E_NOTFOUND, 0, userData);
	return 1;
}

uint32_t SmartGlassDeviceCollection_Size(intptr_t self) { return sg_kind(self) == K_COLLECTION ? 1 : 0; }

intptr_t SmartGlassDeviceCollection_GetAt(intptr_t self, uint32_t idx)
{
	return sg_kind(self) == K_COLLECTION && idx == 0 ? new_device() : 0;
}

void SmartGlassDeviceCollection_Dispose(intptr_t self) { sg_release(self, K_COLLECTION); }

/* A device watcher reports the devices already there to a new listener; this one never leaves. */
int64_t SmartGlassExports_RegisterForDeviceAdded(ObjectResultCallback callback, intptr_t userData)
{
	int64_t id = sg_cb_add(&g_device_added, (sg_fn)callback, userData);
	callback(SG_OK, new_device(), userData);
	return id;
}

int SmartGlassExports_UnRegisterForDeviceAdded(int64_t h) { return sg_cb_remove(&g_device_added, h); }

int64_t SmartGlassExports_RegisterForDeviceRemoved(ObjectResultCallback callback, intptr_t userData)
{
	return sg_cb_add(&g_device_removed, (sg_fn)callback, userData);
}

int SmartGlassExports_UnRegisterForDeviceRemoved(int64_t h) { return sg_cb_remove(&g_device_removed, h); }

static intptr_t device_part(intptr_t self, int kind) { return sg_kind(self) == K_DEVICE ? sg_new(kind, NULL, NULL) : 0; }

intptr_t SmartGlassDevice_AuxiliaryStream(intptr_t self) { return device_part(self, K_STREAM); }
intptr_t SmartGlassDevice_HtmlSurface(intptr_t self) { return device_part(self, K_HTML); }
intptr_t SmartGlassDevice_TextEntrySurface(intptr_t self) { return device_part(self, K_TEXT); }
intptr_t SmartGlassDevice_DisplayName(intptr_t self) { return sg_kind(self) == K_DEVICE ? (intptr_t)k_display_name : 0; }
intptr_t SmartGlassDevice_Id(intptr_t self) { return sg_kind(self) == K_DEVICE ? (intptr_t)k_device_id : 0; }
intptr_t SmartGlassDevice_UserXuid(intptr_t self) { return sg_kind(self) == K_DEVICE ? (intptr_t)k_user_xuid : 0; }
int SmartGlassDevice_UserId(intptr_t self) { return sg_kind(self) == K_DEVICE ? DEVICE_USER_ID : 0; }
uint32_t SmartGlassDevice_GetDpiX(intptr_t self) { return sg_kind(self) == K_DEVICE ? DEVICE_DPI : 0; }
uint32_t SmartGlassDevice_GetDpiY(intptr_t self) { return sg_kind(self) == K_DEVICE ? DEVICE_DPI : 0; }
void SmartGlassDevice_Dispose(intptr_t self) { sg_release(self, K_DEVICE); }

int SmartGlassDevice_SetActiveSurfaceAsync(intptr_t device, intptr_t surface, GenericActionCallback callback, intptr_t userData)
{
	int kind = sg_kind(surface);
	if (sg_kind(device) != K_DEVICE || (kind != K_HTML && kind != K_TEXT))
		return 0;
	sg_lock();
	g_active_surface = kind;
	sg_unlock();
	if (callback)
		callback(SG_OK, userData);
	return 1;
}

static int is_active(int kind)
{
	sg_lock();
	int active = g_active_surface == kind;
	sg_unlock();
	return active;
}

/* HTML surface. */
intptr_t SmartGlassHtmlSurface_Id(intptr_t self) { return sg_kind(self) == K_HTML ? (intptr_t)k_html_id : 0; }
intptr_t SmartGlassHtmlSurface_Sensors(intptr_t self) { return sg_kind(self) == K_HTML ? sg_new(K_SENSORS, NULL, NULL) : 0; }
int SmartGlassHtmlSurface_Visible(intptr_t self) { return sg_kind(self) == K_HTML && is_active(K_HTML); }
void SmartGlassHtmlSurface_Dispose(intptr_t self) { sg_release(self, K_HTML); }

static intptr_t new_message(void *message)
{
	return sg_new(K_MESSAGE, sg_strdup16(message), free);
}

int SmartGlassHtmlSurface_SubmitMessageAsync(intptr_t surface, const uint16_t *message, GenericActionCallback callback, intptr_t userData)
{
	if (sg_kind(surface) != K_HTML)
		return 0;
	uint16_t *copy = sg_strdup16(message);
	if (callback)
		callback(SG_OK, userData);
	sg_fire(&g_message_received, new_message, copy);
	free(copy);
	return 1;
}

intptr_t SmartGlassMessageReceivedEventArgs_Message(intptr_t self)
{
	sg_lock();
	intptr_t message = (intptr_t)sg_get_locked(self, K_MESSAGE);
	sg_unlock();
	return message;
}

void SmartGlassMessageReceivedEventArgs_Dispose(intptr_t self) { sg_release(self, K_MESSAGE); }

int64_t SmartGlassHtmlSurfaceCallbacks_RegisterForSmartGlassMessageReceivedCallback(ObjectResultCallback cb, intptr_t ud) { return sg_cb_add(&g_message_received, (sg_fn)cb, ud); }
int SmartGlassHtmlSurfaceCallbacks_UnRegisterForSmartGlassMessageReceivedCallback(int64_t h) { return sg_cb_remove(&g_message_received, h); }
int64_t SmartGlassHtmlSurfaceCallbacks_RegisterForPointerMovedCallback(ObjectResultCallback cb, intptr_t ud) { return sg_cb_add(&g_pointer_moved, (sg_fn)cb, ud); }
int SmartGlassHtmlSurfaceCallbacks_UnRegisterForPointerMovedCallback(int64_t h) { return sg_cb_remove(&g_pointer_moved, h); }
int64_t SmartGlassHtmlSurfaceCallbacks_RegisterForPointerPressedCallback(ObjectResultCallback cb, intptr_t ud) { return sg_cb_add(&g_pointer_pressed, (sg_fn)cb, ud); }
int SmartGlassHtmlSurfaceCallbacks_UnRegisterForPointerPressedCallback(int64_t h) { return sg_cb_remove(&g_pointer_pressed, h); }
int64_t SmartGlassHtmlSurfaceCallbacks_RegisterForPointerReleasedCallback(ObjectResultCallback cb, intptr_t ud) { return sg_cb_add(&g_pointer_released, (sg_fn)cb, ud); }
int SmartGlassHtmlSurfaceCallbacks_UnRegisterForPointerReleasedCallback(int64_t h) { return sg_cb_remove(&g_pointer_released, h); }

/* A pointing point comes with each pointer event: SmartGlassStub_TouchHtmlSurface plays the
 * companion's user touching the HTML surface, with a phase (0 pressed, 1 moved, 2 released), a
 * pointer id and a position. Each touch is a frame of its own; the companion's screen is not
 * scaled, so the raw position is the position. */
struct point { uint32_t frame_id, pointer_id; int in_contact; float x, y, raw_x, raw_y; uint64_t timestamp; };
static uint32_t g_frame_id;

static intptr_t new_point(void *point)
{
	struct point *copy = malloc(sizeof *copy);
	*copy = *(struct point *)point;
	return sg_new(K_POINT, copy, free);
}

void SmartGlassStub_TouchHtmlSurface(int phase, uint32_t pointerId, float x, float y)
{
	struct sg_cblist *lists[] = { &g_pointer_pressed, &g_pointer_moved, &g_pointer_released };
	if (phase < 0 || phase > 2)
		return;
	sg_lock();
	uint32_t frame_id = ++g_frame_id;
	sg_unlock();
	struct point p = { frame_id, pointerId, phase != 2, x, y, x, y, sg_now_filetime() };
	sg_fire(lists[phase], new_point, &p);
}

#define POINT_FIELD(type, name, field) \
	type SmartGlassPointingPointWrapper_##name(intptr_t self) \
	{ struct point p = { 0 }; sg_copy(self, K_POINT, &p, sizeof p); return p.field; }
POINT_FIELD(uint32_t, FrameId, frame_id)
POINT_FIELD(int, IsInContact, in_contact)
POINT_FIELD(uint32_t, PointerId, pointer_id)
POINT_FIELD(float, posX, x)
POINT_FIELD(float, posY, y)
POINT_FIELD(float, rawPosX, raw_x)
POINT_FIELD(float, rawPosY, raw_y)
POINT_FIELD(uint64_t, Timestamp, timestamp)
void SmartGlassPointingPointWrapper_Dispose(intptr_t self) { sg_release(self, K_POINT); }

/* Text-entry surface: its settings are kept here, and setting Text reports a text change. */
static intptr_t text_string(intptr_t self, uint16_t **field)
{
	if (sg_kind(self) != K_TEXT)
		return 0;
	sg_lock();
	intptr_t s = (intptr_t)*field;
	sg_unlock();
	return s;
}

static void store_text_string(uint16_t **field, const uint16_t *value)
{
	uint16_t *copy = sg_strdup16(value);
	sg_lock();
	uint16_t *old = *field;
	*field = copy;
	sg_unlock();
	free(old);
}

static int set_text_string(intptr_t self, uint16_t **field, const uint16_t *value)
{
	if (sg_kind(self) != K_TEXT)
		return 0;
	store_text_string(field, value);
	return 1;
}

#define TEXT_STRING(name, field) \
	intptr_t SmartGlassTextEntrySurface_##name(intptr_t self) { return text_string(self, &g_text.field); } \
	void SmartGlassTextEntrySurface_Set##name(intptr_t self, const uint16_t *val) { set_text_string(self, &g_text.field, val); }
TEXT_STRING(FlowDirection, flow_direction)
TEXT_STRING(InputScope, input_scope)
TEXT_STRING(Language, language)
TEXT_STRING(Prompt, prompt)

intptr_t SmartGlassTextEntrySurface_Text(intptr_t self) { return text_string(self, &g_text.text); }

void SmartGlassTextEntrySurface_SetText(intptr_t self, const uint16_t *val)
{
	if (set_text_string(self, &g_text.text, val))
		sg_fire_bool(&g_text_changed, 1);
}

#define TEXT_NUMBER(name, field) \
	uint32_t SmartGlassTextEntrySurface_##name(intptr_t self) \
	{ sg_lock(); uint32_t v = g_text.field; sg_unlock(); return sg_kind(self) == K_TEXT ? v : 0; }
#define TEXT_SET_NUMBER(name, field) \
	void SmartGlassTextEntrySurface_Set##name(intptr_t self, uint32_t val) \
	{ if (sg_kind(self) != K_TEXT) return; sg_lock(); g_text.field = val; sg_unlock(); }
TEXT_NUMBER(MaxLength, max_length)
TEXT_SET_NUMBER(MaxLength, max_length)
TEXT_NUMBER(Options, options)
TEXT_SET_NUMBER(Options, options)
TEXT_NUMBER(Result, result)

/* The companion's user types: the entry's text becomes text, reported as changed. */
void SmartGlassStub_SetTypedText(const uint16_t *text)
{
	store_text_string(&g_text.text, text);
	sg_fire_bool(&g_text_changed, 1);
}

/* The companion's user ends the entry; Result then reads result. */
void SmartGlassStub_FinishTextEntry(uint32_t result)
{
	sg_lock();
	g_text.result = result;
	sg_unlock();
	sg_fire_bool(&g_text_finished, 1);
}

intptr_t SmartGlassTextEntrySurface_Id(intptr_t self) { return sg_kind(self) == K_TEXT ? (intptr_t)k_text_id : 0; }
int SmartGlassTextEntrySurface_Visible(intptr_t self) { return sg_kind(self) == K_TEXT && is_active(K_TEXT); }
void SmartGlassTextEntrySurface_Dispose(intptr_t self) { sg_release(self, K_TEXT); }

void SmartGlassTextEntrySurface_SetSelection(intptr_t self, uint32_t start, uint32_t length)
{
	if (sg_kind(self) != K_TEXT)
		return;
	sg_lock();
	g_text.selection_start = start;
	g_text.selection_length = length;
	sg_unlock();
}

int64_t SmartGlassTextEntrySurfaceCallbacks_RegisterForSmartGlassTextEntryTextChangedCallback(GenericBoolCallback cb, intptr_t ud) { return sg_cb_add(&g_text_changed, (sg_fn)cb, ud); }
int SmartGlassTextEntrySurfaceCallbacks_UnRegisterForSmartGlassTextEntryTextChangedCallback(int64_t h) { return sg_cb_remove(&g_text_changed, h); }
int64_t SmartGlassTextEntrySurfaceCallbacks_RegisterForSmartGlassTextEntryTextEntryFinishedCallback(GenericBoolCallback cb, intptr_t ud) { return sg_cb_add(&g_text_finished, (sg_fn)cb, ud); }

int SmartGlassTextEntrySurfaceCallbacks_UnRegisterForSmartGlassTextEntryTextEntryFinishedCallback(intptr_t surface, int64_t h)
{
	(void)surface;
	return sg_cb_remove(&g_text_finished, h);
}
