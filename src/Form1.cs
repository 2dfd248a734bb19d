/*
 * Watches web pages listed in an XML sources file and alerts when a regular expression finds more
 * matches on a page than it did last time. Each Target element holds a name, URL, regexpr,
 * frequency in minutes, a Play/Pause state, lastLaunchTime in minutes since 1970 and
 * lastTimeFoundEntries. Every 300 ms timer1_Tick reloads the file, refreshes the minutes-left
 * column and starts one background thread per due target. Each thread runs checkTargetNode, which
 * downloads the page through launchTargetCheck (with a random proxy and user agent from the
 * settings file), counts matches, writes the count and time back, and on growth marshals a red row
 * into the results grid through Invoke. One XmlDocument is shared by all threads and is reloaded
 * from disk under lockerForXMLDoc before every read or write; the running-thread counter and a
 * small semaphore handshake control how threads are started. The constructor must add the grid
 * columns before sizing and filling them, and sets allInitialized last.
 */
using System;
using System.Collections.Generic;
using System.ComponentModel;
using System.Data;
using System.Drawing;
using System.Windows.Forms;
using System.Xml;
using System.Diagnostics;
using System.Text.RegularExpressions;
using System.IO;
using System.Net;
using System.Collections;
using System.Threading;
using System.Collections.Specialized;
using HtmlAgilityPack;

namespace Kolokolchik
{
    public partial class Form1 : Form
    {
        /// <summary>
        /// maximumThreads caps how many targets one timer tick schedules and blocks manual launches
        /// once that many threads run; maxProxyFailed is the number of download attempts made when
        /// proxies are configured.
        /// </summary>
        const int maximumThreads = 5, maxProxyFailed = 5;
        /// <summary>
        /// The four locks guard, in order: the running-thread counter, the shared XmlDocument
        /// together with the sources file, reads of proxies and user agents from the settings file
        /// (also held while the tuning dialog is open), and the timerWorking flag.
        /// </summary>
        private static object lockerForNumberOfWorkingThreads = new object(), lockerForXMLDoc = new object(),
            lockerForWebSettings = new object(), lockerForTimer = new object();
        /// <summary>
        /// While this dialog is visible, timer1_Tick returns early, so no checks are started during
        /// editing.
        /// </summary>
        SettingsForm FormForSettings; // указатель на доп окно с настройками
        FormTuning MyTuningForm; // Окно с настройками
        ActivationDialog MyActivationDialog; // Окно с активацией
        FormAbout AboutForm; //Окно инфо о программе
        /// <summary>
        /// Set when the state column of a task row is clicked, alongside the state toggle.
        /// </summary>
        DataGridViewCell clickedCell = null; // для хранения кликнутой ячейки (задание - статус)
        /// <summary>
        /// Worker threads cannot touch controls, so they pass this delegate to Invoke, which runs
        /// AddNewRowToResultsMethod on the UI thread.
        /// </summary>
        public delegate void AddNewRowToResults(string url, string entries, string date);
        public AddNewRowToResults myDelegate;
        /// <summary>
        /// Same marshalling for log lines; the erase flag clears the log before appending.
        /// </summary>
        public delegate void DelLogOut(string log, bool erase = false);
        public DelLogOut myDelegateLogout;
        /// <summary>
        /// timer1_Tick returns until the constructor has filled the grid and set this at its very
        /// end.
        /// </summary>
        volatile bool allInitialized = false;
        /// <summary>
        /// один xml документ на все нужды
        /// </summary>
        XmlDocument SettingsXmlDocument = null;  
        /// <summary>
        /// Кареинка означающая старт задания 
        /// </summary>
        private Bitmap playBitmap;
        /// <summary>
        /// Картинка означающая паузу задания
        /// </summary>
        private Bitmap pauseBitmap; 
        /// <summary>
        /// Количество одновременно работающих потоков (изменять только под lockerForNumberOfWorkingThreads)
        /// </summary>
        private volatile int numberOfWorkingThreads = 0;
        /// <summary>
        /// Флаг работы таймера
        /// </summary>
        private volatile bool timerWorking = false;
        /// <summary>
        /// Область в трее
        /// </summary>
        private NotifyIcon notifyIcon1;
        /// <summary>
        /// Контекстное меню в области в трее
        /// </summary>
        private ContextMenu contextMenu1;
        /// <summary>
        /// Пункт меню "Выход" в трее
        /// </summary>
        private MenuItem menuItem1;
        /// <summary>
        /// выбранная строка в таблице заданий
        /// </summary>
        public int selectedTasksTableRow = -1;
        /// <summary>
        /// Семафор для запуска потоков, чтобы иметь гарантию того, что индекс потока будет считан корректно (1 - разрешение, 
        /// 2 - запрет)
        /// </summary>
        private volatile int semaphore = 1;

        /// <summary>
        /// Both names are relative, so they resolve against the process working directory, not the
        /// executable folder.
        /// </summary>
        public string sourcesFilename = "sources.xml", settingsFilename = "settings.xml";

        /// <summary>
        /// Builds the tray icon first, then the designer controls, dialogs, grid columns and the
        /// shared XmlDocument, then fills the task grid; the order matters because sizing and
        /// filling use the column at index 3.
        /// </summary>
        public Form1()
        {
            // The window is reached through the tray icon rather than the taskbar.
            ShowInTaskbar = false;
            // 
            // contextMenu1
            // 
            this.contextMenu1 = new System.Windows.Forms.ContextMenu();
            // Tray context menu holds a single Exit item.
            this.menuItem1 = new System.Windows.Forms.MenuItem();

            // Initialize contextMenu1
            contextMenu1.MenuItems.AddRange(new System.Windows.Forms.MenuItem[] { this.menuItem1 });

            // Initialize menuItem1
            menuItem1.Index = 0;
            menuItem1.Text = "Выйти";
            // Exit from the tray hides the icon before ending the application.
            menuItem1.Click += new System.EventHandler(menuItem1_Click);
            // InitializeComponent runs afterwards and sets ClientSize again, so this size does not
            // survive.
            this.ClientSize = new System.Drawing.Size(292, 266);            
            this.Text = "LanceRing";
            this.notifyIcon1 = new System.Windows.Forms.NotifyIcon();
            // The tray icon is read from a file in the working directory, separately from the form
            // icon in resources.
            notifyIcon1.Icon = new System.Drawing.Icon("icon.ico");
            notifyIcon1.ContextMenu = this.contextMenu1;
            notifyIcon1.Text = "LanceRing";
            notifyIcon1.Visible = true;
            // A click on the tray icon brings the hidden window back.
            notifyIcon1.Click += new System.EventHandler(notifyIcon1_Click);

            // Also subscribes two Resize handlers: Form1_Resize hides a minimized window,
            // ResizeMainForm lays out the controls.
            InitializeComponent();

            // Lets OnKeyDown see keystrokes before the focused control does, which the Tab,
            // Escape, Enter and arrow handling relies on.
            KeyPreview = true;
            UniParserGeneral.CPUInfo(); // определяем основные параметры компьютера пользователя
            //          
            // Добавляем делегат
            //
            myDelegate = new AddNewRowToResults(AddNewRowToResultsMethod);
            //
            // Добавляем второй делегат
            //
            myDelegateLogout = new DelLogOut(LogOut);
            //
            // создаем доп форму настроек
            //            
            FormForSettings = new SettingsForm();
            FormForSettings.Owner = this; // теперь ееже могут видеть все
            // The Windows Forms timer ticks on the UI thread, so no tick can run before this
            // constructor returns; the allInitialized check is a second guard.
            timer1.Enabled = true; // включаем таймер
            MyTuningForm = new FormTuning(); // создаем доп окошко с настройками
            MyTuningForm.Owner = this;
            MyActivationDialog = new ActivationDialog();
            MyActivationDialog.Owner = this;
            AboutForm = new FormAbout();
            AboutForm.Owner = this;
            //
            // добавляем колонки в DataGridViewTable
            //
            dataGridView_table.ColumnCount = 3;
            dataGridView_table.ColumnHeadersVisible = true;
            dataGridView_table.Columns[0].Name = "Задание";
            dataGridView_table.Columns[1].Name = "Интервал";
            dataGridView_table.Columns[2].Name = "Ждать (мин)";

            // The play and pause icons come from the form resources and are turned into bitmaps
            // once, then reused for every row.
            ComponentResourceManager resources = new ComponentResourceManager(typeof(Form1));
            Icon playIcon = (Icon)resources.GetObject("play");
            Icon pauseIcon = (Icon)resources.GetObject("pause");
            DataGridViewImageColumn stateColumnTable = new DataGridViewImageColumn();
            playBitmap = playIcon.ToBitmap();
            pauseBitmap = pauseIcon.ToBitmap();
            // A paused target shows the play bitmap and a running target the pause bitmap, so the
            // picture shows what a click will do.
            stateColumnTable.Name = "Состояние";
            
            dataGridView_table.Columns.Add(stateColumnTable);

            //
            // добавляем колонки в DataGridViewResult
            //            
            dataGridView1.ColumnCount = 3;
            dataGridView1.ColumnHeadersVisible = true;
            dataGridView1.Columns[0].Name = "URL";
            dataGridView1.Columns[1].Name = "Вхождения";
            dataGridView1.Columns[2].Name = "Время";

            // The only XmlDocument instance; every method reloads it from sourcesFilename before
            // use instead of trusting its contents.
            SettingsXmlDocument = new XmlDocument();

            //
            // устанавливаем размеры окон в соответствии с текущим размером формы
            //
            setUpDataGridsActualSize();

            //            
            // Заносим в DataGridView полученные ранее данные из XML файла
            //
            putAllRulesToDataGrid();

            //
            // Указываем что программа инициализирована - теперь сработает обработчик таймера
            //
            // проверяем есть ли файлик активации
            if (!UniParserGeneral.IsActivationFilePresent())
            {
                // если нет показываем сообщение
                MessageBox.Show("Вы работаете с демо версией программы. Она позволяет работать только с одной целью. Для снятия ограничения, программу необходимо активировать!");
            }
            // The flag is written under the XML lock so the timer's read under the same lock sees
            // the finished state.
            lock (lockerForXMLDoc)
            {
                allInitialized = true;
            }            
        }

