/*
 * Main window where the user enters a front and a back text, generates the card image through the
 * modal generator dialog, and keeps a copy in the preview picture box. Both exports read from that
 * copy. Preview fades the panel behind the image from white to black on a timer, and the input
 * controls stay disabled until the fade ends. The B/W and Reset buttons also change only that
 * panel's colour.
 */
using System;
using System.Collections.Generic;
using System.ComponentModel;
using System.Drawing;
using System.Reflection;
using System.IO;
using System.Windows.Forms;

namespace MagicCard
{
	public class FormMain : Form
	{
		/// <summary>
		/// 0xFF is 255, the starting grey level of the fade. m_PreviewColor counts down from it
		/// once per timer tick.
		/// </summary>
		private const int INITIAL_COLOR = 0xFF;
		private int m_PreviewColor = INITIAL_COLOR;

		private Bitmap m_Image;

		private System.ComponentModel.IContainer components = null;

		public FormMain()
		{
			InitializeComponent();

			m_Image = new Bitmap(Properties.Settings.Default.ImageSize.Width, Properties.Settings.Default.ImageSize.Height);
		}

		private void timerPreview_Tick(object sender, EventArgs e)
		{
			// Each tick paints the panel one grey step darker, from 255 down to 0. At the 50 ms
			// interval these 256 steps take about 12.8 seconds.
			panelDisplay.BackColor = Color.FromArgb(m_PreviewColor, m_PreviewColor, m_PreviewColor);
			m_PreviewColor--;

			// The fade stops once full black has been painted. The controls are disabled during the
			// fade, so the fade cannot be started a second time while it runs.
			if (m_PreviewColor < 0)
			{
				timerPreview.Enabled = false;
				SetControlEnable(true);
			}
		}

		private void buttonGenerate_Click(object sender, EventArgs e)
		{
			GenerateImage();
		}

		private void toolStripButtonPreview_Click(object sender, EventArgs e)
		{
			// Resetting the level here makes every new preview start from white, even though the
			// previous fade left the level at -1.
			m_PreviewColor = INITIAL_COLOR;
			timerPreview.Enabled = true;
			SetControlEnable(false);
		}

		private void toolStripButtonFont_Click(object sender, EventArgs e)
		{
			// A new font triggers regeneration only if an image already exists. Otherwise the font
			// is applied at the next Generate, because GenerateImage reads fontDialogText.Font.
			if (fontDialogText.ShowDialog() == DialogResult.OK && pictureBoxPreview.Image != null)
			{
				GenerateImage();
			}
		}

		private void toolStripButtonBW_Click(object sender, EventArgs e)
		{
			// Any colour other than black, such as the DarkGray set by Reset, switches to black,
			// and black switches to white.
			if (panelDisplay.BackColor != Color.Black)
			{
				panelDisplay.BackColor = Color.Black;
			}
			else
			{
				panelDisplay.BackColor = Color.White;
			}
		}

		private void toolStripButtonReset_Click(object sender, EventArgs e)
		{
			panelDisplay.BackColor = Color.DarkGray;
		}

		private void buttonExportImage_Click(object sender, EventArgs e)
		{
			// Both exports need a generated image in the preview box, so they return early until
			// Generate has succeeded once.
			if (pictureBoxPreview.Image == null)
			{
				MessageBox.Show("Image source not found. Please click export before you export to an image", this.Text);
				return;
			}

			if (saveFileDialogImage.ShowDialog() == DialogResult.OK)
			{
				string path = saveFileDialogImage.FileName;

				// An existing file is deleted first. If the deletion fails, the error is shown and
				// nothing is written.
				if (File.Exists(path))
				{
					try
					{
						File.Delete(path);
					}
					catch (Exception ex)
					{
						MessageBox.Show("Cannot export image with following error: \n" + ex.Message, this.Text);
						return;
					}
				}

				pictureBoxPreview.Image.Save(path, System.Drawing.Imaging.ImageFormat.Png);
			}
		}

