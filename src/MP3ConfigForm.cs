/*
 * Shows an MP3Config in two radio groups and, on OK, writes the checked buttons back into that
 * same object. Quality 2, 1 and 0 match the high, medium and low buttons.
 */
using System;
using System.Windows.Forms;

namespace AudioClipper
{
    /// <summary>
    /// Asks for the mode and quality before an MP3 save. The config is written only on OK, so a
    /// cancelled dialog leaves it as it was.
    /// </summary>
    public class MP3ConfigForm : Form
    {
        private MP3Config config;

        private GroupBox modeGroupBox;
        private RadioButton monoRadioButton;
        private RadioButton stereoRadioButton;
        private GroupBox qualityGroupBox;
        private RadioButton highRadioButton;
        private RadioButton mediumRadioButton;
        private RadioButton lowRadioButton;
        private Button okButton;
        private Button cancelButton;

        public MP3ConfigForm(MP3Config config)
        {
            this.InitializeComponent();
            // Kept as a reference so okButton_Click changes the caller's object, not a copy.
            this.config = config;
            monoRadioButton.Checked = config.getMode() == 1;
            // Any mode other than 1 shows as stereo, so exactly one mode button is checked.
            stereoRadioButton.Checked = config.getMode() != 1;
            // A quality outside 0 to 2 leaves all three quality buttons unchecked.
            highRadioButton.Checked = config.getQuality() == 2;
            mediumRadioButton.Checked = config.getQuality() == 1;
            lowRadioButton.Checked = config.getQuality() == 0;
        }

        private void okButton_Click(object sender, EventArgs e)
        {
            if (monoRadioButton.Checked)
            {
                config.setMono();
            }
            else
            {
                config.setStereo();
            }

            if (highRadioButton.Checked)
            {
                config.setQuality(2);
            }
            else if (mediumRadioButton.Checked)
            {
                config.setQuality(1);
            }
            else
            {
                // This branch also runs when no quality button is checked, so the config then gets
                // quality 0.
                config.setQuality(0);
            }
        }

