// TEMPORARY skeleton: to be written.
using System;
using NAudio.Wave;

namespace WaveMP3
{
    public class MP3EventArgs : EventArgs
    {
        public long Position;
        public long Length;
    }

    public delegate void MP3EventHandler(object sender, MP3EventArgs e);

    public class MP3Exception : Exception
    {
        public MP3Exception(string message) : base(message) { }
    }

    public class MP3FileWriter
    {
        public enum MPEG1 { MPEG1_44_1khz_128kbps }
        public enum MPEG2 { MPEG2_22_5khz_64kbps }
        public enum MPEG2_5 { MPEG2_5_11_025khz_32kbps }
        public event MP3EventHandler MP3Event;
        public MP3FileWriter(string mp3File, WaveStream input) { }
        public void setSampling_MPEG1(MPEG1 s) { }
        public void setSampling_MPEG2(MPEG2 s) { }
        public void setSampling_MPEG2_5(MPEG2_5 s) { }
        public void Write() { }
        public void Close() { }
    }
}
