// Stand-in for Windows' ACM converter (NAudio.Wave.WaveFormatConversionStream from NAudio.WinMM),
// built only where the build is not on Windows: the one conversion the MP3 save asks for, the
// same 16-bit PCM with another channel count.
namespace NAudio.Wave
{
    public class WaveFormatConversionStream : WaveStream
    {
        private WaveStream source;
        private WaveFormat format;
        private byte[] sourceBuffer = new byte[0];

        public WaveFormatConversionStream(WaveFormat targetFormat, WaveStream sourceStream)
        {
            format = targetFormat;
            source = sourceStream;
        }

        public override WaveFormat WaveFormat
        {
            get { return format; }
        }

        /// <summary>
        /// Lengths and positions count output bytes: the source's frames at the output's frame
        /// size.
        /// </summary>
        public override long Length
        {
            get { return source.Length / source.BlockAlign * format.BlockAlign; }
        }

        public override long Position
        {
            get { return source.Position / source.BlockAlign * format.BlockAlign; }
            set { source.Position = value / format.BlockAlign * source.BlockAlign; }
        }

        /// <summary>
        /// Reads whole frames. Each output sample is the mean of the frame's input samples, so
        /// stereo becomes mono by averaging and mono becomes stereo by duplicating.
        /// </summary>
        public override int Read(byte[] buffer, int offset, int count)
        {
            int inChannels = source.WaveFormat.Channels;
            int outChannels = format.Channels;
            int frames = count / format.BlockAlign;
            if (sourceBuffer.Length < frames * source.BlockAlign)
            {
                sourceBuffer = new byte[frames * source.BlockAlign];
            }
            frames = source.Read(sourceBuffer, 0, frames * source.BlockAlign) / source.BlockAlign;
            if (inChannels == outChannels)
            {
                System.Array.Copy(sourceBuffer, 0, buffer, offset, frames * format.BlockAlign);
                return frames * format.BlockAlign;
            }

            for (int f = 0; f < frames; f++)
            {
                int sum = 0;
                for (int c = 0; c < inChannels; c++)
                {
                    sum += System.BitConverter.ToInt16(sourceBuffer, (f * inChannels + c) * 2);
                }
                short mean = (short)(sum / inChannels);
                for (int c = 0; c < outChannels; c++)
                {
                    int at = offset + (f * outChannels + c) * 2;
                    buffer[at] = (byte)mean;
                    buffer[at + 1] = (byte)(mean >> 8);
                }
            }
            return frames * format.BlockAlign;
        }
    }
}
