/*
 * Drives the card designer window through reflection. Each test opens a shown FormMain, calls its
 * private event handlers by name with a null sender, and reads its private controls by field name
 * to check what the handlers did. Modal dialogs that a handler opens are answered by
 * ClickAccepting, which uses a timer to press their accept button. Export tests write to unique
 * temp paths and delete them in finally blocks. Test parallelization is turned off for the whole
 * assembly, so tests run one at a time.
 */
using System;
using System.Collections.Generic;
using System.Drawing;
using System.Drawing.Imaging;
using System.IO;
using System.Reflection;
using System.Windows.Forms;
using Xunit;

[assembly: CollectionBehavior(DisableTestParallelization = true)]

namespace MagicCard.Tests
{
	public class FormMainTests
	{
		private static T Field<T>(FormMain form, string name)
		{
			// A misspelled field name makes GetField return null, and the call then fails with
			// NullReferenceException. A wrong T fails the cast.
			return (T)typeof(FormMain).GetField(name, BindingFlags.NonPublic | BindingFlags.Instance).GetValue(form);
		}

		private static void Click(FormMain form, string handler)
		{
			// Exceptions thrown inside the handler come out wrapped in TargetInvocationException.
			typeof(FormMain).GetMethod(handler, BindingFlags.NonPublic | BindingFlags.Instance).Invoke(form, new object[] { null, EventArgs.Empty });
		}

		// Clicks the handler and accepts every dialog with an accept button that opens meanwhile,
		// as a user would press OK; returns the captions of the dialogs accepted.
		private static List<string> ClickAccepting(FormMain form, string handler)
		{
			List<string> accepted = new List<string>();
			// A WinForms timer ticks only while a message loop pumps. During Click, the loop of
			// the modal dialog that is open supplies it. The using disposes the timer once Click
			// returns.
			using (Timer timer = new Timer { Interval = 300 })
			{
				timer.Tick += delegate
				{
					// The newest open form is the modal one on top.
					for (int i = Application.OpenForms.Count - 1; i >= 0; i--)
					{
						Form open = Application.OpenForms[i];
						// Skipping FormMain and hidden forms leaves only visible dialogs. A dialog
						// with no AcceptButton is never pressed.
						if (!(open is FormMain) && open.AcceptButton != null && open.Visible)
						{
							// The caption is recorded before the press, so the list follows the
							// order in which dialogs were found.
							accepted.Add(open.Text);
							// Posted, so this tick ends and the timer can reach a prompt the click opens.
							open.BeginInvoke(new MethodInvoker(open.AcceptButton.PerformClick));
							return;
						}
					}
				};
				timer.Start();
				Click(form, handler);
			}
			// An empty list means no matching dialog appeared while the handler ran.
			return accepted;
		}

		private static Image Preview(FormMain form)
		{
			return Field<PictureBox>(form, "pictureBoxPreview").Image;
		}

		private static void AssertCardPng(string path)
		{
			// Image.FromFile keeps the file locked until the image is disposed, so the using lets
			// a later File.Delete succeed.
			using (Image saved = Image.FromFile(path))
			{
				Assert.Equal(ImageFormat.Png, saved.RawFormat);
				Assert.Equal(new Size(640, 480), saved.Size);
			}
		}

		private static FormMain Open()
		{
			FormMain form = new FormMain();
			// The form is shown as in real use; callers dispose it through using.
			form.Show();
			return form;
		}

		[Fact]
		public void StartShowsWindowWithTextsIconAndToolbarImages()
		{
			using (FormMain form = Open())
			{
				Assert.Equal("Magic Card", form.Text);
				Assert.NotNull(form.Icon);
				Assert.Equal("This is a test", Field<TextBox>(form, "textBoxFrontText").Text);
				Assert.Equal("Hello World", Field<TextBox>(form, "textBoxBackText").Text);
				Assert.NotNull(Field<Button>(form, "buttonGenerate").Image);
				foreach (ToolStripItem item in Field<ToolStrip>(form, "toolStrip1").Items)
				{
					// Only separators may lack an image; the item's text becomes the failure
					// message.
					Assert.True(item is ToolStripSeparator || item.Image != null, item.Text);
				}
			}
		}

		[Fact]
		public void GenerateDrawsCardAndReplacesIt()
		{
			using (FormMain form = Open())
			{
				Click(form, "buttonGenerate_Click");
				Bitmap first = (Bitmap)Preview(form);
				Assert.Equal(new Size(640, 480), first.Size);
				int drawn = 0;
				// Every fourth pixel in each direction is sampled, which is 160 × 120 = 19200
				// checks. One non-transparent pixel is enough.
				for (int x = 0; x < first.Width; x += 4)
				{
					for (int y = 0; y < first.Height; y += 4)
					{
						if (first.GetPixel(x, y).A != 0) drawn++;
					}
				}
				Assert.True(drawn > 0);

				Click(form, "buttonGenerate_Click");
				// A second Generate must install a new Image object rather than redraw the first.
				Assert.NotSame(first, Preview(form));
				Assert.Equal(new Size(640, 480), Preview(form).Size);
			}
		}

