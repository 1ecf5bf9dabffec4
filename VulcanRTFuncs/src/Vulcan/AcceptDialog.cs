/*
 * Shows a modal prompt dialog and returns the text the user typed. Accept blocks in ShowDialog
 * until the OK button closes the form, then reads the text box and disposes the form, so each
 * instance serves a single call.
 */
using System;
using System.Windows.Forms;
namespace Vulcan
{
    internal partial class AcceptDialog : Form
    {
        public AcceptDialog(string prompt)
        {
            InitializeComponent();
            PromptText.Text = prompt;
        }
        public string Accept()
        {
            ShowDialog();
            // The text is read after the dialog closes but before Dispose, while the text box can
            // still be read.
            string cText = InputText.Text;
            Dispose();
            return cText;
        }
        private void OKButton_Click(object sender, EventArgs e)
        {
            ((Form)((Button)sender).Parent).Close();
        }
    }
}
