/*
 * Shows either an exception's full ToString output or a given message in a read-only box, with the
 * calling assembly's file location appended to the title. The user can copy the text to the
 * clipboard.
 */
namespace Vulcan
{
using System;
using System.Reflection;
using System.Windows.Forms;
    public partial class ErrorDialog : Form
    {
        public ErrorDialog(Exception e)
        {
            InitializeComponent();
            Text = Text + Assembly.GetCallingAssembly().Location;
            ErrorText.Text = e.ToString();
            // Puts the caret at the start with nothing selected, so the text does not open
            // highlighted.
            ErrorText.Select(0, 0);
        }

        public ErrorDialog(string txt)
        {
            InitializeComponent();
            Text = Text + Assembly.GetCallingAssembly().Location;
            ErrorText.Text = txt;
            ErrorText.Select(0, 0);
        }

        private void CopyButton_Click(object sender, EventArgs e){
            // Passing true keeps the copied text on the clipboard after the application exits.
            Clipboard.SetDataObject(ErrorText.Text, true);
        }
    }
}
