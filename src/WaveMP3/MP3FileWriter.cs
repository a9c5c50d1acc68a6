using System;
using System.IO;
using System.Runtime.InteropServices;
using NAudio.Wave;

namespace WaveMP3
{
    /// <summary>
    /// How far the encoding has gone, in bytes of the input stream, so a caller can move a
    /// progress bar.
    /// </summary>
    public class MP3EventArgs : EventArgs
    {
        public long Position;
        public long Length;

        public MP3EventArgs(long position, long length)
        {
            Position = position;
            Length = length;
        }
    }

    /// <summary>
    /// An error reported by the encoder library, or an input it cannot take.
    /// </summary>
    public class MP3Exception : Exception
    {
        public MP3Exception(string message) : base(message)
        {
        }
    }

    /// <summary>
    /// Encodes a 16-bit PCM stream (mono or stereo) into an MP3 file through the encoder
    /// library. The output sampling is one of three MPEG rate and bit rate pairs; the encoder
    /// resamples the input to it.
    /// </summary>
    public class MP3FileWriter
    {
        /// <summary>
        /// One setting per MPEG version, each member naming its output rate and bit rate.
        /// </summary>
        public enum MPEG1 { MPEG1_44_1khz_128kbps }
        public enum MPEG2 { MPEG2_22_5khz_64kbps }
        public enum MPEG2_5 { MPEG2_5_11_025khz_32kbps }

        public event EventHandler<MP3EventArgs> MP3Event;

        private WaveStream input;
        private FileStream output;
        private uint sampleRate = 44100;
        private uint bitrate = 128;
        private uint stream;
        private bool streamOpen = false;

        public MP3FileWriter(string mp3File, WaveStream input)
        {
            this.input = input;
            output = new FileStream(mp3File, FileMode.Create, FileAccess.Write);
        }

        public void setSampling_MPEG1(MPEG1 sampling)
        {
            sampleRate = 44100;
            bitrate = 128;
        }

        public void setSampling_MPEG2(MPEG2 sampling)
        {
            sampleRate = 22050;
            bitrate = 64;
        }

        public void setSampling_MPEG2_5(MPEG2_5 sampling)
        {
            sampleRate = 11025;
            bitrate = 32;
        }

        /// <summary>
        /// Encodes the input from its current position to the end, one chunk of the size the
        /// encoder asks for at a time, raising MP3Event after each chunk.
        /// </summary>
        public void Write()
        {
            WaveFormat format = input.WaveFormat;
            // The Blade API takes 16-bit samples only.
            if (format.Encoding != WaveFormatEncoding.Pcm || format.BitsPerSample != 16)
            {
                throw new MP3Exception("The encoder takes 16-bit PCM only");
            }

            BE_CONFIG config = new BE_CONFIG();
            config.dwConfig = LameEnc.BE_CONFIG_LAME;
            config.dwStructVersion = 1;
            config.dwStructSize = (uint)Marshal.SizeOf(typeof(BE_CONFIG));
            config.dwSampleRate = (uint)format.SampleRate;
            config.dwReSampleRate = sampleRate;
            // The library takes the input's channel count from the mode.
            config.nMode = format.Channels == 1 ? LameEnc.BE_MP3_MODE_MONO : LameEnc.BE_MP3_MODE_JSTEREO;
            config.dwBitrate = bitrate;
            config.btReserved = new byte[237];

            uint samples;
            uint bufferSize;
            check(LameEnc.beInitStream(ref config, out samples, out bufferSize, out stream), "beInitStream");
            streamOpen = true;

            byte[] pcm = new byte[samples * 2];
            short[] chunk = new short[samples];
            byte[] mp3 = new byte[bufferSize];
            uint written;
            int count = input.Read(pcm, 0, pcm.Length);
            while (count > 0)
            {
                Buffer.BlockCopy(pcm, 0, chunk, 0, count);
                check(LameEnc.beEncodeChunk(stream, (uint)(count / 2), chunk, mp3, out written), "beEncodeChunk");
                output.Write(mp3, 0, (int)written);
                if (MP3Event != null)
                {
                    MP3Event(this, new MP3EventArgs(input.Position, input.Length));
                }
                count = input.Read(pcm, 0, pcm.Length);
            }

            // The last frames the encoder still holds.
            check(LameEnc.beDeinitStream(stream, mp3, out written), "beDeinitStream");
            output.Write(mp3, 0, (int)written);
        }

        /// <summary>
        /// Releases the encoder stream and closes the file; called after Write, also when it
        /// failed. The input stays open for its owner.
        /// </summary>
        public void Close()
        {
            if (streamOpen)
            {
                LameEnc.beCloseStream(stream);
                streamOpen = false;
            }
            output.Close();
        }

        private void check(uint error, string call)
        {
            if (error != LameEnc.BE_ERR_SUCCESSFUL)
            {
                throw new MP3Exception("The encoder's " + call + " failed with error " + error);
            }
        }
    }
}
