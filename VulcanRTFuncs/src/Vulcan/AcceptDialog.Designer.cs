using System.Windows.Forms;
namespace Vulcan {
    partial class AcceptDialog {
        #region Code généré par le Concepteur Windows Form

        /// <summary>
        /// Méthode requise pour la prise en charge du concepteur - ne modifiez pas
        /// le contenu de cette méthode avec l'éditeur de code.
        /// </summary>
        private void InitializeComponent() {
            this.PromptText = new System.Windows.Forms.Label();
            this.InputText = new System.Windows.Forms.TextBox();
            this.OKButton = new System.Windows.Forms.Button();
            this.SuspendLayout();
            // 
            // PromptText
            // 
            this.PromptText.AutoSize = true;
            this.PromptText.Location = new System.Drawing.Point(12, 9);
            this.PromptText.Name = "PromptText";
            this.PromptText.Size = new System.Drawing.Size(35, 13);
            this.PromptText.TabIndex = 0;
            this.PromptText.Text = "label1";
            // 
            // InputText
            // 
            this.InputText.Location = new System.Drawing.Point(15, 37);
            this.InputText.Name = "InputText";
            this.InputText.Size = new System.Drawing.Size(281, 20);
            this.InputText.TabIndex = 1;
            // 
            // OKButton
            // 
            this.OKButton.Location = new System.Drawing.Point(303, 37);
            this.OKButton.Name = "OKButton";
            this.OKButton.Size = new System.Drawing.Size(75, 23);
            this.OKButton.TabIndex = 2;
            this.OKButton.Text = "OK";
            this.OKButton.UseVisualStyleBackColor = true;
            this.OKButton.Click += new System.EventHandler(this.OKButton_Click);
            // 
            // AcceptDialog
            // 
            this.AcceptButton = this.OKButton;
            this.AutoScaleDimensions = new System.Drawing.SizeF(6F, 13F);
            this.AutoScaleMode = System.Windows.Forms.AutoScaleMode.Font;
            this.ClientSize = new System.Drawing.Size(396, 70);
            this.ControlBox = false;
            this.Controls.Add(this.OKButton);
            this.Controls.Add(this.InputText);
            this.Controls.Add(this.PromptText);
            this.FormBorderStyle = System.Windows.Forms.FormBorderStyle.FixedDialog;
            this.MaximizeBox = false;
            this.MinimizeBox = false;
            this.Name = "AcceptDialog";
            this.ShowIcon = false;
            this.ShowInTaskbar = false;
            this.Text = "ACCEPT";
            this.ResumeLayout(false);
            this.PerformLayout();
        }
        #endregion

        private System.Windows.Forms.Label PromptText;
        private System.Windows.Forms.TextBox InputText;
        private System.Windows.Forms.Button OKButton;
    }
}