		private void buttonExportWeb_Click(object sender, EventArgs e)
		{
			if (pictureBoxPreview.Image == null)
			{
				MessageBox.Show("Image source not found. Please click export before you export to an image", this.Text);
				return;
			}

			if (folderBrowserDialog1.ShowDialog() == DialogResult.OK)
			{
				// The image is saved under the ImageName setting (default magic_card.png) in the
				// chosen folder, next to the index.html written below.
				pictureBoxPreview.Image.Save(Path.Combine(folderBrowserDialog1.SelectedPath, Properties.Settings.Default.ImageName), System.Drawing.Imaging.ImageFormat.Png);

				// Build index.html
				Assembly asm = Assembly.GetExecutingAssembly();
				Stream stream = asm.GetManifestResourceStream("MagicCard.index.html");
				// The buffer is sized to the embedded resource's length, and those bytes are
				// written out unchanged as index.html.
				byte[] data = new byte[stream.Length];
				stream.Read(data, 0, data.Length);
				stream.Dispose();

				File.WriteAllBytes(Path.Combine(folderBrowserDialog1.SelectedPath, "index.html"), data);

			}
		}

		/// <summary>
		/// Switches the text boxes, buttons and toolbar buttons together. A control left out here
		/// would stay usable during the fade.
		/// </summary>
		private void SetControlEnable(bool pValue)
		{
			textBoxBackText.Enabled = pValue;
			textBoxFrontText.Enabled = pValue;

			buttonExportImage.Enabled = pValue;
			buttonExportWeb.Enabled = pValue;
			buttonGenerate.Enabled = pValue;

			toolStripButtonBW.Enabled = pValue;
			toolStripButtonFont.Enabled = pValue;
			toolStripButtonPreview.Enabled = pValue;
			toolStripButtonReset.Enabled = pValue;
		}

		private void GenerateImage()
		{
			FormGenerateImage form = new FormGenerateImage(textBoxFrontText.Text, textBoxBackText.Text);

			// The font is set before ShowDialog because the worker draws with the dialog's Font.
			form.Font = fontDialogText.Font;
			form.StartPosition = FormStartPosition.CenterParent;

			if (form.ShowDialog() == DialogResult.OK)
			{
				// The old preview bitmap is disposed before it is replaced. If the dialog ends
				// without OK, the preview is left unchanged.
				if (pictureBoxPreview.Image != null)
				{
					pictureBoxPreview.Image.Dispose();
					pictureBoxPreview.Image = null;
				}

				// The bitmap is cloned because form.Dispose on the next line frees the generator's
				// own bitmap.
				pictureBoxPreview.Image = form.Image.Clone() as Bitmap;
			}
			form.Dispose();
		}

		protected override void Dispose(bool disposing)
		{
			if (disposing && (components != null))
			{
				components.Dispose();
			}
			base.Dispose(disposing);
		}

		#region Windows Form Designer generated code

