/*
 * DemoEditorDll.cpp - stand-in for the native demo engine and renderer "DemoEditorDll.dll".
 *
 * Built as libDemoEditorDll.so so that Mono's DllImport("DemoEditorDll.dll") finds it. It exports
 * the ZALRABEX_* functions declared in 001_DemoEditorIDE/src/Module.cs and holds the demo in memory
 * for real (effect catalogue, effects, variable values, resources, hidden layers, parameters,
 * soundtrack name, copy buffers, timer), so that the editor's own code can run on it.
 * It does NOT render anything (no GL context, Demo_Render/Demo_FullRender just return true), has
 * no sound device (Sound_* only keep a play state and position), writes no video file, and the
 * FFT curve function gets no spectrum (the spectrum value is always 0).
 *
 * Marshalling (Mono, Linux x86_64): a C# bool return value or by-value argument is a 4-byte int
 * here (0/1); a C# bool* points to one byte; sbyte* are NUL-terminated 8-bit strings. Getters with
 * an out-buffer return the string length without the NUL and write string + NUL only when the
 * buffer is non-null. Unknown effect/variable/resource/index gives 0 / false (-1 for the
 * *IndexByName functions); a null in-string is "not found" (a null file or path counts as "").
 *
 * Effect classes: Sprite (2D): Alpha Numeric "1", Tint Color "1 1 1", Caption String "Hello",
 *   Blend mode Combo Normal|Additive|Multiply "Normal", Depth Numeric "0" (constant-locked);
 *   slot Texture (class Texture).  Camera (3D): Position X/Y/Z Numeric "0" (transform group
 *   "Transform"), Fov Numeric "60", Fog color Color "0 0 0"; slot Scene (class Scene3D).
 *   Blur (Post): Amount Numeric "0.5".  Resource classes: Texture, Scene3D (needs an additional
 *   path), Font.
 *
 * VALUE TEXTS (what Var_SetFXVarValue takes and the value getters read)
 *   Numbers are written and read with '.' as decimal point whatever the process locale
 *   (std::to_chars / std::from_chars); they are written shortest-round-trip: 1, 0.5, -2.25.
 *   Numeric constant: a number, e.g. "0.5". Text that is no number stores its numeric prefix, or 0.
 *   Color constant:   three numbers, e.g. "1 0.5 0". Var_StringToVector3 (and the setter) accept
 *                     any of ' ' ',' '(' ')' ';' between them and fail with fewer than three.
 *   String, Combo:    sent as "text" (in double quotes); stored without the quotes (text without
 *                     them is taken as is); a Combo value must be one of the combo's values.
 *   Numeric curve:
 *     CURVE;interp=Spline;min=0;max=1;func=Sine;op=Add;fmin=0;fmax=1;freq=1;asym=0.5;offset=0;
 *     const=0;smooth=0;seed=0;fftfreq=0;fftscale=1;fftbias=0;fftsmooth=1;keys=0:0,1.5:0.7
 *     (one line). Fields are split on ';', each name=value at the first '='; a missing field
 *     takes its default: interp=Linear min=0 max=1 func=Constant op=Add fmin=0 fmax=1 freq=1
 *     asym=0.5 offset=0 const=0 smooth=0 seed=0 fftfreq=0 fftscale=1 fftbias=0 fftsmooth=1, no
 *     keys. keys are time:value pairs separated by ',' (seconds from the effect's begin; sorted
 *     by time when stored). interp: Step|Linear|Spline; func: Constant|Quad|Triangle|Sawtooth|
 *     Inverse Sawtooth|Sine|Random|FFT; op: Add|Sub|Mult (unknown names give the default).
 *   Color curve: COLORCURVE;interp=Spline;keys=0:1 0 0,2.5:0 0 1   (keys time:r g b).
 *   A curve is stored in the canonical form above (all fields written). A curve for a
 *   constant-locked variable, or a curve of the other kind (COLORCURVE for a Numeric variable,
 *   CURVE for a Color one), is refused.
 *   Evaluation at t (seconds from the effect's begin):
 *     curve(t): no keys 0; before the first / after the last key that key's value; Step: the last
 *       key with time <= t; Linear; Spline: Catmull-Rom, end tangents by repeating the end key.
 *     function(t), p = fraction of (freq*t + offset): Constant const; Quad p < asym ? fmax : fmin;
 *       Triangle fmin->fmax over [0,asym), back to fmin over [asym,1); Sawtooth fmin+(fmax-fmin)*p;
 *       Inverse Sawtooth fmax-(fmax-fmin)*p; Sine fmin+(fmax-fmin)*(0.5+0.5*sin(2*pi*p));
 *       Random: a hash of (seed, n = floor(freq*t)) mapped to [fmin,fmax], blended linearly
 *       towards step n+1 when smooth; FFT: 0*fftscale + fftbias (no sound to analyse).
 *     final(t) = curve(t) op function(t). A numeric constant c gives final = curve = c, function 0.
 *     Var_EvaluateNumericCurve's szFunction / szOperation replace the stored function / operation
 *     (null or an unknown name keeps the stored one).
 *   Var_GetNumericCurveKeys fills times[i] and values[3i..3i+2] = value, min, max (the curve's
 *   min and max fields);
 *   Var_GetColorCurveKeys fills times[i] and values[3i..3i+2] = r, g, b.
 *
 * DEMO FILE (Demo_Save / Demo_Load): plain text, lines end with '\n'. First line the magic
 *   DEMOEDITOR-STANDIN 1
 * then one record per line, fields separated by a tab; in every field '\' is written "\\",
 * tab "\t", newline "\n", carriage return "\r". Numbers as in the value texts.
 *   PARAMS      length  winWidth  winHeight  fullscreen(0|1)  viewpX  viewpY  viewpWidth  viewpHeight
 *   SOUNDTRACK  file
 *   HIDDEN      layer  layer ...                     (hidden layers, ascending; may be none)
 *   RESOURCE    class  name  file  additionalPath    (one per resource, in demo order)
 *   EFFECT      class  name  begin  end  layer       (one per effect, in demo order)
 *   VAR         variableName  valueText              (values of the EFFECT above)
 *   SLOT        slotName  resourceName               (resource slots of the EFFECT above)
 * Loading replaces the whole demo; a missing record leaves its default. A file that cannot be
 * opened, lacks the magic or holds a line that is none of these records is refused and the
 * demo is left as it was.
 */

#include <algorithm>
#include <charconv>
#include <chrono>
#include <cmath>
#include <cstdint>
#include <cstdio>
#include <cstring>
#include <set>
#include <string>
#include <vector>

using sbyte = char;  // C# sbyte*: NUL-terminated 8-bit text
using cbool = int;   // C# bool return value / by-value argument
static_assert(sizeof(bool) == 1, "C# bool* points to one byte");

