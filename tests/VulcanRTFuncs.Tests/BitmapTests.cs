/*
 * Checks that ShowBitmap draws a bitmap file unscaled from the window's top-left corner, and that
 * StretchBitmap scales it over the whole client area. Both functions also set the window caption.
 * For a missing file, ShowBitmap returns false.
 */
using System;
using System.Drawing;
using System.IO;
using System.Windows.Forms;
using Xunit;
using F = VulcanRTFuncs.Functions;

// ShowBitmap and StretchBitmap paint a bitmap file into a form's window (under xvfb-run): the
// pixels are read back from the screen.
public unsafe class BitmapTests
{
    /// <summary>
    /// Pending messages are pumped first so painting has finished, then one screen pixel is copied
    /// from the given client point.
    /// </summary>
    static Color At(Form f, int x, int y)
    {
        Application.DoEvents();
        using (Bitmap b = new Bitmap(1, 1))
        {
            using (Graphics g = Graphics.FromImage(b))
            {
                g.CopyFromScreen(f.PointToScreen(new Point(x, y)), Point.Empty, new Size(1, 1));
            }
            return b.GetPixel(0, 0);
        }
    }

    [Fact]
    public void ShowBitmapAndStretchBitmapPaintTheWindow()
    {
        string bmp = Path.Combine(Path.GetTempPath(), Guid.NewGuid().ToString("N") + ".bmp");
        using (Bitmap b = new Bitmap(8, 8))
        {
            using (Graphics g = Graphics.FromImage(b))
            {
                g.Clear(Color.Red);
            }
            b.Save(bmp, System.Drawing.Imaging.ImageFormat.Bmp);
        }
        using (Form f = new Form { ClientSize = new Size(100, 80), BackColor = Color.White, StartPosition = FormStartPosition.Manual, Location = new Point(20, 20) })
        {
            f.Show();
            // About 400 ms of message pumping lets the form appear and paint itself white before
            // the first read.
            for (int i = 0; i < 20; i++)
            {
                Application.DoEvents();
                System.Threading.Thread.Sleep(20);
            }
            Assert.Equal(Color.White.ToArgb(), At(f, 50, 40).ToArgb());
            Assert.True(F.ShowBitmap((void*)f.Handle, bmp, "Shown"));
            Assert.Equal("Shown", f.Text);
            // The 8x8 red bitmap covers (6,6) but not the centre, which stays white.
            Assert.Equal(Color.Red.ToArgb(), At(f, 6, 6).ToArgb());
            Assert.Equal(Color.White.ToArgb(), At(f, 50, 40).ToArgb());
            Assert.True(F.StretchBitmap((void*)f.Handle, bmp, "Stretched"));
            // Stretched over the whole client area, the bitmap turns the centre red too.
            Assert.Equal(Color.Red.ToArgb(), At(f, 50, 40).ToArgb());
            Assert.False(F.ShowBitmap((void*)f.Handle, bmp + ".missing", "X"));
        }
        File.Delete(bmp);
    }
}
