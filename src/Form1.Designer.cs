using System.Drawing;
using System.Windows.Forms;

namespace norrora
{
    partial class Form1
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
            this.components = new System.ComponentModel.Container();
            this.portLabel = new Label();
            this.portComboBox = new ComboBox();
            this.connectButton = new Button();
            this.disconnectButton = new Button();
            this.topLabel = new Label();
            this.deviceGroupBox = new GroupBox();
            this.deviceInfoLabel = new Label();
            this.tabControl = new TabControl();
            this.statusTabPage = new TabPage();
            this.controlTabPage = new TabPage();
            this.loggingTabPage = new TabPage();
            this.eolTabPage = new TabPage();
            this.bottomLabel = new Label();
            this.statusListView = new ListView();
            this.signalColumnHeader = new ColumnHeader();
            this.valueColumnHeader = new ColumnHeader();
            this.senseColumnHeader = new ColumnHeader();
            this.decodedColumnHeader = new ColumnHeader();
            this.vbatLabel = new Label();
            this.currentLabel = new Label();
            this.outputLabel = new Label();
            this.pwmLabel = new Label();
            this.throttleLabel = new Label();
            this.throttleTrackBar = new TrackBar();
            this.brakeCheckBox = new CheckBox();
            this.battElimCheckBox = new CheckBox();
            this.currLimCheckBox = new CheckBox();
            this.rampingCheckBox = new CheckBox();
            this.rampLabel = new Label();
            this.rampNumeric = new NumericUpDown();
            this.currLimLabel = new Label();
            this.currLimNumeric = new NumericUpDown();
            this.currLimGroupBox = new GroupBox();
            this.pLabel = new Label();
            this.pNumeric = new NumericUpDown();
            this.iLabel = new Label();
            this.iNumeric = new NumericUpDown();
            this.dLabel = new Label();
            this.dNumeric = new NumericUpDown();
            this.clRampLabel = new Label();
            this.clRampNumeric = new NumericUpDown();
            this.applyCurrLimButton = new Button();
            this.logGroupBox = new GroupBox();
            this.logPathTextBox = new TextBox();
            this.browseButton = new Button();
            this.appendDateCheckBox = new CheckBox();
            this.logStartButton = new Button();
            this.logStopButton = new Button();
            this.logOpenButton = new Button();
            this.logStatusLabel = new Label();
            this.firmwareGroupBox = new GroupBox();
            this.updateFirmwareButton = new Button();
            this.firmwareProgressBar = new ProgressBar();
            this.firmwareLabel = new Label();
            this.eolVersionCheckBox = new CheckBox();
            this.eolVbatCheckBox = new CheckBox();
            this.eolTempCheckBox = new CheckBox();
            this.eolCurrentCheckBox = new CheckBox();
            this.eolOffsetCheckBox = new CheckBox();
            this.eolPwmCheckBox = new CheckBox();
            this.eolBrakeCheckBox = new CheckBox();
            this.eolBothDirsCheckBox = new CheckBox();
            this.eolCalibrateCheckBox = new CheckBox();
            this.minLabel = new Label();
            this.maxLabel = new Label();
            this.voltsLabel = new Label();
            this.vMinNumeric = new NumericUpDown();
            this.vMaxNumeric = new NumericUpDown();
            this.degreesLabel = new Label();
            this.tMinNumeric = new NumericUpDown();
            this.tMaxNumeric = new NumericUpDown();
            this.ampsLabel = new Label();
            this.aMinNumeric = new NumericUpDown();
            this.aMaxNumeric = new NumericUpDown();
            this.eolRunButton = new Button();
            this.passLabel = new Label();
            this.failLabel = new Label();
            this.readCalButton = new Button();
            this.calLabel = new Label();
            this.eolResultsTextBox = new TextBox();
            this.timer1 = new Timer(this.components);
            this.deviceGroupBox.SuspendLayout();
            this.tabControl.SuspendLayout();
            this.statusTabPage.SuspendLayout();
            this.controlTabPage.SuspendLayout();
            this.currLimGroupBox.SuspendLayout();
            this.loggingTabPage.SuspendLayout();
            this.logGroupBox.SuspendLayout();
            this.firmwareGroupBox.SuspendLayout();
            this.eolTabPage.SuspendLayout();
            this.SuspendLayout();
            // 
            // portLabel
            // 
            this.portLabel.AutoSize = true;
            this.portLabel.Location = new Point(12, 15);
            this.portLabel.Text = "Serial Port:";
            this.portLabel.Name = "portLabel";
            // 
            // portComboBox
            // 
            this.portComboBox.Location = new Point(85, 12);
            this.portComboBox.Size = new Size(120, 21);
            this.portComboBox.Name = "portComboBox";
            // 
            // connectButton
            // 
            this.connectButton.Location = new Point(215, 10);
            this.connectButton.Size = new Size(80, 25);
            this.connectButton.Text = "Connect";
            this.connectButton.Name = "connectButton";
            this.connectButton.Click += new System.EventHandler(this.connectButton_Click);
            // 
            // disconnectButton
            // 
            this.disconnectButton.Location = new Point(300, 10);
            this.disconnectButton.Size = new Size(80, 25);
            this.disconnectButton.Text = "Disconnect";
            this.disconnectButton.Name = "disconnectButton";
            this.disconnectButton.Click += new System.EventHandler(this.disconnectButton_Click);
            // 
            // topLabel
            // 
            this.topLabel.Font = new Font("Microsoft Sans Serif", 9.75F, FontStyle.Bold);
            this.topLabel.Location = new Point(12, 45);
            this.topLabel.Size = new Size(370, 60);
            this.topLabel.Name = "topLabel";
            // 
            // deviceGroupBox
            // 
            this.deviceGroupBox.Controls.Add(this.deviceInfoLabel);
            this.deviceGroupBox.Location = new Point(395, 5);
            this.deviceGroupBox.Size = new Size(355, 110);
            this.deviceGroupBox.Text = "Device Info";
            this.deviceGroupBox.Name = "deviceGroupBox";
            // 
            // deviceInfoLabel
            // 
            this.deviceInfoLabel.Location = new Point(10, 18);
            this.deviceInfoLabel.Size = new Size(335, 85);
            this.deviceInfoLabel.Name = "deviceInfoLabel";
            // 
            // tabControl
            // 
            this.tabControl.Controls.Add(this.statusTabPage);
            this.tabControl.Controls.Add(this.controlTabPage);
            this.tabControl.Controls.Add(this.loggingTabPage);
            this.tabControl.Controls.Add(this.eolTabPage);
            this.tabControl.Location = new Point(12, 120);
            this.tabControl.Size = new Size(738, 440);
            this.tabControl.Name = "tabControl";
            // 
            // statusTabPage
            // 
            this.statusTabPage.Controls.Add(this.statusListView);
            this.statusTabPage.Controls.Add(this.vbatLabel);
            this.statusTabPage.Controls.Add(this.currentLabel);
            this.statusTabPage.Controls.Add(this.outputLabel);
            this.statusTabPage.Controls.Add(this.pwmLabel);
            this.statusTabPage.Controls.Add(this.throttleLabel);
            this.statusTabPage.Controls.Add(this.throttleTrackBar);
            this.statusTabPage.Text = "Status";
            this.statusTabPage.Name = "statusTabPage";
            // 
            // controlTabPage
            // 
            this.controlTabPage.Controls.Add(this.brakeCheckBox);
            this.controlTabPage.Controls.Add(this.battElimCheckBox);
            this.controlTabPage.Controls.Add(this.currLimCheckBox);
            this.controlTabPage.Controls.Add(this.rampingCheckBox);
            this.controlTabPage.Controls.Add(this.rampLabel);
            this.controlTabPage.Controls.Add(this.rampNumeric);
            this.controlTabPage.Controls.Add(this.currLimLabel);
            this.controlTabPage.Controls.Add(this.currLimNumeric);
            this.controlTabPage.Controls.Add(this.currLimGroupBox);
            this.controlTabPage.Text = "Control";
            this.controlTabPage.Name = "controlTabPage";
            // 
            // loggingTabPage
            // 
            this.loggingTabPage.Controls.Add(this.logGroupBox);
            this.loggingTabPage.Controls.Add(this.firmwareGroupBox);
            this.loggingTabPage.Text = "Logging / Firmware";
            this.loggingTabPage.Name = "loggingTabPage";
            // 
            // eolTabPage
            // 
            this.eolTabPage.Controls.Add(this.eolVersionCheckBox);
            this.eolTabPage.Controls.Add(this.eolVbatCheckBox);
            this.eolTabPage.Controls.Add(this.eolTempCheckBox);
            this.eolTabPage.Controls.Add(this.eolCurrentCheckBox);
            this.eolTabPage.Controls.Add(this.eolOffsetCheckBox);
            this.eolTabPage.Controls.Add(this.eolPwmCheckBox);
            this.eolTabPage.Controls.Add(this.eolBrakeCheckBox);
            this.eolTabPage.Controls.Add(this.eolBothDirsCheckBox);
            this.eolTabPage.Controls.Add(this.eolCalibrateCheckBox);
            this.eolTabPage.Controls.Add(this.minLabel);
            this.eolTabPage.Controls.Add(this.maxLabel);
            this.eolTabPage.Controls.Add(this.voltsLabel);
            this.eolTabPage.Controls.Add(this.vMinNumeric);
            this.eolTabPage.Controls.Add(this.vMaxNumeric);
            this.eolTabPage.Controls.Add(this.degreesLabel);
            this.eolTabPage.Controls.Add(this.tMinNumeric);
            this.eolTabPage.Controls.Add(this.tMaxNumeric);
            this.eolTabPage.Controls.Add(this.ampsLabel);
            this.eolTabPage.Controls.Add(this.aMinNumeric);
            this.eolTabPage.Controls.Add(this.aMaxNumeric);
            this.eolTabPage.Controls.Add(this.eolRunButton);
            this.eolTabPage.Controls.Add(this.passLabel);
            this.eolTabPage.Controls.Add(this.failLabel);
            this.eolTabPage.Controls.Add(this.readCalButton);
            this.eolTabPage.Controls.Add(this.calLabel);
            this.eolTabPage.Controls.Add(this.eolResultsTextBox);
            this.eolTabPage.Text = "End of Line";
            this.eolTabPage.Name = "eolTabPage";
            // 
            // bottomLabel
            // 
            this.bottomLabel.Location = new Point(12, 568);
            this.bottomLabel.Size = new Size(738, 20);
            this.bottomLabel.Name = "bottomLabel";
            // 
            // statusListView
            // 
            this.statusListView.Columns.AddRange(new ColumnHeader[] { this.signalColumnHeader, this.valueColumnHeader, this.senseColumnHeader, this.decodedColumnHeader });
            this.statusListView.FullRowSelect = true;
            this.statusListView.Location = new Point(6, 6);
            this.statusListView.Size = new Size(470, 400);
            this.statusListView.View = View.Details;
            this.statusListView.Name = "statusListView";
            // 
            // signalColumnHeader
            // 
            this.signalColumnHeader.Text = "Signal";
            this.signalColumnHeader.Width = 170;
            // 
            // valueColumnHeader
            // 
            this.valueColumnHeader.Text = "Value";
            this.valueColumnHeader.Width = 70;
            // 
            // senseColumnHeader
            // 
            this.senseColumnHeader.Text = "Sense";
            this.senseColumnHeader.Width = 70;
            // 
            // decodedColumnHeader
            // 
            this.decodedColumnHeader.Text = "Decoded";
            this.decodedColumnHeader.Width = 150;
            // 
            // vbatLabel
            // 
            this.vbatLabel.AutoSize = true;
            this.vbatLabel.Location = new Point(490, 10);
            this.vbatLabel.Text = "Battery:";
            this.vbatLabel.Name = "vbatLabel";
            // 
            // currentLabel
            // 
            this.currentLabel.AutoSize = true;
            this.currentLabel.Location = new Point(490, 35);
            this.currentLabel.Text = "Current:";
            this.currentLabel.Name = "currentLabel";
            // 
            // outputLabel
            // 
            this.outputLabel.AutoSize = true;
            this.outputLabel.Location = new Point(490, 60);
            this.outputLabel.Text = "Motor output:";
            this.outputLabel.Name = "outputLabel";
            // 
            // pwmLabel
            // 
            this.pwmLabel.AutoSize = true;
            this.pwmLabel.Location = new Point(490, 85);
            this.pwmLabel.Text = "Pulse width:";
            this.pwmLabel.Name = "pwmLabel";
            // 
            // throttleLabel
            // 
            this.throttleLabel.AutoSize = true;
            this.throttleLabel.Location = new Point(490, 130);
            this.throttleLabel.Text = "Throttle";
            this.throttleLabel.Name = "throttleLabel";
            // 
            // throttleTrackBar
            // 
            this.throttleTrackBar.LargeChange = 6554;
            this.throttleTrackBar.Location = new Point(490, 150);
            this.throttleTrackBar.Maximum = 65535;
            this.throttleTrackBar.Minimum = -65535;
            this.throttleTrackBar.Size = new Size(230, 45);
            this.throttleTrackBar.SmallChange = 655;
            this.throttleTrackBar.TickFrequency = 16384;
            this.throttleTrackBar.Name = "throttleTrackBar";
            this.throttleTrackBar.ValueChanged += new System.EventHandler(this.throttleTrackBar_ValueChanged);
            // 
            // brakeCheckBox
            // 
            this.brakeCheckBox.AutoSize = true;
            this.brakeCheckBox.Location = new Point(15, 15);
            this.brakeCheckBox.Text = "Brake";
            this.brakeCheckBox.Name = "brakeCheckBox";
            this.brakeCheckBox.CheckedChanged += new System.EventHandler(this.control_Changed);
            // 
            // battElimCheckBox
            // 
            this.battElimCheckBox.AutoSize = true;
            this.battElimCheckBox.Location = new Point(15, 40);
            this.battElimCheckBox.Text = "Battery elimination";
            this.battElimCheckBox.Name = "battElimCheckBox";
            this.battElimCheckBox.CheckedChanged += new System.EventHandler(this.control_Changed);
            // 
            // currLimCheckBox
            // 
            this.currLimCheckBox.AutoSize = true;
            this.currLimCheckBox.Location = new Point(15, 65);
            this.currLimCheckBox.Text = "Current limit";
            this.currLimCheckBox.Name = "currLimCheckBox";
            this.currLimCheckBox.CheckedChanged += new System.EventHandler(this.control_Changed);
            // 
            // rampingCheckBox
            // 
            this.rampingCheckBox.AutoSize = true;
            this.rampingCheckBox.Location = new Point(15, 90);
            this.rampingCheckBox.Text = "Ramping";
            this.rampingCheckBox.Name = "rampingCheckBox";
            this.rampingCheckBox.CheckedChanged += new System.EventHandler(this.control_Changed);
            // 
            // rampLabel
            // 
            this.rampLabel.AutoSize = true;
            this.rampLabel.Location = new Point(15, 125);
            this.rampLabel.Text = "Ramp per 10 ms:";
            this.rampLabel.Name = "rampLabel";
            // 
            // rampNumeric
            // 
            this.rampNumeric.Location = new Point(150, 123);
            this.rampNumeric.Size = new Size(90, 20);
            this.rampNumeric.Maximum = new decimal(new int[] { 65535, 0, 0, 0 });
            this.rampNumeric.Name = "rampNumeric";
            this.rampNumeric.ValueChanged += new System.EventHandler(this.control_Changed);
            // 
            // currLimLabel
            // 
            this.currLimLabel.AutoSize = true;
            this.currLimLabel.Location = new Point(15, 155);
            this.currLimLabel.Text = "Current limit (A):";
            this.currLimLabel.Name = "currLimLabel";
            // 
            // currLimNumeric
            // 
            this.currLimNumeric.Location = new Point(150, 153);
            this.currLimNumeric.Size = new Size(90, 20);
            this.currLimNumeric.Maximum = new decimal(new int[] { 1000, 0, 0, 0 });
            this.currLimNumeric.Name = "currLimNumeric";
            this.currLimNumeric.ValueChanged += new System.EventHandler(this.control_Changed);
            // 
            // currLimGroupBox
            // 
            this.currLimGroupBox.Controls.Add(this.pLabel);
            this.currLimGroupBox.Controls.Add(this.pNumeric);
            this.currLimGroupBox.Controls.Add(this.iLabel);
            this.currLimGroupBox.Controls.Add(this.iNumeric);
            this.currLimGroupBox.Controls.Add(this.dLabel);
            this.currLimGroupBox.Controls.Add(this.dNumeric);
            this.currLimGroupBox.Controls.Add(this.clRampLabel);
            this.currLimGroupBox.Controls.Add(this.clRampNumeric);
            this.currLimGroupBox.Controls.Add(this.applyCurrLimButton);
            this.currLimGroupBox.Location = new Point(300, 10);
            this.currLimGroupBox.Size = new Size(300, 190);
            this.currLimGroupBox.Text = "Current-limit settings";
            this.currLimGroupBox.Name = "currLimGroupBox";
            // 
            // pLabel
            // 
            this.pLabel.AutoSize = true;
            this.pLabel.Location = new Point(15, 27);
            this.pLabel.Text = "P:";
            this.pLabel.Name = "pLabel";
            // 
            // pNumeric
            // 
            this.pNumeric.Location = new Point(130, 25);
            this.pNumeric.Size = new Size(90, 20);
            this.pNumeric.DecimalPlaces = 6;
            this.pNumeric.Increment = new decimal(new int[] { 1, 0, 0, 131072 });
            this.pNumeric.Maximum = new decimal(new int[] { 500, 0, 0, 0 });
            this.pNumeric.Name = "pNumeric";
            // 
            // iLabel
            // 
            this.iLabel.AutoSize = true;
            this.iLabel.Location = new Point(15, 57);
            this.iLabel.Text = "I:";
            this.iLabel.Name = "iLabel";
            // 
            // iNumeric
            // 
            this.iNumeric.Location = new Point(130, 55);
            this.iNumeric.Size = new Size(90, 20);
            this.iNumeric.DecimalPlaces = 6;
            this.iNumeric.Increment = new decimal(new int[] { 1, 0, 0, 131072 });
            this.iNumeric.Maximum = new decimal(new int[] { 500, 0, 0, 0 });
            this.iNumeric.Name = "iNumeric";
            // 
            // dLabel
            // 
            this.dLabel.AutoSize = true;
            this.dLabel.Location = new Point(15, 87);
            this.dLabel.Text = "D:";
            this.dLabel.Name = "dLabel";
            // 
            // dNumeric
            // 
            this.dNumeric.Location = new Point(130, 85);
            this.dNumeric.Size = new Size(90, 20);
            this.dNumeric.DecimalPlaces = 6;
            this.dNumeric.Increment = new decimal(new int[] { 1, 0, 0, 131072 });
            this.dNumeric.Maximum = new decimal(new int[] { 500, 0, 0, 0 });
            this.dNumeric.Name = "dNumeric";
            // 
            // clRampLabel
            // 
            this.clRampLabel.AutoSize = true;
            this.clRampLabel.Location = new Point(15, 117);
            this.clRampLabel.Text = "Ramp per second:";
            this.clRampLabel.Name = "clRampLabel";
            // 
            // clRampNumeric
            // 
            this.clRampNumeric.Location = new Point(130, 115);
            this.clRampNumeric.Size = new Size(90, 20);
            this.clRampNumeric.Maximum = new decimal(new int[] { 1000000, 0, 0, 0 });
            this.clRampNumeric.Name = "clRampNumeric";
            // 
            // applyCurrLimButton
            // 
            this.applyCurrLimButton.Location = new Point(130, 150);
            this.applyCurrLimButton.Size = new Size(90, 25);
            this.applyCurrLimButton.Text = "Apply";
            this.applyCurrLimButton.Name = "applyCurrLimButton";
            this.applyCurrLimButton.Click += new System.EventHandler(this.applyCurrLimButton_Click);
            // 
            // logGroupBox
            // 
            this.logGroupBox.Controls.Add(this.logPathTextBox);
            this.logGroupBox.Controls.Add(this.browseButton);
            this.logGroupBox.Controls.Add(this.appendDateCheckBox);
            this.logGroupBox.Controls.Add(this.logStartButton);
            this.logGroupBox.Controls.Add(this.logStopButton);
            this.logGroupBox.Controls.Add(this.logOpenButton);
            this.logGroupBox.Controls.Add(this.logStatusLabel);
            this.logGroupBox.Location = new Point(6, 6);
            this.logGroupBox.Size = new Size(718, 190);
            this.logGroupBox.Text = "CSV Logging";
            this.logGroupBox.Name = "logGroupBox";
            // 
            // logPathTextBox
            // 
            this.logPathTextBox.Location = new Point(15, 25);
            this.logPathTextBox.Size = new Size(560, 20);
            this.logPathTextBox.Name = "logPathTextBox";
            // 
            // browseButton
            // 
            this.browseButton.Location = new Point(585, 23);
            this.browseButton.Size = new Size(90, 25);
            this.browseButton.Text = "Browse...";
            this.browseButton.Name = "browseButton";
            this.browseButton.Click += new System.EventHandler(this.browseButton_Click);
            // 
            // appendDateCheckBox
            // 
            this.appendDateCheckBox.AutoSize = true;
            this.appendDateCheckBox.Location = new Point(15, 55);
            this.appendDateCheckBox.Text = "Append date/time to file name";
            this.appendDateCheckBox.Name = "appendDateCheckBox";
            // 
            // logStartButton
            // 
            this.logStartButton.Location = new Point(15, 85);
            this.logStartButton.Size = new Size(75, 25);
            this.logStartButton.Text = "Start";
            this.logStartButton.Name = "logStartButton";
            this.logStartButton.Click += new System.EventHandler(this.logStartButton_Click);
            // 
            // logStopButton
            // 
            this.logStopButton.Location = new Point(100, 85);
            this.logStopButton.Size = new Size(75, 25);
            this.logStopButton.Text = "Stop";
            this.logStopButton.Name = "logStopButton";
            this.logStopButton.Click += new System.EventHandler(this.logStopButton_Click);
            // 
            // logOpenButton
            // 
            this.logOpenButton.Location = new Point(185, 85);
            this.logOpenButton.Size = new Size(75, 25);
            this.logOpenButton.Text = "Open";
            this.logOpenButton.Name = "logOpenButton";
            this.logOpenButton.Click += new System.EventHandler(this.logOpenButton_Click);
            // 
            // logStatusLabel
            // 
            this.logStatusLabel.Location = new Point(15, 120);
            this.logStatusLabel.Size = new Size(690, 60);
            this.logStatusLabel.Name = "logStatusLabel";
            // 
            // firmwareGroupBox
            // 
            this.firmwareGroupBox.Controls.Add(this.updateFirmwareButton);
            this.firmwareGroupBox.Controls.Add(this.firmwareProgressBar);
            this.firmwareGroupBox.Controls.Add(this.firmwareLabel);
            this.firmwareGroupBox.Location = new Point(6, 205);
            this.firmwareGroupBox.Size = new Size(718, 120);
            this.firmwareGroupBox.Text = "Firmware";
            this.firmwareGroupBox.Name = "firmwareGroupBox";
            // 
            // updateFirmwareButton
            // 
            this.updateFirmwareButton.Location = new Point(15, 25);
            this.updateFirmwareButton.Size = new Size(130, 25);
            this.updateFirmwareButton.Text = "Update firmware";
            this.updateFirmwareButton.Name = "updateFirmwareButton";
            this.updateFirmwareButton.Click += new System.EventHandler(this.updateFirmwareButton_Click);
            // 
            // firmwareProgressBar
            // 
            this.firmwareProgressBar.Location = new Point(155, 26);
            this.firmwareProgressBar.Size = new Size(550, 23);
            this.firmwareProgressBar.Name = "firmwareProgressBar";
            // 
            // firmwareLabel
            // 
            this.firmwareLabel.Location = new Point(15, 60);
            this.firmwareLabel.Size = new Size(690, 40);
            this.firmwareLabel.Name = "firmwareLabel";
            // 
            // eolVersionCheckBox
            // 
            this.eolVersionCheckBox.AutoSize = true;
            this.eolVersionCheckBox.Location = new Point(15, 10);
            this.eolVersionCheckBox.Text = "Boot loader and app version";
            this.eolVersionCheckBox.Checked = true;
            this.eolVersionCheckBox.Name = "eolVersionCheckBox";
            // 
            // eolVbatCheckBox
            // 
            this.eolVbatCheckBox.AutoSize = true;
            this.eolVbatCheckBox.Location = new Point(15, 34);
            this.eolVbatCheckBox.Text = "Vbat";
            this.eolVbatCheckBox.Checked = true;
            this.eolVbatCheckBox.Name = "eolVbatCheckBox";
            // 
            // eolTempCheckBox
            // 
            this.eolTempCheckBox.AutoSize = true;
            this.eolTempCheckBox.Location = new Point(15, 58);
            this.eolTempCheckBox.Text = "Temperature";
            this.eolTempCheckBox.Checked = true;
            this.eolTempCheckBox.Name = "eolTempCheckBox";
            // 
            // eolCurrentCheckBox
            // 
            this.eolCurrentCheckBox.AutoSize = true;
            this.eolCurrentCheckBox.Location = new Point(15, 82);
            this.eolCurrentCheckBox.Text = "Current";
            this.eolCurrentCheckBox.Checked = true;
            this.eolCurrentCheckBox.Name = "eolCurrentCheckBox";
            // 
            // eolOffsetCheckBox
            // 
            this.eolOffsetCheckBox.AutoSize = true;
            this.eolOffsetCheckBox.Location = new Point(15, 106);
            this.eolOffsetCheckBox.Text = "Current ADC offset";
            this.eolOffsetCheckBox.Checked = true;
            this.eolOffsetCheckBox.Name = "eolOffsetCheckBox";
            // 
            // eolPwmCheckBox
            // 
            this.eolPwmCheckBox.AutoSize = true;
            this.eolPwmCheckBox.Location = new Point(15, 130);
            this.eolPwmCheckBox.Text = "PWM signal";
            this.eolPwmCheckBox.Checked = true;
            this.eolPwmCheckBox.Name = "eolPwmCheckBox";
            // 
            // eolBrakeCheckBox
            // 
            this.eolBrakeCheckBox.AutoSize = true;
            this.eolBrakeCheckBox.Location = new Point(15, 154);
            this.eolBrakeCheckBox.Text = "Brake button";
            this.eolBrakeCheckBox.Checked = true;
            this.eolBrakeCheckBox.Name = "eolBrakeCheckBox";
            // 
            // eolBothDirsCheckBox
            // 
            this.eolBothDirsCheckBox.AutoSize = true;
            this.eolBothDirsCheckBox.Location = new Point(15, 178);
            this.eolBothDirsCheckBox.Text = "Current in both directions";
            this.eolBothDirsCheckBox.Checked = true;
            this.eolBothDirsCheckBox.Name = "eolBothDirsCheckBox";
            // 
            // eolCalibrateCheckBox
            // 
            this.eolCalibrateCheckBox.AutoSize = true;
            this.eolCalibrateCheckBox.Location = new Point(15, 202);
            this.eolCalibrateCheckBox.Text = "Calibrate";
            this.eolCalibrateCheckBox.Checked = true;
            this.eolCalibrateCheckBox.Name = "eolCalibrateCheckBox";
            // 
            // minLabel
            // 
            this.minLabel.AutoSize = true;
            this.minLabel.Location = new Point(300, 15);
            this.minLabel.Text = "Min";
            this.minLabel.Name = "minLabel";
            // 
            // maxLabel
            // 
            this.maxLabel.AutoSize = true;
            this.maxLabel.Location = new Point(400, 15);
            this.maxLabel.Text = "Max";
            this.maxLabel.Name = "maxLabel";
            // 
            // voltsLabel
            // 
            this.voltsLabel.AutoSize = true;
            this.voltsLabel.Location = new Point(230, 40);
            this.voltsLabel.Text = "Volts";
            this.voltsLabel.Name = "voltsLabel";
            // 
            // vMinNumeric
            // 
            this.vMinNumeric.Location = new Point(300, 38);
            this.vMinNumeric.Size = new Size(90, 20);
            this.vMinNumeric.DecimalPlaces = 2;
            this.vMinNumeric.Minimum = new decimal(new int[] { 1000, 0, 0, -2147483648 });
            this.vMinNumeric.Maximum = new decimal(new int[] { 1000, 0, 0, 0 });
            this.vMinNumeric.Value = new decimal(new int[] { 11, 0, 0, 0 });
            this.vMinNumeric.Name = "vMinNumeric";
            // 
            // vMaxNumeric
            // 
            this.vMaxNumeric.Location = new Point(400, 38);
            this.vMaxNumeric.Size = new Size(90, 20);
            this.vMaxNumeric.DecimalPlaces = 2;
            this.vMaxNumeric.Minimum = new decimal(new int[] { 1000, 0, 0, -2147483648 });
            this.vMaxNumeric.Maximum = new decimal(new int[] { 1000, 0, 0, 0 });
            this.vMaxNumeric.Value = new decimal(new int[] { 14, 0, 0, 0 });
            this.vMaxNumeric.Name = "vMaxNumeric";
            // 
            // degreesLabel
            // 
            this.degreesLabel.AutoSize = true;
            this.degreesLabel.Location = new Point(230, 70);
            this.degreesLabel.Text = "\u00B0C";
            this.degreesLabel.Name = "degreesLabel";
            // 
            // tMinNumeric
            // 
            this.tMinNumeric.Location = new Point(300, 68);
            this.tMinNumeric.Size = new Size(90, 20);
            this.tMinNumeric.DecimalPlaces = 2;
            this.tMinNumeric.Minimum = new decimal(new int[] { 1000, 0, 0, -2147483648 });
            this.tMinNumeric.Maximum = new decimal(new int[] { 1000, 0, 0, 0 });
            this.tMinNumeric.Value = new decimal(new int[] { 10, 0, 0, 0 });
            this.tMinNumeric.Name = "tMinNumeric";
            // 
            // tMaxNumeric
            // 
            this.tMaxNumeric.Location = new Point(400, 68);
            this.tMaxNumeric.Size = new Size(90, 20);
            this.tMaxNumeric.DecimalPlaces = 2;
            this.tMaxNumeric.Minimum = new decimal(new int[] { 1000, 0, 0, -2147483648 });
            this.tMaxNumeric.Maximum = new decimal(new int[] { 1000, 0, 0, 0 });
            this.tMaxNumeric.Value = new decimal(new int[] { 40, 0, 0, 0 });
            this.tMaxNumeric.Name = "tMaxNumeric";
            // 
            // ampsLabel
            // 
            this.ampsLabel.AutoSize = true;
            this.ampsLabel.Location = new Point(230, 100);
            this.ampsLabel.Text = "Amps";
            this.ampsLabel.Name = "ampsLabel";
            // 
            // aMinNumeric
            // 
            this.aMinNumeric.Location = new Point(300, 98);
            this.aMinNumeric.Size = new Size(90, 20);
            this.aMinNumeric.DecimalPlaces = 2;
            this.aMinNumeric.Minimum = new decimal(new int[] { 1000, 0, 0, -2147483648 });
            this.aMinNumeric.Maximum = new decimal(new int[] { 1000, 0, 0, 0 });
            this.aMinNumeric.Name = "aMinNumeric";
            // 
            // aMaxNumeric
            // 
            this.aMaxNumeric.Location = new Point(400, 98);
            this.aMaxNumeric.Size = new Size(90, 20);
            this.aMaxNumeric.DecimalPlaces = 2;
            this.aMaxNumeric.Minimum = new decimal(new int[] { 1000, 0, 0, -2147483648 });
            this.aMaxNumeric.Maximum = new decimal(new int[] { 1000, 0, 0, 0 });
            this.aMaxNumeric.Value = new decimal(new int[] { 1, 0, 0, 0 });
            this.aMaxNumeric.Name = "aMaxNumeric";
            // 
            // eolRunButton
            // 
            this.eolRunButton.Location = new Point(230, 140);
            this.eolRunButton.Size = new Size(80, 25);
            this.eolRunButton.Text = "Run";
            this.eolRunButton.Name = "eolRunButton";
            this.eolRunButton.Click += new System.EventHandler(this.eolRunButton_Click);
            // 
            // passLabel
            // 
            this.passLabel.AutoSize = true;
            this.passLabel.Location = new Point(320, 146);
            this.passLabel.Text = "Passes: 0";
            this.passLabel.Name = "passLabel";
            // 
            // failLabel
            // 
            this.failLabel.AutoSize = true;
            this.failLabel.Location = new Point(420, 146);
            this.failLabel.Text = "Fails: 0";
            this.failLabel.Name = "failLabel";
            // 
            // readCalButton
            // 
            this.readCalButton.Location = new Point(520, 10);
            this.readCalButton.Size = new Size(130, 25);
            this.readCalButton.Text = "Read calibration";
            this.readCalButton.Name = "readCalButton";
            this.readCalButton.Click += new System.EventHandler(this.readCalButton_Click);
            // 
            // calLabel
            // 
            this.calLabel.Location = new Point(520, 45);
            this.calLabel.Size = new Size(200, 80);
            this.calLabel.Name = "calLabel";
            // 
            // eolResultsTextBox
            // 
            this.eolResultsTextBox.Location = new Point(6, 235);
            this.eolResultsTextBox.Multiline = true;
            this.eolResultsTextBox.ReadOnly = true;
            this.eolResultsTextBox.ScrollBars = ScrollBars.Vertical;
            this.eolResultsTextBox.Size = new Size(718, 170);
            this.eolResultsTextBox.Name = "eolResultsTextBox";
            // 
            // timer1
            // 
            this.timer1.Enabled = true;
            this.timer1.Tick += new System.EventHandler(this.timer1_Tick);
            // 
            // Form1
            // 
            this.AutoScaleDimensions = new SizeF(6F, 13F);
            this.AutoScaleMode = AutoScaleMode.Font;
            this.ClientSize = new Size(762, 595);
            this.Controls.Add(this.portLabel);
            this.Controls.Add(this.portComboBox);
            this.Controls.Add(this.connectButton);
            this.Controls.Add(this.disconnectButton);
            this.Controls.Add(this.topLabel);
            this.Controls.Add(this.deviceGroupBox);
            this.Controls.Add(this.tabControl);
            this.Controls.Add(this.bottomLabel);
            this.Name = "Form1";
            this.Text = "Motor Controller";
            this.FormClosed += new FormClosedEventHandler(this.Form1_FormClosed);
            this.eolTabPage.ResumeLayout(false);
            this.eolTabPage.PerformLayout();
            this.firmwareGroupBox.ResumeLayout(false);
            this.firmwareGroupBox.PerformLayout();
            this.logGroupBox.ResumeLayout(false);
            this.logGroupBox.PerformLayout();
            this.loggingTabPage.ResumeLayout(false);
            this.loggingTabPage.PerformLayout();
            this.currLimGroupBox.ResumeLayout(false);
            this.currLimGroupBox.PerformLayout();
            this.controlTabPage.ResumeLayout(false);
            this.controlTabPage.PerformLayout();
            this.statusTabPage.ResumeLayout(false);
            this.statusTabPage.PerformLayout();
            this.tabControl.ResumeLayout(false);
            this.tabControl.PerformLayout();
            this.deviceGroupBox.ResumeLayout(false);
            this.deviceGroupBox.PerformLayout();
            this.ResumeLayout(false);
            this.PerformLayout();

        }

        #endregion

        internal Label portLabel;
        internal ComboBox portComboBox;
        internal Button connectButton;
        internal Button disconnectButton;
        internal Label topLabel;
        internal GroupBox deviceGroupBox;
        internal Label deviceInfoLabel;
        internal TabControl tabControl;
        internal TabPage statusTabPage;
        internal TabPage controlTabPage;
        internal TabPage loggingTabPage;
        internal TabPage eolTabPage;
        internal Label bottomLabel;
        internal ListView statusListView;
        internal ColumnHeader signalColumnHeader;
        internal ColumnHeader valueColumnHeader;
        internal ColumnHeader senseColumnHeader;
        internal ColumnHeader decodedColumnHeader;
        internal Label vbatLabel;
        internal Label currentLabel;
        internal Label outputLabel;
        internal Label pwmLabel;
        internal Label throttleLabel;
        internal TrackBar throttleTrackBar;
        internal CheckBox brakeCheckBox;
        internal CheckBox battElimCheckBox;
        internal CheckBox currLimCheckBox;
        internal CheckBox rampingCheckBox;
        internal Label rampLabel;
        internal NumericUpDown rampNumeric;
        internal Label currLimLabel;
        internal NumericUpDown currLimNumeric;
        internal GroupBox currLimGroupBox;
        internal Label pLabel;
        internal NumericUpDown pNumeric;
        internal Label iLabel;
        internal NumericUpDown iNumeric;
        internal Label dLabel;
        internal NumericUpDown dNumeric;
        internal Label clRampLabel;
        internal NumericUpDown clRampNumeric;
        internal Button applyCurrLimButton;
        internal GroupBox logGroupBox;
        internal TextBox logPathTextBox;
        internal Button browseButton;
        internal CheckBox appendDateCheckBox;
        internal Button logStartButton;
        internal Button logStopButton;
        internal Button logOpenButton;
        internal Label logStatusLabel;
        internal GroupBox firmwareGroupBox;
        internal Button updateFirmwareButton;
        internal ProgressBar firmwareProgressBar;
        internal Label firmwareLabel;
        internal CheckBox eolVersionCheckBox;
        internal CheckBox eolVbatCheckBox;
        internal CheckBox eolTempCheckBox;
        internal CheckBox eolCurrentCheckBox;
        internal CheckBox eolOffsetCheckBox;
        internal CheckBox eolPwmCheckBox;
        internal CheckBox eolBrakeCheckBox;
        internal CheckBox eolBothDirsCheckBox;
        internal CheckBox eolCalibrateCheckBox;
        internal Label minLabel;
        internal Label maxLabel;
        internal Label voltsLabel;
        internal NumericUpDown vMinNumeric;
        internal NumericUpDown vMaxNumeric;
        internal Label degreesLabel;
        internal NumericUpDown tMinNumeric;
        internal NumericUpDown tMaxNumeric;
        internal Label ampsLabel;
        internal NumericUpDown aMinNumeric;
        internal NumericUpDown aMaxNumeric;
        internal Button eolRunButton;
        internal Label passLabel;
        internal Label failLabel;
        internal Button readCalButton;
        internal Label calLabel;
        internal TextBox eolResultsTextBox;
        internal Timer timer1;
    }
}
