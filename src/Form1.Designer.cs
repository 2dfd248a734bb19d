namespace Kolokolchik
{
    partial class Form1
    {
        /// <summary>
        /// Required designer variable.
        /// </summary>
        private System.ComponentModel.IContainer components = null;
        private System.Windows.Forms.Timer timer1;
        private System.Windows.Forms.MenuStrip menuStrip1;
        private System.Windows.Forms.ToolStripMenuItem главноеToolStripMenuItem;
        private System.Windows.Forms.ToolStripMenuItem настройкиToolStripMenuItem;
        private System.Windows.Forms.DataGridView dataGridView_table;
        private System.Windows.Forms.ToolStripMenuItem удалитьЦельToolStripMenuItem;
        private System.Windows.Forms.ToolStripMenuItem запуститьToolStripMenuItem;
        private System.Windows.Forms.DataGridView dataGridView1;
        private System.Windows.Forms.ToolStripMenuItem выйтиToolStripMenuItem;
        private System.Windows.Forms.ToolStripSeparator toolStripSeparator1;
        private System.Windows.Forms.RichTextBox richTextBox_Logs;
        private System.Windows.Forms.ToolStripMenuItem дополнительноToolStripMenuItem;
        private System.Windows.Forms.ToolStripMenuItem авторизацияToolStripMenuItem;
        private System.Windows.Forms.ToolStripMenuItem очиститьЛогToolStripMenuItem;
        private System.Windows.Forms.ToolStripMenuItem обнулитьСовпаденияToolStripMenuItem;
        private System.Windows.Forms.ToolStripMenuItem настройкиToolStripMenuItem1;
        private System.Windows.Forms.ToolStripMenuItem активацияToolStripMenuItem;
        private System.Windows.Forms.ToolStripMenuItem главноеToolStripMenuItem1;
        private System.Windows.Forms.ToolStripMenuItem добавитьРедактироватьЦельToolStripMenuItem;
        private System.Windows.Forms.ToolStripMenuItem удалитьЦельToolStripMenuItem1;
        private System.Windows.Forms.ToolStripMenuItem выйтиToolStripMenuItem1;
        private System.Windows.Forms.ToolStripMenuItem настройкиToolStripMenuItem2;
        private System.Windows.Forms.ToolStripMenuItem настройкиToolStripMenuItem3;
        private System.Windows.Forms.ToolStripMenuItem активацияToolStripMenuItem1;
        private System.Windows.Forms.ToolStripMenuItem запуститьПринудительноToolStripMenuItem;
        private System.Windows.Forms.ToolStripMenuItem очиститьЛогToolStripMenuItem1;
        private System.Windows.Forms.ToolStripMenuItem обнулитьСовпаденияToolStripMenuItem1;
        private System.Windows.Forms.ToolStripSeparator toolStripSeparator2;
        private System.Windows.Forms.ToolStripMenuItem тестилкаРегулярныхВыраженийToolStripMenuItem;
        private System.Windows.Forms.ToolStripMenuItem очиститьОкноРезультатовToolStripMenuItem;
        private System.Windows.Forms.ToolStripMenuItem запуститьПриостановитьToolStripMenuItem;
        private System.Windows.Forms.ToolStripMenuItem запуститьВсеToolStripMenuItem;
        private System.Windows.Forms.ToolStripMenuItem остановитьВсеToolStripMenuItem;
        private System.Windows.Forms.ToolStripMenuItem справкаToolStripMenuItem;
        private System.Windows.Forms.ToolStripMenuItem онлайнСправкаF1ToolStripMenuItem;
        private System.Windows.Forms.ToolStripMenuItem оПрограммеToolStripMenuItem;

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
            this.components = new System.ComponentModel.Container();
            this.Resize += new System.EventHandler(this.Form1_Resize);
            System.Windows.Forms.DataGridViewCellStyle dataGridViewCellStyle3 = new System.Windows.Forms.DataGridViewCellStyle();
            System.Windows.Forms.DataGridViewCellStyle dataGridViewCellStyle1 = new System.Windows.Forms.DataGridViewCellStyle();
            System.ComponentModel.ComponentResourceManager resources = new System.ComponentModel.ComponentResourceManager(typeof(Form1));
            this.timer1 = new System.Windows.Forms.Timer(this.components);
            this.menuStrip1 = new System.Windows.Forms.MenuStrip();
            this.главноеToolStripMenuItem1 = new System.Windows.Forms.ToolStripMenuItem();
            this.добавитьРедактироватьЦельToolStripMenuItem = new System.Windows.Forms.ToolStripMenuItem();
            this.удалитьЦельToolStripMenuItem1 = new System.Windows.Forms.ToolStripMenuItem();
            this.запуститьПринудительноToolStripMenuItem = new System.Windows.Forms.ToolStripMenuItem();
            this.запуститьПриостановитьToolStripMenuItem = new System.Windows.Forms.ToolStripMenuItem();
            this.запуститьВсеToolStripMenuItem = new System.Windows.Forms.ToolStripMenuItem();
            this.остановитьВсеToolStripMenuItem = new System.Windows.Forms.ToolStripMenuItem();
            this.toolStripSeparator2 = new System.Windows.Forms.ToolStripSeparator();
            this.выйтиToolStripMenuItem1 = new System.Windows.Forms.ToolStripMenuItem();
            this.настройкиToolStripMenuItem2 = new System.Windows.Forms.ToolStripMenuItem();
            this.настройкиToolStripMenuItem3 = new System.Windows.Forms.ToolStripMenuItem();
            this.очиститьЛогToolStripMenuItem1 = new System.Windows.Forms.ToolStripMenuItem();
            this.очиститьОкноРезультатовToolStripMenuItem = new System.Windows.Forms.ToolStripMenuItem();
            this.обнулитьСовпаденияToolStripMenuItem1 = new System.Windows.Forms.ToolStripMenuItem();
            this.тестилкаРегулярныхВыраженийToolStripMenuItem = new System.Windows.Forms.ToolStripMenuItem();
            this.активацияToolStripMenuItem1 = new System.Windows.Forms.ToolStripMenuItem();
            this.справкаToolStripMenuItem = new System.Windows.Forms.ToolStripMenuItem();
            this.онлайнСправкаF1ToolStripMenuItem = new System.Windows.Forms.ToolStripMenuItem();
            this.оПрограммеToolStripMenuItem = new System.Windows.Forms.ToolStripMenuItem();
            this.главноеToolStripMenuItem = new System.Windows.Forms.ToolStripMenuItem();
            this.настройкиToolStripMenuItem = new System.Windows.Forms.ToolStripMenuItem();
            this.удалитьЦельToolStripMenuItem = new System.Windows.Forms.ToolStripMenuItem();
            this.запуститьToolStripMenuItem = new System.Windows.Forms.ToolStripMenuItem();
            this.toolStripSeparator1 = new System.Windows.Forms.ToolStripSeparator();
            this.выйтиToolStripMenuItem = new System.Windows.Forms.ToolStripMenuItem();
            this.дополнительноToolStripMenuItem = new System.Windows.Forms.ToolStripMenuItem();
            this.авторизацияToolStripMenuItem = new System.Windows.Forms.ToolStripMenuItem();
            this.очиститьЛогToolStripMenuItem = new System.Windows.Forms.ToolStripMenuItem();
            this.обнулитьСовпаденияToolStripMenuItem = new System.Windows.Forms.ToolStripMenuItem();
            this.настройкиToolStripMenuItem1 = new System.Windows.Forms.ToolStripMenuItem();
            this.активацияToolStripMenuItem = new System.Windows.Forms.ToolStripMenuItem();
            this.dataGridView_table = new System.Windows.Forms.DataGridView();
            this.dataGridView1 = new System.Windows.Forms.DataGridView();
            this.richTextBox_Logs = new System.Windows.Forms.RichTextBox();
            this.menuStrip1.SuspendLayout();
            ((System.ComponentModel.ISupportInitialize)(this.dataGridView_table)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this.dataGridView1)).BeginInit();
            this.SuspendLayout();
            // 
            // timer1
            // 
            this.timer1.Interval = 300;
            this.timer1.Tick += new System.EventHandler(this.timer1_Tick);
            // 
            // menuStrip1
            // 
            this.menuStrip1.Items.AddRange(new System.Windows.Forms.ToolStripItem[] {
            this.главноеToolStripMenuItem1,
            this.настройкиToolStripMenuItem2,
            this.активацияToolStripMenuItem1,
            this.справкаToolStripMenuItem});
            this.menuStrip1.Location = new System.Drawing.Point(0, 0);
            this.menuStrip1.Name = "menuStrip1";
            this.menuStrip1.Size = new System.Drawing.Size(609, 24);
            this.menuStrip1.TabIndex = 0;
            this.menuStrip1.Text = "menuStrip1";
            // 
            // главноеToolStripMenuItem1
            // 
            this.главноеToolStripMenuItem1.DropDownItems.AddRange(new System.Windows.Forms.ToolStripItem[] {
            this.добавитьРедактироватьЦельToolStripMenuItem,
            this.удалитьЦельToolStripMenuItem1,
            this.запуститьПринудительноToolStripMenuItem,
            this.запуститьПриостановитьToolStripMenuItem,
            this.запуститьВсеToolStripMenuItem,
            this.остановитьВсеToolStripMenuItem,
            this.toolStripSeparator2,
            this.выйтиToolStripMenuItem1});
            this.главноеToolStripMenuItem1.Name = "главноеToolStripMenuItem1";
            this.главноеToolStripMenuItem1.Size = new System.Drawing.Size(61, 20);
            this.главноеToolStripMenuItem1.Text = "Главное";
            // 
            // добавитьРедактироватьЦельToolStripMenuItem
            // 
            this.добавитьРедактироватьЦельToolStripMenuItem.Name = "добавитьРедактироватьЦельToolStripMenuItem";
            this.добавитьРедактироватьЦельToolStripMenuItem.ShortcutKeys = System.Windows.Forms.Keys.F2;
            this.добавитьРедактироватьЦельToolStripMenuItem.Size = new System.Drawing.Size(264, 22);
            this.добавитьРедактироватьЦельToolStripMenuItem.Text = "Добавить/Редактировать цель";
            this.добавитьРедактироватьЦельToolStripMenuItem.Click += new System.EventHandler(this.добавитьРедактироватьЦельToolStripMenuItem_Click);
            // 
            // удалитьЦельToolStripMenuItem1
            // 
            this.удалитьЦельToolStripMenuItem1.Name = "удалитьЦельToolStripMenuItem1";
            this.удалитьЦельToolStripMenuItem1.ShortcutKeys = System.Windows.Forms.Keys.Delete;
            this.удалитьЦельToolStripMenuItem1.Size = new System.Drawing.Size(264, 22);
            this.удалитьЦельToolStripMenuItem1.Text = "Удалить цель";
            this.удалитьЦельToolStripMenuItem1.Click += new System.EventHandler(this.удалитьЦельToolStripMenuItem1_Click);
            // 
            // запуститьПринудительноToolStripMenuItem
            // 
            this.запуститьПринудительноToolStripMenuItem.Name = "запуститьПринудительноToolStripMenuItem";
            this.запуститьПринудительноToolStripMenuItem.Size = new System.Drawing.Size(264, 22);
            this.запуститьПринудительноToolStripMenuItem.Text = "Запустить сейчас";
            this.запуститьПринудительноToolStripMenuItem.Click += new System.EventHandler(this.запуститьПринудительноToolStripMenuItem_Click);
            // 
            // запуститьПриостановитьToolStripMenuItem
            // 
            this.запуститьПриостановитьToolStripMenuItem.Name = "запуститьПриостановитьToolStripMenuItem";
            this.запуститьПриостановитьToolStripMenuItem.ShortcutKeys = ((System.Windows.Forms.Keys)((System.Windows.Forms.Keys.Control | System.Windows.Forms.Keys.Space)));
            this.запуститьПриостановитьToolStripMenuItem.Size = new System.Drawing.Size(264, 22);
            this.запуститьПриостановитьToolStripMenuItem.Text = "Включить/Выключить";
            this.запуститьПриостановитьToolStripMenuItem.Click += new System.EventHandler(this.запуститьПриостановитьToolStripMenuItem_Click);
            // 
            // запуститьВсеToolStripMenuItem
            // 
            this.запуститьВсеToolStripMenuItem.Name = "запуститьВсеToolStripMenuItem";
            this.запуститьВсеToolStripMenuItem.ShortcutKeys = System.Windows.Forms.Keys.F12;
            this.запуститьВсеToolStripMenuItem.Size = new System.Drawing.Size(264, 22);
            this.запуститьВсеToolStripMenuItem.Text = "Включить все";
            this.запуститьВсеToolStripMenuItem.Click += new System.EventHandler(this.запуститьВсеToolStripMenuItem_Click);
            // 
            // остановитьВсеToolStripMenuItem
            // 
            this.остановитьВсеToolStripMenuItem.Name = "остановитьВсеToolStripMenuItem";
            this.остановитьВсеToolStripMenuItem.ShortcutKeys = System.Windows.Forms.Keys.F11;
            this.остановитьВсеToolStripMenuItem.Size = new System.Drawing.Size(264, 22);
            this.остановитьВсеToolStripMenuItem.Text = "Выключить все (F11)";
            this.остановитьВсеToolStripMenuItem.Click += new System.EventHandler(this.остановитьВсеToolStripMenuItem_Click);
            // 
            // toolStripSeparator2
            // 
            this.toolStripSeparator2.Name = "toolStripSeparator2";
            this.toolStripSeparator2.Size = new System.Drawing.Size(261, 6);
            // 
            // выйтиToolStripMenuItem1
            // 
            this.выйтиToolStripMenuItem1.Name = "выйтиToolStripMenuItem1";
            this.выйтиToolStripMenuItem1.Size = new System.Drawing.Size(264, 22);
            this.выйтиToolStripMenuItem1.Text = "Выйти";
            this.выйтиToolStripMenuItem1.Click += new System.EventHandler(this.выйтиToolStripMenuItem1_Click);
            // 
            // настройкиToolStripMenuItem2
            // 
            this.настройкиToolStripMenuItem2.DropDownItems.AddRange(new System.Windows.Forms.ToolStripItem[] {
            this.настройкиToolStripMenuItem3,
            this.очиститьЛогToolStripMenuItem1,
            this.очиститьОкноРезультатовToolStripMenuItem,
            this.обнулитьСовпаденияToolStripMenuItem1,
            this.тестилкаРегулярныхВыраженийToolStripMenuItem});
            this.настройкиToolStripMenuItem2.Name = "настройкиToolStripMenuItem2";
            this.настройкиToolStripMenuItem2.Size = new System.Drawing.Size(99, 20);
            this.настройкиToolStripMenuItem2.Text = "Дополнительно";
            // 
            // настройкиToolStripMenuItem3
            // 
            this.настройкиToolStripMenuItem3.Name = "настройкиToolStripMenuItem3";
            this.настройкиToolStripMenuItem3.ShortcutKeys = System.Windows.Forms.Keys.F4;
            this.настройкиToolStripMenuItem3.Size = new System.Drawing.Size(295, 22);
            this.настройкиToolStripMenuItem3.Text = "Настройки";
            this.настройкиToolStripMenuItem3.Click += new System.EventHandler(this.настройкиToolStripMenuItem3_Click);
            // 
            // очиститьЛогToolStripMenuItem1
            // 
            this.очиститьЛогToolStripMenuItem1.Name = "очиститьЛогToolStripMenuItem1";
            this.очиститьЛогToolStripMenuItem1.ShortcutKeys = ((System.Windows.Forms.Keys)((System.Windows.Forms.Keys.Shift | System.Windows.Forms.Keys.Delete)));
            this.очиститьЛогToolStripMenuItem1.Size = new System.Drawing.Size(295, 22);
            this.очиститьЛогToolStripMenuItem1.Text = "Очистить лог";
            this.очиститьЛогToolStripMenuItem1.Click += new System.EventHandler(this.очиститьЛогToolStripMenuItem1_Click);
            // 
            // очиститьОкноРезультатовToolStripMenuItem
            // 
            this.очиститьОкноРезультатовToolStripMenuItem.Name = "очиститьОкноРезультатовToolStripMenuItem";
            this.очиститьОкноРезультатовToolStripMenuItem.ShortcutKeys = ((System.Windows.Forms.Keys)((System.Windows.Forms.Keys.Alt | System.Windows.Forms.Keys.Delete)));
            this.очиститьОкноРезультатовToolStripMenuItem.Size = new System.Drawing.Size(295, 22);
            this.очиститьОкноРезультатовToolStripMenuItem.Text = "Очистить окно результатов";
            this.очиститьОкноРезультатовToolStripMenuItem.Click += new System.EventHandler(this.очиститьОкноРезультатовToolStripMenuItem_Click);
            // 
            // обнулитьСовпаденияToolStripMenuItem1
            // 
            this.обнулитьСовпаденияToolStripMenuItem1.Name = "обнулитьСовпаденияToolStripMenuItem1";
            this.обнулитьСовпаденияToolStripMenuItem1.ShortcutKeys = System.Windows.Forms.Keys.F8;
            this.обнулитьСовпаденияToolStripMenuItem1.Size = new System.Drawing.Size(295, 22);
            this.обнулитьСовпаденияToolStripMenuItem1.Text = "Обнулить совпадения";
            this.обнулитьСовпаденияToolStripMenuItem1.Click += new System.EventHandler(this.обнулитьСовпаденияToolStripMenuItem1_Click);
            // 
            // тестилкаРегулярныхВыраженийToolStripMenuItem
            // 
            this.тестилкаРегулярныхВыраженийToolStripMenuItem.Name = "тестилкаРегулярныхВыраженийToolStripMenuItem";
            this.тестилкаРегулярныхВыраженийToolStripMenuItem.ShortcutKeys = ((System.Windows.Forms.Keys)((System.Windows.Forms.Keys.Control | System.Windows.Forms.Keys.T)));
            this.тестилкаРегулярныхВыраженийToolStripMenuItem.Size = new System.Drawing.Size(295, 22);
            this.тестилкаРегулярныхВыраженийToolStripMenuItem.Text = "Тестилка регулярных выражений";
            this.тестилкаРегулярныхВыраженийToolStripMenuItem.Click += new System.EventHandler(this.тестилкаРегулярныхВыраженийToolStripMenuItem_Click);
            // 
            // активацияToolStripMenuItem1
            // 
            this.активацияToolStripMenuItem1.Name = "активацияToolStripMenuItem1";
            this.активацияToolStripMenuItem1.Size = new System.Drawing.Size(74, 20);
            this.активацияToolStripMenuItem1.Text = "Активация";
            this.активацияToolStripMenuItem1.Click += new System.EventHandler(this.активацияToolStripMenuItem1_Click);
            // 
            // справкаToolStripMenuItem
            // 
            this.справкаToolStripMenuItem.DropDownItems.AddRange(new System.Windows.Forms.ToolStripItem[] {
            this.онлайнСправкаF1ToolStripMenuItem,
            this.оПрограммеToolStripMenuItem});
            this.справкаToolStripMenuItem.Name = "справкаToolStripMenuItem";
            this.справкаToolStripMenuItem.Size = new System.Drawing.Size(62, 20);
            this.справкаToolStripMenuItem.Text = "Справка";
            // 
            // онлайнСправкаF1ToolStripMenuItem
            // 
            this.онлайнСправкаF1ToolStripMenuItem.Name = "онлайнСправкаF1ToolStripMenuItem";
            this.онлайнСправкаF1ToolStripMenuItem.ShortcutKeys = System.Windows.Forms.Keys.F1;
            this.онлайнСправкаF1ToolStripMenuItem.Size = new System.Drawing.Size(186, 22);
            this.онлайнСправкаF1ToolStripMenuItem.Text = "Онлайн справка";
            this.онлайнСправкаF1ToolStripMenuItem.Click += new System.EventHandler(this.онлайнСправкаF1ToolStripMenuItem_Click);
            // 
            // оПрограммеToolStripMenuItem
            // 
            this.оПрограммеToolStripMenuItem.Name = "оПрограммеToolStripMenuItem";
            this.оПрограммеToolStripMenuItem.Size = new System.Drawing.Size(186, 22);
            this.оПрограммеToolStripMenuItem.Text = "О программе";
            this.оПрограммеToolStripMenuItem.Click += new System.EventHandler(this.оПрограммеToolStripMenuItem_Click);
            // 
            // главноеToolStripMenuItem
            // 
            this.главноеToolStripMenuItem.Name = "главноеToolStripMenuItem";
            this.главноеToolStripMenuItem.Size = new System.Drawing.Size(32, 19);
            // 
            // настройкиToolStripMenuItem
            // 
            this.настройкиToolStripMenuItem.Name = "настройкиToolStripMenuItem";
            this.настройкиToolStripMenuItem.Size = new System.Drawing.Size(32, 19);
            // 
            // удалитьЦельToolStripMenuItem
            // 
            this.удалитьЦельToolStripMenuItem.Name = "удалитьЦельToolStripMenuItem";
            this.удалитьЦельToolStripMenuItem.Size = new System.Drawing.Size(32, 19);
            // 
            // запуститьToolStripMenuItem
            // 
            this.запуститьToolStripMenuItem.Name = "запуститьToolStripMenuItem";
            this.запуститьToolStripMenuItem.Size = new System.Drawing.Size(32, 19);
            // 
            // toolStripSeparator1
            // 
            this.toolStripSeparator1.Name = "toolStripSeparator1";
            this.toolStripSeparator1.Size = new System.Drawing.Size(6, 6);
            // 
            // выйтиToolStripMenuItem
            // 
            this.выйтиToolStripMenuItem.Name = "выйтиToolStripMenuItem";
            this.выйтиToolStripMenuItem.Size = new System.Drawing.Size(32, 19);
            // 
            // дополнительноToolStripMenuItem
            // 
            this.дополнительноToolStripMenuItem.Name = "дополнительноToolStripMenuItem";
            this.дополнительноToolStripMenuItem.Size = new System.Drawing.Size(32, 19);
            // 
            // авторизацияToolStripMenuItem
            // 
            this.авторизацияToolStripMenuItem.Name = "авторизацияToolStripMenuItem";
            this.авторизацияToolStripMenuItem.Size = new System.Drawing.Size(32, 19);
            // 
            // очиститьЛогToolStripMenuItem
            // 
            this.очиститьЛогToolStripMenuItem.Name = "очиститьЛогToolStripMenuItem";
            this.очиститьЛогToolStripMenuItem.Size = new System.Drawing.Size(32, 19);
            // 
            // обнулитьСовпаденияToolStripMenuItem
            // 
            this.обнулитьСовпаденияToolStripMenuItem.Name = "обнулитьСовпаденияToolStripMenuItem";
            this.обнулитьСовпаденияToolStripMenuItem.Size = new System.Drawing.Size(32, 19);
            // 
            // настройкиToolStripMenuItem1
            // 
            this.настройкиToolStripMenuItem1.Name = "настройкиToolStripMenuItem1";
            this.настройкиToolStripMenuItem1.Size = new System.Drawing.Size(32, 19);
            // 
            // активацияToolStripMenuItem
            // 
            this.активацияToolStripMenuItem.Name = "активацияToolStripMenuItem";
            this.активацияToolStripMenuItem.Size = new System.Drawing.Size(32, 19);
            // 
            // dataGridView_table
            // 
            this.dataGridView_table.AllowUserToAddRows = false;
            this.dataGridView_table.AllowUserToDeleteRows = false;
            this.dataGridView_table.AllowUserToResizeColumns = false;
            this.dataGridView_table.AllowUserToResizeRows = false;
            this.dataGridView_table.BackgroundColor = System.Drawing.SystemColors.Window;
            dataGridViewCellStyle3.Alignment = System.Windows.Forms.DataGridViewContentAlignment.MiddleCenter;
            dataGridViewCellStyle3.BackColor = System.Drawing.SystemColors.Control;
            dataGridViewCellStyle3.Font = new System.Drawing.Font("Microsoft Sans Serif", 8.25F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, ((byte)(204)));
            dataGridViewCellStyle3.ForeColor = System.Drawing.SystemColors.WindowText;
            dataGridViewCellStyle3.SelectionBackColor = System.Drawing.SystemColors.Highlight;
            dataGridViewCellStyle3.SelectionForeColor = System.Drawing.SystemColors.HighlightText;
            dataGridViewCellStyle3.WrapMode = System.Windows.Forms.DataGridViewTriState.True;
            this.dataGridView_table.ColumnHeadersDefaultCellStyle = dataGridViewCellStyle3;
            this.dataGridView_table.ColumnHeadersHeightSizeMode = System.Windows.Forms.DataGridViewColumnHeadersHeightSizeMode.DisableResizing;
            this.dataGridView_table.EditMode = System.Windows.Forms.DataGridViewEditMode.EditProgrammatically;
            this.dataGridView_table.GridColor = System.Drawing.SystemColors.Window;
            this.dataGridView_table.Location = new System.Drawing.Point(0, 27);
            this.dataGridView_table.Name = "dataGridView_table";
            this.dataGridView_table.ReadOnly = true;
            this.dataGridView_table.RowHeadersVisible = false;
            this.dataGridView_table.RowHeadersWidthSizeMode = System.Windows.Forms.DataGridViewRowHeadersWidthSizeMode.DisableResizing;
            this.dataGridView_table.RowTemplate.DefaultCellStyle.Alignment = System.Windows.Forms.DataGridViewContentAlignment.MiddleCenter;
            this.dataGridView_table.SelectionMode = System.Windows.Forms.DataGridViewSelectionMode.FullRowSelect;
            this.dataGridView_table.StandardTab = true;
            this.dataGridView_table.Size = new System.Drawing.Size(609, 155);
            this.dataGridView_table.TabIndex = 1;
            this.dataGridView_table.CellMouseDoubleClick += new System.Windows.Forms.DataGridViewCellMouseEventHandler(this.DataGridViewTable_CellMouseDoubleClick);
            this.dataGridView_table.LostFocus += new System.EventHandler(this.dataGridView_table_LostFocus);
            this.dataGridView_table.MouseDown += new System.Windows.Forms.MouseEventHandler(this.dataGridView_table_MouseDown);
            // 
            // dataGridView1
            // 
            this.dataGridView1.AllowUserToAddRows = false;
            this.dataGridView1.AllowUserToDeleteRows = false;
            this.dataGridView1.AllowUserToResizeColumns = false;
            this.dataGridView1.AllowUserToResizeRows = false;
            this.dataGridView1.BackgroundColor = System.Drawing.SystemColors.Control;
            dataGridViewCellStyle1.Alignment = System.Windows.Forms.DataGridViewContentAlignment.MiddleCenter;
            dataGridViewCellStyle1.BackColor = System.Drawing.SystemColors.Control;
            dataGridViewCellStyle1.Font = new System.Drawing.Font("Microsoft Sans Serif", 8.25F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, ((byte)(204)));
            dataGridViewCellStyle1.ForeColor = System.Drawing.SystemColors.WindowText;
            dataGridViewCellStyle1.SelectionBackColor = System.Drawing.SystemColors.Highlight;
            dataGridViewCellStyle1.SelectionForeColor = System.Drawing.SystemColors.HighlightText;
            dataGridViewCellStyle1.WrapMode = System.Windows.Forms.DataGridViewTriState.True;
            this.dataGridView1.ColumnHeadersDefaultCellStyle = dataGridViewCellStyle1;
            this.dataGridView1.ColumnHeadersHeightSizeMode = System.Windows.Forms.DataGridViewColumnHeadersHeightSizeMode.DisableResizing;
            this.dataGridView1.Location = new System.Drawing.Point(0, 180);
            this.dataGridView1.Name = "dataGridView1";
            this.dataGridView1.ReadOnly = true;
            this.dataGridView1.RowHeadersVisible = false;
            this.dataGridView1.RowHeadersWidthSizeMode = System.Windows.Forms.DataGridViewRowHeadersWidthSizeMode.DisableResizing;
            this.dataGridView1.RowTemplate.DefaultCellStyle.Alignment = System.Windows.Forms.DataGridViewContentAlignment.MiddleCenter;
            this.dataGridView1.SelectionMode = System.Windows.Forms.DataGridViewSelectionMode.FullRowSelect;
            this.dataGridView1.StandardTab = true;
            this.dataGridView1.Size = new System.Drawing.Size(609, 160);
            this.dataGridView1.TabIndex = 2;
            this.dataGridView1.LostFocus += new System.EventHandler(this.dataGridView1_LostFocus);
            this.dataGridView1.MouseDown += new System.Windows.Forms.MouseEventHandler(this.dataGridView1_MouseDown);
            // 
            // richTextBox_Logs
            // 
            this.richTextBox_Logs.BackColor = System.Drawing.SystemColors.Info;
            this.richTextBox_Logs.Location = new System.Drawing.Point(0, 340);
            this.richTextBox_Logs.Name = "richTextBox_Logs";
            this.richTextBox_Logs.ReadOnly = true;
            this.richTextBox_Logs.Size = new System.Drawing.Size(609, 164);
            this.richTextBox_Logs.TabIndex = 3;
            this.richTextBox_Logs.Text = "";
            // 
            // Form1
            // 
            this.AutoScaleDimensions = new System.Drawing.SizeF(6F, 13F);
            this.AutoScaleMode = System.Windows.Forms.AutoScaleMode.Font;
            this.ClientSize = new System.Drawing.Size(609, 501);
            this.Controls.Add(this.richTextBox_Logs);
            this.Controls.Add(this.dataGridView1);
            this.Controls.Add(this.dataGridView_table);
            this.Controls.Add(this.menuStrip1);
            this.FormBorderStyle = System.Windows.Forms.FormBorderStyle.FixedDialog;
            this.Icon = ((System.Drawing.Icon)(resources.GetObject("$this.Icon")));
            this.MainMenuStrip = this.menuStrip1;
            this.Name = "Form1";
            this.Text = "LanceRing";
            this.Resize += new System.EventHandler(this.ResizeMainForm);
            this.menuStrip1.ResumeLayout(false);
            this.menuStrip1.PerformLayout();
            ((System.ComponentModel.ISupportInitialize)(this.dataGridView_table)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this.dataGridView1)).EndInit();
            this.ResumeLayout(false);
            this.PerformLayout();

        }

        #endregion
    }
}