        /// <summary>
        /// On minimize the form is hidden so it lives only in the tray.
        /// </summary>
        private void Form1_Resize(object sender, EventArgs e)
        {
            // Hide main form when minimized
            if (FormWindowState.Minimized == WindowState)
            {
                // State is reset to Normal before hiding so a later Show displays a normal window
                // rather than a minimized one.
                WindowState = FormWindowState.Normal; // Mono не показывает снова окно, скрытое свернутым
                Hide();
            }
        }

        /// <summary>
        /// Activate then Show and restore if the window was hidden or minimized; an already visible
        /// window is only brought forward.
        /// </summary>
        private void notifyIcon1_Click(object Sender, EventArgs e)
        {
            //
            // Настройки клика по иконке в трее
            //
            Activate();
            if (WindowState == FormWindowState.Minimized || !Visible)
            {
                Show();
                WindowState = FormWindowState.Normal;
            }
        }

        /// <summary>
        /// Runs on the UI thread through Invoke from checkTargetNode when the match count grows. It
        /// brings the window back, inserts the hit at the top, makes it the only selected row,
        /// colors it red as unopened and plays the system exclamation sound.
        /// </summary>
        public void AddNewRowToResultsMethod(string url, string entries,string date)
        {
            //
            // Добавляем новый рез текст новой строки
            // 
            Show();
            Activate();
            //
            // ВОЗВРАЩАЕМ форму если она была свернута в трей
            //
            if (WindowState == FormWindowState.Minimized)
            {                
                WindowState = FormWindowState.Normal;
            }
            String[] str = { url,entries,date };
            // Insert at index 0 keeps the newest hit on top, so Rows[0] below is always the row
            // just added.
            dataGridView1.Rows.Insert(0, str);
            foreach (DataGridViewRow row in dataGridView1.Rows)
            {
                row.Selected = false;
            }
            dataGridView1.Rows[0].Selected = true;
            // The new row gets its own copy of its style before recoloring, so the red applies to
            // this row only; the red color is what dataGridView1_MouseDown checks before opening a
            // link.
            dataGridView1.Rows[0].DefaultCellStyle = new DataGridViewCellStyle(dataGridView1.Rows[0].DefaultCellStyle); // Mono дает всем строкам один стиль шаблона
            dataGridView1.Rows[0].DefaultCellStyle.BackColor = Color.Red;
            System.Media.SystemSounds.Exclamation.Play();
            dataGridView1.Focus();
        }

        /// <summary>
        /// Tray Exit: the icon is hidden first so it does not remain in the notification area after
        /// the process ends.
        /// </summary>
        private void menuItem1_Click(object Sender, EventArgs e)
        {
            //
            // EXIT в контекстном меню трея
            //            
            notifyIcon1.Visible = false;
            Application.Exit();
        }        

        /// <summary>
        /// Splits the form height into two equal grids and a log below them. Example with an outer
        /// size of 625 by 540: Height/4 is 135, each grid gets (540-135)/2 = 202, the task grid is
        /// 617 wide with three columns of (617-80)/3 = 179 plus the 80-pixel state column, the
        /// results grid starts at y = 230, the log at y = 432 with height 135-61 = 74.
        /// </summary>
        public void setUpDataGridsActualSize()
        {
            //
            // Сообщаем приложению: размер окна
            //
            dataGridView_table.Width = this.Width - 8;
            dataGridView_table.Height = (this.Height - this.Height / 4) / 2;
            // выставляем ширину для столбцов
            dataGridView_table.Columns[0].Width = (dataGridView_table.Width - 80) / 3;
            dataGridView_table.Columns[1].Width = (dataGridView_table.Width - 80) / 3;
            dataGridView_table.Columns[2].Width = (dataGridView_table.Width - 80) / 3;
            dataGridView_table.Columns[3].Width = 80;
            //
            // Сообщаем приложению: размер окна
            //
            Point loc = new Point();
            loc.X = 0;
            // The 28-pixel offset leaves room for the menu strip above the task grid.
            loc.Y = dataGridView_table.Height + 28;
            dataGridView1.Location = loc;

            dataGridView1.Width = this.Width - 8;
            dataGridView1.Height = (this.Height - this.Height / 4) / 2;
            // выставляем ширину для столбцов
            dataGridView1.Columns[0].Width = dataGridView_table.Width / 3;
            dataGridView1.Columns[1].Width = dataGridView_table.Width / 3;
            dataGridView1.Columns[2].Width = dataGridView_table.Width / 3;

            loc.Y = dataGridView_table.Height + dataGridView1.Height + 28;
            richTextBox_Logs.Location = loc;
            richTextBox_Logs.Width = this.Width - 8;
            richTextBox_Logs.Height = this.Height / 4 - 61;
        }

        /// <summary>
        /// Writes the minutes-left cell of the first row whose name equals name; a paused target
        /// shows a fixed text instead of the number, so duplicate names update only the first row.
        /// </summary>
        private void setMinutesLeftForName(string name, string minutesLeft, string state)
        {
            foreach (DataGridViewRow row in dataGridView_table.Rows)
            {
                if (String.Compare(row.Cells[0].Value.ToString(), name) == 0)
                {
                    if (String.Compare(state, "Pause") == 0)
                        row.Cells[2].Value = "Приостановлен";
                    else
                        row.Cells[2].Value = minutesLeft;
                    break;
                }
            }
        }

        /// <summary>
        /// Invalidate forces a full repaint because some controls do not redraw on resize by
        /// themselves.
        /// </summary>
        private void ResizeMainForm(object sender, EventArgs e)
        {
            //
            // перерисовываем форму
            // Т.к. иначе некоторые гуи не меняются
            ((Form)sender).Invalidate();
            //
            // меняем размеры контролов на основе размера формы
            //
            if (dataGridView_table.ColumnCount < 4) return; // Mono масштабирует форму ещё в InitializeComponent, до колонок
            // The column-count guard above is needed because this call sets the width of
            // Columns[3], which exists only after the constructor adds the image column.
            setUpDataGridsActualSize();

        }

        /// <summary>
        /// A double click runs the check for the currently selected row through the manual launch
        /// handler; the clicked row index is only range-checked here, not passed on.
        /// </summary>
        private void DataGridViewTable_CellMouseDoubleClick(object sender, DataGridViewCellMouseEventArgs e)
        {
            //
            // отлавливаем двойной клик по ячейке
            //
            if (dataGridView_table.RowCount > e.RowIndex)
            {
                //
                // выбираем строчку по которой дваждыкликнули
                //
                this.запуститьПринудительноToolStripMenuItem_Click(null, null);
            }
        }

