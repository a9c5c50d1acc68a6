/*
 * Runs the main window of an audio clip editor: it loads a WAV or MP3 into working WAV files on a
 * background thread, plays them through an NAudio WaveOut at normal or one of two slower speeds,
 * and lets the user set marks and toggle clip regions on a waveform DisplayPanel. The worker
 * objects are handed this form, and its public methods (setDisplay, mp3Error, saveCallBack,
 * commitCallBack and the control getters) are how they report back. Playback position is shared
 * state: offset holds the byte position where the current WaveOut started, and the WaveOut's own
 * count is added to it. A 10 ms timer keeps the display and scroll bar in step with that position
 * and jumps over clip regions while playing. Any seek disposes the player and builds a new one on
 * the selected reader. Commit rewrites the active working file without the clips and then reloads
 * it through the same load path.
 */
using System;
using System.Collections.Generic;
using System.ComponentModel;
using System.Data;
using System.Diagnostics;
using System.Drawing;
using System.Threading;
using System.Windows.Forms;
using System.IO;
using NAudio.Wave;
using Timer = System.Windows.Forms.Timer;

namespace AudioClipper
{
    public class AudioForm : Form
    {
        /// <summary>
        /// Combined with version into the window title by the constructor.
        /// </summary>
        public static string title = "Audio Clipper";
        public static string version = "2.0";

        /// <summary>
        /// Path to the MP3 encoder library, read from the settings file in the working folder;
        /// stays empty when that file is missing or names no existing file.
        /// </summary>
        public static string lame_enc = "";
        /// <summary>
        /// Gates MP3 everywhere it is offered: the open and save filters, drag and drop, and
        /// command-line loading.
        /// </summary>
        public static bool haveLame = false;

        /// <summary>
        /// Passed to LoadActivity with the matching file path, so the pre-rendered slow working
        /// files are built at these factors; getSpeed returns the same values.
        /// </summary>
        private const float alt1Speed = 0.75f;  //speed of the slower standard pace
        private const float alt2Speed = 0.6f;  //speed of the slowest pace

        public const string APP = "Audio Clipper";
        /// <summary>
        /// These working files live in the application-data folder and are deleted by exitAction
        /// when the window closes.
        /// </summary>
        public const string ACTIVE_WAVE_FILE_NAME = "AudioClipper_ActiveWavFile.wav";
        public const string TEST_WAVE_FILE_NAME = "AudioClipper_TestWavFile.wav";
        public const string TEMP_WAVE_FILE_NAME = "AudioClipper_TempWavFile.wav";
        public const string ALT1_SPEED_FILE_NAME = "AudioClipper_Alt1SpeedWavFile.wav";
        public const string ALT2_SPEED_FILE_NAME = "AudioClipper_Alt12SpeedWavFile.wav";
        /// <summary>
        /// Settings file whose first line holds the encoder library path.
        /// </summary>
        public const string LAME_LOCATION = "AudioClipper_lame.txt";
        public static string lameLocationFile;

        /// <summary>
        /// The three thread references are kept so exitAction can abort whichever worker is still
        /// running.
        /// </summary>
        private Thread loadThread;
        private Thread saveThread;
        private Thread commitThread;
			
        /// <summary>
        /// player and speaker refer to the same WaveOut; player is used for Init, Play and Pause,
        /// and speaker for GetPosition.
        /// </summary>
        private IWavePlayer player;
        /// <summary>
        /// Always one of the three readers below, chosen by the speed radio buttons.
        /// </summary>
        public WaveStream track; //waveplayer requires wave stream
        private WaveStream normalTrack;
        private WaveStream slowTrack;
        private WaveStream slowerTrack;
        public DisplayPanel display;

        private WaveOut speaker;

        /// <summary>
        /// Drives refreshTimerTick; stopped around every player rebuild so no tick reads a disposed
        /// WaveOut.
        /// </summary>
        private Timer refreshTimer;
        /// <summary>
        /// A single delegate instance is kept so the handler can be detached with -= and attached
        /// again without adding duplicates.
        /// </summary>
        private ScrollEventHandler trackScrollAction;

        private bool playing;
        /// <summary>
        /// Byte position in track where the current WaveOut began playing; getPosition returns
        /// offset plus the bytes played since Init.
        /// </summary>
        private long offset;
        private string activeWaveFile;
        private string testWaveFile;
        private string tempWaveFile;
        private string alt1SpeedFile;
        private string alt2SpeedFile;
        /// <summary>
        /// Set first thing in exitAction so timer ticks that arrive during closing do nothing.
        /// </summary>
        private bool shutdown;

        /// <summary>
        /// Last mouse x over the display, used to turn a drag into a scroll delta.
        /// </summary>
        private int lastDisplayMouseX;
        /// <summary>
        /// Signed scroll step of the step button last pressed, e.g. -100 for the 1.0 s back button.
        /// </summary>
        private int fwdRevValue;
        private Timer fwdRevDelayStartTimer;
        private Timer fwdRevPulseTimer;
        private bool mouseDown;
        /// <summary>
        /// True once the one-second hold delay has passed; while true, mouseUpFwdRev leaves the
        /// final seek to fwdRevPulseTimerAction.
        /// </summary>
        private bool pulseStart;

        private IContainer components;
        private Button openButton;
        private Button playButton;
        private ProgressBar progressBar1;
        private Panel graphPanel;
        private HScrollBar trackScrollBar;
        private Button addMarkButton;
        private Button previousMarkButton;
        private Button removeMarkButton;
        private Button clipButton;
        private Panel panel1;
        private Label speedLabel;
        private RadioButton slowerRadioButton;
        private RadioButton slowRadioButton;
        private RadioButton normalRadioButton;
        private Button rev10Button;
        private Button rev100Button;
        private Button rev1000Button;
        private Button fwd10Button;
        private Button fwd100Button;
        private Button fwd1000Button;
        private Label statusLabel;
        private Button trueTestButton;
        private Button commitButton;
        private Button saveButton;
        private Button moveStartButton;
        private Button nextMarkButton;
        private Label fileLabel;
        private MenuStrip menuStrip1;
        private ToolStripMenuItem helpToolStripMenuItem;
        private ToolStripMenuItem aboutToolStripMenuItem;
        private ToolStripMenuItem donateToolStripMenuItem;
        private PictureBox thumbnail;
        private ToolStripMenuItem helpToolStripMenuItem1;
        private ToolStripMenuItem updatesToolStripMenuItem;
        private ToolStripMenuItem mP3ToolStripMenuItem;

