/*
 * Builds an edited copy of a wave file on a worker thread and saves it as wave or MP3, reporting
 * progress through the form's progress bar and status label. writeWave streams the input in
 * 16384-byte blocks into the temp file and leaves out the byte ranges listed in clips. saveFile
 * and commitFile then copy that temp file to the output, or saveFile encodes it with WavToMP3 when
 * the output name ends in .mp3. Every UI change goes through form.Invoke, which runs the delegate
 * on the form's thread and waits for it to finish. The temp file is shared state, so writeWave
 * must finish before copyFile or WavToMP3 reads it.
 */
using System;
using System.Collections;
using System.Windows.Forms;
using NAudio.Wave;
using System.IO;
using WaveMP3;

namespace AudioClipper
{
    class SaveActivity
    {
        private AudioForm form;
        private string inWaveFile;
        private string outFile;
        /// <summary>
        /// writeWave writes the edited audio here, and copyFile or WavToMP3 reads it afterwards.
        /// </summary>
        private string tempFile;
        /// <summary>
        /// Each entry is a {start, end} pair of byte offsets into the input's audio data. writeWave
        /// drops the bytes from start up to, but not including, end.
        /// </summary>
        private Int64[][] clips;
        /// <summary>
        /// getMode() == 1 gives mono output, and getQuality() values 0 to 2 pick the MP3 sampling
        /// setting in WavToMP3.
        /// </summary>
        private MP3Config mp3Config;

        public SaveActivity(AudioForm form, string inWaveFile, string outFile, string tempFile, Int64[][] clips,
            MP3Config mp3Config
            )
        {
            this.form = form;
            this.inWaveFile = inWaveFile;
            this.outFile = outFile;
            this.tempFile = tempFile;
            this.clips = clips;
            this.mp3Config = mp3Config;
        }

        /// <summary>
        /// Picks the output path by extension, ignoring case. A name ending in neither .wav nor
        /// .mp3 writes nothing, but the save callback still runs.
        /// </summary>
        public void saveFile()
        {
            if (outFile.ToLower().EndsWith(".wav"))
            {
                writeWave();
                copyFile(tempFile, outFile);
            }
            else if (outFile.ToLower().EndsWith(".mp3"))
            {
                writeWave();
                // The progress handler scales the bar by its Maximum, so the bar is set to a 0 to
                // 100 scale before encoding starts.
                form.Invoke((MethodInvoker)delegate
                {
                    form.getProgressBar().Value = 0;
                    form.getProgressBar().Style = ProgressBarStyle.Continuous;
                    form.getProgressBar().Maximum = 100;
                    form.getStatusLabel().Text = "Status: Converting to MP3 and Saving";
                });

                bool result = WavToMP3(tempFile, outFile);
                Console.WriteLine(result);

                form.Invoke((MethodInvoker)delegate
                {
                    form.getProgressBar().Value = 0;
                    form.getProgressBar().Style = ProgressBarStyle.Continuous;
                    string message = "Done";
                    if (!result)
                    {
                        message = "Failed";
                    }
                    form.getStatusLabel().Text = "Status: " + message;
                });
            }

            // Runs after either branch, even when encoding failed. It is skipped only if writeWave
            // or copyFile throws.
            form.Invoke((MethodInvoker)delegate
            {
                form.saveCallBack();
            });
        }

        /// <summary>
        /// Writes wave data whatever outFile's extension is, then hands control back to the form
        /// through commitCallBack.
        /// </summary>
        public void commitFile()
        {
            writeWave();
            copyFile(tempFile, outFile);
            form.Invoke((MethodInvoker)delegate
            {
                form.commitCallBack();
            });
        }

        /// <summary>
        /// A run of bytes in the current buffer to keep: start is the offset in the buffer and len
        /// is the byte count.
        /// </summary>
        private class Segment
        {
            public int start;
            public int len;

            public Segment(int start, int len)
            {
                this.start = start;
                this.len = len;
            }
        }

