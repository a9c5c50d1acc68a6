// TEMPORARY skeleton
namespace NAudio.Wave
{
    public class WaveFormatConversionStream : WaveStream
    {
        private WaveStream source;
        public WaveFormatConversionStream(WaveFormat targetFormat, WaveStream sourceStream) { source = sourceStream; }
        public override WaveFormat WaveFormat { get { return source.WaveFormat; } }
        public override long Length { get { return source.Length; } }
        public override long Position { get { return source.Position; } set { source.Position = value; } }
        public override int Read(byte[] buffer, int offset, int count) { return source.Read(buffer, offset, count); }
    }
}
