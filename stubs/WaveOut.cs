// Stand-in for NAudio.WinMM's WaveOut, the Windows sound device: a thread pulls the provider's
// bytes in real time at the rate of its WaveFormat, so that position, pausing, clip skipping and
// the slowed copies behave as on a device. No sound comes out.
using System;
using System.Diagnostics;
using System.Threading;

namespace NAudio.Wave
{
    public class WaveOut : IWavePlayer
    {
        private readonly object gate = new object();
        private readonly Stopwatch clock = new Stopwatch();
        private readonly SynchronizationContext context = SynchronizationContext.Current;
        private IWaveProvider provider;
        private Thread thread;
        private PlaybackState state = PlaybackState.Stopped;
        private long read;
        private bool ended;

        public event EventHandler<StoppedEventArgs> PlaybackStopped;

        public float Volume { get; set; } = 1.0f;

        public PlaybackState PlaybackState
        {
            get { return state; }
        }

        public WaveFormat OutputWaveFormat
        {
            get { return provider.WaveFormat; }
        }

        /// <summary>
        /// Reads nothing: the caller seeks the stream after Init.
        /// </summary>
        public void Init(IWaveProvider waveProvider)
        {
            provider = waveProvider;
        }

        public void Play()
        {
            lock (gate)
            {
                if (state == PlaybackState.Playing)
                    return;
                clock.Start();
                if (state == PlaybackState.Stopped)
                {
                    ended = false;
                    thread = new Thread(pump);
                    thread.IsBackground = true;
                    thread.Start();
                }
                state = PlaybackState.Playing;
                Monitor.PulseAll(gate);
            }
        }

        /// <summary>
        /// Reading happens under the lock, so no read is under way once Pause returns.
        /// </summary>
        public void Pause()
        {
            lock (gate)
            {
                if (state == PlaybackState.Playing)
                {
                    state = PlaybackState.Paused;
                    clock.Stop();
                }
            }
        }

        /// <summary>
        /// Joins the thread, so that the caller may seek the shared stream or hand it to the next
        /// player. A second call does nothing.
        /// </summary>
        public void Stop()
        {
            Thread running;
            lock (gate)
            {
                state = PlaybackState.Stopped;
                clock.Stop();
                running = thread;
                thread = null;
                Monitor.PulseAll(gate);
            }
            if (running != null && running != Thread.CurrentThread)
                running.Join();
        }

        public void Dispose()
        {
            Stop();
        }

        /// <summary>
        /// Bytes played since Init: the time played at the format's rate, whole blocks, never
        /// more than was read.
        /// </summary>
        public long GetPosition()
        {
            lock (gate)
            {
                return Math.Min(read, played());
            }
        }

        private long played()
        {
            WaveFormat format = provider.WaveFormat;
            long bytes = clock.ElapsedMilliseconds * format.AverageBytesPerSecond / 1000;
            return bytes / format.BlockAlign * format.BlockAlign;
        }

        /// <summary>
        /// Keeps about 100 ms read ahead of the time played, as a device's buffers do, and stops
        /// once everything read has been played after the provider ends.
        /// </summary>
        private void pump()
        {
            WaveFormat format = provider.WaveFormat;
            int blocks = Math.Max(format.AverageBytesPerSecond / 10 / format.BlockAlign, 1);
            byte[] buffer = new byte[blocks * format.BlockAlign];
            lock (gate)
            {
                while (state != PlaybackState.Stopped)
                {
                    if (state == PlaybackState.Playing)
                    {
                        long ahead = read - played();
                        if (ended && ahead <= 0)
                        {
                            state = PlaybackState.Stopped;
                            clock.Stop();
                            break;
                        }
                        if (!ended && ahead < buffer.Length)
                        {
                            int count = provider.Read(buffer, 0, buffer.Length);
                            read += count;
                            ended = count == 0;
                            continue;
                        }
                    }
                    Monitor.Wait(gate, 5);
                }
            }
            EventHandler<StoppedEventArgs> handler = PlaybackStopped;
            if (handler == null)
                return;
            if (context != null)
                context.Post(s => handler(this, new StoppedEventArgs(null)), null);
            else
                handler(this, new StoppedEventArgs(null));
        }
    }
}
