namespace TDIDemo
{
    partial class Form1
    {
        private System.ComponentModel.IContainer components = null;

        private void InitializeComponent()
        {
            this.components = new System.ComponentModel.Container();
            this.splitContainer1 = new System.Windows.Forms.SplitContainer();
            this.tabControl1 = new System.Windows.Forms.TabControl();
            this.tabPage1 = new System.Windows.Forms.TabPage();
            this.groupBox1 = new System.Windows.Forms.GroupBox();
            this.button92 = new System.Windows.Forms.Button();
            this.button46 = new System.Windows.Forms.Button();
            this.button48 = new System.Windows.Forms.Button();
            this.label41 = new System.Windows.Forms.Label();
            this.checkBox8 = new System.Windows.Forms.CheckBox();
            this.checkBox4 = new System.Windows.Forms.CheckBox();
            this.groupBox2 = new System.Windows.Forms.GroupBox();
            this.label101 = new System.Windows.Forms.Label();
            this.comboBox13 = new System.Windows.Forms.ComboBox();
            this.label102 = new System.Windows.Forms.Label();
            this.comboBox18 = new System.Windows.Forms.ComboBox();
            this.groupBox3 = new System.Windows.Forms.GroupBox();
            this.button75 = new System.Windows.Forms.Button();
            this.numericUpDown18 = new System.Windows.Forms.NumericUpDown();
            this.button76 = new System.Windows.Forms.Button();
            this.numericUpDown19 = new System.Windows.Forms.NumericUpDown();
            this.button77 = new System.Windows.Forms.Button();
            this.numericUpDown20 = new System.Windows.Forms.NumericUpDown();
            this.button78 = new System.Windows.Forms.Button();
            this.numericUpDown21 = new System.Windows.Forms.NumericUpDown();
            this.groupBox4 = new System.Windows.Forms.GroupBox();
            this.button62 = new System.Windows.Forms.Button();
            this.button50 = new System.Windows.Forms.Button();
            this.button17 = new System.Windows.Forms.Button();
            this.label103 = new System.Windows.Forms.Label();
            this.textBox28 = new System.Windows.Forms.TextBox();
            this.button7 = new System.Windows.Forms.Button();
            this.label104 = new System.Windows.Forms.Label();
            this.textBox9 = new System.Windows.Forms.TextBox();
            this.groupBox5 = new System.Windows.Forms.GroupBox();
            this.label105 = new System.Windows.Forms.Label();
            this.textBox40 = new System.Windows.Forms.TextBox();
            this.button53 = new System.Windows.Forms.Button();
            this.label106 = new System.Windows.Forms.Label();
            this.textBox32 = new System.Windows.Forms.TextBox();
            this.button39 = new System.Windows.Forms.Button();
            this.label107 = new System.Windows.Forms.Label();
            this.textBox33 = new System.Windows.Forms.TextBox();
            this.button42 = new System.Windows.Forms.Button();
            this.label108 = new System.Windows.Forms.Label();
            this.textBox34 = new System.Windows.Forms.TextBox();
            this.button43 = new System.Windows.Forms.Button();
            this.btnLoadYParam = new System.Windows.Forms.Button();
            this.groupBox6 = new System.Windows.Forms.GroupBox();
            this.button34 = new System.Windows.Forms.Button();
            this.numericUpDown26 = new System.Windows.Forms.NumericUpDown();
            this.button33 = new System.Windows.Forms.Button();
            this.numericUpDown28 = new System.Windows.Forms.NumericUpDown();
            this.button31 = new System.Windows.Forms.Button();
            this.numericUpDown29 = new System.Windows.Forms.NumericUpDown();
            this.button30 = new System.Windows.Forms.Button();
            this.numericUpDown30 = new System.Windows.Forms.NumericUpDown();
            this.groupBox7 = new System.Windows.Forms.GroupBox();
            this.label109 = new System.Windows.Forms.Label();
            this.textBox45 = new System.Windows.Forms.TextBox();
            this.button47 = new System.Windows.Forms.Button();
            this.button61 = new System.Windows.Forms.Button();
            this.button60 = new System.Windows.Forms.Button();
            this.label110 = new System.Windows.Forms.Label();
            this.textBox46 = new System.Windows.Forms.TextBox();
            this.button13 = new System.Windows.Forms.Button();
            this.label111 = new System.Windows.Forms.Label();
            this.textBox14 = new System.Windows.Forms.TextBox();
            this.button14 = new System.Windows.Forms.Button();
            this.textBox15 = new System.Windows.Forms.TextBox();
            this.groupBox8 = new System.Windows.Forms.GroupBox();
            this.label112 = new System.Windows.Forms.Label();
            this.textBox48 = new System.Windows.Forms.TextBox();
            this.button10 = new System.Windows.Forms.Button();
            this.label113 = new System.Windows.Forms.Label();
            this.textBox29 = new System.Windows.Forms.TextBox();
            this.button36 = new System.Windows.Forms.Button();
            this.label114 = new System.Windows.Forms.Label();
            this.textBox30 = new System.Windows.Forms.TextBox();
            this.button37 = new System.Windows.Forms.Button();
            this.label115 = new System.Windows.Forms.Label();
            this.textBox31 = new System.Windows.Forms.TextBox();
            this.button38 = new System.Windows.Forms.Button();
            this.pictureBox10 = new System.Windows.Forms.PictureBox();
            this.pictureBox11 = new System.Windows.Forms.PictureBox();
            this.pictureBox12 = new System.Windows.Forms.PictureBox();
            this.btnLoadXParam = new System.Windows.Forms.Button();
            this.tabPage2 = new System.Windows.Forms.TabPage();
            this.tabControl2 = new System.Windows.Forms.TabControl();
            this.tabPage8 = new System.Windows.Forms.TabPage();
            this.groupBox9 = new System.Windows.Forms.GroupBox();
            this.label116 = new System.Windows.Forms.Label();
            this.comboBox21 = new System.Windows.Forms.ComboBox();
            this.groupBox10 = new System.Windows.Forms.GroupBox();
            this.label117 = new System.Windows.Forms.Label();
            this.comboBox3 = new System.Windows.Forms.ComboBox();
            this.trackBar3 = new System.Windows.Forms.TrackBar();
            this.label118 = new System.Windows.Forms.Label();
            this.numericUpDown8 = new System.Windows.Forms.NumericUpDown();
            this.label22 = new System.Windows.Forms.Label();
            this.groupBox11 = new System.Windows.Forms.GroupBox();
            this.label119 = new System.Windows.Forms.Label();
            this.numericUpDown6 = new System.Windows.Forms.NumericUpDown();
            this.textCurRate = new System.Windows.Forms.TextBox();
            this.label120 = new System.Windows.Forms.Label();
            this.numericUpDown7 = new System.Windows.Forms.NumericUpDown();
            this.label36 = new System.Windows.Forms.Label();
            this.groupBox12 = new System.Windows.Forms.GroupBox();
            this.label15 = new System.Windows.Forms.Label();
            this.numericUpDown9 = new System.Windows.Forms.NumericUpDown();
            this.trackBar2 = new System.Windows.Forms.TrackBar();
            this.label14 = new System.Windows.Forms.Label();
            this.numericUpDown11 = new System.Windows.Forms.NumericUpDown();
            this.trackBar4 = new System.Windows.Forms.TrackBar();
            this.chkGainRGB = new System.Windows.Forms.CheckBox();
            this.groupBox13 = new System.Windows.Forms.GroupBox();
            this.radioGainR = new System.Windows.Forms.RadioButton();
            this.radioGainG = new System.Windows.Forms.RadioButton();
            this.radioGainB = new System.Windows.Forms.RadioButton();
            this.groupBox14 = new System.Windows.Forms.GroupBox();
            this.labelColor = new System.Windows.Forms.Label();
            this.cmbColor = new System.Windows.Forms.ComboBox();
            this.label121 = new System.Windows.Forms.Label();
            this.cmbWhite = new System.Windows.Forms.ComboBox();
            this.label122 = new System.Windows.Forms.Label();
            this.cmbWhiteUser = new System.Windows.Forms.ComboBox();
            this.groupBox15 = new System.Windows.Forms.GroupBox();
            this.label123 = new System.Windows.Forms.Label();
            this.comboBox2 = new System.Windows.Forms.ComboBox();
            this.label124 = new System.Windows.Forms.Label();
            this.comboBox4 = new System.Windows.Forms.ComboBox();
            this.label125 = new System.Windows.Forms.Label();
            this.cmbTrigMode = new System.Windows.Forms.ComboBox();
            this.label126 = new System.Windows.Forms.Label();
            this.comboBox6 = new System.Windows.Forms.ComboBox();
            this.label127 = new System.Windows.Forms.Label();
            this.comboBox9 = new System.Windows.Forms.ComboBox();
            this.label128 = new System.Windows.Forms.Label();
            this.comboBox22 = new System.Windows.Forms.ComboBox();
            this.label129 = new System.Windows.Forms.Label();
            this.cmbScanSpeed = new System.Windows.Forms.ComboBox();
            this.label130 = new System.Windows.Forms.Label();
            this.comboBox5 = new System.Windows.Forms.ComboBox();
            this.groupBox16 = new System.Windows.Forms.GroupBox();
            this.checkBox3 = new System.Windows.Forms.CheckBox();
            this.label131 = new System.Windows.Forms.Label();
            this.comboBox10 = new System.Windows.Forms.ComboBox();
            this.button41 = new System.Windows.Forms.Button();
            this.label132 = new System.Windows.Forms.Label();
            this.comboBox11 = new System.Windows.Forms.ComboBox();
            this.groupBox17 = new System.Windows.Forms.GroupBox();
            this.chkSubtract = new System.Windows.Forms.CheckBox();
            this.label133 = new System.Windows.Forms.Label();
            this.cmbSubtract = new System.Windows.Forms.ComboBox();
            this.btnSetSubtract = new System.Windows.Forms.Button();
            this.label134 = new System.Windows.Forms.Label();
            this.cmbSetSubtract = new System.Windows.Forms.ComboBox();
            this.tabPage9 = new System.Windows.Forms.TabPage();
            this.groupBox18 = new System.Windows.Forms.GroupBox();
            this.checkBox2 = new System.Windows.Forms.CheckBox();
            this.chkRoll = new System.Windows.Forms.CheckBox();
            this.label135 = new System.Windows.Forms.Label();
            this.nUpDownRoll = new System.Windows.Forms.NumericUpDown();
            this.checkBox7 = new System.Windows.Forms.CheckBox();
            this.chkHistogram = new System.Windows.Forms.CheckBox();
            this.chkVLine = new System.Windows.Forms.CheckBox();
            this.btnLineColor = new System.Windows.Forms.Button();
            this.label136 = new System.Windows.Forms.Label();
            this.comboBox12 = new System.Windows.Forms.ComboBox();
            this.label137 = new System.Windows.Forms.Label();
            this.comboBox15 = new System.Windows.Forms.ComboBox();
            this.button52 = new System.Windows.Forms.Button();
            this.button64 = new System.Windows.Forms.Button();
            this.button68 = new System.Windows.Forms.Button();
            this.label138 = new System.Windows.Forms.Label();
            this.cmbProfile = new System.Windows.Forms.ComboBox();
            this.btnColor = new System.Windows.Forms.Button();
            this.groupBox19 = new System.Windows.Forms.GroupBox();
            this.picHistogram = new System.Windows.Forms.PictureBox();
            this.picHistogramG = new System.Windows.Forms.PictureBox();
            this.picHistogramB = new System.Windows.Forms.PictureBox();
            this.groupBox20 = new System.Windows.Forms.GroupBox();
            this.label139 = new System.Windows.Forms.Label();
            this.numericUpDown22 = new System.Windows.Forms.NumericUpDown();
            this.trackBar5 = new System.Windows.Forms.TrackBar();
            this.label140 = new System.Windows.Forms.Label();
            this.numericUpDown23 = new System.Windows.Forms.NumericUpDown();
            this.trackBar6 = new System.Windows.Forms.TrackBar();
            this.groupBox21 = new System.Windows.Forms.GroupBox();
            this.button40 = new System.Windows.Forms.Button();
            this.label141 = new System.Windows.Forms.Label();
            this.numericUpDown10 = new System.Windows.Forms.NumericUpDown();
            this.label142 = new System.Windows.Forms.Label();
            this.numericUpDown13 = new System.Windows.Forms.NumericUpDown();
            this.btnImgClear = new System.Windows.Forms.Button();
            this.btnImgFlip = new System.Windows.Forms.Button();
            this.btnImgSave = new System.Windows.Forms.Button();
            this.btnImgLoad = new System.Windows.Forms.Button();
            this.label143 = new System.Windows.Forms.Label();
            this.cmbImgKind = new System.Windows.Forms.ComboBox();
            this.checkBox1 = new System.Windows.Forms.CheckBox();
            this.label144 = new System.Windows.Forms.Label();
            this.nUpDownMin = new System.Windows.Forms.NumericUpDown();
            this.trackMin = new System.Windows.Forms.TrackBar();
            this.label145 = new System.Windows.Forms.Label();
            this.nUpDownMax = new System.Windows.Forms.NumericUpDown();
            this.trackMax = new System.Windows.Forms.TrackBar();
            this.groupBox22 = new System.Windows.Forms.GroupBox();
            this.chkZoom = new System.Windows.Forms.CheckBox();
            this.chkZoomSetting = new System.Windows.Forms.CheckBox();
            this.btnZoomLine = new System.Windows.Forms.Button();
            this.label146 = new System.Windows.Forms.Label();
            this.nUpDownZoom = new System.Windows.Forms.NumericUpDown();
            this.btnZoomDefault = new System.Windows.Forms.Button();
            this.dataGridZoomArea = new System.Windows.Forms.DataGridView();
            this.ColumnNo = new System.Windows.Forms.DataGridViewTextBoxColumn();
            this.ColumnX = new System.Windows.Forms.DataGridViewTextBoxColumn();
            this.ColumnY = new System.Windows.Forms.DataGridViewTextBoxColumn();
            this.ColumnWidth = new System.Windows.Forms.DataGridViewTextBoxColumn();
            this.ColumnHeight = new System.Windows.Forms.DataGridViewTextBoxColumn();
            this.groupBox23 = new System.Windows.Forms.GroupBox();
            this.btnShadeLoad = new System.Windows.Forms.Button();
            this.btnBackLoad = new System.Windows.Forms.Button();
            this.chkShading = new System.Windows.Forms.CheckBox();
            this.btnCorrectionReset = new System.Windows.Forms.Button();
            this.groupBox24 = new System.Windows.Forms.GroupBox();
            this.radioMax = new System.Windows.Forms.RadioButton();
            this.radioAve = new System.Windows.Forms.RadioButton();
            this.tabPage10 = new System.Windows.Forms.TabPage();
            this.groupBox25 = new System.Windows.Forms.GroupBox();
            this.bestRatePeri = new TDIDemo.BestLineRate1();
            this.bestRateNoPeri = new TDIDemo.BestLineRate2();
            this.btnCalcBest = new System.Windows.Forms.Button();
            this.btnDataClear = new System.Windows.Forms.Button();
            this.btnCont = new System.Windows.Forms.Button();
            this.dataGridLineRate = new System.Windows.Forms.DataGridView();
            this.ColumnImageNum = new System.Windows.Forms.DataGridViewTextBoxColumn();
            this.ColumnLineRate = new System.Windows.Forms.DataGridViewTextBoxColumn();
            this.ColumnContrast = new System.Windows.Forms.DataGridViewTextBoxColumn();
            this.ColumnContrast2 = new System.Windows.Forms.DataGridViewTextBoxColumn();
            this.ColumnMax = new System.Windows.Forms.DataGridViewTextBoxColumn();
            this.ColumnMin = new System.Windows.Forms.DataGridViewTextBoxColumn();
            this.ColumnTemp = new System.Windows.Forms.DataGridViewTextBoxColumn();
            this.pictureBox13 = new System.Windows.Forms.PictureBox();
            this.pictureBox14 = new System.Windows.Forms.PictureBox();
            this.groupBox26 = new System.Windows.Forms.GroupBox();
            this.label147 = new System.Windows.Forms.Label();
            this.textBox20 = new System.Windows.Forms.TextBox();
            this.label148 = new System.Windows.Forms.Label();
            this.textBox21 = new System.Windows.Forms.TextBox();
            this.label149 = new System.Windows.Forms.Label();
            this.textBox22 = new System.Windows.Forms.TextBox();
            this.label150 = new System.Windows.Forms.Label();
            this.textBox23 = new System.Windows.Forms.TextBox();
            this.label151 = new System.Windows.Forms.Label();
            this.textBox24 = new System.Windows.Forms.TextBox();
            this.label152 = new System.Windows.Forms.Label();
            this.textBox26 = new System.Windows.Forms.TextBox();
            this.button80 = new System.Windows.Forms.Button();
            this.label153 = new System.Windows.Forms.Label();
            this.textBox42 = new System.Windows.Forms.TextBox();
            this.label154 = new System.Windows.Forms.Label();
            this.textBox38 = new System.Windows.Forms.TextBox();
            this.button56 = new System.Windows.Forms.Button();
            this.label155 = new System.Windows.Forms.Label();
            this.textBox25 = new System.Windows.Forms.TextBox();
            this.button32 = new System.Windows.Forms.Button();
            this.lineRate = new TDIDemo.LineRateControl();
            this.groupBox27 = new System.Windows.Forms.GroupBox();
            this.btnImgForCalib = new System.Windows.Forms.Button();
            this.btnPixelSize = new System.Windows.Forms.Button();
            this.label156 = new System.Windows.Forms.Label();
            this.textScaleSize = new System.Windows.Forms.TextBox();
            this.label157 = new System.Windows.Forms.Label();
            this.textPixelSize = new System.Windows.Forms.TextBox();
            this.groupBox29 = new System.Windows.Forms.GroupBox();
            this.label158 = new System.Windows.Forms.Label();
            this.textSensorX = new System.Windows.Forms.TextBox();
            this.label159 = new System.Windows.Forms.Label();
            this.textSensorY = new System.Windows.Forms.TextBox();
            this.label160 = new System.Windows.Forms.Label();
            this.textObjLens = new System.Windows.Forms.TextBox();
            this.label161 = new System.Windows.Forms.Label();
            this.textTubeLens = new System.Windows.Forms.TextBox();
            this.label162 = new System.Windows.Forms.Label();
            this.textVLines = new System.Windows.Forms.TextBox();
            this.btnPixelSize2 = new System.Windows.Forms.Button();
            this.textPixelSize2 = new System.Windows.Forms.TextBox();
            this.groupBox30 = new System.Windows.Forms.GroupBox();
            this.label163 = new System.Windows.Forms.Label();
            this.textPixelSize3 = new System.Windows.Forms.TextBox();
            this.groupBox28 = new System.Windows.Forms.GroupBox();
            this.label164 = new System.Windows.Forms.Label();
            this.nUpDownRepeat = new System.Windows.Forms.NumericUpDown();
            this.btnImgForSpeed = new System.Windows.Forms.Button();
            this.label165 = new System.Windows.Forms.Label();
            this.nUpDownExp = new System.Windows.Forms.NumericUpDown();
            this.labelExp = new System.Windows.Forms.Label();
            this.btnSpeed = new System.Windows.Forms.Button();
            this.label166 = new System.Windows.Forms.Label();
            this.textSpeed = new System.Windows.Forms.TextBox();
            this.label167 = new System.Windows.Forms.Label();
            this.textLineRate = new System.Windows.Forms.TextBox();
            this.tabPage3 = new System.Windows.Forms.TabPage();
            this.groupBox31 = new System.Windows.Forms.GroupBox();
            this.label168 = new System.Windows.Forms.Label();
            this.numericUpDown2 = new System.Windows.Forms.NumericUpDown();
            this.label169 = new System.Windows.Forms.Label();
            this.numericUpDown12 = new System.Windows.Forms.NumericUpDown();
            this.button5 = new System.Windows.Forms.Button();
            this.label170 = new System.Windows.Forms.Label();
            this.textBox27 = new System.Windows.Forms.TextBox();
            this.label171 = new System.Windows.Forms.Label();
            this.textBox16 = new System.Windows.Forms.TextBox();
            this.button6 = new System.Windows.Forms.Button();
            this.label172 = new System.Windows.Forms.Label();
            this.textBox17 = new System.Windows.Forms.TextBox();
            this.label173 = new System.Windows.Forms.Label();
            this.textBox19 = new System.Windows.Forms.TextBox();
            this.label174 = new System.Windows.Forms.Label();
            this.textBox13 = new System.Windows.Forms.TextBox();
            this.label175 = new System.Windows.Forms.Label();
            this.textBox18 = new System.Windows.Forms.TextBox();
            this.checkBox12 = new System.Windows.Forms.CheckBox();
            this.chkScanRange = new System.Windows.Forms.CheckBox();
            this.groupBox32 = new System.Windows.Forms.GroupBox();
            this.radioButton1 = new System.Windows.Forms.RadioButton();
            this.radioButton2 = new System.Windows.Forms.RadioButton();
            this.radioButton3 = new System.Windows.Forms.RadioButton();
            this.radioButton4 = new System.Windows.Forms.RadioButton();
            this.radioLaneNum = new System.Windows.Forms.RadioButton();
            this.textLaneNum = new System.Windows.Forms.TextBox();
            this.groupBox33 = new System.Windows.Forms.GroupBox();
            this.button49 = new System.Windows.Forms.Button();
            this.button51 = new System.Windows.Forms.Button();
            this.btnMultiFW = new System.Windows.Forms.Button();
            this.btnAreaScan = new System.Windows.Forms.Button();
            this.button72 = new System.Windows.Forms.Button();
            this.button73 = new System.Windows.Forms.Button();
            this.label176 = new System.Windows.Forms.Label();
            this.numericUpDown14 = new System.Windows.Forms.NumericUpDown();
            this.label177 = new System.Windows.Forms.Label();
            this.numericUpDown17 = new System.Windows.Forms.NumericUpDown();
            this.label178 = new System.Windows.Forms.Label();
            this.numericUpDown15 = new System.Windows.Forms.NumericUpDown();
            this.checkBox5 = new System.Windows.Forms.CheckBox();
            this.groupBox34 = new System.Windows.Forms.GroupBox();
            this.label179 = new System.Windows.Forms.Label();
            this.textBox39 = new System.Windows.Forms.TextBox();
            this.button27 = new System.Windows.Forms.Button();
            this.label180 = new System.Windows.Forms.Label();
            this.textBox35 = new System.Windows.Forms.TextBox();
            this.textBox36 = new System.Windows.Forms.TextBox();
            this.textBox37 = new System.Windows.Forms.TextBox();
            this.tabPage4 = new System.Windows.Forms.TabPage();
            this.groupBox35 = new System.Windows.Forms.GroupBox();
            this.btnShadeAcq = new System.Windows.Forms.Button();
            this.btnBackAcq = new System.Windows.Forms.Button();
            this.tabPage5 = new System.Windows.Forms.TabPage();
            this.groupBox36 = new System.Windows.Forms.GroupBox();
            this.label181 = new System.Windows.Forms.Label();
            this.comboBox24 = new System.Windows.Forms.ComboBox();
            this.button82 = new System.Windows.Forms.Button();
            this.button83 = new System.Windows.Forms.Button();
            this.label182 = new System.Windows.Forms.Label();
            this.numericUpDown24 = new System.Windows.Forms.NumericUpDown();
            this.button84 = new System.Windows.Forms.Button();
            this.button85 = new System.Windows.Forms.Button();
            this.groupBox37 = new System.Windows.Forms.GroupBox();
            this.label183 = new System.Windows.Forms.Label();
            this.comboBox23 = new System.Windows.Forms.ComboBox();
            this.button87 = new System.Windows.Forms.Button();
            this.button88 = new System.Windows.Forms.Button();
            this.checkBox10 = new System.Windows.Forms.CheckBox();
            this.groupBox38 = new System.Windows.Forms.GroupBox();
            this.checkBox6 = new System.Windows.Forms.CheckBox();
            this.label184 = new System.Windows.Forms.Label();
            this.comboBox19 = new System.Windows.Forms.ComboBox();
            this.dataGridView1 = new System.Windows.Forms.DataGridView();
            this.ColumnLane = new System.Windows.Forms.DataGridViewTextBoxColumn();
            this.ColumnY1 = new System.Windows.Forms.DataGridViewTextBoxColumn();
            this.ColumnZ1 = new System.Windows.Forms.DataGridViewTextBoxColumn();
            this.ColumnY2 = new System.Windows.Forms.DataGridViewTextBoxColumn();
            this.ColumnZ2 = new System.Windows.Forms.DataGridViewTextBoxColumn();
            this.tabPage6 = new System.Windows.Forms.TabPage();
            this.groupBox39 = new System.Windows.Forms.GroupBox();
            this.label185 = new System.Windows.Forms.Label();
            this.cmbDemo = new System.Windows.Forms.ComboBox();
            this.label186 = new System.Windows.Forms.Label();
            this.numericUpDown25 = new System.Windows.Forms.NumericUpDown();
            this.label187 = new System.Windows.Forms.Label();
            this.nUpDownYSpeed = new System.Windows.Forms.NumericUpDown();
            this.label188 = new System.Windows.Forms.Label();
            this.nUpDownAreaSkip = new System.Windows.Forms.NumericUpDown();
            this.label189 = new System.Windows.Forms.Label();
            this.nUpDownWait = new System.Windows.Forms.NumericUpDown();
            this.button89 = new System.Windows.Forms.Button();
            this.button91 = new System.Windows.Forms.Button();
            this.textDemoTime = new System.Windows.Forms.TextBox();
            this.groupBox40 = new System.Windows.Forms.GroupBox();
            this.checkBox11 = new System.Windows.Forms.CheckBox();
            this.tabPage7 = new System.Windows.Forms.TabPage();
            this.groupBox41 = new System.Windows.Forms.GroupBox();
            this.label190 = new System.Windows.Forms.Label();
            this.numericUpDown1 = new System.Windows.Forms.NumericUpDown();
            this.button1 = new System.Windows.Forms.Button();
            this.button2 = new System.Windows.Forms.Button();
            this.label191 = new System.Windows.Forms.Label();
            this.textBox11 = new System.Windows.Forms.TextBox();
            this.button29 = new System.Windows.Forms.Button();
            this.label192 = new System.Windows.Forms.Label();
            this.textBox12 = new System.Windows.Forms.TextBox();
            this.groupBox42 = new System.Windows.Forms.GroupBox();
            this.button3 = new System.Windows.Forms.Button();
            this.button4 = new System.Windows.Forms.Button();
            this.button8 = new System.Windows.Forms.Button();
            this.button9 = new System.Windows.Forms.Button();
            this.button15 = new System.Windows.Forms.Button();
            this.button16 = new System.Windows.Forms.Button();
            this.button11 = new System.Windows.Forms.Button();
            this.button35 = new System.Windows.Forms.Button();
            this.comboBox1 = new System.Windows.Forms.ComboBox();
            this.button12 = new System.Windows.Forms.Button();
            this.groupBox43 = new System.Windows.Forms.GroupBox();
            this.button24 = new System.Windows.Forms.Button();
            this.textBox6 = new System.Windows.Forms.TextBox();
            this.button25 = new System.Windows.Forms.Button();
            this.textBox7 = new System.Windows.Forms.TextBox();
            this.button26 = new System.Windows.Forms.Button();
            this.textBox8 = new System.Windows.Forms.TextBox();
            this.label193 = new System.Windows.Forms.Label();
            this.textBox10 = new System.Windows.Forms.TextBox();
            this.groupBox44 = new System.Windows.Forms.GroupBox();
            this.textBox1 = new System.Windows.Forms.TextBox();
            this.button18 = new System.Windows.Forms.Button();
            this.numericUpDown3 = new System.Windows.Forms.NumericUpDown();
            this.button19 = new System.Windows.Forms.Button();
            this.numericUpDown4 = new System.Windows.Forms.NumericUpDown();
            this.button20 = new System.Windows.Forms.Button();
            this.numericUpDown5 = new System.Windows.Forms.NumericUpDown();
            this.button21 = new System.Windows.Forms.Button();
            this.groupBox45 = new System.Windows.Forms.GroupBox();
            this.button22 = new System.Windows.Forms.Button();
            this.label194 = new System.Windows.Forms.Label();
            this.textBox2 = new System.Windows.Forms.TextBox();
            this.button23 = new System.Windows.Forms.Button();
            this.label195 = new System.Windows.Forms.Label();
            this.textBox3 = new System.Windows.Forms.TextBox();
            this.button45 = new System.Windows.Forms.Button();
            this.label196 = new System.Windows.Forms.Label();
            this.textBox4 = new System.Windows.Forms.TextBox();
            this.button28 = new System.Windows.Forms.Button();
            this.textBox5 = new System.Windows.Forms.TextBox();
            this.groupBox46 = new System.Windows.Forms.GroupBox();
            this.label197 = new System.Windows.Forms.Label();
            this.numericUpDown27 = new System.Windows.Forms.NumericUpDown();
            this.button44 = new System.Windows.Forms.Button();
            this.panel1 = new System.Windows.Forms.Panel();
            this.button90 = new System.Windows.Forms.Button();
            this.splitContainer2 = new System.Windows.Forms.SplitContainer();
            this.panel2 = new System.Windows.Forms.Panel();
            this.picTDIImage = new System.Windows.Forms.PictureBox();
            this.label1 = new System.Windows.Forms.Label();
            this.panel3 = new System.Windows.Forms.Panel();
            this.pictureBox1 = new System.Windows.Forms.PictureBox();
            this.label2 = new System.Windows.Forms.Label();
            this.statusStrip1 = new System.Windows.Forms.StatusStrip();
            this.toolStripStatusLabel1 = new System.Windows.Forms.ToolStripStatusLabel();
            this.timer4 = new System.Windows.Forms.Timer(this.components);
            this.timerDemo = new System.Windows.Forms.Timer(this.components);
            this.serialPort1 = new System.IO.Ports.SerialPort(this.components);
            this.serialPort2 = new System.IO.Ports.SerialPort(this.components);
            this.serialPort3 = new System.IO.Ports.SerialPort(this.components);
            this.serialPort4 = new System.IO.Ports.SerialPort(this.components);
            this.backgroundWorker1 = new System.ComponentModel.BackgroundWorker();
            ((System.ComponentModel.ISupportInitialize)(this.splitContainer1)).BeginInit();
            this.splitContainer1.Panel1.SuspendLayout();
            this.splitContainer1.Panel2.SuspendLayout();
            this.splitContainer1.SuspendLayout();
            ((System.ComponentModel.ISupportInitialize)(this.splitContainer2)).BeginInit();
            this.splitContainer2.Panel1.SuspendLayout();
            this.splitContainer2.Panel2.SuspendLayout();
            this.splitContainer2.SuspendLayout();
            this.tabControl1.SuspendLayout();
            this.tabPage1.SuspendLayout();
            this.groupBox1.SuspendLayout();
            this.groupBox2.SuspendLayout();
            this.groupBox3.SuspendLayout();
            this.groupBox4.SuspendLayout();
            this.groupBox5.SuspendLayout();
            this.groupBox6.SuspendLayout();
            this.groupBox7.SuspendLayout();
            this.groupBox8.SuspendLayout();
            this.tabPage2.SuspendLayout();
            this.tabControl2.SuspendLayout();
            this.tabPage8.SuspendLayout();
            this.groupBox9.SuspendLayout();
            this.groupBox10.SuspendLayout();
            this.groupBox11.SuspendLayout();
            this.groupBox12.SuspendLayout();
            this.groupBox13.SuspendLayout();
            this.groupBox14.SuspendLayout();
            this.groupBox15.SuspendLayout();
            this.groupBox16.SuspendLayout();
            this.groupBox17.SuspendLayout();
            this.tabPage9.SuspendLayout();
            this.groupBox18.SuspendLayout();
            this.groupBox19.SuspendLayout();
            this.groupBox20.SuspendLayout();
            this.groupBox21.SuspendLayout();
            this.groupBox22.SuspendLayout();
            this.groupBox23.SuspendLayout();
            this.groupBox24.SuspendLayout();
            this.tabPage10.SuspendLayout();
            this.groupBox25.SuspendLayout();
            this.groupBox26.SuspendLayout();
            this.groupBox27.SuspendLayout();
            this.groupBox29.SuspendLayout();
            this.groupBox30.SuspendLayout();
            this.groupBox28.SuspendLayout();
            this.tabPage3.SuspendLayout();
            this.groupBox31.SuspendLayout();
            this.groupBox32.SuspendLayout();
            this.groupBox33.SuspendLayout();
            this.groupBox34.SuspendLayout();
            this.tabPage4.SuspendLayout();
            this.groupBox35.SuspendLayout();
            this.tabPage5.SuspendLayout();
            this.groupBox36.SuspendLayout();
            this.groupBox37.SuspendLayout();
            this.groupBox38.SuspendLayout();
            this.tabPage6.SuspendLayout();
            this.groupBox39.SuspendLayout();
            this.groupBox40.SuspendLayout();
            this.tabPage7.SuspendLayout();
            this.groupBox41.SuspendLayout();
            this.groupBox42.SuspendLayout();
            this.groupBox43.SuspendLayout();
            this.groupBox44.SuspendLayout();
            this.groupBox45.SuspendLayout();
            this.groupBox46.SuspendLayout();
            this.panel1.SuspendLayout();
            this.panel2.SuspendLayout();
            this.panel3.SuspendLayout();
            this.statusStrip1.SuspendLayout();
            ((System.ComponentModel.ISupportInitialize)(this.numericUpDown18)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this.numericUpDown19)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this.numericUpDown20)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this.numericUpDown21)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this.numericUpDown26)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this.numericUpDown28)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this.numericUpDown29)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this.numericUpDown30)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this.pictureBox10)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this.pictureBox11)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this.pictureBox12)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this.trackBar3)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this.numericUpDown8)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this.numericUpDown6)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this.numericUpDown7)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this.numericUpDown9)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this.trackBar2)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this.numericUpDown11)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this.trackBar4)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this.nUpDownRoll)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this.picHistogram)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this.picHistogramG)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this.picHistogramB)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this.numericUpDown22)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this.trackBar5)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this.numericUpDown23)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this.trackBar6)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this.numericUpDown10)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this.numericUpDown13)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this.nUpDownMin)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this.trackMin)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this.nUpDownMax)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this.trackMax)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this.nUpDownZoom)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this.dataGridZoomArea)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this.dataGridLineRate)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this.pictureBox13)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this.pictureBox14)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this.nUpDownRepeat)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this.nUpDownExp)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this.numericUpDown2)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this.numericUpDown12)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this.numericUpDown14)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this.numericUpDown17)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this.numericUpDown15)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this.numericUpDown24)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this.dataGridView1)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this.numericUpDown25)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this.nUpDownYSpeed)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this.nUpDownAreaSkip)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this.nUpDownWait)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this.numericUpDown1)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this.numericUpDown3)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this.numericUpDown4)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this.numericUpDown5)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this.numericUpDown27)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this.picTDIImage)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this.pictureBox1)).BeginInit();
            this.SuspendLayout();
            // 
            // splitContainer1
            // 
            this.splitContainer1.Panel1.Controls.Add(this.tabControl1);
            this.splitContainer1.Panel1.Controls.Add(this.panel1);
            this.splitContainer1.Panel2.Controls.Add(this.splitContainer2);
            this.splitContainer1.Dock = System.Windows.Forms.DockStyle.Fill;
            this.splitContainer1.FixedPanel = System.Windows.Forms.FixedPanel.Panel1;
            this.splitContainer1.Location = new System.Drawing.Point(0, 0);
            this.splitContainer1.Name = "splitContainer1";
            this.splitContainer1.Panel1MinSize = 100;
            this.splitContainer1.Panel2MinSize = 100;
            this.splitContainer1.Size = new System.Drawing.Size(1264, 940);
            this.splitContainer1.SplitterDistance = 620;
            this.splitContainer1.TabIndex = 0;
            // 
            // tabControl1
            // 
            this.tabControl1.Controls.Add(this.tabPage1);
            this.tabControl1.Controls.Add(this.tabPage2);
            this.tabControl1.Controls.Add(this.tabPage3);
            this.tabControl1.Controls.Add(this.tabPage4);
            this.tabControl1.Controls.Add(this.tabPage5);
            this.tabControl1.Controls.Add(this.tabPage6);
            this.tabControl1.Controls.Add(this.tabPage7);
            this.tabControl1.Dock = System.Windows.Forms.DockStyle.Fill;
            this.tabControl1.Location = new System.Drawing.Point(0, 0);
            this.tabControl1.Name = "tabControl1";
            this.tabControl1.SelectedIndex = 1;
            this.tabControl1.Size = new System.Drawing.Size(620, 908);
            this.tabControl1.TabIndex = 0;
            this.tabControl1.SelectedIndexChanged += new System.EventHandler(this.tabControl1_SelectedIndexChanged);
            // 
            // tabPage1
            // 
            this.tabPage1.Controls.Add(this.groupBox1);
            this.tabPage1.Controls.Add(this.groupBox2);
            this.tabPage1.Controls.Add(this.groupBox3);
            this.tabPage1.Controls.Add(this.groupBox4);
            this.tabPage1.Controls.Add(this.groupBox5);
            this.tabPage1.Controls.Add(this.groupBox6);
            this.tabPage1.Controls.Add(this.groupBox7);
            this.tabPage1.Controls.Add(this.groupBox8);
            this.tabPage1.Location = new System.Drawing.Point(4, 22);
            this.tabPage1.Name = "tabPage1";
            this.tabPage1.Padding = new System.Windows.Forms.Padding(3);
            this.tabPage1.Size = new System.Drawing.Size(612, 882);
            this.tabPage1.TabIndex = 0;
            this.tabPage1.Text = "Stage";
            this.tabPage1.UseVisualStyleBackColor = true;
            // 
            // groupBox1
            // 
            this.groupBox1.Controls.Add(this.button92);
            this.groupBox1.Controls.Add(this.button46);
            this.groupBox1.Controls.Add(this.button48);
            this.groupBox1.Controls.Add(this.label41);
            this.groupBox1.Controls.Add(this.checkBox8);
            this.groupBox1.Controls.Add(this.checkBox4);
            this.groupBox1.Location = new System.Drawing.Point(3, 4);
            this.groupBox1.Name = "groupBox1";
            this.groupBox1.Size = new System.Drawing.Size(296, 100);
            this.groupBox1.TabIndex = 0;
            this.groupBox1.TabStop = false;
            this.groupBox1.Text = "Stage power";
            // 
            // button92
            // 
            this.button92.Location = new System.Drawing.Point(6, 18);
            this.button92.Name = "button92";
            this.button92.Size = new System.Drawing.Size(90, 23);
            this.button92.TabIndex = 0;
            this.button92.Text = "Init stage";
            this.button92.UseVisualStyleBackColor = true;
            this.button92.Click += new System.EventHandler(this.button92_Click);
            // 
            // button46
            // 
            this.button46.Location = new System.Drawing.Point(100, 18);
            this.button46.Name = "button46";
            this.button46.Size = new System.Drawing.Size(90, 23);
            this.button46.TabIndex = 1;
            this.button46.Text = "Stage ON";
            this.button46.UseVisualStyleBackColor = true;
            this.button46.Click += new System.EventHandler(this.button46_Click);
            // 
            // button48
            // 
            this.button48.Location = new System.Drawing.Point(194, 18);
            this.button48.Name = "button48";
            this.button48.Size = new System.Drawing.Size(90, 23);
            this.button48.TabIndex = 2;
            this.button48.Text = "Stage OFF";
            this.button48.UseVisualStyleBackColor = true;
            this.button48.Click += new System.EventHandler(this.button48_Click);
            // 
            // label41
            // 
            this.label41.Location = new System.Drawing.Point(6, 44);
            this.label41.Name = "label41";
            this.label41.Size = new System.Drawing.Size(90, 20);
            this.label41.TabIndex = 3;
            this.label41.Text = "Stage=OFF";
            // 
            // checkBox8
            // 
            this.checkBox8.Location = new System.Drawing.Point(100, 44);
            this.checkBox8.Name = "checkBox8";
            this.checkBox8.Size = new System.Drawing.Size(180, 23);
            this.checkBox8.TabIndex = 4;
            this.checkBox8.Text = "Escape Z first";
            this.checkBox8.UseVisualStyleBackColor = true;
            // 
            // checkBox4
            // 
            this.checkBox4.Location = new System.Drawing.Point(6, 70);
            this.checkBox4.Name = "checkBox4";
            this.checkBox4.Size = new System.Drawing.Size(280, 23);
            this.checkBox4.TabIndex = 5;
            this.checkBox4.Text = "Reverse Z escape (2000 pulses)";
            this.checkBox4.UseVisualStyleBackColor = true;
            // 
            // groupBox2
            // 
            this.groupBox2.Controls.Add(this.label101);
            this.groupBox2.Controls.Add(this.comboBox13);
            this.groupBox2.Controls.Add(this.label102);
            this.groupBox2.Controls.Add(this.comboBox18);
            this.groupBox2.Location = new System.Drawing.Point(3, 108);
            this.groupBox2.Name = "groupBox2";
            this.groupBox2.Size = new System.Drawing.Size(296, 74);
            this.groupBox2.TabIndex = 1;
            this.groupBox2.TabStop = false;
            this.groupBox2.Text = "Stage driver ports";
            // 
            // label101
            // 
            this.label101.Location = new System.Drawing.Point(6, 21);
            this.label101.Name = "label101";
            this.label101.Size = new System.Drawing.Size(90, 20);
            this.label101.TabIndex = 0;
            this.label101.Text = "X stage port";
            // 
            // comboBox13
            // 
            this.comboBox13.DropDownStyle = System.Windows.Forms.ComboBoxStyle.DropDownList;
            this.comboBox13.FormattingEnabled = true;
            this.comboBox13.Items.AddRange(new object[] {
            "COM1",
            "COM2",
            "COM3",
            "COM4",
            "COM5",
            "COM6",
            "COM7",
            "COM8",
            "COM9",
            "COM10",
            "COM11",
            "COM12",
            "COM13",
            "COM14",
            "COM15",
            "COM16"});
            this.comboBox13.Location = new System.Drawing.Point(100, 18);
            this.comboBox13.Name = "comboBox13";
            this.comboBox13.Size = new System.Drawing.Size(90, 21);
            this.comboBox13.TabIndex = 1;
            // 
            // label102
            // 
            this.label102.Location = new System.Drawing.Point(6, 47);
            this.label102.Name = "label102";
            this.label102.Size = new System.Drawing.Size(90, 20);
            this.label102.TabIndex = 2;
            this.label102.Text = "Y stage port";
            // 
            // comboBox18
            // 
            this.comboBox18.DropDownStyle = System.Windows.Forms.ComboBoxStyle.DropDownList;
            this.comboBox18.FormattingEnabled = true;
            this.comboBox18.Items.AddRange(new object[] {
            "COM1",
            "COM2",
            "COM3",
            "COM4",
            "COM5",
            "COM6",
            "COM7",
            "COM8",
            "COM9",
            "COM10",
            "COM11",
            "COM12",
            "COM13",
            "COM14",
            "COM15",
            "COM16"});
            this.comboBox18.Location = new System.Drawing.Point(100, 44);
            this.comboBox18.Name = "comboBox18";
            this.comboBox18.Size = new System.Drawing.Size(90, 21);
            this.comboBox18.TabIndex = 3;
            this.comboBox18.SelectedIndexChanged += new System.EventHandler(this.comboBox18_SelectedIndexChanged);
            // 
            // groupBox3
            // 
            this.groupBox3.Controls.Add(this.button75);
            this.groupBox3.Controls.Add(this.numericUpDown18);
            this.groupBox3.Controls.Add(this.button76);
            this.groupBox3.Controls.Add(this.numericUpDown19);
            this.groupBox3.Controls.Add(this.button77);
            this.groupBox3.Controls.Add(this.numericUpDown20);
            this.groupBox3.Controls.Add(this.button78);
            this.groupBox3.Controls.Add(this.numericUpDown21);
            this.groupBox3.Location = new System.Drawing.Point(3, 186);
            this.groupBox3.Name = "groupBox3";
            this.groupBox3.Size = new System.Drawing.Size(296, 126);
            this.groupBox3.TabIndex = 2;
            this.groupBox3.TabStop = false;
            this.groupBox3.Text = "Y stage steps (pulses)";
            // 
            // button75
            // 
            this.button75.Location = new System.Drawing.Point(6, 18);
            this.button75.Name = "button75";
            this.button75.Size = new System.Drawing.Size(110, 23);
            this.button75.TabIndex = 0;
            this.button75.Text = "Forward long";
            this.button75.UseVisualStyleBackColor = true;
            this.button75.Click += new System.EventHandler(this.button75_Click);
            // 
            // numericUpDown18
            // 
            this.numericUpDown18.Location = new System.Drawing.Point(120, 18);
            this.numericUpDown18.Maximum = new decimal(new int[] {
            10000000,
            0,
            0,
            0});
            this.numericUpDown18.Name = "numericUpDown18";
            this.numericUpDown18.Size = new System.Drawing.Size(100, 20);
            this.numericUpDown18.TabIndex = 1;
            this.numericUpDown18.Value = new decimal(new int[] {
            50000,
            0,
            0,
            0});
            // 
            // button76
            // 
            this.button76.Location = new System.Drawing.Point(6, 44);
            this.button76.Name = "button76";
            this.button76.Size = new System.Drawing.Size(110, 23);
            this.button76.TabIndex = 2;
            this.button76.Text = "Forward";
            this.button76.UseVisualStyleBackColor = true;
            this.button76.Click += new System.EventHandler(this.button76_Click);
            // 
            // numericUpDown19
            // 
            this.numericUpDown19.Location = new System.Drawing.Point(120, 44);
            this.numericUpDown19.Maximum = new decimal(new int[] {
            10000000,
            0,
            0,
            0});
            this.numericUpDown19.Name = "numericUpDown19";
            this.numericUpDown19.Size = new System.Drawing.Size(100, 20);
            this.numericUpDown19.TabIndex = 3;
            this.numericUpDown19.Value = new decimal(new int[] {
            10000,
            0,
            0,
            0});
            // 
            // button77
            // 
            this.button77.Location = new System.Drawing.Point(6, 70);
            this.button77.Name = "button77";
            this.button77.Size = new System.Drawing.Size(110, 23);
            this.button77.TabIndex = 4;
            this.button77.Text = "Back";
            this.button77.UseVisualStyleBackColor = true;
            this.button77.Click += new System.EventHandler(this.button77_Click);
            // 
            // numericUpDown20
            // 
            this.numericUpDown20.Location = new System.Drawing.Point(120, 70);
            this.numericUpDown20.Maximum = new decimal(new int[] {
            10000000,
            0,
            0,
            0});
            this.numericUpDown20.Name = "numericUpDown20";
            this.numericUpDown20.Size = new System.Drawing.Size(100, 20);
            this.numericUpDown20.TabIndex = 5;
            this.numericUpDown20.Value = new decimal(new int[] {
            10000,
            0,
            0,
            0});
            // 
            // button78
            // 
            this.button78.Location = new System.Drawing.Point(6, 96);
            this.button78.Name = "button78";
            this.button78.Size = new System.Drawing.Size(110, 23);
            this.button78.TabIndex = 6;
            this.button78.Text = "Back long";
            this.button78.UseVisualStyleBackColor = true;
            this.button78.Click += new System.EventHandler(this.button78_Click);
            // 
            // numericUpDown21
            // 
            this.numericUpDown21.Location = new System.Drawing.Point(120, 96);
            this.numericUpDown21.Maximum = new decimal(new int[] {
            10000000,
            0,
            0,
            0});
            this.numericUpDown21.Name = "numericUpDown21";
            this.numericUpDown21.Size = new System.Drawing.Size(100, 20);
            this.numericUpDown21.TabIndex = 7;
            this.numericUpDown21.Value = new decimal(new int[] {
            50000,
            0,
            0,
            0});
            // 
            // groupBox4
            // 
            this.groupBox4.Controls.Add(this.button62);
            this.groupBox4.Controls.Add(this.button50);
            this.groupBox4.Controls.Add(this.button17);
            this.groupBox4.Controls.Add(this.label103);
            this.groupBox4.Controls.Add(this.textBox28);
            this.groupBox4.Controls.Add(this.button7);
            this.groupBox4.Controls.Add(this.label104);
            this.groupBox4.Controls.Add(this.textBox9);
            this.groupBox4.Controls.Add(this.button14);
            this.groupBox4.Location = new System.Drawing.Point(3, 316);
            this.groupBox4.Name = "groupBox4";
            this.groupBox4.Size = new System.Drawing.Size(296, 126);
            this.groupBox4.TabIndex = 3;
            this.groupBox4.TabStop = false;
            this.groupBox4.Text = "Y stage";
            // 
            // button62
            // 
            this.button62.Location = new System.Drawing.Point(6, 18);
            this.button62.Name = "button62";
            this.button62.Size = new System.Drawing.Size(110, 23);
            this.button62.TabIndex = 0;
            this.button62.Text = "Move forward";
            this.button62.UseVisualStyleBackColor = true;
            this.button62.Click += new System.EventHandler(this.button62_Click);
            // 
            // button50
            // 
            this.button50.Location = new System.Drawing.Point(120, 18);
            this.button50.Name = "button50";
            this.button50.Size = new System.Drawing.Size(110, 23);
            this.button50.TabIndex = 1;
            this.button50.Text = "Move back";
            this.button50.UseVisualStyleBackColor = true;
            this.button50.Click += new System.EventHandler(this.button50_Click);
            // 
            // button17
            // 
            this.button17.Location = new System.Drawing.Point(6, 44);
            this.button17.Name = "button17";
            this.button17.Size = new System.Drawing.Size(226, 23);
            this.button17.TabIndex = 2;
            this.button17.Text = "Back and clear position";
            this.button17.UseVisualStyleBackColor = true;
            this.button17.Click += new System.EventHandler(this.button17_Click);
            // 
            // label103
            // 
            this.label103.Location = new System.Drawing.Point(6, 73);
            this.label103.Name = "label103";
            this.label103.Size = new System.Drawing.Size(60, 20);
            this.label103.TabIndex = 3;
            this.label103.Text = "Target Y";
            // 
            // textBox28
            // 
            this.textBox28.Location = new System.Drawing.Point(70, 70);
            this.textBox28.Name = "textBox28";
            this.textBox28.Size = new System.Drawing.Size(80, 20);
            this.textBox28.TabIndex = 4;
            this.textBox28.Text = "0";
            // 
            // button7
            // 
            this.button7.Location = new System.Drawing.Point(154, 70);
            this.button7.Name = "button7";
            this.button7.Size = new System.Drawing.Size(80, 23);
            this.button7.TabIndex = 5;
            this.button7.Text = "Move to";
            this.button7.UseVisualStyleBackColor = true;
            this.button7.Click += new System.EventHandler(this.button7_Click);
            // 
            // label104
            // 
            this.label104.Location = new System.Drawing.Point(6, 99);
            this.label104.Name = "label104";
            this.label104.Size = new System.Drawing.Size(60, 20);
            this.label104.TabIndex = 6;
            this.label104.Text = "Y position";
            // 
            // textBox9
            // 
            this.textBox9.Location = new System.Drawing.Point(70, 96);
            this.textBox9.Name = "textBox9";
            this.textBox9.ReadOnly = true;
            this.textBox9.Size = new System.Drawing.Size(110, 20);
            this.textBox9.TabIndex = 7;
            // 
            // groupBox5
            // 
            this.groupBox5.Controls.Add(this.label105);
            this.groupBox5.Controls.Add(this.textBox40);
            this.groupBox5.Controls.Add(this.button53);
            this.groupBox5.Controls.Add(this.label106);
            this.groupBox5.Controls.Add(this.textBox32);
            this.groupBox5.Controls.Add(this.button39);
            this.groupBox5.Controls.Add(this.label107);
            this.groupBox5.Controls.Add(this.textBox33);
            this.groupBox5.Controls.Add(this.button42);
            this.groupBox5.Controls.Add(this.label108);
            this.groupBox5.Controls.Add(this.textBox34);
            this.groupBox5.Controls.Add(this.button43);
            this.groupBox5.Controls.Add(this.btnLoadYParam);
            this.groupBox5.Location = new System.Drawing.Point(3, 446);
            this.groupBox5.Name = "groupBox5";
            this.groupBox5.Size = new System.Drawing.Size(296, 152);
            this.groupBox5.TabIndex = 4;
            this.groupBox5.TabStop = false;
            this.groupBox5.Text = "Y servo parameters";
            // 
            // label105
            // 
            this.label105.Location = new System.Drawing.Point(6, 21);
            this.label105.Name = "label105";
            this.label105.Size = new System.Drawing.Size(80, 20);
            this.label105.TabIndex = 0;
            this.label105.Text = "Speed";
            // 
            // textBox40
            // 
            this.textBox40.Location = new System.Drawing.Point(90, 18);
            this.textBox40.Name = "textBox40";
            this.textBox40.Size = new System.Drawing.Size(70, 20);
            this.textBox40.TabIndex = 1;
            this.textBox40.Text = "10";
            // 
            // button53
            // 
            this.button53.Location = new System.Drawing.Point(164, 18);
            this.button53.Name = "button53";
            this.button53.Size = new System.Drawing.Size(50, 23);
            this.button53.TabIndex = 2;
            this.button53.Text = "Set";
            this.button53.UseVisualStyleBackColor = true;
            this.button53.Click += new System.EventHandler(this.button53_Click);
            // 
            // label106
            // 
            this.label106.Location = new System.Drawing.Point(6, 47);
            this.label106.Name = "label106";
            this.label106.Size = new System.Drawing.Size(80, 20);
            this.label106.TabIndex = 3;
            this.label106.Text = "Speed freq.";
            // 
            // textBox32
            // 
            this.textBox32.Location = new System.Drawing.Point(90, 44);
            this.textBox32.Name = "textBox32";
            this.textBox32.Size = new System.Drawing.Size(70, 20);
            this.textBox32.TabIndex = 4;
            this.textBox32.Text = "100";
            // 
            // button39
            // 
            this.button39.Location = new System.Drawing.Point(164, 44);
            this.button39.Name = "button39";
            this.button39.Size = new System.Drawing.Size(50, 23);
            this.button39.TabIndex = 5;
            this.button39.Text = "Set";
            this.button39.UseVisualStyleBackColor = true;
            this.button39.Click += new System.EventHandler(this.button39_Click);
            // 
            // label107
            // 
            this.label107.Location = new System.Drawing.Point(6, 73);
            this.label107.Name = "label107";
            this.label107.Size = new System.Drawing.Size(80, 20);
            this.label107.TabIndex = 6;
            this.label107.Text = "Position freq.";
            // 
            // textBox33
            // 
            this.textBox33.Location = new System.Drawing.Point(90, 70);
            this.textBox33.Name = "textBox33";
            this.textBox33.Size = new System.Drawing.Size(70, 20);
            this.textBox33.TabIndex = 7;
            this.textBox33.Text = "100";
            // 
            // button42
            // 
            this.button42.Location = new System.Drawing.Point(164, 70);
            this.button42.Name = "button42";
            this.button42.Size = new System.Drawing.Size(50, 23);
            this.button42.TabIndex = 8;
            this.button42.Text = "Set";
            this.button42.UseVisualStyleBackColor = true;
            this.button42.Click += new System.EventHandler(this.button42_Click);
            // 
            // label108
            // 
            this.label108.Location = new System.Drawing.Point(6, 99);
            this.label108.Name = "label108";
            this.label108.Size = new System.Drawing.Size(80, 20);
            this.label108.TabIndex = 9;
            this.label108.Text = "Weight";
            // 
            // textBox34
            // 
            this.textBox34.Location = new System.Drawing.Point(90, 96);
            this.textBox34.Name = "textBox34";
            this.textBox34.Size = new System.Drawing.Size(70, 20);
            this.textBox34.TabIndex = 10;
            this.textBox34.Text = "5";
            // 
            // button43
            // 
            this.button43.Location = new System.Drawing.Point(164, 96);
            this.button43.Name = "button43";
            this.button43.Size = new System.Drawing.Size(50, 23);
            this.button43.TabIndex = 11;
            this.button43.Text = "Set";
            this.button43.UseVisualStyleBackColor = true;
            this.button43.Click += new System.EventHandler(this.button43_Click);
            // 
            // btnLoadYParam
            // 
            this.btnLoadYParam.Location = new System.Drawing.Point(6, 122);
            this.btnLoadYParam.Name = "btnLoadYParam";
            this.btnLoadYParam.Size = new System.Drawing.Size(150, 23);
            this.btnLoadYParam.TabIndex = 12;
            this.btnLoadYParam.Text = "Read Y parameters";
            this.btnLoadYParam.UseVisualStyleBackColor = true;
            this.btnLoadYParam.Click += new System.EventHandler(this.btnLoadYParam_Click);
            // 
            // groupBox6
            // 
            this.groupBox6.Controls.Add(this.button34);
            this.groupBox6.Controls.Add(this.numericUpDown26);
            this.groupBox6.Controls.Add(this.button33);
            this.groupBox6.Controls.Add(this.numericUpDown28);
            this.groupBox6.Controls.Add(this.button31);
            this.groupBox6.Controls.Add(this.numericUpDown29);
            this.groupBox6.Controls.Add(this.button30);
            this.groupBox6.Controls.Add(this.numericUpDown30);
            this.groupBox6.Location = new System.Drawing.Point(303, 4);
            this.groupBox6.Name = "groupBox6";
            this.groupBox6.Size = new System.Drawing.Size(296, 126);
            this.groupBox6.TabIndex = 5;
            this.groupBox6.TabStop = false;
            this.groupBox6.Text = "X stage steps (pulses)";
            // 
            // button34
            // 
            this.button34.Location = new System.Drawing.Point(6, 18);
            this.button34.Name = "button34";
            this.button34.Size = new System.Drawing.Size(110, 23);
            this.button34.TabIndex = 0;
            this.button34.Text = "Right long";
            this.button34.UseVisualStyleBackColor = true;
            this.button34.Click += new System.EventHandler(this.button34_Click);
            // 
            // numericUpDown26
            // 
            this.numericUpDown26.Location = new System.Drawing.Point(120, 18);
            this.numericUpDown26.Maximum = new decimal(new int[] {
            10000000,
            0,
            0,
            0});
            this.numericUpDown26.Name = "numericUpDown26";
            this.numericUpDown26.Size = new System.Drawing.Size(100, 20);
            this.numericUpDown26.TabIndex = 1;
            this.numericUpDown26.Value = new decimal(new int[] {
            50000,
            0,
            0,
            0});
            // 
            // button33
            // 
            this.button33.Location = new System.Drawing.Point(6, 44);
            this.button33.Name = "button33";
            this.button33.Size = new System.Drawing.Size(110, 23);
            this.button33.TabIndex = 2;
            this.button33.Text = "Right";
            this.button33.UseVisualStyleBackColor = true;
            this.button33.Click += new System.EventHandler(this.button33_Click);
            // 
            // numericUpDown28
            // 
            this.numericUpDown28.Location = new System.Drawing.Point(120, 44);
            this.numericUpDown28.Maximum = new decimal(new int[] {
            10000000,
            0,
            0,
            0});
            this.numericUpDown28.Name = "numericUpDown28";
            this.numericUpDown28.Size = new System.Drawing.Size(100, 20);
            this.numericUpDown28.TabIndex = 3;
            this.numericUpDown28.Value = new decimal(new int[] {
            10000,
            0,
            0,
            0});
            // 
            // button31
            // 
            this.button31.Location = new System.Drawing.Point(6, 70);
            this.button31.Name = "button31";
            this.button31.Size = new System.Drawing.Size(110, 23);
            this.button31.TabIndex = 4;
            this.button31.Text = "Left";
            this.button31.UseVisualStyleBackColor = true;
            this.button31.Click += new System.EventHandler(this.button31_Click);
            // 
            // numericUpDown29
            // 
            this.numericUpDown29.Location = new System.Drawing.Point(120, 70);
            this.numericUpDown29.Maximum = new decimal(new int[] {
            10000000,
            0,
            0,
            0});
            this.numericUpDown29.Name = "numericUpDown29";
            this.numericUpDown29.Size = new System.Drawing.Size(100, 20);
            this.numericUpDown29.TabIndex = 5;
            this.numericUpDown29.Value = new decimal(new int[] {
            10000,
            0,
            0,
            0});
            // 
            // button30
            // 
            this.button30.Location = new System.Drawing.Point(6, 96);
            this.button30.Name = "button30";
            this.button30.Size = new System.Drawing.Size(110, 23);
            this.button30.TabIndex = 6;
            this.button30.Text = "Left long";
            this.button30.UseVisualStyleBackColor = true;
            this.button30.Click += new System.EventHandler(this.button30_Click);
            // 
            // numericUpDown30
            // 
            this.numericUpDown30.Location = new System.Drawing.Point(120, 96);
            this.numericUpDown30.Maximum = new decimal(new int[] {
            10000000,
            0,
            0,
            0});
            this.numericUpDown30.Name = "numericUpDown30";
            this.numericUpDown30.Size = new System.Drawing.Size(100, 20);
            this.numericUpDown30.TabIndex = 7;
            this.numericUpDown30.Value = new decimal(new int[] {
            50000,
            0,
            0,
            0});
            // 
            // groupBox7
            // 
            this.groupBox7.Controls.Add(this.label109);
            this.groupBox7.Controls.Add(this.textBox45);
            this.groupBox7.Controls.Add(this.button47);
            this.groupBox7.Controls.Add(this.button61);
            this.groupBox7.Controls.Add(this.button60);
            this.groupBox7.Controls.Add(this.label110);
            this.groupBox7.Controls.Add(this.textBox46);
            this.groupBox7.Controls.Add(this.button13);
            this.groupBox7.Controls.Add(this.label111);
            this.groupBox7.Controls.Add(this.textBox14);
            this.groupBox7.Controls.Add(this.textBox15);
            this.groupBox7.Location = new System.Drawing.Point(303, 134);
            this.groupBox7.Name = "groupBox7";
            this.groupBox7.Size = new System.Drawing.Size(296, 152);
            this.groupBox7.TabIndex = 6;
            this.groupBox7.TabStop = false;
            this.groupBox7.Text = "X stage / lanes";
            // 
            // label109
            // 
            this.label109.Location = new System.Drawing.Point(6, 21);
            this.label109.Name = "label109";
            this.label109.Size = new System.Drawing.Size(70, 20);
            this.label109.TabIndex = 0;
            this.label109.Text = "X home";
            // 
            // textBox45
            // 
            this.textBox45.Location = new System.Drawing.Point(80, 18);
            this.textBox45.Name = "textBox45";
            this.textBox45.Size = new System.Drawing.Size(80, 20);
            this.textBox45.TabIndex = 1;
            this.textBox45.Text = "0";
            // 
            // button47
            // 
            this.button47.Location = new System.Drawing.Point(164, 18);
            this.button47.Name = "button47";
            this.button47.Size = new System.Drawing.Size(90, 23);
            this.button47.TabIndex = 2;
            this.button47.Text = "Set home";
            this.button47.UseVisualStyleBackColor = true;
            this.button47.Click += new System.EventHandler(this.button47_Click);
            // 
            // button61
            // 
            this.button61.Location = new System.Drawing.Point(6, 44);
            this.button61.Name = "button61";
            this.button61.Size = new System.Drawing.Size(110, 23);
            this.button61.TabIndex = 3;
            this.button61.Text = "Go home";
            this.button61.UseVisualStyleBackColor = true;
            this.button61.Click += new System.EventHandler(this.button61_Click);
            // 
            // button60
            // 
            this.button60.Location = new System.Drawing.Point(120, 44);
            this.button60.Name = "button60";
            this.button60.Size = new System.Drawing.Size(110, 23);
            this.button60.TabIndex = 4;
            this.button60.Text = "Next lane";
            this.button60.UseVisualStyleBackColor = true;
            this.button60.Click += new System.EventHandler(this.button60_Click);
            // 
            // label110
            // 
            this.label110.Location = new System.Drawing.Point(6, 73);
            this.label110.Name = "label110";
            this.label110.Size = new System.Drawing.Size(70, 20);
            this.label110.TabIndex = 5;
            this.label110.Text = "Lane width";
            // 
            // textBox46
            // 
            this.textBox46.Location = new System.Drawing.Point(80, 70);
            this.textBox46.Name = "textBox46";
            this.textBox46.Size = new System.Drawing.Size(80, 20);
            this.textBox46.TabIndex = 6;
            this.textBox46.Text = "10000";
            // 
            // button13
            // 
            this.button13.Location = new System.Drawing.Point(164, 70);
            this.button13.Name = "button13";
            this.button13.Size = new System.Drawing.Size(90, 23);
            this.button13.TabIndex = 7;
            this.button13.Text = "Set width";
            this.button13.UseVisualStyleBackColor = true;
            this.button13.Click += new System.EventHandler(this.button13_Click);
            // 
            // label111
            // 
            this.label111.Location = new System.Drawing.Point(6, 99);
            this.label111.Name = "label111";
            this.label111.Size = new System.Drawing.Size(70, 20);
            this.label111.TabIndex = 8;
            this.label111.Text = "X position";
            // 
            // textBox14
            // 
            this.textBox14.Location = new System.Drawing.Point(80, 96);
            this.textBox14.Name = "textBox14";
            this.textBox14.ReadOnly = true;
            this.textBox14.Size = new System.Drawing.Size(110, 20);
            this.textBox14.TabIndex = 9;
            // 
            // button14
            // 
            this.button14.Location = new System.Drawing.Point(183, 95);
            this.button14.Name = "button14";
            this.button14.Size = new System.Drawing.Size(110, 23);
            this.button14.TabIndex = 10;
            this.button14.Text = "Read position";
            this.button14.UseVisualStyleBackColor = true;
            this.button14.Click += new System.EventHandler(this.button14_Click);
            // 
            // textBox15
            // 
            this.textBox15.Location = new System.Drawing.Point(120, 122);
            this.textBox15.Name = "textBox15";
            this.textBox15.ReadOnly = true;
            this.textBox15.Size = new System.Drawing.Size(110, 20);
            this.textBox15.TabIndex = 11;
            // 
            // groupBox8
            // 
            this.groupBox8.Controls.Add(this.label112);
            this.groupBox8.Controls.Add(this.textBox48);
            this.groupBox8.Controls.Add(this.button10);
            this.groupBox8.Controls.Add(this.label113);
            this.groupBox8.Controls.Add(this.textBox29);
            this.groupBox8.Controls.Add(this.button36);
            this.groupBox8.Controls.Add(this.label114);
            this.groupBox8.Controls.Add(this.textBox30);
            this.groupBox8.Controls.Add(this.button37);
            this.groupBox8.Controls.Add(this.label115);
            this.groupBox8.Controls.Add(this.textBox31);
            this.groupBox8.Controls.Add(this.button38);
            this.groupBox8.Controls.Add(this.pictureBox10);
            this.groupBox8.Controls.Add(this.pictureBox11);
            this.groupBox8.Controls.Add(this.pictureBox12);
            this.groupBox8.Controls.Add(this.btnLoadXParam);
            this.groupBox8.Location = new System.Drawing.Point(303, 290);
            this.groupBox8.Name = "groupBox8";
            this.groupBox8.Size = new System.Drawing.Size(296, 152);
            this.groupBox8.TabIndex = 7;
            this.groupBox8.TabStop = false;
            this.groupBox8.Text = "X servo parameters";
            // 
            // label112
            // 
            this.label112.Location = new System.Drawing.Point(6, 21);
            this.label112.Name = "label112";
            this.label112.Size = new System.Drawing.Size(80, 20);
            this.label112.TabIndex = 0;
            this.label112.Text = "Speed";
            // 
            // textBox48
            // 
            this.textBox48.Location = new System.Drawing.Point(90, 18);
            this.textBox48.Name = "textBox48";
            this.textBox48.Size = new System.Drawing.Size(70, 20);
            this.textBox48.TabIndex = 1;
            this.textBox48.Text = "10";
            // 
            // button10
            // 
            this.button10.Location = new System.Drawing.Point(164, 18);
            this.button10.Name = "button10";
            this.button10.Size = new System.Drawing.Size(50, 23);
            this.button10.TabIndex = 2;
            this.button10.Text = "Set";
            this.button10.UseVisualStyleBackColor = true;
            this.button10.Click += new System.EventHandler(this.button10_Click);
            // 
            // label113
            // 
            this.label113.Location = new System.Drawing.Point(6, 47);
            this.label113.Name = "label113";
            this.label113.Size = new System.Drawing.Size(80, 20);
            this.label113.TabIndex = 3;
            this.label113.Text = "Speed freq.";
            // 
            // textBox29
            // 
            this.textBox29.Location = new System.Drawing.Point(90, 44);
            this.textBox29.Name = "textBox29";
            this.textBox29.Size = new System.Drawing.Size(70, 20);
            this.textBox29.TabIndex = 4;
            this.textBox29.Text = "100";
            // 
            // button36
            // 
            this.button36.Location = new System.Drawing.Point(164, 44);
            this.button36.Name = "button36";
            this.button36.Size = new System.Drawing.Size(50, 23);
            this.button36.TabIndex = 5;
            this.button36.Text = "Set";
            this.button36.UseVisualStyleBackColor = true;
            this.button36.Click += new System.EventHandler(this.button36_Click);
            // 
            // label114
            // 
            this.label114.Location = new System.Drawing.Point(6, 73);
            this.label114.Name = "label114";
            this.label114.Size = new System.Drawing.Size(80, 20);
            this.label114.TabIndex = 6;
            this.label114.Text = "Position freq.";
            // 
            // textBox30
            // 
            this.textBox30.Location = new System.Drawing.Point(90, 70);
            this.textBox30.Name = "textBox30";
            this.textBox30.Size = new System.Drawing.Size(70, 20);
            this.textBox30.TabIndex = 7;
            this.textBox30.Text = "100";
            // 
            // button37
            // 
            this.button37.Location = new System.Drawing.Point(164, 70);
            this.button37.Name = "button37";
            this.button37.Size = new System.Drawing.Size(50, 23);
            this.button37.TabIndex = 8;
            this.button37.Text = "Set";
            this.button37.UseVisualStyleBackColor = true;
            this.button37.Click += new System.EventHandler(this.button37_Click);
            // 
            // label115
            // 
            this.label115.Location = new System.Drawing.Point(6, 99);
            this.label115.Name = "label115";
            this.label115.Size = new System.Drawing.Size(80, 20);
            this.label115.TabIndex = 9;
            this.label115.Text = "Weight";
            // 
            // textBox31
            // 
            this.textBox31.Location = new System.Drawing.Point(90, 96);
            this.textBox31.Name = "textBox31";
            this.textBox31.Size = new System.Drawing.Size(70, 20);
            this.textBox31.TabIndex = 10;
            this.textBox31.Text = "5";
            // 
            // button38
            // 
            this.button38.Location = new System.Drawing.Point(164, 96);
            this.button38.Name = "button38";
            this.button38.Size = new System.Drawing.Size(50, 23);
            this.button38.TabIndex = 11;
            this.button38.Text = "Set";
            this.button38.UseVisualStyleBackColor = true;
            this.button38.Click += new System.EventHandler(this.button38_Click);
            // 
            // pictureBox10
            // 
            this.pictureBox10.BorderStyle = System.Windows.Forms.BorderStyle.FixedSingle;
            this.pictureBox10.Location = new System.Drawing.Point(218, 96);
            this.pictureBox10.Name = "pictureBox10";
            this.pictureBox10.Size = new System.Drawing.Size(30, 23);
            this.pictureBox10.TabIndex = 12;
            this.pictureBox10.TabStop = false;
            this.pictureBox10.Visible = false;
            // 
            // pictureBox11
            // 
            this.pictureBox11.BorderStyle = System.Windows.Forms.BorderStyle.FixedSingle;
            this.pictureBox11.Location = new System.Drawing.Point(218, 96);
            this.pictureBox11.Name = "pictureBox11";
            this.pictureBox11.Size = new System.Drawing.Size(30, 23);
            this.pictureBox11.TabIndex = 13;
            this.pictureBox11.TabStop = false;
            // 
            // pictureBox12
            // 
            this.pictureBox12.BorderStyle = System.Windows.Forms.BorderStyle.FixedSingle;
            this.pictureBox12.Location = new System.Drawing.Point(218, 96);
            this.pictureBox12.Name = "pictureBox12";
            this.pictureBox12.Size = new System.Drawing.Size(30, 23);
            this.pictureBox12.TabIndex = 14;
            this.pictureBox12.TabStop = false;
            this.pictureBox12.Visible = false;
            // 
            // btnLoadXParam
            // 
            this.btnLoadXParam.Location = new System.Drawing.Point(6, 122);
            this.btnLoadXParam.Name = "btnLoadXParam";
            this.btnLoadXParam.Size = new System.Drawing.Size(150, 23);
            this.btnLoadXParam.TabIndex = 15;
            this.btnLoadXParam.Text = "Read X parameters";
            this.btnLoadXParam.UseVisualStyleBackColor = true;
            this.btnLoadXParam.Click += new System.EventHandler(this.btnLoadXParam_Click);
            // 
            // tabPage2
            // 
            this.tabPage2.Controls.Add(this.tabControl2);
            this.tabPage2.Location = new System.Drawing.Point(4, 22);
            this.tabPage2.Name = "tabPage2";
            this.tabPage2.Padding = new System.Windows.Forms.Padding(3);
            this.tabPage2.Size = new System.Drawing.Size(612, 882);
            this.tabPage2.TabIndex = 1;
            this.tabPage2.Text = "Camera / Image";
            this.tabPage2.UseVisualStyleBackColor = true;
            // 
            // tabControl2
            // 
            this.tabControl2.Controls.Add(this.tabPage8);
            this.tabControl2.Controls.Add(this.tabPage9);
            this.tabControl2.Controls.Add(this.tabPage10);
            this.tabControl2.Dock = System.Windows.Forms.DockStyle.Fill;
            this.tabControl2.Location = new System.Drawing.Point(0, 0);
            this.tabControl2.Name = "tabControl2";
            this.tabControl2.SelectedIndex = 0;
            this.tabControl2.Size = new System.Drawing.Size(612, 880);
            this.tabControl2.TabIndex = 0;
            // 
            // tabPage8
            // 
            this.tabPage8.Controls.Add(this.groupBox9);
            this.tabPage8.Controls.Add(this.groupBox10);
            this.tabPage8.Controls.Add(this.groupBox11);
            this.tabPage8.Controls.Add(this.groupBox12);
            this.tabPage8.Controls.Add(this.groupBox14);
            this.tabPage8.Controls.Add(this.groupBox15);
            this.tabPage8.Controls.Add(this.groupBox16);
            this.tabPage8.Controls.Add(this.groupBox17);
            this.tabPage8.Location = new System.Drawing.Point(4, 22);
            this.tabPage8.Name = "tabPage8";
            this.tabPage8.Padding = new System.Windows.Forms.Padding(3);
            this.tabPage8.Size = new System.Drawing.Size(612, 882);
            this.tabPage8.TabIndex = 0;
            this.tabPage8.Text = "Camera";
            this.tabPage8.UseVisualStyleBackColor = true;
            // 
            // groupBox9
            // 
            this.groupBox9.Controls.Add(this.label116);
            this.groupBox9.Controls.Add(this.comboBox21);
            this.groupBox9.Location = new System.Drawing.Point(3, 4);
            this.groupBox9.Name = "groupBox9";
            this.groupBox9.Size = new System.Drawing.Size(296, 48);
            this.groupBox9.TabIndex = 0;
            this.groupBox9.TabStop = false;
            this.groupBox9.Text = "Camera model (presets)";
            // 
            // label116
            // 
            this.label116.Location = new System.Drawing.Point(6, 21);
            this.label116.Name = "label116";
            this.label116.Size = new System.Drawing.Size(50, 20);
            this.label116.TabIndex = 0;
            this.label116.Text = "Sensor";
            // 
            // comboBox21
            // 
            this.comboBox21.DropDownStyle = System.Windows.Forms.ComboBoxStyle.DropDownList;
            this.comboBox21.FormattingEnabled = true;
            this.comboBox21.Items.AddRange(new object[] {
            "8 x 8 mm, 1000 lines",
            "24.58 x 1.536 mm, 128 lines",
            "8.67 x 6.6 mm, 1024 lines",
            "49.16 x 1.536 mm, 128 lines",
            "8.67 x 6.6 mm, 1024 lines (2)"});
            this.comboBox21.Location = new System.Drawing.Point(60, 18);
            this.comboBox21.Name = "comboBox21";
            this.comboBox21.Size = new System.Drawing.Size(226, 21);
            this.comboBox21.TabIndex = 1;
            this.comboBox21.SelectedIndexChanged += new System.EventHandler(this.comboBox21_SelectedIndexChanged);
            // 
            // groupBox10
            // 
            this.groupBox10.Controls.Add(this.label117);
            this.groupBox10.Controls.Add(this.comboBox3);
            this.groupBox10.Controls.Add(this.trackBar3);
            this.groupBox10.Controls.Add(this.label118);
            this.groupBox10.Controls.Add(this.numericUpDown8);
            this.groupBox10.Controls.Add(this.label22);
            this.groupBox10.Location = new System.Drawing.Point(3, 56);
            this.groupBox10.Name = "groupBox10";
            this.groupBox10.Size = new System.Drawing.Size(296, 101);
            this.groupBox10.TabIndex = 1;
            this.groupBox10.TabStop = false;
            this.groupBox10.Text = "Binning / exposure";
            // 
            // label117
            // 
            this.label117.Location = new System.Drawing.Point(6, 21);
            this.label117.Name = "label117";
            this.label117.Size = new System.Drawing.Size(60, 20);
            this.label117.TabIndex = 0;
            this.label117.Text = "Binning";
            // 
            // comboBox3
            // 
            this.comboBox3.DropDownStyle = System.Windows.Forms.ComboBoxStyle.DropDownList;
            this.comboBox3.FormattingEnabled = true;
            this.comboBox3.Location = new System.Drawing.Point(70, 18);
            this.comboBox3.Name = "comboBox3";
            this.comboBox3.Size = new System.Drawing.Size(70, 21);
            this.comboBox3.TabIndex = 1;
            this.comboBox3.SelectedIndexChanged += new System.EventHandler(this.comboBox3_SelectedIndexChanged);
            // 
            // trackBar3
            // 
            this.trackBar3.AutoSize = false;
            this.trackBar3.Location = new System.Drawing.Point(144, 18);
            this.trackBar3.Maximum = 5;
            this.trackBar3.Name = "trackBar3";
            this.trackBar3.Size = new System.Drawing.Size(140, 24);
            this.trackBar3.TabIndex = 2;
            this.trackBar3.TickStyle = System.Windows.Forms.TickStyle.None;
            this.trackBar3.Scroll += new System.EventHandler(this.trackBar3_Scroll);
            // 
            // label118
            // 
            this.label118.Location = new System.Drawing.Point(6, 48);
            this.label118.Name = "label118";
            this.label118.Size = new System.Drawing.Size(90, 20);
            this.label118.TabIndex = 3;
            this.label118.Text = "Exposure (ms)";
            // 
            // numericUpDown8
            // 
            this.numericUpDown8.DecimalPlaces = 3;
            this.numericUpDown8.Location = new System.Drawing.Point(100, 45);
            this.numericUpDown8.Maximum = new decimal(new int[] {
            100000,
            0,
            0,
            0});
            this.numericUpDown8.Name = "numericUpDown8";
            this.numericUpDown8.Size = new System.Drawing.Size(100, 20);
            this.numericUpDown8.TabIndex = 4;
            this.numericUpDown8.Value = new decimal(new int[] {
            10,
            0,
            0,
            0});
            this.numericUpDown8.ValueChanged += new System.EventHandler(this.numericUpDown8_ValueChanged);
            // 
            // label22
            // 
            this.label22.Location = new System.Drawing.Point(6, 71);
            this.label22.Name = "label22";
            this.label22.Size = new System.Drawing.Size(280, 20);
            this.label22.TabIndex = 5;
            this.label22.Text = "Range(...)";
            // 
            // groupBox11
            // 
            this.groupBox11.Controls.Add(this.label119);
            this.groupBox11.Controls.Add(this.numericUpDown6);
            this.groupBox11.Controls.Add(this.textCurRate);
            this.groupBox11.Controls.Add(this.label120);
            this.groupBox11.Controls.Add(this.numericUpDown7);
            this.groupBox11.Controls.Add(this.label36);
            this.groupBox11.Location = new System.Drawing.Point(3, 161);
            this.groupBox11.Name = "groupBox11";
            this.groupBox11.Size = new System.Drawing.Size(296, 100);
            this.groupBox11.TabIndex = 2;
            this.groupBox11.TabStop = false;
            this.groupBox11.Text = "Line rate";
            // 
            // label119
            // 
            this.label119.Location = new System.Drawing.Point(6, 21);
            this.label119.Name = "label119";
            this.label119.Size = new System.Drawing.Size(130, 20);
            this.label119.TabIndex = 0;
            this.label119.Text = "Internal line rate (Hz)";
            // 
            // numericUpDown6
            // 
            this.numericUpDown6.Location = new System.Drawing.Point(140, 18);
            this.numericUpDown6.Maximum = new decimal(new int[] {
            1000000,
            0,
            0,
            0});
            this.numericUpDown6.Name = "numericUpDown6";
            this.numericUpDown6.Size = new System.Drawing.Size(80, 20);
            this.numericUpDown6.TabIndex = 1;
            this.numericUpDown6.Value = new decimal(new int[] {
            10000,
            0,
            0,
            0});
            this.numericUpDown6.ValueChanged += new System.EventHandler(this.numericUpDown6_ValueChanged);
            // 
            // textCurRate
            // 
            this.textCurRate.Location = new System.Drawing.Point(224, 18);
            this.textCurRate.Name = "textCurRate";
            this.textCurRate.ReadOnly = true;
            this.textCurRate.Size = new System.Drawing.Size(60, 20);
            this.textCurRate.TabIndex = 2;
            // 
            // label120
            // 
            this.label120.Location = new System.Drawing.Point(6, 47);
            this.label120.Name = "label120";
            this.label120.Size = new System.Drawing.Size(130, 20);
            this.label120.TabIndex = 3;
            this.label120.Text = "Line bundle height";
            // 
            // numericUpDown7
            // 
            this.numericUpDown7.Location = new System.Drawing.Point(140, 44);
            this.numericUpDown7.Maximum = new decimal(new int[] {
            4096,
            0,
            0,
            0});
            this.numericUpDown7.Minimum = new decimal(new int[] {
            1,
            0,
            0,
            0});
            this.numericUpDown7.Name = "numericUpDown7";
            this.numericUpDown7.Size = new System.Drawing.Size(80, 20);
            this.numericUpDown7.TabIndex = 4;
            this.numericUpDown7.Value = new decimal(new int[] {
            128,
            0,
            0,
            0});
            this.numericUpDown7.ValueChanged += new System.EventHandler(this.numericUpDown7_ValueChanged);
            // 
            // label36
            // 
            this.label36.Location = new System.Drawing.Point(6, 70);
            this.label36.Name = "label36";
            this.label36.Size = new System.Drawing.Size(280, 20);
            this.label36.TabIndex = 5;
            this.label36.Text = "Frame readout time=";
            // 
            // groupBox12
            // 
            this.groupBox12.Controls.Add(this.label15);
            this.groupBox12.Controls.Add(this.numericUpDown9);
            this.groupBox12.Controls.Add(this.trackBar2);
            this.groupBox12.Controls.Add(this.label14);
            this.groupBox12.Controls.Add(this.numericUpDown11);
            this.groupBox12.Controls.Add(this.trackBar4);
            this.groupBox12.Controls.Add(this.chkGainRGB);
            this.groupBox12.Controls.Add(this.groupBox13);
            this.groupBox12.Location = new System.Drawing.Point(3, 265);
            this.groupBox12.Name = "groupBox12";
            this.groupBox12.Size = new System.Drawing.Size(296, 153);
            this.groupBox12.TabIndex = 3;
            this.groupBox12.TabStop = false;
            this.groupBox12.Text = "Sensitivity / gain";
            // 
            // label15
            // 
            this.label15.Location = new System.Drawing.Point(6, 18);
            this.label15.Name = "label15";
            this.label15.Size = new System.Drawing.Size(70, 20);
            this.label15.TabIndex = 0;
            this.label15.Text = "Sensitivity";
            // 
            // numericUpDown9
            // 
            this.numericUpDown9.Location = new System.Drawing.Point(80, 18);
            this.numericUpDown9.Maximum = new decimal(new int[] {
            255,
            0,
            0,
            0});
            this.numericUpDown9.Name = "numericUpDown9";
            this.numericUpDown9.Size = new System.Drawing.Size(60, 20);
            this.numericUpDown9.TabIndex = 1;
            this.numericUpDown9.ValueChanged += new System.EventHandler(this.numericUpDown9_ValueChanged);
            // 
            // trackBar2
            // 
            this.trackBar2.AutoSize = false;
            this.trackBar2.Location = new System.Drawing.Point(144, 18);
            this.trackBar2.Maximum = 255;
            this.trackBar2.Name = "trackBar2";
            this.trackBar2.Size = new System.Drawing.Size(140, 24);
            this.trackBar2.TabIndex = 2;
            this.trackBar2.TickStyle = System.Windows.Forms.TickStyle.None;
            this.trackBar2.Scroll += new System.EventHandler(this.trackBar2_Scroll);
            // 
            // label14
            // 
            this.label14.Location = new System.Drawing.Point(6, 45);
            this.label14.Name = "label14";
            this.label14.Size = new System.Drawing.Size(70, 20);
            this.label14.TabIndex = 3;
            this.label14.Text = "Gain";
            // 
            // numericUpDown11
            // 
            this.numericUpDown11.Location = new System.Drawing.Point(80, 45);
            this.numericUpDown11.Maximum = new decimal(new int[] {
            255,
            0,
            0,
            0});
            this.numericUpDown11.Name = "numericUpDown11";
            this.numericUpDown11.Size = new System.Drawing.Size(60, 20);
            this.numericUpDown11.TabIndex = 4;
            this.numericUpDown11.ValueChanged += new System.EventHandler(this.numericUpDown11_ValueChanged);
            // 
            // trackBar4
            // 
            this.trackBar4.AutoSize = false;
            this.trackBar4.Location = new System.Drawing.Point(144, 45);
            this.trackBar4.Maximum = 255;
            this.trackBar4.Name = "trackBar4";
            this.trackBar4.Size = new System.Drawing.Size(140, 24);
            this.trackBar4.TabIndex = 5;
            this.trackBar4.TickStyle = System.Windows.Forms.TickStyle.None;
            this.trackBar4.Scroll += new System.EventHandler(this.trackBar4_Scroll);
            // 
            // chkGainRGB
            // 
            this.chkGainRGB.Location = new System.Drawing.Point(6, 72);
            this.chkGainRGB.Name = "chkGainRGB";
            this.chkGainRGB.Size = new System.Drawing.Size(200, 23);
            this.chkGainRGB.TabIndex = 6;
            this.chkGainRGB.Text = "Same gain for R, G and B";
            this.chkGainRGB.UseVisualStyleBackColor = true;
            this.chkGainRGB.CheckedChanged += new System.EventHandler(this.chkGainRGB_CheckedChanged);
            // 
            // groupBox13
            // 
            this.groupBox13.Controls.Add(this.radioGainR);
            this.groupBox13.Controls.Add(this.radioGainG);
            this.groupBox13.Controls.Add(this.radioGainB);
            this.groupBox13.Location = new System.Drawing.Point(6, 98);
            this.groupBox13.Name = "groupBox13";
            this.groupBox13.Size = new System.Drawing.Size(276, 48);
            this.groupBox13.TabIndex = 7;
            this.groupBox13.TabStop = false;
            this.groupBox13.Text = "Gain channel";
            // 
            // radioGainR
            // 
            this.radioGainR.Location = new System.Drawing.Point(6, 18);
            this.radioGainR.Name = "radioGainR";
            this.radioGainR.Size = new System.Drawing.Size(50, 23);
            this.radioGainR.TabIndex = 0;
            this.radioGainR.Text = "R";
            this.radioGainR.UseVisualStyleBackColor = true;
            this.radioGainR.CheckedChanged += new System.EventHandler(this.radioGainR_CheckedChanged);
            // 
            // radioGainG
            // 
            this.radioGainG.Location = new System.Drawing.Point(60, 18);
            this.radioGainG.Name = "radioGainG";
            this.radioGainG.Size = new System.Drawing.Size(50, 23);
            this.radioGainG.TabIndex = 1;
            this.radioGainG.Text = "G";
            this.radioGainG.UseVisualStyleBackColor = true;
            this.radioGainG.CheckedChanged += new System.EventHandler(this.radioGainG_CheckedChanged);
            // 
            // radioGainB
            // 
            this.radioGainB.Location = new System.Drawing.Point(114, 18);
            this.radioGainB.Name = "radioGainB";
            this.radioGainB.Size = new System.Drawing.Size(50, 23);
            this.radioGainB.TabIndex = 2;
            this.radioGainB.Text = "B";
            this.radioGainB.UseVisualStyleBackColor = true;
            this.radioGainB.CheckedChanged += new System.EventHandler(this.radioGainB_CheckedChanged);
            // 
            // groupBox14
            // 
            this.groupBox14.Controls.Add(this.labelColor);
            this.groupBox14.Controls.Add(this.cmbColor);
            this.groupBox14.Controls.Add(this.label121);
            this.groupBox14.Controls.Add(this.cmbWhite);
            this.groupBox14.Controls.Add(this.label122);
            this.groupBox14.Controls.Add(this.cmbWhiteUser);
            this.groupBox14.Location = new System.Drawing.Point(3, 422);
            this.groupBox14.Name = "groupBox14";
            this.groupBox14.Size = new System.Drawing.Size(296, 100);
            this.groupBox14.TabIndex = 4;
            this.groupBox14.TabStop = false;
            this.groupBox14.Text = "Colour / white balance";
            // 
            // labelColor
            // 
            this.labelColor.Location = new System.Drawing.Point(6, 18);
            this.labelColor.Name = "labelColor";
            this.labelColor.Size = new System.Drawing.Size(90, 20);
            this.labelColor.TabIndex = 0;
            this.labelColor.Text = "Colour";
            this.labelColor.Visible = false;
            // 
            // cmbColor
            // 
            this.cmbColor.DropDownStyle = System.Windows.Forms.ComboBoxStyle.DropDownList;
            this.cmbColor.FormattingEnabled = true;
            this.cmbColor.Items.AddRange(new object[] {
            "Mono",
            "Colour"});
            this.cmbColor.Location = new System.Drawing.Point(100, 18);
            this.cmbColor.Name = "cmbColor";
            this.cmbColor.Size = new System.Drawing.Size(120, 21);
            this.cmbColor.TabIndex = 1;
            this.cmbColor.Visible = false;
            // 
            // label121
            // 
            this.label121.Location = new System.Drawing.Point(6, 47);
            this.label121.Name = "label121";
            this.label121.Size = new System.Drawing.Size(90, 20);
            this.label121.TabIndex = 2;
            this.label121.Text = "White balance";
            // 
            // cmbWhite
            // 
            this.cmbWhite.DropDownStyle = System.Windows.Forms.ComboBoxStyle.DropDownList;
            this.cmbWhite.FormattingEnabled = true;
            this.cmbWhite.Location = new System.Drawing.Point(100, 44);
            this.cmbWhite.Name = "cmbWhite";
            this.cmbWhite.Size = new System.Drawing.Size(150, 21);
            this.cmbWhite.TabIndex = 3;
            this.cmbWhite.SelectedIndexChanged += new System.EventHandler(this.cmbWhite_SelectedIndexChanged);
            // 
            // label122
            // 
            this.label122.Location = new System.Drawing.Point(6, 73);
            this.label122.Name = "label122";
            this.label122.Size = new System.Drawing.Size(90, 20);
            this.label122.TabIndex = 4;
            this.label122.Text = "WB user preset";
            // 
            // cmbWhiteUser
            // 
            this.cmbWhiteUser.DropDownStyle = System.Windows.Forms.ComboBoxStyle.DropDownList;
            this.cmbWhiteUser.FormattingEnabled = true;
            this.cmbWhiteUser.Location = new System.Drawing.Point(100, 70);
            this.cmbWhiteUser.Name = "cmbWhiteUser";
            this.cmbWhiteUser.Size = new System.Drawing.Size(100, 21);
            this.cmbWhiteUser.TabIndex = 5;
            this.cmbWhiteUser.SelectedIndexChanged += new System.EventHandler(this.cmbWhiteUser_SelectedIndexChanged);
            // 
            // groupBox15
            // 
            this.groupBox15.Controls.Add(this.label123);
            this.groupBox15.Controls.Add(this.comboBox2);
            this.groupBox15.Controls.Add(this.label124);
            this.groupBox15.Controls.Add(this.comboBox4);
            this.groupBox15.Controls.Add(this.label125);
            this.groupBox15.Controls.Add(this.cmbTrigMode);
            this.groupBox15.Controls.Add(this.label126);
            this.groupBox15.Controls.Add(this.comboBox6);
            this.groupBox15.Controls.Add(this.label127);
            this.groupBox15.Controls.Add(this.comboBox9);
            this.groupBox15.Controls.Add(this.label128);
            this.groupBox15.Controls.Add(this.comboBox22);
            this.groupBox15.Controls.Add(this.label129);
            this.groupBox15.Controls.Add(this.cmbScanSpeed);
            this.groupBox15.Controls.Add(this.label130);
            this.groupBox15.Controls.Add(this.comboBox5);
            this.groupBox15.Location = new System.Drawing.Point(303, 4);
            this.groupBox15.Name = "groupBox15";
            this.groupBox15.Size = new System.Drawing.Size(296, 230);
            this.groupBox15.TabIndex = 5;
            this.groupBox15.TabStop = false;
            this.groupBox15.Text = "Trigger / readout";
            // 
            // label123
            // 
            this.label123.Location = new System.Drawing.Point(6, 21);
            this.label123.Name = "label123";
            this.label123.Size = new System.Drawing.Size(100, 20);
            this.label123.TabIndex = 0;
            this.label123.Text = "Trigger source";
            // 
            // comboBox2
            // 
            this.comboBox2.DropDownStyle = System.Windows.Forms.ComboBoxStyle.DropDownList;
            this.comboBox2.FormattingEnabled = true;
            this.comboBox2.Location = new System.Drawing.Point(110, 18);
            this.comboBox2.Name = "comboBox2";
            this.comboBox2.Size = new System.Drawing.Size(176, 21);
            this.comboBox2.TabIndex = 1;
            this.comboBox2.SelectedIndexChanged += new System.EventHandler(this.comboBox2_SelectedIndexChanged);
            // 
            // label124
            // 
            this.label124.Location = new System.Drawing.Point(6, 47);
            this.label124.Name = "label124";
            this.label124.Size = new System.Drawing.Size(100, 20);
            this.label124.TabIndex = 2;
            this.label124.Text = "Trigger polarity";
            // 
            // comboBox4
            // 
            this.comboBox4.DropDownStyle = System.Windows.Forms.ComboBoxStyle.DropDownList;
            this.comboBox4.FormattingEnabled = true;
            this.comboBox4.Location = new System.Drawing.Point(110, 44);
            this.comboBox4.Name = "comboBox4";
            this.comboBox4.Size = new System.Drawing.Size(176, 21);
            this.comboBox4.TabIndex = 3;
            this.comboBox4.SelectedIndexChanged += new System.EventHandler(this.comboBox4_SelectedIndexChanged);
            // 
            // label125
            // 
            this.label125.Location = new System.Drawing.Point(6, 73);
            this.label125.Name = "label125";
            this.label125.Size = new System.Drawing.Size(100, 20);
            this.label125.TabIndex = 4;
            this.label125.Text = "Trigger mode";
            // 
            // cmbTrigMode
            // 
            this.cmbTrigMode.DropDownStyle = System.Windows.Forms.ComboBoxStyle.DropDownList;
            this.cmbTrigMode.FormattingEnabled = true;
            this.cmbTrigMode.Location = new System.Drawing.Point(110, 70);
            this.cmbTrigMode.Name = "cmbTrigMode";
            this.cmbTrigMode.Size = new System.Drawing.Size(176, 21);
            this.cmbTrigMode.TabIndex = 5;
            this.cmbTrigMode.SelectedIndexChanged += new System.EventHandler(this.cmbTrigMode_SelectedIndexChanged);
            // 
            // label126
            // 
            this.label126.Location = new System.Drawing.Point(6, 99);
            this.label126.Name = "label126";
            this.label126.Size = new System.Drawing.Size(100, 20);
            this.label126.TabIndex = 6;
            this.label126.Text = "Sensor mode";
            // 
            // comboBox6
            // 
            this.comboBox6.DropDownStyle = System.Windows.Forms.ComboBoxStyle.DropDownList;
            this.comboBox6.FormattingEnabled = true;
            this.comboBox6.Location = new System.Drawing.Point(110, 96);
            this.comboBox6.Name = "comboBox6";
            this.comboBox6.Size = new System.Drawing.Size(176, 21);
            this.comboBox6.TabIndex = 7;
            this.comboBox6.SelectedIndexChanged += new System.EventHandler(this.comboBox6_SelectedIndexChanged);
            // 
            // label127
            // 
            this.label127.Location = new System.Drawing.Point(6, 125);
            this.label127.Name = "label127";
            this.label127.Size = new System.Drawing.Size(100, 20);
            this.label127.TabIndex = 8;
            this.label127.Text = "Readout direction";
            // 
            // comboBox9
            // 
            this.comboBox9.DropDownStyle = System.Windows.Forms.ComboBoxStyle.DropDownList;
            this.comboBox9.FormattingEnabled = true;
            this.comboBox9.Location = new System.Drawing.Point(110, 122);
            this.comboBox9.Name = "comboBox9";
            this.comboBox9.Size = new System.Drawing.Size(176, 21);
            this.comboBox9.TabIndex = 9;
            this.comboBox9.SelectedIndexChanged += new System.EventHandler(this.comboBox9_SelectedIndexChanged);
            // 
            // label128
            // 
            this.label128.Location = new System.Drawing.Point(6, 151);
            this.label128.Name = "label128";
            this.label128.Size = new System.Drawing.Size(100, 20);
            this.label128.TabIndex = 10;
            this.label128.Text = "Capture mode";
            // 
            // comboBox22
            // 
            this.comboBox22.DropDownStyle = System.Windows.Forms.ComboBoxStyle.DropDownList;
            this.comboBox22.FormattingEnabled = true;
            this.comboBox22.Location = new System.Drawing.Point(110, 148);
            this.comboBox22.Name = "comboBox22";
            this.comboBox22.Size = new System.Drawing.Size(176, 21);
            this.comboBox22.TabIndex = 11;
            this.comboBox22.SelectedIndexChanged += new System.EventHandler(this.comboBox22_SelectedIndexChanged);
            // 
            // label129
            // 
            this.label129.Location = new System.Drawing.Point(6, 177);
            this.label129.Name = "label129";
            this.label129.Size = new System.Drawing.Size(100, 20);
            this.label129.TabIndex = 12;
            this.label129.Text = "Readout speed";
            // 
            // cmbScanSpeed
            // 
            this.cmbScanSpeed.DropDownStyle = System.Windows.Forms.ComboBoxStyle.DropDownList;
            this.cmbScanSpeed.FormattingEnabled = true;
            this.cmbScanSpeed.Location = new System.Drawing.Point(110, 174);
            this.cmbScanSpeed.Name = "cmbScanSpeed";
            this.cmbScanSpeed.Size = new System.Drawing.Size(176, 21);
            this.cmbScanSpeed.TabIndex = 13;
            this.cmbScanSpeed.SelectedIndexChanged += new System.EventHandler(this.cmbScanSpeed_SelectedIndexChanged);
            // 
            // label130
            // 
            this.label130.Location = new System.Drawing.Point(6, 203);
            this.label130.Name = "label130";
            this.label130.Size = new System.Drawing.Size(100, 20);
            this.label130.TabIndex = 14;
            this.label130.Text = "Output bits";
            // 
            // comboBox5
            // 
            this.comboBox5.DropDownStyle = System.Windows.Forms.ComboBoxStyle.DropDownList;
            this.comboBox5.FormattingEnabled = true;
            this.comboBox5.Location = new System.Drawing.Point(110, 200);
            this.comboBox5.Name = "comboBox5";
            this.comboBox5.Size = new System.Drawing.Size(176, 21);
            this.comboBox5.TabIndex = 15;
            this.comboBox5.SelectedIndexChanged += new System.EventHandler(this.comboBox5_SelectedIndexChanged);
            // 
            // groupBox16
            // 
            this.groupBox16.Controls.Add(this.checkBox3);
            this.groupBox16.Controls.Add(this.label131);
            this.groupBox16.Controls.Add(this.comboBox10);
            this.groupBox16.Controls.Add(this.button41);
            this.groupBox16.Controls.Add(this.label132);
            this.groupBox16.Controls.Add(this.comboBox11);
            this.groupBox16.Location = new System.Drawing.Point(303, 238);
            this.groupBox16.Name = "groupBox16";
            this.groupBox16.Size = new System.Drawing.Size(296, 74);
            this.groupBox16.TabIndex = 6;
            this.groupBox16.TabStop = false;
            this.groupBox16.Text = "Shading correction in the camera";
            // 
            // checkBox3
            // 
            this.checkBox3.Location = new System.Drawing.Point(6, 18);
            this.checkBox3.Name = "checkBox3";
            this.checkBox3.Size = new System.Drawing.Size(160, 23);
            this.checkBox3.TabIndex = 0;
            this.checkBox3.Text = "Shading correction on";
            this.checkBox3.UseVisualStyleBackColor = true;
            this.checkBox3.CheckedChanged += new System.EventHandler(this.checkBox3_CheckedChanged);
            // 
            // label131
            // 
            this.label131.Location = new System.Drawing.Point(170, 21);
            this.label131.Name = "label131";
            this.label131.Size = new System.Drawing.Size(50, 20);
            this.label131.TabIndex = 1;
            this.label131.Text = "Memory";
            // 
            // comboBox10
            // 
            this.comboBox10.DropDownStyle = System.Windows.Forms.ComboBoxStyle.DropDownList;
            this.comboBox10.FormattingEnabled = true;
            this.comboBox10.Location = new System.Drawing.Point(224, 18);
            this.comboBox10.Name = "comboBox10";
            this.comboBox10.Size = new System.Drawing.Size(60, 21);
            this.comboBox10.TabIndex = 2;
            // 
            // button41
            // 
            this.button41.Location = new System.Drawing.Point(6, 44);
            this.button41.Name = "button41";
            this.button41.Size = new System.Drawing.Size(160, 23);
            this.button41.TabIndex = 3;
            this.button41.Text = "Store shading data";
            this.button41.UseVisualStyleBackColor = true;
            this.button41.Click += new System.EventHandler(this.button41_Click);
            // 
            // label132
            // 
            this.label132.Location = new System.Drawing.Point(170, 47);
            this.label132.Name = "label132";
            this.label132.Size = new System.Drawing.Size(50, 20);
            this.label132.TabIndex = 4;
            this.label132.Text = "Memory";
            // 
            // comboBox11
            // 
            this.comboBox11.DropDownStyle = System.Windows.Forms.ComboBoxStyle.DropDownList;
            this.comboBox11.FormattingEnabled = true;
            this.comboBox11.Location = new System.Drawing.Point(224, 44);
            this.comboBox11.Name = "comboBox11";
            this.comboBox11.Size = new System.Drawing.Size(60, 21);
            this.comboBox11.TabIndex = 5;
            // 
            // groupBox17
            // 
            this.groupBox17.Controls.Add(this.chkSubtract);
            this.groupBox17.Controls.Add(this.label133);
            this.groupBox17.Controls.Add(this.cmbSubtract);
            this.groupBox17.Controls.Add(this.btnSetSubtract);
            this.groupBox17.Controls.Add(this.label134);
            this.groupBox17.Controls.Add(this.cmbSetSubtract);
            this.groupBox17.Location = new System.Drawing.Point(303, 316);
            this.groupBox17.Name = "groupBox17";
            this.groupBox17.Size = new System.Drawing.Size(296, 74);
            this.groupBox17.TabIndex = 7;
            this.groupBox17.TabStop = false;
            this.groupBox17.Text = "Background subtraction in the camera";
            // 
            // chkSubtract
            // 
            this.chkSubtract.Location = new System.Drawing.Point(6, 18);
            this.chkSubtract.Name = "chkSubtract";
            this.chkSubtract.Size = new System.Drawing.Size(160, 23);
            this.chkSubtract.TabIndex = 0;
            this.chkSubtract.Text = "Subtraction on";
            this.chkSubtract.UseVisualStyleBackColor = true;
            this.chkSubtract.CheckedChanged += new System.EventHandler(this.chkSubtract_CheckedChanged);
            // 
            // label133
            // 
            this.label133.Location = new System.Drawing.Point(170, 21);
            this.label133.Name = "label133";
            this.label133.Size = new System.Drawing.Size(50, 20);
            this.label133.TabIndex = 1;
            this.label133.Text = "Memory";
            // 
            // cmbSubtract
            // 
            this.cmbSubtract.DropDownStyle = System.Windows.Forms.ComboBoxStyle.DropDownList;
            this.cmbSubtract.FormattingEnabled = true;
            this.cmbSubtract.Location = new System.Drawing.Point(224, 18);
            this.cmbSubtract.Name = "cmbSubtract";
            this.cmbSubtract.Size = new System.Drawing.Size(60, 21);
            this.cmbSubtract.TabIndex = 2;
            // 
            // btnSetSubtract
            // 
            this.btnSetSubtract.Location = new System.Drawing.Point(6, 44);
            this.btnSetSubtract.Name = "btnSetSubtract";
            this.btnSetSubtract.Size = new System.Drawing.Size(160, 23);
            this.btnSetSubtract.TabIndex = 3;
            this.btnSetSubtract.Text = "Store subtract image";
            this.btnSetSubtract.UseVisualStyleBackColor = true;
            this.btnSetSubtract.Click += new System.EventHandler(this.btnSetSubtract_Click);
            // 
            // label134
            // 
            this.label134.Location = new System.Drawing.Point(170, 47);
            this.label134.Name = "label134";
            this.label134.Size = new System.Drawing.Size(50, 20);
            this.label134.TabIndex = 4;
            this.label134.Text = "Memory";
            // 
            // cmbSetSubtract
            // 
            this.cmbSetSubtract.DropDownStyle = System.Windows.Forms.ComboBoxStyle.DropDownList;
            this.cmbSetSubtract.FormattingEnabled = true;
            this.cmbSetSubtract.Location = new System.Drawing.Point(224, 44);
            this.cmbSetSubtract.Name = "cmbSetSubtract";
            this.cmbSetSubtract.Size = new System.Drawing.Size(60, 21);
            this.cmbSetSubtract.TabIndex = 5;
            // 
            // tabPage9
            // 
            this.tabPage9.Controls.Add(this.groupBox18);
            this.tabPage9.Controls.Add(this.groupBox19);
            this.tabPage9.Controls.Add(this.groupBox20);
            this.tabPage9.Controls.Add(this.groupBox21);
            this.tabPage9.Controls.Add(this.groupBox22);
            this.tabPage9.Controls.Add(this.groupBox23);
            this.tabPage9.Location = new System.Drawing.Point(4, 22);
            this.tabPage9.Name = "tabPage9";
            this.tabPage9.Padding = new System.Windows.Forms.Padding(3);
            this.tabPage9.Size = new System.Drawing.Size(612, 882);
            this.tabPage9.TabIndex = 1;
            this.tabPage9.Text = "Live / Image";
            this.tabPage9.UseVisualStyleBackColor = true;
            // 
            // groupBox18
            // 
            this.groupBox18.Controls.Add(this.checkBox2);
            this.groupBox18.Controls.Add(this.chkRoll);
            this.groupBox18.Controls.Add(this.label135);
            this.groupBox18.Controls.Add(this.nUpDownRoll);
            this.groupBox18.Controls.Add(this.checkBox7);
            this.groupBox18.Controls.Add(this.chkHistogram);
            this.groupBox18.Controls.Add(this.chkVLine);
            this.groupBox18.Controls.Add(this.btnLineColor);
            this.groupBox18.Controls.Add(this.label136);
            this.groupBox18.Controls.Add(this.comboBox12);
            this.groupBox18.Controls.Add(this.label137);
            this.groupBox18.Controls.Add(this.comboBox15);
            this.groupBox18.Controls.Add(this.button52);
            this.groupBox18.Controls.Add(this.button64);
            this.groupBox18.Controls.Add(this.button68);
            this.groupBox18.Controls.Add(this.label138);
            this.groupBox18.Controls.Add(this.cmbProfile);
            this.groupBox18.Controls.Add(this.btnColor);
            this.groupBox18.Location = new System.Drawing.Point(3, 4);
            this.groupBox18.Name = "groupBox18";
            this.groupBox18.Size = new System.Drawing.Size(296, 204);
            this.groupBox18.TabIndex = 0;
            this.groupBox18.TabStop = false;
            this.groupBox18.Text = "Live image";
            // 
            // checkBox2
            // 
            this.checkBox2.Appearance = System.Windows.Forms.Appearance.Button;
            this.checkBox2.Location = new System.Drawing.Point(6, 18);
            this.checkBox2.Name = "checkBox2";
            this.checkBox2.Size = new System.Drawing.Size(84, 23);
            this.checkBox2.TabIndex = 0;
            this.checkBox2.Text = "Start Live";
            this.checkBox2.TextAlign = System.Drawing.ContentAlignment.MiddleCenter;
            this.checkBox2.UseVisualStyleBackColor = true;
            this.checkBox2.CheckedChanged += new System.EventHandler(this.checkBox2_CheckedChanged);
            // 
            // chkRoll
            // 
            this.chkRoll.Appearance = System.Windows.Forms.Appearance.Button;
            this.chkRoll.Location = new System.Drawing.Point(94, 18);
            this.chkRoll.Name = "chkRoll";
            this.chkRoll.Size = new System.Drawing.Size(96, 23);
            this.chkRoll.TabIndex = 1;
            this.chkRoll.Text = " Rolling Live";
            this.chkRoll.TextAlign = System.Drawing.ContentAlignment.MiddleCenter;
            this.chkRoll.UseVisualStyleBackColor = true;
            this.chkRoll.CheckedChanged += new System.EventHandler(this.chkRoll_CheckedChanged);
            // 
            // label135
            // 
            this.label135.Location = new System.Drawing.Point(194, 21);
            this.label135.Name = "label135";
            this.label135.Size = new System.Drawing.Size(44, 20);
            this.label135.TabIndex = 2;
            this.label135.Text = "Frames";
            // 
            // nUpDownRoll
            // 
            this.nUpDownRoll.Location = new System.Drawing.Point(242, 18);
            this.nUpDownRoll.Maximum = new decimal(new int[] {
            1000,
            0,
            0,
            0});
            this.nUpDownRoll.Minimum = new decimal(new int[] {
            1,
            0,
            0,
            0});
            this.nUpDownRoll.Name = "nUpDownRoll";
            this.nUpDownRoll.Size = new System.Drawing.Size(46, 20);
            this.nUpDownRoll.TabIndex = 3;
            this.nUpDownRoll.Value = new decimal(new int[] {
            10,
            0,
            0,
            0});
            // 
            // checkBox7
            // 
            this.checkBox7.Location = new System.Drawing.Point(6, 44);
            this.checkBox7.Name = "checkBox7";
            this.checkBox7.Size = new System.Drawing.Size(130, 23);
            this.checkBox7.TabIndex = 4;
            this.checkBox7.Text = "Auto enhance";
            this.checkBox7.UseVisualStyleBackColor = true;
            this.checkBox7.CheckedChanged += new System.EventHandler(this.checkBox7_CheckedChanged);
            // 
            // chkHistogram
            // 
            this.chkHistogram.Location = new System.Drawing.Point(140, 44);
            this.chkHistogram.Name = "chkHistogram";
            this.chkHistogram.Size = new System.Drawing.Size(130, 23);
            this.chkHistogram.TabIndex = 5;
            this.chkHistogram.Text = "Show histogram";
            this.chkHistogram.UseVisualStyleBackColor = true;
            this.chkHistogram.CheckedChanged += new System.EventHandler(this.chkHistogram_CheckedChanged);
            // 
            // chkVLine
            // 
            this.chkVLine.Location = new System.Drawing.Point(6, 70);
            this.chkVLine.Name = "chkVLine";
            this.chkVLine.Size = new System.Drawing.Size(130, 23);
            this.chkVLine.TabIndex = 6;
            this.chkVLine.Text = "Vertical line";
            this.chkVLine.UseVisualStyleBackColor = true;
            // 
            // btnLineColor
            // 
            this.btnLineColor.Location = new System.Drawing.Point(140, 70);
            this.btnLineColor.Name = "btnLineColor";
            this.btnLineColor.Size = new System.Drawing.Size(110, 23);
            this.btnLineColor.TabIndex = 7;
            this.btnLineColor.Text = "Line colour...";
            this.btnLineColor.UseVisualStyleBackColor = true;
            this.btnLineColor.Click += new System.EventHandler(this.btnLineColor_Click);
            // 
            // label136
            // 
            this.label136.Location = new System.Drawing.Point(6, 99);
            this.label136.Name = "label136";
            this.label136.Size = new System.Drawing.Size(130, 20);
            this.label136.TabIndex = 8;
            this.label136.Text = "Live view size mode";
            // 
            // comboBox12
            // 
            this.comboBox12.DropDownStyle = System.Windows.Forms.ComboBoxStyle.DropDownList;
            this.comboBox12.FormattingEnabled = true;
            this.comboBox12.Items.AddRange(new object[] {
            "Normal",
            "StretchImage",
            "CenterImage",
            "Zoom"});
            this.comboBox12.Location = new System.Drawing.Point(140, 96);
            this.comboBox12.Name = "comboBox12";
            this.comboBox12.Size = new System.Drawing.Size(130, 21);
            this.comboBox12.TabIndex = 9;
            this.comboBox12.SelectedIndexChanged += new System.EventHandler(this.comboBox12_SelectedIndexChanged);
            // 
            // label137
            // 
            this.label137.Location = new System.Drawing.Point(6, 125);
            this.label137.Name = "label137";
            this.label137.Size = new System.Drawing.Size(130, 20);
            this.label137.TabIndex = 10;
            this.label137.Text = "Zoom view size mode";
            // 
            // comboBox15
            // 
            this.comboBox15.DropDownStyle = System.Windows.Forms.ComboBoxStyle.DropDownList;
            this.comboBox15.FormattingEnabled = true;
            this.comboBox15.Items.AddRange(new object[] {
            "Normal",
            "StretchImage",
            "CenterImage",
            "Zoom"});
            this.comboBox15.Location = new System.Drawing.Point(140, 122);
            this.comboBox15.Name = "comboBox15";
            this.comboBox15.Size = new System.Drawing.Size(130, 21);
            this.comboBox15.TabIndex = 11;
            this.comboBox15.SelectedIndexChanged += new System.EventHandler(this.comboBox15_SelectedIndexChanged);
            // 
            // button52
            // 
            this.button52.Location = new System.Drawing.Point(6, 148);
            this.button52.Name = "button52";
            this.button52.Size = new System.Drawing.Size(90, 23);
            this.button52.TabIndex = 12;
            this.button52.Text = "Save picture";
            this.button52.UseVisualStyleBackColor = true;
            this.button52.Click += new System.EventHandler(this.button52_Click);
            // 
            // button64
            // 
            this.button64.Location = new System.Drawing.Point(100, 148);
            this.button64.Name = "button64";
            this.button64.Size = new System.Drawing.Size(90, 23);
            this.button64.TabIndex = 13;
            this.button64.Text = "Clear";
            this.button64.UseVisualStyleBackColor = true;
            this.button64.Click += new System.EventHandler(this.button64_Click);
            // 
            // button68
            // 
            this.button68.Location = new System.Drawing.Point(194, 148);
            this.button68.Name = "button68";
            this.button68.Size = new System.Drawing.Size(90, 23);
            this.button68.TabIndex = 14;
            this.button68.Text = "Flip";
            this.button68.UseVisualStyleBackColor = true;
            this.button68.Click += new System.EventHandler(this.button68_Click);
            // 
            // label138
            // 
            this.label138.Location = new System.Drawing.Point(6, 177);
            this.label138.Name = "label138";
            this.label138.Size = new System.Drawing.Size(50, 20);
            this.label138.TabIndex = 15;
            this.label138.Text = "Profile";
            // 
            // cmbProfile
            // 
            this.cmbProfile.DropDownStyle = System.Windows.Forms.ComboBoxStyle.DropDownList;
            this.cmbProfile.FormattingEnabled = true;
            this.cmbProfile.Items.AddRange(new object[] {
            "Off",
            "Horizontal",
            "Vertical"});
            this.cmbProfile.Location = new System.Drawing.Point(60, 174);
            this.cmbProfile.Name = "cmbProfile";
            this.cmbProfile.Size = new System.Drawing.Size(90, 21);
            this.cmbProfile.TabIndex = 16;
            // 
            // btnColor
            // 
            this.btnColor.Location = new System.Drawing.Point(154, 174);
            this.btnColor.Name = "btnColor";
            this.btnColor.Size = new System.Drawing.Size(130, 23);
            this.btnColor.TabIndex = 17;
            this.btnColor.Text = "Profile colour...";
            this.btnColor.UseVisualStyleBackColor = true;
            this.btnColor.Click += new System.EventHandler(this.btnColor_Click);
            // 
            // groupBox19
            // 
            this.groupBox19.Controls.Add(this.picHistogram);
            this.groupBox19.Controls.Add(this.picHistogramG);
            this.groupBox19.Controls.Add(this.picHistogramB);
            this.groupBox19.Location = new System.Drawing.Point(3, 212);
            this.groupBox19.Name = "groupBox19";
            this.groupBox19.Size = new System.Drawing.Size(296, 241);
            this.groupBox19.TabIndex = 1;
            this.groupBox19.TabStop = false;
            this.groupBox19.Text = "Histogram (during live)";
            // 
            // picHistogram
            // 
            this.picHistogram.BorderStyle = System.Windows.Forms.BorderStyle.FixedSingle;
            this.picHistogram.Location = new System.Drawing.Point(6, 18);
            this.picHistogram.Name = "picHistogram";
            this.picHistogram.Size = new System.Drawing.Size(280, 70);
            this.picHistogram.TabIndex = 0;
            this.picHistogram.TabStop = false;
            this.picHistogram.Visible = false;
            this.picHistogram.Paint += new System.Windows.Forms.PaintEventHandler(this.picHistogram_Paint);
            // 
            // picHistogramG
            // 
            this.picHistogramG.BorderStyle = System.Windows.Forms.BorderStyle.FixedSingle;
            this.picHistogramG.Location = new System.Drawing.Point(6, 91);
            this.picHistogramG.Name = "picHistogramG";
            this.picHistogramG.Size = new System.Drawing.Size(280, 70);
            this.picHistogramG.TabIndex = 1;
            this.picHistogramG.TabStop = false;
            this.picHistogramG.Visible = false;
            this.picHistogramG.Paint += new System.Windows.Forms.PaintEventHandler(this.picHistogramG_Paint);
            // 
            // picHistogramB
            // 
            this.picHistogramB.BorderStyle = System.Windows.Forms.BorderStyle.FixedSingle;
            this.picHistogramB.Location = new System.Drawing.Point(6, 164);
            this.picHistogramB.Name = "picHistogramB";
            this.picHistogramB.Size = new System.Drawing.Size(280, 70);
            this.picHistogramB.TabIndex = 2;
            this.picHistogramB.TabStop = false;
            this.picHistogramB.Visible = false;
            this.picHistogramB.Paint += new System.Windows.Forms.PaintEventHandler(this.picHistogramB_Paint);
            // 
            // groupBox20
            // 
            this.groupBox20.Controls.Add(this.label139);
            this.groupBox20.Controls.Add(this.numericUpDown22);
            this.groupBox20.Controls.Add(this.trackBar5);
            this.groupBox20.Controls.Add(this.label140);
            this.groupBox20.Controls.Add(this.numericUpDown23);
            this.groupBox20.Controls.Add(this.trackBar6);
            this.groupBox20.Location = new System.Drawing.Point(3, 457);
            this.groupBox20.Name = "groupBox20";
            this.groupBox20.Size = new System.Drawing.Size(296, 76);
            this.groupBox20.TabIndex = 2;
            this.groupBox20.TabStop = false;
            this.groupBox20.Text = "Display range";
            // 
            // label139
            // 
            this.label139.Location = new System.Drawing.Point(6, 21);
            this.label139.Name = "label139";
            this.label139.Size = new System.Drawing.Size(30, 20);
            this.label139.TabIndex = 0;
            this.label139.Text = "Min";
            // 
            // numericUpDown22
            // 
            this.numericUpDown22.Location = new System.Drawing.Point(40, 18);
            this.numericUpDown22.Maximum = new decimal(new int[] {
            65535,
            0,
            0,
            0});
            this.numericUpDown22.Name = "numericUpDown22";
            this.numericUpDown22.Size = new System.Drawing.Size(70, 20);
            this.numericUpDown22.TabIndex = 1;
            this.numericUpDown22.ValueChanged += new System.EventHandler(this.numericUpDown22_ValueChanged);
            // 
            // trackBar5
            // 
            this.trackBar5.AutoSize = false;
            this.trackBar5.Location = new System.Drawing.Point(114, 18);
            this.trackBar5.Maximum = 65535;
            this.trackBar5.Name = "trackBar5";
            this.trackBar5.Size = new System.Drawing.Size(170, 24);
            this.trackBar5.TabIndex = 2;
            this.trackBar5.TickStyle = System.Windows.Forms.TickStyle.None;
            this.trackBar5.Scroll += new System.EventHandler(this.trackBar5_Scroll);
            // 
            // label140
            // 
            this.label140.Location = new System.Drawing.Point(6, 48);
            this.label140.Name = "label140";
            this.label140.Size = new System.Drawing.Size(30, 20);
            this.label140.TabIndex = 3;
            this.label140.Text = "Max";
            // 
            // numericUpDown23
            // 
            this.numericUpDown23.Location = new System.Drawing.Point(40, 45);
            this.numericUpDown23.Maximum = new decimal(new int[] {
            65535,
            0,
            0,
            0});
            this.numericUpDown23.Name = "numericUpDown23";
            this.numericUpDown23.Size = new System.Drawing.Size(70, 20);
            this.numericUpDown23.TabIndex = 4;
            this.numericUpDown23.Value = new decimal(new int[] {
            65535,
            0,
            0,
            0});
            this.numericUpDown23.ValueChanged += new System.EventHandler(this.numericUpDown23_ValueChanged);
            // 
            // trackBar6
            // 
            this.trackBar6.AutoSize = false;
            this.trackBar6.Location = new System.Drawing.Point(114, 45);
            this.trackBar6.Maximum = 65535;
            this.trackBar6.Name = "trackBar6";
            this.trackBar6.Size = new System.Drawing.Size(170, 24);
            this.trackBar6.TabIndex = 5;
            this.trackBar6.TickStyle = System.Windows.Forms.TickStyle.None;
            this.trackBar6.Value = 65535;
            this.trackBar6.Scroll += new System.EventHandler(this.trackBar6_Scroll);
            // 
            // groupBox21
            // 
            this.groupBox21.Controls.Add(this.button40);
            this.groupBox21.Controls.Add(this.label141);
            this.groupBox21.Controls.Add(this.numericUpDown10);
            this.groupBox21.Controls.Add(this.label142);
            this.groupBox21.Controls.Add(this.numericUpDown13);
            this.groupBox21.Controls.Add(this.btnImgClear);
            this.groupBox21.Controls.Add(this.btnImgFlip);
            this.groupBox21.Controls.Add(this.btnImgSave);
            this.groupBox21.Controls.Add(this.btnImgLoad);
            this.groupBox21.Controls.Add(this.label143);
            this.groupBox21.Controls.Add(this.cmbImgKind);
            this.groupBox21.Controls.Add(this.checkBox1);
            this.groupBox21.Controls.Add(this.label144);
            this.groupBox21.Controls.Add(this.nUpDownMin);
            this.groupBox21.Controls.Add(this.trackMin);
            this.groupBox21.Controls.Add(this.label145);
            this.groupBox21.Controls.Add(this.nUpDownMax);
            this.groupBox21.Controls.Add(this.trackMax);
            this.groupBox21.Location = new System.Drawing.Point(303, 4);
            this.groupBox21.Name = "groupBox21";
            this.groupBox21.Size = new System.Drawing.Size(296, 206);
            this.groupBox21.TabIndex = 3;
            this.groupBox21.TabStop = false;
            this.groupBox21.Text = "Captured image";
            // 
            // button40
            // 
            this.button40.Location = new System.Drawing.Point(6, 18);
            this.button40.Name = "button40";
            this.button40.Size = new System.Drawing.Size(140, 23);
            this.button40.TabIndex = 0;
            this.button40.Text = "Scan without stage";
            this.button40.UseVisualStyleBackColor = true;
            this.button40.Click += new System.EventHandler(this.button40_Click);
            // 
            // label141
            // 
            this.label141.Location = new System.Drawing.Point(6, 47);
            this.label141.Name = "label141";
            this.label141.Size = new System.Drawing.Size(50, 20);
            this.label141.TabIndex = 1;
            this.label141.Text = "Frames";
            // 
            // numericUpDown10
            // 
            this.numericUpDown10.Location = new System.Drawing.Point(60, 44);
            this.numericUpDown10.Maximum = new decimal(new int[] {
            10000,
            0,
            0,
            0});
            this.numericUpDown10.Minimum = new decimal(new int[] {
            1,
            0,
            0,
            0});
            this.numericUpDown10.Name = "numericUpDown10";
            this.numericUpDown10.Size = new System.Drawing.Size(60, 20);
            this.numericUpDown10.TabIndex = 2;
            this.numericUpDown10.Value = new decimal(new int[] {
            10,
            0,
            0,
            0});
            // 
            // label142
            // 
            this.label142.Location = new System.Drawing.Point(134, 47);
            this.label142.Name = "label142";
            this.label142.Size = new System.Drawing.Size(40, 20);
            this.label142.TabIndex = 3;
            this.label142.Text = "Skip";
            // 
            // numericUpDown13
            // 
            this.numericUpDown13.Location = new System.Drawing.Point(178, 44);
            this.numericUpDown13.Maximum = new decimal(new int[] {
            1000,
            0,
            0,
            0});
            this.numericUpDown13.Name = "numericUpDown13";
            this.numericUpDown13.Size = new System.Drawing.Size(60, 20);
            this.numericUpDown13.TabIndex = 4;
            // 
            // btnImgClear
            // 
            this.btnImgClear.Location = new System.Drawing.Point(6, 70);
            this.btnImgClear.Name = "btnImgClear";
            this.btnImgClear.Size = new System.Drawing.Size(66, 23);
            this.btnImgClear.TabIndex = 5;
            this.btnImgClear.Text = "Clear";
            this.btnImgClear.UseVisualStyleBackColor = true;
            this.btnImgClear.Click += new System.EventHandler(this.btnImgClear_Click);
            // 
            // btnImgFlip
            // 
            this.btnImgFlip.Location = new System.Drawing.Point(76, 70);
            this.btnImgFlip.Name = "btnImgFlip";
            this.btnImgFlip.Size = new System.Drawing.Size(66, 23);
            this.btnImgFlip.TabIndex = 6;
            this.btnImgFlip.Text = "Flip";
            this.btnImgFlip.UseVisualStyleBackColor = true;
            this.btnImgFlip.Click += new System.EventHandler(this.btnImgFlip_Click);
            // 
            // btnImgSave
            // 
            this.btnImgSave.Location = new System.Drawing.Point(146, 70);
            this.btnImgSave.Name = "btnImgSave";
            this.btnImgSave.Size = new System.Drawing.Size(66, 23);
            this.btnImgSave.TabIndex = 7;
            this.btnImgSave.Text = "Save...";
            this.btnImgSave.UseVisualStyleBackColor = true;
            this.btnImgSave.Click += new System.EventHandler(this.btnImgSave_Click);
            // 
            // btnImgLoad
            // 
            this.btnImgLoad.Location = new System.Drawing.Point(216, 70);
            this.btnImgLoad.Name = "btnImgLoad";
            this.btnImgLoad.Size = new System.Drawing.Size(66, 23);
            this.btnImgLoad.TabIndex = 8;
            this.btnImgLoad.Text = "Load...";
            this.btnImgLoad.UseVisualStyleBackColor = true;
            this.btnImgLoad.Click += new System.EventHandler(this.btnImgLoad_Click);
            // 
            // label143
            // 
            this.label143.Location = new System.Drawing.Point(6, 99);
            this.label143.Name = "label143";
            this.label143.Size = new System.Drawing.Size(70, 20);
            this.label143.TabIndex = 9;
            this.label143.Text = "Size mode";
            // 
            // cmbImgKind
            // 
            this.cmbImgKind.DropDownStyle = System.Windows.Forms.ComboBoxStyle.DropDownList;
            this.cmbImgKind.FormattingEnabled = true;
            this.cmbImgKind.Items.AddRange(new object[] {
            "Normal",
            "StretchImage",
            "CenterImage",
            "Zoom"});
            this.cmbImgKind.Location = new System.Drawing.Point(80, 96);
            this.cmbImgKind.Name = "cmbImgKind";
            this.cmbImgKind.Size = new System.Drawing.Size(130, 21);
            this.cmbImgKind.TabIndex = 10;
            this.cmbImgKind.SelectedIndexChanged += new System.EventHandler(this.cmbImgKind_SelectedIndexChanged);
            // 
            // checkBox1
            // 
            this.checkBox1.Location = new System.Drawing.Point(6, 122);
            this.checkBox1.Name = "checkBox1";
            this.checkBox1.Size = new System.Drawing.Size(140, 23);
            this.checkBox1.TabIndex = 11;
            this.checkBox1.Text = "Auto contrast";
            this.checkBox1.UseVisualStyleBackColor = true;
            this.checkBox1.CheckedChanged += new System.EventHandler(this.checkBox1_CheckedChanged);
            // 
            // label144
            // 
            this.label144.Location = new System.Drawing.Point(6, 151);
            this.label144.Name = "label144";
            this.label144.Size = new System.Drawing.Size(30, 20);
            this.label144.TabIndex = 12;
            this.label144.Text = "Min";
            // 
            // nUpDownMin
            // 
            this.nUpDownMin.Location = new System.Drawing.Point(40, 148);
            this.nUpDownMin.Maximum = new decimal(new int[] {
            65535,
            0,
            0,
            0});
            this.nUpDownMin.Name = "nUpDownMin";
            this.nUpDownMin.Size = new System.Drawing.Size(70, 20);
            this.nUpDownMin.TabIndex = 13;
            this.nUpDownMin.ValueChanged += new System.EventHandler(this.nUpDownMin_ValueChanged);
            // 
            // trackMin
            // 
            this.trackMin.AutoSize = false;
            this.trackMin.Location = new System.Drawing.Point(114, 148);
            this.trackMin.Maximum = 65535;
            this.trackMin.Name = "trackMin";
            this.trackMin.Size = new System.Drawing.Size(170, 24);
            this.trackMin.TabIndex = 14;
            this.trackMin.TickStyle = System.Windows.Forms.TickStyle.None;
            this.trackMin.Scroll += new System.EventHandler(this.trackMin_Scroll);
            // 
            // label145
            // 
            this.label145.Location = new System.Drawing.Point(6, 178);
            this.label145.Name = "label145";
            this.label145.Size = new System.Drawing.Size(30, 20);
            this.label145.TabIndex = 15;
            this.label145.Text = "Max";
            // 
            // nUpDownMax
            // 
            this.nUpDownMax.Location = new System.Drawing.Point(40, 175);
            this.nUpDownMax.Maximum = new decimal(new int[] {
            65535,
            0,
            0,
            0});
            this.nUpDownMax.Name = "nUpDownMax";
            this.nUpDownMax.Size = new System.Drawing.Size(70, 20);
            this.nUpDownMax.TabIndex = 16;
            this.nUpDownMax.Value = new decimal(new int[] {
            65535,
            0,
            0,
            0});
            this.nUpDownMax.ValueChanged += new System.EventHandler(this.nUpDownMax_ValueChanged);
            // 
            // trackMax
            // 
            this.trackMax.AutoSize = false;
            this.trackMax.Location = new System.Drawing.Point(114, 175);
            this.trackMax.Maximum = 65535;
            this.trackMax.Name = "trackMax";
            this.trackMax.Size = new System.Drawing.Size(170, 24);
            this.trackMax.TabIndex = 17;
            this.trackMax.TickStyle = System.Windows.Forms.TickStyle.None;
            this.trackMax.Value = 65535;
            this.trackMax.Scroll += new System.EventHandler(this.trackMax_Scroll);
            // 
            // groupBox22
            // 
            this.groupBox22.Controls.Add(this.chkZoom);
            this.groupBox22.Controls.Add(this.chkZoomSetting);
            this.groupBox22.Controls.Add(this.btnZoomLine);
            this.groupBox22.Controls.Add(this.label146);
            this.groupBox22.Controls.Add(this.nUpDownZoom);
            this.groupBox22.Controls.Add(this.btnZoomDefault);
            this.groupBox22.Controls.Add(this.dataGridZoomArea);
            this.groupBox22.Location = new System.Drawing.Point(303, 214);
            this.groupBox22.Name = "groupBox22";
            this.groupBox22.Size = new System.Drawing.Size(296, 211);
            this.groupBox22.TabIndex = 4;
            this.groupBox22.TabStop = false;
            this.groupBox22.Text = "Zoom of the captured image";
            // 
            // chkZoom
            // 
            this.chkZoom.Location = new System.Drawing.Point(6, 18);
            this.chkZoom.Name = "chkZoom";
            this.chkZoom.Size = new System.Drawing.Size(140, 23);
            this.chkZoom.TabIndex = 0;
            this.chkZoom.Text = "Zoom into live view";
            this.chkZoom.UseVisualStyleBackColor = true;
            this.chkZoom.CheckedChanged += new System.EventHandler(this.chkZoom_CheckedChanged);
            // 
            // chkZoomSetting
            // 
            this.chkZoomSetting.Location = new System.Drawing.Point(150, 18);
            this.chkZoomSetting.Name = "chkZoomSetting";
            this.chkZoomSetting.Size = new System.Drawing.Size(130, 23);
            this.chkZoomSetting.TabIndex = 1;
            this.chkZoomSetting.Text = "Edit zoom areas";
            this.chkZoomSetting.UseVisualStyleBackColor = true;
            this.chkZoomSetting.CheckedChanged += new System.EventHandler(this.chkZoomSetting_CheckedChanged);
            // 
            // btnZoomLine
            // 
            this.btnZoomLine.Location = new System.Drawing.Point(6, 44);
            this.btnZoomLine.Name = "btnZoomLine";
            this.btnZoomLine.Size = new System.Drawing.Size(100, 23);
            this.btnZoomLine.TabIndex = 2;
            this.btnZoomLine.Text = "Frame colour...";
            this.btnZoomLine.UseVisualStyleBackColor = true;
            this.btnZoomLine.Click += new System.EventHandler(this.btnZoomLine_Click);
            // 
            // label146
            // 
            this.label146.Location = new System.Drawing.Point(110, 47);
            this.label146.Name = "label146";
            this.label146.Size = new System.Drawing.Size(40, 20);
            this.label146.TabIndex = 3;
            this.label146.Text = "Width";
            // 
            // nUpDownZoom
            // 
            this.nUpDownZoom.Location = new System.Drawing.Point(154, 44);
            this.nUpDownZoom.Maximum = new decimal(new int[] {
            20,
            0,
            0,
            0});
            this.nUpDownZoom.Minimum = new decimal(new int[] {
            1,
            0,
            0,
            0});
            this.nUpDownZoom.Name = "nUpDownZoom";
            this.nUpDownZoom.Size = new System.Drawing.Size(40, 20);
            this.nUpDownZoom.TabIndex = 4;
            this.nUpDownZoom.Value = new decimal(new int[] {
            2,
            0,
            0,
            0});
            this.nUpDownZoom.ValueChanged += new System.EventHandler(this.nUpDownZoom_ValueChanged);
            // 
            // btnZoomDefault
            // 
            this.btnZoomDefault.Location = new System.Drawing.Point(198, 44);
            this.btnZoomDefault.Name = "btnZoomDefault";
            this.btnZoomDefault.Size = new System.Drawing.Size(90, 23);
            this.btnZoomDefault.TabIndex = 5;
            this.btnZoomDefault.Text = "Default areas";
            this.btnZoomDefault.UseVisualStyleBackColor = true;
            this.btnZoomDefault.Click += new System.EventHandler(this.btnZoomDefault_Click);
            // 
            // dataGridZoomArea
            // 
            this.dataGridZoomArea.AllowUserToAddRows = false;
            this.dataGridZoomArea.ColumnHeadersHeightSizeMode = System.Windows.Forms.DataGridViewColumnHeadersHeightSizeMode.AutoSize;
            this.dataGridZoomArea.Columns.AddRange(new System.Windows.Forms.DataGridViewColumn[] {
            this.ColumnNo,
            this.ColumnX,
            this.ColumnY,
            this.ColumnWidth,
            this.ColumnHeight});
            this.dataGridZoomArea.Location = new System.Drawing.Point(6, 70);
            this.dataGridZoomArea.MultiSelect = false;
            this.dataGridZoomArea.Name = "dataGridZoomArea";
            this.dataGridZoomArea.RowHeadersVisible = false;
            this.dataGridZoomArea.RowTemplate.Height = 21;
            this.dataGridZoomArea.SelectionMode = System.Windows.Forms.DataGridViewSelectionMode.FullRowSelect;
            this.dataGridZoomArea.Size = new System.Drawing.Size(284, 134);
            this.dataGridZoomArea.TabIndex = 6;
            this.dataGridZoomArea.Visible = false;
            this.dataGridZoomArea.SelectionChanged += new System.EventHandler(this.dataGridZoomArea_SelectionChanged);
            // 
            // ColumnNo
            // 
            this.ColumnNo.HeaderText = "No.";
            this.ColumnNo.Name = "ColumnNo";
            this.ColumnNo.Width = 40;
            // 
            // ColumnX
            // 
            this.ColumnX.HeaderText = "X";
            this.ColumnX.Name = "ColumnX";
            this.ColumnX.Width = 55;
            // 
            // ColumnY
            // 
            this.ColumnY.HeaderText = "Y";
            this.ColumnY.Name = "ColumnY";
            this.ColumnY.Width = 55;
            // 
            // ColumnWidth
            // 
            this.ColumnWidth.HeaderText = "Width";
            this.ColumnWidth.Name = "ColumnWidth";
            this.ColumnWidth.Width = 55;
            // 
            // ColumnHeight
            // 
            this.ColumnHeight.HeaderText = "Height";
            this.ColumnHeight.Name = "ColumnHeight";
            this.ColumnHeight.Width = 55;
            // 
            // groupBox23
            // 
            this.groupBox23.Controls.Add(this.btnShadeLoad);
            this.groupBox23.Controls.Add(this.btnBackLoad);
            this.groupBox23.Controls.Add(this.chkShading);
            this.groupBox23.Controls.Add(this.btnCorrectionReset);
            this.groupBox23.Controls.Add(this.groupBox24);
            this.groupBox23.Location = new System.Drawing.Point(303, 429);
            this.groupBox23.Name = "groupBox23";
            this.groupBox23.Size = new System.Drawing.Size(296, 125);
            this.groupBox23.TabIndex = 5;
            this.groupBox23.TabStop = false;
            this.groupBox23.Text = "Shading / background reference files";
            // 
            // btnShadeLoad
            // 
            this.btnShadeLoad.Location = new System.Drawing.Point(6, 18);
            this.btnShadeLoad.Name = "btnShadeLoad";
            this.btnShadeLoad.Size = new System.Drawing.Size(136, 23);
            this.btnShadeLoad.TabIndex = 0;
            this.btnShadeLoad.Text = "Load shading...";
            this.btnShadeLoad.UseVisualStyleBackColor = true;
            this.btnShadeLoad.Click += new System.EventHandler(this.btnShadeLoad_Click);
            // 
            // btnBackLoad
            // 
            this.btnBackLoad.Location = new System.Drawing.Point(146, 18);
            this.btnBackLoad.Name = "btnBackLoad";
            this.btnBackLoad.Size = new System.Drawing.Size(136, 23);
            this.btnBackLoad.TabIndex = 1;
            this.btnBackLoad.Text = "Load background...";
            this.btnBackLoad.UseVisualStyleBackColor = true;
            this.btnBackLoad.Click += new System.EventHandler(this.btnBackLoad_Click);
            // 
            // chkShading
            // 
            this.chkShading.Location = new System.Drawing.Point(6, 44);
            this.chkShading.Name = "chkShading";
            this.chkShading.Size = new System.Drawing.Size(136, 23);
            this.chkShading.TabIndex = 2;
            this.chkShading.Text = "Apply correction";
            this.chkShading.UseVisualStyleBackColor = true;
            this.chkShading.CheckedChanged += new System.EventHandler(this.chkShading_CheckedChanged);
            // 
            // btnCorrectionReset
            // 
            this.btnCorrectionReset.Location = new System.Drawing.Point(146, 44);
            this.btnCorrectionReset.Name = "btnCorrectionReset";
            this.btnCorrectionReset.Size = new System.Drawing.Size(136, 23);
            this.btnCorrectionReset.TabIndex = 3;
            this.btnCorrectionReset.Text = "Reset references";
            this.btnCorrectionReset.UseVisualStyleBackColor = true;
            this.btnCorrectionReset.Click += new System.EventHandler(this.btnCorrectionReset_Click);
            // 
            // groupBox24
            // 
            this.groupBox24.Controls.Add(this.radioMax);
            this.groupBox24.Controls.Add(this.radioAve);
            this.groupBox24.Location = new System.Drawing.Point(6, 70);
            this.groupBox24.Name = "groupBox24";
            this.groupBox24.Size = new System.Drawing.Size(276, 48);
            this.groupBox24.TabIndex = 4;
            this.groupBox24.TabStop = false;
            this.groupBox24.Text = "Reference level";
            // 
            // radioMax
            // 
            this.radioMax.Location = new System.Drawing.Point(6, 18);
            this.radioMax.Name = "radioMax";
            this.radioMax.Size = new System.Drawing.Size(90, 23);
            this.radioMax.TabIndex = 0;
            this.radioMax.Text = "Maximum";
            this.radioMax.UseVisualStyleBackColor = true;
            // 
            // radioAve
            // 
            this.radioAve.Location = new System.Drawing.Point(100, 18);
            this.radioAve.Name = "radioAve";
            this.radioAve.Size = new System.Drawing.Size(90, 23);
            this.radioAve.TabIndex = 1;
            this.radioAve.Text = "Average";
            this.radioAve.UseVisualStyleBackColor = true;
            // 
            // tabPage10
            // 
            this.tabPage10.Controls.Add(this.groupBox25);
            this.tabPage10.Controls.Add(this.groupBox26);
            this.tabPage10.Controls.Add(this.lineRate);
            this.tabPage10.Controls.Add(this.groupBox27);
            this.tabPage10.Controls.Add(this.groupBox29);
            this.tabPage10.Controls.Add(this.groupBox30);
            this.tabPage10.Controls.Add(this.groupBox28);
            this.tabPage10.Location = new System.Drawing.Point(4, 22);
            this.tabPage10.Name = "tabPage10";
            this.tabPage10.Padding = new System.Windows.Forms.Padding(3);
            this.tabPage10.Size = new System.Drawing.Size(612, 882);
            this.tabPage10.TabIndex = 2;
            this.tabPage10.Text = "Line Rate / Calibration";
            this.tabPage10.UseVisualStyleBackColor = true;
            // 
            // groupBox25
            // 
            this.groupBox25.Controls.Add(this.bestRatePeri);
            this.groupBox25.Controls.Add(this.bestRateNoPeri);
            this.groupBox25.Controls.Add(this.btnCalcBest);
            this.groupBox25.Controls.Add(this.btnDataClear);
            this.groupBox25.Controls.Add(this.btnCont);
            this.groupBox25.Controls.Add(this.dataGridLineRate);
            this.groupBox25.Controls.Add(this.pictureBox13);
            this.groupBox25.Controls.Add(this.pictureBox14);
            this.groupBox25.Location = new System.Drawing.Point(3, 2);
            this.groupBox25.Name = "groupBox25";
            this.groupBox25.Size = new System.Drawing.Size(386, 389);
            this.groupBox25.TabIndex = 0;
            this.groupBox25.TabStop = false;
            this.groupBox25.Text = "Best line rate";
            // 
            // bestRatePeri
            // 
            this.bestRatePeri.Location = new System.Drawing.Point(6, 18);
            this.bestRatePeri.Name = "bestRatePeri";
            this.bestRatePeri.Size = new System.Drawing.Size(372, 112);
            this.bestRatePeri.TabIndex = 0;
            this.bestRatePeri.bestRate1_StartRate += new SetInt4ValueEventHandler(this.bestRatePeri_StartRate);
            // 
            // bestRateNoPeri
            // 
            this.bestRateNoPeri.Location = new System.Drawing.Point(6, 18);
            this.bestRateNoPeri.Name = "bestRateNoPeri";
            this.bestRateNoPeri.Size = new System.Drawing.Size(372, 112);
            this.bestRateNoPeri.TabIndex = 1;
            this.bestRateNoPeri.bestRate2_ImgRate += new SetInt4ValueEventHandler(this.bestRateNoPeri_ImgRate);
            // 
            // btnCalcBest
            // 
            this.btnCalcBest.Location = new System.Drawing.Point(6, 133);
            this.btnCalcBest.Name = "btnCalcBest";
            this.btnCalcBest.Size = new System.Drawing.Size(110, 23);
            this.btnCalcBest.TabIndex = 2;
            this.btnCalcBest.Text = "Pick best rate";
            this.btnCalcBest.UseVisualStyleBackColor = true;
            this.btnCalcBest.Click += new System.EventHandler(this.btnCalcBest_Click);
            // 
            // btnDataClear
            // 
            this.btnDataClear.Location = new System.Drawing.Point(120, 133);
            this.btnDataClear.Name = "btnDataClear";
            this.btnDataClear.Size = new System.Drawing.Size(100, 23);
            this.btnDataClear.TabIndex = 3;
            this.btnDataClear.Text = "Clear list";
            this.btnDataClear.UseVisualStyleBackColor = true;
            this.btnDataClear.Click += new System.EventHandler(this.btnDataClear_Click);
            // 
            // btnCont
            // 
            this.btnCont.Location = new System.Drawing.Point(224, 133);
            this.btnCont.Name = "btnCont";
            this.btnCont.Size = new System.Drawing.Size(110, 23);
            this.btnCont.TabIndex = 4;
            this.btnCont.Text = "Plot contrast";
            this.btnCont.UseVisualStyleBackColor = true;
            this.btnCont.Visible = false;
            this.btnCont.Click += new System.EventHandler(this.btnCont_Click);
            // 
            // dataGridLineRate
            // 
            this.dataGridLineRate.AllowUserToAddRows = false;
            this.dataGridLineRate.ColumnHeadersHeightSizeMode = System.Windows.Forms.DataGridViewColumnHeadersHeightSizeMode.AutoSize;
            this.dataGridLineRate.Columns.AddRange(new System.Windows.Forms.DataGridViewColumn[] {
            this.ColumnImageNum,
            this.ColumnLineRate,
            this.ColumnContrast,
            this.ColumnContrast2,
            this.ColumnMax,
            this.ColumnMin,
            this.ColumnTemp});
            this.dataGridLineRate.Location = new System.Drawing.Point(6, 159);
            this.dataGridLineRate.Name = "dataGridLineRate";
            this.dataGridLineRate.RowHeadersVisible = false;
            this.dataGridLineRate.RowTemplate.Height = 21;
            this.dataGridLineRate.Size = new System.Drawing.Size(372, 130);
            this.dataGridLineRate.TabIndex = 5;
            this.dataGridLineRate.CellClick += new System.Windows.Forms.DataGridViewCellEventHandler(this.dataGridLineRate_CellClick);
            this.dataGridLineRate.KeyDown += new System.Windows.Forms.KeyEventHandler(this.dataGridLineRate_KeyDown);
            // 
            // ColumnImageNum
            // 
            this.ColumnImageNum.HeaderText = "No.";
            this.ColumnImageNum.Name = "ColumnImageNum";
            this.ColumnImageNum.Width = 40;
            // 
            // ColumnLineRate
            // 
            this.ColumnLineRate.HeaderText = "Line rate";
            this.ColumnLineRate.Name = "ColumnLineRate";
            this.ColumnLineRate.Width = 80;
            // 
            // ColumnContrast
            // 
            this.ColumnContrast.HeaderText = "Contrast";
            this.ColumnContrast.Name = "ColumnContrast";
            this.ColumnContrast.Visible = false;
            // 
            // ColumnContrast2
            // 
            this.ColumnContrast2.HeaderText = "Contrast 2";
            this.ColumnContrast2.Name = "ColumnContrast2";
            this.ColumnContrast2.Visible = false;
            // 
            // ColumnMax
            // 
            this.ColumnMax.HeaderText = "Max";
            this.ColumnMax.Name = "ColumnMax";
            this.ColumnMax.Visible = false;
            // 
            // ColumnMin
            // 
            this.ColumnMin.HeaderText = "Min";
            this.ColumnMin.Name = "ColumnMin";
            this.ColumnMin.Visible = false;
            // 
            // ColumnTemp
            // 
            this.ColumnTemp.HeaderText = "Histogram";
            this.ColumnTemp.Name = "ColumnTemp";
            this.ColumnTemp.Visible = false;
            // 
            // pictureBox13
            // 
            this.pictureBox13.BorderStyle = System.Windows.Forms.BorderStyle.FixedSingle;
            this.pictureBox13.Location = new System.Drawing.Point(6, 292);
            this.pictureBox13.Name = "pictureBox13";
            this.pictureBox13.Size = new System.Drawing.Size(184, 90);
            this.pictureBox13.TabIndex = 6;
            this.pictureBox13.TabStop = false;
            this.pictureBox13.Visible = false;
            this.pictureBox13.Paint += new System.Windows.Forms.PaintEventHandler(this.pictureBox13_Paint);
            // 
            // pictureBox14
            // 
            this.pictureBox14.BorderStyle = System.Windows.Forms.BorderStyle.FixedSingle;
            this.pictureBox14.Location = new System.Drawing.Point(194, 292);
            this.pictureBox14.Name = "pictureBox14";
            this.pictureBox14.Size = new System.Drawing.Size(184, 90);
            this.pictureBox14.TabIndex = 7;
            this.pictureBox14.TabStop = false;
            this.pictureBox14.Visible = false;
            this.pictureBox14.Paint += new System.Windows.Forms.PaintEventHandler(this.pictureBox14_Paint);
            // 
            // groupBox26
            // 
            this.groupBox26.Controls.Add(this.label147);
            this.groupBox26.Controls.Add(this.textBox20);
            this.groupBox26.Controls.Add(this.label148);
            this.groupBox26.Controls.Add(this.textBox21);
            this.groupBox26.Controls.Add(this.label149);
            this.groupBox26.Controls.Add(this.textBox22);
            this.groupBox26.Controls.Add(this.label150);
            this.groupBox26.Controls.Add(this.textBox23);
            this.groupBox26.Controls.Add(this.label151);
            this.groupBox26.Controls.Add(this.textBox24);
            this.groupBox26.Controls.Add(this.label152);
            this.groupBox26.Controls.Add(this.textBox26);
            this.groupBox26.Controls.Add(this.button80);
            this.groupBox26.Controls.Add(this.label153);
            this.groupBox26.Controls.Add(this.textBox42);
            this.groupBox26.Controls.Add(this.label154);
            this.groupBox26.Controls.Add(this.textBox38);
            this.groupBox26.Controls.Add(this.button56);
            this.groupBox26.Controls.Add(this.label155);
            this.groupBox26.Controls.Add(this.textBox25);
            this.groupBox26.Controls.Add(this.button32);
            this.groupBox26.Location = new System.Drawing.Point(3, 395);
            this.groupBox26.Name = "groupBox26";
            this.groupBox26.Size = new System.Drawing.Size(386, 204);
            this.groupBox26.TabIndex = 1;
            this.groupBox26.TabStop = false;
            this.groupBox26.Text = "Field size / line rate calculator";
            // 
            // label147
            // 
            this.label147.Location = new System.Drawing.Point(6, 21);
            this.label147.Name = "label147";
            this.label147.Size = new System.Drawing.Size(90, 20);
            this.label147.TabIndex = 0;
            this.label147.Text = "Sensor X (mm)";
            // 
            // textBox20
            // 
            this.textBox20.Location = new System.Drawing.Point(100, 18);
            this.textBox20.Name = "textBox20";
            this.textBox20.Size = new System.Drawing.Size(70, 20);
            this.textBox20.TabIndex = 1;
            this.textBox20.Text = "24.58";
            // 
            // label148
            // 
            this.label148.Location = new System.Drawing.Point(174, 21);
            this.label148.Name = "label148";
            this.label148.Size = new System.Drawing.Size(90, 20);
            this.label148.TabIndex = 2;
            this.label148.Text = "Sensor Y (mm)";
            // 
            // textBox21
            // 
            this.textBox21.Location = new System.Drawing.Point(268, 18);
            this.textBox21.Name = "textBox21";
            this.textBox21.Size = new System.Drawing.Size(70, 20);
            this.textBox21.TabIndex = 3;
            this.textBox21.Text = "1.536";
            // 
            // label149
            // 
            this.label149.Location = new System.Drawing.Point(6, 47);
            this.label149.Name = "label149";
            this.label149.Size = new System.Drawing.Size(90, 20);
            this.label149.TabIndex = 4;
            this.label149.Text = "Objective";
            // 
            // textBox22
            // 
            this.textBox22.Location = new System.Drawing.Point(100, 44);
            this.textBox22.Name = "textBox22";
            this.textBox22.Size = new System.Drawing.Size(70, 20);
            this.textBox22.TabIndex = 5;
            this.textBox22.Text = "20";
            // 
            // label150
            // 
            this.label150.Location = new System.Drawing.Point(174, 47);
            this.label150.Name = "label150";
            this.label150.Size = new System.Drawing.Size(90, 20);
            this.label150.TabIndex = 6;
            this.label150.Text = "Tube lens";
            // 
            // textBox23
            // 
            this.textBox23.Location = new System.Drawing.Point(268, 44);
            this.textBox23.Name = "textBox23";
            this.textBox23.Size = new System.Drawing.Size(70, 20);
            this.textBox23.TabIndex = 7;
            this.textBox23.Text = "1.75";
            // 
            // label151
            // 
            this.label151.Location = new System.Drawing.Point(6, 73);
            this.label151.Name = "label151";
            this.label151.Size = new System.Drawing.Size(90, 20);
            this.label151.TabIndex = 8;
            this.label151.Text = "V lines";
            // 
            // textBox24
            // 
            this.textBox24.Location = new System.Drawing.Point(100, 70);
            this.textBox24.Name = "textBox24";
            this.textBox24.Size = new System.Drawing.Size(70, 20);
            this.textBox24.TabIndex = 9;
            this.textBox24.Text = "128";
            // 
            // label152
            // 
            this.label152.Location = new System.Drawing.Point(174, 73);
            this.label152.Name = "label152";
            this.label152.Size = new System.Drawing.Size(90, 20);
            this.label152.TabIndex = 10;
            this.label152.Text = "Speed (mm/s)";
            // 
            // textBox26
            // 
            this.textBox26.Location = new System.Drawing.Point(268, 70);
            this.textBox26.Name = "textBox26";
            this.textBox26.Size = new System.Drawing.Size(70, 20);
            this.textBox26.TabIndex = 11;
            this.textBox26.Text = "17";
            // 
            // button80
            // 
            this.button80.Location = new System.Drawing.Point(6, 96);
            this.button80.Name = "button80";
            this.button80.Size = new System.Drawing.Size(120, 23);
            this.button80.TabIndex = 12;
            this.button80.Text = "Calc field size";
            this.button80.UseVisualStyleBackColor = true;
            this.button80.Click += new System.EventHandler(this.button80_Click);
            // 
            // label153
            // 
            this.label153.Location = new System.Drawing.Point(130, 99);
            this.label153.Name = "label153";
            this.label153.Size = new System.Drawing.Size(70, 20);
            this.label153.TabIndex = 13;
            this.label153.Text = "Field (um)";
            // 
            // textBox42
            // 
            this.textBox42.Location = new System.Drawing.Point(204, 96);
            this.textBox42.Name = "textBox42";
            this.textBox42.ReadOnly = true;
            this.textBox42.Size = new System.Drawing.Size(100, 20);
            this.textBox42.TabIndex = 14;
            this.textBox42.Text = "0";
            // 
            // label154
            // 
            this.label154.Location = new System.Drawing.Point(100, 125);
            this.label154.Name = "label154";
            this.label154.Size = new System.Drawing.Size(100, 20);
            this.label154.TabIndex = 15;
            this.label154.Text = "Line pitch (um)";
            // 
            // textBox38
            // 
            this.textBox38.Location = new System.Drawing.Point(204, 122);
            this.textBox38.Name = "textBox38";
            this.textBox38.ReadOnly = true;
            this.textBox38.Size = new System.Drawing.Size(100, 20);
            this.textBox38.TabIndex = 16;
            this.textBox38.Text = "0";
            // 
            // button56
            // 
            this.button56.Location = new System.Drawing.Point(6, 148);
            this.button56.Name = "button56";
            this.button56.Size = new System.Drawing.Size(120, 23);
            this.button56.TabIndex = 17;
            this.button56.Text = "Calc line rate";
            this.button56.UseVisualStyleBackColor = true;
            this.button56.Click += new System.EventHandler(this.button56_Click);
            // 
            // label155
            // 
            this.label155.Location = new System.Drawing.Point(130, 151);
            this.label155.Name = "label155";
            this.label155.Size = new System.Drawing.Size(70, 20);
            this.label155.TabIndex = 18;
            this.label155.Text = "Rate (Hz)";
            // 
            // textBox25
            // 
            this.textBox25.Location = new System.Drawing.Point(204, 148);
            this.textBox25.Name = "textBox25";
            this.textBox25.Size = new System.Drawing.Size(70, 20);
            this.textBox25.TabIndex = 19;
            this.textBox25.Text = "0";
            // 
            // button32
            // 
            this.button32.Location = new System.Drawing.Point(6, 174);
            this.button32.Name = "button32";
            this.button32.Size = new System.Drawing.Size(120, 23);
            this.button32.TabIndex = 20;
            this.button32.Text = "Calc scan speed";
            this.button32.UseVisualStyleBackColor = true;
            this.button32.Click += new System.EventHandler(this.button32_Click);
            // 
            // lineRate
            // 
            this.lineRate.Location = new System.Drawing.Point(3, 603);
            this.lineRate.Name = "lineRate";
            this.lineRate.Size = new System.Drawing.Size(372, 166);
            this.lineRate.TabIndex = 2;
            this.lineRate.Visible = false;
            this.lineRate.lineRateEvent += new SetIntValueEventHandler(this.lineRate_lineRateEvent);
            // 
            // groupBox27
            // 
            this.groupBox27.Controls.Add(this.btnImgForCalib);
            this.groupBox27.Controls.Add(this.btnPixelSize);
            this.groupBox27.Controls.Add(this.label156);
            this.groupBox27.Controls.Add(this.textScaleSize);
            this.groupBox27.Controls.Add(this.label157);
            this.groupBox27.Controls.Add(this.textPixelSize);
            this.groupBox27.Location = new System.Drawing.Point(393, 2);
            this.groupBox27.Name = "groupBox27";
            this.groupBox27.Size = new System.Drawing.Size(212, 126);
            this.groupBox27.TabIndex = 3;
            this.groupBox27.TabStop = false;
            this.groupBox27.Text = "Pixel size from a frame";
            // 
            // btnImgForCalib
            // 
            this.btnImgForCalib.Location = new System.Drawing.Point(6, 18);
            this.btnImgForCalib.Name = "btnImgForCalib";
            this.btnImgForCalib.Size = new System.Drawing.Size(130, 23);
            this.btnImgForCalib.TabIndex = 0;
            this.btnImgForCalib.Text = "Acquire frame";
            this.btnImgForCalib.UseVisualStyleBackColor = true;
            this.btnImgForCalib.Click += new System.EventHandler(this.btnImgForCalib_Click);
            // 
            // btnPixelSize
            // 
            this.btnPixelSize.Location = new System.Drawing.Point(6, 44);
            this.btnPixelSize.Name = "btnPixelSize";
            this.btnPixelSize.Size = new System.Drawing.Size(130, 23);
            this.btnPixelSize.TabIndex = 1;
            this.btnPixelSize.Text = "Calc pixel size";
            this.btnPixelSize.UseVisualStyleBackColor = true;
            this.btnPixelSize.Click += new System.EventHandler(this.btnPixelSize_Click);
            // 
            // label156
            // 
            this.label156.Location = new System.Drawing.Point(6, 73);
            this.label156.Name = "label156";
            this.label156.Size = new System.Drawing.Size(90, 20);
            this.label156.TabIndex = 2;
            this.label156.Text = "Scale (um)";
            // 
            // textScaleSize
            // 
            this.textScaleSize.Location = new System.Drawing.Point(100, 70);
            this.textScaleSize.Name = "textScaleSize";
            this.textScaleSize.Size = new System.Drawing.Size(70, 20);
            this.textScaleSize.TabIndex = 3;
            this.textScaleSize.Text = "100";
            // 
            // label157
            // 
            this.label157.Location = new System.Drawing.Point(6, 99);
            this.label157.Name = "label157";
            this.label157.Size = new System.Drawing.Size(90, 20);
            this.label157.TabIndex = 4;
            this.label157.Text = "Pixel (um)";
            // 
            // textPixelSize
            // 
            this.textPixelSize.Location = new System.Drawing.Point(100, 96);
            this.textPixelSize.Name = "textPixelSize";
            this.textPixelSize.ReadOnly = true;
            this.textPixelSize.Size = new System.Drawing.Size(70, 20);
            this.textPixelSize.TabIndex = 5;
            // 
            // groupBox29
            // 
            this.groupBox29.Controls.Add(this.label158);
            this.groupBox29.Controls.Add(this.textSensorX);
            this.groupBox29.Controls.Add(this.label159);
            this.groupBox29.Controls.Add(this.textSensorY);
            this.groupBox29.Controls.Add(this.label160);
            this.groupBox29.Controls.Add(this.textObjLens);
            this.groupBox29.Controls.Add(this.label161);
            this.groupBox29.Controls.Add(this.textTubeLens);
            this.groupBox29.Controls.Add(this.label162);
            this.groupBox29.Controls.Add(this.textVLines);
            this.groupBox29.Controls.Add(this.btnPixelSize2);
            this.groupBox29.Controls.Add(this.textPixelSize2);
            this.groupBox29.Location = new System.Drawing.Point(393, 132);
            this.groupBox29.Name = "groupBox29";
            this.groupBox29.Size = new System.Drawing.Size(212, 178);
            this.groupBox29.TabIndex = 4;
            this.groupBox29.TabStop = false;
            this.groupBox29.Text = "Pixel size from the optics";
            // 
            // label158
            // 
            this.label158.Location = new System.Drawing.Point(6, 21);
            this.label158.Name = "label158";
            this.label158.Size = new System.Drawing.Size(100, 20);
            this.label158.TabIndex = 0;
            this.label158.Text = "Sensor X (mm)";
            // 
            // textSensorX
            // 
            this.textSensorX.Location = new System.Drawing.Point(110, 18);
            this.textSensorX.Name = "textSensorX";
            this.textSensorX.ReadOnly = true;
            this.textSensorX.Size = new System.Drawing.Size(70, 20);
            this.textSensorX.TabIndex = 1;
            this.textSensorX.Text = "24.58";
            // 
            // label159
            // 
            this.label159.Location = new System.Drawing.Point(6, 47);
            this.label159.Name = "label159";
            this.label159.Size = new System.Drawing.Size(100, 20);
            this.label159.TabIndex = 2;
            this.label159.Text = "Sensor Y (mm)";
            // 
            // textSensorY
            // 
            this.textSensorY.Location = new System.Drawing.Point(110, 44);
            this.textSensorY.Name = "textSensorY";
            this.textSensorY.Size = new System.Drawing.Size(70, 20);
            this.textSensorY.TabIndex = 3;
            this.textSensorY.Text = "1.536";
            // 
            // label160
            // 
            this.label160.Location = new System.Drawing.Point(6, 73);
            this.label160.Name = "label160";
            this.label160.Size = new System.Drawing.Size(100, 20);
            this.label160.TabIndex = 4;
            this.label160.Text = "Objective";
            // 
            // textObjLens
            // 
            this.textObjLens.Location = new System.Drawing.Point(110, 70);
            this.textObjLens.Name = "textObjLens";
            this.textObjLens.Size = new System.Drawing.Size(70, 20);
            this.textObjLens.TabIndex = 5;
            this.textObjLens.Text = "20";
            // 
            // label161
            // 
            this.label161.Location = new System.Drawing.Point(6, 99);
            this.label161.Name = "label161";
            this.label161.Size = new System.Drawing.Size(100, 20);
            this.label161.TabIndex = 6;
            this.label161.Text = "Tube lens";
            // 
            // textTubeLens
            // 
            this.textTubeLens.Location = new System.Drawing.Point(110, 96);
            this.textTubeLens.Name = "textTubeLens";
            this.textTubeLens.Size = new System.Drawing.Size(70, 20);
            this.textTubeLens.TabIndex = 7;
            this.textTubeLens.Text = "1.75";
            // 
            // label162
            // 
            this.label162.Location = new System.Drawing.Point(6, 125);
            this.label162.Name = "label162";
            this.label162.Size = new System.Drawing.Size(100, 20);
            this.label162.TabIndex = 8;
            this.label162.Text = "V lines";
            // 
            // textVLines
            // 
            this.textVLines.Location = new System.Drawing.Point(110, 122);
            this.textVLines.Name = "textVLines";
            this.textVLines.Size = new System.Drawing.Size(70, 20);
            this.textVLines.TabIndex = 9;
            this.textVLines.Text = "128";
            // 
            // btnPixelSize2
            // 
            this.btnPixelSize2.Location = new System.Drawing.Point(6, 148);
            this.btnPixelSize2.Name = "btnPixelSize2";
            this.btnPixelSize2.Size = new System.Drawing.Size(100, 23);
            this.btnPixelSize2.TabIndex = 10;
            this.btnPixelSize2.Text = "Calc";
            this.btnPixelSize2.UseVisualStyleBackColor = true;
            this.btnPixelSize2.Click += new System.EventHandler(this.btnPixelSize2_Click);
            // 
            // textPixelSize2
            // 
            this.textPixelSize2.Location = new System.Drawing.Point(110, 148);
            this.textPixelSize2.Name = "textPixelSize2";
            this.textPixelSize2.ReadOnly = true;
            this.textPixelSize2.Size = new System.Drawing.Size(70, 20);
            this.textPixelSize2.TabIndex = 11;
            // 
            // groupBox30
            // 
            this.groupBox30.Controls.Add(this.label163);
            this.groupBox30.Controls.Add(this.textPixelSize3);
            this.groupBox30.Location = new System.Drawing.Point(393, 314);
            this.groupBox30.Name = "groupBox30";
            this.groupBox30.Size = new System.Drawing.Size(212, 48);
            this.groupBox30.TabIndex = 5;
            this.groupBox30.TabStop = false;
            this.groupBox30.Text = "Pixel size used";
            // 
            // label163
            // 
            this.label163.Location = new System.Drawing.Point(6, 21);
            this.label163.Name = "label163";
            this.label163.Size = new System.Drawing.Size(100, 20);
            this.label163.TabIndex = 0;
            this.label163.Text = "Pixel size (um)";
            // 
            // textPixelSize3
            // 
            this.textPixelSize3.Location = new System.Drawing.Point(110, 18);
            this.textPixelSize3.Name = "textPixelSize3";
            this.textPixelSize3.Size = new System.Drawing.Size(70, 20);
            this.textPixelSize3.TabIndex = 1;
            this.textPixelSize3.Text = "0.5";
            // 
            // groupBox28
            // 
            this.groupBox28.Controls.Add(this.label164);
            this.groupBox28.Controls.Add(this.nUpDownRepeat);
            this.groupBox28.Controls.Add(this.btnImgForSpeed);
            this.groupBox28.Controls.Add(this.label165);
            this.groupBox28.Controls.Add(this.nUpDownExp);
            this.groupBox28.Controls.Add(this.labelExp);
            this.groupBox28.Controls.Add(this.btnSpeed);
            this.groupBox28.Controls.Add(this.label166);
            this.groupBox28.Controls.Add(this.textSpeed);
            this.groupBox28.Controls.Add(this.label167);
            this.groupBox28.Controls.Add(this.textLineRate);
            this.groupBox28.Location = new System.Drawing.Point(393, 366);
            this.groupBox28.Name = "groupBox28";
            this.groupBox28.Size = new System.Drawing.Size(212, 204);
            this.groupBox28.TabIndex = 6;
            this.groupBox28.TabStop = false;
            this.groupBox28.Text = "Speed from area frames";
            // 
            // label164
            // 
            this.label164.Location = new System.Drawing.Point(6, 21);
            this.label164.Name = "label164";
            this.label164.Size = new System.Drawing.Size(100, 20);
            this.label164.TabIndex = 0;
            this.label164.Text = "Frames";
            // 
            // nUpDownRepeat
            // 
            this.nUpDownRepeat.Location = new System.Drawing.Point(110, 18);
            this.nUpDownRepeat.Maximum = new decimal(new int[] {
            1000,
            0,
            0,
            0});
            this.nUpDownRepeat.Minimum = new decimal(new int[] {
            1,
            0,
            0,
            0});
            this.nUpDownRepeat.Name = "nUpDownRepeat";
            this.nUpDownRepeat.Size = new System.Drawing.Size(70, 20);
            this.nUpDownRepeat.TabIndex = 1;
            this.nUpDownRepeat.Value = new decimal(new int[] {
            10,
            0,
            0,
            0});
            // 
            // btnImgForSpeed
            // 
            this.btnImgForSpeed.Location = new System.Drawing.Point(6, 44);
            this.btnImgForSpeed.Name = "btnImgForSpeed";
            this.btnImgForSpeed.Size = new System.Drawing.Size(130, 23);
            this.btnImgForSpeed.TabIndex = 2;
            this.btnImgForSpeed.Text = "Acquire frames";
            this.btnImgForSpeed.UseVisualStyleBackColor = true;
            this.btnImgForSpeed.Click += new System.EventHandler(this.btnImgForSpeed_Click);
            // 
            // label165
            // 
            this.label165.Location = new System.Drawing.Point(6, 73);
            this.label165.Name = "label165";
            this.label165.Size = new System.Drawing.Size(100, 20);
            this.label165.TabIndex = 3;
            this.label165.Text = "Exposure (ms)";
            // 
            // nUpDownExp
            // 
            this.nUpDownExp.DecimalPlaces = 3;
            this.nUpDownExp.Location = new System.Drawing.Point(110, 70);
            this.nUpDownExp.Maximum = new decimal(new int[] {
            100000,
            0,
            0,
            0});
            this.nUpDownExp.Name = "nUpDownExp";
            this.nUpDownExp.Size = new System.Drawing.Size(90, 20);
            this.nUpDownExp.TabIndex = 4;
            this.nUpDownExp.Value = new decimal(new int[] {
            10,
            0,
            0,
            0});
            this.nUpDownExp.ValueChanged += new System.EventHandler(this.nUpDownExp_ValueChanged);
            // 
            // labelExp
            // 
            this.labelExp.Location = new System.Drawing.Point(6, 96);
            this.labelExp.Name = "labelExp";
            this.labelExp.Size = new System.Drawing.Size(196, 20);
            this.labelExp.TabIndex = 5;
            this.labelExp.Text = "Range(...)";
            // 
            // btnSpeed
            // 
            this.btnSpeed.Location = new System.Drawing.Point(6, 122);
            this.btnSpeed.Name = "btnSpeed";
            this.btnSpeed.Size = new System.Drawing.Size(100, 23);
            this.btnSpeed.TabIndex = 6;
            this.btnSpeed.Text = "Calc speed";
            this.btnSpeed.UseVisualStyleBackColor = true;
            this.btnSpeed.Click += new System.EventHandler(this.btnSpeed_Click);
            // 
            // label166
            // 
            this.label166.Location = new System.Drawing.Point(6, 151);
            this.label166.Name = "label166";
            this.label166.Size = new System.Drawing.Size(100, 20);
            this.label166.TabIndex = 7;
            this.label166.Text = "Speed (um/s)";
            // 
            // textSpeed
            // 
            this.textSpeed.Location = new System.Drawing.Point(110, 148);
            this.textSpeed.Name = "textSpeed";
            this.textSpeed.ReadOnly = true;
            this.textSpeed.Size = new System.Drawing.Size(90, 20);
            this.textSpeed.TabIndex = 8;
            // 
            // label167
            // 
            this.label167.Location = new System.Drawing.Point(6, 177);
            this.label167.Name = "label167";
            this.label167.Size = new System.Drawing.Size(100, 20);
            this.label167.TabIndex = 9;
            this.label167.Text = "Line rate (Hz)";
            // 
            // textLineRate
            // 
            this.textLineRate.Location = new System.Drawing.Point(110, 174);
            this.textLineRate.Name = "textLineRate";
            this.textLineRate.ReadOnly = true;
            this.textLineRate.Size = new System.Drawing.Size(90, 20);
            this.textLineRate.TabIndex = 10;
            // 
            // tabPage3
            // 
            this.tabPage3.Controls.Add(this.groupBox31);
            this.tabPage3.Controls.Add(this.groupBox32);
            this.tabPage3.Controls.Add(this.groupBox33);
            this.tabPage3.Controls.Add(this.groupBox34);
            this.tabPage3.Location = new System.Drawing.Point(4, 22);
            this.tabPage3.Name = "tabPage3";
            this.tabPage3.Padding = new System.Windows.Forms.Padding(3);
            this.tabPage3.Size = new System.Drawing.Size(612, 882);
            this.tabPage3.TabIndex = 2;
            this.tabPage3.Text = "Scan";
            this.tabPage3.UseVisualStyleBackColor = true;
            // 
            // groupBox31
            // 
            this.groupBox31.Controls.Add(this.label168);
            this.groupBox31.Controls.Add(this.numericUpDown2);
            this.groupBox31.Controls.Add(this.label169);
            this.groupBox31.Controls.Add(this.numericUpDown12);
            this.groupBox31.Controls.Add(this.button5);
            this.groupBox31.Controls.Add(this.label170);
            this.groupBox31.Controls.Add(this.textBox27);
            this.groupBox31.Controls.Add(this.label171);
            this.groupBox31.Controls.Add(this.textBox16);
            this.groupBox31.Controls.Add(this.button6);
            this.groupBox31.Controls.Add(this.label172);
            this.groupBox31.Controls.Add(this.textBox17);
            this.groupBox31.Controls.Add(this.label173);
            this.groupBox31.Controls.Add(this.textBox19);
            this.groupBox31.Controls.Add(this.label174);
            this.groupBox31.Controls.Add(this.textBox13);
            this.groupBox31.Controls.Add(this.label175);
            this.groupBox31.Controls.Add(this.textBox18);
            this.groupBox31.Controls.Add(this.checkBox12);
            this.groupBox31.Controls.Add(this.chkScanRange);
            this.groupBox31.Location = new System.Drawing.Point(3, 4);
            this.groupBox31.Name = "groupBox31";
            this.groupBox31.Size = new System.Drawing.Size(296, 282);
            this.groupBox31.TabIndex = 0;
            this.groupBox31.TabStop = false;
            this.groupBox31.Text = "Scan settings";
            // 
            // label168
            // 
            this.label168.Location = new System.Drawing.Point(6, 21);
            this.label168.Name = "label168";
            this.label168.Size = new System.Drawing.Size(130, 20);
            this.label168.TabIndex = 0;
            this.label168.Text = "Speed forward (mm/s)";
            // 
            // numericUpDown2
            // 
            this.numericUpDown2.Location = new System.Drawing.Point(140, 18);
            this.numericUpDown2.Minimum = new decimal(new int[] {
            1,
            0,
            0,
            0});
            this.numericUpDown2.Name = "numericUpDown2";
            this.numericUpDown2.Size = new System.Drawing.Size(60, 20);
            this.numericUpDown2.TabIndex = 1;
            this.numericUpDown2.Value = new decimal(new int[] {
            10,
            0,
            0,
            0});
            // 
            // label169
            // 
            this.label169.Location = new System.Drawing.Point(6, 47);
            this.label169.Name = "label169";
            this.label169.Size = new System.Drawing.Size(130, 20);
            this.label169.TabIndex = 2;
            this.label169.Text = "Speed back (mm/s)";
            // 
            // numericUpDown12
            // 
            this.numericUpDown12.Location = new System.Drawing.Point(140, 44);
            this.numericUpDown12.Minimum = new decimal(new int[] {
            1,
            0,
            0,
            0});
            this.numericUpDown12.Name = "numericUpDown12";
            this.numericUpDown12.Size = new System.Drawing.Size(60, 20);
            this.numericUpDown12.TabIndex = 3;
            this.numericUpDown12.Value = new decimal(new int[] {
            10,
            0,
            0,
            0});
            // 
            // button5
            // 
            this.button5.Location = new System.Drawing.Point(204, 44);
            this.button5.Name = "button5";
            this.button5.Size = new System.Drawing.Size(80, 23);
            this.button5.TabIndex = 4;
            this.button5.Text = "Set speeds";
            this.button5.UseVisualStyleBackColor = true;
            this.button5.Click += new System.EventHandler(this.button5_Click);
            // 
            // label170
            // 
            this.label170.Location = new System.Drawing.Point(6, 73);
            this.label170.Name = "label170";
            this.label170.Size = new System.Drawing.Size(130, 20);
            this.label170.TabIndex = 5;
            this.label170.Text = "Range forward";
            // 
            // textBox27
            // 
            this.textBox27.Location = new System.Drawing.Point(140, 70);
            this.textBox27.Name = "textBox27";
            this.textBox27.Size = new System.Drawing.Size(80, 20);
            this.textBox27.TabIndex = 6;
            this.textBox27.Text = "250000";
            // 
            // label171
            // 
            this.label171.Location = new System.Drawing.Point(6, 99);
            this.label171.Name = "label171";
            this.label171.Size = new System.Drawing.Size(130, 20);
            this.label171.TabIndex = 7;
            this.label171.Text = "Range back";
            // 
            // textBox16
            // 
            this.textBox16.Location = new System.Drawing.Point(140, 96);
            this.textBox16.Name = "textBox16";
            this.textBox16.Size = new System.Drawing.Size(80, 20);
            this.textBox16.TabIndex = 8;
            this.textBox16.Text = "50000";
            // 
            // button6
            // 
            this.button6.Location = new System.Drawing.Point(224, 96);
            this.button6.Name = "button6";
            this.button6.Size = new System.Drawing.Size(66, 23);
            this.button6.TabIndex = 9;
            this.button6.Text = "Set range";
            this.button6.UseVisualStyleBackColor = true;
            this.button6.Click += new System.EventHandler(this.button6_Click);
            // 
            // label172
            // 
            this.label172.Location = new System.Drawing.Point(6, 125);
            this.label172.Name = "label172";
            this.label172.Size = new System.Drawing.Size(130, 20);
            this.label172.TabIndex = 10;
            this.label172.Text = "Start position forward";
            // 
            // textBox17
            // 
            this.textBox17.Location = new System.Drawing.Point(140, 122);
            this.textBox17.Name = "textBox17";
            this.textBox17.Size = new System.Drawing.Size(80, 20);
            this.textBox17.TabIndex = 11;
            this.textBox17.Text = "50000";
            // 
            // label173
            // 
            this.label173.Location = new System.Drawing.Point(6, 151);
            this.label173.Name = "label173";
            this.label173.Size = new System.Drawing.Size(130, 20);
            this.label173.TabIndex = 12;
            this.label173.Text = "Start position back";
            // 
            // textBox19
            // 
            this.textBox19.Location = new System.Drawing.Point(140, 148);
            this.textBox19.Name = "textBox19";
            this.textBox19.Size = new System.Drawing.Size(80, 20);
            this.textBox19.TabIndex = 13;
            this.textBox19.Text = "250000";
            // 
            // label174
            // 
            this.label174.Location = new System.Drawing.Point(6, 177);
            this.label174.Name = "label174";
            this.label174.Size = new System.Drawing.Size(130, 20);
            this.label174.TabIndex = 14;
            this.label174.Text = "Line rate (Hz)";
            // 
            // textBox13
            // 
            this.textBox13.Location = new System.Drawing.Point(140, 174);
            this.textBox13.Name = "textBox13";
            this.textBox13.Size = new System.Drawing.Size(80, 20);
            this.textBox13.TabIndex = 15;
            this.textBox13.Text = "20000";
            // 
            // label175
            // 
            this.label175.Location = new System.Drawing.Point(6, 203);
            this.label175.Name = "label175";
            this.label175.Size = new System.Drawing.Size(130, 20);
            this.label175.TabIndex = 16;
            this.label175.Text = "Off-trigger lines";
            // 
            // textBox18
            // 
            this.textBox18.Location = new System.Drawing.Point(140, 200);
            this.textBox18.Name = "textBox18";
            this.textBox18.Size = new System.Drawing.Size(80, 20);
            this.textBox18.TabIndex = 17;
            this.textBox18.Text = "0";
            // 
            // checkBox12
            // 
            this.checkBox12.Location = new System.Drawing.Point(6, 226);
            this.checkBox12.Name = "checkBox12";
            this.checkBox12.Size = new System.Drawing.Size(260, 23);
            this.checkBox12.TabIndex = 18;
            this.checkBox12.Text = "Add frame lines to off-trigger";
            this.checkBox12.UseVisualStyleBackColor = true;
            // 
            // chkScanRange
            // 
            this.chkScanRange.Location = new System.Drawing.Point(6, 252);
            this.chkScanRange.Name = "chkScanRange";
            this.chkScanRange.Size = new System.Drawing.Size(260, 23);
            this.chkScanRange.TabIndex = 19;
            this.chkScanRange.Text = "Check the scan range first";
            this.chkScanRange.UseVisualStyleBackColor = true;
            // 
            // groupBox32
            // 
            this.groupBox32.Controls.Add(this.radioButton1);
            this.groupBox32.Controls.Add(this.radioButton2);
            this.groupBox32.Controls.Add(this.radioButton3);
            this.groupBox32.Controls.Add(this.radioButton4);
            this.groupBox32.Controls.Add(this.radioLaneNum);
            this.groupBox32.Controls.Add(this.textLaneNum);
            this.groupBox32.Location = new System.Drawing.Point(3, 290);
            this.groupBox32.Name = "groupBox32";
            this.groupBox32.Size = new System.Drawing.Size(296, 48);
            this.groupBox32.TabIndex = 1;
            this.groupBox32.TabStop = false;
            this.groupBox32.Text = "Lanes";
            // 
            // radioButton1
            // 
            this.radioButton1.Location = new System.Drawing.Point(6, 18);
            this.radioButton1.Name = "radioButton1";
            this.radioButton1.Size = new System.Drawing.Size(40, 23);
            this.radioButton1.TabIndex = 0;
            this.radioButton1.Text = "2";
            this.radioButton1.UseVisualStyleBackColor = true;
            // 
            // radioButton2
            // 
            this.radioButton2.Location = new System.Drawing.Point(50, 18);
            this.radioButton2.Name = "radioButton2";
            this.radioButton2.Size = new System.Drawing.Size(40, 23);
            this.radioButton2.TabIndex = 1;
            this.radioButton2.Text = "4";
            this.radioButton2.UseVisualStyleBackColor = true;
            // 
            // radioButton3
            // 
            this.radioButton3.Location = new System.Drawing.Point(94, 18);
            this.radioButton3.Name = "radioButton3";
            this.radioButton3.Size = new System.Drawing.Size(40, 23);
            this.radioButton3.TabIndex = 2;
            this.radioButton3.Text = "6";
            this.radioButton3.UseVisualStyleBackColor = true;
            // 
            // radioButton4
            // 
            this.radioButton4.Location = new System.Drawing.Point(138, 18);
            this.radioButton4.Name = "radioButton4";
            this.radioButton4.Size = new System.Drawing.Size(40, 23);
            this.radioButton4.TabIndex = 3;
            this.radioButton4.Text = "8";
            this.radioButton4.UseVisualStyleBackColor = true;
            // 
            // radioLaneNum
            // 
            this.radioLaneNum.Location = new System.Drawing.Point(182, 18);
            this.radioLaneNum.Name = "radioLaneNum";
            this.radioLaneNum.Size = new System.Drawing.Size(64, 23);
            this.radioLaneNum.TabIndex = 4;
            this.radioLaneNum.Text = "Custom";
            this.radioLaneNum.UseVisualStyleBackColor = true;
            // 
            // textLaneNum
            // 
            this.textLaneNum.Location = new System.Drawing.Point(250, 18);
            this.textLaneNum.Name = "textLaneNum";
            this.textLaneNum.Size = new System.Drawing.Size(40, 20);
            this.textLaneNum.TabIndex = 5;
            this.textLaneNum.Text = "2";
            // 
            // groupBox33
            // 
            this.groupBox33.Controls.Add(this.button49);
            this.groupBox33.Controls.Add(this.button51);
            this.groupBox33.Controls.Add(this.btnMultiFW);
            this.groupBox33.Controls.Add(this.btnAreaScan);
            this.groupBox33.Controls.Add(this.button72);
            this.groupBox33.Controls.Add(this.button73);
            this.groupBox33.Controls.Add(this.label176);
            this.groupBox33.Controls.Add(this.numericUpDown14);
            this.groupBox33.Controls.Add(this.label177);
            this.groupBox33.Controls.Add(this.numericUpDown17);
            this.groupBox33.Controls.Add(this.label178);
            this.groupBox33.Controls.Add(this.numericUpDown15);
            this.groupBox33.Controls.Add(this.checkBox5);
            this.groupBox33.Location = new System.Drawing.Point(303, 4);
            this.groupBox33.Name = "groupBox33";
            this.groupBox33.Size = new System.Drawing.Size(296, 178);
            this.groupBox33.TabIndex = 2;
            this.groupBox33.TabStop = false;
            this.groupBox33.Text = "Scan";
            // 
            // button49
            // 
            this.button49.Location = new System.Drawing.Point(6, 18);
            this.button49.Name = "button49";
            this.button49.Size = new System.Drawing.Size(136, 23);
            this.button49.TabIndex = 0;
            this.button49.Text = "Scan forward";
            this.button49.UseVisualStyleBackColor = true;
            this.button49.Click += new System.EventHandler(this.button49_Click);
            // 
            // button51
            // 
            this.button51.Location = new System.Drawing.Point(146, 18);
            this.button51.Name = "button51";
            this.button51.Size = new System.Drawing.Size(136, 23);
            this.button51.TabIndex = 1;
            this.button51.Text = "Scan backward";
            this.button51.UseVisualStyleBackColor = true;
            this.button51.Click += new System.EventHandler(this.button51_Click);
            // 
            // btnMultiFW
            // 
            this.btnMultiFW.Location = new System.Drawing.Point(6, 44);
            this.btnMultiFW.Name = "btnMultiFW";
            this.btnMultiFW.Size = new System.Drawing.Size(136, 23);
            this.btnMultiFW.TabIndex = 2;
            this.btnMultiFW.Text = "Multi-lane forward";
            this.btnMultiFW.UseVisualStyleBackColor = true;
            this.btnMultiFW.Click += new System.EventHandler(this.btnMultiFW_Click);
            // 
            // btnAreaScan
            // 
            this.btnAreaScan.Location = new System.Drawing.Point(146, 44);
            this.btnAreaScan.Name = "btnAreaScan";
            this.btnAreaScan.Size = new System.Drawing.Size(136, 23);
            this.btnAreaScan.TabIndex = 3;
            this.btnAreaScan.Text = "Area tiling scan";
            this.btnAreaScan.UseVisualStyleBackColor = true;
            this.btnAreaScan.Click += new System.EventHandler(this.btnAreaScan_Click);
            // 
            // button72
            // 
            this.button72.Location = new System.Drawing.Point(6, 70);
            this.button72.Name = "button72";
            this.button72.Size = new System.Drawing.Size(136, 23);
            this.button72.TabIndex = 4;
            this.button72.Text = "Multi-lane both ways";
            this.button72.UseVisualStyleBackColor = true;
            this.button72.Click += new System.EventHandler(this.button72_Click);
            // 
            // button73
            // 
            this.button73.Location = new System.Drawing.Point(146, 70);
            this.button73.Name = "button73";
            this.button73.Size = new System.Drawing.Size(136, 23);
            this.button73.TabIndex = 5;
            this.button73.Text = "Multi-lane one way";
            this.button73.UseVisualStyleBackColor = true;
            this.button73.Click += new System.EventHandler(this.button73_Click);
            // 
            // label176
            // 
            this.label176.Location = new System.Drawing.Point(6, 99);
            this.label176.Name = "label176";
            this.label176.Size = new System.Drawing.Size(80, 20);
            this.label176.TabIndex = 6;
            this.label176.Text = "Skip forward";
            // 
            // numericUpDown14
            // 
            this.numericUpDown14.Location = new System.Drawing.Point(90, 96);
            this.numericUpDown14.Maximum = new decimal(new int[] {
            100000,
            0,
            0,
            0});
            this.numericUpDown14.Name = "numericUpDown14";
            this.numericUpDown14.Size = new System.Drawing.Size(60, 20);
            this.numericUpDown14.TabIndex = 7;
            // 
            // label177
            // 
            this.label177.Location = new System.Drawing.Point(154, 99);
            this.label177.Name = "label177";
            this.label177.Size = new System.Drawing.Size(66, 20);
            this.label177.TabIndex = 8;
            this.label177.Text = "Skip back";
            // 
            // numericUpDown17
            // 
            this.numericUpDown17.Location = new System.Drawing.Point(224, 96);
            this.numericUpDown17.Maximum = new decimal(new int[] {
            100000,
            0,
            0,
            0});
            this.numericUpDown17.Name = "numericUpDown17";
            this.numericUpDown17.Size = new System.Drawing.Size(60, 20);
            this.numericUpDown17.TabIndex = 9;
            // 
            // label178
            // 
            this.label178.Location = new System.Drawing.Point(6, 125);
            this.label178.Name = "label178";
            this.label178.Size = new System.Drawing.Size(80, 20);
            this.label178.TabIndex = 10;
            this.label178.Text = "Repeat";
            // 
            // numericUpDown15
            // 
            this.numericUpDown15.Location = new System.Drawing.Point(90, 122);
            this.numericUpDown15.Maximum = new decimal(new int[] {
            1000,
            0,
            0,
            0});
            this.numericUpDown15.Minimum = new decimal(new int[] {
            1,
            0,
            0,
            0});
            this.numericUpDown15.Name = "numericUpDown15";
            this.numericUpDown15.Size = new System.Drawing.Size(60, 20);
            this.numericUpDown15.TabIndex = 11;
            this.numericUpDown15.Value = new decimal(new int[] {
            1,
            0,
            0,
            0});
            // 
            // checkBox5
            // 
            this.checkBox5.Location = new System.Drawing.Point(6, 148);
            this.checkBox5.Name = "checkBox5";
            this.checkBox5.Size = new System.Drawing.Size(140, 23);
            this.checkBox5.TabIndex = 12;
            this.checkBox5.Text = "Make image";
            this.checkBox5.UseVisualStyleBackColor = true;
            // 
            // groupBox34
            // 
            this.groupBox34.Controls.Add(this.label179);
            this.groupBox34.Controls.Add(this.textBox39);
            this.groupBox34.Controls.Add(this.button27);
            this.groupBox34.Controls.Add(this.label180);
            this.groupBox34.Controls.Add(this.textBox35);
            this.groupBox34.Controls.Add(this.textBox36);
            this.groupBox34.Controls.Add(this.textBox37);
            this.groupBox34.Location = new System.Drawing.Point(303, 186);
            this.groupBox34.Name = "groupBox34";
            this.groupBox34.Size = new System.Drawing.Size(296, 74);
            this.groupBox34.TabIndex = 3;
            this.groupBox34.TabStop = false;
            this.groupBox34.Text = "Scan calculator";
            // 
            // label179
            // 
            this.label179.Location = new System.Drawing.Point(6, 21);
            this.label179.Name = "label179";
            this.label179.Size = new System.Drawing.Size(60, 20);
            this.label179.TabIndex = 0;
            this.label179.Text = "Overlap";
            // 
            // textBox39
            // 
            this.textBox39.Location = new System.Drawing.Point(70, 18);
            this.textBox39.Name = "textBox39";
            this.textBox39.Size = new System.Drawing.Size(60, 20);
            this.textBox39.TabIndex = 1;
            this.textBox39.Text = "0";
            // 
            // button27
            // 
            this.button27.Location = new System.Drawing.Point(134, 18);
            this.button27.Name = "button27";
            this.button27.Size = new System.Drawing.Size(100, 23);
            this.button27.TabIndex = 2;
            this.button27.Text = "Calc scan";
            this.button27.UseVisualStyleBackColor = true;
            this.button27.Click += new System.EventHandler(this.button27_Click);
            // 
            // label180
            // 
            this.label180.Location = new System.Drawing.Point(6, 47);
            this.label180.Name = "label180";
            this.label180.Size = new System.Drawing.Size(60, 20);
            this.label180.TabIndex = 3;
            this.label180.Text = "Results";
            // 
            // textBox35
            // 
            this.textBox35.Location = new System.Drawing.Point(70, 44);
            this.textBox35.Name = "textBox35";
            this.textBox35.ReadOnly = true;
            this.textBox35.Size = new System.Drawing.Size(70, 20);
            this.textBox35.TabIndex = 4;
            // 
            // textBox36
            // 
            this.textBox36.Location = new System.Drawing.Point(144, 44);
            this.textBox36.Name = "textBox36";
            this.textBox36.ReadOnly = true;
            this.textBox36.Size = new System.Drawing.Size(70, 20);
            this.textBox36.TabIndex = 5;
            // 
            // textBox37
            // 
            this.textBox37.Location = new System.Drawing.Point(218, 44);
            this.textBox37.Name = "textBox37";
            this.textBox37.ReadOnly = true;
            this.textBox37.Size = new System.Drawing.Size(70, 20);
            this.textBox37.TabIndex = 6;
            // 
            // tabPage4
            // 
            this.tabPage4.Controls.Add(this.groupBox35);
            this.tabPage4.Location = new System.Drawing.Point(4, 22);
            this.tabPage4.Name = "tabPage4";
            this.tabPage4.Padding = new System.Windows.Forms.Padding(3);
            this.tabPage4.Size = new System.Drawing.Size(612, 882);
            this.tabPage4.TabIndex = 3;
            this.tabPage4.Text = "Stage Correction";
            this.tabPage4.UseVisualStyleBackColor = true;
            // 
            // groupBox35
            // 
            this.groupBox35.Controls.Add(this.btnShadeAcq);
            this.groupBox35.Controls.Add(this.btnBackAcq);
            this.groupBox35.Location = new System.Drawing.Point(3, 4);
            this.groupBox35.Name = "groupBox35";
            this.groupBox35.Size = new System.Drawing.Size(356, 48);
            this.groupBox35.TabIndex = 0;
            this.groupBox35.TabStop = false;
            this.groupBox35.Text = "Shading / background reference by stage scan";
            // 
            // btnShadeAcq
            // 
            this.btnShadeAcq.Location = new System.Drawing.Point(6, 18);
            this.btnShadeAcq.Name = "btnShadeAcq";
            this.btnShadeAcq.Size = new System.Drawing.Size(160, 23);
            this.btnShadeAcq.TabIndex = 0;
            this.btnShadeAcq.Text = "Acquire shading";
            this.btnShadeAcq.UseVisualStyleBackColor = true;
            this.btnShadeAcq.Click += new System.EventHandler(this.btnShadeAcq_Click);
            // 
            // btnBackAcq
            // 
            this.btnBackAcq.Location = new System.Drawing.Point(170, 18);
            this.btnBackAcq.Name = "btnBackAcq";
            this.btnBackAcq.Size = new System.Drawing.Size(160, 23);
            this.btnBackAcq.TabIndex = 1;
            this.btnBackAcq.Text = "Acquire background";
            this.btnBackAcq.UseVisualStyleBackColor = true;
            this.btnBackAcq.Click += new System.EventHandler(this.btnBackAcq_Click);
            // 
            // tabPage5
            // 
            this.tabPage5.Controls.Add(this.groupBox36);
            this.tabPage5.Controls.Add(this.groupBox37);
            this.tabPage5.Controls.Add(this.groupBox38);
            this.tabPage5.Location = new System.Drawing.Point(4, 22);
            this.tabPage5.Name = "tabPage5";
            this.tabPage5.Padding = new System.Windows.Forms.Padding(3);
            this.tabPage5.Size = new System.Drawing.Size(612, 882);
            this.tabPage5.TabIndex = 4;
            this.tabPage5.Text = "Focus / Shutter";
            this.tabPage5.UseVisualStyleBackColor = true;
            // 
            // groupBox36
            // 
            this.groupBox36.Controls.Add(this.label181);
            this.groupBox36.Controls.Add(this.comboBox24);
            this.groupBox36.Controls.Add(this.button82);
            this.groupBox36.Controls.Add(this.button83);
            this.groupBox36.Controls.Add(this.label182);
            this.groupBox36.Controls.Add(this.numericUpDown24);
            this.groupBox36.Controls.Add(this.button84);
            this.groupBox36.Controls.Add(this.button85);
            this.groupBox36.Location = new System.Drawing.Point(3, 4);
            this.groupBox36.Name = "groupBox36";
            this.groupBox36.Size = new System.Drawing.Size(296, 100);
            this.groupBox36.TabIndex = 0;
            this.groupBox36.TabStop = false;
            this.groupBox36.Text = "Z focus";
            // 
            // label181
            // 
            this.label181.Location = new System.Drawing.Point(6, 21);
            this.label181.Name = "label181";
            this.label181.Size = new System.Drawing.Size(40, 20);
            this.label181.TabIndex = 0;
            this.label181.Text = "Port";
            // 
            // comboBox24
            // 
            this.comboBox24.DropDownStyle = System.Windows.Forms.ComboBoxStyle.DropDownList;
            this.comboBox24.FormattingEnabled = true;
            this.comboBox24.Items.AddRange(new object[] {
            "COM1",
            "COM2",
            "COM3",
            "COM4",
            "COM5",
            "COM6",
            "COM7",
            "COM8",
            "COM9",
            "COM10",
            "COM11",
            "COM12",
            "COM13",
            "COM14",
            "COM15",
            "COM16"});
            this.comboBox24.Location = new System.Drawing.Point(50, 18);
            this.comboBox24.Name = "comboBox24";
            this.comboBox24.Size = new System.Drawing.Size(80, 21);
            this.comboBox24.TabIndex = 1;
            // 
            // button82
            // 
            this.button82.Location = new System.Drawing.Point(134, 18);
            this.button82.Name = "button82";
            this.button82.Size = new System.Drawing.Size(70, 23);
            this.button82.TabIndex = 2;
            this.button82.Text = "Open";
            this.button82.UseVisualStyleBackColor = true;
            this.button82.Click += new System.EventHandler(this.button82_Click);
            // 
            // button83
            // 
            this.button83.Location = new System.Drawing.Point(208, 18);
            this.button83.Name = "button83";
            this.button83.Size = new System.Drawing.Size(70, 23);
            this.button83.TabIndex = 3;
            this.button83.Text = "Close";
            this.button83.UseVisualStyleBackColor = true;
            this.button83.Click += new System.EventHandler(this.button83_Click);
            // 
            // label182
            // 
            this.label182.Location = new System.Drawing.Point(6, 47);
            this.label182.Name = "label182";
            this.label182.Size = new System.Drawing.Size(90, 20);
            this.label182.TabIndex = 4;
            this.label182.Text = "Escape pulses";
            // 
            // numericUpDown24
            // 
            this.numericUpDown24.Location = new System.Drawing.Point(100, 44);
            this.numericUpDown24.Maximum = new decimal(new int[] {
            10000000,
            0,
            0,
            0});
            this.numericUpDown24.Name = "numericUpDown24";
            this.numericUpDown24.Size = new System.Drawing.Size(90, 20);
            this.numericUpDown24.TabIndex = 5;
            this.numericUpDown24.Value = new decimal(new int[] {
            2000,
            0,
            0,
            0});
            // 
            // button84
            // 
            this.button84.Location = new System.Drawing.Point(6, 70);
            this.button84.Name = "button84";
            this.button84.Size = new System.Drawing.Size(110, 23);
            this.button84.TabIndex = 6;
            this.button84.Text = "Escape Z";
            this.button84.UseVisualStyleBackColor = true;
            this.button84.Click += new System.EventHandler(this.button84_Click);
            // 
            // button85
            // 
            this.button85.Location = new System.Drawing.Point(120, 70);
            this.button85.Name = "button85";
            this.button85.Size = new System.Drawing.Size(110, 23);
            this.button85.TabIndex = 7;
            this.button85.Text = "Return Z";
            this.button85.UseVisualStyleBackColor = true;
            this.button85.Click += new System.EventHandler(this.button85_Click);
            // 
            // groupBox37
            // 
            this.groupBox37.Controls.Add(this.label183);
            this.groupBox37.Controls.Add(this.comboBox23);
            this.groupBox37.Controls.Add(this.button87);
            this.groupBox37.Controls.Add(this.button88);
            this.groupBox37.Controls.Add(this.checkBox10);
            this.groupBox37.Location = new System.Drawing.Point(3, 108);
            this.groupBox37.Name = "groupBox37";
            this.groupBox37.Size = new System.Drawing.Size(296, 74);
            this.groupBox37.TabIndex = 1;
            this.groupBox37.TabStop = false;
            this.groupBox37.Text = "Shutter";
            // 
            // label183
            // 
            this.label183.Location = new System.Drawing.Point(6, 21);
            this.label183.Name = "label183";
            this.label183.Size = new System.Drawing.Size(40, 20);
            this.label183.TabIndex = 0;
            this.label183.Text = "Port";
            // 
            // comboBox23
            // 
            this.comboBox23.DropDownStyle = System.Windows.Forms.ComboBoxStyle.DropDownList;
            this.comboBox23.FormattingEnabled = true;
            this.comboBox23.Items.AddRange(new object[] {
            "COM1",
            "COM2",
            "COM3",
            "COM4",
            "COM5",
            "COM6",
            "COM7",
            "COM8",
            "COM9",
            "COM10",
            "COM11",
            "COM12",
            "COM13",
            "COM14",
            "COM15",
            "COM16"});
            this.comboBox23.Location = new System.Drawing.Point(50, 18);
            this.comboBox23.Name = "comboBox23";
            this.comboBox23.Size = new System.Drawing.Size(80, 21);
            this.comboBox23.TabIndex = 1;
            // 
            // button87
            // 
            this.button87.Location = new System.Drawing.Point(134, 18);
            this.button87.Name = "button87";
            this.button87.Size = new System.Drawing.Size(70, 23);
            this.button87.TabIndex = 2;
            this.button87.Text = "Open";
            this.button87.UseVisualStyleBackColor = true;
            this.button87.Click += new System.EventHandler(this.button87_Click);
            // 
            // button88
            // 
            this.button88.Location = new System.Drawing.Point(208, 18);
            this.button88.Name = "button88";
            this.button88.Size = new System.Drawing.Size(70, 23);
            this.button88.TabIndex = 3;
            this.button88.Text = "Close";
            this.button88.UseVisualStyleBackColor = true;
            this.button88.Click += new System.EventHandler(this.button88_Click);
            // 
            // checkBox10
            // 
            this.checkBox10.Location = new System.Drawing.Point(6, 44);
            this.checkBox10.Name = "checkBox10";
            this.checkBox10.Size = new System.Drawing.Size(240, 23);
            this.checkBox10.TabIndex = 4;
            this.checkBox10.Text = "Use the shutter during live";
            this.checkBox10.UseVisualStyleBackColor = true;
            // 
            // groupBox38
            // 
            this.groupBox38.Controls.Add(this.checkBox6);
            this.groupBox38.Controls.Add(this.label184);
            this.groupBox38.Controls.Add(this.comboBox19);
            this.groupBox38.Controls.Add(this.dataGridView1);
            this.groupBox38.Location = new System.Drawing.Point(303, 4);
            this.groupBox38.Name = "groupBox38";
            this.groupBox38.Size = new System.Drawing.Size(296, 291);
            this.groupBox38.TabIndex = 2;
            this.groupBox38.TabStop = false;
            this.groupBox38.Text = "Focus correction";
            // 
            // checkBox6
            // 
            this.checkBox6.Location = new System.Drawing.Point(6, 18);
            this.checkBox6.Name = "checkBox6";
            this.checkBox6.Size = new System.Drawing.Size(150, 23);
            this.checkBox6.TabIndex = 0;
            this.checkBox6.Text = "Focus correction on";
            this.checkBox6.UseVisualStyleBackColor = true;
            this.checkBox6.CheckedChanged += new System.EventHandler(this.checkBox6_CheckedChanged);
            // 
            // label184
            // 
            this.label184.Location = new System.Drawing.Point(160, 21);
            this.label184.Name = "label184";
            this.label184.Size = new System.Drawing.Size(40, 20);
            this.label184.TabIndex = 1;
            this.label184.Text = "Lane";
            // 
            // comboBox19
            // 
            this.comboBox19.DropDownStyle = System.Windows.Forms.ComboBoxStyle.DropDownList;
            this.comboBox19.FormattingEnabled = true;
            this.comboBox19.Items.AddRange(new object[] {
            "1",
            "2",
            "3",
            "4",
            "5",
            "6",
            "7",
            "8"});
            this.comboBox19.Location = new System.Drawing.Point(204, 18);
            this.comboBox19.Name = "comboBox19";
            this.comboBox19.SelectedIndex = 0;
            this.comboBox19.Size = new System.Drawing.Size(60, 21);
            this.comboBox19.TabIndex = 2;
            // 
            // dataGridView1
            // 
            this.dataGridView1.AllowUserToAddRows = false;
            this.dataGridView1.AllowUserToDeleteRows = false;
            this.dataGridView1.ColumnHeadersHeightSizeMode = System.Windows.Forms.DataGridViewColumnHeadersHeightSizeMode.AutoSize;
            this.dataGridView1.Columns.AddRange(new System.Windows.Forms.DataGridViewColumn[] {
            this.ColumnLane,
            this.ColumnY1,
            this.ColumnZ1,
            this.ColumnY2,
            this.ColumnZ2});
            this.dataGridView1.Location = new System.Drawing.Point(6, 44);
            this.dataGridView1.Name = "dataGridView1";
            this.dataGridView1.RowHeadersVisible = false;
            this.dataGridView1.RowTemplate.Height = 21;
            this.dataGridView1.Size = new System.Drawing.Size(284, 240);
            this.dataGridView1.TabIndex = 3;
            // 
            // ColumnLane
            // 
            this.ColumnLane.HeaderText = "Lane";
            this.ColumnLane.Name = "ColumnLane";
            this.ColumnLane.Width = 40;
            // 
            // ColumnY1
            // 
            this.ColumnY1.HeaderText = "Y1";
            this.ColumnY1.Name = "ColumnY1";
            this.ColumnY1.Width = 60;
            // 
            // ColumnZ1
            // 
            this.ColumnZ1.HeaderText = "Z1";
            this.ColumnZ1.Name = "ColumnZ1";
            this.ColumnZ1.Width = 60;
            // 
            // ColumnY2
            // 
            this.ColumnY2.HeaderText = "Y2";
            this.ColumnY2.Name = "ColumnY2";
            this.ColumnY2.Width = 60;
            // 
            // ColumnZ2
            // 
            this.ColumnZ2.HeaderText = "Z2";
            this.ColumnZ2.Name = "ColumnZ2";
            this.ColumnZ2.Width = 60;
            // 
            // tabPage6
            // 
            this.tabPage6.Controls.Add(this.groupBox39);
            this.tabPage6.Controls.Add(this.groupBox40);
            this.tabPage6.Location = new System.Drawing.Point(4, 22);
            this.tabPage6.Name = "tabPage6";
            this.tabPage6.Padding = new System.Windows.Forms.Padding(3);
            this.tabPage6.Size = new System.Drawing.Size(612, 882);
            this.tabPage6.TabIndex = 5;
            this.tabPage6.Text = "Demo";
            this.tabPage6.UseVisualStyleBackColor = true;
            // 
            // groupBox39
            // 
            this.groupBox39.Controls.Add(this.label185);
            this.groupBox39.Controls.Add(this.cmbDemo);
            this.groupBox39.Controls.Add(this.label186);
            this.groupBox39.Controls.Add(this.numericUpDown25);
            this.groupBox39.Controls.Add(this.label187);
            this.groupBox39.Controls.Add(this.nUpDownYSpeed);
            this.groupBox39.Controls.Add(this.label188);
            this.groupBox39.Controls.Add(this.nUpDownAreaSkip);
            this.groupBox39.Controls.Add(this.label189);
            this.groupBox39.Controls.Add(this.nUpDownWait);
            this.groupBox39.Controls.Add(this.button89);
            this.groupBox39.Controls.Add(this.button91);
            this.groupBox39.Controls.Add(this.textDemoTime);
            this.groupBox39.Location = new System.Drawing.Point(3, 4);
            this.groupBox39.Name = "groupBox39";
            this.groupBox39.Size = new System.Drawing.Size(296, 178);
            this.groupBox39.TabIndex = 0;
            this.groupBox39.TabStop = false;
            this.groupBox39.Text = "Demo";
            // 
            // label185
            // 
            this.label185.Location = new System.Drawing.Point(6, 21);
            this.label185.Name = "label185";
            this.label185.Size = new System.Drawing.Size(80, 20);
            this.label185.TabIndex = 0;
            this.label185.Text = "Demo";
            // 
            // cmbDemo
            // 
            this.cmbDemo.DropDownStyle = System.Windows.Forms.ComboBoxStyle.DropDownList;
            this.cmbDemo.FormattingEnabled = true;
            this.cmbDemo.Items.AddRange(new object[] {
            "TDI demo",
            "Area + TDI demo"});
            this.cmbDemo.Location = new System.Drawing.Point(90, 18);
            this.cmbDemo.Name = "cmbDemo";
            this.cmbDemo.Size = new System.Drawing.Size(160, 21);
            this.cmbDemo.TabIndex = 1;
            this.cmbDemo.SelectedIndexChanged += new System.EventHandler(this.cmbDemo_SelectedIndexChanged);
            // 
            // label186
            // 
            this.label186.Location = new System.Drawing.Point(6, 47);
            this.label186.Name = "label186";
            this.label186.Size = new System.Drawing.Size(80, 20);
            this.label186.TabIndex = 2;
            this.label186.Text = "Interval (s)";
            // 
            // numericUpDown25
            // 
            this.numericUpDown25.Location = new System.Drawing.Point(90, 44);
            this.numericUpDown25.Maximum = new decimal(new int[] {
            3600,
            0,
            0,
            0});
            this.numericUpDown25.Minimum = new decimal(new int[] {
            1,
            0,
            0,
            0});
            this.numericUpDown25.Name = "numericUpDown25";
            this.numericUpDown25.Size = new System.Drawing.Size(70, 20);
            this.numericUpDown25.TabIndex = 3;
            this.numericUpDown25.Value = new decimal(new int[] {
            60,
            0,
            0,
            0});
            // 
            // label187
            // 
            this.label187.Location = new System.Drawing.Point(6, 73);
            this.label187.Name = "label187";
            this.label187.Size = new System.Drawing.Size(80, 20);
            this.label187.TabIndex = 4;
            this.label187.Text = "Y speed";
            // 
            // nUpDownYSpeed
            // 
            this.nUpDownYSpeed.Location = new System.Drawing.Point(90, 70);
            this.nUpDownYSpeed.Minimum = new decimal(new int[] {
            1,
            0,
            0,
            0});
            this.nUpDownYSpeed.Name = "nUpDownYSpeed";
            this.nUpDownYSpeed.Size = new System.Drawing.Size(70, 20);
            this.nUpDownYSpeed.TabIndex = 5;
            this.nUpDownYSpeed.Value = new decimal(new int[] {
            10,
            0,
            0,
            0});
            // 
            // label188
            // 
            this.label188.Location = new System.Drawing.Point(164, 73);
            this.label188.Name = "label188";
            this.label188.Size = new System.Drawing.Size(60, 20);
            this.label188.TabIndex = 6;
            this.label188.Text = "Area skip";
            // 
            // nUpDownAreaSkip
            // 
            this.nUpDownAreaSkip.Location = new System.Drawing.Point(228, 70);
            this.nUpDownAreaSkip.Maximum = new decimal(new int[] {
            1000,
            0,
            0,
            0});
            this.nUpDownAreaSkip.Name = "nUpDownAreaSkip";
            this.nUpDownAreaSkip.Size = new System.Drawing.Size(50, 20);
            this.nUpDownAreaSkip.TabIndex = 7;
            // 
            // label189
            // 
            this.label189.Location = new System.Drawing.Point(6, 99);
            this.label189.Name = "label189";
            this.label189.Size = new System.Drawing.Size(80, 20);
            this.label189.TabIndex = 8;
            this.label189.Text = "Wait (ms)";
            // 
            // nUpDownWait
            // 
            this.nUpDownWait.Location = new System.Drawing.Point(90, 96);
            this.nUpDownWait.Maximum = new decimal(new int[] {
            59000,
            0,
            0,
            0});
            this.nUpDownWait.Name = "nUpDownWait";
            this.nUpDownWait.Size = new System.Drawing.Size(70, 20);
            this.nUpDownWait.TabIndex = 9;
            this.nUpDownWait.Value = new decimal(new int[] {
            100,
            0,
            0,
            0});
            // 
            // button89
            // 
            this.button89.Location = new System.Drawing.Point(6, 122);
            this.button89.Name = "button89";
            this.button89.Size = new System.Drawing.Size(110, 23);
            this.button89.TabIndex = 10;
            this.button89.Text = "Start demo";
            this.button89.UseVisualStyleBackColor = true;
            this.button89.Click += new System.EventHandler(this.button89_Click);
            // 
            // button91
            // 
            this.button91.Location = new System.Drawing.Point(120, 122);
            this.button91.Name = "button91";
            this.button91.Size = new System.Drawing.Size(110, 23);
            this.button91.TabIndex = 11;
            this.button91.Text = "Stop demo";
            this.button91.UseVisualStyleBackColor = true;
            this.button91.Click += new System.EventHandler(this.button91_Click);
            // 
            // textDemoTime
            // 
            this.textDemoTime.Location = new System.Drawing.Point(6, 148);
            this.textDemoTime.Name = "textDemoTime";
            this.textDemoTime.ReadOnly = true;
            this.textDemoTime.Size = new System.Drawing.Size(226, 20);
            this.textDemoTime.TabIndex = 12;
            this.textDemoTime.Visible = false;
            // 
            // groupBox40
            // 
            this.groupBox40.Controls.Add(this.checkBox11);
            this.groupBox40.Location = new System.Drawing.Point(3, 186);
            this.groupBox40.Name = "groupBox40";
            this.groupBox40.Size = new System.Drawing.Size(296, 48);
            this.groupBox40.TabIndex = 1;
            this.groupBox40.TabStop = false;
            this.groupBox40.Text = "Area live";
            // 
            // checkBox11
            // 
            this.checkBox11.Appearance = System.Windows.Forms.Appearance.Button;
            this.checkBox11.Location = new System.Drawing.Point(6, 18);
            this.checkBox11.Name = "checkBox11";
            this.checkBox11.Size = new System.Drawing.Size(100, 23);
            this.checkBox11.TabIndex = 0;
            this.checkBox11.Text = "Start Live";
            this.checkBox11.TextAlign = System.Drawing.ContentAlignment.MiddleCenter;
            this.checkBox11.UseVisualStyleBackColor = true;
            this.checkBox11.CheckedChanged += new System.EventHandler(this.checkBox11_CheckedChanged);
            // 
            // tabPage7
            // 
            this.tabPage7.Controls.Add(this.groupBox41);
            this.tabPage7.Controls.Add(this.groupBox42);
            this.tabPage7.Controls.Add(this.groupBox43);
            this.tabPage7.Controls.Add(this.groupBox44);
            this.tabPage7.Controls.Add(this.groupBox45);
            this.tabPage7.Controls.Add(this.groupBox46);
            this.tabPage7.Location = new System.Drawing.Point(4, 22);
            this.tabPage7.Name = "tabPage7";
            this.tabPage7.Padding = new System.Windows.Forms.Padding(3);
            this.tabPage7.Size = new System.Drawing.Size(612, 882);
            this.tabPage7.TabIndex = 6;
            this.tabPage7.Text = "Controller";
            this.tabPage7.UseVisualStyleBackColor = true;
            // 
            // groupBox41
            // 
            this.groupBox41.Controls.Add(this.label190);
            this.groupBox41.Controls.Add(this.numericUpDown1);
            this.groupBox41.Controls.Add(this.button1);
            this.groupBox41.Controls.Add(this.button2);
            this.groupBox41.Controls.Add(this.label191);
            this.groupBox41.Controls.Add(this.textBox11);
            this.groupBox41.Controls.Add(this.button29);
            this.groupBox41.Controls.Add(this.label192);
            this.groupBox41.Controls.Add(this.textBox12);
            this.groupBox41.Location = new System.Drawing.Point(3, 4);
            this.groupBox41.Name = "groupBox41";
            this.groupBox41.Size = new System.Drawing.Size(296, 100);
            this.groupBox41.TabIndex = 0;
            this.groupBox41.TabStop = false;
            this.groupBox41.Text = "Controller";
            // 
            // label190
            // 
            this.label190.Location = new System.Drawing.Point(6, 21);
            this.label190.Name = "label190";
            this.label190.Size = new System.Drawing.Size(60, 20);
            this.label190.TabIndex = 0;
            this.label190.Text = "COM port";
            // 
            // numericUpDown1
            // 
            this.numericUpDown1.Location = new System.Drawing.Point(70, 18);
            this.numericUpDown1.Maximum = new decimal(new int[] {
            32,
            0,
            0,
            0});
            this.numericUpDown1.Minimum = new decimal(new int[] {
            1,
            0,
            0,
            0});
            this.numericUpDown1.Name = "numericUpDown1";
            this.numericUpDown1.Size = new System.Drawing.Size(50, 20);
            this.numericUpDown1.TabIndex = 1;
            this.numericUpDown1.Value = new decimal(new int[] {
            1,
            0,
            0,
            0});
            // 
            // button1
            // 
            this.button1.Location = new System.Drawing.Point(124, 18);
            this.button1.Name = "button1";
            this.button1.Size = new System.Drawing.Size(70, 23);
            this.button1.TabIndex = 2;
            this.button1.Text = "Open";
            this.button1.UseVisualStyleBackColor = true;
            this.button1.Click += new System.EventHandler(this.button1_Click);
            // 
            // button2
            // 
            this.button2.Location = new System.Drawing.Point(198, 18);
            this.button2.Name = "button2";
            this.button2.Size = new System.Drawing.Size(70, 23);
            this.button2.TabIndex = 3;
            this.button2.Text = "Close";
            this.button2.UseVisualStyleBackColor = true;
            this.button2.Click += new System.EventHandler(this.button2_Click);
            // 
            // label191
            // 
            this.label191.Location = new System.Drawing.Point(6, 47);
            this.label191.Name = "label191";
            this.label191.Size = new System.Drawing.Size(40, 20);
            this.label191.TabIndex = 4;
            this.label191.Text = "Send";
            // 
            // textBox11
            // 
            this.textBox11.Location = new System.Drawing.Point(50, 44);
            this.textBox11.Name = "textBox11";
            this.textBox11.Size = new System.Drawing.Size(170, 20);
            this.textBox11.TabIndex = 5;
            // 
            // button29
            // 
            this.button29.Location = new System.Drawing.Point(224, 44);
            this.button29.Name = "button29";
            this.button29.Size = new System.Drawing.Size(60, 23);
            this.button29.TabIndex = 6;
            this.button29.Text = "Send";
            this.button29.UseVisualStyleBackColor = true;
            this.button29.Click += new System.EventHandler(this.button29_Click);
            // 
            // label192
            // 
            this.label192.Location = new System.Drawing.Point(6, 73);
            this.label192.Name = "label192";
            this.label192.Size = new System.Drawing.Size(40, 20);
            this.label192.TabIndex = 7;
            this.label192.Text = "Reply";
            // 
            // textBox12
            // 
            this.textBox12.Location = new System.Drawing.Point(50, 70);
            this.textBox12.Name = "textBox12";
            this.textBox12.ReadOnly = true;
            this.textBox12.Size = new System.Drawing.Size(234, 20);
            this.textBox12.TabIndex = 8;
            // 
            // groupBox42
            // 
            this.groupBox42.Controls.Add(this.button3);
            this.groupBox42.Controls.Add(this.button4);
            this.groupBox42.Controls.Add(this.button8);
            this.groupBox42.Controls.Add(this.button9);
            this.groupBox42.Controls.Add(this.button15);
            this.groupBox42.Controls.Add(this.button16);
            this.groupBox42.Controls.Add(this.button11);
            this.groupBox42.Controls.Add(this.button35);
            this.groupBox42.Controls.Add(this.comboBox1);
            this.groupBox42.Controls.Add(this.button12);
            this.groupBox42.Location = new System.Drawing.Point(3, 108);
            this.groupBox42.Name = "groupBox42";
            this.groupBox42.Size = new System.Drawing.Size(296, 126);
            this.groupBox42.TabIndex = 1;
            this.groupBox42.TabStop = false;
            this.groupBox42.Text = "Axis tests";
            // 
            // button3
            // 
            this.button3.Location = new System.Drawing.Point(6, 18);
            this.button3.Name = "button3";
            this.button3.Size = new System.Drawing.Size(86, 23);
            this.button3.TabIndex = 0;
            this.button3.Text = "Init X";
            this.button3.UseVisualStyleBackColor = true;
            this.button3.Click += new System.EventHandler(this.button3_Click);
            // 
            // button4
            // 
            this.button4.Location = new System.Drawing.Point(96, 18);
            this.button4.Name = "button4";
            this.button4.Size = new System.Drawing.Size(86, 23);
            this.button4.TabIndex = 1;
            this.button4.Text = "Init Y";
            this.button4.UseVisualStyleBackColor = true;
            this.button4.Click += new System.EventHandler(this.button4_Click);
            // 
            // button8
            // 
            this.button8.Location = new System.Drawing.Point(186, 18);
            this.button8.Name = "button8";
            this.button8.Size = new System.Drawing.Size(86, 23);
            this.button8.TabIndex = 2;
            this.button8.Text = "Clear pos.";
            this.button8.UseVisualStyleBackColor = true;
            this.button8.Click += new System.EventHandler(this.button8_Click);
            // 
            // button9
            // 
            this.button9.Location = new System.Drawing.Point(6, 44);
            this.button9.Name = "button9";
            this.button9.Size = new System.Drawing.Size(86, 23);
            this.button9.TabIndex = 3;
            this.button9.Text = "Run Y";
            this.button9.UseVisualStyleBackColor = true;
            this.button9.Click += new System.EventHandler(this.button9_Click);
            // 
            // button15
            // 
            this.button15.Location = new System.Drawing.Point(96, 44);
            this.button15.Name = "button15";
            this.button15.Size = new System.Drawing.Size(86, 23);
            this.button15.TabIndex = 4;
            this.button15.Text = "Stop X";
            this.button15.UseVisualStyleBackColor = true;
            this.button15.Click += new System.EventHandler(this.button15_Click);
            // 
            // button16
            // 
            this.button16.Location = new System.Drawing.Point(186, 44);
            this.button16.Name = "button16";
            this.button16.Size = new System.Drawing.Size(86, 23);
            this.button16.TabIndex = 5;
            this.button16.Text = "Stop Y";
            this.button16.UseVisualStyleBackColor = true;
            this.button16.Click += new System.EventHandler(this.button16_Click);
            // 
            // button11
            // 
            this.button11.Location = new System.Drawing.Point(6, 70);
            this.button11.Name = "button11";
            this.button11.Size = new System.Drawing.Size(86, 23);
            this.button11.TabIndex = 6;
            this.button11.Text = "Magnet X";
            this.button11.UseVisualStyleBackColor = true;
            this.button11.Click += new System.EventHandler(this.button11_Click);
            // 
            // button35
            // 
            this.button35.Location = new System.Drawing.Point(96, 70);
            this.button35.Name = "button35";
            this.button35.Size = new System.Drawing.Size(86, 23);
            this.button35.TabIndex = 7;
            this.button35.Text = "Magnet Y";
            this.button35.UseVisualStyleBackColor = true;
            this.button35.Click += new System.EventHandler(this.button35_Click);
            // 
            // comboBox1
            // 
            this.comboBox1.DropDownStyle = System.Windows.Forms.ComboBoxStyle.DropDownList;
            this.comboBox1.FormattingEnabled = true;
            this.comboBox1.Items.AddRange(new object[] {
            "Forward",
            "Back"});
            this.comboBox1.Location = new System.Drawing.Point(6, 96);
            this.comboBox1.Name = "comboBox1";
            this.comboBox1.Size = new System.Drawing.Size(86, 21);
            this.comboBox1.TabIndex = 8;
            // 
            // button12
            // 
            this.button12.Location = new System.Drawing.Point(96, 96);
            this.button12.Name = "button12";
            this.button12.Size = new System.Drawing.Size(110, 23);
            this.button12.TabIndex = 9;
            this.button12.Text = "Set direction";
            this.button12.UseVisualStyleBackColor = true;
            this.button12.Click += new System.EventHandler(this.button12_Click);
            // 
            // groupBox43
            // 
            this.groupBox43.Controls.Add(this.button24);
            this.groupBox43.Controls.Add(this.textBox6);
            this.groupBox43.Controls.Add(this.button25);
            this.groupBox43.Controls.Add(this.textBox7);
            this.groupBox43.Controls.Add(this.button26);
            this.groupBox43.Controls.Add(this.textBox8);
            this.groupBox43.Controls.Add(this.label193);
            this.groupBox43.Controls.Add(this.textBox10);
            this.groupBox43.Location = new System.Drawing.Point(3, 238);
            this.groupBox43.Name = "groupBox43";
            this.groupBox43.Size = new System.Drawing.Size(296, 126);
            this.groupBox43.TabIndex = 2;
            this.groupBox43.TabStop = false;
            this.groupBox43.Text = "State";
            // 
            // button24
            // 
            this.button24.Location = new System.Drawing.Point(6, 18);
            this.button24.Name = "button24";
            this.button24.Size = new System.Drawing.Size(90, 23);
            this.button24.TabIndex = 0;
            this.button24.Text = "Y position";
            this.button24.UseVisualStyleBackColor = true;
            this.button24.Click += new System.EventHandler(this.button24_Click);
            // 
            // textBox6
            // 
            this.textBox6.Location = new System.Drawing.Point(100, 18);
            this.textBox6.Name = "textBox6";
            this.textBox6.ReadOnly = true;
            this.textBox6.Size = new System.Drawing.Size(120, 20);
            this.textBox6.TabIndex = 1;
            // 
            // button25
            // 
            this.button25.Location = new System.Drawing.Point(6, 44);
            this.button25.Name = "button25";
            this.button25.Size = new System.Drawing.Size(90, 23);
            this.button25.TabIndex = 2;
            this.button25.Text = "Status";
            this.button25.UseVisualStyleBackColor = true;
            this.button25.Click += new System.EventHandler(this.button25_Click);
            // 
            // textBox7
            // 
            this.textBox7.Location = new System.Drawing.Point(100, 44);
            this.textBox7.Name = "textBox7";
            this.textBox7.ReadOnly = true;
            this.textBox7.Size = new System.Drawing.Size(180, 20);
            this.textBox7.TabIndex = 3;
            // 
            // button26
            // 
            this.button26.Location = new System.Drawing.Point(6, 70);
            this.button26.Name = "button26";
            this.button26.Size = new System.Drawing.Size(90, 23);
            this.button26.TabIndex = 4;
            this.button26.Text = "Direction";
            this.button26.UseVisualStyleBackColor = true;
            this.button26.Click += new System.EventHandler(this.button26_Click);
            // 
            // textBox8
            // 
            this.textBox8.Location = new System.Drawing.Point(100, 70);
            this.textBox8.Name = "textBox8";
            this.textBox8.ReadOnly = true;
            this.textBox8.Size = new System.Drawing.Size(120, 20);
            this.textBox8.TabIndex = 5;
            // 
            // label193
            // 
            this.label193.Location = new System.Drawing.Point(6, 99);
            this.label193.Name = "label193";
            this.label193.Size = new System.Drawing.Size(90, 20);
            this.label193.TabIndex = 6;
            this.label193.Text = "Status code";
            // 
            // textBox10
            // 
            this.textBox10.Location = new System.Drawing.Point(100, 96);
            this.textBox10.Name = "textBox10";
            this.textBox10.ReadOnly = true;
            this.textBox10.Size = new System.Drawing.Size(120, 20);
            this.textBox10.TabIndex = 7;
            // 
            // groupBox44
            // 
            this.groupBox44.Controls.Add(this.textBox1);
            this.groupBox44.Controls.Add(this.button18);
            this.groupBox44.Controls.Add(this.numericUpDown3);
            this.groupBox44.Controls.Add(this.button19);
            this.groupBox44.Controls.Add(this.numericUpDown4);
            this.groupBox44.Controls.Add(this.button20);
            this.groupBox44.Controls.Add(this.numericUpDown5);
            this.groupBox44.Controls.Add(this.button21);
            this.groupBox44.Location = new System.Drawing.Point(303, 4);
            this.groupBox44.Name = "groupBox44";
            this.groupBox44.Size = new System.Drawing.Size(296, 126);
            this.groupBox44.TabIndex = 3;
            this.groupBox44.TabStop = false;
            this.groupBox44.Text = "TDI parameters";
            // 
            // textBox1
            // 
            this.textBox1.Location = new System.Drawing.Point(6, 18);
            this.textBox1.Name = "textBox1";
            this.textBox1.Size = new System.Drawing.Size(90, 20);
            this.textBox1.TabIndex = 0;
            this.textBox1.Text = "20000";
            // 
            // button18
            // 
            this.button18.Location = new System.Drawing.Point(100, 18);
            this.button18.Name = "button18";
            this.button18.Size = new System.Drawing.Size(120, 23);
            this.button18.TabIndex = 1;
            this.button18.Text = "Set line rate";
            this.button18.UseVisualStyleBackColor = true;
            this.button18.Click += new System.EventHandler(this.button18_Click);
            // 
            // numericUpDown3
            // 
            this.numericUpDown3.Location = new System.Drawing.Point(6, 44);
            this.numericUpDown3.Maximum = new decimal(new int[] {
            10000000,
            0,
            0,
            0});
            this.numericUpDown3.Name = "numericUpDown3";
            this.numericUpDown3.Size = new System.Drawing.Size(90, 20);
            this.numericUpDown3.TabIndex = 2;
            this.numericUpDown3.Value = new decimal(new int[] {
            1000,
            0,
            0,
            0});
            // 
            // button19
            // 
            this.button19.Location = new System.Drawing.Point(100, 44);
            this.button19.Name = "button19";
            this.button19.Size = new System.Drawing.Size(120, 23);
            this.button19.TabIndex = 3;
            this.button19.Text = "Set line number";
            this.button19.UseVisualStyleBackColor = true;
            this.button19.Click += new System.EventHandler(this.button19_Click);
            // 
            // numericUpDown4
            // 
            this.numericUpDown4.Location = new System.Drawing.Point(6, 70);
            this.numericUpDown4.Maximum = new decimal(new int[] {
            10000000,
            0,
            0,
            0});
            this.numericUpDown4.Name = "numericUpDown4";
            this.numericUpDown4.Size = new System.Drawing.Size(90, 20);
            this.numericUpDown4.TabIndex = 4;
            // 
            // button20
            // 
            this.button20.Location = new System.Drawing.Point(100, 70);
            this.button20.Name = "button20";
            this.button20.Size = new System.Drawing.Size(120, 23);
            this.button20.TabIndex = 5;
            this.button20.Text = "Set start X";
            this.button20.UseVisualStyleBackColor = true;
            this.button20.Click += new System.EventHandler(this.button20_Click);
            // 
            // numericUpDown5
            // 
            this.numericUpDown5.Location = new System.Drawing.Point(6, 96);
            this.numericUpDown5.Maximum = new decimal(new int[] {
            10000000,
            0,
            0,
            0});
            this.numericUpDown5.Name = "numericUpDown5";
            this.numericUpDown5.Size = new System.Drawing.Size(90, 20);
            this.numericUpDown5.TabIndex = 6;
            // 
            // button21
            // 
            this.button21.Location = new System.Drawing.Point(100, 96);
            this.button21.Name = "button21";
            this.button21.Size = new System.Drawing.Size(120, 23);
            this.button21.TabIndex = 7;
            this.button21.Text = "Set start Y";
            this.button21.UseVisualStyleBackColor = true;
            this.button21.Click += new System.EventHandler(this.button21_Click);
            // 
            // groupBox45
            // 
            this.groupBox45.Controls.Add(this.button22);
            this.groupBox45.Controls.Add(this.label194);
            this.groupBox45.Controls.Add(this.textBox2);
            this.groupBox45.Controls.Add(this.button23);
            this.groupBox45.Controls.Add(this.label195);
            this.groupBox45.Controls.Add(this.textBox3);
            this.groupBox45.Controls.Add(this.button45);
            this.groupBox45.Controls.Add(this.label196);
            this.groupBox45.Controls.Add(this.textBox4);
            this.groupBox45.Controls.Add(this.button28);
            this.groupBox45.Controls.Add(this.textBox5);
            this.groupBox45.Location = new System.Drawing.Point(303, 134);
            this.groupBox45.Name = "groupBox45";
            this.groupBox45.Size = new System.Drawing.Size(296, 126);
            this.groupBox45.TabIndex = 4;
            this.groupBox45.TabStop = false;
            this.groupBox45.Text = "Focus table";
            // 
            // button22
            // 
            this.button22.Location = new System.Drawing.Point(6, 18);
            this.button22.Name = "button22";
            this.button22.Size = new System.Drawing.Size(130, 23);
            this.button22.TabIndex = 0;
            this.button22.Text = "Clear focus data";
            this.button22.UseVisualStyleBackColor = true;
            this.button22.Click += new System.EventHandler(this.button22_Click);
            // 
            // label194
            // 
            this.label194.Location = new System.Drawing.Point(6, 47);
            this.label194.Name = "label194";
            this.label194.Size = new System.Drawing.Size(20, 20);
            this.label194.TabIndex = 1;
            this.label194.Text = "Y";
            // 
            // textBox2
            // 
            this.textBox2.Location = new System.Drawing.Point(30, 44);
            this.textBox2.Name = "textBox2";
            this.textBox2.Size = new System.Drawing.Size(90, 20);
            this.textBox2.TabIndex = 2;
            this.textBox2.Text = "0";
            // 
            // button23
            // 
            this.button23.Location = new System.Drawing.Point(124, 44);
            this.button23.Name = "button23";
            this.button23.Size = new System.Drawing.Size(100, 23);
            this.button23.TabIndex = 3;
            this.button23.Text = "Add Y";
            this.button23.UseVisualStyleBackColor = true;
            this.button23.Click += new System.EventHandler(this.button23_Click);
            // 
            // label195
            // 
            this.label195.Location = new System.Drawing.Point(6, 73);
            this.label195.Name = "label195";
            this.label195.Size = new System.Drawing.Size(20, 20);
            this.label195.TabIndex = 4;
            this.label195.Text = "Z";
            // 
            // textBox3
            // 
            this.textBox3.Location = new System.Drawing.Point(30, 70);
            this.textBox3.Name = "textBox3";
            this.textBox3.Size = new System.Drawing.Size(90, 20);
            this.textBox3.TabIndex = 5;
            this.textBox3.Text = "0";
            // 
            // button45
            // 
            this.button45.Location = new System.Drawing.Point(124, 70);
            this.button45.Name = "button45";
            this.button45.Size = new System.Drawing.Size(100, 23);
            this.button45.TabIndex = 6;
            this.button45.Text = "Add Z";
            this.button45.UseVisualStyleBackColor = true;
            this.button45.Click += new System.EventHandler(this.button45_Click);
            // 
            // label196
            // 
            this.label196.Location = new System.Drawing.Point(6, 99);
            this.label196.Name = "label196";
            this.label196.Size = new System.Drawing.Size(20, 20);
            this.label196.TabIndex = 7;
            this.label196.Text = "No.";
            // 
            // textBox4
            // 
            this.textBox4.Location = new System.Drawing.Point(30, 96);
            this.textBox4.Name = "textBox4";
            this.textBox4.Size = new System.Drawing.Size(90, 20);
            this.textBox4.TabIndex = 8;
            this.textBox4.Text = "0";
            // 
            // button28
            // 
            this.button28.Location = new System.Drawing.Point(124, 96);
            this.button28.Name = "button28";
            this.button28.Size = new System.Drawing.Size(100, 23);
            this.button28.TabIndex = 9;
            this.button28.Text = "Read point";
            this.button28.UseVisualStyleBackColor = true;
            this.button28.Click += new System.EventHandler(this.button28_Click);
            // 
            // textBox5
            // 
            this.textBox5.Location = new System.Drawing.Point(228, 96);
            this.textBox5.Name = "textBox5";
            this.textBox5.ReadOnly = true;
            this.textBox5.Size = new System.Drawing.Size(60, 20);
            this.textBox5.TabIndex = 10;
            // 
            // groupBox46
            // 
            this.groupBox46.Controls.Add(this.label197);
            this.groupBox46.Controls.Add(this.numericUpDown27);
            this.groupBox46.Controls.Add(this.button44);
            this.groupBox46.Location = new System.Drawing.Point(303, 264);
            this.groupBox46.Name = "groupBox46";
            this.groupBox46.Size = new System.Drawing.Size(296, 48);
            this.groupBox46.TabIndex = 5;
            this.groupBox46.TabStop = false;
            this.groupBox46.Text = "Y endurance";
            // 
            // label197
            // 
            this.label197.Location = new System.Drawing.Point(6, 21);
            this.label197.Name = "label197";
            this.label197.Size = new System.Drawing.Size(50, 20);
            this.label197.TabIndex = 0;
            this.label197.Text = "Loops";
            // 
            // numericUpDown27
            // 
            this.numericUpDown27.Location = new System.Drawing.Point(60, 18);
            this.numericUpDown27.Maximum = new decimal(new int[] {
            100000,
            0,
            0,
            0});
            this.numericUpDown27.Name = "numericUpDown27";
            this.numericUpDown27.Size = new System.Drawing.Size(60, 20);
            this.numericUpDown27.TabIndex = 1;
            this.numericUpDown27.Value = new decimal(new int[] {
            10,
            0,
            0,
            0});
            // 
            // button44
            // 
            this.button44.Location = new System.Drawing.Point(124, 18);
            this.button44.Name = "button44";
            this.button44.Size = new System.Drawing.Size(150, 23);
            this.button44.TabIndex = 2;
            this.button44.Text = "Y forward/back loop";
            this.button44.UseVisualStyleBackColor = true;
            this.button44.Click += new System.EventHandler(this.button44_Click);
            // 
            // panel1
            // 
            this.panel1.Controls.Add(this.button90);
            this.panel1.Dock = System.Windows.Forms.DockStyle.Bottom;
            this.panel1.Location = new System.Drawing.Point(0, 908);
            this.panel1.Name = "panel1";
            this.panel1.Size = new System.Drawing.Size(620, 32);
            this.panel1.TabIndex = 1;
            // 
            // button90
            // 
            this.button90.Location = new System.Drawing.Point(6, 4);
            this.button90.Name = "button90";
            this.button90.Size = new System.Drawing.Size(90, 23);
            this.button90.TabIndex = 0;
            this.button90.Text = "Exit";
            this.button90.UseVisualStyleBackColor = true;
            this.button90.Click += new System.EventHandler(this.button90_Click);
            // 
            // splitContainer2
            // 
            this.splitContainer2.Panel1.Controls.Add(this.panel2);
            this.splitContainer2.Panel1.Controls.Add(this.label1);
            this.splitContainer2.Panel2.Controls.Add(this.panel3);
            this.splitContainer2.Panel2.Controls.Add(this.label2);
            this.splitContainer2.Dock = System.Windows.Forms.DockStyle.Fill;
            this.splitContainer2.Location = new System.Drawing.Point(0, 0);
            this.splitContainer2.Name = "splitContainer2";
            this.splitContainer2.Orientation = System.Windows.Forms.Orientation.Horizontal;
            this.splitContainer2.Panel1MinSize = 100;
            this.splitContainer2.Panel2MinSize = 100;
            this.splitContainer2.Size = new System.Drawing.Size(640, 940);
            this.splitContainer2.SplitterDistance = 330;
            this.splitContainer2.TabIndex = 2;
            // 
            // panel2
            // 
            this.panel2.Controls.Add(this.picTDIImage);
            this.panel2.Dock = System.Windows.Forms.DockStyle.Fill;
            this.panel2.Location = new System.Drawing.Point(0, 20);
            this.panel2.Name = "panel2";
            this.panel2.Size = new System.Drawing.Size(640, 290);
            this.panel2.TabIndex = 0;
            // 
            // picTDIImage
            // 
            this.picTDIImage.BackColor = System.Drawing.SystemColors.ControlDark;
            this.picTDIImage.Dock = System.Windows.Forms.DockStyle.Fill;
            this.picTDIImage.Location = new System.Drawing.Point(0, 0);
            this.picTDIImage.Name = "picTDIImage";
            this.picTDIImage.Size = new System.Drawing.Size(640, 290);
            this.picTDIImage.TabIndex = 0;
            this.picTDIImage.TabStop = false;
            this.picTDIImage.Paint += new System.Windows.Forms.PaintEventHandler(this.picTDIImage_Paint);
            // 
            // label1
            // 
            this.label1.Dock = System.Windows.Forms.DockStyle.Top;
            this.label1.Location = new System.Drawing.Point(0, 0);
            this.label1.Name = "label1";
            this.label1.Size = new System.Drawing.Size(640, 20);
            this.label1.TabIndex = 1;
            this.label1.Text = "TDI Image";
            this.label1.TextAlign = System.Drawing.ContentAlignment.MiddleLeft;
            // 
            // panel3
            // 
            this.panel3.Controls.Add(this.pictureBox1);
            this.panel3.Dock = System.Windows.Forms.DockStyle.Fill;
            this.panel3.Location = new System.Drawing.Point(0, 20);
            this.panel3.Name = "panel3";
            this.panel3.Size = new System.Drawing.Size(640, 290);
            this.panel3.TabIndex = 2;
            // 
            // pictureBox1
            // 
            this.pictureBox1.BackColor = System.Drawing.SystemColors.ControlDark;
            this.pictureBox1.Dock = System.Windows.Forms.DockStyle.Fill;
            this.pictureBox1.Location = new System.Drawing.Point(0, 0);
            this.pictureBox1.Name = "pictureBox1";
            this.pictureBox1.Size = new System.Drawing.Size(640, 290);
            this.pictureBox1.TabIndex = 0;
            this.pictureBox1.TabStop = false;
            this.pictureBox1.MouseClick += new System.Windows.Forms.MouseEventHandler(this.pictureBox1_MouseClick);
            this.pictureBox1.MouseDown += new System.Windows.Forms.MouseEventHandler(this.pictureBox1_MouseDown);
            this.pictureBox1.MouseMove += new System.Windows.Forms.MouseEventHandler(this.pictureBox1_MouseMove);
            this.pictureBox1.MouseUp += new System.Windows.Forms.MouseEventHandler(this.pictureBox1_MouseUp);
            this.pictureBox1.Paint += new System.Windows.Forms.PaintEventHandler(this.pictureBox1_Paint);
            // 
            // label2
            // 
            this.label2.Dock = System.Windows.Forms.DockStyle.Top;
            this.label2.Location = new System.Drawing.Point(0, 0);
            this.label2.Name = "label2";
            this.label2.Size = new System.Drawing.Size(640, 20);
            this.label2.TabIndex = 3;
            this.label2.Text = "Live Image";
            this.label2.TextAlign = System.Drawing.ContentAlignment.MiddleLeft;
            // 
            // statusStrip1
            // 
            this.statusStrip1.Items.AddRange(new System.Windows.Forms.ToolStripItem[] {
            this.toolStripStatusLabel1});
            this.statusStrip1.Location = new System.Drawing.Point(0, 940);
            this.statusStrip1.Name = "statusStrip1";
            this.statusStrip1.Size = new System.Drawing.Size(1264, 22);
            this.statusStrip1.TabIndex = 1;
            this.statusStrip1.Text = "statusStrip1";
            // 
            // toolStripStatusLabel1
            // 
            this.toolStripStatusLabel1.Name = "toolStripStatusLabel1";
            this.toolStripStatusLabel1.Size = new System.Drawing.Size(300, 17);
            this.toolStripStatusLabel1.Text = "Ready";
            // 
            // timer4
            // 
            this.timer4.Interval = 1000;
            this.timer4.Tick += new System.EventHandler(this.timer4_Tick);
            // 
            // timerDemo
            // 
            this.timerDemo.Interval = 1000;
            this.timerDemo.Tick += new System.EventHandler(this.timerDemo_Tick);
            // 
            // serialPort1
            // 
            // 
            // serialPort2
            // 
            // 
            // serialPort3
            // 
            // 
            // serialPort4
            // 
            // 
            // backgroundWorker1
            // 
            this.backgroundWorker1.WorkerSupportsCancellation = true;
            this.backgroundWorker1.DoWork += new System.ComponentModel.DoWorkEventHandler(this.backgroundWorker1_DoWork);
            this.backgroundWorker1.RunWorkerCompleted += new System.ComponentModel.RunWorkerCompletedEventHandler(this.backgroundWorker1_RunWorkerCompleted);
            // 
            // Form1
            // 
            this.AutoScaleDimensions = new System.Drawing.SizeF(96F, 96F);
            this.AutoScaleMode = System.Windows.Forms.AutoScaleMode.Dpi;
            this.ClientSize = new System.Drawing.Size(1264, 962);
            this.Controls.Add(this.splitContainer1);
            this.Controls.Add(this.statusStrip1);
            this.Name = "Form1";
            this.StartPosition = System.Windows.Forms.FormStartPosition.Manual;
            this.Location = new System.Drawing.Point(0, 0);
            this.Text = "TDI Scan";
            this.FormClosed += new System.Windows.Forms.FormClosedEventHandler(this.Form1_FormClosed);
            this.Load += new System.EventHandler(this.Form1_Load);
            this.splitContainer1.Panel1.ResumeLayout(false);
            this.splitContainer1.Panel2.ResumeLayout(false);
            ((System.ComponentModel.ISupportInitialize)(this.splitContainer1)).EndInit();
            this.splitContainer1.ResumeLayout(false);
            this.splitContainer2.Panel1.ResumeLayout(false);
            this.splitContainer2.Panel2.ResumeLayout(false);
            ((System.ComponentModel.ISupportInitialize)(this.splitContainer2)).EndInit();
            this.splitContainer2.ResumeLayout(false);
            this.tabControl1.ResumeLayout(false);
            this.tabPage1.ResumeLayout(false);
            this.tabPage1.PerformLayout();
            this.groupBox1.ResumeLayout(false);
            this.groupBox1.PerformLayout();
            this.groupBox2.ResumeLayout(false);
            this.groupBox2.PerformLayout();
            this.groupBox3.ResumeLayout(false);
            this.groupBox3.PerformLayout();
            this.groupBox4.ResumeLayout(false);
            this.groupBox4.PerformLayout();
            this.groupBox5.ResumeLayout(false);
            this.groupBox5.PerformLayout();
            this.groupBox6.ResumeLayout(false);
            this.groupBox6.PerformLayout();
            this.groupBox7.ResumeLayout(false);
            this.groupBox7.PerformLayout();
            this.groupBox8.ResumeLayout(false);
            this.groupBox8.PerformLayout();
            this.tabPage2.ResumeLayout(false);
            this.tabPage2.PerformLayout();
            this.tabControl2.ResumeLayout(false);
            this.tabPage8.ResumeLayout(false);
            this.tabPage8.PerformLayout();
            this.groupBox9.ResumeLayout(false);
            this.groupBox9.PerformLayout();
            this.groupBox10.ResumeLayout(false);
            this.groupBox10.PerformLayout();
            this.groupBox11.ResumeLayout(false);
            this.groupBox11.PerformLayout();
            this.groupBox12.ResumeLayout(false);
            this.groupBox12.PerformLayout();
            this.groupBox13.ResumeLayout(false);
            this.groupBox13.PerformLayout();
            this.groupBox14.ResumeLayout(false);
            this.groupBox14.PerformLayout();
            this.groupBox15.ResumeLayout(false);
            this.groupBox15.PerformLayout();
            this.groupBox16.ResumeLayout(false);
            this.groupBox16.PerformLayout();
            this.groupBox17.ResumeLayout(false);
            this.groupBox17.PerformLayout();
            this.tabPage9.ResumeLayout(false);
            this.tabPage9.PerformLayout();
            this.groupBox18.ResumeLayout(false);
            this.groupBox18.PerformLayout();
            this.groupBox19.ResumeLayout(false);
            this.groupBox19.PerformLayout();
            this.groupBox20.ResumeLayout(false);
            this.groupBox20.PerformLayout();
            this.groupBox21.ResumeLayout(false);
            this.groupBox21.PerformLayout();
            this.groupBox22.ResumeLayout(false);
            this.groupBox22.PerformLayout();
            this.groupBox23.ResumeLayout(false);
            this.groupBox23.PerformLayout();
            this.groupBox24.ResumeLayout(false);
            this.groupBox24.PerformLayout();
            this.tabPage10.ResumeLayout(false);
            this.tabPage10.PerformLayout();
            this.groupBox25.ResumeLayout(false);
            this.groupBox25.PerformLayout();
            this.groupBox26.ResumeLayout(false);
            this.groupBox26.PerformLayout();
            this.groupBox27.ResumeLayout(false);
            this.groupBox27.PerformLayout();
            this.groupBox29.ResumeLayout(false);
            this.groupBox29.PerformLayout();
            this.groupBox30.ResumeLayout(false);
            this.groupBox30.PerformLayout();
            this.groupBox28.ResumeLayout(false);
            this.groupBox28.PerformLayout();
            this.tabPage3.ResumeLayout(false);
            this.tabPage3.PerformLayout();
            this.groupBox31.ResumeLayout(false);
            this.groupBox31.PerformLayout();
            this.groupBox32.ResumeLayout(false);
            this.groupBox32.PerformLayout();
            this.groupBox33.ResumeLayout(false);
            this.groupBox33.PerformLayout();
            this.groupBox34.ResumeLayout(false);
            this.groupBox34.PerformLayout();
            this.tabPage4.ResumeLayout(false);
            this.tabPage4.PerformLayout();
            this.groupBox35.ResumeLayout(false);
            this.groupBox35.PerformLayout();
            this.tabPage5.ResumeLayout(false);
            this.tabPage5.PerformLayout();
            this.groupBox36.ResumeLayout(false);
            this.groupBox36.PerformLayout();
            this.groupBox37.ResumeLayout(false);
            this.groupBox37.PerformLayout();
            this.groupBox38.ResumeLayout(false);
            this.groupBox38.PerformLayout();
            this.tabPage6.ResumeLayout(false);
            this.tabPage6.PerformLayout();
            this.groupBox39.ResumeLayout(false);
            this.groupBox39.PerformLayout();
            this.groupBox40.ResumeLayout(false);
            this.groupBox40.PerformLayout();
            this.tabPage7.ResumeLayout(false);
            this.tabPage7.PerformLayout();
            this.groupBox41.ResumeLayout(false);
            this.groupBox41.PerformLayout();
            this.groupBox42.ResumeLayout(false);
            this.groupBox42.PerformLayout();
            this.groupBox43.ResumeLayout(false);
            this.groupBox43.PerformLayout();
            this.groupBox44.ResumeLayout(false);
            this.groupBox44.PerformLayout();
            this.groupBox45.ResumeLayout(false);
            this.groupBox45.PerformLayout();
            this.groupBox46.ResumeLayout(false);
            this.groupBox46.PerformLayout();
            this.panel1.ResumeLayout(false);
            this.panel1.PerformLayout();
            this.panel2.ResumeLayout(false);
            this.panel2.PerformLayout();
            this.panel3.ResumeLayout(false);
            this.panel3.PerformLayout();
            this.statusStrip1.ResumeLayout(false);
            this.statusStrip1.PerformLayout();
            ((System.ComponentModel.ISupportInitialize)(this.numericUpDown18)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this.numericUpDown19)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this.numericUpDown20)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this.numericUpDown21)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this.numericUpDown26)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this.numericUpDown28)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this.numericUpDown29)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this.numericUpDown30)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this.pictureBox10)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this.pictureBox11)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this.pictureBox12)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this.trackBar3)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this.numericUpDown8)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this.numericUpDown6)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this.numericUpDown7)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this.numericUpDown9)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this.trackBar2)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this.numericUpDown11)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this.trackBar4)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this.nUpDownRoll)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this.picHistogram)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this.picHistogramG)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this.picHistogramB)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this.numericUpDown22)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this.trackBar5)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this.numericUpDown23)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this.trackBar6)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this.numericUpDown10)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this.numericUpDown13)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this.nUpDownMin)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this.trackMin)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this.nUpDownMax)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this.trackMax)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this.nUpDownZoom)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this.dataGridZoomArea)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this.dataGridLineRate)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this.pictureBox13)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this.pictureBox14)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this.nUpDownRepeat)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this.nUpDownExp)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this.numericUpDown2)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this.numericUpDown12)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this.numericUpDown14)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this.numericUpDown17)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this.numericUpDown15)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this.numericUpDown24)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this.dataGridView1)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this.numericUpDown25)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this.nUpDownYSpeed)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this.nUpDownAreaSkip)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this.nUpDownWait)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this.numericUpDown1)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this.numericUpDown3)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this.numericUpDown4)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this.numericUpDown5)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this.numericUpDown27)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this.picTDIImage)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this.pictureBox1)).EndInit();
            this.ResumeLayout(false);
            this.PerformLayout();

        }

        private System.Windows.Forms.SplitContainer splitContainer1;
        private System.Windows.Forms.TabControl tabControl1;
        private System.Windows.Forms.TabPage tabPage1;
        private System.Windows.Forms.GroupBox groupBox1;
        private System.Windows.Forms.Button button92;
        private System.Windows.Forms.Button button46;
        private System.Windows.Forms.Button button48;
        private System.Windows.Forms.Label label41;
        private System.Windows.Forms.CheckBox checkBox8;
        private System.Windows.Forms.CheckBox checkBox4;
        private System.Windows.Forms.GroupBox groupBox2;
        private System.Windows.Forms.Label label101;
        private System.Windows.Forms.ComboBox comboBox13;
        private System.Windows.Forms.Label label102;
        private System.Windows.Forms.ComboBox comboBox18;
        private System.Windows.Forms.GroupBox groupBox3;
        private System.Windows.Forms.Button button75;
        private System.Windows.Forms.NumericUpDown numericUpDown18;
        private System.Windows.Forms.Button button76;
        private System.Windows.Forms.NumericUpDown numericUpDown19;
        private System.Windows.Forms.Button button77;
        private System.Windows.Forms.NumericUpDown numericUpDown20;
        private System.Windows.Forms.Button button78;
        private System.Windows.Forms.NumericUpDown numericUpDown21;
        private System.Windows.Forms.GroupBox groupBox4;
        private System.Windows.Forms.Button button62;
        private System.Windows.Forms.Button button50;
        private System.Windows.Forms.Button button17;
        private System.Windows.Forms.Label label103;
        private System.Windows.Forms.TextBox textBox28;
        private System.Windows.Forms.Button button7;
        private System.Windows.Forms.Label label104;
        private System.Windows.Forms.TextBox textBox9;
        private System.Windows.Forms.GroupBox groupBox5;
        private System.Windows.Forms.Label label105;
        private System.Windows.Forms.TextBox textBox40;
        private System.Windows.Forms.Button button53;
        private System.Windows.Forms.Label label106;
        private System.Windows.Forms.TextBox textBox32;
        private System.Windows.Forms.Button button39;
        private System.Windows.Forms.Label label107;
        private System.Windows.Forms.TextBox textBox33;
        private System.Windows.Forms.Button button42;
        private System.Windows.Forms.Label label108;
        private System.Windows.Forms.TextBox textBox34;
        private System.Windows.Forms.Button button43;
        private System.Windows.Forms.Button btnLoadYParam;
        private System.Windows.Forms.GroupBox groupBox6;
        private System.Windows.Forms.Button button34;
        private System.Windows.Forms.NumericUpDown numericUpDown26;
        private System.Windows.Forms.Button button33;
        private System.Windows.Forms.NumericUpDown numericUpDown28;
        private System.Windows.Forms.Button button31;
        private System.Windows.Forms.NumericUpDown numericUpDown29;
        private System.Windows.Forms.Button button30;
        private System.Windows.Forms.NumericUpDown numericUpDown30;
        private System.Windows.Forms.GroupBox groupBox7;
        private System.Windows.Forms.Label label109;
        private System.Windows.Forms.TextBox textBox45;
        private System.Windows.Forms.Button button47;
        private System.Windows.Forms.Button button61;
        private System.Windows.Forms.Button button60;
        private System.Windows.Forms.Label label110;
        private System.Windows.Forms.TextBox textBox46;
        private System.Windows.Forms.Button button13;
        private System.Windows.Forms.Label label111;
        private System.Windows.Forms.TextBox textBox14;
        private System.Windows.Forms.Button button14;
        private System.Windows.Forms.TextBox textBox15;
        private System.Windows.Forms.GroupBox groupBox8;
        private System.Windows.Forms.Label label112;
        private System.Windows.Forms.TextBox textBox48;
        private System.Windows.Forms.Button button10;
        private System.Windows.Forms.Label label113;
        private System.Windows.Forms.TextBox textBox29;
        private System.Windows.Forms.Button button36;
        private System.Windows.Forms.Label label114;
        private System.Windows.Forms.TextBox textBox30;
        private System.Windows.Forms.Button button37;
        private System.Windows.Forms.Label label115;
        private System.Windows.Forms.TextBox textBox31;
        private System.Windows.Forms.Button button38;
        private System.Windows.Forms.PictureBox pictureBox10;
        private System.Windows.Forms.PictureBox pictureBox11;
        private System.Windows.Forms.PictureBox pictureBox12;
        private System.Windows.Forms.Button btnLoadXParam;
        private System.Windows.Forms.TabPage tabPage2;
        private System.Windows.Forms.TabControl tabControl2;
        private System.Windows.Forms.TabPage tabPage8;
        private System.Windows.Forms.GroupBox groupBox9;
        private System.Windows.Forms.Label label116;
        private System.Windows.Forms.ComboBox comboBox21;
        private System.Windows.Forms.GroupBox groupBox10;
        private System.Windows.Forms.Label label117;
        private System.Windows.Forms.ComboBox comboBox3;
        private System.Windows.Forms.TrackBar trackBar3;
        private System.Windows.Forms.Label label118;
        private System.Windows.Forms.NumericUpDown numericUpDown8;
        private System.Windows.Forms.Label label22;
        private System.Windows.Forms.GroupBox groupBox11;
        private System.Windows.Forms.Label label119;
        private System.Windows.Forms.NumericUpDown numericUpDown6;
        private System.Windows.Forms.TextBox textCurRate;
        private System.Windows.Forms.Label label120;
        private System.Windows.Forms.NumericUpDown numericUpDown7;
        private System.Windows.Forms.Label label36;
        private System.Windows.Forms.GroupBox groupBox12;
        private System.Windows.Forms.Label label15;
        private System.Windows.Forms.NumericUpDown numericUpDown9;
        private System.Windows.Forms.TrackBar trackBar2;
        private System.Windows.Forms.Label label14;
        private System.Windows.Forms.NumericUpDown numericUpDown11;
        private System.Windows.Forms.TrackBar trackBar4;
        private System.Windows.Forms.CheckBox chkGainRGB;
        private System.Windows.Forms.GroupBox groupBox13;
        private System.Windows.Forms.RadioButton radioGainR;
        private System.Windows.Forms.RadioButton radioGainG;
        private System.Windows.Forms.RadioButton radioGainB;
        private System.Windows.Forms.GroupBox groupBox14;
        private System.Windows.Forms.Label labelColor;
        private System.Windows.Forms.ComboBox cmbColor;
        private System.Windows.Forms.Label label121;
        private System.Windows.Forms.ComboBox cmbWhite;
        private System.Windows.Forms.Label label122;
        private System.Windows.Forms.ComboBox cmbWhiteUser;
        private System.Windows.Forms.GroupBox groupBox15;
        private System.Windows.Forms.Label label123;
        private System.Windows.Forms.ComboBox comboBox2;
        private System.Windows.Forms.Label label124;
        private System.Windows.Forms.ComboBox comboBox4;
        private System.Windows.Forms.Label label125;
        private System.Windows.Forms.ComboBox cmbTrigMode;
        private System.Windows.Forms.Label label126;
        private System.Windows.Forms.ComboBox comboBox6;
        private System.Windows.Forms.Label label127;
        private System.Windows.Forms.ComboBox comboBox9;
        private System.Windows.Forms.Label label128;
        private System.Windows.Forms.ComboBox comboBox22;
        private System.Windows.Forms.Label label129;
        private System.Windows.Forms.ComboBox cmbScanSpeed;
        private System.Windows.Forms.Label label130;
        private System.Windows.Forms.ComboBox comboBox5;
        private System.Windows.Forms.GroupBox groupBox16;
        private System.Windows.Forms.CheckBox checkBox3;
        private System.Windows.Forms.Label label131;
        private System.Windows.Forms.ComboBox comboBox10;
        private System.Windows.Forms.Button button41;
        private System.Windows.Forms.Label label132;
        private System.Windows.Forms.ComboBox comboBox11;
        private System.Windows.Forms.GroupBox groupBox17;
        private System.Windows.Forms.CheckBox chkSubtract;
        private System.Windows.Forms.Label label133;
        private System.Windows.Forms.ComboBox cmbSubtract;
        private System.Windows.Forms.Button btnSetSubtract;
        private System.Windows.Forms.Label label134;
        private System.Windows.Forms.ComboBox cmbSetSubtract;
        private System.Windows.Forms.TabPage tabPage9;
        private System.Windows.Forms.GroupBox groupBox18;
        private System.Windows.Forms.CheckBox checkBox2;
        private System.Windows.Forms.CheckBox chkRoll;
        private System.Windows.Forms.Label label135;
        private System.Windows.Forms.NumericUpDown nUpDownRoll;
        private System.Windows.Forms.CheckBox checkBox7;
        private System.Windows.Forms.CheckBox chkHistogram;
        private System.Windows.Forms.CheckBox chkVLine;
        private System.Windows.Forms.Button btnLineColor;
        private System.Windows.Forms.Label label136;
        private System.Windows.Forms.ComboBox comboBox12;
        private System.Windows.Forms.Label label137;
        private System.Windows.Forms.ComboBox comboBox15;
        private System.Windows.Forms.Button button52;
        private System.Windows.Forms.Button button64;
        private System.Windows.Forms.Button button68;
        private System.Windows.Forms.Label label138;
        private System.Windows.Forms.ComboBox cmbProfile;
        private System.Windows.Forms.Button btnColor;
        private System.Windows.Forms.GroupBox groupBox19;
        private System.Windows.Forms.PictureBox picHistogram;
        private System.Windows.Forms.PictureBox picHistogramG;
        private System.Windows.Forms.PictureBox picHistogramB;
        private System.Windows.Forms.GroupBox groupBox20;
        private System.Windows.Forms.Label label139;
        private System.Windows.Forms.NumericUpDown numericUpDown22;
        private System.Windows.Forms.TrackBar trackBar5;
        private System.Windows.Forms.Label label140;
        private System.Windows.Forms.NumericUpDown numericUpDown23;
        private System.Windows.Forms.TrackBar trackBar6;
        private System.Windows.Forms.GroupBox groupBox21;
        private System.Windows.Forms.Button button40;
        private System.Windows.Forms.Label label141;
        private System.Windows.Forms.NumericUpDown numericUpDown10;
        private System.Windows.Forms.Label label142;
        private System.Windows.Forms.NumericUpDown numericUpDown13;
        private System.Windows.Forms.Button btnImgClear;
        private System.Windows.Forms.Button btnImgFlip;
        private System.Windows.Forms.Button btnImgSave;
        private System.Windows.Forms.Button btnImgLoad;
        private System.Windows.Forms.Label label143;
        private System.Windows.Forms.ComboBox cmbImgKind;
        private System.Windows.Forms.CheckBox checkBox1;
        private System.Windows.Forms.Label label144;
        private System.Windows.Forms.NumericUpDown nUpDownMin;
        private System.Windows.Forms.TrackBar trackMin;
        private System.Windows.Forms.Label label145;
        private System.Windows.Forms.NumericUpDown nUpDownMax;
        private System.Windows.Forms.TrackBar trackMax;
        private System.Windows.Forms.GroupBox groupBox22;
        private System.Windows.Forms.CheckBox chkZoom;
        private System.Windows.Forms.CheckBox chkZoomSetting;
        private System.Windows.Forms.Button btnZoomLine;
        private System.Windows.Forms.Label label146;
        private System.Windows.Forms.NumericUpDown nUpDownZoom;
        private System.Windows.Forms.Button btnZoomDefault;
        private System.Windows.Forms.DataGridView dataGridZoomArea;
        private System.Windows.Forms.DataGridViewTextBoxColumn ColumnNo;
        private System.Windows.Forms.DataGridViewTextBoxColumn ColumnX;
        private System.Windows.Forms.DataGridViewTextBoxColumn ColumnY;
        private System.Windows.Forms.DataGridViewTextBoxColumn ColumnWidth;
        private System.Windows.Forms.DataGridViewTextBoxColumn ColumnHeight;
        private System.Windows.Forms.GroupBox groupBox23;
        private System.Windows.Forms.Button btnShadeLoad;
        private System.Windows.Forms.Button btnBackLoad;
        private System.Windows.Forms.CheckBox chkShading;
        private System.Windows.Forms.Button btnCorrectionReset;
        private System.Windows.Forms.GroupBox groupBox24;
        private System.Windows.Forms.RadioButton radioMax;
        private System.Windows.Forms.RadioButton radioAve;
        private System.Windows.Forms.TabPage tabPage10;
        private System.Windows.Forms.GroupBox groupBox25;
        private BestLineRate1 bestRatePeri;
        private BestLineRate2 bestRateNoPeri;
        private System.Windows.Forms.Button btnCalcBest;
        private System.Windows.Forms.Button btnDataClear;
        private System.Windows.Forms.Button btnCont;
        private System.Windows.Forms.DataGridView dataGridLineRate;
        private System.Windows.Forms.DataGridViewTextBoxColumn ColumnImageNum;
        private System.Windows.Forms.DataGridViewTextBoxColumn ColumnLineRate;
        private System.Windows.Forms.DataGridViewTextBoxColumn ColumnContrast;
        private System.Windows.Forms.DataGridViewTextBoxColumn ColumnContrast2;
        private System.Windows.Forms.DataGridViewTextBoxColumn ColumnMax;
        private System.Windows.Forms.DataGridViewTextBoxColumn ColumnMin;
        private System.Windows.Forms.DataGridViewTextBoxColumn ColumnTemp;
        private System.Windows.Forms.PictureBox pictureBox13;
        private System.Windows.Forms.PictureBox pictureBox14;
        private System.Windows.Forms.GroupBox groupBox26;
        private System.Windows.Forms.Label label147;
        private System.Windows.Forms.TextBox textBox20;
        private System.Windows.Forms.Label label148;
        private System.Windows.Forms.TextBox textBox21;
        private System.Windows.Forms.Label label149;
        private System.Windows.Forms.TextBox textBox22;
        private System.Windows.Forms.Label label150;
        private System.Windows.Forms.TextBox textBox23;
        private System.Windows.Forms.Label label151;
        private System.Windows.Forms.TextBox textBox24;
        private System.Windows.Forms.Label label152;
        private System.Windows.Forms.TextBox textBox26;
        private System.Windows.Forms.Button button80;
        private System.Windows.Forms.Label label153;
        private System.Windows.Forms.TextBox textBox42;
        private System.Windows.Forms.Label label154;
        private System.Windows.Forms.TextBox textBox38;
        private System.Windows.Forms.Button button56;
        private System.Windows.Forms.Label label155;
        private System.Windows.Forms.TextBox textBox25;
        private System.Windows.Forms.Button button32;
        private LineRateControl lineRate;
        private System.Windows.Forms.GroupBox groupBox27;
        private System.Windows.Forms.Button btnImgForCalib;
        private System.Windows.Forms.Button btnPixelSize;
        private System.Windows.Forms.Label label156;
        private System.Windows.Forms.TextBox textScaleSize;
        private System.Windows.Forms.Label label157;
        private System.Windows.Forms.TextBox textPixelSize;
        private System.Windows.Forms.GroupBox groupBox29;
        private System.Windows.Forms.Label label158;
        private System.Windows.Forms.TextBox textSensorX;
        private System.Windows.Forms.Label label159;
        private System.Windows.Forms.TextBox textSensorY;
        private System.Windows.Forms.Label label160;
        private System.Windows.Forms.TextBox textObjLens;
        private System.Windows.Forms.Label label161;
        private System.Windows.Forms.TextBox textTubeLens;
        private System.Windows.Forms.Label label162;
        private System.Windows.Forms.TextBox textVLines;
        private System.Windows.Forms.Button btnPixelSize2;
        private System.Windows.Forms.TextBox textPixelSize2;
        private System.Windows.Forms.GroupBox groupBox30;
        private System.Windows.Forms.Label label163;
        private System.Windows.Forms.TextBox textPixelSize3;
        private System.Windows.Forms.GroupBox groupBox28;
        private System.Windows.Forms.Label label164;
        private System.Windows.Forms.NumericUpDown nUpDownRepeat;
        private System.Windows.Forms.Button btnImgForSpeed;
        private System.Windows.Forms.Label label165;
        private System.Windows.Forms.NumericUpDown nUpDownExp;
        private System.Windows.Forms.Label labelExp;
        private System.Windows.Forms.Button btnSpeed;
        private System.Windows.Forms.Label label166;
        private System.Windows.Forms.TextBox textSpeed;
        private System.Windows.Forms.Label label167;
        private System.Windows.Forms.TextBox textLineRate;
        private System.Windows.Forms.TabPage tabPage3;
        private System.Windows.Forms.GroupBox groupBox31;
        private System.Windows.Forms.Label label168;
        private System.Windows.Forms.NumericUpDown numericUpDown2;
        private System.Windows.Forms.Label label169;
        private System.Windows.Forms.NumericUpDown numericUpDown12;
        private System.Windows.Forms.Button button5;
        private System.Windows.Forms.Label label170;
        private System.Windows.Forms.TextBox textBox27;
        private System.Windows.Forms.Label label171;
        private System.Windows.Forms.TextBox textBox16;
        private System.Windows.Forms.Button button6;
        private System.Windows.Forms.Label label172;
        private System.Windows.Forms.TextBox textBox17;
        private System.Windows.Forms.Label label173;
        private System.Windows.Forms.TextBox textBox19;
        private System.Windows.Forms.Label label174;
        private System.Windows.Forms.TextBox textBox13;
        private System.Windows.Forms.Label label175;
        private System.Windows.Forms.TextBox textBox18;
        private System.Windows.Forms.CheckBox checkBox12;
        private System.Windows.Forms.CheckBox chkScanRange;
        private System.Windows.Forms.GroupBox groupBox32;
        private System.Windows.Forms.RadioButton radioButton1;
        private System.Windows.Forms.RadioButton radioButton2;
        private System.Windows.Forms.RadioButton radioButton3;
        private System.Windows.Forms.RadioButton radioButton4;
        private System.Windows.Forms.RadioButton radioLaneNum;
        private System.Windows.Forms.TextBox textLaneNum;
        private System.Windows.Forms.GroupBox groupBox33;
        private System.Windows.Forms.Button button49;
        private System.Windows.Forms.Button button51;
        private System.Windows.Forms.Button btnMultiFW;
        private System.Windows.Forms.Button btnAreaScan;
        private System.Windows.Forms.Button button72;
        private System.Windows.Forms.Button button73;
        private System.Windows.Forms.Label label176;
        private System.Windows.Forms.NumericUpDown numericUpDown14;
        private System.Windows.Forms.Label label177;
        private System.Windows.Forms.NumericUpDown numericUpDown17;
        private System.Windows.Forms.Label label178;
        private System.Windows.Forms.NumericUpDown numericUpDown15;
        private System.Windows.Forms.CheckBox checkBox5;
        private System.Windows.Forms.GroupBox groupBox34;
        private System.Windows.Forms.Label label179;
        private System.Windows.Forms.TextBox textBox39;
        private System.Windows.Forms.Button button27;
        private System.Windows.Forms.Label label180;
        private System.Windows.Forms.TextBox textBox35;
        private System.Windows.Forms.TextBox textBox36;
        private System.Windows.Forms.TextBox textBox37;
        private System.Windows.Forms.TabPage tabPage4;
        private System.Windows.Forms.GroupBox groupBox35;
        private System.Windows.Forms.Button btnShadeAcq;
        private System.Windows.Forms.Button btnBackAcq;
        private System.Windows.Forms.TabPage tabPage5;
        private System.Windows.Forms.GroupBox groupBox36;
        private System.Windows.Forms.Label label181;
        private System.Windows.Forms.ComboBox comboBox24;
        private System.Windows.Forms.Button button82;
        private System.Windows.Forms.Button button83;
        private System.Windows.Forms.Label label182;
        private System.Windows.Forms.NumericUpDown numericUpDown24;
        private System.Windows.Forms.Button button84;
        private System.Windows.Forms.Button button85;
        private System.Windows.Forms.GroupBox groupBox37;
        private System.Windows.Forms.Label label183;
        private System.Windows.Forms.ComboBox comboBox23;
        private System.Windows.Forms.Button button87;
        private System.Windows.Forms.Button button88;
        private System.Windows.Forms.CheckBox checkBox10;
        private System.Windows.Forms.GroupBox groupBox38;
        private System.Windows.Forms.CheckBox checkBox6;
        private System.Windows.Forms.Label label184;
        private System.Windows.Forms.ComboBox comboBox19;
        private System.Windows.Forms.DataGridView dataGridView1;
        private System.Windows.Forms.DataGridViewTextBoxColumn ColumnLane;
        private System.Windows.Forms.DataGridViewTextBoxColumn ColumnY1;
        private System.Windows.Forms.DataGridViewTextBoxColumn ColumnZ1;
        private System.Windows.Forms.DataGridViewTextBoxColumn ColumnY2;
        private System.Windows.Forms.DataGridViewTextBoxColumn ColumnZ2;
        private System.Windows.Forms.TabPage tabPage6;
        private System.Windows.Forms.GroupBox groupBox39;
        private System.Windows.Forms.Label label185;
        private System.Windows.Forms.ComboBox cmbDemo;
        private System.Windows.Forms.Label label186;
        private System.Windows.Forms.NumericUpDown numericUpDown25;
        private System.Windows.Forms.Label label187;
        private System.Windows.Forms.NumericUpDown nUpDownYSpeed;
        private System.Windows.Forms.Label label188;
        private System.Windows.Forms.NumericUpDown nUpDownAreaSkip;
        private System.Windows.Forms.Label label189;
        private System.Windows.Forms.NumericUpDown nUpDownWait;
        private System.Windows.Forms.Button button89;
        private System.Windows.Forms.Button button91;
        private System.Windows.Forms.TextBox textDemoTime;
        private System.Windows.Forms.GroupBox groupBox40;
        private System.Windows.Forms.CheckBox checkBox11;
        private System.Windows.Forms.TabPage tabPage7;
        private System.Windows.Forms.GroupBox groupBox41;
        private System.Windows.Forms.Label label190;
        private System.Windows.Forms.NumericUpDown numericUpDown1;
        private System.Windows.Forms.Button button1;
        private System.Windows.Forms.Button button2;
        private System.Windows.Forms.Label label191;
        private System.Windows.Forms.TextBox textBox11;
        private System.Windows.Forms.Button button29;
        private System.Windows.Forms.Label label192;
        private System.Windows.Forms.TextBox textBox12;
        private System.Windows.Forms.GroupBox groupBox42;
        private System.Windows.Forms.Button button3;
        private System.Windows.Forms.Button button4;
        private System.Windows.Forms.Button button8;
        private System.Windows.Forms.Button button9;
        private System.Windows.Forms.Button button15;
        private System.Windows.Forms.Button button16;
        private System.Windows.Forms.Button button11;
        private System.Windows.Forms.Button button35;
        private System.Windows.Forms.ComboBox comboBox1;
        private System.Windows.Forms.Button button12;
        private System.Windows.Forms.GroupBox groupBox43;
        private System.Windows.Forms.Button button24;
        private System.Windows.Forms.TextBox textBox6;
        private System.Windows.Forms.Button button25;
        private System.Windows.Forms.TextBox textBox7;
        private System.Windows.Forms.Button button26;
        private System.Windows.Forms.TextBox textBox8;
        private System.Windows.Forms.Label label193;
        private System.Windows.Forms.TextBox textBox10;
        private System.Windows.Forms.GroupBox groupBox44;
        private System.Windows.Forms.TextBox textBox1;
        private System.Windows.Forms.Button button18;
        private System.Windows.Forms.NumericUpDown numericUpDown3;
        private System.Windows.Forms.Button button19;
        private System.Windows.Forms.NumericUpDown numericUpDown4;
        private System.Windows.Forms.Button button20;
        private System.Windows.Forms.NumericUpDown numericUpDown5;
        private System.Windows.Forms.Button button21;
        private System.Windows.Forms.GroupBox groupBox45;
        private System.Windows.Forms.Button button22;
        private System.Windows.Forms.Label label194;
        private System.Windows.Forms.TextBox textBox2;
        private System.Windows.Forms.Button button23;
        private System.Windows.Forms.Label label195;
        private System.Windows.Forms.TextBox textBox3;
        private System.Windows.Forms.Button button45;
        private System.Windows.Forms.Label label196;
        private System.Windows.Forms.TextBox textBox4;
        private System.Windows.Forms.Button button28;
        private System.Windows.Forms.TextBox textBox5;
        private System.Windows.Forms.GroupBox groupBox46;
        private System.Windows.Forms.Label label197;
        private System.Windows.Forms.NumericUpDown numericUpDown27;
        private System.Windows.Forms.Button button44;
        private System.Windows.Forms.Panel panel1;
        private System.Windows.Forms.Button button90;
        private System.Windows.Forms.SplitContainer splitContainer2;
        private System.Windows.Forms.Panel panel2;
        private System.Windows.Forms.PictureBox picTDIImage;
        private System.Windows.Forms.Label label1;
        private System.Windows.Forms.Panel panel3;
        private System.Windows.Forms.PictureBox pictureBox1;
        private System.Windows.Forms.Label label2;
        private System.Windows.Forms.StatusStrip statusStrip1;
        private System.Windows.Forms.ToolStripStatusLabel toolStripStatusLabel1;
        private System.Windows.Forms.Timer timer4;
        private System.Windows.Forms.Timer timerDemo;
        private System.IO.Ports.SerialPort serialPort1;
        private System.IO.Ports.SerialPort serialPort2;
        private System.IO.Ports.SerialPort serialPort3;
        private System.IO.Ports.SerialPort serialPort4;
        private System.ComponentModel.BackgroundWorker backgroundWorker1;
    }
}
