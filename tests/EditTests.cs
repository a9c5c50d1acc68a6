using System;
using System.IO;
using System.Linq;
using System.Windows.Forms;
using NAudio.Wave;
using Xunit;

namespace AudioClipper.Tests
{
    public class EditTests
    {
        private static byte[] cut(byte[] data, params int[][] clips)
        {
            return data.Where((b, i) => !clips.Any(c => c[0] <= i && i < c[1])).ToArray();
        }

        /// <summary>
        /// Marks and clips set with the buttons; Save as WAV and Commit drop the clipped bytes.
        /// Two clips lie in SaveActivity's first 16384-byte block, and the last runs to the end.
        /// </summary>
        [Fact]
        public void MarksClipsSaveAndCommit()
        {
            // 8000 Hz mono 16-bit: a unit is 80 samples, 160 bytes.
            string wave = Driver.MakeWave("edit.wav", 8000, 1, 2);
            AudioForm form = Driver.Start(wave);
            try
            {
                foreach (int unit in new int[] { 50, 70, 90, 100 })
                {
                    Driver.MoveTo(form, unit);
                    Driver.Click(form, "addMarkButton");
                }
                Driver.MoveTo(form, 95);
                Driver.Click(form, "previousMarkButton");
                Assert.Equal(90, form.getPosition() / 160);
                Driver.Click(form, "nextMarkButton");
                Assert.Equal(100, form.getPosition() / 160);
                Driver.Click(form, "clipButton");
                Driver.MoveTo(form, 95);
                Driver.Click(form, "clipButton");
                Driver.MoveTo(form, 60);
                Driver.Click(form, "clipButton");

                string saved = Path.Combine(Driver.Home, "edit-saved.wav");
                Driver.Call(form, "saveWaveFile", saved);
                Driver.WaitFor(() => Driver.Field<Button>(form, "saveButton").Enabled);
                byte[] expected = cut(Driver.Data(wave), new int[] { 8000, 11200 }, new int[] { 14400, 16000 }, new int[] { 16000, 32000 });
                Assert.Equal(expected, Driver.Data(saved));

                Driver.Click(form, "commitButton");
                Driver.WaitFor(() => Driver.Field<Button>(form, "saveButton").Enabled);
                Assert.Equal(expected, Driver.Data(Driver.WorkFile(AudioForm.ACTIVE_WAVE_FILE_NAME)));
                Assert.Equal(70, form.getDisplay().getMax());
            }
            finally
            {
                form.Close();
            }
        }

        /// <summary>
        /// Clips reach the track's start and end where there is no mark, stay sorted, and go with
        /// a removed mark that bounds them.
        /// </summary>
        [Fact]
        public void ClipRules()
        {
            Panel graph = new Panel();
            DisplayPanel display = new DisplayPanel(new long[][] { new long[101] }, new WaveFormat(8000, 16, 1), graph, new long[] { 70, 30 });
            display.toggleClip(80);
            display.toggleClip(10);
            display.toggleClip(50);
            Assert.Equal(new long[][] { new long[] { 0, 4800 }, new long[] { 4800, 11200 }, new long[] { 11200, 16160 } }, display.getClips());
            Assert.Equal(30, display.inClip(0));
            Assert.Equal(101, display.inClip(100));
            display.toggleClip(50);
            Assert.Equal(0, display.inClip(50));

            display.addMark(90);
            display.removeMark(70);
            Assert.Equal(new long[][] { new long[] { 0, 4800 }, new long[] { 14400, 16160 } }, display.getClips());
            Assert.Equal(30, display.previousMark(90));
            Assert.Equal(-1, display.nextMark(90));
        }
    }
}