        private void InitializeComponent()
        {
            this.modeGroupBox = new System.Windows.Forms.GroupBox();
            this.monoRadioButton = new System.Windows.Forms.RadioButton();
            this.stereoRadioButton = new System.Windows.Forms.RadioButton();
            this.qualityGroupBox = new System.Windows.Forms.GroupBox();
            this.highRadioButton = new System.Windows.Forms.RadioButton();
            this.mediumRadioButton = new System.Windows.Forms.RadioButton();
            this.lowRadioButton = new System.Windows.Forms.RadioButton();
            this.okButton = new System.Windows.Forms.Button();
            this.cancelButton = new System.Windows.Forms.Button();
            this.modeGroupBox.SuspendLayout();
            this.qualityGroupBox.SuspendLayout();
            this.SuspendLayout();
            // 
            // modeGroupBox
            // 
            this.modeGroupBox.Controls.Add(this.monoRadioButton);
            this.modeGroupBox.Controls.Add(this.stereoRadioButton);
            this.modeGroupBox.Location = new System.Drawing.Point(12, 12);
            this.modeGroupBox.Name = "modeGroupBox";
            this.modeGroupBox.Size = new System.Drawing.Size(100, 100);
            this.modeGroupBox.TabIndex = 0;
            this.modeGroupBox.TabStop = false;
            this.modeGroupBox.Text = "Mode";
            // 
            // monoRadioButton
            // 
            this.monoRadioButton.AutoSize = true;
            this.monoRadioButton.Location = new System.Drawing.Point(12, 28);
            this.monoRadioButton.Name = "monoRadioButton";
            this.monoRadioButton.Size = new System.Drawing.Size(52, 17);
            this.monoRadioButton.TabIndex = 0;
            this.monoRadioButton.Text = "Mono";
            this.monoRadioButton.UseVisualStyleBackColor = true;
            // 
            // stereoRadioButton
            // 
            this.stereoRadioButton.AutoSize = true;
            this.stereoRadioButton.Location = new System.Drawing.Point(12, 58);
            this.stereoRadioButton.Name = "stereoRadioButton";
            this.stereoRadioButton.Size = new System.Drawing.Size(56, 17);
            this.stereoRadioButton.TabIndex = 1;
            this.stereoRadioButton.Text = "Stereo";
            this.stereoRadioButton.UseVisualStyleBackColor = true;
            // 
            // qualityGroupBox
            // 
            this.qualityGroupBox.Controls.Add(this.highRadioButton);
            this.qualityGroupBox.Controls.Add(this.mediumRadioButton);
            this.qualityGroupBox.Controls.Add(this.lowRadioButton);
            this.qualityGroupBox.Location = new System.Drawing.Point(124, 12);
            this.qualityGroupBox.Name = "qualityGroupBox";
            this.qualityGroupBox.Size = new System.Drawing.Size(180, 100);
            this.qualityGroupBox.TabIndex = 1;
            this.qualityGroupBox.TabStop = false;
            this.qualityGroupBox.Text = "Quality";
            // 
            // highRadioButton
            // 
            this.highRadioButton.AutoSize = true;
            this.highRadioButton.Location = new System.Drawing.Point(12, 22);
            this.highRadioButton.Name = "highRadioButton";
            this.highRadioButton.Size = new System.Drawing.Size(140, 17);
            this.highRadioButton.TabIndex = 0;
            this.highRadioButton.Text = "44.1 kHz, 128 kbps";
            this.highRadioButton.UseVisualStyleBackColor = true;
            // 
            // mediumRadioButton
            // 
            this.mediumRadioButton.AutoSize = true;
            this.mediumRadioButton.Location = new System.Drawing.Point(12, 46);
            this.mediumRadioButton.Name = "mediumRadioButton";
            this.mediumRadioButton.Size = new System.Drawing.Size(140, 17);
            this.mediumRadioButton.TabIndex = 1;
            this.mediumRadioButton.Text = "22.05 kHz, 64 kbps";
            this.mediumRadioButton.UseVisualStyleBackColor = true;
            // 
            // lowRadioButton
            // 
            this.lowRadioButton.AutoSize = true;
            this.lowRadioButton.Location = new System.Drawing.Point(12, 70);
            this.lowRadioButton.Name = "lowRadioButton";
            this.lowRadioButton.Size = new System.Drawing.Size(140, 17);
            this.lowRadioButton.TabIndex = 2;
            this.lowRadioButton.Text = "11.025 kHz, 32 kbps";
            this.lowRadioButton.UseVisualStyleBackColor = true;
            // 
            // okButton
            // 
            this.okButton.DialogResult = System.Windows.Forms.DialogResult.OK;
            this.okButton.Location = new System.Drawing.Point(148, 124);
            this.okButton.Name = "okButton";
            this.okButton.Size = new System.Drawing.Size(75, 23);
            this.okButton.TabIndex = 2;
            this.okButton.Text = "OK";
            this.okButton.UseVisualStyleBackColor = true;
            this.okButton.Click += new EventHandler(okButton_Click);
            // 
            // cancelButton
            // 
            this.cancelButton.DialogResult = System.Windows.Forms.DialogResult.Cancel;
            this.cancelButton.Location = new System.Drawing.Point(229, 124);
            this.cancelButton.Name = "cancelButton";
            this.cancelButton.Size = new System.Drawing.Size(75, 23);
            this.cancelButton.TabIndex = 3;
            this.cancelButton.Text = "Cancel";
            this.cancelButton.UseVisualStyleBackColor = true;
            // 
            // MP3ConfigForm
            // 
            this.AcceptButton = this.okButton;
            this.AutoScaleDimensions = new System.Drawing.SizeF(6F, 13F);
            this.AutoScaleMode = System.Windows.Forms.AutoScaleMode.Font;
            this.CancelButton = this.cancelButton;
            this.ClientSize = new System.Drawing.Size(316, 159);
            this.Controls.Add(this.modeGroupBox);
            this.Controls.Add(this.qualityGroupBox);
            this.Controls.Add(this.okButton);
            this.Controls.Add(this.cancelButton);
            this.FormBorderStyle = System.Windows.Forms.FormBorderStyle.FixedDialog;
            this.MaximizeBox = false;
            this.MinimizeBox = false;
            this.Name = "MP3ConfigForm";
            this.ShowInTaskbar = false;
            this.Text = "MP3 Settings";
            this.modeGroupBox.ResumeLayout(false);
            this.modeGroupBox.PerformLayout();
            this.qualityGroupBox.ResumeLayout(false);
            this.qualityGroupBox.PerformLayout();
            this.ResumeLayout(false);

        }
    }
}
