using System;
using System.Drawing;
using System.Management;
using System.Windows.Forms;
using System.IO;
using System.Xml;
using System.Xml.Serialization;
using System.Xml.XPath;

namespace Kolokolchik
{
	public class SettingsForm : Form
	{
		XmlDocument SettingsXmlDocument;
		XmlElement root;
		private System.ComponentModel.IContainer components;
		private System.Windows.Forms.TextBox textBox_reg_content;
		private System.Windows.Forms.Label label1;
		private System.Windows.Forms.Button button_add_source;
		private System.Windows.Forms.SaveFileDialog saveFileDialog1;
		private System.Windows.Forms.Label URL_label;
		private System.Windows.Forms.Label label2;
		private System.Windows.Forms.TextBox textBox_target_name;
		private System.Windows.Forms.Label label3;
		private System.Windows.Forms.TextBox textBox_freq_min;
		private System.Windows.Forms.TextBox textBox_URL;
		private System.Windows.Forms.GroupBox groupBox1;
		private System.Windows.Forms.Button button_Load;
		private System.Windows.Forms.GroupBox groupBox2;
		private System.Windows.Forms.ComboBox comboBox_Targets;

		public SettingsForm()
		{
			InitializeComponent();
			this.KeyPreview = true;
		}

		private void SettingsForm_Load(object sender, System.EventArgs e)
		{
			Form1 f = this.Owner as Form1;
			if (f == null)
			{
				MessageBox.Show("Не получается получить доступ к родительскому окну", "Ошибка");
				return;
			}
			//------------------------
			this.textBox_target_name.Text = "";
			this.textBox_URL.Text = "";
			this.textBox_reg_content.Text = "";
			this.textBox_freq_min.Text = "";
			SettingsXmlDocument = new XmlDocument();
			if (File.Exists(f.sourcesFilename))
			{
				XmlTextReader reader = new XmlTextReader(f.sourcesFilename);
				reader.XmlResolver = null;
				using (reader) SettingsXmlDocument.Load(reader);
				root = SettingsXmlDocument.DocumentElement;
			}
			else
			{
				//create new file
				XmlDeclaration xmldecl;
				xmldecl = SettingsXmlDocument.CreateXmlDeclaration("1.0", null, null);
				SettingsXmlDocument.AppendChild(xmldecl);
				root = SettingsXmlDocument.CreateElement("Targets");
				SettingsXmlDocument.AppendChild(root);
				SettingsXmlDocument.Save(f.sourcesFilename);
			}
			this.putAllRulesToComboBox();
			this.textBox_target_name.Focus();
		}

		private void putAllRulesToComboBox()
		{
			Form1 f = this.Owner as Form1;
			if (f == null)
			{
				MessageBox.Show("Не получается получить доступ к родительскому окну", "Ошибка");
				return;
			}
			try
			{
				comboBox_Targets.Items.Clear();
				if (File.Exists(f.sourcesFilename))
				{
					XmlTextReader reader = new XmlTextReader(f.sourcesFilename);
					reader.XmlResolver = null;
					using (reader) SettingsXmlDocument.Load(reader);
					XmlElement root = SettingsXmlDocument.DocumentElement;
					XmlNodeList nodeList;
					XmlNode node1 = null;
					nodeList = root.GetElementsByTagName("Target");
					for (int i = 0; i < nodeList.Count; i++)
					{
						node1 = nodeList[i].SelectSingleNode("./name");

						comboBox_Targets.Items.Add(node1.InnerText);
					}
					if (comboBox_Targets.Items.Count > 0)
					{
						if (f.selectedTasksTableRow > -1 && f.selectedTasksTableRow < comboBox_Targets.Items.Count)
						{
							comboBox_Targets.SelectedIndex = f.selectedTasksTableRow;
						}
						else
						{
							comboBox_Targets.SelectedIndex = 0;
						}
						load_source();
					}
				}
			}
			catch (XmlException xmlEx)
			{
                MessageBox.Show(xmlEx.Message, "Ошибка", MessageBoxButtons.OK, MessageBoxIcon.Warning);
			}
			catch (XPathException xPathEx)
			{
                MessageBox.Show(xPathEx.Message, "Ошибка", MessageBoxButtons.OK, MessageBoxIcon.Warning);
			}
			catch (System.Exception ex)
			{
                MessageBox.Show(ex.Message, "Ошибка", MessageBoxButtons.OK, MessageBoxIcon.Warning);
			}

		}

