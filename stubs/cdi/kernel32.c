/*
 * Stand-in for the three Windows kernel32.dll functions that the CDI wrapper imports to load the
 * vendor library, over dlopen/dlsym/dlclose; not Windows' library. Mono finds it as libkernel32.so
 * through the dllmap in Jalvirio.Watson.CommInterfaces.Cdi.dll.config.
 */
#include <dlfcn.h>

void *LoadLibrary(const char *path) { return dlopen(path, RTLD_NOW | RTLD_LOCAL); }
void *LoadLibraryA(const char *path) { return LoadLibrary(path); }
void *GetProcAddress(void *module, const char *name) { return dlsym(module, name); }
int FreeLibrary(void *module) { return dlclose(module) == 0; }