        public AudioForm(string[] args)
        {
            this.InitializeComponent();
            Text = title + " " + version;
            fileLabel.Text = "";
            playing = false;

            // Interval is in milliseconds; each tick moves the display and scroll bar to the
            // current playback position.
            refreshTimer = new Timer();
            refreshTimer.Tick += new EventHandler(refreshTimerTick);
            refreshTimer.Interval = 10;
            trackScrollAction = new ScrollEventHandler(trackScrollBarAction);

            // exitAction stops workers, releases audio and deletes the working files.
            FormClosing += new FormClosingEventHandler(exitAction);

            // Each step button gets two MouseDown handlers: the first sets the step and moves once
            // at once, and the second starts the hold-to-repeat delay; MouseUp ends the hold.
            fwd10Button.MouseDown += new MouseEventHandler(fwd10Button_Down);
            fwd10Button.MouseDown += new MouseEventHandler(mouseDownFwdRev);
            fwd10Button.MouseUp += new MouseEventHandler(mouseUpFwdRev);
            fwd100Button.MouseDown += new MouseEventHandler(fwd100Button_Down); 
            fwd100Button.MouseDown += new MouseEventHandler(mouseDownFwdRev);
            fwd100Button.MouseUp += new MouseEventHandler(mouseUpFwdRev);
            fwd1000Button.MouseDown += new MouseEventHandler(fwd1000Button_Down);
            fwd1000Button.MouseDown += new MouseEventHandler(mouseDownFwdRev);
            fwd1000Button.MouseUp += new MouseEventHandler(mouseUpFwdRev);
            rev10Button.MouseDown += new MouseEventHandler(rev10Button_Down);
            rev10Button.MouseDown += new MouseEventHandler(mouseDownFwdRev);
            rev10Button.MouseUp += new MouseEventHandler(mouseUpFwdRev);
            rev100Button.MouseDown += new MouseEventHandler(rev100Button_Down);
            rev100Button.MouseDown += new MouseEventHandler(mouseDownFwdRev);
            rev100Button.MouseUp += new MouseEventHandler(mouseUpFwdRev);
            rev1000Button.MouseDown += new MouseEventHandler(rev1000Button_Down);
            rev1000Button.MouseDown += new MouseEventHandler(mouseDownFwdRev);
            rev1000Button.MouseUp += new MouseEventHandler(mouseUpFwdRev);
            // Holding a step button moves once at press, waits 1000 ms, then repeats every 200 ms;
            // e.g. holding 1.0S→ for two seconds gives one step at press plus about five repeats.
            fwdRevDelayStartTimer = new Timer();
            fwdRevDelayStartTimer.Interval = 1000;
            fwdRevDelayStartTimer.Tick += new EventHandler(fwdRevDelayStartTimerAction);
            fwdRevPulseTimer = new Timer();
            fwdRevPulseTimer.Interval = 200;
            fwdRevPulseTimer.Tick += new EventHandler(fwdRevPulseTimerAction);

            // CreateDirectory does nothing when the folder already exists, so this is safe to run
            // on every start.
            string appData = System.Environment.GetFolderPath(System.Environment.SpecialFolder.ApplicationData);
            string workFolder = System.IO.Path.Combine(appData, APP);
            System.IO.Directory.CreateDirectory(workFolder);
            activeWaveFile = System.IO.Path.Combine(workFolder, ACTIVE_WAVE_FILE_NAME);
            testWaveFile = System.IO.Path.Combine(workFolder, TEST_WAVE_FILE_NAME);
            tempWaveFile = System.IO.Path.Combine(workFolder, TEMP_WAVE_FILE_NAME);
            alt1SpeedFile = System.IO.Path.Combine(workFolder, ALT1_SPEED_FILE_NAME);
            alt2SpeedFile = System.IO.Path.Combine(workFolder, ALT2_SPEED_FILE_NAME);
            lameLocationFile = System.IO.Path.Combine(workFolder, LAME_LOCATION);

            //load lame for mp3 capability
            if (File.Exists(lameLocationFile)) //if this file exists; lamme was loaded
            {
                // ReadLine returns null on an empty file; the ?? turns that into "", which fails
                // File.Exists below and leaves MP3 support off.
                string lame = "";
                StreamReader file = new StreamReader(lameLocationFile);
                try
                {
                    lame = file.ReadLine() ?? "";
                }
                finally
                {
                    if (file != null)
                        file.Dispose();
                }

                // Only an existing path turns MP3 support on; a stale path in the settings file is
                // silently ignored.
                if ((lame != null) && File.Exists(lame))
                {
                    lame_enc = lame;
                    NativeMethods.LoadLibrary(lame);
                    haveLame = true;
                }
            }

            shutdown = false;

            // Until a file is loaded, only Load is usable.
            enablePlayButtons(false);
            enableFileButtons(false);
            openButton.Enabled = true;

            // The first command-line argument is opened if it exists and has a supported
            // extension; anything else is ignored without a message.
            if (args.Length > 0)
            {
                string wave = args[0];
                if (File.Exists(wave))
                {
                    // Lower-cased so ".WAV" and ".Mp3" match too.
                    string extension = Path.GetExtension(wave).ToLower();
                    if (extension == ".wav" || (extension == ".mp3" && haveLame))
                    {
                        // The loader reports through Invoke, which needs the window handle.
                        CreateHandle();
                        loadWaveFile(wave);
                    }
                }
            }
        }

        /// <summary>
        /// Order matters: workers are stopped first, then the player and readers are released, and
        /// only then are the working files deleted, since an open reader keeps its file in use.
        /// Each step swallows its own failure so closing always goes on.
        /// </summary>
        private void exitAction(object o, FormClosingEventArgs e)
        {
            // close and dispose of wave player and wave streams
            shutdown = true;

            //cancel background threads if they are running
            if (loadThread != null)
            {
                try
                {
                    loadThread.Abort();
                }
                catch (Exception e2)
                {
                    ;
                }
            }
			
            if (saveThread != null)
            {
                try
                {
                    saveThread.Abort();
                }
                catch (Exception e2)
                {
                    ;
                }
            }
				
            if (commitThread != null)
            {
                try
                {
                    commitThread.Abort();
                }
                catch (Exception e2)
                {
                    ;
                }
            }
			
            if (player != null)
            {
                try
                {
                    player.Dispose();
                }
                catch (Exception e2)
                {
                    ;
                }
            }

            if (normalTrack != null)
            {
                try
                {
                    normalTrack.Close();
                }
                catch (Exception e2)
                {
                    ;
                }
            }

            if (slowTrack != null)
            {
                try
                {
                    slowTrack.Close();
                }
                catch (Exception e2)
                {
                    ;
                }
            }

            if (slowerTrack != null)
            {
                try
                {
                    slowerTrack.Close();
                }
                catch (Exception e2)
                {
                    ;
                }
            }
            // All deletes share one try, so a failure on one file skips the deletes after it.
            try
            {
                //delete all temp files
                if (File.Exists(activeWaveFile))
                {
                    File.Delete(activeWaveFile);
                }
					
                if (File.Exists(testWaveFile))
                {
                    File.Delete(testWaveFile);
                }

                if (File.Exists(tempWaveFile))
                {
                    File.Delete(tempWaveFile);
                }

                if (File.Exists(alt1SpeedFile))
                {
                    File.Delete(alt1SpeedFile);
                }

                if (File.Exists(alt2SpeedFile))
                {
                    File.Delete(alt2SpeedFile);
                }			
            }
            catch (Exception e2)
            {
                ;
            }
        }

        private void openButton_Click(object sender, EventArgs e)
        {
            OpenFileDialog fileDialog = new OpenFileDialog();
            string filter = "Supported Audio Files|*.wav;*.mp3|Wave Files|*.wav|MP3 Files|*.mp3";
            // Without the encoder only WAV is offered; filter entries are label|pattern pairs.
            if (!haveLame) filter = "Supported Audio Files|*.wav;|Wave Files|*.wav";
            fileDialog.Filter = filter;
            DialogResult result = fileDialog.ShowDialog();

            if (result == DialogResult.OK)
            {
                // Play controls stay off until setDisplay re-enables them after the load.
                enablePlayButtons(false);
                loadWaveFile(fileDialog.FileName);
            }
        }

        private void saveButton_Click(object sender, EventArgs e)
        {
            // display is null until the first load completes, so Save does nothing before then.
            if (display == null)
                return;

            SaveFileDialog fileDialog = new SaveFileDialog();
            string filter = "WAV File|*.wav|MP3 File|*.mp3";
            if (!haveLame) filter = "WAV File|*.wav";

            fileDialog.Filter = filter;
            DialogResult result = fileDialog.ShowDialog();

            if (result == DialogResult.OK)
            {
                saveWaveFile(fileDialog.FileName);
            }
        }

        private void commitButtom_Click(object sender, EventArgs e)
        {
            if (display == null)
                return;

            commitWaveFile();
        }