        /// <summary>
        /// Copies fileIn to fileOut byte for byte in 16384-byte blocks. FileMode.Create replaces
        /// any existing fileOut.
        /// </summary>
        private void copyFile(string fileIn, string fileOut)
        {
            int block = 16384;
            FileStream reader = new FileStream(fileIn, FileMode.Open, FileAccess.Read);
            FileStream writer = new FileStream(fileOut, FileMode.Create, FileAccess.Write);
            // Closed in finally, also when the window closes and aborts this thread, so that the
            // files can be deleted.
            try
            {
                byte[] buffer = new byte[block];

                form.Invoke((MethodInvoker)delegate
                {
                    form.getProgressBar().Value = 0;
                    // Allows one step per block plus one. A 40000-byte file gives Maximum 3, and
                    // reads of 16384, 16384 and 7232 bytes give three increments.
                    form.getProgressBar().Maximum = (int) (reader.Length / block) + 1;
                    form.getStatusLabel().Text = "Status: Saving File";
                });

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
            finally
            {
                writer.Close();
                reader.Close();
            }

            form.Invoke((MethodInvoker)delegate
            {
                form.getProgressBar().Value = 0;
                form.getStatusLabel().Text = "Status: Save Complete";
            });

        }

        /// <summary>
        /// Writes to tempFile only the input bytes outside every clip, keeping the input's wave
        /// format. pos is the absolute offset of the current buffer's first byte, so a clip offset
        /// minus pos gives a buffer offset.
        /// </summary>
        public void writeWave()
        {
            WaveFileReader reader = new WaveFileReader(inWaveFile);
            WaveFileWriter writer = new WaveFileWriter(tempFile, reader.WaveFormat);
            // Closed in finally, like copyFile's streams.
            try
            {
                int block = 16384;
                byte[] buffer = new byte[block];
                long pos = 0;

                form.Invoke((MethodInvoker)delegate
                {
                    form.getProgressBar().Value = 0;
                    form.getProgressBar().Maximum = (int)(reader.Length / block) + 1;
                    form.getStatusLabel().Text = "Status: Commiting Wave";
                });

                int count = reader.Read(buffer, 0, buffer.Length);
                while (count > 0)
                {
                    form.Invoke((MethodInvoker)delegate
                    {
                        form.getProgressBar().Value += 1;
                    });

                    // Rebuilt for each buffer. It lists, in order, the runs of this buffer that
                    // are written.
                    ArrayList segments = new ArrayList();
                    bool clipped = false;
                    for (int i = 0; i < clips.Length; i++)
                    {
                        Int64[] clip = clips[i];
                        Int64 start = clip[0];
                        Int64 end = clip[1];
                        // The clip overlaps this buffer: it ends after the buffer's first byte and
                        // starts before the buffer's end.
                        if (end > pos && start < pos + count)
                        {
                            // An earlier clip in this buffer has already kept the bytes up to
                            // this clip's start.
                            bool first = !clipped;
                            clipped = true;
                            // end_t bounds the run kept after this clip. It is the buffer end, or
                            // the next clip's start if that falls inside the buffer, which relies
                            // on clips being in ascending order. Example: pos = 0, count = 16384
                            // and clips {1000,3000}, {5000,6000} keep (0,1000), (3000,2000) and
                            // (6000,10384), which is 13384 bytes.
                            int end_t = count;
                            if (i + 1 < clips.Length)
                            {
                                Int64 next_start = clips[i + 1][0];
                                if (next_start - pos < end_t)
                                {
                                    end_t = (int)(next_start - pos);
                                }
                            }

                            // The clip began in an earlier buffer, so nothing before its end is
                            // kept. If the clip covers this whole buffer, no segment is added, and
                            // since clipped is set, nothing is written.
                            if (start < pos)
                            {
                                if (end < pos + end_t)
                                {
                                   
                                    // Example: pos = 16384 and end = 20000 keep this buffer from
                                    // offset 3616 up to end_t.
                                    int start_t = (int)(end - pos);
                                    segments.Add(new Segment(start_t, end_t - start_t));
                                }
                            }
                            else
                            {
                                // The clip starts inside this buffer, so the bytes before it are
                                // kept, unless an earlier clip kept them. Example: pos = 0, start =
                                // 1000 keeps offsets 0 to 999.
                                if (first)
                                {
                                    segments.Add(new Segment(0, (int)(start - pos)));
                                }
                                if (end < pos + end_t)
                                {
                                    int start_t = (int)(end - pos);
                                    segments.Add(new Segment(start_t, end_t - start_t));
                                }
                            }
                        }
                    }

                    // No clip touched this buffer, so the whole buffer is copied.
                    if (!clipped)
                    {
                        segments.Add(new Segment(0, count));
                    }

                    foreach (Segment seg in segments)
                    {
                        writer.Write(buffer, seg.start, seg.len);
                    }
                    // Advances by the bytes read, not the bytes written, so pos stays in the
                    // input's offsets that clips use.
                    pos += count;
                    count = reader.Read(buffer, 0, buffer.Length);
                }
            }
            finally
            {
                writer.Close();
                reader.Close();
            }
        }

        /// <summary>
        /// Encodes wavFile into mp3File. It returns true only if mp3Writer.Write() returned without
        /// throwing. Any exception caught here is shown in a message box on the form's thread and
        /// gives false instead of being rethrown.
        /// </summary>
        public bool WavToMP3(string wavFile, string mp3File)
        {
            bool result = false;
            NAudio.Wave.WaveFileReader stream = null;
            NAudio.Wave.WaveFormatConversionStream converter = null;
            try
            {
                stream = new NAudio.Wave.WaveFileReader(wavFile);

                NAudio.Wave.WaveFormat inWaveFormat = stream.WaveFormat;

                // Mode 1 gives one channel and any other mode gives two. Sample rate and bit depth
                // are kept from the input, so only the channel count is converted.
                int channel = 2;
                if (mp3Config.getMode() == 1)
                {
                    channel = 1;
                }

                NAudio.Wave.WaveFormat outFormat = new NAudio.Wave.WaveFormat(inWaveFormat.SampleRate, inWaveFormat.BitsPerSample, channel);
                converter = new NAudio.Wave.WaveFormatConversionStream(outFormat, stream);
                var mp3Writer = new WaveMP3.MP3FileWriter(mp3File, converter);
                try
                {
                    mp3Writer.MP3Event += updateWavToMP3;
                    // Quality 2, 1 and 0 each pick the setting named in their call. Any other
                    // value calls no setter and leaves the writer as it was built.
                    if (mp3Config.getQuality() == 2)
                    {
                        mp3Writer.setSampling_MPEG1(WaveMP3.MP3FileWriter.MPEG1.MPEG1_44_1khz_128kbps);
                    }
                    else if (mp3Config.getQuality() == 1)
                    {
                        mp3Writer.setSampling_MPEG2(WaveMP3.MP3FileWriter.MPEG2.MPEG2_22_5khz_64kbps);
                    }
                    else if (mp3Config.getQuality() == 0)
                    {
                        mp3Writer.setSampling_MPEG2_5(WaveMP3.MP3FileWriter.MPEG2_5.MPEG2_5_11_025khz_32kbps);
                    }
                    mp3Writer.Write();
                    result = true;
                }
                catch (WaveMP3.MP3Exception ex)
                {
                    // An MP3Exception from the setters or Write is handled here: result stays
                    // false, the outer catches do not see it, and mp3Writer is still closed.
                    form.Invoke((MethodInvoker)delegate
                    {
                        MessageBox.Show(form, ex.Message, "MP3FileWriter Exception");
                    });
                }
                finally
                {
                    mp3Writer.Close();
                }
            }
            catch (WaveMP3.MP3Exception ex)
            {
                // Reached for an MP3Exception thrown outside the inner try, such as while
                // constructing mp3Writer or closing it.
                result = false;
                form.Invoke((MethodInvoker)delegate
                {
                    MessageBox.Show(form, ex.Message, "MP3FileWriter Exception");
                });
            }
            catch (Exception ex)
            {
                result = false;
                form.Invoke((MethodInvoker)delegate
                {
                    MessageBox.Show(form, ex.Message);
                });
            }
            finally
            {
                // Also when a constructor failed, so that the temp file is not left open.
                if (converter != null)
                    converter.Close();
                if (stream != null)
                    stream.Close();
            }

            return result;
        }

        /// <summary>
        /// Handles the writer's progress event by mapping Position/Length onto the bar's Maximum,
        /// which saveFile set to 100. Example: Position 500 and Length 2000 give Value 25. A zero
        /// Length leaves the bar unchanged, so there is no division by zero.
        /// </summary>
        private void updateWavToMP3(object o, WaveMP3.MP3EventArgs args)
        {
            form.Invoke((MethodInvoker)delegate
            {
                if (args.Length > 0)
                {
                    form.getProgressBar().Value = (int) ((double) args.Position/args.Length*
                                                         form.getProgressBar().Maximum);
                }
            });
        }
    }
}