        /// <summary>
        /// A left click on a red row opens its URL with the shell and turns the row white, so each
        /// hit opens once by mouse; white rows ignore clicks.
        /// </summary>
        private void dataGridView1_MouseDown(object sender, MouseEventArgs e)
        {
            //
            // Обработка клика по таблице результатов (open link)
            //            
            try
            {
                if (e.Button == MouseButtons.Left)
                {
                    DataGridView.HitTestInfo hit = dataGridView1.HitTest(e.X, e.Y);
                    if (hit.Type == DataGridViewHitTestType.Cell)
                    {
                        if (dataGridView1.RowCount > hit.RowIndex && dataGridView1.Rows[hit.RowIndex].DefaultCellStyle.BackColor == Color.Red)
                        {
                            // The row is marked white before starting the process, so a failed
                            // start still leaves it marked as opened.
                            dataGridView1.Rows[hit.RowIndex].DefaultCellStyle.BackColor = Color.White;
                            Process.Start(dataGridView1.Rows[hit.RowIndex].Cells[0].Value.ToString());
                        }
                    }
                }
            }
            catch (Exception ex)
            {
                MessageBox.Show(ex.Message);
            }
        }

        /// <summary>
        /// A left click on the state image (column 3) toggles that target between Play and Pause in
        /// the file and redraws the grid.
        /// </summary>
        private void dataGridView_table_MouseDown(object sender, MouseEventArgs e)
        {
            //                        
            // обработка нажатия на ячейку (задание - состояние)
            //                        
            if (e.Button == MouseButtons.Left)
            {
                DataGridView.HitTestInfo hit = dataGridView_table.HitTest(e.X, e.Y);
                if (hit.Type == DataGridViewHitTestType.Cell)
                {
                    if (dataGridView_table.RowCount > hit.RowIndex && hit.ColumnIndex == 3)
                    {
                        clickedCell = dataGridView_table.Rows[hit.RowIndex].Cells[hit.ColumnIndex];

                        String name = dataGridView_table.Rows[hit.RowIndex].Cells[0].Value.ToString();
                        setStateForSourceByName(name);
                    }
                }
            }
        }      

        /// <summary>
        /// Writes the shared document back only if the file already exists, so it never creates the
        /// sources file; callers hold lockerForXMLDoc.
        /// </summary>
        public void SaveXMLMethod()
        {
            //
            // Сохраняем XML в файл
            //
            if (System.IO.File.Exists(sourcesFilename))
            {
                SettingsXmlDocument.Save(sourcesFilename);
            }
        }

        /// <summary>
        /// Accepts only strings the Uri constructor parses; a relative string such as page.html
        /// throws and yields false, while a full address with a scheme yields true.
        /// </summary>
        public static bool UrlIsValid(string url)
        {
            //
            // проверяем корректность сслыки
            //
            if (String.IsNullOrEmpty(url))
                return false;

            try
            {
                new Uri(url);
            }
            catch
            {
                return false;
            }

            return true;
        }

        /// <summary>
        /// Empty string is false; otherwise int.Parse decides, so " 30" and "-5" are true while
        /// "3.5" and values beyond the int range are false.
        /// </summary>
        public static bool isInt(String str)
        {
            // проверяем является строка целым числом или нет
            if (String.Compare(str, "")==0)
                return false;
            try
            {
                int.Parse(str);
            }
            catch
            {
                return false;
            }

            return true;
        }

        /// <summary>
        /// Any construction failure, including a null pattern, gives false.
        /// </summary>
        public static bool RegexIsValid(string regex)
        {
            // проверяем корректное ли регулярное выражение или нет
            try
            {
                new Regex(regex);
            }
            catch
            {
                return false;
            }

            return true;
        }

        /// <summary>
        /// Removes markup tags, keeping only the tag names listed in allowed_tags. Example:
        /// strip_tags("&lt;p&gt;Hi &lt;b&gt;x&lt;/b&gt;&lt;/p&gt;", "b") returns "Hi
        /// &lt;b&gt;x&lt;/b&gt;"; with no allowed tags every tag is removed in one Replace call.
        /// </summary>
        public static string strip_tags(string str, string allowed_tags="")
        {                       
            // Matches any single tag, opening or closing, with attributes, e.g. <a href=x> or
            // </div>.
            string re_tags = @"</?[^><]+>";
            string re = "";
            if (allowed_tags != "")
            {
                // Strips slashes, angle brackets and spaces so "<b>, <i>" becomes "b,i" before
                // splitting on commas.
                Regex temp = new Regex(@"[\/<> ]+");
                allowed_tags = temp.Replace(allowed_tags, "");
                String[] allow_tags_array = allowed_tags.Split(',');
                foreach (String tag in allow_tags_array)
                {
                    if (tag == "") continue;
                    // For each allowed name three alternatives are built: tag with attributes,
                    // bare opening tag and closing tag; e.g. b gives <b [^><]*>$|<b>|</b>.
                    string re_tag_tmp = "<" + tag + " [^><]*>$";
                    string re_tag_open = "<" + tag + ">";
                    string re_tag_close = "</" + tag + ">";
                    // Alternatives for several tags are joined with | into one pattern.
                    if (re != "")
                        re += "|";
                    re += re_tag_tmp + "|" + re_tag_open + "|" + re_tag_close;
                }
            }
            Regex re_tags_regex = new Regex(re_tags);
            MatchCollection tags = re_tags_regex.Matches(str);
            if (re != "")
            {
                foreach (Match tag in tags)
                {
                    Regex preserve_tag_regex = new Regex(re);
                    Match preserve_tag_match = preserve_tag_regex.Match(tag.Value);
                    // string.Replace removes every occurrence of this tag text, not only the
                    // matched position.
                    if (!preserve_tag_match.Success)
                        str = str.Replace(tag.Value, "");
                }
            }
            else str = re_tags_regex.Replace(str, "");

            return str;
        }

        /// <summary>
        /// Appends one line to the log box and scrolls to the end; an empty log with erase=true
        /// only clears, because the newline is added only for non-empty text.
        /// </summary>
        private void LogOut(string log, bool erase = false)
        {
            //
            // Выводим сообщение в окошко логов
            //            
            if (erase)
                richTextBox_Logs.Text = "";
            richTextBox_Logs.Text += log;
            if (!String.IsNullOrEmpty(log))
                richTextBox_Logs.Text += "\n";
            // Moving the caret to the end before ScrollToCaret keeps the newest line visible.
            richTextBox_Logs.Select(richTextBox_Logs.TextLength, 0);
            richTextBox_Logs.ScrollToCaret();
        }

        /// <summary>
        /// Runs the pattern with Singleline (dot also matches newlines) and IgnoreCase. With
        /// findAllUnique the SortedList keeps the first match of each distinct text, ordered by
        /// text; otherwise all matches come back in page order. Example: pattern \d+ on "7 3 7"
        /// gives 3, 7 when unique and 7, 3, 7 otherwise.
        /// </summary>
        private static Match[] FindSubstrings(string source, string matchPattern,
                                                bool findAllUnique)
        {
            // Create hash table sorted on key value to hold matches
            SortedList matchList = new SortedList();
            Match[] matches = null;

            // Create regex object, passing in the match pattern
            Regex re = new Regex(matchPattern,
                        RegexOptions.Singleline | RegexOptions.IgnoreCase);

            // Get all the matches from regex, and iterate through them
            MatchCollection matchCol = re.Matches(source);

            if (findAllUnique)
            {
                // Add Matches to sorted list if unique
                for (int i = 0; i < matchCol.Count; i++)
                {
                    if (!matchList.ContainsKey(matchCol[i].Value))
                        matchList.Add(matchCol[i].Value, matchCol[i]);
                }

                // Convert results to match array
                matches = new Match[matchList.Count];
                matchList.Values.CopyTo(matches, 0);
            }
            else
            {
                // Not finding all unique matches, so 
                // Convert results to match array
                matches = new Match[matchCol.Count];
                matchCol.CopyTo(matches, 0);
            }
            return matches;
        }

