using System;
using System.Collections.Generic;
using System.Drawing;
using System.Windows.Forms;
using NAudio.Wave;

namespace AudioClipper
{
    /// <summary>
    /// The waveform graph, clipped stretches in grey. Positions are units of 10 ms, one pixel
    /// column each, and the current position is drawn at the centre column. Marks and clips are
    /// kept in units; getClips turns them into byte ranges of the normal-speed format for
    /// SaveActivity.
    /// </summary>
    public class DisplayPanel : Panel
    {
        public const int UNITS_PER_SECOND = 100;

        private Int64[][] channels;
        private WaveFormat format;
        private long peak;
        private int position;
        private int offset;
        private List<long> marks;
        private List<long[]> clips;

        public DisplayPanel(Int64[][] channels, WaveFormat format, Panel graphPanel, long[] marks)
        {
            this.channels = channels;
            this.format = format;
            this.marks = new List<long>(marks);
            this.marks.Sort();
            clips = new List<long[]>();
            peak = 1;
            foreach (Int64[] channel in channels)
            {
                foreach (Int64 value in channel)
                {
                    peak = Math.Max(peak, value);
                }
            }
            Location = new Point(0, 0);
            Size = graphPanel.ClientSize;
            BackColor = Color.White;
            DoubleBuffered = true;
        }

        /// <summary>
        /// The first byte of a unit, rounded up to a whole block so that a unit's bytes never
        /// split a frame. Rounding up makes getUnit(getWavePosition(format, u)) give u back.
        /// </summary>
        public static long getWavePosition(WaveFormat format, int unit)
        {
            long blocks = ((long)unit * format.SampleRate + UNITS_PER_SECOND - 1) / UNITS_PER_SECOND;
            return blocks * format.BlockAlign;
        }

        /// <summary>
        /// The unit that holds a byte position.
        /// </summary>
        public static int getUnit(WaveFormat format, long bytes)
        {
            return (int)(bytes / format.BlockAlign * UNITS_PER_SECOND / format.SampleRate);
        }

        public long getWavePosition(int unit)
        {
            return getWavePosition(format, unit);
        }

        /// <summary>
        /// Follows the player: offset is the byte position playback started from, played the
        /// bytes played since.
        /// </summary>
        public void setPositionWave(long played, long offset)
        {
            int start = getUnit(format, offset);
            setPosition(getUnit(format, offset + played) - start, start);
        }

        public void setPosition(int position, int offset)
        {
            if (position != this.position || offset != this.offset)
            {
                this.position = position;
                this.offset = offset;
                Invalidate();
            }
        }

        public int getPosition()
        {
            return position;
        }

        public int getOffset()
        {
            return offset;
        }

        /// <summary>
        /// The last position of the track: the graph has one column per unit up to it.
        /// </summary>
        public int getMax()
        {
            return channels.Length > 0 ? channels[0].Length - 1 : 0;
        }

        /// <summary>
        /// A mark added inside a clip splits it, so that the clipped stretch stays the same.
        /// </summary>
        public void addMark(int unit)
        {
            if (marks.Contains(unit))
                return;
            foreach (long[] clip in clips.ToArray())
            {
                if (clip[0] < unit && unit < clip[1])
                {
                    clips.Add(new long[] { unit, clip[1] });
                    clip[1] = unit;
                }
            }
            marks.Add(unit);
            marks.Sort();
            Invalidate();
        }

        /// <summary>
        /// Removes the mark at the unit. The clips it bounds go with it, since their stretch no
        /// longer exists.
        /// </summary>
        public void removeMark(int unit)
        {
            if (!marks.Remove(unit))
                return;
            clips.RemoveAll(clip => clip[0] == unit || clip[1] == unit);
            Invalidate();
        }

        public int previousMark(int unit)
        {
            int target = -1;
            foreach (long mark in marks)
            {
                if (mark < unit)
                    target = (int)mark;
            }
            return target;
        }

        public int nextMark(int unit)
        {
            foreach (long mark in marks)
            {
                if (mark > unit)
                    return (int)mark;
            }
            return -1;
        }

        /// <summary>
        /// Clips or restores the stretch around the unit: from the last mark at or before it (or
        /// the start) to the next mark after it (or one past the end).
        /// </summary>
        public void toggleClip(int unit)
        {
            if (unit < 0 || unit > getMax())
                return;
            long start = Math.Max(previousMark(unit + 1), 0);
            long end = nextMark(unit);
            if (end < 0)
                end = getMax() + 1;
            if (clips.RemoveAll(clip => clip[0] == start) == 0)
            {
                clips.Add(new long[] { start, end });
                clips.Sort((a, b) => a[0].CompareTo(b[0]));
            }
            Invalidate();
        }

        /// <summary>
        /// The unit where the clip holding the unit ends, which is where playback resumes;
        /// 0 when the unit is in no clip.
        /// </summary>
        public int inClip(int unit)
        {
            foreach (long[] clip in clips)
            {
                if (clip[0] <= unit && unit < clip[1])
                    return (int)clip[1];
            }
            return 0;
        }

        /// <summary>
        /// The clips as {start, end} byte ranges of the normal format, end exclusive, sorted.
        /// </summary>
        public Int64[][] getClips()
        {
            Int64[][] result = new Int64[clips.Count][];
            for (int i = 0; i < clips.Count; i++)
            {
                result[i] = new Int64[] { getWavePosition((int)clips[i][0]), getWavePosition((int)clips[i][1]) };
            }
            return result;
        }

        /// <summary>
        /// Column x shows unit x + position - Width / 2, the same mapping as a right click.
        /// </summary>
        protected override void OnPaint(PaintEventArgs e)
        {
            base.OnPaint(e);
            Graphics g = e.Graphics;
            int centre = Width / 2;
            int first = position + offset - centre;
            int max = getMax();
            foreach (long[] clip in clips)
            {
                int x = (int)(clip[0] - first);
                g.FillRectangle(Brushes.LightGray, x, 0, (int)(clip[1] - clip[0]), Height);
            }
            if (channels.Length > 0)
            {
                int band = Height / channels.Length;
                for (int c = 0; c < channels.Length; c++)
                {
                    int middle = band * c + band / 2;
                    for (int x = 0; x < Width; x++)
                    {
                        int unit = first + x;
                        if (unit < 0 || unit > max)
                            continue;
                        int half = (int)(channels[c][unit] * (band / 2 - 1) / peak);
                        g.DrawLine(inClip(unit) > 0 ? Pens.DarkGray : Pens.SeaGreen, x, middle - half, x, middle + half);
                    }
                }
            }
            foreach (long mark in marks)
            {
                int x = (int)(mark - first);
                g.DrawLine(Pens.Red, x, 0, x, Height);
            }
            g.DrawLine(Pens.Blue, centre, 0, centre, Height);
        }
    }
}
