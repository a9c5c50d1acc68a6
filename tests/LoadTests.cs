using System;
using System.IO;
using System.Windows.Forms;
using NAudio.Wave;
using Xunit;

namespace AudioClipper.Tests
{
    public class LoadTests
    {
        /// <summary>
        /// The command line loads a WAV: working copy, slowed copies with the same data, graph.
        /// </summary>
        [Fact]
        public void CommandLineLoadsWave()
        {
            string wave = Driver.MakeWave("load.wav", 22050, 2, 1.5);
            AudioForm form = Driver.Start(wave);
            try
            {
                byte[] data = Driver.Data(wave);
                Assert.Equal(data, Driver.Data(Driver.WorkFile(AudioForm.ACTIVE_WAVE_FILE_NAME)));
                Assert.Equal(data, Driver.Data(Driver.WorkFile(AudioForm.ALT1_SPEED_FILE_NAME)));
                using (WaveFileReader slow = new WaveFileReader(Driver.WorkFile(AudioForm.ALT2_SPEED_FILE_NAME)))
                {
                    Assert.Equal(13230, slow.WaveFormat.SampleRate);
                }
                Assert.Equal(150, form.getDisplay().getMax());
                Assert.Equal("load.wav", form.getFileLabel().Text);
            }
            finally
            {
                form.Close();
            }
        }
    }
}
