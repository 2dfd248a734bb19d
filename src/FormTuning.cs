using System;
using System.Collections.Specialized;
using System.Windows.Forms;

namespace Kolokolchik
{
	public class FormTuning : Form
	{
		private System.Windows.Forms.GroupBox groupBox1;
		private System.Windows.Forms.TextBox textBox_Useragents;
		private System.Windows.Forms.GroupBox groupBox2;
		private System.Windows.Forms.TextBox textBox_Proxies;
		private System.Windows.Forms.Button button_Save;

		public FormTuning()
		{
			InitializeComponent();
			this.KeyPreview = true;
		}

		private void FormTuning_Load(object sender, System.EventArgs e)
		{
			Form1 f = this.Owner as Form1;
			if (f == null)
			{
				MessageBox.Show("Не получается получить доступ к родительскому окну", "Ошибка");
				return;
			}
			OrderedDictionary settings = new OrderedDictionary();
			settings.Add("Useragents", "");
			settings.Add("Proxies", "");
			settings = UniParserGeneral.loadXMLFile(settings, f.settingsFilename);
			if (settings == null)
			{
				textBox_Useragents.Text = "";
				textBox_Proxies.Text = "";
				return;
			}
			// в файле строки разделены \n, в поле ввода - переводом строки окна
			textBox_Useragents.Lines = settings["Useragents"].ToString().Split('\n');
			textBox_Proxies.Lines = settings["Proxies"].ToString().Split('\n');
		}

		private void button_Save_Click(object sender, System.EventArgs e)
		{
			Form1 f = this.Owner as Form1;
			if (f == null)
			{
				MessageBox.Show("Не получается получить доступ к родительскому окну", "Ошибка");
				return;
			}
			OrderedDictionary settings = new OrderedDictionary();
			settings.Add("Useragents", String.Join("\n", textBox_Useragents.Lines));
			settings.Add("Proxies", String.Join("\n", textBox_Proxies.Lines));
			try
			{
				UniParserGeneral.saveXMLFile(settings, f.settingsFilename);
			}
			catch (System.Exception ex)
			{
				MessageBox.Show(ex.Message, "Ошибка", MessageBoxButtons.OK, MessageBoxIcon.Warning);
				return;
			}
			MessageBox.Show("Настройки сохранены", "LanceRing", MessageBoxButtons.OK, MessageBoxIcon.Information);
		}

		protected override bool ProcessDialogKey(Keys keyData)
		{
			if (keyData == Keys.Escape)
			{
				this.Close();
				return false;
			}
			return base.ProcessDialogKey(keyData);
		}

		#region Windows Form Designer generated code
		private void InitializeComponent()
		{
			this.groupBox1 = new System.Windows.Forms.GroupBox();
			this.textBox_Useragents = new System.Windows.Forms.TextBox();
			this.groupBox2 = new System.Windows.Forms.GroupBox();
			this.textBox_Proxies = new System.Windows.Forms.TextBox();
			this.button_Save = new System.Windows.Forms.Button();
			this.groupBox1.SuspendLayout();
			this.groupBox2.SuspendLayout();
			this.SuspendLayout();
			// 
			// groupBox1
			// 
			this.groupBox1.Controls.Add(this.textBox_Useragents);
			this.groupBox1.Location = new System.Drawing.Point(5, 12);
			this.groupBox1.Name = "groupBox1";
			this.groupBox1.Size = new System.Drawing.Size(485, 140);
			this.groupBox1.TabIndex = 0;
			this.groupBox1.TabStop = false;
			this.groupBox1.Text = "User-agent (по одному в строке)";
			// 
			// textBox_Useragents
			// 
			this.textBox_Useragents.Location = new System.Drawing.Point(6, 19);
			this.textBox_Useragents.Multiline = true;
			this.textBox_Useragents.Name = "textBox_Useragents";
			this.textBox_Useragents.ScrollBars = System.Windows.Forms.ScrollBars.Both;
			this.textBox_Useragents.Size = new System.Drawing.Size(473, 115);
			this.textBox_Useragents.TabIndex = 0;
			this.textBox_Useragents.WordWrap = false;
			// 
			// groupBox2
			// 
			this.groupBox2.Controls.Add(this.textBox_Proxies);
			this.groupBox2.Location = new System.Drawing.Point(5, 158);
			this.groupBox2.Name = "groupBox2";
			this.groupBox2.Size = new System.Drawing.Size(485, 140);
			this.groupBox2.TabIndex = 1;
			this.groupBox2.TabStop = false;
			this.groupBox2.Text = "Прокси (host:port или host:port:login:password, по одному в строке)";
			// 
			// textBox_Proxies
			// 
			this.textBox_Proxies.Location = new System.Drawing.Point(6, 19);
			this.textBox_Proxies.Multiline = true;
			this.textBox_Proxies.Name = "textBox_Proxies";
			this.textBox_Proxies.ScrollBars = System.Windows.Forms.ScrollBars.Both;
			this.textBox_Proxies.Size = new System.Drawing.Size(473, 115);
			this.textBox_Proxies.TabIndex = 0;
			this.textBox_Proxies.WordWrap = false;
			// 
			// button_Save
			// 
			this.button_Save.Location = new System.Drawing.Point(415, 304);
			this.button_Save.Name = "button_Save";
			this.button_Save.Size = new System.Drawing.Size(75, 23);
			this.button_Save.TabIndex = 2;
			this.button_Save.Text = "Сохранить";
			this.button_Save.UseVisualStyleBackColor = true;
			this.button_Save.Click += new System.EventHandler(this.button_Save_Click);
			// 
			// FormTuning
			// 
			this.AutoScaleDimensions = new System.Drawing.SizeF(6F, 13F);
			this.AutoScaleMode = System.Windows.Forms.AutoScaleMode.Font;
			this.ClientSize = new System.Drawing.Size(495, 335);
			this.Controls.Add(this.button_Save);
			this.Controls.Add(this.groupBox2);
			this.Controls.Add(this.groupBox1);
			this.FormBorderStyle = System.Windows.Forms.FormBorderStyle.FixedDialog;
			this.MaximizeBox = false;
			this.MinimizeBox = false;
			this.Name = "FormTuning";
			this.Text = "Настройки";
			this.Load += new System.EventHandler(this.FormTuning_Load);
			this.groupBox1.ResumeLayout(false);
			this.groupBox1.PerformLayout();
			this.groupBox2.ResumeLayout(false);
			this.groupBox2.PerformLayout();
			this.ResumeLayout(false);
		}
		#endregion
	}
}
