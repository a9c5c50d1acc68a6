using System;
using System.Linq;
using System.Windows.Forms;
using Xunit;

namespace AudioClipper.Tests
{
    public class TrueTestTests
    {
        /// <summary>
        /// True Test with a clip before the position and one holding it: the test file is the
        /// working copy less both clips, and playback starts 2 s before the position as it lies in
        /// the test file.
        /// </summary>
        [Fact]
        public void TrueTestPlaysClippedTrackFromBeforePosition()
        {
            // 8000 Hz stereo 16-bit: 32000 bytes a second, 320 bytes a unit.
            string wave = Driver.MakeWave("truetest.wav", 8000, 2, 10);
            AudioForm form = Driver.Start(wave);
            try
            {
                HScrollBar bar = form.getScrollBar();
                foreach (int mark in new int[] { 100, 200, 400, 600 })
                {
                    bar.Value = mark;
                    Driver.Click(form, "addMarkButton");
                }
                bar.Value = 150;
                Driver.Click(form, "clipButton");
                bar.Value = 450;
                Driver.Click(form, "clipButton");
                Driver.MoveTo(form, 500);

                byte[] test = null;
                long start = -1;
                Driver.Answer(delegate(Form dialog)
                {
                    test = Driver.Data(Driver.WorkFile(AudioForm.TEST_WAVE_FILE_NAME));
                    start = Driver.Field<long>(dialog, "start");
                    Driver.Field<Button>(dialog, "closeButton").PerformClick();
                });
                Driver.Click(form, "trueTestButton");

                byte[] data = Driver.Data(wave);
                byte[] expected = data.Take(32000).Concat(data.Skip(64000).Take(64000)).Concat(data.Skip(192000)).ToArray();
                Assert.Equal(expected, test);
                // 160000 less the 32000 clipped before it, less the 32000 clipped up to it, less 2 s.
                Assert.Equal(32000, start);
            }
            finally
            {
                form.Close();
            }
        }
    }
}