        /// <summary>
        /// Runs on a worker thread for one target: reads its URL and regex, downloads and matches
        /// outside the XML lock, then rewrites lastLaunchTime and lastTimeFoundEntries and raises
        /// an alert when the count grew.
        /// </summary>
        private void checkTargetNode(String sourceName)
        {
            //
            // Проверяем конкретную цель
            //
            try
            {
                // Handshake with the launcher: the launcher sets 2 before Start and waits for 1,
                // so the next thread is started only after this one is running and has its target
                // name.
                while (semaphore != 2)
                    Thread.Sleep(20);
                semaphore = 1;
                String LogMessage = "Ищем цель на ";
                LogMessage+=sourceName;
                this.Invoke(myDelegateLogout, new object[] { LogMessage, false });  
                XmlNode URLNode = null, regExprNode = null, lastLaunchNode = null, lastTimeFoundEntries = null;
                bool launchAnomaly = false;
                // The file is reloaded under the lock because other threads and the UI reload the
                // same document between uses.
                lock (lockerForXMLDoc)
                {
                    // файл должен существовать на данный момент
                    // т.к. без него мы сюда не попадем
                    if (!System.IO.File.Exists(sourcesFilename))
                        return;
                    //
                    // делаем запрос в файл
                    //
                    XmlTextReader reader = new XmlTextReader(sourcesFilename);
                    reader.XmlResolver = null;

                    using (reader) SettingsXmlDocument.Load(reader);

                    XmlElement RootNode = SettingsXmlDocument.DocumentElement;

                    // Selects the Target whose name child equals sourceName; the name is embedded
                    // inside double quotes in the XPath expression.
                    String buffer = "//Target[name =\"";
                    buffer += sourceName;
                    buffer += "\" ]";
                    XmlNode TargetNode = RootNode.SelectSingleNode(buffer);
                    URLNode = TargetNode.SelectSingleNode("./URL");
                    regExprNode = TargetNode.SelectSingleNode("./regexpr");
                    lastLaunchNode = TargetNode.SelectSingleNode("./lastLaunchTime");
                    lastTimeFoundEntries = TargetNode.SelectSingleNode("./lastTimeFoundEntries");
                } // lock (lockerForXMLDoc)
                // The download runs outside the lock so the UI and other checks can use the
                // document meanwhile; null means a failed download, an empty list means zero
                // matches.
                List<String> matchedStrings = launchTargetCheck(URLNode.InnerText, regExprNode.InnerText);
                

                if (matchedStrings == null)
                {
                    // выводим в лог окно сообщешние об этом
                    LogMessage = "Произошла ошибка при получении ";
                    LogMessage += URLNode.InnerText;
                    this.Invoke(myDelegateLogout, new object[] { LogMessage, false });
                }
                else
                {
                    // выводим в лог окно сообщешние об этом
                    LogMessage = "На ";
                    LogMessage += URLNode.InnerText;
                    LogMessage += " найдено совпадений = "+matchedStrings.Count;
                    this.Invoke(myDelegateLogout, new object[] { LogMessage, false });
                }
                //
                // Получаем актуальное число минут с 1970 года
                //                
                lock (lockerForXMLDoc)
                {
                    // файл должен существовать на данный момент
                    // т.к. без него мы сюда не попадем
                    if (!System.IO.File.Exists(sourcesFilename))
                        return;
                    //
                    // делаем запрос в файл
                    //
                    XmlTextReader reader = new XmlTextReader(sourcesFilename);                    
                    reader.XmlResolver = null;
                    using (reader) SettingsXmlDocument.Load(reader);
                    XmlElement RootNode = SettingsXmlDocument.DocumentElement;
                    String buffer = "//Target[name =\"";
                    buffer += sourceName;
                    buffer += "\" ]";
                    XmlNode TargetNode = RootNode.SelectSingleNode(buffer);
                    URLNode = TargetNode.SelectSingleNode("./URL");
                    regExprNode = TargetNode.SelectSingleNode("./regexpr");
                    lastLaunchNode = TargetNode.SelectSingleNode("./lastLaunchTime");
                    lastTimeFoundEntries = TargetNode.SelectSingleNode("./lastTimeFoundEntries");
                    if (matchedStrings == null) // какая то проблема тогда очищаем поток и выходим
                    {
                        // Time is minutes since 1970 taken from local time and rounded up; 90
                        // seconds past a minute boundary count as the next whole minute.
                        TimeSpan ts = System.DateTime.Now - new System.DateTime(1970, 1, 1);
                        double newTime = Math.Ceiling(ts.TotalMinutes);
                        // On failure only the launch time is stored, so the target waits a full
                        // interval before retrying and its previous count stays unchanged.
                        lastLaunchNode.InnerText = newTime.ToString();      
                        SaveXMLMethod();
                        return;
                    }
                    // проверяем увеличилось ли число найденных вхождений с предыдущего раза если да - то запускаем звук об этом                         
                    if (!isInt(lastTimeFoundEntries.InnerText) || matchedStrings.Count > int.Parse(lastTimeFoundEntries.InnerText))
                        launchAnomaly = true;

                    lastTimeFoundEntries.InnerText = matchedStrings.Count.ToString();
                    TimeSpan ts2 = System.DateTime.Now - new System.DateTime(1970, 1, 1);
                    double newTime2 = Math.Ceiling(ts2.TotalMinutes);
                    lastLaunchNode.InnerText = newTime2.ToString();                
                    SaveXMLMethod();
                } // lock (lockerForXMLDoc)             
                
                // The extra Count > 0 test keeps a first run with an empty stored count and no
                // matches from alerting.
                if (launchAnomaly && matchedStrings.Count > 0)
                {
                    //
                    // проигрываем звук
                    Winmm.PlayWavResource();
                    // выводим данные в таблицу результатов
                    this.Invoke(myDelegate, new object[] {URLNode.InnerText, matchedStrings.Count.ToString(),System.DateTime.Now.ToString()});
                }
            }
            catch (Exception e)
            {
                // Exceptions are reported with the target name in the caption and do not stop
                // other checks.
                String MessageParam1 = sourceName;
                MessageParam1 += " :Исключение в checkTargetNode(...)";
                MessageBox.Show(e.Message, MessageParam1);
            }
            finally
            {
                // Always runs, including the early returns; timer1_Tick refuses to start new
                // checks while the counter is above zero, so this decrement is what lets the next
                // tick launch anything.
                lock (lockerForNumberOfWorkingThreads)
                {
                    // сообщаем о том что поток отработал, как бы он ни закончился (после сообщения об исключении)
                    numberOfWorkingThreads--;
                }
            }
        }

        /// <summary>
        /// Rebuilds the task grid from the file: one row per Target with name, frequency, a
        /// placeholder, and the state bitmap, then replaces the placeholder with minutes left.
        /// Callers may already hold lockerForXMLDoc; C# lock is reentrant on the same thread, so
        /// the nested lock does not block.
        /// </summary>
        private void putAllRulesToDataGrid()
        {
            //
            // Заносим в таблицу данные из XML файла
            //
            int saveScrollOffset = 0;            
            lock (lockerForXMLDoc)
            {                
                try
                {
                    // The first visible row is remembered so the grid does not jump to the top
                    // after Clear and refill.
                    if (dataGridView_table.Rows.Count > 0)
                        saveScrollOffset = dataGridView_table.FirstDisplayedScrollingRowIndex;
                    dataGridView_table.Rows.Clear();
                    if (System.IO.File.Exists(sourcesFilename))
                    {
                        //
                        // загрузка данных из существующего файла
                        //
                        XmlTextReader reader = new XmlTextReader(sourcesFilename);
                        reader.XmlResolver = null;

                        using (reader) SettingsXmlDocument.Load(reader);

                        XmlElement RootNode = SettingsXmlDocument.DocumentElement;

                        XmlNodeList nodeList = RootNode.GetElementsByTagName("Target");

                        XmlNode name = null;
                        XmlNode period = null;
                        XmlNode state = null;
                        for (int i = 0; i < nodeList.Count; i++)
                        {
                            // Without an activation file the loop stops after the first target.
                            if (!UniParserGeneral.IsActivationFilePresent() && i > 0)
                                break;
                            name = nodeList[i].SelectSingleNode("./name");
                            period = nodeList[i].SelectSingleNode("./frequency");
                            state = nodeList[i].SelectSingleNode("./state");
                            Bitmap bitmap;
                            if (String.Compare(state.InnerText, "Pause") == 0)
                                bitmap = playBitmap;
                            else
                                bitmap = pauseBitmap;
                            // "Генерируется" stays in the cell when frequency is not an integer,
                            // because only the integer branch below overwrites it.
                            Object[] tmp = { name.InnerText, period.InnerText, "Генерируется", bitmap };
                            dataGridView_table.Rows.Add(tmp);

                            //
                            // Выводим оставшееся кол-во минут до пробива последнего задания                            
                            //
                            // Получаем актуальное число минут с 1970 года
                            //                            
                            TimeSpan ts = System.DateTime.Now - new System.DateTime(1970, 1, 1);
                            double newTime = Math.Ceiling(ts.TotalMinutes);
                            XmlNode lastLaunch = nodeList[i].SelectSingleNode("./lastLaunchTime");
                            XmlNode frequency = nodeList[i].SelectSingleNode("./frequency");
                            int operateNumber;
                            if (isInt(frequency.InnerText))
                            {
                                operateNumber = int.Parse(frequency.InnerText);
                                if (isInt(lastLaunch.InnerText))
                                {
                                    // Example: frequency 30 and last launch 12 minutes ago give
                                    // 30-12 = 18 minutes left; 45 minutes ago gives -15, clamped
                                    // to 0.
                                    int lastLaunchInt = (int)newTime - int.Parse(lastLaunch.InnerText);
                                    int minutesLeftInt = operateNumber - lastLaunchInt;
                                    if (minutesLeftInt < 0)
                                        minutesLeftInt = 0;
                                    setMinutesLeftForName(name.InnerText, minutesLeftInt.ToString(), state.InnerText);
                                }
                                else
                                {
                                    // An empty or non-numeric last launch shows 0, matching the
                                    // timer, which launches targets with an empty launch time at
                                    // once.
                                    int minutesLeftInt = 0;
                                    setMinutesLeftForName(name.InnerText, minutesLeftInt.ToString(), state.InnerText);
                                }
                            }
                        }
                        if (dataGridView_table.Rows.Count > 0)
                            dataGridView_table.FirstDisplayedScrollingRowIndex = saveScrollOffset;
                    }
                }
                catch (XmlException e)
                {
                    MessageBox.Show(e.Message, "Ошибка в putAllRulesToDataGrid", MessageBoxButtons.OK, MessageBoxIcon.Warning);
                }
                catch (System.Xml.XPath.XPathException e)
                {
                    MessageBox.Show(e.Message, "Ошибка в putAllRulesToDataGrid", MessageBoxButtons.OK, MessageBoxIcon.Warning);
                }
                catch (Exception e)
                {
                    MessageBox.Show(e.Message, "Ошибка в putAllRulesToDataGrid", MessageBoxButtons.OK, MessageBoxIcon.Warning);
                }
            } // lock (lockerForXMLDoc)
        }

