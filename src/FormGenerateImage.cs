/*
 * Draws the card image on a worker thread while a small modal dialog shows a marquee bar. The
 * constructor allocates the bitmap, OnLoad starts the worker, the worker runs GenerateImage, and
 * the completion handler sets DialogResult to OK and closes the dialog. The caller reads Image
 * after ShowDialog returns and must copy it, because disposing the form frees the bitmap.
 */
using System;
using System.ComponentModel;
using System.Drawing;
using System.Windows.Forms;

namespace MagicCard
{
	public class FormGenerateImage : Form
	{
		private string m_FrontText = "";
		private string m_BackText = "";

		/// <summary>
		/// Each minimum equals its maximum, and Random.Next returns the minimum in that case, so
		/// every star is 2 pixels wide and fully opaque.
		/// </summary>
		const int MIN_STAR_SIZE = 2;
		const int MAX_STAR_SIZE = 2;
		const int MIN_STAR_ALPHA = 255;
		const int MAX_STAR_ALPHA = 255;

		/// <summary>
		/// Star counts are these fractions of the pixel count: at the default 640 x 480 that is
		/// 3072 back stars and 153600 front stars.
		/// </summary>
		const double BACK_STAR_AREA = 0.01;
		const double FRONT_STAR_AREA = 0.5;

		private System.ComponentModel.IContainer components;
		private ProgressBar progressBar1;
		private BackgroundWorker backgroundWorkerGenerateImage;
		private Bitmap m_Image;

		public FormGenerateImage(string frontText, string backText)
		{
			InitializeComponent();
			m_FrontText = frontText;
			m_BackText = backText;
			// The bitmap size comes from the ImageSize setting, so the image and the preview share
			// one size.
			m_Image = new Bitmap(Properties.Settings.Default.ImageSize.Width, Properties.Settings.Default.ImageSize.Height);
		}

		public Bitmap Image
		{
			get { return m_Image; }
		}

		protected override void OnLoad(EventArgs e)
		{	
			base.OnLoad(e);
			// The worker starts only once the form has loaded, so the dialog is on screen while
			// the drawing runs.
			backgroundWorkerGenerateImage.RunWorkerAsync();
		}

		private void backgroundWorkerGenerateImage_DoWork(object sender, DoWorkEventArgs e)
		{
			GenerateImage();
		}

		private void backgroundWorkerGenerateImage_RunWorkerCompleted(object sender, RunWorkerCompletedEventArgs e)
		{
			// Closed while the worker still drew: the form is gone, so only the bitmap is left to free.
			if (IsDisposed)
			{
				m_Image.Dispose();
				return;
			}
			// Setting DialogResult makes the caller's ShowDialog return OK, which is the signal
			// that Image holds a finished drawing.
			DialogResult = DialogResult.OK;
			Close();
		}

		/// <summary>
		/// Layers are drawn in order: back text, sparse light stars, front text, dense black stars.
		/// Each layer paints over the ones before it. Clearing to Color.Empty leaves every undrawn
		/// pixel fully transparent.
		/// </summary>
		private void GenerateImage()
		{
			Graphics g = Graphics.FromImage(m_Image);
			g.Clear(Color.Empty);

			int len = m_Image.Width * m_Image.Height;
			float x = -1;
			float y = -1;
			int alpha = -1;
			int size = -1;

			SolidBrush brush = new SolidBrush(this.ForeColor);
			// With both alignments set to Center, each text block is centred on this point, which
			// is 320, 240 for a 640 x 480 image.
			PointF refLocation = new PointF(m_Image.Width / 2, m_Image.Height / 2);

			Random rnd = new Random();
			StringFormat sf = new StringFormat();

			sf.Alignment = StringAlignment.Center;
			sf.LineAlignment = StringAlignment.Center;

			brush.Color = Color.FromArgb(150, Color.White);			
			g.DrawString(m_BackText, Font, brush, refLocation, sf);

			for (int i = 0; i < len * BACK_STAR_AREA; i++)
			{
				x = rnd.Next(m_Image.Width);
				y = rnd.Next(m_Image.Height);
				alpha = rnd.Next(MIN_STAR_ALPHA, MAX_STAR_ALPHA);
				size = rnd.Next(MIN_STAR_SIZE, MAX_STAR_SIZE);

				brush.Color = Color.FromArgb(alpha, Color.LightYellow);
				// size / 2 is integer division, so 2 / 2 gives 1 and each 2 x 2 dot is centred on
				// its random pixel.
				g.FillEllipse(brush, x - size / 2, y - size / 2, size, size);
			}

			brush.Color = Color.FromArgb(180, Color.Black);
			g.DrawString(m_FrontText, Font, brush, refLocation, sf);

			for (int i = 0; i < len * FRONT_STAR_AREA; i++)
			{
				x = rnd.Next(m_Image.Width);
				y = rnd.Next(m_Image.Height);
				alpha = rnd.Next(MIN_STAR_ALPHA, MAX_STAR_ALPHA);
				size = rnd.Next(MIN_STAR_SIZE, MAX_STAR_SIZE);

				brush.Color = Color.FromArgb(alpha, Color.Black);
				g.FillEllipse(brush, x - size / 2, y - size / 2, size, size);
			}
			brush.Dispose();
			sf.Dispose();
			g.Dispose();
		}

		protected override void Dispose(bool disposing)
		{
			if (disposing && (components != null))
			{
				components.Dispose();
			}
			base.Dispose(disposing);
			// The bitmap is freed here, so Image must not be used after the form is disposed. While
			// the worker still draws on it, RunWorkerCompleted frees it instead.
			if (!backgroundWorkerGenerateImage.IsBusy)
			{
				m_Image.Dispose();
			}
		}

		#region Windows Form Designer generated code

		private void InitializeComponent()
		{
			this.progressBar1 = new System.Windows.Forms.ProgressBar();
			this.backgroundWorkerGenerateImage = new System.ComponentModel.BackgroundWorker();
			this.SuspendLayout();
			// 
			// progressBar1
			// 
			this.progressBar1.BackColor = System.Drawing.Color.Black;
			this.progressBar1.Location = new System.Drawing.Point(12, 12);
			this.progressBar1.MarqueeAnimationSpeed = 200;
			this.progressBar1.Name = "progressBar1";
			this.progressBar1.Size = new System.Drawing.Size(211, 23);
			this.progressBar1.Style = System.Windows.Forms.ProgressBarStyle.Marquee;
			this.progressBar1.TabIndex = 0;
			// 
			// backgroundWorkerGenerateImage
			// 
			this.backgroundWorkerGenerateImage.DoWork += new System.ComponentModel.DoWorkEventHandler(this.backgroundWorkerGenerateImage_DoWork);
			this.backgroundWorkerGenerateImage.RunWorkerCompleted += new System.ComponentModel.RunWorkerCompletedEventHandler(this.backgroundWorkerGenerateImage_RunWorkerCompleted);
			// 
			// FormGenerateImage
			// 
			this.AutoScaleMode = System.Windows.Forms.AutoScaleMode.None;
			this.BackColor = System.Drawing.Color.Black;
			this.ClientSize = new System.Drawing.Size(235, 47);
			this.Controls.Add(this.progressBar1);
			this.FormBorderStyle = System.Windows.Forms.FormBorderStyle.FixedToolWindow;
			this.Name = "FormGenerateImage";
			this.ShowInTaskbar = false;
			this.Text = "Generating";
			this.ResumeLayout(false);

		}

		#endregion
	}
}
