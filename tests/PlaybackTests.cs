using System;
using System.Diagnostics;
using System.Windows.Forms;
using Xunit;

namespace AudioClipper.Tests
{
    public class PlaybackTests
    {
        /// <summary>
        /// Playing into a clipped stretch jumps to its end: the position passes the clip without
        /// playing on inside it.
        /// </summary>
        [Fact]
        public void PlayingSkipsClip()
        {
            AudioForm form = Driver.Start(Driver.MakeWave("play.wav", 22050, 2, 2.0));
            try
            {
                HScrollBar bar = form.getScrollBar();
                bar.Value = 30;
                Driver.Click(form, "addMarkButton");
                bar.Value = 60;
                Driver.Click(form, "addMarkButton");
                bar.Value = 40;
                Driver.Click(form, "clipButton");
                Driver.MoveTo(form, 20);
                Driver.Click(form, "playButton");
                DisplayPanel display = form.getDisplay();
                Driver.WaitFor(() =>
                {
                    long position = form.getPosition();
                    // A tick or two may pass before the skip; playing on through the clip won't.
                    Assert.False(position >= display.getWavePosition(45) && position < display.getWavePosition(60), "inside the clip");
                    return position >= display.getWavePosition(70);
                }, 3000);
            }
            finally
            {
                form.Close();
            }
        }

        /// <summary>
        /// Pause holds the position, a switch to Slow keeps it, and the slow reader then moves at
        /// 0.75 of the pace.
        /// </summary>
        [Fact]
        public void SlowKeepsPositionAndPace()
        {
            AudioForm form = Driver.Start(Driver.MakeWave("speed.wav", 22050, 2, 2.0));
            try
            {
                Driver.Click(form, "playButton");
                Driver.Pump(200);
                Driver.Click(form, "playButton");
                long position = form.getPosition();
                Assert.True(position > 0);
                Driver.Pump(100);
                Assert.Equal(position, form.getPosition());
                Driver.Field<RadioButton>(form, "slowRadioButton").Checked = true;
                Assert.Equal(position, form.getPosition());
                Stopwatch clock = Stopwatch.StartNew();
                Driver.Click(form, "playButton");
                Driver.Pump(600);
                double pace = (form.getPosition() - position) / (clock.Elapsed.TotalSeconds * form.getWaveFormat().AverageBytesPerSecond);
                Assert.InRange(pace, 0.7, 0.8);
            }
            finally
            {
                form.Close();
            }
        }
    }
}
