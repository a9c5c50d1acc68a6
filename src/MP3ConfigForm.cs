// TEMPORARY skeleton: to be written.
using System;
using System.Windows.Forms;
using NAudio.Wave;

namespace AudioClipper
{
    public class MP3ConfigForm : Form
    {
        public MP3ConfigForm(MP3Config config) { }
    }
}