		// Finds the first Target element that has a name child with the given text.
		private static XmlNode findTargetNode(XmlElement targetsRoot, string targetName)
		{
			XmlNodeList targets = targetsRoot.SelectNodes("Target");
			foreach (XmlNode target in targets)
			{
				XmlNodeList names = target.SelectNodes("name");
				foreach (XmlNode name in names)
				{
					if (name.InnerText == targetName)
					{
						return target;
					}
				}
			}
			return null;
		}

		private void save_source()
		{
			Form1 f = this.Owner as Form1;
			if (f == null)
			{
				MessageBox.Show("Не получается получить доступ к родительскому окну", "Ошибка");
				return;
			}
			if (textBox_target_name.Text == "" || 
				textBox_URL.Text == "" ||
				textBox_reg_content.Text == "" ||
				textBox_freq_min.Text == "")
			{
                MessageBox.Show("Для добавления цели необходимо заполнить все поля", "Ошибка");
				this.textBox_target_name.Focus();
				return;
			}
			if (!Form1.UrlIsValid(textBox_URL.Text))
			{
                MessageBox.Show("Неправильный формат ввода URL", "Ошибка");
				this.textBox_URL.Focus();
				return;
			}
			if (!Form1.RegexIsValid(textBox_reg_content.Text))
			{
                MessageBox.Show("Неправильный формат ввода Регулярного выражения", "Ошибка");
				this.textBox_reg_content.Focus();
				return;
			}
			if (!Form1.isInt(textBox_freq_min.Text))
			{
                MessageBox.Show("Неправильный формат ввода Частоты", "Ошибка");
				this.textBox_freq_min.Focus();
				return;
			}
			if (File.Exists(f.sourcesFilename))
			{
				XmlTextReader reader = new XmlTextReader(f.sourcesFilename);
				reader.XmlResolver = null;
				using (reader) SettingsXmlDocument.Load(reader);
				root = SettingsXmlDocument.DocumentElement;
			}
			else
			{
				SettingsXmlDocument = new XmlDocument();
				XmlDeclaration xmldecl;
				xmldecl = SettingsXmlDocument.CreateXmlDeclaration("1.0", null, null);
				SettingsXmlDocument.AppendChild(xmldecl);
				root = SettingsXmlDocument.CreateElement("Targets");
				SettingsXmlDocument.AppendChild(root);
				SettingsXmlDocument.Save(f.sourcesFilename);
			}
			XmlNode foundNode;
			foundNode = findTargetNode(root, textBox_target_name.Text);
			if (foundNode == null )
			{
				//create new XmlNode
				XmlElement targetElement = SettingsXmlDocument.CreateElement("Target");

				XmlElement nameElem = SettingsXmlDocument.CreateElement("name");
				nameElem.InnerText = textBox_target_name.Text;
				targetElement.AppendChild(nameElem);

				XmlElement URLElem = SettingsXmlDocument.CreateElement("URL");
				URLElem.InnerText = textBox_URL.Text; 
				targetElement.AppendChild(URLElem);

				XmlElement regexprElem = SettingsXmlDocument.CreateElement("regexpr");
				regexprElem.InnerText = textBox_reg_content.Text; 
				targetElement.AppendChild(regexprElem);

				XmlElement frequencyElem = SettingsXmlDocument.CreateElement("frequency");
				frequencyElem.InnerText = textBox_freq_min.Text; 
				targetElement.AppendChild(frequencyElem);

				XmlElement stateElem = SettingsXmlDocument.CreateElement("state");
				stateElem.InnerText = "Pause"; 
				targetElement.AppendChild(stateElem);

				XmlElement lastLaunchTimeElem = SettingsXmlDocument.CreateElement("lastLaunchTime");
				lastLaunchTimeElem.InnerText = ""; 
				targetElement.AppendChild(lastLaunchTimeElem);

				XmlElement lastTimeFoundEntriesElem = SettingsXmlDocument.CreateElement("lastTimeFoundEntries");
				lastTimeFoundEntriesElem.InnerText = ""; 
				targetElement.AppendChild(lastTimeFoundEntriesElem);

				root.AppendChild(targetElement);

				SettingsXmlDocument.Save(f.sourcesFilename);
                MessageBox.Show("Новая цель создана", "LanceRing", MessageBoxButtons.OK, MessageBoxIcon.Information);
			}
			else
			{
				XmlNode nodeFrequency = null;
				XmlNode nodeURL = null;
				XmlNode nodeRegExpr = null;
				//Seeking for concrete element
				nodeFrequency = foundNode.SelectSingleNode("./frequency");
				nodeURL = foundNode.SelectSingleNode("./URL");
				nodeRegExpr = foundNode.SelectSingleNode("./regexpr");
				if (
						nodeFrequency != null &&
						nodeURL != null &&
						nodeRegExpr != null
					  )
				{
					nodeURL.InnerText = textBox_URL.Text;
					nodeRegExpr.InnerText = textBox_reg_content.Text;
					nodeFrequency.InnerText = textBox_freq_min.Text;
				}
				SettingsXmlDocument.Save(f.sourcesFilename);
                MessageBox.Show("Цель отредактирована", "LanceRing", MessageBoxButtons.OK, MessageBoxIcon.Information);
			}
			this.putAllRulesToComboBox();
			this.textBox_target_name.Focus();
		}
		private void button_add_source_Click(object sender, System.EventArgs e)
		{
			this.save_source();
		}

