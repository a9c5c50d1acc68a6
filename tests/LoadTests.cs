/*
 * Drives the main window through loading files. One test loads a WAV from the command line, drops
 * a second WAV on the graph in its place, and checks the working copies, the slowed copy's rate
 * and the graph length. The other test loads a text file named .mp3 and checks the refusal message
 * and that the earlier working copy is kept.
 */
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
        /// The command line loads a WAV, and a WAV dropped on the graph replaces it: working copy,
        /// slowed copies with the same data at a lower rate, graph length. Closing deletes them.
        /// </summary>
        [Fact]
        public void CommandLineAndDropLoadWaves()
        {
            AudioForm form = Driver.Start(Driver.MakeWave("mono.wav", 8000, 1, 0.5));
            try
            {
                // 0.5 s of audio gives 50 units here, and the 1.5 s drop later gives 150.
                Assert.Equal(50, form.getDisplay().getMax());
                string wave = Driver.MakeWave("stereo.wav", 22050, 2, 1.5);
                // The same event args go to DragOver and then DragDrop, in the order a real drag
                // sends them.
                DragEventArgs drop = new DragEventArgs(new DataObject(DataFormats.FileDrop, new string[] { wave }),
                    0, 0, 0, DragDropEffects.Copy, DragDropEffects.None);
                Driver.Call(form, "graphPanel_DragOver", form.getGraphPanel(), drop);
                Assert.True(Driver.Field<PictureBox>(form, "thumbnail").Visible);
                Driver.Call(form, "graphPanel_DragDrop", form.getGraphPanel(), drop);
                // Loading runs off the UI thread, so the test pumps messages until both the label
                // and the save button show it is done.
                Driver.WaitFor(() => form.getFileLabel().Text == "stereo.wav" && Driver.Field<Button>(form, "saveButton").Enabled);

                byte[] data = Driver.Data(wave);
                Assert.Equal(data, Driver.Data(Driver.WorkFile(AudioForm.ACTIVE_WAVE_FILE_NAME)));
                Assert.Equal(data, Driver.Data(Driver.WorkFile(AudioForm.ALT1_SPEED_FILE_NAME)));
                using (WaveFileReader slower = new WaveFileReader(Driver.WorkFile(AudioForm.ALT2_SPEED_FILE_NAME)))
                {
                    // 22050 × 0.6 = 13230, so this copy plays at 0.6 of the original pace.
                    Assert.Equal(13230, slower.WaveFormat.SampleRate);
                }
                Assert.Equal(150, form.getDisplay().getMax());
                // The form is closed inside the try so deletion can be checked; the finally closes
                // it again.
                form.Close();
                Assert.False(File.Exists(Driver.WorkFile(AudioForm.ALT2_SPEED_FILE_NAME)));
            }
            finally
            {
                form.Close();
            }
        }

        /// <summary>
        /// A file named .mp3 that is not one is refused, the working copy stays and the file
        /// buttons come back.
        /// </summary>
        [Fact]
        public void BadMP3IsRefused()
        {
            string wave = Driver.MakeWave("keep.wav", 8000, 1, 0.5);
            string bad = Path.Combine(Driver.Home, "bad.mp3");
            File.WriteAllText(bad, "not an mp3");
            AudioForm form = Driver.Start(wave);
            try
            {
                string message = null;
                // The timer is armed before the load so that it is already running when the
                // message box opens.
                Driver.Answer(dialog =>
                {
                    message = Driver.Field<string>(dialog, "msgbox_text");
                    dialog.Close();
                });
                form.loadWaveFile(bad);
                // Waits for both the message and the re-enabled open button, which come back
                // separately.
                Driver.WaitFor(() => message != null && Driver.Field<Button>(form, "openButton").Enabled);
                Assert.Equal("This MP3 is not supported", message);
                Assert.Equal(Driver.Data(wave), Driver.Data(Driver.WorkFile(AudioForm.ACTIVE_WAVE_FILE_NAME)));
            }
            finally
            {
                form.Close();
            }
        }
    }
}