        private void saveWaveFile(string file)
        {
            // Built from the normal-speed reader, so the saved format follows the loaded audio,
            // not the slow copies.
            MP3Config config = new MP3Config(normalTrack.WaveFormat);
            
            if (normalTrack.WaveFormat.Channels == 1)
                config.setMono();
            // For an MP3 target the user edits config in a dialog; cancelling returns before any
            // button state changes.
            if (file.ToLower().EndsWith(".mp3"))
            {
                MP3ConfigForm mc = new MP3ConfigForm(config);
                mc.StartPosition = FormStartPosition.CenterParent;
                DialogResult result = mc.ShowDialog(this);
                if (result != DialogResult.OK) 
                    return;
            }
            // File buttons stay off until saveCallBack; playback controls remain usable during the
            // save.
            enableFileButtons(false);
            // Reads the active working file and writes the chosen path, leaving out the clip
            // regions returned by display.getClips.
            SaveActivity activity = new SaveActivity(this, activeWaveFile, file, tempWaveFile, display.getClips(), config);
            saveThread = new Thread(activity.saveFile);
            saveThread.Start();
        }

        public void saveCallBack()
        {
            // Called when saving ends; play buttons were never disabled, so only file buttons are
            // restored.
            enableFileButtons(true);
        }

        private void commitWaveFile()
        {
            enableFileButtons(false);
            enablePlayButtons(false);
            MP3Config config = new MP3Config(normalTrack.WaveFormat);
            // Source and destination are both the active working file, which is why every reader
            // is closed below before the thread starts.
            SaveActivity activity = new SaveActivity(this, activeWaveFile, activeWaveFile, tempWaveFile, display.getClips(), config);
            // Stopped before the player is disposed so no tick queries the released WaveOut.
            refreshTimer.Stop();
            if (player != null)
            { 
                try
                {
                    player.Dispose();
                }
                catch (Exception e2)
                {
                    Console.WriteLine(e2.Message);    //this is meant to filter out a failure when disposing the player if load is clicked before the wave was done loading
                }
            }

            if (normalTrack != null)
            {
                try
                {
                    normalTrack.Close();
                }
                catch (Exception e2)
                {
                    Console.WriteLine(e2.Message);
                }
            }

            if (slowTrack != null)
            {
                try
                {
                    slowTrack.Close();
                }
                catch (Exception e2)
                {
                    Console.WriteLine(e2.Message);
                }
            }

            if (slowerTrack != null)
            {
                try
                {
                    slowerTrack.Close();
                }
                catch (Exception e2)
                {
                    Console.WriteLine(e2.Message);
                }
            }
            enableFileButtons(false);
            // When done, commitCallBack reloads the rewritten file, rebuilding readers, slow
            // copies and display.
            commitThread = new Thread(activity.commitFile);
            commitThread.Start(); //this thread creates a new wave file from the original with clips removed
        }

        public void commitCallBack()
        {
            // A null path makes loadWaveFile reload the existing active working file instead of
            // importing a new source.
            loadWaveFile(null);
        }

        /// <summary>
        /// The loader overwrites the working files, so playback is stopped and all three readers
        /// closed before its thread starts. Buttons come back through setDisplay on success or
        /// mp3Error on failure.
        /// </summary>
        public void loadWaveFile(String file)
        {
            LoadActivity activity;
            activity = new LoadActivity(this, file, activeWaveFile, tempWaveFile, alt1SpeedFile, alt1Speed, alt2SpeedFile, alt2Speed);
            refreshTimer.Stop();
            playing = false;
            playButton.Text = "Play";
            if (player != null)
            {
                try
                {
                    player.Dispose();
                }
                catch (Exception e2)
                {
                    Console.WriteLine(e2.Message);    //this is meant to filter out a failure when disposing the player if load is clicked before the wave was done loading
                }
            }

            if (normalTrack != null)
            {
                try
                {
                    normalTrack.Close();
                }
                catch (Exception e2)
                {
                    Console.WriteLine(e2.Message);
                }
            }

            if (slowTrack != null)
            {
                try
                {
                    slowTrack.Close();
                }
                catch (Exception e2)
                {
                    Console.WriteLine(e2.Message);
                }
            }

            if (slowerTrack != null)
            {
                try
                {
                    slowerTrack.Close();
                }
                catch (Exception e2)
                {
                    Console.WriteLine(e2.Message);
                }
            }
            enableFileButtons(false);
            // null selects LoadActiveWave (the post-commit reload); a path selects Load, which
            // imports that source file.
            if (file == null)
            {
                loadThread = new Thread(activity.LoadActiveWave);
            }
            else
            {
                loadThread = new Thread(activity.Load);
            }
            loadThread.Start(); //this thread creates the display member 
        }

        /// <summary>
        /// The readers are opened only once the loader has written all three working files.
        /// Playback starts at the selected speed from position 0, and the new display starts with
        /// no marks. The Scroll handler is detached while the display is replaced.
        /// </summary>
        public void setDisplay(Int64[][] channels, bool success)
        {
            normalTrack = new WaveFileReader(activeWaveFile);	
            slowTrack = new WaveFileReader(alt1SpeedFile);
            slowerTrack = new WaveFileReader(alt2SpeedFile);
            track = normalTrack;
            // The speed choice survives a reload; track is set to the reader matching the checked
            // radio button.
            if (slowRadioButton.Checked)
                track = slowTrack;
            else if (slowerRadioButton.Checked)
                track = slowerTrack;

            graphPanel.Controls.Remove(display);
            trackScrollBar.Scroll -= trackScrollAction;

            // The display is built over the normal-speed reader's format, whichever speed is
            // selected.
            display = new DisplayPanel(channels, normalTrack.WaveFormat, graphPanel, new long[]{});
            graphPanel.Controls.Add(display);
            display.MouseDown += new MouseEventHandler(displayDownAction);
            display.MouseMove += new MouseEventHandler(displayMoveAction);
            trackScrollBar.Scroll += trackScrollAction;

            // Setting both to zero makes getPosition start at 0 for the new file.
            track.Position = 0;
            offset = 0;

            // A fresh WaveOut is made for every new track; speaker and player must stay the same
            // object for getPosition to match playback.
            speaker = new WaveOut();
            player = speaker;
            player.Init(track);
            refreshTimer.Start();

            enablePlayButtons(true);
            enableFileButtons(true);
            if (!success)
            {
                MessageBox.Show("The wave was loaded and editing is enabled; but, the graph was unsuccessful.");
            }
        }

        public void mp3Error()
        {
            // Only file buttons are restored; play controls stay off because no new track was set
            // up.
            MessageBox.Show("This MP3 is not supported");
            enableFileButtons(true);
        }

        /// <summary>
        /// These getters let worker objects reach the form's panel, progress bar, scroll bar,
        /// labels and display.
        /// </summary>
        public Panel getGraphPanel()
        {
            return graphPanel;
        }

        public ProgressBar getProgressBar()
        {
            return progressBar1;
        }

        public HScrollBar getScrollBar()
        {
            return trackScrollBar;
        }

        public Label getStatusLabel()
        {
            return statusLabel;
        }

        public DisplayPanel getDisplay()
        {
            return display;
        }

        public Label getFileLabel()
        {
            return fileLabel;
        }

        /// <summary>
        /// Returns -1 before any player exists. Example: after a seek to byte 441000 and 88200
        /// bytes played, it returns 529200.
        /// </summary>
        public long getPosition()
        {
            if (player != null)
                return speaker.GetPosition() + offset;
            else
                return -1;
        }

        public WaveFormat getWaveFormat()
        {
            // null before the first load.
            if (normalTrack != null)
                return normalTrack.WaveFormat;
            else
                return null;
        }

