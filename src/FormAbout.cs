using System.Windows.Forms;

namespace Kolokolchik
{
	public class FormAbout : Form
	{
		private System.Windows.Forms.Label label_Name;
		private System.Windows.Forms.Label label_Version;
		private System.Windows.Forms.Button button_OK;

		public FormAbout()
		{
			InitializeComponent();
			this.label_Version.Text = "Версия " + Application.ProductVersion;
		}

		#region Windows Form Designer generated code
		private void InitializeComponent()
		{
			this.label_Name = new System.Windows.Forms.Label();
			this.label_Version = new System.Windows.Forms.Label();
			this.button_OK = new System.Windows.Forms.Button();
			this.SuspendLayout();
			// 
			// label_Name
			// 
			this.label_Name.AutoSize = true;
			this.label_Name.Font = new System.Drawing.Font("Microsoft Sans Serif", 12F, System.Drawing.FontStyle.Bold);
			this.label_Name.Location = new System.Drawing.Point(12, 15);
			this.label_Name.Name = "label_Name";
			this.label_Name.Text = "LanceRing";
			// 
			// label_Version
			// 
			this.label_Version.AutoSize = true;
			this.label_Version.Location = new System.Drawing.Point(14, 45);
			this.label_Version.Name = "label_Version";
			// 
			// button_OK
			// 
			this.button_OK.DialogResult = System.Windows.Forms.DialogResult.OK;
			this.button_OK.Location = new System.Drawing.Point(95, 75);
			this.button_OK.Name = "button_OK";
			this.button_OK.Size = new System.Drawing.Size(75, 23);
			this.button_OK.TabIndex = 0;
			this.button_OK.Text = "OK";
			this.button_OK.UseVisualStyleBackColor = true;
			// 
			// FormAbout
			// 
			this.AcceptButton = this.button_OK;
			this.AutoScaleDimensions = new System.Drawing.SizeF(6F, 13F);
			this.AutoScaleMode = System.Windows.Forms.AutoScaleMode.Font;
			this.CancelButton = this.button_OK;
			this.ClientSize = new System.Drawing.Size(264, 110);
			this.Controls.Add(this.label_Name);
			this.Controls.Add(this.label_Version);
			this.Controls.Add(this.button_OK);
			this.FormBorderStyle = System.Windows.Forms.FormBorderStyle.FixedDialog;
			this.MaximizeBox = false;
			this.MinimizeBox = false;
			this.Name = "FormAbout";
			this.Text = "О программе";
			this.ResumeLayout(false);
			this.PerformLayout();
		}
		#endregion
	}
}
