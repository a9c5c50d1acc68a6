// TEMPORARY skeleton
using System;

namespace NAudio.Wave
{
    public class WaveOut : IWavePlayer
    {
        public void Init(IWaveProvider waveProvider) { }
        public void Play() { }
        public void Pause() { }
        public void Stop() { }
        public void Dispose() { }
        public long GetPosition() { return 0; }
        public float Volume { get; set; }
        public PlaybackState PlaybackState { get { return PlaybackState.Stopped; } }
        public WaveFormat OutputWaveFormat { get { return null; } }
        public event EventHandler<StoppedEventArgs> PlaybackStopped;
    }
}
