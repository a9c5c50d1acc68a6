// TEMPORARY skeleton: to be written.
using System;
using System.Windows.Forms;
using NAudio.Wave;

namespace AudioClipper
{
    public class AboutForm : Form { }
}
