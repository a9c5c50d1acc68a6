using System;
using System.IO;
using System.Windows.Forms;
using NAudio.Wave;
using Xunit;

namespace AudioClipper.Tests
{
    public class Mp3Tests
    {
        /// <summary>
        /// A 2 s stereo WAV with 0.5 s clipped, saved as MP3 through the form and loaded back:
        /// Cancel writes nothing, OK encodes at the chosen sampling, the bar moves, and the
        /// decoded track is the clipped length (plus the encoder's delay and padding).
        /// </summary>
        [Fact]
        public void SavesClippedStereoMp3()
        {
            WaveFormat format = saveAndLoad("stereo", "stereoRadioButton", "mediumRadioButton");
            Assert.Equal(22050, format.SampleRate);
            Assert.Equal(2, format.Channels);
        }

        /// <summary>
        /// Mono chosen for a stereo source: the converter's averaging and the encoder's mono mode.
        /// </summary>
        [Fact]
        public void SavesMonoMp3()
        {
            WaveFormat format = saveAndLoad("mono", "monoRadioButton", "lowRadioButton");
            Assert.Equal(11025, format.SampleRate);
            Assert.Equal(1, format.Channels);
        }

        private static WaveFormat saveAndLoad(string name, string mode, string quality)
        {
            // The encoder path saved by the MP3 menu, read when the form starts.
            string lame = Driver.WorkFile(AudioForm.LAME_LOCATION);
            Directory.CreateDirectory(Path.GetDirectoryName(lame));
            File.WriteAllText(lame, Path.Combine(AppDomain.CurrentDomain.BaseDirectory, "lame_enc.dll"));
            string mp3 = Path.Combine(Driver.Home, name + ".mp3");
            AudioForm form = Driver.Start(Driver.MakeWave(name + ".wav", 22050, 2, 2.0));
            try
            {
                HScrollBar bar = Driver.Field<HScrollBar>(form, "trackScrollBar");
                bar.Value = 50;
                Driver.Click(form, "addMarkButton");
                bar.Value = 100;
                Driver.Click(form, "addMarkButton");
                bar.Value = 75;
                Driver.Click(form, "clipButton");

                answer(mode, quality, "cancelButton");
                Driver.Call(form, "saveWaveFile", mp3);
                Assert.False(File.Exists(mp3));

                answer(mode, quality, "okButton");
                Driver.Call(form, "saveWaveFile", mp3);
                int moved = 0;
                Driver.WaitFor(() =>
                {
                    moved = Math.Max(moved, form.getProgressBar().Value);
                    return form.getStatusLabel().Text == "Status: Done";
                });
                Assert.True(moved > 0, "progress bar never moved");
            }
            finally
            {
                form.Close();
            }

            form = Driver.Start(mp3);
            try
            {
                using (WaveFileReader reader = new WaveFileReader(Driver.WorkFile(AudioForm.ACTIVE_WAVE_FILE_NAME)))
                {
                    Assert.InRange(reader.TotalTime.TotalSeconds, 1.5, 1.75);
                    return reader.WaveFormat;
                }
            }
            finally
            {
                form.Close();
            }
        }

        /// <summary>
        /// Answers the modal MP3 dialog once it is open, as a user would.
        /// </summary>
        private static void answer(string mode, string quality, string button)
        {
            Driver.Answer(dialog =>
            {
                Driver.Field<RadioButton>(dialog, mode).Checked = true;
                Driver.Field<RadioButton>(dialog, quality).Checked = true;
                Driver.Field<Button>(dialog, button).PerformClick();
            });
        }
    }
}