        private void refreshTimerTick(Object o, EventArgs e)
        {
            if (shutdown) return;
            // The display converts the played byte count plus offset into its own position, and
            // the scroll bar is then set from display position plus display offset.
            display.setPositionWave(speaker.GetPosition(), offset);
            // Detached around the write so the timer's update is not handled as a user scroll that
            // would rebuild the player.
            trackScrollBar.Scroll -= trackScrollAction;
            trackScrollBar.Value = display.getPosition() + display.getOffset();
            trackScrollBar.Scroll += trackScrollAction;
            // Called every tick so playback jumps over a clip region soon after entering it.
            checkClip(false);
        }

        private void progressAction(object sender, ScrollEventArgs e)
        {
        }

        private void playButton_Click(object sender, EventArgs e)
        {
            // The button text doubles as the play state: "Play" shown means paused or stopped.
            if( playButton.Text.Equals("Play") )
            {
                try
                {
                    player.Play();
                    playing = true;
                    playButton.Text = "Pause";
                }
                catch (Exception e2)
                {
                }
            }
            else
            {
                try
                {
                    player.Pause();
                    playing = false;
                    playButton.Text = "Play";
                }
                catch (Exception e2)
                {
                }
            }
        }

        private void trackScrollBarAction(object sender,ScrollEventArgs e)
        {
            // A change of zero is taken as the point to rebuild the player and seek; a nonzero
            // change only moves the display, leaving Play disabled until a later event with no
            // change.
            int diff = Math.Abs(e.OldValue - e.NewValue);
            if (diff == 0) //force an update when the value is 0; this fixes mouse wheel forward and radio button arrow keys after left button all the way left
            {
                trackScrollAdjusted(true);
                return;
            }
            trackScrollAdjusted(false);
        }

        /// <summary>
        /// Always leaves playback paused. done=false only moves the display, as used while
        /// scrolling or repeating steps; done=true also calls movePosition to rebuild the player at
        /// the new spot.
        /// </summary>
        private void trackScrollAdjusted(bool done)
        {
            refreshTimer.Stop();
            try
            {
                player.Dispose();
            }
            catch (Exception e2)
            {
            }
            player.Stop();
            playing = false;
            playButton.Text = "Play";
            playButton.Enabled = false;
            int position = trackScrollBar.Value;
			
            // Clamped to the display's maximum; e.g. a value of 5200 with getMax 5000 becomes
            // 5000.
            if (position > display.getMax())
            {
                position = display.getMax();
            }
            display.setPosition(position, 0);
            display.Refresh();
            if (done)
            {
                movePosition(position);
            }
        }

        /// <summary>
        /// The new WaveOut counts from 0, so offset is set to the byte position for this scroll
        /// position and the reader is seeked there; offset plus GetPosition then keeps tracking the
        /// true position.
        /// </summary>
        private void movePosition(int position)
        {
            speaker = new WaveOut();
            player = speaker;
            player.Init(track);
            offset = display.getWavePosition(position);
            track.Seek(offset, System.IO.SeekOrigin.Begin);
            refreshTimer.Start();
            playButton.Enabled = true;
        }

        /// <summary>
        /// Does nothing unless playing. A positive result from display.inClip is used as the scroll
        /// position to jump to; disposed tells whether the caller has already released the player.
        /// playing is untouched by movePosition, so playback resumes after the jump. Returns
        /// whether a jump happened.
        /// </summary>
        private bool checkClip(bool disposed)
        {
            if (!playing)
                return false;
            int clipRemainingOffset = display.inClip(trackScrollBar.Value);
            if (clipRemainingOffset > 0)
            {
                if (!disposed)
                {
                    refreshTimer.Stop();
                    player.Dispose();
                }
                movePosition(clipRemainingOffset);
                if (playing)
                {
                    player.Play();
                }
                return true;
            }
            return false;
        }

        /// <summary>
        /// Every control that needs a loaded track; enabled together by setDisplay and disabled
        /// before each load.
        /// </summary>
        private void enablePlayButtons(bool state)
        {
            playButton.Enabled = state;
            clipButton.Enabled = state;
            trackScrollBar.Enabled = state;
            addMarkButton.Enabled = state;
            removeMarkButton.Enabled = state;
            previousMarkButton.Enabled = state;
            fwd10Button.Enabled = state;
            fwd100Button.Enabled = state;
            fwd1000Button.Enabled = state;
            rev10Button.Enabled = state;
            rev100Button.Enabled = state;
            rev1000Button.Enabled = state;
            trueTestButton.Enabled = state;
            normalRadioButton.Enabled = state;
            slowRadioButton.Enabled = state;
            slowerRadioButton.Enabled = state;
            moveStartButton.Enabled = state;
            nextMarkButton.Enabled = state;
        }

        /// <summary>
        /// Load, Save and Commit; disabled while any worker thread runs.
        /// </summary>
        private void enableFileButtons(bool state)
        {
            openButton.Enabled = state;
            saveButton.Enabled = state;
            commitButton.Enabled = state;
        }

        private void AudioForm_Load(object sender, EventArgs e)
        {

        }

        private void addMarkButton_Click(object sender, EventArgs e)
        {
            // Pauses first so the mark lands on the position the user sees.
            try
            {
                player.Pause();
                playing = false;
                playButton.Text = "Play";
            }
            catch (Exception e2)
            {
            }
            display.addMark(trackScrollBar.Value);
            // Rebuilds the player at the marked position.
            trackScrollAdjusted(true);
        }

        private void removeMarkButton_Click(object sender, EventArgs e)
        {
            // Only the display changes; the audio position is not moved.
            display.removeMark(trackScrollBar.Value);
        }

        private void previousMarkButton_Click(object sender, EventArgs e)
        {
            int target = display.previousMark(trackScrollBar.Value);
            // A negative result means no mark in that direction, and the position stays as it is.
            if (target >= 0)
            {
                trackScrollBar.Value = target;
                trackScrollAdjusted(true);
            }
        }

        private void nextMarkButton_Click(object sender, EventArgs e)
        {
            int target = display.nextMark(trackScrollBar.Value);
            if (target >= 0)
            {
                trackScrollBar.Value = target;
                trackScrollAdjusted(true);
            }
        }

        private void displayDownAction(Object o, MouseEventArgs e)
        {
            try
            {
                player.Pause();
                playing = false;
                playButton.Text = "Play";
            }
            catch (Exception e2)
            {
            }
            // Any button press pauses playback; a right click also toggles the clip at the clicked
            // spot.
            if (e.Button.Equals(MouseButtons.Right))
            {
                // The display is centred on the scroll value, so x is mapped relative to its
                // middle; e.g. width 370, scroll 1000, click at x 200 gives 1000 + 200 - 185 =
                // 1015.
                int position = e.Location.X + trackScrollBar.Value - display.Width/2;
                display.toggleClip(position);
            }
        }
        
        private void displayMoveAction(Object o, MouseEventArgs e)
        {
            int x = e.Location.X;
            if (e.Button.Equals(MouseButtons.Left))
            {
                // Dragging moves the position opposite to the mouse, like pulling the waveform;
                // e.g. dragging 5 px left adds 5.
                int position = lastDisplayMouseX - x + trackScrollBar.Value;
                // Moves that would leave 0 to Maximum-1 are ignored.
                if(position >= 0 && position < trackScrollBar.Maximum)
                {
                    trackScrollBar.Value = position;
                    trackScrollAdjusted(true);
                }
            }
            // Updated on every move, with or without a button, so a drag's first step measures
            // from the last hover position.
            lastDisplayMouseX = x;
        }

        private void clipButton_Click(object sender, EventArgs e)
        {
            display.toggleClip(trackScrollBar.Value);
        }

        private float getSpeed()
        {
            if (slowRadioButton.Checked) return alt1Speed;
            if (slowerRadioButton.Checked) return alt2Speed;
            return 1.0f;
        }

