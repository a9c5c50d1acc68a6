using System;
using NAudio.Wave;

namespace AudioClipper
{
    /// <summary>
    /// The MP3 save's choices, read by SaveActivity.WavToMP3. Mode is the channel count to
    /// encode (1 is mono, anything else stereo); quality 2, 1 and 0 are 44.1 kHz 128 kbps,
    /// 22.05 kHz 64 kbps and 11.025 kHz 32 kbps.
    /// </summary>
    public class MP3Config
    {
        private int mode;
        private int quality;

        /// <summary>
        /// Starts as stereo at the best quality; the caller sets mono for a one-channel source.
        /// </summary>
        public MP3Config(WaveFormat format)
        {
            mode = 2;
            quality = 2;
        }

        public void setMono()
        {
            mode = 1;
        }

        public void setStereo()
        {
            mode = 2;
        }

        public int getMode()
        {
            return mode;
        }

        public void setQuality(int quality)
        {
            this.quality = quality;
        }

        public int getQuality()
        {
            return quality;
        }
    }
}
