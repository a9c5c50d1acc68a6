using System;
using System.IO;
using System.Windows.Forms;
using NAudio.Wave;
using NLayer;

namespace AudioClipper
{
    /// <summary>
    /// Runs a load off the UI thread, so every control update is marshalled back through
    /// form.Invoke, as in SaveActivity.
    /// </summary>
    class LoadActivity
    {
        private AudioForm form;
        private string file;
        private string activeWaveFile;
        private string tempWaveFile;
        private string alt1SpeedFile;
        private float alt1Speed;
        private string alt2SpeedFile;
        private float alt2Speed;

        public LoadActivity(AudioForm form, string file, string activeWaveFile, string tempWaveFile,
            string alt1SpeedFile, float alt1Speed, string alt2SpeedFile, float alt2Speed)
        {
            this.form = form;
            this.file = file;
            this.activeWaveFile = activeWaveFile;
            this.tempWaveFile = tempWaveFile;
            this.alt1SpeedFile = alt1SpeedFile;
            this.alt1Speed = alt1Speed;
            this.alt2SpeedFile = alt2SpeedFile;
            this.alt2Speed = alt2Speed;
        }

        /// <summary>
        /// A new file becomes the working copy: a WAV is copied, an MP3 decoded. The MP3 is
        /// decoded into the temp file first, so that one that can't be read leaves the working
        /// copy as it was.
        /// </summary>
        public void Load()
        {
            if (Path.GetExtension(file).ToLower() == ".mp3")
            {
                setStatus("Status: Decoding MP3", 0);
                try
                {
                    decodeMP3(file, tempWaveFile);
                }
                catch (Exception e)
                {
                    Console.WriteLine(e.Message);
                    form.Invoke((MethodInvoker)delegate
                    {
                        form.mp3Error();
                    });
                    return;
                }
                copyData(tempWaveFile, activeWaveFile, null);
            }
            else
            {
                copyData(file, activeWaveFile, null);
            }
            form.Invoke((MethodInvoker)delegate
            {
                form.getFileLabel().Text = Path.GetFileName(file);
            });
            LoadActiveWave();
        }

        /// <summary>
        /// Builds the slowed copies and the graph from the working copy, then hands them to the
        /// form. Also the reload after a commit.
        /// </summary>
        public void LoadActiveWave()
        {
            WaveFormat format;
            using (WaveFileReader reader = new WaveFileReader(activeWaveFile))
            {
                format = reader.WaveFormat;
            }
            copyData(activeWaveFile, alt1SpeedFile, slowed(format, alt1Speed));
            copyData(activeWaveFile, alt2SpeedFile, slowed(format, alt2Speed));

            Int64[][] channels;
            bool success = computeGraph(out channels);
            int max = channels[0].Length - 1;
            form.Invoke((MethodInvoker)delegate
            {
                HScrollBar bar = form.getScrollBar();
                bar.Value = 0;
                bar.Minimum = 0;
                bar.SmallChange = 10;
                bar.LargeChange = 100;
                // The highest value a user can scroll to is Maximum - LargeChange + 1.
                bar.Maximum = max + bar.LargeChange - 1;
                form.getProgressBar().Value = 0;
                form.getStatusLabel().Text = "Status: Loaded";
                form.setDisplay(channels, success);
            });
        }

        /// <summary>
        /// The same sample data with a lower rate in the header, so that it plays slower and the
        /// byte positions of all three readers stay the same.
        /// </summary>
        private static WaveFormat slowed(WaveFormat format, float speed)
        {
            int rate = (int)(format.SampleRate * speed);
            return WaveFormat.CreateCustomFormat(format.Encoding, rate, format.Channels, rate * format.BlockAlign,
                format.BlockAlign, format.BitsPerSample);
        }