        private void speedChange()
        {
            if (playing)
                player.Pause();
            refreshTimer.Stop();
            // The played count is folded into offset before the player is disposed, since the new
            // WaveOut starts counting from 0.
            offset = speaker.GetPosition() + offset;
            player.Dispose();
            if (normalRadioButton.Checked)
            {
                track = normalTrack;
            }
            else if (slowRadioButton.Checked)
            {
                track = slowTrack;
            }
            else if (slowerRadioButton.Checked)
            {
                track = slowerTrack;
            }
            speaker = new WaveOut();
            player = speaker;
            player.Init(track);
            // The new reader is seeked to the same byte offset the old one had reached, then
            // playback resumes if it was running.
            track.Seek(offset, System.IO.SeekOrigin.Begin);
            if (playing)
            {
                player.Play();
            }
            refreshTimer.Start();
        }

        /// <summary>
        /// CheckedChanged fires on both the button being cleared and the one being set; the Checked
        /// test makes each switch run speedChange once.
        /// </summary>
        private void normalRadioButton_CheckedChanged(object sender, EventArgs e)
        {
            if (normalRadioButton.Checked)
            {
                speedChange();
            }
        }

        private void slowRadioButton_CheckedChanged(object sender, EventArgs e)
        {
            if (slowRadioButton.Checked)
            {
                speedChange();
            }
        }

        private void slowerRadioButton_CheckedChanged(object sender, EventArgs e)
        {
            if (slowerRadioButton.Checked)
            {
                speedChange();
            }
        }
        
        /// <summary>
        /// Adds fwdRevValue and clamps to 0..getMax; e.g. 4950 + 100 with max 5000 gives 5000. Only
        /// the display moves here (done=false); the audio seek waits for mouseUpFwdRev or the end
        /// of the repeat.
        /// </summary>
        private void incScrollBar()
        {
            int max = display.getMax();
            int startValue = trackScrollBar.Value;
            if (trackScrollBar.Value + fwdRevValue <= max && trackScrollBar.Value + fwdRevValue >= 0)
            {
                trackScrollBar.Value = trackScrollBar.Value + fwdRevValue;
            }
            else if (trackScrollBar.Value + fwdRevValue > max)
            {
                trackScrollBar.Value = max;
            }
            else if (trackScrollBar.Value + fwdRevValue < 0)
            {
                trackScrollBar.Value = 0;
            }
            if(trackScrollBar.Value != startValue)
            {
                trackScrollAdjusted(false);
            }
        }

        private void fwd10Button_Down(object sender, MouseEventArgs e)
        {
            // The button labels pair 10 scroll units with 0.1 s, 100 with 1.0 s and 1000 with 10
            // s.
            fwdRevValue = 10;
            incScrollBar();
        }

        private void fwd100Button_Down(object sender, MouseEventArgs e)
        {
            fwdRevValue = 100;
            incScrollBar();
        }

        private void fwd1000Button_Down(object sender, MouseEventArgs e)
        {
            fwdRevValue = 1000;
            incScrollBar();
        }

        private void rev10Button_Down(object sender, MouseEventArgs e)
        {
            fwdRevValue = -10;
            incScrollBar();
        }

        private void rev100Button_Down(object sender, MouseEventArgs e)
        {
            fwdRevValue = -100;
            incScrollBar();
        }

        private void rev1000Button_Down(object sender, MouseEventArgs e)
        {
            fwdRevValue = -1000;
            incScrollBar();
        }

        private void mouseDownFwdRev(Object o, MouseEventArgs e)    //start timer to possibly repeat wave offset
        {
            mouseDown = true;
            fwdRevDelayStartTimer.Start();
        }

        private void mouseUpFwdRev(Object o, MouseEventArgs e)    //stop timer and stop repeat wave offset; however, still offset single instance and normal update
        {
            fwdRevDelayStartTimer.Stop();
            mouseDown = false;

            // A quick press gets its seek here; during a repeat the pulse timer does the final
            // seek instead.
            if (!pulseStart)
            {
                trackScrollAdjusted(true);
            }
        }

        private void fwdRevDelayStartTimerAction(Object o, EventArgs e) //this will start repeat wave offset if mouse remains down for delay seconds
        {
            // Set before checking mouseDown so a release from now on defers its seek to the pulse
            // timer.
            pulseStart = true;
            fwdRevDelayStartTimer.Stop();
            if (mouseDown)
            { 
                fwdRevPulseTimer.Start();
            }
            else
            {
                pulseStart = false; //allow the last single step refresh
            }
        }

        private void fwdRevPulseTimerAction(Object o, EventArgs e) //repeat wave offset and screen update
        {
            if (mouseDown)
            {
                // Each pulse steps by the same fwdRevValue chosen at press.
                incScrollBar();
            }
            else  //stop repeat and force one last screen refresh skipping actual wave refresh
            {
                pulseStart = false;    //allow the last single step refresh
                fwdRevPulseTimer.Stop();
                trackScrollAdjusted(true); //single step never called (see incScrollBar) because repeat begain so do it now
            }

        }


        private void trueTestButton_Click(object sender, EventArgs e)
        {
            // Playback is paused before the test dialog opens; the dialog gets the active and test
            // working file paths.
            if (!playButton.Text.Equals("Play"))
            {
                try
                {
                    player.Pause();
                    playing = false;
                    playButton.Text = "Play";
                }
                catch (Exception e2)
                {
                }
            }
            TrueTestForm ttf = new TrueTestForm(this, activeWaveFile, testWaveFile);
            ttf.StartPosition = FormStartPosition.CenterParent;
            ttf.ShowDialog(this);
        }

        private void moveStartButton_Click(object sender, EventArgs e)
        {
            // Jumps to the start and rebuilds the player there.
            trackScrollBar.Value = 0;
            trackScrollAdjusted(true);
        }
        
        /// <summary>
        /// Accepts only a drop of exactly one file with a supported extension; filename holds the
        /// first dropped path even when the drop is refused.
        /// </summary>
        protected bool GetFilename(out String filename, DragEventArgs e)
        {
            bool ret = false;
            filename = String.Empty;
           
            if (e.Data.GetDataPresent(DataFormats.FileDrop, false) == true)
            {
                String[] files = (String[])e.Data.GetData(DataFormats.FileDrop);
                if (files.Length == 1)
                {
                    filename = files[0];
                    string extension = Path.GetExtension(filename).ToLower();
                    if (extension == ".wav" || (extension == ".mp3" && haveLame))
                        ret = true;
                }
            }
            return ret;
        }

        private void graphPanel_DragDrop(object sender, DragEventArgs e)
        {
            String file;
            bool CanDrop = GetFilename(out file, e);
            if (CanDrop == true)
            {
                // The drag icon is hidden before loading starts.
                thumbnail.Visible = false;
                enablePlayButtons(false);
                loadWaveFile(file);
            }
        }

        private void graphPanel_DragEnter(object sender, DragEventArgs e)
        {
            String file;
            bool CanDrop = GetFilename(out file, e);
            if (CanDrop == true)
            {
                e.Effect = DragDropEffects.Copy;
            }
            else
            {
                e.Effect = DragDropEffects.None;
            }


        }

        private void graphPanel_DragOver(object sender, DragEventArgs e)
        {
            String file;
            bool CanDrop = GetFilename(out file, e);

            if (CanDrop == true)
            {
                // Drag coordinates are in screen space, so they are converted to panel coordinates
                // and the icon is centred on the pointer; e.g. a 20x19 icon at panel point (100,
                // 50) is placed at (90, 41).
                Point p = graphPanel.PointToClient(new Point(e.X, e.Y));
                p.X -= thumbnail.Width/2;
                p.Y -= thumbnail.Height/2;
                thumbnail.Location = p;
                thumbnail.Visible = true;
            }
            else
            {
                thumbnail.Visible = false;
            }

        }