namespace {

enum Kind { NUMERIC, COLOR, STRING, COMBO };
const char* const kKindNames[] = { "Numeric", "Color", "String", "Combo" };
const char* const kInterps[] = { "Step", "Linear", "Spline" };
const char* const kFuncs[] = { "Constant", "Quad", "Triangle", "Sawtooth", "Inverse Sawtooth", "Sine", "Random", "FFT" };
const char* const kOps[] = { "Add", "Sub", "Mult" };
const char kMagic[] = "DEMOEDITOR-STANDIN 1";

struct VarDef { std::string name; Kind kind; std::string def; bool locked; std::string transform; std::vector<std::string> combo; };
struct SlotDef { std::string name, cls; };
struct FXClass { std::string name, group; std::vector<VarDef> vars; std::vector<SlotDef> slots; };

const std::vector<FXClass> kClasses = {
    { "Sprite", "2D",
      { { "Alpha", NUMERIC, "1", false, "", {} },
        { "Tint", COLOR, "1 1 1", false, "", {} },
        { "Caption", STRING, "Hello", false, "", {} },
        { "Blend mode", COMBO, "Normal", false, "", { "Normal", "Additive", "Multiply" } },
        { "Depth", NUMERIC, "0", true, "", {} } },
      { { "Texture", "Texture" } } },
    { "Camera", "3D",
      { { "Position X", NUMERIC, "0", false, "Transform", {} },
        { "Position Y", NUMERIC, "0", false, "Transform", {} },
        { "Position Z", NUMERIC, "0", false, "Transform", {} },
        { "Fov", NUMERIC, "60", false, "", {} },
        { "Fog color", COLOR, "0 0 0", false, "", {} } },
      { { "Scene", "Scene3D" } } },
    { "Blur", "Post", { { "Amount", NUMERIC, "0.5", false, "", {} } }, {} },
};
const std::vector<std::string> kResClasses = { "Texture", "Scene3D", "Font" };

struct Effect {
    const FXClass* cls = nullptr;
    std::string name;
    float begin = 0, end = 1;
    int layer = 0;
    std::vector<std::string> values, slots;
};
struct Resource { std::string cls, name, file, addpath; };
struct Params { float length = 60; int width = 800, height = 600; bool fullscreen = false; float vx = 0.5f, vy = 0.5f, vw = 1, vh = 1; };
struct Demo {
    std::vector<Effect> effects;
    std::vector<Resource> resources;
    std::set<int> hidden;
    Params params;
    std::string soundtrack;
};

Demo g_demo;
bool g_fxCopied = false;
Effect g_copiedFX;
int g_copiedVarKind = -1;
std::string g_copiedVar;

enum { STOPPED, TIMING, PAUSED } g_timer = STOPPED;
std::chrono::steady_clock::time_point g_timerStart;
float g_timerBase = 0;
int g_soundState = 0;  // 0 stopped, 1 playing, 2 paused
float g_soundPos = 0;
float g_aspect = 4.0f / 3.0f;
bool g_attached = true;

// ---- text helpers ----

int putString(const std::string& s, sbyte* out) {
    if (out) std::memcpy(out, s.c_str(), s.size() + 1);
    return (int)s.size();
}
template <class T> void put(T* p, T v) { if (p) *p = v; }

std::string fmt(float v) {
    char buf[64];
    return std::string(buf, std::to_chars(buf, buf + sizeof buf, v).ptr);
}
std::string fmt(int v) {
    char buf[16];
    return std::string(buf, std::to_chars(buf, buf + sizeof buf, v).ptr);
}
std::string fmt3(const float v[3]) { return fmt(v[0]) + " " + fmt(v[1]) + " " + fmt(v[2]); }

// Reads a number at the start of [b,e) (after blanks and an optional '+'); returns its end or null.
template <class T> const char* parseNum(const char* b, const char* e, T& v) {
    while (b < e && *b == ' ') ++b;
    if (b < e && *b == '+') ++b;
    auto r = std::from_chars(b, e, v);
    return r.ec == std::errc() ? r.ptr : nullptr;
}
float toFloat(const std::string& s) {
    float v = 0;
    return parseNum(s.data(), s.data() + s.size(), v) ? v : 0;
}
int toInt(const std::string& s) {
    int v = 0;
    return parseNum(s.data(), s.data() + s.size(), v) ? v : 0;
}
bool parseVec3(const std::string& s, float out[3]) {
    const char *p = s.data(), *e = p + s.size();
    auto sep = [](char c) { return c == ' ' || c == ',' || c == '(' || c == ')' || c == ';'; };
    float v[3];
    for (float& x : v) {
        while (p < e && sep(*p)) ++p;
        if (!(p = parseNum(p, e, x))) return false;
    }
    std::copy(v, v + 3, out);
    return true;
}
std::string trim(const std::string& s) {
    size_t b = s.find_first_not_of(' '), e = s.find_last_not_of(' ');
    return b == std::string::npos ? "" : s.substr(b, e - b + 1);
}
std::vector<std::string> split(const std::string& s, char sep) {
    std::vector<std::string> out;
    size_t b = 0, e;
    while ((e = s.find(sep, b)) != std::string::npos) { out.push_back(s.substr(b, e - b)); b = e + 1; }
    out.push_back(s.substr(b));
    return out;
}
template <size_t N> int lookup(const char* const (&names)[N], const std::string& s, int def) {
    for (size_t i = 0; i < N; ++i)
        if (s == names[i]) return (int)i;
    return def;
}
bool hasTag(const std::string& s, const char* tag) {
    size_t n = std::strlen(tag);
    return s.compare(0, n, tag) == 0 && (s.size() == n || s[n] == ';');
}

// ---- curves ----

struct Key { float t; float v[3]; };
struct Curve {
    bool color = false;
    int interp = 1, func = 0, op = 0;
    float min = 0, max = 1, fmin = 0, fmax = 1, freq = 1, asym = 0.5f, offset = 0, cst = 0;
    bool smooth = false;
    int seed = 0, fftfreq = 0, fftsmooth = 1;
    float fftscale = 1, fftbias = 0;
    std::vector<Key> keys;
};

// True when text is a CURVE or COLORCURVE; c then holds it.
bool parseCurve(const std::string& text, Curve& c) {
    c = Curve();
    if (hasTag(text, "CURVE")) c.color = false;
    else if (hasTag(text, "COLORCURVE")) c.color = true;
    else return false;
    std::vector<std::string> fields = split(text, ';');
    for (size_t i = 1; i < fields.size(); ++i) {
        size_t eq = fields[i].find('=');
        std::string n = trim(fields[i].substr(0, eq)), v = eq == std::string::npos ? "" : trim(fields[i].substr(eq + 1));
        if (n == "interp") c.interp = lookup(kInterps, v, 1);
        else if (n == "keys") {
            for (const std::string& item : split(v, ',')) {
                size_t colon = item.find(':');
                if (trim(item).empty()) continue;
                Key k = { toFloat(item.substr(0, colon)), { 0, 0, 0 } };
                std::string val = colon == std::string::npos ? "" : item.substr(colon + 1);
                if (c.color) parseVec3(val, k.v);
                else k.v[0] = toFloat(val);
                c.keys.push_back(k);
            }
            std::stable_sort(c.keys.begin(), c.keys.end(), [](const Key& a, const Key& b) { return a.t < b.t; });
        }
        else if (c.color) continue;
        else if (n == "func") c.func = lookup(kFuncs, v, 0);
        else if (n == "op") c.op = lookup(kOps, v, 0);
        else if (n == "min") c.min = toFloat(v);
        else if (n == "max") c.max = toFloat(v);
        else if (n == "fmin") c.fmin = toFloat(v);
        else if (n == "fmax") c.fmax = toFloat(v);
        else if (n == "freq") c.freq = toFloat(v);
        else if (n == "asym") c.asym = toFloat(v);
        else if (n == "offset") c.offset = toFloat(v);
        else if (n == "const") c.cst = toFloat(v);
        else if (n == "smooth") c.smooth = toInt(v) != 0;
        else if (n == "seed") c.seed = toInt(v);
        else if (n == "fftfreq") c.fftfreq = toInt(v);
        else if (n == "fftscale") c.fftscale = toFloat(v);
        else if (n == "fftbias") c.fftbias = toFloat(v);
        else if (n == "fftsmooth") c.fftsmooth = toInt(v);
    }
    return true;
}

std::string formatCurve(const Curve& c) {
    std::string s = c.color ? "COLORCURVE" : "CURVE";
    s += ";interp=" + std::string(kInterps[c.interp]);
    if (!c.color)
        s += ";min=" + fmt(c.min) + ";max=" + fmt(c.max) + ";func=" + kFuncs[c.func] + ";op=" + kOps[c.op] +
             ";fmin=" + fmt(c.fmin) + ";fmax=" + fmt(c.fmax) + ";freq=" + fmt(c.freq) + ";asym=" + fmt(c.asym) +
             ";offset=" + fmt(c.offset) + ";const=" + fmt(c.cst) + ";smooth=" + (c.smooth ? "1" : "0") +
             ";seed=" + fmt(c.seed) + ";fftfreq=" + fmt(c.fftfreq) + ";fftscale=" + fmt(c.fftscale) +
             ";fftbias=" + fmt(c.fftbias) + ";fftsmooth=" + fmt(c.fftsmooth);
    s += ";keys=";
    for (size_t i = 0; i < c.keys.size(); ++i)
        s += (i ? "," : "") + fmt(c.keys[i].t) + ":" + (c.color ? fmt3(c.keys[i].v) : fmt(c.keys[i].v[0]));
    return s;
}

float evalKeys(const std::vector<Key>& k, int interp, float t, int ch) {
    if (k.empty()) return 0;
    if (t < k.front().t) return k.front().v[ch];
    if (t >= k.back().t) return k.back().v[ch];
    size_t i = 0;
    while (k[i + 1].t <= t) ++i;  // now k[i].t <= t < k[i+1].t
    float p1 = k[i].v[ch], p2 = k[i + 1].v[ch], u = (t - k[i].t) / (k[i + 1].t - k[i].t);
    if (interp == 0) return p1;
    if (interp == 1) return p1 + (p2 - p1) * u;
    float p0 = k[i ? i - 1 : i].v[ch], p3 = k[i + 2 < k.size() ? i + 2 : i + 1].v[ch];
    return 0.5f * (2 * p1 + (p2 - p0) * u + (2 * p0 - 5 * p1 + 4 * p2 - p3) * u * u + (3 * p1 - p0 - 3 * p2 + p3) * u * u * u);
}

// Pseudo-random value in [0,1], a pure function of (seed, n); n is an integral float.
float random01(int seed, float n) {
    n += 0.0f;  // -0 -> +0
    uint32_t h;
    std::memcpy(&h, &n, sizeof h);
    h ^= (uint32_t)seed * 0x9E3779B9u;
    h ^= h >> 16; h *= 0x7FEB352Du; h ^= h >> 15; h *= 0x846CA68Bu; h ^= h >> 16;
    return (float)(h >> 8) / 16777215.0f;
}

float evalFunction(const Curve& c, int func, float t) {
    float ph = c.freq * t + c.offset, p = ph - std::floor(ph), a = std::clamp(c.asym, 0.0f, 1.0f), d = c.fmax - c.fmin;
    switch (func) {
    case 0: return c.cst;
    case 1: return p < a ? c.fmax : c.fmin;
    case 2: return p < a ? c.fmin + d * p / a : c.fmax - d * (p - a) / (1 - a);
    case 3: return c.fmin + d * p;
    case 4: return c.fmax - d * p;
    case 5: return c.fmin + d * (0.5f + 0.5f * std::sin(6.28318530718f * p));
    case 6: {
        float x = c.freq * t, n = std::floor(x), r = random01(c.seed, n);
        if (c.smooth) r += (random01(c.seed, n + 1) - r) * (x - n);
        return c.fmin + d * r;
    }
    default: return 0 * c.fftscale + c.fftbias;  // FFT: no spectrum here
    }
}

float combine(int op, float a, float b) { return op == 0 ? a + b : op == 1 ? a - b : a * b; }

// ---- demo lookups ----

Effect* fxAt(int i) { return i >= 0 && i < (int)g_demo.effects.size() ? &g_demo.effects[i] : nullptr; }
int fxIndex(const char* name) {
    for (size_t i = 0; name && i < g_demo.effects.size(); ++i)
        if (g_demo.effects[i].name == name) return (int)i;
    return -1;
}
Effect* fxNamed(const char* name) { return fxAt(fxIndex(name)); }
int resIndex(const char* name) {
    for (size_t i = 0; name && i < g_demo.resources.size(); ++i)
        if (g_demo.resources[i].name == name) return (int)i;
    return -1;
}
Resource* resAt(int i) { return i >= 0 && i < (int)g_demo.resources.size() ? &g_demo.resources[i] : nullptr; }
const FXClass* classNamed(const char* name) {
    for (const FXClass& c : kClasses)
        if (name && c.name == name) return &c;
    return nullptr;
}
bool isResClass(const char* name) { return name && std::find(kResClasses.begin(), kResClasses.end(), name) != kResClasses.end(); }
bool canOpen(const std::string& file) {
    FILE* f = std::fopen(file.c_str(), "rb");
    if (f) std::fclose(f);
    return f != nullptr;
}
bool reloadable(const Resource& r) { return r.file.empty() || canOpen(r.file); }

// A variable of an effect (def null when effect or index is unknown).
struct Var { const VarDef* def = nullptr; std::string* value = nullptr; };
Var var(const char* effect, int i) {
    Effect* e = fxNamed(effect);
    if (!e || i < 0 || i >= (int)e->cls->vars.size()) return {};
    return { &e->cls->vars[i], &e->values[i] };
}
// A resource slot of an effect (def null when effect or index is unknown).
struct Slot { const SlotDef* def = nullptr; std::string* value = nullptr; };
Slot slot(const char* effect, int i) {
    Effect* e = fxNamed(effect);
    if (!e || i < 0 || i >= (int)e->cls->slots.size()) return {};
    return { &e->cls->slots[i], &e->slots[i] };
}
bool isCurve(const VarDef& d, const std::string& value) {
    return (d.kind == NUMERIC && hasTag(value, "CURVE")) || (d.kind == COLOR && hasTag(value, "COLORCURVE"));
}
bool isResourceOf(const std::string& name, const std::string& cls) {
    int i = resIndex(name.c_str());
    return i >= 0 && g_demo.resources[i].cls == cls;
}

bool setValue(const VarDef& d, std::string& value, const std::string& text) {
    Curve c;
    if (parseCurve(text, c)) {
        if (d.locked || (d.kind != NUMERIC && d.kind != COLOR) || c.color != (d.kind == COLOR)) return false;
        value = formatCurve(c);
        return true;
    }
    if (d.kind == NUMERIC) { value = fmt(toFloat(text)); return true; }
    if (d.kind == COLOR) {
        float v[3];
        if (!parseVec3(text, v)) return false;
        value = fmt3(v);
        return true;
    }
    std::string s = text.size() >= 2 && text.front() == '"' && text.back() == '"' ? text.substr(1, text.size() - 2) : text;
    if (d.kind == COMBO && std::find(d.combo.begin(), d.combo.end(), s) == d.combo.end()) return false;
    value = s;
    return true;
}

// Parses the variable's curve when it is one of kind `color`; false otherwise.
bool curveOf(sbyte* szEffect, int nVar, bool color, Curve& c) {
    Var v = var(szEffect, nVar);
    return v.def && isCurve(*v.def, *v.value) && parseCurve(*v.value, c) && c.color == color;
}

// Numeric variable at t: final, curve and function values; func/op < 0 use the stored ones.
void evalNumeric(const std::string& value, float t, int func, int op, float& fin, float& cur, float& fn) {
    Curve c;
    if (!parseCurve(value, c) || c.color) { fin = cur = toFloat(value); fn = 0; return; }
    cur = evalKeys(c.keys, c.interp, t, 0);
    fn = evalFunction(c, func < 0 ? c.func : func, t);
    fin = combine(op < 0 ? c.op : op, cur, fn);
}
// Color variable at t; false when the constant cannot be read.
bool evalColor(const std::string& value, float t, float rgb[3]) {
    Curve c;
    if (!parseCurve(value, c) || !c.color) return parseVec3(value, rgb);
    for (int ch = 0; ch < 3; ++ch) rgb[ch] = evalKeys(c.keys, c.interp, t, ch);
    return true;
}

// ---- file ----

std::string escape(const std::string& s) {
    std::string o;
    for (char ch : s) {
        if (ch == '\\') o += "\\\\";
        else if (ch == '\t') o += "\\t";
        else if (ch == '\n') o += "\\n";
        else if (ch == '\r') o += "\\r";
        else o += ch;
    }
    return o;
}
std::string unescape(const std::string& s) {
    std::string o;
    for (size_t i = 0; i < s.size(); ++i) {
        char n = i + 1 < s.size() ? s[i + 1] : 0;
        if (s[i] == '\\' && (n == '\\' || n == 't' || n == 'n' || n == 'r')) {
            o += n == 't' ? '\t' : n == 'n' ? '\n' : n == 'r' ? '\r' : '\\';
            ++i;
        } else o += s[i];
    }
    return o;
}
std::string record(std::initializer_list<std::string> fields) {
    std::string s;
    for (const std::string& f : fields) s += (s.empty() ? "" : "\t") + escape(f);
    return s + "\n";
}

std::string saveText(const Demo& d) {
    const Params& p = d.params;
    std::string s = std::string(kMagic) + "\n";
    s += record({ "PARAMS", fmt(p.length), fmt(p.width), fmt(p.height), p.fullscreen ? "1" : "0", fmt(p.vx), fmt(p.vy), fmt(p.vw), fmt(p.vh) });
    s += record({ "SOUNDTRACK", d.soundtrack });
    s += "HIDDEN";
    for (int l : d.hidden) s += "\t" + fmt(l);
    s += "\n";
    for (const Resource& r : d.resources) s += record({ "RESOURCE", r.cls, r.name, r.file, r.addpath });
    for (const Effect& e : d.effects) {
        s += record({ "EFFECT", e.cls->name, e.name, fmt(e.begin), fmt(e.end), fmt(e.layer) });
        for (size_t i = 0; i < e.values.size(); ++i) s += record({ "VAR", e.cls->vars[i].name, e.values[i] });
        for (size_t i = 0; i < e.slots.size(); ++i) s += record({ "SLOT", e.cls->slots[i].name, e.slots[i] });
    }
    return s;
}

bool loadText(const std::string& text, Demo& d) {
    std::vector<std::string> lines = split(text, '\n');
    for (std::string& l : lines)
        if (!l.empty() && l.back() == '\r') l.pop_back();
    if (lines[0] != kMagic) return false;
    for (size_t li = 1; li < lines.size(); ++li) {
        if (lines[li].empty()) continue;
        std::vector<std::string> f = split(lines[li], '\t');
        for (std::string& x : f) x = unescape(x);
        const std::string& r = f[0];
        Effect* e = d.effects.empty() ? nullptr : &d.effects.back();
        if (r == "PARAMS" && f.size() == 9) {
            d.params = { toFloat(f[1]), toInt(f[2]), toInt(f[3]), toInt(f[4]) != 0, toFloat(f[5]), toFloat(f[6]), toFloat(f[7]), toFloat(f[8]) };
        } else if (r == "SOUNDTRACK" && f.size() == 2) {
            d.soundtrack = f[1];
        } else if (r == "HIDDEN") {
            for (size_t i = 1; i < f.size(); ++i) d.hidden.insert(toInt(f[i]));
        } else if (r == "RESOURCE" && f.size() == 5) {
            d.resources.push_back({ f[1], f[2], f[3], f[4] });
        } else if (r == "EFFECT" && f.size() == 6 && classNamed(f[1].c_str())) {
            Effect n;
            n.cls = classNamed(f[1].c_str());
            n.name = f[2];
            n.begin = toFloat(f[3]);
            n.end = toFloat(f[4]);
            n.layer = toInt(f[5]);
            for (const VarDef& v : n.cls->vars) n.values.push_back(v.def);
            n.slots.resize(n.cls->slots.size());
            d.effects.push_back(n);
        } else if (r == "VAR" && f.size() == 3 && e) {
            auto& vars = e->cls->vars;
            auto it = std::find_if(vars.begin(), vars.end(), [&](const VarDef& v) { return v.name == f[1]; });
            if (it == vars.end()) return false;
            e->values[it - vars.begin()] = f[2];
        } else if (r == "SLOT" && f.size() == 3 && e) {
            auto& slots = e->cls->slots;
            auto it = std::find_if(slots.begin(), slots.end(), [&](const SlotDef& s) { return s.name == f[1]; });
            if (it == slots.end()) return false;
            e->slots[it - slots.begin()] = f[2];
        } else {
            return false;
        }
    }
    return true;
}

}  // namespace