        private void decodeMP3(string mp3File, string waveFile)
        {
            MpegFile mpeg = new MpegFile(mp3File);
            try
            {
                WaveFormat format = new WaveFormat(mpeg.SampleRate, 16, mpeg.Channels);
                float[] samples = new float[format.SampleRate * format.Channels];
                byte[] bytes = new byte[samples.Length * 2];
                long total = 0;
                using (WaveFileWriter writer = new WaveFileWriter(waveFile, format))
                {
                    int count = mpeg.ReadSamples(samples, 0, samples.Length);
                    while (count > 0)
                    {
                        for (int i = 0; i < count; i++)
                        {
                            short value = (short)(Math.Max(-1f, Math.Min(1f, samples[i])) * short.MaxValue);
                            bytes[2 * i] = (byte)value;
                            bytes[2 * i + 1] = (byte)(value >> 8);
                        }
                        writer.Write(bytes, 0, count * 2);
                        total += count;
                        count = mpeg.ReadSamples(samples, 0, samples.Length);
                    }
                }
                // A file that is not an MP3 decodes to nothing.
                if (total == 0)
                    throw new InvalidDataException("No MP3 frames in " + mp3File);
            }
            finally
            {
                mpeg.Dispose();
            }
        }

        /// <summary>
        /// Copies the sample data of a WAV into a new WAV, under outFormat where one is given.
        /// </summary>
        private void copyData(string inFile, string outFile, WaveFormat outFormat)
        {
            int block = 16384;
            using (WaveFileReader reader = new WaveFileReader(inFile))
            using (WaveFileWriter writer = new WaveFileWriter(outFile, outFormat ?? reader.WaveFormat))
            {
                setStatus("Status: Loading " + Path.GetFileName(outFile), (int)(reader.Length / block) + 1);
                byte[] buffer = new byte[block];
                int count = reader.Read(buffer, 0, buffer.Length);
                while (count > 0)
                {
                    form.Invoke((MethodInvoker)delegate
                    {
                        form.getProgressBar().Value += 1;
                    });
                    writer.Write(buffer, 0, count);
                    count = reader.Read(buffer, 0, buffer.Length);
                }
            }
        }

        /// <summary>
        /// channels[c][u] is the peak of channel c over unit u. Sample formats that can't be read
        /// give a flat graph of the same length, and false.
        /// </summary>
        private bool computeGraph(out Int64[][] channels)
        {
            using (WaveFileReader reader = new WaveFileReader(activeWaveFile))
            {
                WaveFormat format = reader.WaveFormat;
                int units = DisplayPanel.getUnit(format, reader.Length) + 1;
                channels = new Int64[format.Channels][];
                for (int c = 0; c < format.Channels; c++)
                {
                    channels[c] = new Int64[units];
                }
                int bytesPerSample = format.BitsPerSample / 8;
                bool pcm = format.Encoding == WaveFormatEncoding.Pcm && bytesPerSample >= 1 && bytesPerSample <= 4;
                bool ieee = format.Encoding == WaveFormatEncoding.IeeeFloat && bytesPerSample == 4;
                if (!pcm && !ieee)
                    return false;

                setStatus("Status: Drawing Graph", units / 100 + 1);
                byte[] buffer = new byte[DisplayPanel.getWavePosition(format, 1) + format.BlockAlign];
                for (int u = 0; u < units; u++)
                {
                    int count = reader.Read(buffer, 0,
                        (int)(DisplayPanel.getWavePosition(format, u + 1) - DisplayPanel.getWavePosition(format, u)));
                    for (int i = 0; i + format.BlockAlign <= count; i += format.BlockAlign)
                    {
                        for (int c = 0; c < format.Channels; c++)
                        {
                            int at = i + c * bytesPerSample;
                            long value = ieee ? (long)(BitConverter.ToSingle(buffer, at) * 32768) : sample(buffer, at, bytesPerSample);
                            channels[c][u] = Math.Max(channels[c][u], Math.Abs(value));
                        }
                    }
                    if (u % 100 == 0)
                    {
                        form.Invoke((MethodInvoker)delegate
                        {
                            form.getProgressBar().Value += 1;
                        });
                    }
                }
                return true;
            }
        }

        /// <summary>
        /// A little-endian PCM sample. 8-bit samples are unsigned around 128, wider ones signed.
        /// </summary>
        private static long sample(byte[] buffer, int at, int bytesPerSample)
        {
            if (bytesPerSample == 1)
                return buffer[at] - 128;
            long value = (sbyte)buffer[at + bytesPerSample - 1];
            for (int b = bytesPerSample - 2; b >= 0; b--)
            {
                value = (value << 8) | buffer[at + b];
            }
            return value;
        }

        private void setStatus(string status, int steps)
        {
            form.Invoke((MethodInvoker)delegate
            {
                form.getProgressBar().Value = 0;
                form.getProgressBar().Maximum = steps;
                form.getStatusLabel().Text = status;
            });
        }
    }
}
