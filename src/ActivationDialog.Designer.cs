namespace Kolokolchik
{
    partial class ActivationDialog
    {
        /// <summary>
        /// Required designer variable.
        /// </summary>
        private System.ComponentModel.IContainer components = null;

        /// <summary>
        /// Clean up any resources being used.
        /// </summary>
        /// <param name="disposing">true if managed resources should be disposed; otherwise, false.</param>
        protected override void Dispose(bool disposing)
        {
            if (disposing && (components != null))
            {
                components.Dispose();
            }
            base.Dispose(disposing);
        }

        #region Windows Form Designer generated code

        /// <summary>
        /// Required method for Designer support - do not modify
        /// the contents of this method with the code editor.
        /// </summary>
        private void InitializeComponent()
        {
            this.button_Activate = new System.Windows.Forms.Button();
            this.groupBox1 = new System.Windows.Forms.GroupBox();
            this.textBox_WMPurse = new System.Windows.Forms.TextBox();
            this.groupBox2 = new System.Windows.Forms.GroupBox();
            this.textBox_email = new System.Windows.Forms.TextBox();
            this.groupBox3 = new System.Windows.Forms.GroupBox();
            this.textBox_Dealer = new System.Windows.Forms.TextBox();
            this.richTextBox_result = new System.Windows.Forms.RichTextBox();
            this.groupBox1.SuspendLayout();
            this.groupBox2.SuspendLayout();
            this.groupBox3.SuspendLayout();
            this.SuspendLayout();
            // 
            // button_Activate
            // 
            this.button_Activate.Location = new System.Drawing.Point(72, 186);
            this.button_Activate.Name = "button_Activate";
            this.button_Activate.Size = new System.Drawing.Size(115, 24);
            this.button_Activate.TabIndex = 0;
            this.button_Activate.Text = "Отправить запрос";
            this.button_Activate.UseVisualStyleBackColor = true;
            this.button_Activate.Click += new System.EventHandler(this.button_Activate_Click);
            // 
            // groupBox1
            // 
            this.groupBox1.Controls.Add(this.textBox_WMPurse);
            this.groupBox1.Location = new System.Drawing.Point(12, 12);
            this.groupBox1.Name = "groupBox1";
            this.groupBox1.Size = new System.Drawing.Size(239, 50);
            this.groupBox1.TabIndex = 1;
            this.groupBox1.TabStop = false;
            this.groupBox1.Text = "Ваш Webmoney кошелек";
            // 
            // textBox_WMPurse
            // 
            this.textBox_WMPurse.Location = new System.Drawing.Point(6, 19);
            this.textBox_WMPurse.Name = "textBox_WMPurse";
            this.textBox_WMPurse.Size = new System.Drawing.Size(227, 20);
            this.textBox_WMPurse.TabIndex = 0;
            this.textBox_WMPurse.Text = "Z";
            // 
            // groupBox2
            // 
            this.groupBox2.Controls.Add(this.textBox_email);
            this.groupBox2.Location = new System.Drawing.Point(12, 70);
            this.groupBox2.Name = "groupBox2";
            this.groupBox2.Size = new System.Drawing.Size(239, 52);
            this.groupBox2.TabIndex = 2;
            this.groupBox2.TabStop = false;
            this.groupBox2.Text = "Ваш email (для посылки файла активации)";
            // 
            // textBox_email
            // 
            this.textBox_email.Location = new System.Drawing.Point(9, 24);
            this.textBox_email.Name = "textBox_email";
            this.textBox_email.Size = new System.Drawing.Size(223, 20);
            this.textBox_email.TabIndex = 0;
            this.textBox_email.Text = "@";
            // 
            // groupBox3
            // 
            this.groupBox3.Controls.Add(this.textBox_Dealer);
            this.groupBox3.Location = new System.Drawing.Point(12, 128);
            this.groupBox3.Name = "groupBox3";
            this.groupBox3.Size = new System.Drawing.Size(239, 52);
            this.groupBox3.TabIndex = 3;
            this.groupBox3.TabStop = false;
            this.groupBox3.Text = "Ваш дилер (для получения скидки)";
            // 
            // textBox_Dealer
            // 
            this.textBox_Dealer.Location = new System.Drawing.Point(9, 24);
            this.textBox_Dealer.Name = "textBox_Dealer";
            this.textBox_Dealer.Size = new System.Drawing.Size(223, 20);
            this.textBox_Dealer.TabIndex = 0;
            // 
            // richTextBox_result
            // 
            this.richTextBox_result.Location = new System.Drawing.Point(18, 220);
            this.richTextBox_result.Name = "richTextBox_result";
            this.richTextBox_result.ReadOnly = true;
            this.richTextBox_result.Size = new System.Drawing.Size(226, 93);
            this.richTextBox_result.TabIndex = 4;
            this.richTextBox_result.Text = "";
            // 
            // ActivationDialog
            // 
            this.AutoScaleDimensions = new System.Drawing.SizeF(6F, 13F);
            this.AutoScaleMode = System.Windows.Forms.AutoScaleMode.Font;
            this.ClientSize = new System.Drawing.Size(264, 325);
            this.Controls.Add(this.richTextBox_result);
            this.Controls.Add(this.groupBox3);
            this.Controls.Add(this.groupBox2);
            this.Controls.Add(this.groupBox1);
            this.Controls.Add(this.button_Activate);
            this.FormBorderStyle = System.Windows.Forms.FormBorderStyle.FixedDialog;
            this.MaximizeBox = false;
            this.Name = "ActivationDialog";
            this.Text = "ActivationDialog";
            this.Load += new System.EventHandler(this.ActivationDialog_Load);
            this.groupBox1.ResumeLayout(false);
            this.groupBox1.PerformLayout();
            this.groupBox2.ResumeLayout(false);
            this.groupBox2.PerformLayout();
            this.groupBox3.ResumeLayout(false);
            this.groupBox3.PerformLayout();
            this.ResumeLayout(false);

        }

        #endregion

        private System.Windows.Forms.Button button_Activate;
        private System.Windows.Forms.GroupBox groupBox1;
        private System.Windows.Forms.TextBox textBox_WMPurse;
        private System.Windows.Forms.GroupBox groupBox2;
        private System.Windows.Forms.TextBox textBox_email;
        private System.Windows.Forms.GroupBox groupBox3;
        private System.Windows.Forms.TextBox textBox_Dealer;
        private System.Windows.Forms.RichTextBox richTextBox_result;

    }
}