		private void InitializeComponent()
		{
			this.components = new System.ComponentModel.Container();
			System.ComponentModel.ComponentResourceManager resources = new System.ComponentModel.ComponentResourceManager(typeof(FormMain));
			this.panelControl = new System.Windows.Forms.Panel();
			this.groupBoxBackText = new System.Windows.Forms.GroupBox();
			this.textBoxBackText = new System.Windows.Forms.TextBox();
			this.groupBoxFrontText = new System.Windows.Forms.GroupBox();
			this.textBoxFrontText = new System.Windows.Forms.TextBox();
			this.buttonExportWeb = new System.Windows.Forms.Button();
			this.buttonExportImage = new System.Windows.Forms.Button();
			this.buttonGenerate = new System.Windows.Forms.Button();
			this.panelMain = new System.Windows.Forms.Panel();
			this.panelDisplay = new System.Windows.Forms.Panel();
			this.pictureBoxPreview = new System.Windows.Forms.PictureBox();
			this.toolStrip1 = new System.Windows.Forms.ToolStrip();
			this.toolStripButtonPreview = new System.Windows.Forms.ToolStripButton();
			this.toolStripButtonFont = new System.Windows.Forms.ToolStripButton();
			this.toolStripSeparator1 = new System.Windows.Forms.ToolStripSeparator();
			this.toolStripButtonBW = new System.Windows.Forms.ToolStripButton();
			this.toolStripButtonReset = new System.Windows.Forms.ToolStripButton();
			this.timerPreview = new System.Windows.Forms.Timer(this.components);
			this.fontDialogText = new System.Windows.Forms.FontDialog();
			this.saveFileDialogImage = new System.Windows.Forms.SaveFileDialog();
			this.folderBrowserDialog1 = new System.Windows.Forms.FolderBrowserDialog();
			this.saveFileDialogExecute = new System.Windows.Forms.SaveFileDialog();
			this.panelControl.SuspendLayout();
			this.groupBoxBackText.SuspendLayout();
			this.groupBoxFrontText.SuspendLayout();
			this.panelMain.SuspendLayout();
			this.panelDisplay.SuspendLayout();
			((System.ComponentModel.ISupportInitialize)(this.pictureBoxPreview)).BeginInit();
			this.toolStrip1.SuspendLayout();
			this.SuspendLayout();
			// 
			// panelControl
			// 
			this.panelControl.Anchor = ((System.Windows.Forms.AnchorStyles)(((System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Bottom) 
            | System.Windows.Forms.AnchorStyles.Left)));
			this.panelControl.Controls.Add(this.groupBoxBackText);
			this.panelControl.Controls.Add(this.groupBoxFrontText);
			this.panelControl.Controls.Add(this.buttonExportWeb);
			this.panelControl.Controls.Add(this.buttonExportImage);
			this.panelControl.Controls.Add(this.buttonGenerate);
			this.panelControl.Location = new System.Drawing.Point(13, 13);
			this.panelControl.Name = "panelControl";
			this.panelControl.Size = new System.Drawing.Size(200, 559);
			this.panelControl.TabIndex = 0;
			// 
			// groupBoxBackText
			// 
			this.groupBoxBackText.Controls.Add(this.textBoxBackText);
			this.groupBoxBackText.ForeColor = System.Drawing.Color.Silver;
			this.groupBoxBackText.Location = new System.Drawing.Point(4, 164);
			this.groupBoxBackText.Name = "groupBoxBackText";
			this.groupBoxBackText.Size = new System.Drawing.Size(193, 152);
			this.groupBoxBackText.TabIndex = 8;
			this.groupBoxBackText.TabStop = false;
			this.groupBoxBackText.Text = "Back Text";
			// 
			// textBoxBackText
			// 
			this.textBoxBackText.Location = new System.Drawing.Point(6, 19);
			this.textBoxBackText.Multiline = true;
			this.textBoxBackText.Name = "textBoxBackText";
			this.textBoxBackText.ScrollBars = System.Windows.Forms.ScrollBars.Vertical;
			this.textBoxBackText.Size = new System.Drawing.Size(181, 127);
			this.textBoxBackText.TabIndex = 0;
			this.textBoxBackText.Text = "Hello World";
			// 
			// groupBoxFrontText
			// 
			this.groupBoxFrontText.Controls.Add(this.textBoxFrontText);
			this.groupBoxFrontText.ForeColor = System.Drawing.Color.Silver;
			this.groupBoxFrontText.Location = new System.Drawing.Point(3, 3);
			this.groupBoxFrontText.Name = "groupBoxFrontText";
			this.groupBoxFrontText.Size = new System.Drawing.Size(194, 154);
			this.groupBoxFrontText.TabIndex = 7;
			this.groupBoxFrontText.TabStop = false;
			this.groupBoxFrontText.Text = "Front Text";
			// 
			// textBoxFrontText
			// 
			this.textBoxFrontText.Location = new System.Drawing.Point(6, 19);
			this.textBoxFrontText.Multiline = true;
			this.textBoxFrontText.Name = "textBoxFrontText";
			this.textBoxFrontText.ScrollBars = System.Windows.Forms.ScrollBars.Vertical;
			this.textBoxFrontText.Size = new System.Drawing.Size(182, 129);
			this.textBoxFrontText.TabIndex = 0;
			this.textBoxFrontText.Text = "This is a test";
			// 
			// buttonExportWeb
			// 
			this.buttonExportWeb.FlatStyle = System.Windows.Forms.FlatStyle.Popup;
			this.buttonExportWeb.Font = new System.Drawing.Font("Microsoft Sans Serif", 6.5F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, ((byte)(136)));
			this.buttonExportWeb.Location = new System.Drawing.Point(83, 361);
			this.buttonExportWeb.Name = "buttonExportWeb";
			this.buttonExportWeb.Size = new System.Drawing.Size(114, 33);
			this.buttonExportWeb.TabIndex = 2;
			this.buttonExportWeb.Text = "Export HTML";
			this.buttonExportWeb.UseVisualStyleBackColor = true;
			this.buttonExportWeb.Click += new System.EventHandler(this.buttonExportWeb_Click);
			// 
			// buttonExportImage
			// 
			this.buttonExportImage.FlatStyle = System.Windows.Forms.FlatStyle.Popup;
			this.buttonExportImage.Font = new System.Drawing.Font("Microsoft Sans Serif", 6.5F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, ((byte)(136)));
			this.buttonExportImage.Location = new System.Drawing.Point(83, 322);
			this.buttonExportImage.Name = "buttonExportImage";
			this.buttonExportImage.Size = new System.Drawing.Size(114, 33);
			this.buttonExportImage.TabIndex = 1;
			this.buttonExportImage.Text = "Export Image";
			this.buttonExportImage.UseVisualStyleBackColor = true;
			this.buttonExportImage.Click += new System.EventHandler(this.buttonExportImage_Click);
			// 
			// buttonGenerate
			// 
			this.buttonGenerate.FlatStyle = System.Windows.Forms.FlatStyle.Popup;
			this.buttonGenerate.Image = global::MagicCard.Properties.Resources.execute;
			this.buttonGenerate.Location = new System.Drawing.Point(3, 322);
			this.buttonGenerate.Name = "buttonGenerate";
			this.buttonGenerate.Size = new System.Drawing.Size(74, 72);
			this.buttonGenerate.TabIndex = 0;
			this.buttonGenerate.Text = "Generate";
			this.buttonGenerate.TextImageRelation = System.Windows.Forms.TextImageRelation.ImageAboveText;
			this.buttonGenerate.UseVisualStyleBackColor = true;
			this.buttonGenerate.Click += new System.EventHandler(this.buttonGenerate_Click);
			// 
			// panelMain
			// 
			this.panelMain.Anchor = ((System.Windows.Forms.AnchorStyles)((((System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Bottom) 
            | System.Windows.Forms.AnchorStyles.Left) 
            | System.Windows.Forms.AnchorStyles.Right)));
			this.panelMain.BackColor = System.Drawing.Color.DarkGray;
			this.panelMain.Controls.Add(this.panelDisplay);
			this.panelMain.Controls.Add(this.toolStrip1);
			this.panelMain.ForeColor = System.Drawing.Color.Black;
			this.panelMain.Location = new System.Drawing.Point(220, 13);
			this.panelMain.Name = "panelMain";
			this.panelMain.Size = new System.Drawing.Size(640, 559);
			this.panelMain.TabIndex = 1;
			// 
			// panelDisplay
			// 
			this.panelDisplay.Controls.Add(this.pictureBoxPreview);
			this.panelDisplay.Dock = System.Windows.Forms.DockStyle.Fill;
			this.panelDisplay.Location = new System.Drawing.Point(0, 79);
			this.panelDisplay.Name = "panelDisplay";
			this.panelDisplay.Size = new System.Drawing.Size(640, 480);
			this.panelDisplay.TabIndex = 2;
			// 
			// pictureBoxPreview
			// 
			this.pictureBoxPreview.Dock = System.Windows.Forms.DockStyle.Fill;
			this.pictureBoxPreview.Location = new System.Drawing.Point(0, 0);
			this.pictureBoxPreview.Name = "pictureBoxPreview";
			this.pictureBoxPreview.Size = new System.Drawing.Size(640, 480);
			this.pictureBoxPreview.SizeMode = System.Windows.Forms.PictureBoxSizeMode.CenterImage;
			this.pictureBoxPreview.TabIndex = 1;
			this.pictureBoxPreview.TabStop = false;
			// 
			// toolStrip1
			// 
			this.toolStrip1.BackColor = System.Drawing.Color.FromArgb(((int)(((byte)(224)))), ((int)(((byte)(224)))), ((int)(((byte)(224)))));
			this.toolStrip1.GripStyle = System.Windows.Forms.ToolStripGripStyle.Hidden;
			this.toolStrip1.Items.AddRange(new System.Windows.Forms.ToolStripItem[] {
            this.toolStripButtonPreview,
            this.toolStripButtonFont,
            this.toolStripSeparator1,
            this.toolStripButtonBW,
            this.toolStripButtonReset});
			this.toolStrip1.Location = new System.Drawing.Point(0, 0);
			this.toolStrip1.Margin = new System.Windows.Forms.Padding(3);
			this.toolStrip1.Name = "toolStrip1";
			this.toolStrip1.Size = new System.Drawing.Size(640, 79);
			this.toolStrip1.TabIndex = 1;
			this.toolStrip1.Text = "toolStrip1";
			// 
			// toolStripButtonPreview
			// 
			this.toolStripButtonPreview.Image = global::MagicCard.Properties.Resources.preview;
			this.toolStripButtonPreview.ImageScaling = System.Windows.Forms.ToolStripItemImageScaling.None;
			this.toolStripButtonPreview.ImageTransparentColor = System.Drawing.Color.Magenta;
			this.toolStripButtonPreview.Margin = new System.Windows.Forms.Padding(3);
			this.toolStripButtonPreview.Name = "toolStripButtonPreview";
			this.toolStripButtonPreview.Padding = new System.Windows.Forms.Padding(4);
			this.toolStripButtonPreview.Size = new System.Drawing.Size(60, 73);
			this.toolStripButtonPreview.Text = "Preview";
			this.toolStripButtonPreview.TextImageRelation = System.Windows.Forms.TextImageRelation.ImageAboveText;
			this.toolStripButtonPreview.Click += new System.EventHandler(this.toolStripButtonPreview_Click);
			// 
			// toolStripButtonFont
			// 
			this.toolStripButtonFont.Image = global::MagicCard.Properties.Resources.font;
			this.toolStripButtonFont.ImageScaling = System.Windows.Forms.ToolStripItemImageScaling.None;
			this.toolStripButtonFont.ImageTransparentColor = System.Drawing.Color.Magenta;
			this.toolStripButtonFont.Margin = new System.Windows.Forms.Padding(3);
			this.toolStripButtonFont.Name = "toolStripButtonFont";
			this.toolStripButtonFont.Padding = new System.Windows.Forms.Padding(4);
			this.toolStripButtonFont.Size = new System.Drawing.Size(60, 73);
			this.toolStripButtonFont.Text = "Font";
			this.toolStripButtonFont.TextImageRelation = System.Windows.Forms.TextImageRelation.ImageAboveText;
			this.toolStripButtonFont.Click += new System.EventHandler(this.toolStripButtonFont_Click);
			// 
			// toolStripSeparator1
			// 
			this.toolStripSeparator1.Name = "toolStripSeparator1";
			this.toolStripSeparator1.Size = new System.Drawing.Size(6, 79);
			// 
			// toolStripButtonBW
			// 
			this.toolStripButtonBW.Image = global::MagicCard.Properties.Resources.bw;
			this.toolStripButtonBW.ImageScaling = System.Windows.Forms.ToolStripItemImageScaling.None;
			this.toolStripButtonBW.ImageTransparentColor = System.Drawing.Color.Magenta;
			this.toolStripButtonBW.Margin = new System.Windows.Forms.Padding(3);
			this.toolStripButtonBW.Name = "toolStripButtonBW";
			this.toolStripButtonBW.Padding = new System.Windows.Forms.Padding(4);
			this.toolStripButtonBW.Size = new System.Drawing.Size(60, 73);
			this.toolStripButtonBW.Text = "B/W";
			this.toolStripButtonBW.TextImageRelation = System.Windows.Forms.TextImageRelation.ImageAboveText;
			this.toolStripButtonBW.Click += new System.EventHandler(this.toolStripButtonBW_Click);
			// 
			// toolStripButtonReset
			// 
			this.toolStripButtonReset.BackgroundImageLayout = System.Windows.Forms.ImageLayout.Center;
			this.toolStripButtonReset.Image = ((System.Drawing.Image)(resources.GetObject("toolStripButtonReset.Image")));
			this.toolStripButtonReset.ImageScaling = System.Windows.Forms.ToolStripItemImageScaling.None;
			this.toolStripButtonReset.ImageTransparentColor = System.Drawing.Color.Magenta;
			this.toolStripButtonReset.Margin = new System.Windows.Forms.Padding(3);
			this.toolStripButtonReset.Name = "toolStripButtonReset";
			this.toolStripButtonReset.Padding = new System.Windows.Forms.Padding(4);
			this.toolStripButtonReset.Size = new System.Drawing.Size(60, 73);
			this.toolStripButtonReset.Text = "Reset";
			this.toolStripButtonReset.TextImageRelation = System.Windows.Forms.TextImageRelation.ImageAboveText;
			this.toolStripButtonReset.Click += new System.EventHandler(this.toolStripButtonReset_Click);
			// 
			// timerPreview
			// 
			this.timerPreview.Interval = 50;
			this.timerPreview.Tick += new System.EventHandler(this.timerPreview_Tick);
			// 
			// fontDialogText
			// 
			this.fontDialogText.Font = new System.Drawing.Font("Microsoft Sans Serif", 60F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, ((byte)(136)));
			// 
			// saveFileDialogImage
			// 
			this.saveFileDialogImage.Filter = "PNG|*.PNG";
			// 
			// saveFileDialogExecute
			// 
			this.saveFileDialogExecute.Filter = "Application|*.EXE";
			// 
			// FormMain
			// 
			this.AutoScaleDimensions = new System.Drawing.SizeF(6F, 13F);
			this.AutoScaleMode = System.Windows.Forms.AutoScaleMode.Font;
			this.BackColor = System.Drawing.Color.Black;
			this.ClientSize = new System.Drawing.Size(872, 584);
			this.Controls.Add(this.panelMain);
			this.Controls.Add(this.panelControl);
			this.ForeColor = System.Drawing.Color.Silver;
			this.Icon = ((System.Drawing.Icon)(resources.GetObject("$this.Icon")));
			this.Name = "FormMain";
			this.Text = "Magic Card";
			this.panelControl.ResumeLayout(false);
			this.groupBoxBackText.ResumeLayout(false);
			this.groupBoxBackText.PerformLayout();
			this.groupBoxFrontText.ResumeLayout(false);
			this.groupBoxFrontText.PerformLayout();
			this.panelMain.ResumeLayout(false);
			this.panelMain.PerformLayout();
			this.panelDisplay.ResumeLayout(false);
			((System.ComponentModel.ISupportInitialize)(this.pictureBoxPreview)).EndInit();
			this.toolStrip1.ResumeLayout(false);
			this.toolStrip1.PerformLayout();
			this.ResumeLayout(false);

		}

