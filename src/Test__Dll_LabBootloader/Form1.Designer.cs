namespace Test__Dll_LabBootloader
{
    partial class Form1
    {
        private System.ComponentModel.IContainer components = null;
        private System.Windows.Forms.ListBox lstDev;
        private System.Windows.Forms.ComboBox cbxSearchTime;
        private System.Windows.Forms.Label label1;
        private System.Windows.Forms.TextBox txtFirmFile;
        private System.Windows.Forms.Button btnSelectFile;
        private System.Windows.Forms.GroupBox group_main;
        private System.Windows.Forms.ProgressBar progressBar1;
        private System.Windows.Forms.Label label2;
        private System.Windows.Forms.Label lblStatus;
        private System.Windows.Forms.ListBox lstLog;
        private System.Windows.Forms.Label label3;
        private System.Windows.Forms.Label lbl_ContatoreSchede;
        private System.Windows.Forms.Button btn_WaitForDevices;
        private System.Windows.Forms.Button btnProgramAll;
        private System.Windows.Forms.Button btnPingDevice;
        private System.Windows.Forms.Button btnReset;
        private System.Windows.Forms.Button btnStartFirmware;

        protected override void Dispose(bool disposing)
        {
            if (disposing && (components != null))
            {
                components.Dispose();
            }
            base.Dispose(disposing);
        }

        private void InitializeComponent()
        {
            this.lstDev = new System.Windows.Forms.ListBox();
            this.cbxSearchTime = new System.Windows.Forms.ComboBox();
            this.label1 = new System.Windows.Forms.Label();
            this.txtFirmFile = new System.Windows.Forms.TextBox();
            this.btnSelectFile = new System.Windows.Forms.Button();
            this.group_main = new System.Windows.Forms.GroupBox();
            this.btn_WaitForDevices = new System.Windows.Forms.Button();
            this.btnProgramAll = new System.Windows.Forms.Button();
            this.btnPingDevice = new System.Windows.Forms.Button();
            this.btnReset = new System.Windows.Forms.Button();
            this.btnStartFirmware = new System.Windows.Forms.Button();
            this.lstLog = new System.Windows.Forms.ListBox();
            this.label3 = new System.Windows.Forms.Label();
            this.progressBar1 = new System.Windows.Forms.ProgressBar();
            this.label2 = new System.Windows.Forms.Label();
            this.lblStatus = new System.Windows.Forms.Label();
            this.lbl_ContatoreSchede = new System.Windows.Forms.Label();
            this.group_main.SuspendLayout();
            this.SuspendLayout();
            // 
            // lstDev
            // 
            this.lstDev.FormattingEnabled = true;
            this.lstDev.Location = new System.Drawing.Point(11, 38);
            this.lstDev.Name = "lstDev";
            this.lstDev.Size = new System.Drawing.Size(525, 472);
            this.lstDev.TabIndex = 0;
            // 
            // cbxSearchTime
            // 
            this.cbxSearchTime.DropDownStyle = System.Windows.Forms.ComboBoxStyle.DropDownList;
            this.cbxSearchTime.FormattingEnabled = true;
            this.cbxSearchTime.Items.AddRange(new object[] {
            "1",
            "3",
            "5",
            "10",
            "20",
            "40"});
            this.cbxSearchTime.Location = new System.Drawing.Point(151, 28);
            this.cbxSearchTime.Name = "cbxSearchTime";
            this.cbxSearchTime.Size = new System.Drawing.Size(78, 21);
            this.cbxSearchTime.TabIndex = 2;
            this.cbxSearchTime.SelectedIndexChanged += new System.EventHandler(this.cbxSearchTime_SelectedIndexChanged);
            // 
            // label1
            // 
            this.label1.AutoSize = true;
            this.label1.Location = new System.Drawing.Point(64, 34);
            this.label1.Name = "label1";
            this.label1.Size = new System.Drawing.Size(81, 13);
            this.label1.TabIndex = 3;
            this.label1.Text = "Search Time [s]";
            // 
            // txtFirmFile
            // 
            this.txtFirmFile.Location = new System.Drawing.Point(66, 90);
            this.txtFirmFile.Name = "txtFirmFile";
            this.txtFirmFile.Size = new System.Drawing.Size(258, 20);
            this.txtFirmFile.TabIndex = 4;
            // 
            // btnSelectFile
            // 
            this.btnSelectFile.Location = new System.Drawing.Point(330, 90);
            this.btnSelectFile.Name = "btnSelectFile";
            this.btnSelectFile.Size = new System.Drawing.Size(26, 20);
            this.btnSelectFile.TabIndex = 5;
            this.btnSelectFile.Text = "...";
            this.btnSelectFile.UseVisualStyleBackColor = true;
            this.btnSelectFile.Click += new System.EventHandler(this.btnSelectFile_Click);
            // 
            // group_main
            // 
            this.group_main.Controls.Add(this.btn_WaitForDevices);
            this.group_main.Controls.Add(this.btnProgramAll);
            this.group_main.Controls.Add(this.btnPingDevice);
            this.group_main.Controls.Add(this.btnReset);
            this.group_main.Controls.Add(this.btnStartFirmware);
            this.group_main.Controls.Add(this.lstLog);
            this.group_main.Controls.Add(this.label3);
            this.group_main.Controls.Add(this.txtFirmFile);
            this.group_main.Controls.Add(this.btnSelectFile);
            this.group_main.Controls.Add(this.label1);
            this.group_main.Controls.Add(this.cbxSearchTime);
            this.group_main.Location = new System.Drawing.Point(542, 12);
            this.group_main.Name = "group_main";
            this.group_main.Size = new System.Drawing.Size(407, 508);
            this.group_main.TabIndex = 7;
            this.group_main.TabStop = false;
            // 
            // btn_WaitForDevices
            // 
            this.btn_WaitForDevices.Location = new System.Drawing.Point(92, 154);
            this.btn_WaitForDevices.Name = "btn_WaitForDevices";
            this.btn_WaitForDevices.Size = new System.Drawing.Size(214, 33);
            this.btn_WaitForDevices.TabIndex = 13;
            this.btn_WaitForDevices.Text = "1 - Search for devices...";
            this.btn_WaitForDevices.UseVisualStyleBackColor = true;
            this.btn_WaitForDevices.Click += new System.EventHandler(this.btn_WaitForDevices_Click);
            // 
            // btnProgramAll
            // 
            this.btnProgramAll.Location = new System.Drawing.Point(92, 212);
            this.btnProgramAll.Name = "btnProgramAll";
            this.btnProgramAll.Size = new System.Drawing.Size(211, 41);
            this.btnProgramAll.TabIndex = 12;
            this.btnProgramAll.Text = "2 - Firmware update";
            this.btnProgramAll.UseVisualStyleBackColor = true;
            this.btnProgramAll.Click += new System.EventHandler(this.btnProgramAll_Click_1);
            // 
            // btnPingDevice
            // 
            this.btnPingDevice.Location = new System.Drawing.Point(6, 264);
            this.btnPingDevice.Name = "btnPingDevice";
            this.btnPingDevice.Size = new System.Drawing.Size(125, 33);
            this.btnPingDevice.TabIndex = 14;
            this.btnPingDevice.Text = "Ping";
            this.btnPingDevice.UseVisualStyleBackColor = true;
            this.btnPingDevice.Click += new System.EventHandler(this.btnPingDevice_Click);
            // 
            // btnReset
            // 
            this.btnReset.Location = new System.Drawing.Point(141, 264);
            this.btnReset.Name = "btnReset";
            this.btnReset.Size = new System.Drawing.Size(125, 33);
            this.btnReset.TabIndex = 15;
            this.btnReset.Text = "Reset";
            this.btnReset.UseVisualStyleBackColor = true;
            this.btnReset.Click += new System.EventHandler(this.btnReset_Click);
            // 
            // btnStartFirmware
            // 
            this.btnStartFirmware.Location = new System.Drawing.Point(276, 264);
            this.btnStartFirmware.Name = "btnStartFirmware";
            this.btnStartFirmware.Size = new System.Drawing.Size(125, 33);
            this.btnStartFirmware.TabIndex = 16;
            this.btnStartFirmware.Text = "Start Firmware";
            this.btnStartFirmware.UseVisualStyleBackColor = true;
            this.btnStartFirmware.Click += new System.EventHandler(this.btnStartFirmware_Click);
            // 
            // lstLog
            // 
            this.lstLog.FormattingEnabled = true;
            this.lstLog.Location = new System.Drawing.Point(3, 310);
            this.lstLog.Name = "lstLog";
            this.lstLog.Size = new System.Drawing.Size(398, 134);
            this.lstLog.TabIndex = 11;
            // 
            // label3
            // 
            this.label3.AutoSize = true;
            this.label3.Location = new System.Drawing.Point(69, 74);
            this.label3.Name = "label3";
            this.label3.Size = new System.Drawing.Size(118, 13);
            this.label3.TabIndex = 6;
            this.label3.Text = "Firmware File to upload:";
            // 
            // progressBar1
            // 
            this.progressBar1.Location = new System.Drawing.Point(13, 540);
            this.progressBar1.Name = "progressBar1";
            this.progressBar1.Size = new System.Drawing.Size(918, 34);
            this.progressBar1.TabIndex = 8;
            // 
            // label2
            // 
            this.label2.AutoSize = true;
            this.label2.Location = new System.Drawing.Point(16, 520);
            this.label2.Name = "label2";
            this.label2.Size = new System.Drawing.Size(43, 13);
            this.label2.TabIndex = 9;
            this.label2.Text = "Status: ";
            // 
            // lblStatus
            // 
            this.lblStatus.AutoSize = true;
            this.lblStatus.Location = new System.Drawing.Point(65, 520);
            this.lblStatus.Name = "lblStatus";
            this.lblStatus.Size = new System.Drawing.Size(0, 13);
            this.lblStatus.TabIndex = 10;
            // 
            // lbl_ContatoreSchede
            // 
            this.lbl_ContatoreSchede.AutoSize = true;
            this.lbl_ContatoreSchede.Location = new System.Drawing.Point(14, 18);
            this.lbl_ContatoreSchede.Name = "lbl_ContatoreSchede";
            this.lbl_ContatoreSchede.Size = new System.Drawing.Size(92, 13);
            this.lbl_ContatoreSchede.TabIndex = 11;
            this.lbl_ContatoreSchede.Text = "Devices Found:";
            // 
            // Form1
            // 
            this.AutoScaleDimensions = new System.Drawing.SizeF(6F, 13F);
            this.AutoScaleMode = System.Windows.Forms.AutoScaleMode.Font;
            this.ClientSize = new System.Drawing.Size(946, 582);
            this.Controls.Add(this.lbl_ContatoreSchede);
            this.Controls.Add(this.lblStatus);
            this.Controls.Add(this.label2);
            this.Controls.Add(this.progressBar1);
            this.Controls.Add(this.lstDev);
            this.Controls.Add(this.group_main);
            this.Name = "Form1";
            this.Text = "Coatcheck 3 Updater";
            this.Load += new System.EventHandler(this.Form1_Load);
            this.group_main.ResumeLayout(false);
            this.group_main.PerformLayout();
            this.ResumeLayout(false);
            this.PerformLayout();
        }
    }
}
