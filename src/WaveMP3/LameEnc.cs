using System;
using System.Runtime.InteropServices;

namespace WaveMP3
{
    /// <summary>
    /// BE_CONFIG from LAME's BladeMP3EncDLL.h with the LAME header version 1 (LHV1) side of its
    /// union, the side that carries a resample rate. The header packs it to 1 byte: 331 bytes.
    /// </summary>
    [StructLayout(LayoutKind.Sequential, Pack = 1)]
    struct BE_CONFIG
    {
        public uint dwConfig;
        public uint dwStructVersion;
        public uint dwStructSize;
        public uint dwSampleRate;
        public uint dwReSampleRate;
        public int nMode;
        public uint dwBitrate;
        public uint dwMaxBitrate;
        public int nPreset;
        public uint dwMpegVersion;
        public uint dwPsyModel;
        public uint dwEmphasis;
        public int bPrivate;
        public int bCRC;
        public int bCopyright;
        public int bOriginal;
        public int bWriteVBRHeader;
        public int bEnableVBR;
        public int nVBRQuality;
        public uint dwVbrAbr_bps;
        public int nVbrMethod;
        public int bNoRes;
        public int bStrictIso;
        public ushort nQuality;
        [MarshalAs(UnmanagedType.ByValArray, SizeConst = 237)]
        public byte[] btReserved;
    }

    /// <summary>
    /// The encoder library's exported Blade-style calls. Its stream handle and error codes are
    /// 32-bit DWORDs.
    /// </summary>
    static class LameEnc
    {
        public const uint BE_CONFIG_LAME = 256;
        public const int BE_MP3_MODE_JSTEREO = 1;
        public const int BE_MP3_MODE_MONO = 3;
        public const uint BE_ERR_SUCCESSFUL = 0;

        [DllImport("lame_enc.dll", CallingConvention = CallingConvention.Cdecl)]
        public static extern uint beInitStream(ref BE_CONFIG config, out uint samples, out uint bufferSize, out uint stream);

        [DllImport("lame_enc.dll", CallingConvention = CallingConvention.Cdecl)]
        public static extern uint beEncodeChunk(uint stream, uint samples, short[] input, byte[] output, out uint written);

        [DllImport("lame_enc.dll", CallingConvention = CallingConvention.Cdecl)]
        public static extern uint beDeinitStream(uint stream, byte[] output, out uint written);

        [DllImport("lame_enc.dll", CallingConvention = CallingConvention.Cdecl)]
        public static extern uint beCloseStream(uint stream);
    }
}