        /// <summary>
        /// Flips one target between Play and Pause in the file, saves it and redraws the grid; any
        /// state other than Pause becomes Pause.
        /// </summary>
        private void setStateForSourceByName(String name)
        {
            //
            // Изменяем состояние для определенной цели
            //
            lock (lockerForXMLDoc)
            {
                if (System.IO.File.Exists(sourcesFilename))
                {
                    //
                    // загрузка данных из существующего файла
                    //
                    XmlTextReader reader = new XmlTextReader(sourcesFilename);
                    reader.XmlResolver = null;

                    using (reader) SettingsXmlDocument.Load(reader);

                    XmlElement RootNode = SettingsXmlDocument.DocumentElement;
                    // Here the name is embedded inside single quotes in the XPath expression.
                    String buffer = "//Target[name='";
                    buffer += name;
                    buffer += "']";
                    XmlNode TargetNode = RootNode.SelectSingleNode(buffer);
                    XmlNode state = TargetNode.SelectSingleNode("./state");
                    if (String.Compare(state.InnerText, "Pause") == 0)
                        state.InnerText = "Play";
                    else
                        state.InnerText = "Pause";
                    SettingsXmlDocument.Save(sourcesFilename);
                    // Redrawing rebuilds all rows, so row objects and the selection taken before
                    // this call no longer refer to the current grid.
                    putAllRulesToDataGrid();                    
                }
                else
                    MessageBox.Show("Файла с целями не существует", "Ошибка", MessageBoxButtons.OK, MessageBoxIcon.Warning);
            } // lock (lockerForXMLDoc)
        }

        /// <summary>
        /// Like setStateForSourceByName but writes the given state, so repeated calls give the same
        /// result; used by the enable-all and disable-all items.
        /// </summary>
        private void setDefiniteStateForSourceByName(String name,String statepar)
        {
            //
            // Изменяем состояние для определенной цели
            //
            lock (lockerForXMLDoc)
            {
                if (System.IO.File.Exists(sourcesFilename))
                {
                    //
                    // загрузка данных из существующего файла
                    //
                    XmlTextReader reader = new XmlTextReader(sourcesFilename);
                    reader.XmlResolver = null;

                    using (reader) SettingsXmlDocument.Load(reader);

                    XmlElement RootNode = SettingsXmlDocument.DocumentElement;
                    String buffer = "//Target[name='";
                    buffer += name;
                    buffer += "']";
                    XmlNode TargetNode = RootNode.SelectSingleNode(buffer);
                    XmlNode state = TargetNode.SelectSingleNode("./state");
                    state.InnerText = statepar;
                    SettingsXmlDocument.Save(sourcesFilename);
                    putAllRulesToDataGrid();                    
                }
                else
                    MessageBox.Show("Файла с целями не существует", "Ошибка", MessageBoxButtons.OK, MessageBoxIcon.Warning);
            } // lock (lockerForXMLDoc)
        }

        /// <summary>
        /// Downloads the page and returns the tag-stripped text of each regex match. Returns null
        /// on failure so the caller can tell an error from zero matches.
        /// </summary>
        private List<string> launchTargetCheck(String url, String regexp)
        {
            List<String> matches = new List<String>();
            bool loadResult = false;
            try
            {
                WebLoader webLoader = new WebLoader();
                // вобщем накручиваем проверку прокси до 5-и попыток
                // если только он настроен
                for (int i = 0; i < maxProxyFailed; i++)
                {
                    WebProxy proxy = GetRandomProxy();
                    // This fixed string is used only when the settings file lists no user agents.
                    string userAgent = GetRandomUserAgent("Mozilla/4.0 (compatible; MSIE 6.0; America Online Browser 1.1; rev1.1; Windows NT 5.1;)");
                    if (proxy != null)
                    {
                        // выводим в лог окно сообщешние об этом
                        this.Invoke(myDelegateLogout, new object[] { "Используем прокси " + proxy.Address.ToString(), false });
                        // The loader's proxy list is replaced, not extended, so each attempt goes
                        // through exactly one proxy.
                        webLoader.ClearProxies();
                        webLoader.AddProxy(proxy);
                    }
                    loadResult = webLoader.LoadPageHttpWebRequest(url, "GET", "", userAgent, null);
                    // конец процесса бурения дырок если удачно распарсили страницу
                    // или если нет прокси в настройках                    
                    if (loadResult || proxy == null)
                        break;
                }
                if (!loadResult)
                {
                    return null;
                }

                //----------Выполняем применение регулярки для выдергивания ссылок--------------------
                Match[] results = FindSubstrings(webLoader.getResponseHTML(), regexp, false);
                
                for (int counter = 0; counter < results.Length; counter++)
                {
                    // Example: a match "<b>Sale</b> 5" is stored as "Sale 5".
                    String buffer = strip_tags(results[counter].ToString());
                    matches.Add(buffer);
                }
            }
            catch (Exception e)
            {
                String LogMessage = "Исключение в функции launchTargetCheck(...) для ";
                LogMessage+=url;
                MessageBox.Show(e.Message, LogMessage);
                return null; // ошибка, а не ноль совпадений
            }
            return matches;
        }       