		private void load_source()
		{
			Form1 f = this.Owner as Form1;
			if (f == null)
			{
				MessageBox.Show("Не получается получить доступ к родительскому окну", "Ошибка");
				return;
			}
			if (comboBox_Targets.Items.Count == 0)
			{
				return;
			}
			string targetName = comboBox_Targets.SelectedItem.ToString();

			XmlElement root;
			XmlNode foundNode = null;
			try
			{
				if (File.Exists(f.sourcesFilename))
				{
					XmlTextReader reader = new XmlTextReader(f.sourcesFilename);
					reader.XmlResolver = null;
					using (reader) SettingsXmlDocument.Load(reader);
					root = SettingsXmlDocument.DocumentElement;

					foundNode = findTargetNode(root, targetName);
					if (foundNode == null)
					{
						return;
					}
					XmlNode nodeFrequency = null;
					XmlNode nodeURL = null;
					XmlNode nodeRegExpr = null;
					//Seeking for concrete element
					nodeFrequency = foundNode.SelectSingleNode("./frequency");
					nodeURL = foundNode.SelectSingleNode("./URL");
					nodeRegExpr = foundNode.SelectSingleNode("./regexpr");
					if (
							nodeFrequency != null &&
							nodeURL != null &&
							nodeRegExpr != null
						  )
					{
						textBox_target_name.Text = targetName;
						textBox_URL.Text = nodeURL.InnerText;
						textBox_reg_content.Text = nodeRegExpr.InnerText;
						textBox_freq_min.Text = nodeFrequency.InnerText;
					}
				}
			}
			catch (XmlException xmlEx)
			{
                MessageBox.Show(xmlEx.Message, "Ошибка", MessageBoxButtons.OK, MessageBoxIcon.Warning);
			}
			catch (XPathException xPathEx)
			{
                MessageBox.Show(xPathEx.Message, "Ошибка", MessageBoxButtons.OK, MessageBoxIcon.Warning);
			}
			catch (System.Exception ex)
			{
                MessageBox.Show(ex.Message, "Ошибка", MessageBoxButtons.OK, MessageBoxIcon.Warning);
			}
			this.textBox_reg_content.Focus();

		}
		private void button_Load_Click(object sender, System.EventArgs e)
		{
			load_source();
		}

		private void SettingsForm_Shown(object sender, System.EventArgs e)
		{
			this.textBox_target_name.Focus();
		}

