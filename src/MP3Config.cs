// TEMPORARY skeleton: to be written.
using System;
using System.Windows.Forms;
using NAudio.Wave;

namespace AudioClipper
{
    public class MP3Config
    {
        public MP3Config(WaveFormat format) { }
        public void setMono() { }
        public int getMode() { return 0; }
        public int getQuality() { return 2; }
    }
}