        /// <summary>
        /// Runs every 300 ms on the UI thread. It exits early unless the file exists, the form is
        /// initialized, no tick is in progress, neither settings dialog is visible and no check
        /// thread is running; then it schedules due targets and starts them one by one.
        /// </summary>
        private void timer1_Tick(object sender, EventArgs e)
        {
            Thread thread;
            List<String> threadNamesForTimer = new List<String>();
            XmlNode lastLaunch = null;
            XmlNode frequency = null;
            XmlNode state = null;
            int operateNumber = 0;
            //
            // файл с целями не существует тогда выходим из блока
            //
            if (!System.IO.File.Exists(sourcesFilename))
            {
                return;
            }

            lock (lockerForXMLDoc)
            {
                if (!allInitialized)                
                    return;
            } // lock (lockerForXMLDoc)
            //
            // запрещаем заходить одновременно нескольким потокам таймера
            // да здравствует атомарность этой операции!!!
            //
            lock (lockerForTimer)
            {
                // timerWorking stays set while targets are being started and is cleared at the end
                // or on error.
                if (timerWorking)
                    return;
                if (FormForSettings.Visible || MyTuningForm.Visible)
                {
                    // если открыта форма с настройками пользователя - просто рапускаем новую итерацию таймера
                    // сохраняя при этом все настройки цели
                    return;
                }
                lock (lockerForNumberOfWorkingThreads)
                {
                    // если есть работающие потоки - сразу выходим
                    if (numberOfWorkingThreads > 0)
                    {
                        return;
                    }
                } // lock (lockerForNumberOfWorkingThreads)
                timerWorking = true;
            } // lock (lockerForTimer)
            XmlElement RootNode;            
            try
            {                
                //
                // обрабатываем  файл с целями и устанавливаем минуты
                // для пробива заданий
                //
                lock (lockerForXMLDoc)
                {
                    XmlTextReader reader = new XmlTextReader(sourcesFilename);
                    reader.XmlResolver = null;

                    using (reader) SettingsXmlDocument.Load(reader);

                    RootNode = SettingsXmlDocument.DocumentElement;
                    XmlNodeList nodeList = RootNode.GetElementsByTagName("Target");
                    //
                    // Получаем актуальное число минут с 1970 года
                    //
                    TimeSpan ts = System.DateTime.Now - new System.DateTime(1970, 1, 1);
                    double newTime = Math.Ceiling(ts.TotalMinutes);
                    // iter counts processed targets so that without an activation file only the
                    // first target is considered.
                    int iter = 0;
                    for (int i = 0; i < nodeList.Count; i++)
                    {
                        if (!UniParserGeneral.IsActivationFilePresent() && iter > 0)
                            break;
                        iter++;
                        // выходим из цикла если наш массив потоков уже полон
                        if (threadNamesForTimer.Count >= maximumThreads)
                            break;
                        state = nodeList[i].SelectSingleNode("./state");
                        String threadName = nodeList[i].SelectSingleNode("./name").InnerText;
                        //
                        // ставим количество минут до пробива
                        //
                        lastLaunch = nodeList[i].SelectSingleNode("./lastLaunchTime");
                        frequency = nodeList[i].SelectSingleNode("./frequency");
                        if (isInt(frequency.InnerText))
                        {
                            operateNumber = int.Parse(frequency.InnerText);
                            //
                            // если время запуска корректное - то выводим остаток
                            //
                            if (isInt(lastLaunch.InnerText))
                            {
                                // Refreshes the minutes-left cell on every tick using the same
                                // formula as putAllRulesToDataGrid.
                                int lastLaunchInt = (int)newTime - int.Parse(lastLaunch.InnerText);
                                int minutesLeftInt = operateNumber - lastLaunchInt;
                                if (minutesLeftInt < 0)
                                    minutesLeftInt = 0;
                                setMinutesLeftForName(threadName, minutesLeftInt.ToString(), state.InnerText);
                            }
                            //
                            // Смотрим времена последнего запуска и в случае необходимости запуска добавляем в массив
                            // запускаемых потоков
                            //                        
                            if (String.Compare(state.InnerText, "Pause") != 0)
                            {
                                // An empty last launch time means never run, so the target starts
                                // right away; a non-empty value that is not an integer is never
                                // scheduled.
                                if (String.IsNullOrEmpty(lastLaunch.InnerText))
                                {
                                    threadNamesForTimer.Add(threadName);
                                }
                                else if (isInt(lastLaunch.InnerText))
                                {
                                    int lastLaunchInt = (int)newTime - int.Parse(lastLaunch.InnerText);
                                    // Example: frequency 10 and last launch 10 minutes ago give 10
                                    // >= 10, so the target is due and its cell shows 0.
                                    if (lastLaunchInt >= operateNumber)
                                    {
                                        threadNamesForTimer.Add(threadName);
                                    }
                                }
                            }
                        }
                    }                    
                } // lock (lockerForXMLDoc)
            }
            catch (Exception ex)
            {
                // The flag is cleared so the next tick can retry; LogOut is called directly
                // because this handler already runs on the UI thread.
                timerWorking = false;                
                LogOut("Ошибка в обработчике таймера:"+ex.Message);
                return;
            }            
            //
            // Если есть цели для пробива - запускаем их в отдельных потоках
            //
            if (threadNamesForTimer.Count > 0)
            {
                foreach (String sourceName in threadNamesForTimer)
                {
                    // Each loop iteration captures its own sourceName, so every thread gets the
                    // name it was created for.
                    ThreadStart delegateVariable = new ThreadStart(()=>checkTargetNode(sourceName));
                    thread = new Thread(delegateVariable);
                    // The counter is raised before Start so it is already above zero before the
                    // thread can reach its own decrement.
                    lock (lockerForNumberOfWorkingThreads) numberOfWorkingThreads++;
                    thread.IsBackground = true;
                    // Sets 2 and then spins until checkTargetNode sets 1, so threads start
                    // strictly one after another.
                    semaphore = 2;
                    thread.Start();
                    while (semaphore != 1)
                        Thread.Sleep(20);                    
                }
            }
            lock (lockerForTimer)
            {
                timerWorking = false;
            }
        }
        
        /// <summary>
        /// Picks a random non-blank line from the Useragents value of the settings file, or returns
        /// defaultValue when there is none or reading fails. Example: "A\n\nB" gives A or B.
        /// </summary>
        private string GetRandomUserAgent(string defaultValue)
        {           
            try
            {
                // This lock is also held while the tuning dialog is open, so worker threads wait
                // here until it closes.
                lock (lockerForWebSettings)
                {
                    OrderedDictionary fileSettings = new OrderedDictionary();
                    String buffer = "";
                    fileSettings.Add("Useragents", "");
                    fileSettings = UniParserGeneral.loadXMLFile(fileSettings, settingsFilename);
                    if (fileSettings != null)
                        buffer = fileSettings["Useragents"].ToString();
                    
                    // Lines are split on \n only and kept untrimmed; the Trim check only filters
                    // out blank lines.
                    string[] allUserAgents = buffer.Split('\n');
                    // параллельно очищяем массив от пустых строк
                    List<string> userAgents = new List<string>();
                    foreach (string userAgent in allUserAgents)
                    {
                        if (!String.IsNullOrEmpty(userAgent.Trim()))
                            userAgents.Add(userAgent);
                    }
                    // если оказалось, что массив после очистки не содержит ни 1-го элемента то возвращаем значение по умолчанию
                    if (userAgents.Count == 0)
                        return defaultValue;
                    // A new generator seeded from the clock is created on every call.
                    int seed = (int)DateTime.Now.Ticks;
                    // Создаём генератор.
                    Random random = new Random(seed);
                    int randomNumber = random.Next(0, userAgents.Count);
                    return userAgents[randomNumber];
                }
            }
            catch (Exception ex)
            {
                MessageBox.Show(ex.Message, "Ошибка");
                return defaultValue;
            }            
        }

        /// <summary>
        /// Builds WebProxy objects from the Proxies value of the settings file, one per line, and
        /// returns a random one or null when none remain or reading fails. Two parts host:port give
        /// a proxy without credentials; four parts host:port:login:password add a
        /// NetworkCredential.
        /// </summary>
        private WebProxy GetRandomProxy()
        {
            try
            {
                lock (lockerForWebSettings)
                {
                    OrderedDictionary fileSettings = new OrderedDictionary();
                    String buffer = "";
                    fileSettings.Add("Proxies", "");
                    fileSettings = UniParserGeneral.loadXMLFile(fileSettings, settingsFilename);
                    if (fileSettings != null)
                        buffer = fileSettings["Proxies"].ToString();
                    
                    string[] proxyAddrSettings = buffer.Split('\n');
                    WebProxy selectedProxy = null;
                    List<WebProxy> allProxies = new List<WebProxy>();
                    foreach (String addrPort in proxyAddrSettings)
                    {
                        // пропускаем пустые строки
                        if (String.IsNullOrEmpty(addrPort.Trim()))
                            continue;

                        String[] tmp = addrPort.Split(':');
                        if (UniParserGeneral.checkIfStringArrayHasEmptyElement(tmp))
                            continue;
                        // номер прокси
                        int proxy_number = 0;
                        if (tmp.Length == 2)
                        {
                            String ip = tmp[0];
                            // A port that is not an integer skips the line.
                            if (!int.TryParse(tmp[1], out proxy_number))
                                continue;
                            selectedProxy = new WebProxy(ip, proxy_number);
                        }
                        else if (tmp.Length == 4)
                        {
                            String ip = tmp[0];
                            if (!int.TryParse(tmp[1], out proxy_number))
                                continue;
                            selectedProxy = new WebProxy(ip,proxy_number);
                            String login = tmp[2];
                            String pass = tmp[3];
                            selectedProxy.Credentials = new NetworkCredential(login, pass);
                        }
                        if (selectedProxy != null)
                            allProxies.Add(selectedProxy);
                    }
                    // если оказалось, что массив после очистки не содержит ни 1-го элемента то возвращаем значение по умолчанию
                    if (allProxies.Count == 0)
                        return null;
                    int seed = (int)DateTime.Now.Ticks;
                    // Создаём генератор.
                    Random random = new Random(seed);
                    int randomNumber = random.Next(0, allProxies.Count);
                    return allProxies[randomNumber];
                }
            }
            catch (Exception ex)
            {
                MessageBox.Show(ex.Message, "Ошибка");
                return null;
            }            
        }