		protected override bool ProcessDialogKey(Keys keyData)
		{
			if (keyData == Keys.Escape)
			{
				this.Close();
				return false;
			}
			else if (keyData == Keys.Tab)
			{
				if( this.textBox_target_name.Focused )
				{
					this.textBox_URL.Focus();
				}
				else if( this.textBox_URL.Focused )
				{
					this.textBox_reg_content.Focus();
				}
				else if( this.textBox_reg_content.Focused )
				{
					this.textBox_freq_min.Focus();
				}
				else if( this.textBox_freq_min.Focused )
				{
					this.button_add_source.Focus();
				}
				else if( this.button_add_source.Focused )
				{
					this.button_Load.Focus();
				}
				else if( this.button_Load.Focused )
				{
					this.comboBox_Targets.Focus();
				}
				else if( this.comboBox_Targets.Focused )
				{
					this.textBox_target_name.Focus();
				}
			}
			else if (keyData == Keys.Return)
			{
				//load rule
				if( this.button_Load.Focused || this.comboBox_Targets.Focused ) 
				{
					this.load_source();
				}
				else //any other element
				{
					this.save_source();
				}
			}
			else
			{
				return base.ProcessDialogKey (keyData);
			}
			return false;
		}

		protected override void Dispose( bool disposing )
		{
			if( disposing )
			{
				if( components != null )
					components.Dispose();
			}
			base.Dispose( disposing );
		}

