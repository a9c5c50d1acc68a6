using System;
using System.Windows.Forms;
using NAudio.Wave;

namespace AudioClipper
{
    /// <summary>
    /// Lets the user hear the clipped result before committing: the working copy less the clips
    /// is written to the test file and played from shortly before the main window's position.
    /// </summary>
    public class TrueTestForm : Form
    {
        /// <summary>
        /// Seconds of lead-in before the position, so the join across a clip is heard in context.
        /// </summary>
        private const int leadSeconds = 2;

        private WaveFileReader reader;
        private WaveOut speaker;
        private long start;

        private Label infoLabel;
        private Button playButton;
        private Button stopButton;
        private Button closeButton;

        public TrueTestForm(AudioForm form, string activeWaveFile, string testWaveFile)
        {
            this.InitializeComponent();
            Int64[][] clips = form.getDisplay().getClips();

            // The cut is the one Save and Commit use. It reports on the main window's progress bar
            // and status label through Invoke, which runs inline here on the UI thread, so the
            // status is put back afterwards.
            string status = form.getStatusLabel().Text;
            SaveActivity activity = new SaveActivity(form, activeWaveFile, testWaveFile, testWaveFile, clips, null);
            activity.writeWave();
            form.getProgressBar().Value = 0;
            form.getStatusLabel().Text = status;

            // The position counts bytes of the working copy. The clipped bytes before it are gone
            // from the test file: a clip wholly before it counts whole, a clip holding it counts
            // up to it.
            WaveFormat format = form.getWaveFormat();
            long position = form.getPosition();
            long removed = 0;
            foreach (Int64[] clip in clips)
            {
                if (clip[0] < position)
                {
                    removed += Math.Min(clip[1], position) - clip[0];
                }
            }
            start = Math.Max(position - removed - (long)leadSeconds * format.AverageBytesPerSecond, 0);
            start -= start % format.BlockAlign;

            reader = new WaveFileReader(testWaveFile);
        }

        private void play()
        {
            stop();
            reader.Position = start;
            speaker = new WaveOut();
            speaker.Init(reader);
            speaker.Play();
        }

        private void stop()
        {
            if (speaker != null)
            {
                speaker.Dispose();
                speaker = null;
            }
        }

        private void TrueTestForm_Load(object sender, EventArgs e)
        {
            play();
        }

        private void playButton_Click(object sender, EventArgs e)
        {
            play();
        }

        private void stopButton_Click(object sender, EventArgs e)
        {
            stop();
        }

        /// <summary>
        /// The reader is disposed so that the test file can be rewritten by the next True Test
        /// and deleted when the program exits.
        /// </summary>
        private void TrueTestForm_FormClosing(object sender, FormClosingEventArgs e)
        {
            stop();
            reader.Dispose();
        }

        private void InitializeComponent()
        {
            this.infoLabel = new System.Windows.Forms.Label();
            this.playButton = new System.Windows.Forms.Button();
            this.stopButton = new System.Windows.Forms.Button();
            this.closeButton = new System.Windows.Forms.Button();
            this.SuspendLayout();
            // 
            // infoLabel
            // 
            this.infoLabel.Location = new System.Drawing.Point(12, 12);
            this.infoLabel.Name = "infoLabel";
            this.infoLabel.Size = new System.Drawing.Size(260, 30);
            this.infoLabel.TabIndex = 0;
            this.infoLabel.Text = "The track without its clips, from shortly before the position.";
            // 
            // playButton
            // 
            this.playButton.Location = new System.Drawing.Point(12, 52);
            this.playButton.Name = "playButton";
            this.playButton.Size = new System.Drawing.Size(75, 23);
            this.playButton.TabIndex = 1;
            this.playButton.Text = "Play";
            this.playButton.UseVisualStyleBackColor = true;
            this.playButton.Click += new EventHandler(playButton_Click);
            // 
            // stopButton
            // 
            this.stopButton.Location = new System.Drawing.Point(104, 52);
            this.stopButton.Name = "stopButton";
            this.stopButton.Size = new System.Drawing.Size(75, 23);
            this.stopButton.TabIndex = 2;
            this.stopButton.Text = "Stop";
            this.stopButton.UseVisualStyleBackColor = true;
            this.stopButton.Click += new EventHandler(stopButton_Click);
            // 
            // closeButton
            // 
            this.closeButton.DialogResult = System.Windows.Forms.DialogResult.Cancel;
            this.closeButton.Location = new System.Drawing.Point(197, 52);
            this.closeButton.Name = "closeButton";
            this.closeButton.Size = new System.Drawing.Size(75, 23);
            this.closeButton.TabIndex = 3;
            this.closeButton.Text = "Close";
            this.closeButton.UseVisualStyleBackColor = true;
            // 
            // TrueTestForm
            // 
            this.AutoScaleDimensions = new System.Drawing.SizeF(6F, 13F);
            this.AutoScaleMode = System.Windows.Forms.AutoScaleMode.Font;
            this.CancelButton = this.closeButton;
            this.ClientSize = new System.Drawing.Size(284, 87);
            this.Controls.Add(this.infoLabel);
            this.Controls.Add(this.playButton);
            this.Controls.Add(this.stopButton);
            this.Controls.Add(this.closeButton);
            this.FormBorderStyle = System.Windows.Forms.FormBorderStyle.FixedDialog;
            this.MaximizeBox = false;
            this.MinimizeBox = false;
            this.Name = "TrueTestForm";
            this.ShowInTaskbar = false;
            this.Text = "True Test";
            this.Load += new EventHandler(TrueTestForm_Load);
            this.FormClosing += new FormClosingEventHandler(TrueTestForm_FormClosing);
            this.ResumeLayout(false);

        }
    }
}