extern "C" {

// ---- system and rendering (nothing is drawn) ----

cbool ZALRABEX_Dll_InitSystem(cbool) { return 1; }
// Ending the system drops the demo, the copy buffers and the timer
cbool ZALRABEX_Dll_CloseSystem()
{
    g_demo = Demo();
    g_fxCopied = false;
    g_copiedVarKind = -1;
    g_timer = STOPPED;
    g_timerBase = 0;
    return 1;
}
cbool ZALRABEX_Dll_SetDeviceAspect(float fAspect) { g_aspect = fAspect; return 1; }
cbool ZALRABEX_RC_Create(int, cbool) { return 1; }
cbool ZALRABEX_RC_Destroy() { return 1; }
cbool ZALRABEX_RC_FBOSupported() { return 1; }
cbool ZALRABEX_RC_UseFBO(int nWidth, int nHeight) { return nWidth > 0 && nHeight > 0; }
cbool ZALRABEX_Demo_Render(float) { return 1; }
cbool ZALRABEX_Demo_FullRender(int, int, int, float, sbyte*, int) { return 1; }
cbool ZALRABEX_Demo_IsAttached() { return g_attached; }
cbool ZALRABEX_Demo_ToggleAttach(int) { g_attached = !g_attached; return 1; }

cbool ZALRABEX_Demo_WindowToNormalizedViewport(int nX, int nY, float* fX, float* fY) {
    const Params& p = g_demo.params;
    float x = ((float)nX / p.width - (p.vx - p.vw / 2)) / p.vw;
    float y = ((float)nY / p.height - (p.vy - p.vh / 2)) / p.vh;
    put(fX, x);
    put(fY, y);
    return x >= 0 && x <= 1 && y >= 0 && y <= 1;
}

// ---- timer (real clock) and sound (no device) ----

float ZALRABEX_Timer_Seconds() {
    if (g_timer == TIMING) return g_timerBase + std::chrono::duration<float>(std::chrono::steady_clock::now() - g_timerStart).count();
    return g_timer == PAUSED ? g_timerBase : 0;
}
cbool ZALRABEX_Timer_Start(float fTime) {
    g_timer = TIMING;
    g_timerBase = fTime;
    g_timerStart = std::chrono::steady_clock::now();
    return 1;
}
cbool ZALRABEX_Timer_Pause() {
    if (g_timer != TIMING) return 0;
    g_timerBase = ZALRABEX_Timer_Seconds();
    g_timer = PAUSED;
    return 1;
}
cbool ZALRABEX_Timer_Resume() {
    if (g_timer != PAUSED) return 0;
    g_timer = TIMING;
    g_timerStart = std::chrono::steady_clock::now();
    return 1;
}
cbool ZALRABEX_Timer_Stop() { g_timer = STOPPED; g_timerBase = 0; return 1; }
cbool ZALRABEX_Timer_IsStopped() { return g_timer == STOPPED; }
cbool ZALRABEX_Timer_IsPaused() { return g_timer == PAUSED; }
cbool ZALRABEX_Timer_IsTiming() { return g_timer == TIMING; }

cbool ZALRABEX_Sound_Play() { g_soundState = 1; return 1; }
cbool ZALRABEX_Sound_Stop() { g_soundState = 0; g_soundPos = 0; return 1; }
cbool ZALRABEX_Sound_Pause() { g_soundState = 2; return 1; }
cbool ZALRABEX_Sound_Resume() { g_soundState = 1; return 1; }
cbool ZALRABEX_Sound_SetPlayPos(float fTime) { g_soundPos = fTime; return 1; }

// ---- demo ----

cbool ZALRABEX_Demo_Free() { g_demo = Demo(); return 1; }

cbool ZALRABEX_Demo_Reload() {
    bool ok = true;
    for (const Resource& r : g_demo.resources) ok = reloadable(r) && ok;
    return ok;
}

cbool ZALRABEX_Demo_Save(sbyte* szFile) {
    FILE* f = szFile ? std::fopen(szFile, "wb") : nullptr;
    if (!f) return 0;
    std::string s = saveText(g_demo);
    bool ok = std::fwrite(s.data(), 1, s.size(), f) == s.size();
    return std::fclose(f) == 0 && ok;
}

cbool ZALRABEX_Demo_Load(sbyte* szDemo) {
    FILE* f = szDemo ? std::fopen(szDemo, "rb") : nullptr;
    if (!f) return 0;
    std::string text;
    char buf[4096];
    for (size_t n; (n = std::fread(buf, 1, sizeof buf, f)) > 0;) text.append(buf, n);
    std::fclose(f);
    Demo d;
    if (!loadText(text, d)) return 0;
    g_demo = d;
    return 1;
}

cbool ZALRABEX_Demo_SetParameters(float fLength, int nWinWidth, int nWinHeight, int nFullscreen, float fViewpX, float fViewpY, float fViewpWidth, float fViewpHeight) {
    g_demo.params = { fLength, nWinWidth, nWinHeight, nFullscreen != 0, fViewpX, fViewpY, fViewpWidth, fViewpHeight };
    return 1;
}
cbool ZALRABEX_Demo_GetParameters(float* pfLength, int* pnWinWidth, int* pnWinHeight, bool* pbFullscreen, float* pfViewpX, float* pfViewpY, float* pfViewpWidth, float* pfViewpHeight) {
    const Params& p = g_demo.params;
    put(pfLength, p.length);
    put(pnWinWidth, p.width);
    put(pnWinHeight, p.height);
    put(pbFullscreen, p.fullscreen);
    put(pfViewpX, p.vx);
    put(pfViewpY, p.vy);
    put(pfViewpWidth, p.vw);
    put(pfViewpHeight, p.vh);
    return 1;
}

int ZALRABEX_Demo_GetSoundtrack(sbyte* pszOut) { return putString(g_demo.soundtrack, pszOut); }
cbool ZALRABEX_Demo_SetSoundtrack(sbyte* szSoundtrack) { g_demo.soundtrack = szSoundtrack ? szSoundtrack : ""; return 1; }

void ZALRABEX_Demo_ShowLayer(int nLayer, cbool bShow) {
    if (bShow) g_demo.hidden.erase(nLayer);
    else g_demo.hidden.insert(nLayer);
}
int ZALRABEX_Demo_GetHiddenLayerCount() { return (int)g_demo.hidden.size(); }
int ZALRABEX_Demo_GetHiddenLayer(int i) {
    if (i < 0 || i >= (int)g_demo.hidden.size()) return 0;
    return *std::next(g_demo.hidden.begin(), i);
}

// ---- effect catalogue and demo effects ----

int ZALRABEX_FX_GetSystemFXCount() { return (int)kClasses.size(); }
int ZALRABEX_FX_GetSystemFXName(int i, sbyte* pszOut) { return i >= 0 && i < (int)kClasses.size() ? putString(kClasses[i].name, pszOut) : 0; }
int ZALRABEX_FX_GetSystemFXGroup(int i, sbyte* pszOut) { return i >= 0 && i < (int)kClasses.size() ? putString(kClasses[i].group, pszOut) : 0; }

cbool ZALRABEX_FX_AddDemoFX(sbyte* szClassName, sbyte* szName) {
    const FXClass* c = classNamed(szClassName);
    if (!c || !szName || !*szName || fxIndex(szName) >= 0) return 0;
    Effect e;
    e.cls = c;
    e.name = szName;
    for (const VarDef& v : c->vars) e.values.push_back(v.def);
    e.slots.resize(c->slots.size());
    g_demo.effects.push_back(e);
    return 1;
}

int ZALRABEX_FX_GetDemoFXCount() { return (int)g_demo.effects.size(); }
int ZALRABEX_FX_GetDemoFXName(int i, sbyte* pszOut) { Effect* e = fxAt(i); return e ? putString(e->name, pszOut) : 0; }
int ZALRABEX_FX_GetDemoFXClass(int i, sbyte* pszOut) { Effect* e = fxAt(i); return e ? putString(e->cls->name, pszOut) : 0; }
int ZALRABEX_FX_GetDemoFXIndexByName(sbyte* szEffect) { return fxIndex(szEffect); }

cbool ZALRABEX_FX_GetDemoFXParameters(int i, float* pfBegin, float* pfEnd, int* pnLayer) {
    Effect* e = fxAt(i);
    if (!e) return 0;
    put(pfBegin, e->begin);
    put(pfEnd, e->end);
    put(pnLayer, e->layer);
    return 1;
}
cbool ZALRABEX_FX_SetDemoFXParameters(int i, float fBegin, float fEnd, int nLayer) {
    Effect* e = fxAt(i);
    if (!e) return 0;
    e->begin = fBegin;
    e->end = fEnd;
    e->layer = nLayer;
    return 1;
}
cbool ZALRABEX_FX_DemoFXLeftScale(int i, float fBegin) { Effect* e = fxAt(i); if (e) e->begin = fBegin; return e != nullptr; }
cbool ZALRABEX_FX_DemoFXRightScale(int i, float fEnd) { Effect* e = fxAt(i); if (e) e->end = fEnd; return e != nullptr; }

cbool ZALRABEX_FX_DemoFXRemove(sbyte* szEffect) {
    int i = fxIndex(szEffect);
    if (i < 0) return 0;
    g_demo.effects.erase(g_demo.effects.begin() + i);
    return 1;
}
cbool ZALRABEX_FX_DemoFXRename(int i, sbyte* szNewName) {
    Effect* e = fxAt(i);
    if (!e || !szNewName || !*szNewName) return 0;
    int other = fxIndex(szNewName);
    if (other >= 0 && other != i) return 0;
    e->name = szNewName;
    return 1;
}
cbool ZALRABEX_FX_DemoFXReload(int i) { return fxAt(i) != nullptr; }

cbool ZALRABEX_FX_DemoFXCopy(int i) {
    Effect* e = fxAt(i);
    if (!e) return 0;
    g_copiedFX = *e;
    g_fxCopied = true;
    return 1;
}
cbool ZALRABEX_FX_DemoFXPasteAvailable() { return g_fxCopied; }
cbool ZALRABEX_FX_GetCopiedFXParameters(float* fBegin, float* fEnd, int* nLayer) {
    if (!g_fxCopied) return 0;
    put(fBegin, g_copiedFX.begin);
    put(fEnd, g_copiedFX.end);
    put(nLayer, g_copiedFX.layer);
    return 1;
}
int ZALRABEX_FX_GetCopiedFXName(sbyte* pszOut) { return putString(g_fxCopied ? g_copiedFX.name : "", pszOut); }
cbool ZALRABEX_FX_DemoFXPaste(sbyte* newFXName, float fTime, int nLayer) {
    if (!g_fxCopied || !newFXName || !*newFXName || fxIndex(newFXName) >= 0) return 0;
    Effect e = g_copiedFX;
    e.name = newFXName;
    e.begin = fTime;
    e.end = fTime + (g_copiedFX.end - g_copiedFX.begin);
    e.layer = nLayer;
    for (size_t i = 0; i < e.slots.size(); ++i)  // resources removed since the copy
        if (!isResourceOf(e.slots[i], e.cls->slots[i].cls)) e.slots[i].clear();
    g_demo.effects.push_back(e);
    return 1;
}

// ---- effect variables ----

int ZALRABEX_Var_GetFXVarCount(sbyte* szEffect) { Effect* e = fxNamed(szEffect); return e ? (int)e->cls->vars.size() : 0; }
int ZALRABEX_Var_GetFXVarIndexByName(sbyte* szEffect, sbyte* szName) {
    Effect* e = fxNamed(szEffect);
    for (size_t i = 0; e && szName && i < e->cls->vars.size(); ++i)
        if (e->cls->vars[i].name == szName) return (int)i;
    return -1;
}
int ZALRABEX_Var_GetFXVarName(sbyte* szEffect, int i, sbyte* pszOut) { Var v = var(szEffect, i); return v.def ? putString(v.def->name, pszOut) : 0; }
int ZALRABEX_Var_GetFXVarClassName(sbyte* szEffect, int i, sbyte* pszOut) { Var v = var(szEffect, i); return v.def ? putString(kKindNames[v.def->kind], pszOut) : 0; }
int ZALRABEX_Var_GetFXVarAddTransformGroup(sbyte* szEffect, int i, sbyte* pszOut) { Var v = var(szEffect, i); return putString(v.def ? v.def->transform : "", pszOut); }
cbool ZALRABEX_Var_IsFXVarConstantLocked(sbyte* szEffect, int i) { Var v = var(szEffect, i); return v.def && v.def->locked; }
cbool ZALRABEX_Var_IsFXVarConstant(sbyte* szEffect, int i) { Var v = var(szEffect, i); return v.def && !isCurve(*v.def, *v.value); }

cbool ZALRABEX_Var_SetFXVarValue(sbyte* szEffect, int nVar, sbyte* szValue) {
    Var v = var(szEffect, nVar);
    return v.def && szValue && setValue(*v.def, *v.value, szValue);
}

cbool ZALRABEX_Var_GetNumericVarConstant(sbyte* szEffect, int nVarIndex, float* pfValueOut) {
    Var v = var(szEffect, nVarIndex);
    if (!v.def || v.def->kind != NUMERIC || isCurve(*v.def, *v.value)) return 0;
    put(pfValueOut, toFloat(*v.value));
    return 1;
}
cbool ZALRABEX_Var_GetColorVarConstant(sbyte* szEffect, int nVarIndex, float* r, float* g, float* b) {
    Var v = var(szEffect, nVarIndex);
    float rgb[3];
    if (!v.def || v.def->kind != COLOR || isCurve(*v.def, *v.value) || !parseVec3(*v.value, rgb)) return 0;
    put(r, rgb[0]);
    put(g, rgb[1]);
    put(b, rgb[2]);
    return 1;
}

cbool ZALRABEX_Var_StringToVector3(sbyte* szString, float* x, float* y, float* z) {
    float v[3];
    if (!szString || !parseVec3(szString, v)) return 0;
    put(x, v[0]);
    put(y, v[1]);
    put(z, v[2]);
    return 1;
}

int ZALRABEX_Var_GetNumericCurveKeys(sbyte* szEffect, int nVarIndex, float* pfTimesOut, float* pfValuesOut) {
    Curve c;
    if (!curveOf(szEffect, nVarIndex, false, c)) return 0;
    for (size_t i = 0; i < c.keys.size(); ++i) {
        if (pfTimesOut) pfTimesOut[i] = c.keys[i].t;
        if (pfValuesOut) { pfValuesOut[3 * i] = c.keys[i].v[0]; pfValuesOut[3 * i + 1] = c.min; pfValuesOut[3 * i + 2] = c.max; }
    }
    return (int)c.keys.size();
}
int ZALRABEX_Var_GetColorCurveKeys(sbyte* szEffect, int nVarIndex, float* pfTimesOut, float* pfValuesOut) {
    Curve c;
    if (!curveOf(szEffect, nVarIndex, true, c)) return 0;
    for (size_t i = 0; i < c.keys.size(); ++i) {
        if (pfTimesOut) pfTimesOut[i] = c.keys[i].t;
        if (pfValuesOut) std::copy(c.keys[i].v, c.keys[i].v + 3, pfValuesOut + 3 * i);
    }
    return (int)c.keys.size();
}
int ZALRABEX_Var_GetCurveInterpolation(sbyte* szEffect, int nVarIndex, sbyte* pszInterpolationOut) {
    Curve c;
    bool ok = curveOf(szEffect, nVarIndex, false, c) || curveOf(szEffect, nVarIndex, true, c);
    return putString(ok ? kInterps[c.interp] : "", pszInterpolationOut);
}
int ZALRABEX_Var_GetNumericCurveFunctionName(sbyte* szEffect, int nVarIndex, sbyte* pszOut) {
    Curve c;
    return putString(curveOf(szEffect, nVarIndex, false, c) ? kFuncs[c.func] : "", pszOut);
}
int ZALRABEX_Var_GetNumericCurveFunctionOperation(sbyte* szEffect, int nVarIndex, sbyte* pszOut) {
    Curve c;
    return putString(curveOf(szEffect, nVarIndex, false, c) ? kOps[c.op] : "", pszOut);
}
cbool ZALRABEX_Var_GetNumericCurveFunctionInfo(sbyte* szEffect, int nVarIndex, float* pfFuncMin, float* pfFuncMax, float* pfFuncFrequency, float* pfFuncAssimetry, float* pfFuncOffset, float* pfFuncConstantValue, bool* pbFuncRandomSmooth, int* pnFuncRandomSeed, int* pnFuncFFTFreq, float* pfFuncFFTScale, float* pfFuncFFTBias, int* pnFuncFFTSmoothSamples) {
    Curve c;
    if (!curveOf(szEffect, nVarIndex, false, c)) return 0;
    put(pfFuncMin, c.fmin);
    put(pfFuncMax, c.fmax);
    put(pfFuncFrequency, c.freq);
    put(pfFuncAssimetry, c.asym);
    put(pfFuncOffset, c.offset);
    put(pfFuncConstantValue, c.cst);
    put(pbFuncRandomSmooth, c.smooth);
    put(pnFuncRandomSeed, c.seed);
    put(pnFuncFFTFreq, c.fftfreq);
    put(pfFuncFFTScale, c.fftscale);
    put(pfFuncFFTBias, c.fftbias);
    put(pnFuncFFTSmoothSamples, c.fftsmooth);
    return 1;
}

int ZALRABEX_Var_GetComboValueCount(sbyte* szEffect, int nVar) { Var v = var(szEffect, nVar); return v.def ? (int)v.def->combo.size() : 0; }
int ZALRABEX_Var_GetComboValue(sbyte* szEffect, int nVar, int nComboIndex, sbyte* pszOut) {
    Var v = var(szEffect, nVar);
    if (!v.def || nComboIndex < 0 || nComboIndex >= (int)v.def->combo.size()) return 0;
    return putString(v.def->combo[nComboIndex], pszOut);
}

cbool ZALRABEX_Var_EvaluateNumericCurve(sbyte* szEffect, int nVar, float* pfFinalValues, float* pfCurveValues, float* pfFunctionValues, int nValues, float fTimeBegin, float fTimeEnd, sbyte* szFunction, sbyte* szOperation) {
    Var v = var(szEffect, nVar);
    if (!v.def || v.def->kind != NUMERIC) return 0;
    int func = szFunction ? lookup(kFuncs, szFunction, -1) : -1, op = szOperation ? lookup(kOps, szOperation, -1) : -1;
    for (int i = 0; i < nValues; ++i) {
        float t = nValues == 1 ? fTimeBegin : fTimeBegin + (fTimeEnd - fTimeBegin) * i / (nValues - 1), fin, cur, fn;
        evalNumeric(*v.value, t, func, op, fin, cur, fn);
        if (pfFinalValues) pfFinalValues[i] = fin;
        if (pfCurveValues) pfCurveValues[i] = cur;
        if (pfFunctionValues) pfFunctionValues[i] = fn;
    }
    return 1;
}
cbool ZALRABEX_Var_EvaluateColorCurve(sbyte* szEffect, int nVar, float* pfValues, int nValues, float fTimeBegin, float fTimeEnd) {
    Var v = var(szEffect, nVar);
    if (!v.def || v.def->kind != COLOR) return 0;
    for (int i = 0; i < nValues; ++i) {
        float t = nValues == 1 ? fTimeBegin : fTimeBegin + (fTimeEnd - fTimeBegin) * i / (nValues - 1), rgb[3] = { 0, 0, 0 };
        evalColor(*v.value, t, rgb);
        if (pfValues) std::copy(rgb, rgb + 3, pfValues + 3 * i);
    }
    return 1;
}
int ZALRABEX_Var_EvaluateFXVarAsString(sbyte* szEffect, int i, float fFXTime, sbyte* pszOut) {
    Var v = var(szEffect, i);
    if (!v.def) return 0;
    if (v.def->kind == NUMERIC) {
        float fin, cur, fn;
        evalNumeric(*v.value, fFXTime, -1, -1, fin, cur, fn);
        return putString(fmt(fin), pszOut);
    }
    if (v.def->kind == COLOR) {
        float rgb[3] = { 0, 0, 0 };
        evalColor(*v.value, fFXTime, rgb);
        return putString(fmt3(rgb), pszOut);
    }
    return putString(*v.value, pszOut);
}

cbool ZALRABEX_Var_FXVarCopy(sbyte* szEffect, int nVar) {
    Var v = var(szEffect, nVar);
    if (!v.def || (v.def->kind != NUMERIC && v.def->kind != COLOR)) return 0;
    g_copiedVarKind = v.def->kind;
    g_copiedVar = *v.value;
    return 1;
}
cbool ZALRABEX_Var_NumericVarPasteAvailable() { return g_copiedVarKind == NUMERIC; }
cbool ZALRABEX_Var_ColorVarPasteAvailable() { return g_copiedVarKind == COLOR; }
cbool ZALRABEX_Var_FXVarPaste(sbyte* szEffectTarget, int nVarTarget) {
    Var v = var(szEffectTarget, nVarTarget);
    return v.def && (int)v.def->kind == g_copiedVarKind && setValue(*v.def, *v.value, g_copiedVar);
}

// ---- resources ----

int ZALRABEX_Res_GetSystemResourceCount() { return (int)kResClasses.size(); }
int ZALRABEX_Res_GetSystemResName(int i, sbyte* pszOut) { return i >= 0 && i < (int)kResClasses.size() ? putString(kResClasses[i], pszOut) : 0; }
cbool ZALRABEX_Res_NeedsAdditionalPath(sbyte* szClassName) { return szClassName && std::strcmp(szClassName, "Scene3D") == 0; }

cbool ZALRABEX_Res_AddDemoResource(sbyte* szClassName, sbyte* szName, sbyte* szFile, sbyte* szAddPath) {
    if (!isResClass(szClassName) || !szName || !*szName || resIndex(szName) >= 0) return 0;
    g_demo.resources.push_back({ szClassName, szName, szFile ? szFile : "", szAddPath ? szAddPath : "" });
    return 1;
}
int ZALRABEX_Res_GetDemoResourceCount() { return (int)g_demo.resources.size(); }
int ZALRABEX_Res_GetDemoResourceIndexByName(sbyte* szResource) { return resIndex(szResource); }
int ZALRABEX_Res_GetDemoResourceName(int i, sbyte* pszOut) { Resource* r = resAt(i); return r ? putString(r->name, pszOut) : 0; }
int ZALRABEX_Res_GetDemoResourceClassName(int i, sbyte* pszOut) { Resource* r = resAt(i); return r ? putString(r->cls, pszOut) : 0; }
int ZALRABEX_Res_GetDemoResourceFile(int i, sbyte* pszOut) { Resource* r = resAt(i); return r ? putString(r->file, pszOut) : 0; }
int ZALRABEX_Res_GetDemoResourceAddPath(int i, sbyte* pszOut) { Resource* r = resAt(i); return r ? putString(r->addpath, pszOut) : 0; }

cbool ZALRABEX_Res_ConfigDemoResource(int i, sbyte* szName, sbyte* szFile, sbyte* szAddPath) {
    Resource* r = resAt(i);
    if (!r || !szName || !*szName) return 0;
    int other = resIndex(szName);
    if (other >= 0 && other != i) return 0;
    for (Effect& e : g_demo.effects)
        for (std::string& s : e.slots)
            if (s == r->name) s = szName;
    r->name = szName;
    r->file = szFile ? szFile : "";
    r->addpath = szAddPath ? szAddPath : "";
    return 1;
}
cbool ZALRABEX_Res_ChangeDemoResourceFileAndPath(int i, sbyte* szFile, sbyte* szAddPath) {
    Resource* r = resAt(i);
    if (!r) return 0;
    r->file = szFile ? szFile : "";
    r->addpath = szAddPath ? szAddPath : "";
    return 1;
}
cbool ZALRABEX_Res_RemoveDemoResource(int i, cbool) {
    Resource* r = resAt(i);
    if (!r) return 0;
    for (Effect& e : g_demo.effects)
        for (std::string& s : e.slots)
            if (s == r->name) s.clear();
    g_demo.resources.erase(g_demo.resources.begin() + i);
    return 1;
}
cbool ZALRABEX_Res_ReloadDemoResource(int i) { Resource* r = resAt(i); return r && reloadable(*r); }

int ZALRABEX_Res_GetFXResourceCount(sbyte* szEffect) { Effect* e = fxNamed(szEffect); return e ? (int)e->cls->slots.size() : 0; }
int ZALRABEX_Res_GetFXResourceIndexByName(sbyte* szEffect, sbyte* szResource) {
    Effect* e = fxNamed(szEffect);
    for (size_t i = 0; e && szResource && i < e->cls->slots.size(); ++i)
        if (e->cls->slots[i].name == szResource) return (int)i;
    return -1;
}
int ZALRABEX_Res_GetFXResourceName(sbyte* szEffect, int i, sbyte* pszOut) { Slot s = slot(szEffect, i); return s.def ? putString(s.def->name, pszOut) : 0; }
int ZALRABEX_Res_GetFXResourceClassName(sbyte* szEffect, int i, sbyte* pszOut) { Slot s = slot(szEffect, i); return s.def ? putString(s.def->cls, pszOut) : 0; }
int ZALRABEX_Res_GetFXResourceValue(sbyte* szEffect, int i, sbyte* pszOut) { Slot s = slot(szEffect, i); return s.def ? putString(*s.value, pszOut) : 0; }
cbool ZALRABEX_Res_SetFXResourceValue(sbyte* szEffect, int i, sbyte* szValue) {
    Slot s = slot(szEffect, i);
    if (!s.def || !szValue || (*szValue && !isResourceOf(szValue, s.def->cls))) return 0;
    *s.value = szValue;
    return 1;
}

}  // extern "C"
