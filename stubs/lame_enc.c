/* Stand-in for the Windows LAME encoder DLL (lame_enc.dll), built only where the build is not on
   Windows: the four Blade-style calls the program makes, over the system's libmp3lame. The
   types keep their Windows widths (DWORD, LONG, BOOL and the stream handle are 32 bits there), so
   BE_CONFIG has the header's packed 331-byte layout on every machine. Only the LAME header
   version 1 config (BE_CONFIG_LAME) is taken. */
#include <stdint.h>
#include <stdlib.h>
#include <lame/lame.h>

typedef uint32_t DWORD;
typedef int32_t LONG;
typedef int32_t BOOL;
typedef uint16_t WORD;
typedef uint8_t BYTE;
typedef DWORD HBE_STREAM;
typedef DWORD BE_ERR;

#define BE_CONFIG_LAME 256
#define BE_ERR_SUCCESSFUL 0
#define BE_ERR_INVALID_FORMAT 1
#define BE_ERR_INVALID_FORMAT_PARAMETERS 2
#define BE_ERR_NO_MORE_HANDLES 3
#define BE_ERR_INVALID_HANDLE 4
#define BE_MP3_MODE_MONO 3

#pragma pack(push, 1)
typedef struct
{
    DWORD dwConfig;
    union
    {
        struct
        {
            DWORD dwStructVersion;
            DWORD dwStructSize;
            DWORD dwSampleRate;
            DWORD dwReSampleRate;
            LONG nMode;
            DWORD dwBitrate;
            DWORD dwMaxBitrate;
            LONG nPreset;
            DWORD dwMpegVersion;
            DWORD dwPsyModel;
            DWORD dwEmphasis;
            BOOL bPrivate;
            BOOL bCRC;
            BOOL bCopyright;
            BOOL bOriginal;
            BOOL bWriteVBRHeader;
            BOOL bEnableVBR;
            int32_t nVBRQuality;
            DWORD dwVbrAbr_bps;
            int32_t nVbrMethod;
            BOOL bNoRes;
            BOOL bStrictIso;
            WORD nQuality;
            BYTE btReserved[255 - 4 * sizeof(DWORD) - sizeof(WORD)];
        } LHV1;
    } format;
} BE_CONFIG;
#pragma pack(pop)

_Static_assert(sizeof(BE_CONFIG) == 331, "BE_CONFIG is 331 bytes in the header");

/* A handle is 32 bits wide, too narrow for a pointer here, so it is an index into this table
   (plus one, so that no stream is 0). */
#define MAX_STREAMS 16
static lame_global_flags *streams[MAX_STREAMS];

static lame_global_flags *stream(HBE_STREAM h)
{
    return (h >= 1 && h <= MAX_STREAMS) ? streams[h - 1] : NULL;
}

BE_ERR beInitStream(BE_CONFIG *config, DWORD *samples, DWORD *bufferSize, HBE_STREAM *handle)
{
    int slot = 0;
    int channels;
    lame_global_flags *gf;

    if (config->dwConfig != BE_CONFIG_LAME)
        return BE_ERR_INVALID_FORMAT;
    while (slot < MAX_STREAMS && streams[slot] != NULL)
        slot++;
    if (slot == MAX_STREAMS)
        return BE_ERR_NO_MORE_HANDLES;

    /* As in the DLL, the mode gives the input's channel count. */
    channels = config->format.LHV1.nMode == BE_MP3_MODE_MONO ? 1 : 2;
    gf = lame_init();
    lame_set_num_channels(gf, channels);
    lame_set_in_samplerate(gf, (int) config->format.LHV1.dwSampleRate);
    lame_set_out_samplerate(gf, (int) config->format.LHV1.dwReSampleRate);
    lame_set_mode(gf, (MPEG_mode) config->format.LHV1.nMode);
    lame_set_brate(gf, (int) config->format.LHV1.dwBitrate);
    /* The VBR header frame is only filled in by beWriteVBRHeader, which is not offered. */
    lame_set_bWriteVbrTag(gf, 0);
    if (lame_init_params(gf) < 0)
    {
        lame_close(gf);
        return BE_ERR_INVALID_FORMAT_PARAMETERS;
    }

    streams[slot] = gf;
    *handle = (HBE_STREAM) slot + 1;
    /* One frame of samples per chunk, counted over all channels; the output bound is LAME's
       worst case for that many samples. */
    *samples = (DWORD) (lame_get_framesize(gf) * channels);
    *bufferSize = (DWORD) (*samples * 5 / 4 + 7200);
    return BE_ERR_SUCCESSFUL;
}

BE_ERR beEncodeChunk(HBE_STREAM handle, DWORD samples, short *input, BYTE *output, DWORD *written)
{
    lame_global_flags *gf = stream(handle);
    int n;

    if (gf == NULL)
        return BE_ERR_INVALID_HANDLE;
    /* samples counts every channel's samples; stereo input is interleaved. */
    if (lame_get_num_channels(gf) == 1)
        n = lame_encode_buffer(gf, input, input, (int) samples, output, 0);
    else
        n = lame_encode_buffer_interleaved(gf, input, (int) samples / 2, output, 0);
    if (n < 0)
        return BE_ERR_INVALID_FORMAT_PARAMETERS;
    *written = (DWORD) n;
    return BE_ERR_SUCCESSFUL;
}

BE_ERR beDeinitStream(HBE_STREAM handle, BYTE *output, DWORD *written)
{
    lame_global_flags *gf = stream(handle);
    int n;

    if (gf == NULL)
        return BE_ERR_INVALID_HANDLE;
    n = lame_encode_flush(gf, output, 0);
    if (n < 0)
        return BE_ERR_INVALID_FORMAT_PARAMETERS;
    *written = (DWORD) n;
    return BE_ERR_SUCCESSFUL;
}

BE_ERR beCloseStream(HBE_STREAM handle)
{
    lame_global_flags *gf = stream(handle);

    if (gf == NULL)
        return BE_ERR_INVALID_HANDLE;
    lame_close(gf);
    streams[handle - 1] = NULL;
    return BE_ERR_SUCCESSFUL;
}
