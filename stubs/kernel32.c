/* Stand-in for Windows' kernel32.dll, built only where the build is not on Windows:
   LoadLibrary, the one call the program makes, as dlopen. */
#include <dlfcn.h>

void *LoadLibrary(const char *path)
{
    return dlopen(path, RTLD_NOW | RTLD_GLOBAL);
}