        private void graphPanel_DragLeave(object sender, EventArgs e)
        {
            thumbnail.Visible = false;
        }

        private void helpToolStripMenuItem1_Click(object sender, EventArgs e)
        {
            Help.ShowHelp(this, "Help.chm");
        }

        private void aboutToolStripMenuItem_Click(object sender, EventArgs e)
        {
            AboutForm about = new AboutForm();
            about.StartPosition = FormStartPosition.CenterParent;
            about.ShowDialog();
        }

        private void donateToolStripMenuItem_Click(object sender, EventArgs e)
        {
            DonateForm donate = new DonateForm();
            donate.StartPosition = FormStartPosition.CenterParent;
            DialogResult result = donate.ShowDialog(this);
           
            if (result == DialogResult.OK)
            {
                // The site is opened only when the dialog returns OK.
                System.Diagnostics.Process.Start("http://www.clipper-vendor.example");
            }
        }

        private void updatesToolStripMenuItem_Click(object sender, EventArgs e)
        {
            UpdateForm update = new UpdateForm();
            update.StartPosition = FormStartPosition.CenterParent;
            DialogResult result = update.ShowDialog(this);
            
            if (result == DialogResult.OK)
            {
                System.Diagnostics.Process.Start("http://www.clipper-vendor.example");
            }
            
        }

        private void mP3ToolStripMenuItem_Click(object sender, EventArgs e)
        {
            LameBrowser lb = new LameBrowser();
            DialogResult result = lb.ShowDialog();
            // The dialog result is only written to the console; this handler changes no state
            // itself.
            Console.Write(result.GetType().Name);
        }

        /// <summary>
        /// Clean up any resources being used.
        /// </summary>
        protected override void Dispose(bool disposing)
        {
            // components holds designer-created parts; the audio objects are released in
            // exitAction instead.
            if (disposing && (components != null))
            {
                components.Dispose();
            }
            base.Dispose(disposing);
        }