        /// <summary>
        /// Opens the target editor modally while holding the XML lock, so worker threads wait for
        /// the lock until it closes, then redraws the grid from the file.
        /// </summary>
        private void добавитьРедактироватьЦельToolStripMenuItem_Click(object sender, EventArgs e)
        {
            //
            // Добавляем/редактируем Задание
            //           
            lock (lockerForXMLDoc)
            {
                //если выбрана задача, то запоминаем ее
                if (dataGridView_table.SelectedRows.Count > 0)
                    selectedTasksTableRow = dataGridView_table.SelectedRows[0].Index;
                else
                    selectedTasksTableRow = -1;

                FormForSettings.ShowDialog();
                // После закрытия формы испрявляем таблицу заданий                
                putAllRulesToDataGrid(); // отрисовываем содержимое
            } //  lock (lockerForXMLDoc)
        } 

        /// <summary>
        /// Starts a check of the first selected target immediately, outside the timer schedule,
        /// unless maximumThreads checks are already running.
        /// </summary>
        private void запуститьПринудительноToolStripMenuItem_Click(object sender, EventArgs e)
        {
            //
            // запускаем в данный момент поток на заданном объекте           
            //
            Thread thread;

            try
            {
                //
                // фиксируем изменение числа одновременно работающих потоков
                // чтобы не считали их одновременно
                //
                lock (lockerForNumberOfWorkingThreads)
                {
                    //
                    // Если у нас превышен лимит незапущенных заданий - говорим об этом пользователю
                    //
                    if (numberOfWorkingThreads >= maximumThreads)
                    {                       
                        MessageBox.Show("Сейчас уже задействовано максимально допустимое количество потоков. Повторите попытку позже");
                        return;
                    }

                    if (dataGridView_table.SelectedRows.Count > 0)
                    {
                        ThreadStart delegateVariable = new ThreadStart(()=>checkTargetNode(dataGridView_table.SelectedRows[0].Cells[0].Value.ToString()));
                        thread = new Thread(delegateVariable);
                        //
                        // Если кликать по кнопке слишком быстро для запуска потоков
                        // то у разных потоков имя объекта может в итоге оказаться таким же
                        // чтобы избежать этого - просто делаем задержку...
                        // Небольше извращение над процессором 
                        Thread.Sleep(20); 
                        // Counter changes and the start handshake happen under the counter lock,
                        // so two quick launches cannot both pass the limit test.
                        numberOfWorkingThreads++;
                        thread.IsBackground = true;
                        semaphore = 2;
                        thread.Start();
                        while (semaphore != 1)
                            Thread.Sleep(20);
                    }
                }                
            }
            catch (Exception ex)
            {
                LogOut("Ошибка: "+ex.Message);
            }
        }

        /// <summary>
        /// Menu Exit: the tray icon is hidden first so it does not stay behind after the process
        /// ends.
        /// </summary>
        private void выйтиToolStripMenuItem1_Click(object sender, EventArgs e)
        {
            //
            // Убиваем объект область в трее
            //
            notifyIcon1.Visible = false;
            Application.Exit();
        }        

        private void авторизацияToolStripMenuItem_Click(object sender, EventArgs e)
        {
        }

        /// <summary>
        /// Clears the log without adding an empty line.
        /// </summary>
        private void очиститьЛогToolStripMenuItem1_Click(object sender, EventArgs e)
        {
            //
            // Очищаем лог
            //            
            LogOut("", true);
        }

        /// <summary>
        /// Sets every lastTimeFoundEntries in the file to 0, so the next check with any match
        /// alerts again. Example: a target stuck at 4 matches alerts on its next run, since 4 &gt;
        /// 0.
        /// </summary>
        private void обнулитьСовпаденияToolStripMenuItem1_Click(object sender, EventArgs e)
        {
            //
            // Обнуляем кол-во совпадений (могли быть изменены в ручную)
            //
            lock (lockerForXMLDoc)
            {
                try
                {
                    if (System.IO.File.Exists(sourcesFilename))
                    {
                        //
                        // загрузка данных из существующего файла
                        //
                        XmlTextReader reader = new XmlTextReader(sourcesFilename);
                        reader.XmlResolver = null;

                        using (reader) SettingsXmlDocument.Load(reader);

                        XmlElement RootNode = SettingsXmlDocument.DocumentElement;

                        XmlNodeList nodeList = RootNode.GetElementsByTagName("lastTimeFoundEntries");

                        foreach (XmlNode node in nodeList)
                        {
                            // Only the stored counts change; names, states and launch times stay
                            // as they are.
                            node.InnerText = "0";
                        }
                        SettingsXmlDocument.Save(sourcesFilename);
                    }
                }
                catch (XmlException ex)
                {
                    MessageBox.Show(ex.Message, "Ошибка", MessageBoxButtons.OK, MessageBoxIcon.Warning);
                    return;
                }
                catch (System.Xml.XPath.XPathException ex)
                {
                    MessageBox.Show(ex.Message, "Ошибка", MessageBoxButtons.OK, MessageBoxIcon.Warning);
                    return;
                }
                catch (Exception ex)
                {
                    MessageBox.Show(ex.Message, "Ошибка", MessageBoxButtons.OK, MessageBoxIcon.Warning);
                    return;
                }
            }
            MessageBox.Show("Совпадения успешно обнулены");
        }

        /// <summary>
        /// Holding the web settings lock while the dialog is open makes proxy and user agent reads
        /// wait until the edited settings are saved.
        /// </summary>
        private void настройкиToolStripMenuItem3_Click(object sender, EventArgs e)
        {
            lock (lockerForWebSettings)
            {
                MyTuningForm.ShowDialog();
            }
        }

        /// <summary>
        /// Removes each selected target from the file and redraws; deletion is refused while any
        /// check runs, since a running thread selects its target by name.
        /// </summary>
        private void удалитьЦельToolStripMenuItem1_Click(object sender, EventArgs e)
        {
            // удаляем строку из задания (или строки)
            lock (lockerForNumberOfWorkingThreads)
            {
                if (numberOfWorkingThreads > 0)
                {
                    MessageBox.Show("Цель не может быть удалена, поскольку в данный момент происходит обработка целей");
                    return;
                }
                DataGridViewSelectedRowCollection SelectedRows = dataGridView_table.SelectedRows;
                foreach (DataGridViewRow item in SelectedRows)
                {
                    if (item.Cells[0].Value != null)
                    {
                        String name = item.Cells[0].Value.ToString();
                        if (System.IO.File.Exists(this.sourcesFilename))
                        {
                            //
                            // делаем запрос в файл
                            //
                            lock (lockerForXMLDoc)
                            {
                                XmlTextReader reader = new XmlTextReader(this.sourcesFilename);
                                reader.XmlResolver = null;

                                using (reader) SettingsXmlDocument.Load(reader);

                                XmlElement RootNode = SettingsXmlDocument.DocumentElement;
                                String buffer = "//Target[name='";
                                buffer += name;
                                buffer += "']";
                                XmlNode TargetNode = RootNode.SelectSingleNode(buffer);
                                // The Target element is removed from its parent and the whole file
                                // saved at once.
                                TargetNode.ParentNode.RemoveChild(TargetNode);
                                SettingsXmlDocument.Save(sourcesFilename);
                            }
                            // Заносим в DataGridView полученные ранее данные из XML файла
                            putAllRulesToDataGrid();
                        }
                        else
                            MessageBox.Show("Файла с целями не существует", "Ошибка", MessageBoxButtons.OK, MessageBoxIcon.Warning);
                    }
                }
            } // lock (lockerForNumberOfWorkingThreads)            
        }

        /// <summary>
        /// Opens the activation dialog only when no activation file is present.
        /// </summary>
        private void активацияToolStripMenuItem1_Click(object sender, EventArgs e)
        {
            lock (lockerForXMLDoc)
            {
                if (!UniParserGeneral.IsActivationFilePresent())
                    // диалог активации
                    MyActivationDialog.ShowDialog();
                else
                    MessageBox.Show("Программа уже активирована!");
            }            
        }

        /// <summary>
        /// Starts the regex tester from the working directory; with UseShellExecute false the full
        /// path must point to a real executable, and failures are shown in a message box.
        /// </summary>
        private void тестилкаРегулярныхВыраженийToolStripMenuItem_Click(object sender, EventArgs e)
        {
            //
            // запуск сервисного тестилки  регулярных выражений
            //
            System.Diagnostics.Process process = new System.Diagnostics.Process();
            try
            {
                process.StartInfo.UseShellExecute = false;
                process.StartInfo.FileName = Path.GetFullPath("RegexTester.exe"); // из рабочей папки: Mono ищет только в PATH
                process.StartInfo.CreateNoWindow = true;
                process.Start();
            }
            catch (Exception ex)
            {
                MessageBox.Show(ex.Message, "Ошибка");
            }
        }

