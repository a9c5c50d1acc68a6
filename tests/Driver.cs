using System;
using System.IO;
using System.Reflection;
using System.Threading;
using System.Windows.Forms;
using Timer = System.Windows.Forms.Timer;
using AudioClipper;
using NAudio.Wave;
using Xunit;

[assembly: CollectionBehavior(DisableTestParallelization = true)]

namespace AudioClipper.Tests
{
    /// <summary>
    /// Runs the program's main window as a user would: the form is shown and its messages are
    /// pumped while the worker threads report through Invoke. The working folder (ApplicationData)
    /// lies in a temporary HOME.
    /// </summary>
    static class Driver
    {
        public static readonly string Home = Path.Combine(Path.GetTempPath(), "AudioClipperTests" + Guid.NewGuid().ToString("N"));

        static Driver()
        {
            Directory.CreateDirectory(Home);
            Environment.SetEnvironmentVariable("HOME", Home);
            Environment.SetEnvironmentVariable("XDG_CONFIG_HOME", Path.Combine(Home, ".config"));
        }

        public static string WorkFile(string name)
        {
            return Path.Combine(Environment.GetFolderPath(Environment.SpecialFolder.ApplicationData), AudioForm.APP, name);
        }

        /// <summary>
        /// Starts the form with a file as on the command line and waits until it is loaded.
        /// </summary>
        public static AudioForm Start(string file)
        {
            AudioForm form = new AudioForm(new string[] { file });
            form.Show();
            WaitFor(() => form.getDisplay() != null && Field<Button>(form, "saveButton").Enabled);
            return form;
        }

        public static void WaitFor(Func<bool> done, int milliseconds = 30000)
        {
            DateTime end = DateTime.Now.AddMilliseconds(milliseconds);
            while (!done())
            {
                Assert.True(DateTime.Now < end, "timed out");
                Pump(10);
            }
        }

        public static void Pump(int milliseconds)
        {
            DateTime end = DateTime.Now.AddMilliseconds(milliseconds);
            do
            {
                Application.DoEvents();
                Thread.Sleep(2);
            } while (DateTime.Now < end);
        }

        /// <summary>
        /// Answers the next dialog, modal form or message box, from a timer that runs inside the
        /// dialog's own message loop.
        /// </summary>
        public static void Answer(Action<Form> answer)
        {
            Timer timer = new Timer();
            timer.Interval = 50;
            timer.Tick += new EventHandler(delegate
            {
                foreach (Form dialog in Application.OpenForms)
                {
                    if (!(dialog is AudioForm) && dialog.Visible)
                    {
                        timer.Stop();
                        answer(dialog);
                        return;
                    }
                }
            });
            timer.Start();
        }

        public static T Field<T>(object o, string name)
        {
            return (T)o.GetType().GetField(name, BindingFlags.Instance | BindingFlags.NonPublic | BindingFlags.Public).GetValue(o);
        }

        public static object Call(object o, string name, params object[] args)
        {
            return o.GetType().GetMethod(name, BindingFlags.Instance | BindingFlags.NonPublic | BindingFlags.Public).Invoke(o, args);
        }

        /// <summary>
        /// Seeks to a unit as the scroll bar does when it is let go.
        /// </summary>
        public static void MoveTo(AudioForm form, int unit)
        {
            form.getScrollBar().Value = unit;
            Call(form, "trackScrollAdjusted", true);
        }

        /// <summary>
        /// Clicks a button of the form through its Click handlers.
        /// </summary>
        public static void Click(AudioForm form, string button)
        {
            Field<Button>(form, button).PerformClick();
            Pump(20);
        }

        /// <summary>
        /// A 16-bit WAV whose sample n of channel c is (n * (c + 1)) % 30000, so that every byte
        /// tells where it came from.
        /// </summary>
        public static string MakeWave(string name, int rate, int channels, double seconds)
        {
            string file = Path.Combine(Home, name);
            using (WaveFileWriter writer = new WaveFileWriter(file, new WaveFormat(rate, 16, channels)))
            {
                int frames = (int)(rate * seconds);
                for (int n = 0; n < frames; n++)
                {
                    for (int c = 0; c < channels; c++)
                    {
                        byte[] sample = BitConverter.GetBytes((short)(n * (c + 1) % 30000));
                        writer.Write(sample, 0, 2);
                    }
                }
            }
            return file;
        }

        public static byte[] Data(string waveFile)
        {
            using (WaveFileReader reader = new WaveFileReader(waveFile))
            {
                byte[] data = new byte[reader.Length];
                reader.Read(data, 0, data.Length);
                return data;
            }
        }
    }
}