		#region Windows Form Designer generated code
		/// <summary>
		/// Required method for Designer support - do not modify
		/// the contents of this method with the code editor.
		/// </summary>
		private void InitializeComponent()
		{
			this.textBox_reg_content = new System.Windows.Forms.TextBox();
			this.label1 = new System.Windows.Forms.Label();
			this.button_add_source = new System.Windows.Forms.Button();
			this.saveFileDialog1 = new System.Windows.Forms.SaveFileDialog();
			this.URL_label = new System.Windows.Forms.Label();
			this.label2 = new System.Windows.Forms.Label();
			this.textBox_target_name = new System.Windows.Forms.TextBox();
			this.label3 = new System.Windows.Forms.Label();
			this.textBox_freq_min = new System.Windows.Forms.TextBox();
			this.textBox_URL = new System.Windows.Forms.TextBox();
			this.groupBox1 = new System.Windows.Forms.GroupBox();
			this.button_Load = new System.Windows.Forms.Button();
			this.groupBox2 = new System.Windows.Forms.GroupBox();
			this.comboBox_Targets = new System.Windows.Forms.ComboBox();
			this.groupBox1.SuspendLayout();
			this.groupBox2.SuspendLayout();
			this.SuspendLayout();
			// 
			// textBox_reg_content
			// 
			this.textBox_reg_content.Location = new System.Drawing.Point(145, 72);
			this.textBox_reg_content.Name = "textBox_reg_content";
			this.textBox_reg_content.Size = new System.Drawing.Size(248, 20);
			this.textBox_reg_content.TabIndex = 0;
			// 
			// label1
			// 
			this.label1.AutoSize = true;
			this.label1.Location = new System.Drawing.Point(12, 75);
			this.label1.Name = "label1";
			this.label1.Size = new System.Drawing.Size(127, 13);
			this.label1.TabIndex = 1;
			this.label1.Text = "Регулярное выражение";
			// 
			// button_add_source
			// 
			this.button_add_source.Location = new System.Drawing.Point(404, 17);
			this.button_add_source.Name = "button_add_source";
			this.button_add_source.Size = new System.Drawing.Size(75, 23);
			this.button_add_source.TabIndex = 2;
			this.button_add_source.Text = "Сохранить";
			this.button_add_source.UseVisualStyleBackColor = true;
			this.button_add_source.Click += new System.EventHandler(this.button_add_source_Click);
			// 
			// URL_label
			// 
			this.URL_label.AutoSize = true;
			this.URL_label.Location = new System.Drawing.Point(12, 49);
			this.URL_label.Name = "URL_label";
			this.URL_label.Size = new System.Drawing.Size(29, 13);
			this.URL_label.TabIndex = 4;
			this.URL_label.Text = "URL";
			// 
			// label2
			// 
			this.label2.AutoSize = true;
			this.label2.Location = new System.Drawing.Point(12, 22);
			this.label2.Name = "label2";
			this.label2.Size = new System.Drawing.Size(57, 13);
			this.label2.TabIndex = 6;
			this.label2.Text = "Название";
			// 
			// textBox_target_name
			// 
			this.textBox_target_name.Location = new System.Drawing.Point(97, 20);
			this.textBox_target_name.Name = "textBox_target_name";
			this.textBox_target_name.Size = new System.Drawing.Size(296, 20);
			this.textBox_target_name.TabIndex = 7;
			// 
			// label3
			// 
			this.label3.AutoSize = true;
			this.label3.Location = new System.Drawing.Point(13, 101);
			this.label3.Name = "label3";
			this.label3.Size = new System.Drawing.Size(78, 13);
			this.label3.TabIndex = 8;
			this.label3.Text = "Частота (мин)";
			// 
			// textBox_freq_min
			// 
			this.textBox_freq_min.Location = new System.Drawing.Point(97, 98);
			this.textBox_freq_min.Name = "textBox_freq_min";
			this.textBox_freq_min.Size = new System.Drawing.Size(42, 20);
			this.textBox_freq_min.TabIndex = 9;
			// 
			// textBox_URL
			// 
			this.textBox_URL.Location = new System.Drawing.Point(97, 46);
			this.textBox_URL.Name = "textBox_URL";
			this.textBox_URL.Size = new System.Drawing.Size(296, 20);
			this.textBox_URL.TabIndex = 10;
			// 
			// groupBox1
			// 
			this.groupBox1.Controls.Add(this.textBox_URL);
			this.groupBox1.Controls.Add(this.textBox_freq_min);
			this.groupBox1.Controls.Add(this.label3);
			this.groupBox1.Controls.Add(this.textBox_target_name);
			this.groupBox1.Controls.Add(this.label2);
			this.groupBox1.Controls.Add(this.URL_label);
			this.groupBox1.Controls.Add(this.button_add_source);
			this.groupBox1.Controls.Add(this.label1);
			this.groupBox1.Controls.Add(this.textBox_reg_content);
			this.groupBox1.Location = new System.Drawing.Point(5, 12);
			this.groupBox1.Name = "groupBox1";
			this.groupBox1.Size = new System.Drawing.Size(485, 123);
			this.groupBox1.TabIndex = 11;
			this.groupBox1.TabStop = false;
			this.groupBox1.Text = "Добавление и редактирование целей";
			// 
			// button_Load
			// 
			this.button_Load.Location = new System.Drawing.Point(6, 17);
			this.button_Load.Name = "button_Load";
			this.button_Load.Size = new System.Drawing.Size(75, 23);
			this.button_Load.TabIndex = 11;
			this.button_Load.Text = "Загрузить";
			this.button_Load.UseVisualStyleBackColor = true;
			this.button_Load.Click += new System.EventHandler(this.button_Load_Click);
			// 
			// groupBox2
			// 
			this.groupBox2.Controls.Add(this.comboBox_Targets);
			this.groupBox2.Controls.Add(this.button_Load);
			this.groupBox2.Location = new System.Drawing.Point(503, 12);
			this.groupBox2.Name = "groupBox2";
			this.groupBox2.Size = new System.Drawing.Size(135, 123);
			this.groupBox2.TabIndex = 12;
			this.groupBox2.TabStop = false;
			this.groupBox2.Text = "Загрузка";
			// 
			// comboBox_Targets
			// 
			this.comboBox_Targets.DropDownStyle = System.Windows.Forms.ComboBoxStyle.DropDownList;
			this.comboBox_Targets.FormattingEnabled = true;
			this.comboBox_Targets.Location = new System.Drawing.Point(6, 49);
			this.comboBox_Targets.Name = "comboBox_Targets";
			this.comboBox_Targets.Size = new System.Drawing.Size(123, 21);
			this.comboBox_Targets.TabIndex = 12;
			// 
			// SettingsForm
			// 
			this.AutoScaleDimensions = new System.Drawing.SizeF(6F, 13F);
			this.AutoScaleMode = System.Windows.Forms.AutoScaleMode.Font;
			this.ClientSize = new System.Drawing.Size(642, 140);
			this.Controls.Add(this.groupBox2);
			this.Controls.Add(this.groupBox1);
			this.FormBorderStyle = System.Windows.Forms.FormBorderStyle.FixedDialog;
			this.MaximizeBox = false;
			this.MinimizeBox = false;
			this.Name = "SettingsForm";
			this.RightToLeftLayout = true;
			this.Text = "Добавление/Редактирование целей";
			this.Load += new System.EventHandler(this.SettingsForm_Load);
			this.Shown += new System.EventHandler(this.SettingsForm_Shown);
			this.groupBox1.ResumeLayout(false);
			this.groupBox1.PerformLayout();
			this.groupBox2.ResumeLayout(false);
			this.ResumeLayout(false);
		}
		#endregion
	}
}