        /// <summary>
        /// Builds the layout and wires the click, drag and speed handlers; the step buttons get
        /// their mouse handlers in the constructor, and the Text set here is replaced there by
        /// title and version.
        /// </summary>
        private void InitializeComponent()
        {
            System.ComponentModel.ComponentResourceManager resources = new System.ComponentModel.ComponentResourceManager(typeof(AudioForm));
            this.openButton = new System.Windows.Forms.Button();
            this.playButton = new System.Windows.Forms.Button();
            this.progressBar1 = new System.Windows.Forms.ProgressBar();
            this.graphPanel = new System.Windows.Forms.Panel();
            this.thumbnail = new System.Windows.Forms.PictureBox();
            this.trackScrollBar = new System.Windows.Forms.HScrollBar();
            this.addMarkButton = new System.Windows.Forms.Button();
            this.previousMarkButton = new System.Windows.Forms.Button();
            this.removeMarkButton = new System.Windows.Forms.Button();
            this.clipButton = new System.Windows.Forms.Button();
            this.panel1 = new System.Windows.Forms.Panel();
            this.speedLabel = new System.Windows.Forms.Label();
            this.slowerRadioButton = new System.Windows.Forms.RadioButton();
            this.slowRadioButton = new System.Windows.Forms.RadioButton();
            this.normalRadioButton = new System.Windows.Forms.RadioButton();
            this.rev10Button = new System.Windows.Forms.Button();
            this.rev100Button = new System.Windows.Forms.Button();
            this.rev1000Button = new System.Windows.Forms.Button();
            this.fwd10Button = new System.Windows.Forms.Button();
            this.fwd100Button = new System.Windows.Forms.Button();
            this.fwd1000Button = new System.Windows.Forms.Button();
            this.statusLabel = new System.Windows.Forms.Label();
            this.trueTestButton = new System.Windows.Forms.Button();
            this.commitButton = new System.Windows.Forms.Button();
            this.saveButton = new System.Windows.Forms.Button();
            this.moveStartButton = new System.Windows.Forms.Button();
            this.nextMarkButton = new System.Windows.Forms.Button();
            this.fileLabel = new System.Windows.Forms.Label();
            this.menuStrip1 = new System.Windows.Forms.MenuStrip();
            this.helpToolStripMenuItem = new System.Windows.Forms.ToolStripMenuItem();
            this.helpToolStripMenuItem1 = new System.Windows.Forms.ToolStripMenuItem();
            this.aboutToolStripMenuItem = new System.Windows.Forms.ToolStripMenuItem();
            this.updatesToolStripMenuItem = new System.Windows.Forms.ToolStripMenuItem();
            this.donateToolStripMenuItem = new System.Windows.Forms.ToolStripMenuItem();
            this.mP3ToolStripMenuItem = new System.Windows.Forms.ToolStripMenuItem();
            this.graphPanel.SuspendLayout();
            ((System.ComponentModel.ISupportInitialize)(this.thumbnail)).BeginInit();
            this.panel1.SuspendLayout();
            this.menuStrip1.SuspendLayout();
            this.SuspendLayout();
            // 
            // openButton
            // 
            this.openButton.Location = new System.Drawing.Point(436, 91);
            this.openButton.Name = "openButton";
            this.openButton.Size = new System.Drawing.Size(75, 23);
            this.openButton.TabIndex = 0;
            this.openButton.Text = "Load";
            this.openButton.UseVisualStyleBackColor = true;
            this.openButton.Click += new EventHandler(openButton_Click);
            // 
            // playButton
            // 
            this.playButton.Location = new System.Drawing.Point(27, 383);
            this.playButton.Name = "playButton";
            this.playButton.Size = new System.Drawing.Size(180, 47);
            this.playButton.TabIndex = 5;
            this.playButton.Text = "Play";
            this.playButton.UseVisualStyleBackColor = true;
            this.playButton.Click += new EventHandler(playButton_Click);
            // 
            // progressBar1
            // 
            this.progressBar1.Location = new System.Drawing.Point(27, 436);
            this.progressBar1.Name = "progressBar1";
            this.progressBar1.Size = new System.Drawing.Size(370, 23);
            this.progressBar1.TabIndex = 7;
            // 
            // graphPanel
            // 
            this.graphPanel.AllowDrop = true;
            this.graphPanel.BorderStyle = System.Windows.Forms.BorderStyle.FixedSingle;
            this.graphPanel.Controls.Add(this.thumbnail);
            this.graphPanel.Location = new System.Drawing.Point(27, 46);
            this.graphPanel.Name = "graphPanel";
            this.graphPanel.Size = new System.Drawing.Size(370, 228);
            this.graphPanel.TabIndex = 8;
            this.graphPanel.DragDrop += new DragEventHandler(graphPanel_DragDrop);
            this.graphPanel.DragEnter += new DragEventHandler(graphPanel_DragEnter);
            this.graphPanel.DragOver += new DragEventHandler(graphPanel_DragOver);
            this.graphPanel.DragLeave += new EventHandler(graphPanel_DragLeave);
            // 
            // thumbnail
            // 
            this.thumbnail.Image = global::AudioClipper.Properties.Resources.Note;
            this.thumbnail.Location = new System.Drawing.Point(135, 74);
            this.thumbnail.Name = "thumbnail";
            this.thumbnail.Size = new System.Drawing.Size(20, 19);
            this.thumbnail.TabIndex = 0;
            this.thumbnail.TabStop = false;
            this.thumbnail.Visible = false;
            // 
            // trackScrollBar
            // 
            this.trackScrollBar.Location = new System.Drawing.Point(29, 277);
            this.trackScrollBar.Name = "trackScrollBar";
            this.trackScrollBar.Size = new System.Drawing.Size(370, 17);
            this.trackScrollBar.TabIndex = 9;
            // 
            // addMarkButton
            // 
            this.addMarkButton.Location = new System.Drawing.Point(217, 383);
            this.addMarkButton.Name = "addMarkButton";
            this.addMarkButton.Size = new System.Drawing.Size(180, 47);
            this.addMarkButton.TabIndex = 10;
            this.addMarkButton.Text = "Mark";
            this.addMarkButton.UseVisualStyleBackColor = true;
            this.addMarkButton.Click += new EventHandler(addMarkButton_Click);
            // 
            // previousMarkButton
            // 
            this.previousMarkButton.Location = new System.Drawing.Point(100, 327);
            this.previousMarkButton.Name = "previousMarkButton";
            this.previousMarkButton.Size = new System.Drawing.Size(68, 50);
            this.previousMarkButton.TabIndex = 11;
            this.previousMarkButton.Text = "Previous Mark";
            this.previousMarkButton.UseVisualStyleBackColor = true;
            this.previousMarkButton.Click += new EventHandler(previousMarkButton_Click);
            // 
            // removeMarkButton
            // 
            this.removeMarkButton.Location = new System.Drawing.Point(174, 325);
            this.removeMarkButton.Name = "removeMarkButton";
            this.removeMarkButton.Size = new System.Drawing.Size(78, 52);
            this.removeMarkButton.TabIndex = 12;
            this.removeMarkButton.Text = "Remove Mark";
            this.removeMarkButton.UseVisualStyleBackColor = true;
            this.removeMarkButton.Click += new EventHandler(removeMarkButton_Click);
            // 
            // clipButton
            // 
            this.clipButton.Location = new System.Drawing.Point(332, 327);
            this.clipButton.Name = "clipButton";
            this.clipButton.Size = new System.Drawing.Size(65, 50);
            this.clipButton.TabIndex = 13;
            this.clipButton.Text = "Clip";
            this.clipButton.UseVisualStyleBackColor = true;
            this.clipButton.Click += new EventHandler(clipButton_Click);
            // 
            // panel1
            // 
            this.panel1.BorderStyle = System.Windows.Forms.BorderStyle.FixedSingle;
            this.panel1.Controls.Add(this.speedLabel);
            this.panel1.Controls.Add(this.slowerRadioButton);
            this.panel1.Controls.Add(this.slowRadioButton);
            this.panel1.Controls.Add(this.normalRadioButton);
            this.panel1.Location = new System.Drawing.Point(428, 306);
            this.panel1.Name = "panel1";
            this.panel1.Size = new System.Drawing.Size(93, 138);
            this.panel1.TabIndex = 14;
            // 
            // speedLabel
            // 
            this.speedLabel.AutoSize = true;
            this.speedLabel.Font = new System.Drawing.Font("Microsoft Sans Serif", 12F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, ((byte)(0)));
            this.speedLabel.Location = new System.Drawing.Point(11, 9);
            this.speedLabel.Name = "speedLabel";
            this.speedLabel.Size = new System.Drawing.Size(56, 20);
            this.speedLabel.TabIndex = 3;
            this.speedLabel.Text = "Speed";
            // 
            // slowerRadioButton
            // 
            this.slowerRadioButton.AutoSize = true;
            this.slowerRadioButton.Location = new System.Drawing.Point(9, 110);
            this.slowerRadioButton.Name = "slowerRadioButton";
            this.slowerRadioButton.Size = new System.Drawing.Size(57, 17);
            this.slowerRadioButton.TabIndex = 2;
            this.slowerRadioButton.Text = "Slower";
            this.slowerRadioButton.UseVisualStyleBackColor = true;
            this.slowerRadioButton.CheckedChanged += new EventHandler(slowerRadioButton_CheckedChanged);
            // 
            // slowRadioButton
            // 
            this.slowRadioButton.AutoSize = true;
            this.slowRadioButton.Location = new System.Drawing.Point(9, 78);
            this.slowRadioButton.Name = "slowRadioButton";
            this.slowRadioButton.Size = new System.Drawing.Size(48, 17);
            this.slowRadioButton.TabIndex = 1;
            this.slowRadioButton.Text = "Slow";
            this.slowRadioButton.UseVisualStyleBackColor = true;
            this.slowRadioButton.CheckedChanged += new EventHandler(slowRadioButton_CheckedChanged);
            // 
            // normalRadioButton
            // 
            this.normalRadioButton.AutoSize = true;
            this.normalRadioButton.Checked = true;
            this.normalRadioButton.Location = new System.Drawing.Point(9, 46);
            this.normalRadioButton.Name = "normalRadioButton";
            this.normalRadioButton.Size = new System.Drawing.Size(58, 17);
            this.normalRadioButton.TabIndex = 0;
            this.normalRadioButton.TabStop = true;
            this.normalRadioButton.Text = "Normal";
            this.normalRadioButton.UseVisualStyleBackColor = true;
            this.normalRadioButton.CheckedChanged += new EventHandler(normalRadioButton_CheckedChanged);
            // 
            // rev10Button
            // 
            this.rev10Button.Location = new System.Drawing.Point(152, 298);
            this.rev10Button.Name = "rev10Button";
            this.rev10Button.Size = new System.Drawing.Size(56, 23);
            this.rev10Button.TabIndex = 15;
            this.rev10Button.Text = "←0.1S";
            this.rev10Button.UseVisualStyleBackColor = true;
            // 
            // rev100Button
            // 
            this.rev100Button.Location = new System.Drawing.Point(90, 298);
            this.rev100Button.Name = "rev100Button";
            this.rev100Button.Size = new System.Drawing.Size(56, 23);
            this.rev100Button.TabIndex = 16;
            this.rev100Button.Text = "←1.0S";
            this.rev100Button.UseVisualStyleBackColor = true;
            // 
            // rev1000Button
            // 
            this.rev1000Button.Location = new System.Drawing.Point(27, 298);
            this.rev1000Button.Name = "rev1000Button";
            this.rev1000Button.Size = new System.Drawing.Size(56, 23);
            this.rev1000Button.TabIndex = 17;
            this.rev1000Button.Text = "←10S";
            this.rev1000Button.UseVisualStyleBackColor = true;
            // 
            // fwd10Button
            // 
            this.fwd10Button.Location = new System.Drawing.Point(217, 298);
            this.fwd10Button.Name = "fwd10Button";
            this.fwd10Button.Size = new System.Drawing.Size(56, 23);
            this.fwd10Button.TabIndex = 18;
            this.fwd10Button.Text = "0.1S→";
            this.fwd10Button.UseVisualStyleBackColor = true;
            // 
            // fwd100Button
            // 
            this.fwd100Button.Location = new System.Drawing.Point(279, 298);
            this.fwd100Button.Name = "fwd100Button";
            this.fwd100Button.Size = new System.Drawing.Size(56, 23);
            this.fwd100Button.TabIndex = 0;
            this.fwd100Button.Text = "1.0S→";
            this.fwd100Button.UseVisualStyleBackColor = true;
            // 
            // fwd1000Button
            // 
            this.fwd1000Button.Location = new System.Drawing.Point(341, 298);
            this.fwd1000Button.Name = "fwd1000Button";
            this.fwd1000Button.Size = new System.Drawing.Size(56, 23);
            this.fwd1000Button.TabIndex = 1;
            this.fwd1000Button.Text = "10S→";
            this.fwd1000Button.UseVisualStyleBackColor = true;
            // 
            // statusLabel
            // 
            this.statusLabel.AutoSize = true;
            this.statusLabel.Location = new System.Drawing.Point(24, 462);
            this.statusLabel.Name = "statusLabel";
            this.statusLabel.Size = new System.Drawing.Size(60, 13);
            this.statusLabel.TabIndex = 19;
            this.statusLabel.Text = "Status: Idle";
            // 
            // trueTestButton
            // 
            this.trueTestButton.Location = new System.Drawing.Point(436, 277);
            this.trueTestButton.Name = "trueTestButton";
            this.trueTestButton.Size = new System.Drawing.Size(75, 23);
            this.trueTestButton.TabIndex = 20;
            this.trueTestButton.Text = "True Test";
            this.trueTestButton.UseVisualStyleBackColor = true;
            this.trueTestButton.Click += new EventHandler(trueTestButton_Click);
            // 
            // commitButton
            // 
            this.commitButton.Location = new System.Drawing.Point(436, 192);
            this.commitButton.Name = "commitButton";
            this.commitButton.Size = new System.Drawing.Size(75, 23);
            this.commitButton.TabIndex = 21;
            this.commitButton.Text = "Commit";
            this.commitButton.UseVisualStyleBackColor = true;
            this.commitButton.Click += new EventHandler(commitButtom_Click);
            // 
            // saveButton
            // 
            this.saveButton.Location = new System.Drawing.Point(436, 142);
            this.saveButton.Name = "saveButton";
            this.saveButton.Size = new System.Drawing.Size(75, 23);
            this.saveButton.TabIndex = 22;
            this.saveButton.Text = "Save";
            this.saveButton.UseVisualStyleBackColor = true;
            this.saveButton.Click += new EventHandler(saveButton_Click);
            // 
            // moveStartButton
            // 
            this.moveStartButton.Location = new System.Drawing.Point(28, 327);
            this.moveStartButton.Name = "moveStartButton";
            this.moveStartButton.Size = new System.Drawing.Size(65, 50);
            this.moveStartButton.TabIndex = 23;
            this.moveStartButton.Text = "Start Over";
            this.moveStartButton.UseVisualStyleBackColor = true;
            this.moveStartButton.Click += new EventHandler(moveStartButton_Click);
            // 
            // nextMarkButton
            // 
            this.nextMarkButton.Location = new System.Drawing.Point(258, 327);
            this.nextMarkButton.Name = "nextMarkButton";
            this.nextMarkButton.Size = new System.Drawing.Size(68, 50);
            this.nextMarkButton.TabIndex = 24;
            this.nextMarkButton.Text = "Next Mark";
            this.nextMarkButton.UseVisualStyleBackColor = true;
            this.nextMarkButton.Click += new EventHandler(nextMarkButton_Click);
            // 
            // fileLabel
            // 
            this.fileLabel.AutoSize = true;
            this.fileLabel.Location = new System.Drawing.Point(36, 30);
            this.fileLabel.Name = "fileLabel";
            this.fileLabel.Size = new System.Drawing.Size(20, 13);
            this.fileLabel.TabIndex = 25;
            this.fileLabel.Text = "file";
            // 
            // menuStrip1
            // 
            this.menuStrip1.Items.AddRange(new System.Windows.Forms.ToolStripItem[] {
            this.helpToolStripMenuItem,
            this.mP3ToolStripMenuItem});
            this.menuStrip1.Location = new System.Drawing.Point(0, 0);
            this.menuStrip1.Name = "menuStrip1";
            this.menuStrip1.Size = new System.Drawing.Size(533, 24);
            this.menuStrip1.TabIndex = 27;
            this.menuStrip1.Text = "menuStrip1";
            // 
            // helpToolStripMenuItem
            // 
            this.helpToolStripMenuItem.DropDownItems.AddRange(new System.Windows.Forms.ToolStripItem[] {
            this.helpToolStripMenuItem1,
            this.aboutToolStripMenuItem,
            this.updatesToolStripMenuItem,
            this.donateToolStripMenuItem});
            this.helpToolStripMenuItem.Name = "helpToolStripMenuItem";
            this.helpToolStripMenuItem.Size = new System.Drawing.Size(44, 20);
            this.helpToolStripMenuItem.Text = "Help";
            // 
            // helpToolStripMenuItem1
            // 
            this.helpToolStripMenuItem1.Name = "helpToolStripMenuItem1";
            this.helpToolStripMenuItem1.Size = new System.Drawing.Size(117, 22);
            this.helpToolStripMenuItem1.Text = "Help";
            this.helpToolStripMenuItem1.Click += new EventHandler(helpToolStripMenuItem1_Click);
            // 
            // aboutToolStripMenuItem
            // 
            this.aboutToolStripMenuItem.Name = "aboutToolStripMenuItem";
            this.aboutToolStripMenuItem.Size = new System.Drawing.Size(117, 22);
            this.aboutToolStripMenuItem.Text = "About";
            this.aboutToolStripMenuItem.Click += new EventHandler(aboutToolStripMenuItem_Click);
            // 
            // updatesToolStripMenuItem
            // 
            this.updatesToolStripMenuItem.Name = "updatesToolStripMenuItem";
            this.updatesToolStripMenuItem.Size = new System.Drawing.Size(117, 22);
            this.updatesToolStripMenuItem.Text = "Updates";
            this.updatesToolStripMenuItem.Click += new EventHandler(updatesToolStripMenuItem_Click);
            // 
            // donateToolStripMenuItem
            // 
            this.donateToolStripMenuItem.Name = "donateToolStripMenuItem";
            this.donateToolStripMenuItem.Size = new System.Drawing.Size(117, 22);
            this.donateToolStripMenuItem.Text = "Donate";
            this.donateToolStripMenuItem.Click += new EventHandler(donateToolStripMenuItem_Click);
            // 
            // mP3ToolStripMenuItem
            // 
            this.mP3ToolStripMenuItem.Name = "mP3ToolStripMenuItem";
            this.mP3ToolStripMenuItem.Size = new System.Drawing.Size(43, 20);
            this.mP3ToolStripMenuItem.Text = "MP3";
            this.mP3ToolStripMenuItem.Click += new EventHandler(mP3ToolStripMenuItem_Click); 
            // 
            // AudioForm
            // 
            this.AutoScaleDimensions = new System.Drawing.SizeF(6F, 13F);
            this.AutoScaleMode = System.Windows.Forms.AutoScaleMode.Font;
            this.ClientSize = new System.Drawing.Size(533, 484);
            this.Controls.Add(this.fileLabel);
            this.Controls.Add(this.nextMarkButton);
            this.Controls.Add(this.moveStartButton);
            this.Controls.Add(this.saveButton);
            this.Controls.Add(this.commitButton);
            this.Controls.Add(this.trueTestButton);
            this.Controls.Add(this.statusLabel);
            this.Controls.Add(this.fwd10Button);
            this.Controls.Add(this.rev10Button);
            this.Controls.Add(this.fwd100Button);
            this.Controls.Add(this.fwd1000Button);
            this.Controls.Add(this.rev100Button);
            this.Controls.Add(this.panel1);
            this.Controls.Add(this.rev1000Button);
            this.Controls.Add(this.clipButton);
            this.Controls.Add(this.removeMarkButton);
            this.Controls.Add(this.previousMarkButton);
            this.Controls.Add(this.addMarkButton);
            this.Controls.Add(this.trackScrollBar);
            this.Controls.Add(this.graphPanel);
            this.Controls.Add(this.progressBar1);
            this.Controls.Add(this.playButton);
            this.Controls.Add(this.openButton);
            this.Controls.Add(this.menuStrip1);
            this.Icon = ((System.Drawing.Icon)(resources.GetObject("$this.Icon")));
            this.MainMenuStrip = this.menuStrip1;
            this.Name = "AudioForm";
            this.Text = "Audio Cliper";
            this.Load += new EventHandler(AudioForm_Load);
            this.graphPanel.ResumeLayout(false);
            ((System.ComponentModel.ISupportInitialize)(this.thumbnail)).EndInit();
            this.panel1.ResumeLayout(false);
            this.panel1.PerformLayout();
            this.menuStrip1.ResumeLayout(false);
            this.menuStrip1.PerformLayout();
            this.ResumeLayout(false);
            this.PerformLayout();

        }
    }
}
