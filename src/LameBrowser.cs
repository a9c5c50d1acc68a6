/*
 * Shows the encoder path saved in the location file and lets the user pick a new lame_enc.dll; OK
 * writes that pick back to the file. The constructor reads only the first line, and OK writes the
 * path followed by a newline, so the saved line is what gets read next time.
 */
using System;
using System.IO;
using System.Windows.Forms;

namespace AudioClipper
{
    /// <summary>
    /// Locates the encoder library for the MP3 menu. The path is saved in
    /// AudioForm.lameLocationFile, which only the main window's constructor reads, so MP3 comes on
    /// at the next start.
    /// </summary>
    public class LameBrowser : Form
    {
        /// <summary>
        /// The file picked with Browse in this dialog; null while none was picked, when OK saves
        /// nothing.
        /// </summary>
        private string chosenFile;

        private Label pathLabel;
        private TextBox pathTextBox;
        private Button browseButton;
        private Button okButton;
        private Button cancelButton;

        public LameBrowser()
        {
            this.InitializeComponent();
            // With no saved file, the text box starts empty.
            if (File.Exists(AudioForm.lameLocationFile))
            {
                using (StreamReader file = new StreamReader(AudioForm.lameLocationFile))
                {
                    pathTextBox.Text = file.ReadLine();
                }
            }
        }

        private void browseButton_Click(object sender, EventArgs e)
        {
            OpenFileDialog fileDialog = new OpenFileDialog();
            // The filter lists only files named exactly lame_enc.dll.
            fileDialog.Filter = "LAME Encoder|lame_enc.dll";
            if (fileDialog.ShowDialog(this) == DialogResult.OK)
            {
                chosenFile = fileDialog.FileName;
                pathTextBox.Text = chosenFile;
            }
        }

        private void okButton_Click(object sender, EventArgs e)
        {
            // The path loaded in the constructor does not set chosenFile, so OK without Browse
            // writes nothing and shows no message.
            if (chosenFile != null)
            {
                File.WriteAllText(AudioForm.lameLocationFile, chosenFile + Environment.NewLine);
                MessageBox.Show(this, "MP3 is enabled from the next start of " + AudioForm.title + ".", "MP3");
            }
        }

        private void InitializeComponent()
        {
            this.pathLabel = new System.Windows.Forms.Label();
            this.pathTextBox = new System.Windows.Forms.TextBox();
            this.browseButton = new System.Windows.Forms.Button();
            this.okButton = new System.Windows.Forms.Button();
            this.cancelButton = new System.Windows.Forms.Button();
            this.SuspendLayout();
            // 
            // pathLabel
            // 
            this.pathLabel.AutoSize = true;
            this.pathLabel.Location = new System.Drawing.Point(12, 15);
            this.pathLabel.Name = "pathLabel";
            this.pathLabel.Size = new System.Drawing.Size(160, 13);
            this.pathLabel.TabIndex = 0;
            this.pathLabel.Text = "LAME encoder (lame_enc.dll):";
            // 
            // pathTextBox
            // 
            this.pathTextBox.Location = new System.Drawing.Point(15, 35);
            this.pathTextBox.Name = "pathTextBox";
            this.pathTextBox.ReadOnly = true;
            this.pathTextBox.Size = new System.Drawing.Size(300, 20);
            this.pathTextBox.TabIndex = 1;
            // 
            // browseButton
            // 
            this.browseButton.Location = new System.Drawing.Point(321, 33);
            this.browseButton.Name = "browseButton";
            this.browseButton.Size = new System.Drawing.Size(75, 23);
            this.browseButton.TabIndex = 2;
            this.browseButton.Text = "Browse...";
            this.browseButton.UseVisualStyleBackColor = true;
            this.browseButton.Click += new EventHandler(browseButton_Click);
            // 
            // okButton
            // 
            this.okButton.DialogResult = System.Windows.Forms.DialogResult.OK;
            this.okButton.Location = new System.Drawing.Point(240, 70);
            this.okButton.Name = "okButton";
            this.okButton.Size = new System.Drawing.Size(75, 23);
            this.okButton.TabIndex = 3;
            this.okButton.Text = "OK";
            this.okButton.UseVisualStyleBackColor = true;
            this.okButton.Click += new EventHandler(okButton_Click);
            // 
            // cancelButton
            // 
            this.cancelButton.DialogResult = System.Windows.Forms.DialogResult.Cancel;
            this.cancelButton.Location = new System.Drawing.Point(321, 70);
            this.cancelButton.Name = "cancelButton";
            this.cancelButton.Size = new System.Drawing.Size(75, 23);
            this.cancelButton.TabIndex = 4;
            this.cancelButton.Text = "Cancel";
            this.cancelButton.UseVisualStyleBackColor = true;
            // 
            // LameBrowser
            // 
            this.AcceptButton = this.okButton;
            this.AutoScaleDimensions = new System.Drawing.SizeF(6F, 13F);
            this.AutoScaleMode = System.Windows.Forms.AutoScaleMode.Font;
            this.CancelButton = this.cancelButton;
            this.ClientSize = new System.Drawing.Size(408, 105);
            this.Controls.Add(this.pathLabel);
            this.Controls.Add(this.pathTextBox);
            this.Controls.Add(this.browseButton);
            this.Controls.Add(this.okButton);
            this.Controls.Add(this.cancelButton);
            this.FormBorderStyle = System.Windows.Forms.FormBorderStyle.FixedDialog;
            this.MaximizeBox = false;
            this.MinimizeBox = false;
            this.Name = "LameBrowser";
            this.ShowInTaskbar = false;
            this.StartPosition = System.Windows.Forms.FormStartPosition.CenterParent;
            this.Text = "MP3 Encoder";
            this.ResumeLayout(false);
            this.PerformLayout();

        }
    }
}