		#endregion

		private System.Windows.Forms.Panel panelControl;
		private System.Windows.Forms.Button buttonGenerate;
		private System.Windows.Forms.Panel panelMain;
		private System.Windows.Forms.Button buttonExportImage;
		private System.Windows.Forms.Button buttonExportWeb;
		private System.Windows.Forms.Timer timerPreview;
		private System.Windows.Forms.GroupBox groupBoxFrontText;
		private System.Windows.Forms.GroupBox groupBoxBackText;
		private System.Windows.Forms.TextBox textBoxBackText;
		private System.Windows.Forms.TextBox textBoxFrontText;
		private System.Windows.Forms.FontDialog fontDialogText;
		private System.Windows.Forms.ToolStrip toolStrip1;
		private System.Windows.Forms.ToolStripButton toolStripButtonPreview;
		private System.Windows.Forms.ToolStripButton toolStripButtonFont;
		private System.Windows.Forms.ToolStripButton toolStripButtonBW;
		private System.Windows.Forms.Panel panelDisplay;
		private System.Windows.Forms.PictureBox pictureBoxPreview;
		private System.Windows.Forms.ToolStripSeparator toolStripSeparator1;
		private System.Windows.Forms.ToolStripButton toolStripButtonReset;
		private System.Windows.Forms.SaveFileDialog saveFileDialogImage;
		private System.Windows.Forms.FolderBrowserDialog folderBrowserDialog1;
		private System.Windows.Forms.SaveFileDialog saveFileDialogExecute;
	}
}
