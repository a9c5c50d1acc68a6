/* TEMPORARY skeleton */
#include <lame/lame.h>
