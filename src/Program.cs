using System;
using System.Windows.Forms;

namespace AudioClipper
{
    static class Program
    {
        /// <summary>
        /// The start: the first argument, if any, is the file to load.
        /// </summary>
        [STAThread]
        static void Main(string[] args)
        {
            Application.EnableVisualStyles();
            Application.SetCompatibleTextRenderingDefault(false);
            Application.Run(new AudioForm(args));
        }
    }
}
