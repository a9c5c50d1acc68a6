// TEMPORARY skeleton: to be written.
using System;
using System.Windows.Forms;
using NAudio.Wave;

namespace AudioClipper
{
    public class TrueTestForm : Form
    {
        public TrueTestForm(AudioForm form, string activeWaveFile, string testWaveFile) { }
    }
}
