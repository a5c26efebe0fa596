/*
 * Stand-in for Windows' user32.dll under Mono, built as libuser32.so beside pimnote.exe.
 * Mono sends SendMessage to its own library, which only prints the call. This one takes hWnd to
 * System.Windows.Forms.Control.FromHandle through Mono's embedding API and does what Windows does
 * for the two edit-box messages PimNote sends:
 *   EM_REPLACESEL     the selection becomes the text in lParam (SelectedText)
 *   EM_HIDESELECTION  HideSelection = (wParam != 0)
 * Any other message (the cue banner 0x1501 among them) does nothing and returns 0.
 */
#include <stdint.h>
#include <stddef.h>

typedef struct _MonoObject MonoObject;
typedef struct _MonoClass MonoClass;
typedef struct _MonoImage MonoImage;
typedef struct _MonoMethod MonoMethod;

/* exported by the mono executable that loads this library */
extern MonoImage *mono_image_loaded(const char *name);
extern MonoClass *mono_class_from_name(MonoImage *image, const char *name_space, const char *name);
extern MonoMethod *mono_class_get_method_from_name(MonoClass *klass, const char *name, int param_count);
extern MonoObject *mono_runtime_invoke(MonoMethod *method, void *obj, void **params, MonoObject **exc);
extern MonoObject *mono_string_from_utf16(uint16_t *data);
extern MonoClass *mono_object_get_class(MonoObject *obj);
extern MonoClass *mono_class_get_parent(MonoClass *klass);
extern int mono_class_is_subclass_of(MonoClass *klass, MonoClass *klassc, int check_interfaces);

#define EM_REPLACESEL 0x00C2
#define EM_HIDESELECTION (0x0400 + 63)

/* The text box behind hWnd, or NULL when hWnd is no TextBoxBase of this process. */
static MonoObject *text_box(void *hWnd)
{
    MonoImage *forms = mono_image_loaded("System.Windows.Forms");
    if (!forms) return NULL;
    MonoClass *control = mono_class_from_name(forms, "System.Windows.Forms", "Control");
    MonoClass *textbase = mono_class_from_name(forms, "System.Windows.Forms", "TextBoxBase");
    MonoMethod *from_handle = mono_class_get_method_from_name(control, "FromHandle", 1);
    void *args[1] = { &hWnd };
    MonoObject *exc = NULL;
    MonoObject *c = mono_runtime_invoke(from_handle, NULL, args, &exc);
    if (exc || !c || !mono_class_is_subclass_of(mono_object_get_class(c), textbase, 0)) return NULL;
    return c;
}

/* Calls the setter nearest the object's own class, so an override (RichTextBox) is the one run. */
static void set_property(MonoObject *obj, const char *setter, void *value)
{
    MonoMethod *m = NULL;
    for (MonoClass *k = mono_object_get_class(obj); k && !m; k = mono_class_get_parent(k))
        m = mono_class_get_method_from_name(k, setter, 1);
    void *args[1] = { value };
    MonoObject *exc = NULL;
    if (m) mono_runtime_invoke(m, obj, args, &exc);
}

intptr_t SendMessage(void *hWnd, unsigned int msg, int wParam, intptr_t lParam)
{
    if (msg != EM_REPLACESEL && msg != EM_HIDESELECTION) return 0;
    MonoObject *tb = text_box(hWnd);
    if (!tb) return 0;
    if (msg == EM_REPLACESEL) {
        set_property(tb, "set_SelectedText", mono_string_from_utf16((uint16_t *)lParam));
    } else {
        uint8_t hide = wParam != 0;
        set_property(tb, "set_HideSelection", &hide);
    }
    return 0;
}

intptr_t SendMessageW(void *hWnd, unsigned int msg, int wParam, intptr_t lParam)
{
    return SendMessage(hWnd, msg, wParam, lParam);
}