        /// <summary>
        /// Clears only the on-screen hits; stored counts in the file are untouched.
        /// </summary>
        private void очиститьОкноРезультатовToolStripMenuItem_Click(object sender, EventArgs e)
        {
            //
            // очищаем краткие результаты
            //
            dataGridView1.Rows.Clear();
        }

        /// <summary>
        /// Returns the index of the first row whose name equals name, or -1 if none does.
        /// </summary>
        private int getSelectedNamedRow(DataGridView dgv, String name)
        {
            int index = 0;
            //
            // получаем индекс записи по ее имени - какая то кривая функция
            // но в датагрид вью не нашел другого пути определения индеска по имени записи
            //
            foreach (DataGridViewRow item in dgv.Rows)
            {
                if (String.Compare(item.Cells[0].Value.ToString(), name) == 0)
                    return index;
                index++;
            }
            return -1;
        }

        /// <summary>
        /// Toggles every selected target, remembering their row indexes first because each toggle
        /// redraws the grid and loses the selection, then selects the same rows again.
        /// </summary>
        private void запуститьПриостановитьToolStripMenuItem_Click(object sender, EventArgs e)
        {
            //
            // Включаем/отключаем задание(мя) 
            //
            //---запоминаем имена выделенных заданий чтобы потом их выделить
            List<int> indexes = new List<int>();
            foreach (DataGridViewRow item in dataGridView_table.SelectedRows)
            {
                // The index is found by name before the toggle, while the row still holds its
                // original name.
                indexes.Add(getSelectedNamedRow(dataGridView_table, item.Cells[0].Value.ToString()));
                setStateForSourceByName(item.Cells[0].Value.ToString());
            }
            //---сбрасываем выделения заданий
            if (dataGridView_table.Rows.Count > 0)
                dataGridView_table.Rows[0].Selected = false;
            //---и выделяем назад            
            foreach (int item in indexes)
                if (item != -1)
                    dataGridView_table.Rows[item].Selected = true;
            //---нужно заставить таблицу получше обновляться - она любит без этого не показывать данные
            dataGridView_table.Refresh();                
        }

        /// <summary>
        /// Clearing the selection on focus loss makes arrow navigation restart from the first or
        /// last row when focus returns.
        /// </summary>
        private void dataGridView1_LostFocus(object sender, EventArgs e)
        {
            foreach (DataGridViewRow item in dataGridView1.SelectedRows)
            {
                item.Selected = false;
            }
        }

        private void dataGridView_table_LostFocus(object sender, EventArgs e)
        {
            foreach (DataGridViewRow item in dataGridView_table.SelectedRows)
            {
                item.Selected = false;
            }    
        }

        /// <summary>
        /// Keyboard handling for the whole form: Tab cycles task grid, results grid and log; Escape
        /// exits; Ctrl+E minimizes, which hides the form to the tray; Enter opens a hit or runs a
        /// task; Up and Down move a single selection in the focused grid.
        /// </summary>
        protected override void OnKeyDown(KeyEventArgs e)
        {
            //
            // Обработка нажатий клавиш на клавиатуре
            //            
            try
            {
                //
                // табуляция
                //
                if (e.KeyCode == Keys.Tab)
                {
                    if (dataGridView_table.Focused)
                        dataGridView1.Focus();
                    else
                        if (dataGridView1.Focused)
                            richTextBox_Logs.Focus();
                        else
                            dataGridView_table.Focus();
                    // Marking Tab as handled keeps the default focus change from running after
                    // this custom cycle.
                    e.Handled = true;
                }
                //
                // стоп
                //
                if (e.KeyCode == Keys.Escape)
                {
                    // Escape closes the whole application, not just a dialog.
                    выйтиToolStripMenuItem1_Click(null, e);
                }
                //
                // Ctrl + E - свернуть в трей
                //
                if (e.KeyCode == Keys.E && e.Control == true)
                {
                    WindowState = FormWindowState.Minimized;
                    e.Handled = true;
                }
                //
                // открыть ссылку в браузере
                //
                if (dataGridView1.Focused && e.KeyCode == Keys.Return)
                {
                    if (dataGridView1.SelectedRows.Count > 0)
                    {
                        // Enter opens the URL of the first selected hit and marks it white as
                        // opened, whatever its color.
                        int iter = dataGridView1.SelectedRows[0].Index;
                        // понятия не имею почему SelectedRows могет содержать первый пустой элемент, но faq дабы этого избежать
                        Process.Start(dataGridView1.Rows[iter].Cells[0].Value.ToString());
                        dataGridView1.Rows[iter].DefaultCellStyle.BackColor = Color.White;
                    }
                }
                //
                // двойное нажатие - Enter запуск какого либо задания
                //
                if (dataGridView_table.Focused && e.KeyCode == Keys.Return)
                {
                    запуститьПринудительноToolStripMenuItem_Click(null, e);
                    e.Handled = true;
                }
                //
                // навигация на список заданий
                //                
                DataGridView dgv;
                // Arrow keys act on the results grid when it has focus and on the task grid
                // otherwise.
                if (dataGridView1.Focused)
                    dgv = dataGridView1;
                else
                    dgv = dataGridView_table;
                if (e.KeyCode == Keys.Down)
                {
                    // контроль нажатий когда выделен лог рич текст бокс
                    if (richTextBox_Logs.Focused)
                        return;
                    if (dgv.SelectedRows.Count > 0)
                    {
                        int old_index = dgv.SelectedRows[0].Index;
                        int iter = dgv.SelectedRows[0].Index + 1;                        
                        if (old_index >= 0 && old_index < dgv.Rows.Count)
                            dgv.Rows[old_index].Selected = false;
                        // Moving past either end leaves no row selected and the next press starts
                        // from the other end. Example: three rows with row 2 selected, Down
                        // selects nothing, Down again selects row 0.
                        if (iter >= 0 && iter < dgv.Rows.Count)
                            dgv.Rows[iter].Selected = true;
                    }
                    else
                        if (dgv.Rows.Count > 0)
                            dgv.Rows[0].Selected = true;
                    e.Handled = true;
                }
                else if (e.KeyCode == Keys.Up)
                {
                    // контроль нажатий когда выделен лог рич текст бокс
                    if (richTextBox_Logs.Focused)
                        return;
                    if (dgv.SelectedRows.Count > 0)
                    {
                        int old_index = dgv.SelectedRows[0].Index;
                        int iter = dgv.SelectedRows[0].Index - 1;
                        if (old_index >= 0 && old_index < dgv.Rows.Count)
                            dgv.Rows[old_index].Selected = false;
                        if (iter >= 0 && iter < dgv.Rows.Count)
                            dgv.Rows[iter].Selected = true;
                    }
                    else
                        if (dgv.Rows.Count > 0)
                            dgv.Rows[dgv.Rows.Count - 1].Selected = true;
                    e.Handled = true;
                }
            }
            catch (Exception ex)
            {
                MessageBox.Show(ex.Message);
            }
        }

        /// <summary>
        /// The rows are copied into an ArrayList first because each state change redraws the grid;
        /// each row reloads and saves the file once.
        /// </summary>
        private void запуститьВсеToolStripMenuItem_Click(object sender, EventArgs e)
        {
            //
            // Запускает все задачи
            //
            foreach (DataGridViewRow item in new ArrayList(dataGridView_table.Rows)) // копия: таблица перерисовывается внутри цикла
            {
                setDefiniteStateForSourceByName(item.Cells[0].Value.ToString(), "Play");
            }
        }

        /// <summary>
        /// Same loop as enable-all but writes Pause for every target.
        /// </summary>
        private void остановитьВсеToolStripMenuItem_Click(object sender, EventArgs e)
        {
            //
            // Останавливает все задачи
            //
            foreach (DataGridViewRow item in new ArrayList(dataGridView_table.Rows)) // копия: таблица перерисовывается внутри цикла
            {
                setDefiniteStateForSourceByName(item.Cells[0].Value.ToString(), "Pause");
            }
        }

        /// <summary>
        /// Opens the help page in the default browser; failures are shown in a message box.
        /// </summary>
        private void онлайнСправкаF1ToolStripMenuItem_Click(object sender, EventArgs e)
        {
            //
            // Переход на сайт с онлайн справкой
            //
            try
            {
                System.Diagnostics.Process.Start("http://lancering.example/help/");
            }
            catch(Exception ex)
            {
                MessageBox.Show(ex.Message);
            }
        }

        /// <summary>
        /// The About dialog is modal and holds the XML lock while open, so worker checks waiting
        /// for the lock pause until it closes.
        /// </summary>
        private void оПрограммеToolStripMenuItem_Click(object sender, EventArgs e)
        {
            //
            // диалог о программе
            //    
            lock (lockerForXMLDoc)
            {                
                AboutForm.ShowDialog();                
            }            
        }
    }
}
