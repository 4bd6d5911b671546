/* Stand-in for ADSI's LargeInteger COM class (activeds.dll, CLSID 927971f5-0939-11d1-8be1-00c04fd8d503),
   which Windows registers and Linux lacks. Mono creates COM objects through CoCreateInstance of ole32.dll;
   this library, reached as libole32.so, exports CoCreateInstance for that class only: an object with
   IUnknown, the four IDispatch slots, then get/put HighPart and get/put LowPart (IADsLargeInteger). */
#include <stdint.h>
#include <stdlib.h>
#include <string.h>

typedef int32_t HRESULT;
typedef struct { uint32_t d1; uint16_t d2, d3; uint8_t d4[8]; } GUID;

#define S_OK 0
#define E_NOINTERFACE ((HRESULT)0x80004002)
#define E_NOTIMPL ((HRESULT)0x80004001)
#define E_POINTER ((HRESULT)0x80004003)
#define E_OUTOFMEMORY ((HRESULT)0x8007000E)
#define CLASS_E_CLASSNOTAVAILABLE ((HRESULT)0x80040111)
#define CLASS_E_NOAGGREGATION ((HRESULT)0x80040110)

static const GUID CLSID_LargeInteger = {0x927971f5, 0x0939, 0x11d1, {0x8b, 0xe1, 0x00, 0xc0, 0x4f, 0xd8, 0xd5, 0x03}};
static const GUID IID_IADsLargeInteger = {0x9068270b, 0x0939, 0x11d1, {0x8b, 0xe1, 0x00, 0xc0, 0x4f, 0xd8, 0xd5, 0x03}};
static const GUID IID_IUnknown = {0x00000000, 0x0000, 0x0000, {0xc0, 0, 0, 0, 0, 0, 0, 0x46}};
static const GUID IID_IDispatch = {0x00020400, 0x0000, 0x0000, {0xc0, 0, 0, 0, 0, 0, 0, 0x46}};

typedef struct LargeInteger LargeInteger;
typedef struct {
	HRESULT (*QueryInterface)(LargeInteger *, const GUID *, void **);
	uint32_t (*AddRef)(LargeInteger *);
	uint32_t (*Release)(LargeInteger *);
	HRESULT (*GetTypeInfoCount)(LargeInteger *, uint32_t *);
	HRESULT (*GetTypeInfo)(LargeInteger *, uint32_t, uint32_t, void **);
	HRESULT (*GetIDsOfNames)(LargeInteger *, const GUID *, void *, uint32_t, uint32_t, int32_t *);
	HRESULT (*Invoke)(LargeInteger *, int32_t, const GUID *, uint32_t, uint16_t, void *, void *, void *, uint32_t *);
	HRESULT (*get_HighPart)(LargeInteger *, int32_t *);
	HRESULT (*put_HighPart)(LargeInteger *, int32_t);
	HRESULT (*get_LowPart)(LargeInteger *, int32_t *);
	HRESULT (*put_LowPart)(LargeInteger *, int32_t);
} LargeIntegerVtbl;

struct LargeInteger { const LargeIntegerVtbl *vtbl; uint32_t refs; int32_t high, low; };

static int same(const GUID *a, const GUID *b) { return memcmp(a, b, sizeof(GUID)) == 0; }

static HRESULT query_interface(LargeInteger *self, const GUID *iid, void **out)
{
	if (!out) return E_POINTER;
	if (same(iid, &IID_IUnknown) || same(iid, &IID_IDispatch) || same(iid, &IID_IADsLargeInteger)) {
		__atomic_add_fetch(&self->refs, 1, __ATOMIC_SEQ_CST);
		*out = self;
		return S_OK;
	}
	*out = NULL;
	return E_NOINTERFACE;
}
static uint32_t add_ref(LargeInteger *self) { return __atomic_add_fetch(&self->refs, 1, __ATOMIC_SEQ_CST); }
static uint32_t release(LargeInteger *self)
{
	uint32_t refs = __atomic_sub_fetch(&self->refs, 1, __ATOMIC_SEQ_CST);
	if (refs == 0) free(self);
	return refs;
}
static HRESULT get_type_info_count(LargeInteger *self, uint32_t *count) { if (count) *count = 0; return S_OK; }
static HRESULT get_type_info(LargeInteger *self, uint32_t i, uint32_t lcid, void **info) { return E_NOTIMPL; }
static HRESULT get_ids_of_names(LargeInteger *self, const GUID *iid, void *names, uint32_t n, uint32_t lcid, int32_t *ids) { return E_NOTIMPL; }
static HRESULT invoke(LargeInteger *self, int32_t id, const GUID *iid, uint32_t lcid, uint16_t flags, void *params, void *result, void *excep, uint32_t *arg) { return E_NOTIMPL; }
static HRESULT get_high(LargeInteger *self, int32_t *v) { if (!v) return E_POINTER; *v = self->high; return S_OK; }
static HRESULT put_high(LargeInteger *self, int32_t v) { self->high = v; return S_OK; }
static HRESULT get_low(LargeInteger *self, int32_t *v) { if (!v) return E_POINTER; *v = self->low; return S_OK; }
static HRESULT put_low(LargeInteger *self, int32_t v) { self->low = v; return S_OK; }

static const LargeIntegerVtbl vtbl = {
	query_interface, add_ref, release,
	get_type_info_count, get_type_info, get_ids_of_names, invoke,
	get_high, put_high, get_low, put_low
};

HRESULT CoCreateInstance(const GUID *clsid, void *outer, uint32_t context, const GUID *iid, void **out)
{
	if (!out) return E_POINTER;
	*out = NULL;
	if (!same(clsid, &CLSID_LargeInteger)) return CLASS_E_CLASSNOTAVAILABLE;
	if (outer) return CLASS_E_NOAGGREGATION;
	LargeInteger *obj = calloc(1, sizeof(LargeInteger));
	if (!obj) return E_OUTOFMEMORY;
	obj->vtbl = &vtbl;
	obj->refs = 1;
	HRESULT hr = query_interface(obj, iid, out);
	release(obj);
	return hr;
}
