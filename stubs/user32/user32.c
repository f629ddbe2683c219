/*
 * Stand-in for Windows' user32 under Mono (built by src/lanraTo.csproj into libuser32.so beside
 * lanraTo.exe). Only the two calls the program makes:
 *  - RegisterWindowMessage: one id per name, from 0xC000 up, the same id for the same name;
 *  - PostMessage: hands the message to Mono's own queue through System.Windows.Forms.XplatUI,
 *    so the window's WndProc receives it as on Windows.
 * The Mono symbols come from the running mono process (mono exports its embedding API).
 */
#include <string.h>
#include <stdlib.h>
#include <pthread.h>
#include <mono/metadata/appdomain.h>
#include <mono/metadata/assembly.h>
#include <mono/metadata/class.h>
#include <mono/metadata/image.h>
#include <mono/metadata/object.h>
#include <mono/metadata/threads.h>

#define MAX_MESSAGES 0x3FFF

static char *g_names[MAX_MESSAGES];
static int g_count = 0;
static pthread_mutex_t g_lock = PTHREAD_MUTEX_INITIALIZER;

int RegisterWindowMessage(const char *name)
{
  int i, id = 0;
  if (name == NULL || *name == '\0')
    return 0;
  pthread_mutex_lock(&g_lock);
  for (i = 0; i < g_count; i++)
  {
    if (strcmp(g_names[i], name) == 0)
    {
      id = 0xC000 + i;
      break;
    }
  }
  if (id == 0 && g_count < MAX_MESSAGES)
  {
    g_names[g_count] = strdup(name);
    id = 0xC000 + g_count++;
  }
  pthread_mutex_unlock(&g_lock);
  return id;
}

int PostMessage(void *hwnd, int msg, void *wparam, void *lparam)
{
  MonoImage *image;
  MonoClass *klass;
  MonoMethod *method;
  MonoObject *exc = NULL;
  MonoObject *result;
  void *args[4];

  mono_thread_attach(mono_domain_get());
  image = mono_image_loaded("System.Windows.Forms");
  if (image == NULL)
    return 0;
  klass = mono_class_from_name(image, "System.Windows.Forms", "XplatUI");
  if (klass == NULL)
    return 0;
  method = mono_class_get_method_from_name(klass, "PostMessage", 4);
  if (method == NULL)
    return 0;

  args[0] = &hwnd;
  args[1] = &msg;
  args[2] = &wparam;
  args[3] = &lparam;
  result = mono_runtime_invoke(method, NULL, args, &exc);
  if (exc != NULL || result == NULL)
    return 0;
  return *(unsigned char *)mono_object_unbox(result);
}