		[Fact]
		public void FontRegeneratesOnlyAnExistingCard()
		{
			using (FormMain form = Open())
			{
				// Before any card exists, a dialog is accepted but the preview stays null.
				Assert.NotEmpty(ClickAccepting(form, "toolStripButtonFont_Click"));
				Assert.Null(Preview(form));

				Click(form, "buttonGenerate_Click");
				Image before = Preview(form);
				Assert.NotEmpty(ClickAccepting(form, "toolStripButtonFont_Click"));
				Assert.NotNull(Preview(form));
				Assert.NotSame(before, Preview(form));
			}
		}

		[Fact]
		public void BlackWhiteTogglesAndResetMakesGrey()
		{
			using (FormMain form = Open())
			{
				Panel display = Field<Panel>(form, "panelDisplay");
				// Three clicks show the alternation black, white, black; Reset then gives DarkGray
				// rather than either.
				Click(form, "toolStripButtonBW_Click");
				Assert.Equal(Color.Black, display.BackColor);
				Click(form, "toolStripButtonBW_Click");
				Assert.Equal(Color.White, display.BackColor);
				Click(form, "toolStripButtonBW_Click");
				Assert.Equal(Color.Black, display.BackColor);
				Click(form, "toolStripButtonReset_Click");
				Assert.Equal(Color.DarkGray, display.BackColor);
			}
		}

		[Fact]
		public void PreviewFadesToBlackThenEnablesControls()
		{
			using (FormMain form = Open())
			{
				Timer timer = Field<Timer>(form, "timerPreview");
				Click(form, "toolStripButtonPreview_Click");
				Assert.True(timer.Enabled);
				Assert.False(Field<Button>(form, "buttonGenerate").Enabled);
				Assert.False(Field<Button>(form, "buttonExportImage").Enabled);
				Assert.False(Field<Button>(form, "buttonExportWeb").Enabled);
				Assert.False(Field<ToolStripButton>(form, "toolStripButtonPreview").Enabled);

				// No message loop runs here, so only these calls tick the fade.
				for (int ticks = 0; timer.Enabled && ticks < 300; ticks++)
				{
					Click(form, "timerPreview_Tick");
				}

				Assert.False(timer.Enabled);
				// FromArgb(0, 0, 0) is used because Color equality also compares whether a color
				// is named, so Color.Black would not match an unnamed black.
				Assert.Equal(Color.FromArgb(0, 0, 0), Field<Panel>(form, "panelDisplay").BackColor);
				Assert.True(Field<Button>(form, "buttonGenerate").Enabled);
				Assert.True(Field<ToolStripButton>(form, "toolStripButtonPreview").Enabled);
			}
		}

		[Fact]
		public void ExportImageNeedsACardThenWritesPng()
		{
			string path = Path.Combine(Path.GetTempPath(), Guid.NewGuid().ToString("N") + ".png");
			try
			{
				using (FormMain form = Open())
				{
					Field<SaveFileDialog>(form, "saveFileDialogImage").FileName = path;
					// With no card, only a dialog captioned "Magic Card" is accepted and no file
					// is written.
					Assert.Equal(new[] { "Magic Card" }, ClickAccepting(form, "buttonExportImage_Click"));
					Assert.False(File.Exists(path));

					// The file already exists, so the later export must overwrite "old" with a
					// real PNG.
					File.WriteAllText(path, "old");
					Click(form, "buttonGenerate_Click");
					Assert.NotEmpty(ClickAccepting(form, "buttonExportImage_Click"));
				}
				// Checked after the using block, once the form has been disposed.
				AssertCardPng(path);
			}
			finally
			{
				File.Delete(path);
			}
		}

		[Fact]
		public void ExportHtmlWritesPageAndPngIntoFolder()
		{
			string folder = Path.Combine(Path.GetTempPath(), Guid.NewGuid().ToString("N"));
			Directory.CreateDirectory(folder);
			try
			{
				using (FormMain form = Open())
				{
					Click(form, "buttonGenerate_Click");
					Field<FolderBrowserDialog>(form, "folderBrowserDialog1").SelectedPath = folder;
					Assert.NotEmpty(ClickAccepting(form, "buttonExportWeb_Click"));
				}
				AssertCardPng(Path.Combine(folder, "magic_card.png"));
				// The page must match the embedded resource byte for byte, and its src must name
				// the PNG written beside it.
				using (Stream stream = typeof(FormMain).Assembly.GetManifestResourceStream("MagicCard.index.html"))
				using (MemoryStream embedded = new MemoryStream())
				{
					stream.CopyTo(embedded);
					byte[] page = File.ReadAllBytes(Path.Combine(folder, "index.html"));
					Assert.Equal(embedded.ToArray(), page);
					Assert.Contains("src=\"magic_card.png\"", System.Text.Encoding.UTF8.GetString(page));
				}
			}
			finally
			{
				// The recursive delete removes both files even when an assertion failed.
				Directory.Delete(folder, true);
			}
		}
	}
}
