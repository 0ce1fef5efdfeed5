namespace monitor
{
	partial class MainForm
	{
		/// <summary>
		/// Required designer variable.
		/// </summary>
		private System.ComponentModel.IContainer components = null;

		#region Windows Form Designer generated code

		/// <summary>
		/// Clean up any resources being used.
		/// </summary>
		/// <param name="disposing">true if managed resources should be disposed; otherwise, false.</param>
		protected override void Dispose( bool disposing )
		{
			if( disposing && (components != null) )
				components.Dispose();
			base.Dispose( disposing );
		}
		
		private void InitializeComponent()
		{
			this.components = new System.ComponentModel.Container();
			this.groupBox1 = new System.Windows.Forms.GroupBox();
			this.groupBoxMonitorConfiguration = new System.Windows.Forms.GroupBox();
			this.buttonSearchPchks = new System.Windows.Forms.Button();
			this.textBoxServerPort = new System.Windows.Forms.TextBox();
			this.label3 = new System.Windows.Forms.Label();
			this.textBoxServerAddress = new System.Windows.Forms.TextBox();
			this.label2 = new System.Windows.Forms.Label();
			this.groupBox7 = new System.Windows.Forms.GroupBox();
			this.buttonConnect = new System.Windows.Forms.Button();
			this.flowLayoutPanel2 = new System.Windows.Forms.FlowLayoutPanel();
			this.label7 = new System.Windows.Forms.Label();
			this.radioButtonLocalMachine = new System.Windows.Forms.RadioButton();
			this.radioButtonRemoteMachine = new System.Windows.Forms.RadioButton();
			this.groupBox2 = new System.Windows.Forms.GroupBox();
			this.buttonUpdateFirmware = new System.Windows.Forms.Button();
			this.groupBox6 = new System.Windows.Forms.GroupBox();
			this.buttonUpdateService = new System.Windows.Forms.Button();
			this.label13 = new System.Windows.Forms.Label();
			this.textBoxServiceName = new System.Windows.Forms.TextBox();
			this.buttonStopService = new System.Windows.Forms.Button();
			this.buttonStartService = new System.Windows.Forms.Button();
			this.buttonSettings = new System.Windows.Forms.Button();
			this.groupBox5 = new System.Windows.Forms.GroupBox();
			this.labelHostConnState = new System.Windows.Forms.Label();
			this.textBoxHostTCPPort = new System.Windows.Forms.TextBox();
			this.textBoxHostPort = new System.Windows.Forms.TextBox();
			this.labelHostTCPPort = new System.Windows.Forms.Label();
			this.groupBox4 = new System.Windows.Forms.GroupBox();
			this.textBoxComPort = new System.Windows.Forms.TextBox();
			this.labelTALVEVIKConnState = new System.Windows.Forms.Label();
			this.buttonLocale = new System.Windows.Forms.Button();
			this.contextMenuStripLocale = new System.Windows.Forms.ContextMenuStrip(this.components);
			this.imageListLocale = new System.Windows.Forms.ImageList(this.components);
			this.buttonHelp = new System.Windows.Forms.Button();
			this.textBoxMessage = new System.Windows.Forms.TextBox();
			this.labelCopyright = new System.Windows.Forms.Label();
			this.buttonSend = new System.Windows.Forms.Button();
			this.tabControl1 = new System.Windows.Forms.TabControl();
			this.tabPage1 = new System.Windows.Forms.TabPage();
			this.checkBoxHaltDisplay = new System.Windows.Forms.CheckBox();
			this.richTextBoxMessages = new System.Windows.Forms.RichTextBox();
			this.tabPageStatistics = new System.Windows.Forms.TabPage();
			this.listViewStats = new System.Windows.Forms.ListView();
			this.columnHeaderName = new System.Windows.Forms.ColumnHeader();
			this.columnHeaderType = new System.Windows.Forms.ColumnHeader();
			this.columnHeaderValue = new System.Windows.Forms.ColumnHeader();
			this.label6 = new System.Windows.Forms.Label();
			this.openFileDialogUpdateFirmware = new System.Windows.Forms.OpenFileDialog();
			this.serviceController = new System.ServiceProcess.ServiceController();
			this.labelVersion = new System.Windows.Forms.Label();
			this.groupBox1.SuspendLayout();
			this.groupBoxMonitorConfiguration.SuspendLayout();
			this.groupBox7.SuspendLayout();
			this.flowLayoutPanel2.SuspendLayout();
			this.groupBox2.SuspendLayout();
			this.groupBox6.SuspendLayout();
			this.groupBox5.SuspendLayout();
			this.groupBox4.SuspendLayout();
			this.tabControl1.SuspendLayout();
			this.tabPage1.SuspendLayout();
			this.tabPageStatistics.SuspendLayout();
			this.SuspendLayout();
			// 
			// groupBox1
			// 
			this.groupBox1.Controls.Add(this.groupBoxMonitorConfiguration);
			this.groupBox1.Controls.Add(this.groupBox7);
			this.groupBox1.Controls.Add(this.flowLayoutPanel2);
			this.groupBox1.Controls.Add(this.groupBox2);
			this.groupBox1.Location = new System.Drawing.Point(12, 12);
			this.groupBox1.Name = "groupBox1";
			this.groupBox1.Size = new System.Drawing.Size(522, 253);
			this.groupBox1.TabIndex = 0;
			this.groupBox1.TabStop = false;
			// 
			// groupBoxMonitorConfiguration
			// 
			this.groupBoxMonitorConfiguration.Controls.Add(this.buttonSearchPchks);
			this.groupBoxMonitorConfiguration.Controls.Add(this.textBoxServerPort);
			this.groupBoxMonitorConfiguration.Controls.Add(this.label3);
			this.groupBoxMonitorConfiguration.Controls.Add(this.textBoxServerAddress);
			this.groupBoxMonitorConfiguration.Controls.Add(this.label2);
			this.groupBoxMonitorConfiguration.Font = new System.Drawing.Font("Microsoft Sans Serif", 8.25F, System.Drawing.FontStyle.Bold, System.Drawing.GraphicsUnit.Point, ((byte)(0)));
			this.groupBoxMonitorConfiguration.Location = new System.Drawing.Point(10, 46);
			this.groupBoxMonitorConfiguration.Name = "groupBoxMonitorConfiguration";
			this.groupBoxMonitorConfiguration.Size = new System.Drawing.Size(294, 57);
			this.groupBoxMonitorConfiguration.TabIndex = 1;
			this.groupBoxMonitorConfiguration.TabStop = false;
			this.groupBoxMonitorConfiguration.Text = "Monitor configuration";
			// 
			// buttonSearchPchks
			// 
			this.buttonSearchPchks.Font = new System.Drawing.Font("Microsoft Sans Serif", 8.25F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, ((byte)(0)));
			this.buttonSearchPchks.Location = new System.Drawing.Point(213, 25);
			this.buttonSearchPchks.Name = "buttonSearchPchks";
			this.buttonSearchPchks.Size = new System.Drawing.Size(75, 23);
			this.buttonSearchPchks.TabIndex = 4;
			this.buttonSearchPchks.Text = "Search...";
			this.buttonSearchPchks.UseVisualStyleBackColor = true;
			this.buttonSearchPchks.Click += new System.EventHandler(this.buttonSearchPchks_Click);
			// 
			// textBoxServerPort
			// 
			this.textBoxServerPort.Font = new System.Drawing.Font("Microsoft Sans Serif", 8.25F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, ((byte)(0)));
			this.textBoxServerPort.Location = new System.Drawing.Point(154, 31);
			this.textBoxServerPort.Name = "textBoxServerPort";
			this.textBoxServerPort.Size = new System.Drawing.Size(43, 20);
			this.textBoxServerPort.TabIndex = 3;
			this.textBoxServerPort.KeyPress += new System.Windows.Forms.KeyPressEventHandler(this.textBoxAddress_KeyPress);
			// 
			// label3
			// 
			this.label3.AutoSize = true;
			this.label3.Font = new System.Drawing.Font("Microsoft Sans Serif", 8.25F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, ((byte)(0)));
			this.label3.Location = new System.Drawing.Point(151, 15);
			this.label3.Name = "label3";
			this.label3.Size = new System.Drawing.Size(29, 13);
			this.label3.TabIndex = 2;
			this.label3.Text = "Port:";
			// 
			// textBoxServerAddress
			// 
			this.textBoxServerAddress.Font = new System.Drawing.Font("Microsoft Sans Serif", 8.25F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, ((byte)(0)));
			this.textBoxServerAddress.Location = new System.Drawing.Point(9, 31);
			this.textBoxServerAddress.Name = "textBoxServerAddress";
			this.textBoxServerAddress.Size = new System.Drawing.Size(139, 20);
			this.textBoxServerAddress.TabIndex = 1;
			this.textBoxServerAddress.KeyPress += new System.Windows.Forms.KeyPressEventHandler(this.textBoxAddress_KeyPress);
			// 
			// label2
			// 
			this.label2.AutoSize = true;
			this.label2.Font = new System.Drawing.Font("Microsoft Sans Serif", 8.25F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, ((byte)(0)));
			this.label2.Location = new System.Drawing.Point(6, 15);
			this.label2.Name = "label2";
			this.label2.Size = new System.Drawing.Size(79, 13);
			this.label2.TabIndex = 0;
			this.label2.Text = "PCHK address:";
			// 
			// groupBox7
			// 
			this.groupBox7.Controls.Add(this.buttonConnect);
			this.groupBox7.Font = new System.Drawing.Font("Microsoft Sans Serif", 8.25F, System.Drawing.FontStyle.Bold, System.Drawing.GraphicsUnit.Point, ((byte)(0)));
			this.groupBox7.Location = new System.Drawing.Point(310, 46);
			this.groupBox7.Name = "groupBox7";
			this.groupBox7.Size = new System.Drawing.Size(201, 57);
			this.groupBox7.TabIndex = 2;
			this.groupBox7.TabStop = false;
			this.groupBox7.Text = "Monitor connection";
			// 
			// buttonConnect
			// 
			this.buttonConnect.Font = new System.Drawing.Font("Microsoft Sans Serif", 8.25F, System.Drawing.FontStyle.Bold, System.Drawing.GraphicsUnit.Point, ((byte)(0)));
			this.buttonConnect.Location = new System.Drawing.Point(6, 25);
			this.buttonConnect.Name = "buttonConnect";
			this.buttonConnect.Size = new System.Drawing.Size(189, 23);
			this.buttonConnect.TabIndex = 0;
			this.buttonConnect.Text = "Connect to PCHK Service";
			this.buttonConnect.UseVisualStyleBackColor = true;
			this.buttonConnect.Click += new System.EventHandler(this.buttonConnect_Click);
			// 
			// flowLayoutPanel2
			// 
			this.flowLayoutPanel2.Controls.Add(this.label7);
			this.flowLayoutPanel2.Controls.Add(this.radioButtonLocalMachine);
			this.flowLayoutPanel2.Controls.Add(this.radioButtonRemoteMachine);
			this.flowLayoutPanel2.Location = new System.Drawing.Point(6, 12);
			this.flowLayoutPanel2.Name = "flowLayoutPanel2";
			this.flowLayoutPanel2.Size = new System.Drawing.Size(510, 28);
			this.flowLayoutPanel2.TabIndex = 0;
			// 
			// label7
			// 
			this.label7.AutoSize = true;
			this.label7.Font = new System.Drawing.Font("Microsoft Sans Serif", 8.25F, System.Drawing.FontStyle.Bold, System.Drawing.GraphicsUnit.Point, ((byte)(0)));
			this.label7.ForeColor = System.Drawing.SystemColors.Highlight;
			this.label7.Location = new System.Drawing.Point(3, 4);
			this.label7.Margin = new System.Windows.Forms.Padding(3, 4, 3, 0);
			this.label7.Name = "label7";
			this.label7.Size = new System.Drawing.Size(168, 13);
			this.label7.TabIndex = 0;
			this.label7.Text = "PCHK Service is running on:";
			// 
			// radioButtonLocalMachine
			// 
			this.radioButtonLocalMachine.AutoSize = true;
			this.radioButtonLocalMachine.Location = new System.Drawing.Point(177, 3);
			this.radioButtonLocalMachine.Name = "radioButtonLocalMachine";
			this.radioButtonLocalMachine.Size = new System.Drawing.Size(94, 17);
			this.radioButtonLocalMachine.TabIndex = 1;
			this.radioButtonLocalMachine.TabStop = true;
			this.radioButtonLocalMachine.Text = "Local machine";
			this.radioButtonLocalMachine.UseVisualStyleBackColor = true;
			this.radioButtonLocalMachine.CheckedChanged += new System.EventHandler(this.radioButtonMachine_CheckedChanged);
			// 
			// radioButtonRemoteMachine
			// 
			this.radioButtonRemoteMachine.AutoSize = true;
			this.radioButtonRemoteMachine.Location = new System.Drawing.Point(277, 3);
			this.radioButtonRemoteMachine.Name = "radioButtonRemoteMachine";
			this.radioButtonRemoteMachine.Size = new System.Drawing.Size(105, 17);
			this.radioButtonRemoteMachine.TabIndex = 2;
			this.radioButtonRemoteMachine.TabStop = true;
			this.radioButtonRemoteMachine.Text = "Remote machine";
			this.radioButtonRemoteMachine.UseVisualStyleBackColor = true;
			this.radioButtonRemoteMachine.CheckedChanged += new System.EventHandler(this.radioButtonMachine_CheckedChanged);
			// 
			// groupBox2
			// 
			this.groupBox2.Controls.Add(this.buttonUpdateFirmware);
			this.groupBox2.Controls.Add(this.groupBox6);
			this.groupBox2.Controls.Add(this.buttonSettings);
			this.groupBox2.Controls.Add(this.groupBox5);
			this.groupBox2.Controls.Add(this.groupBox4);
			this.groupBox2.Font = new System.Drawing.Font("Microsoft Sans Serif", 8.25F, System.Drawing.FontStyle.Bold, System.Drawing.GraphicsUnit.Point, ((byte)(0)));
			this.groupBox2.Location = new System.Drawing.Point(10, 109);
			this.groupBox2.Name = "groupBox2";
			this.groupBox2.Size = new System.Drawing.Size(502, 134);
			this.groupBox2.TabIndex = 3;
			this.groupBox2.TabStop = false;
			this.groupBox2.Text = "PCHK configuration";
			// 
			// buttonUpdateFirmware
			// 
			this.buttonUpdateFirmware.Font = new System.Drawing.Font("Microsoft Sans Serif", 8.25F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, ((byte)(0)));
			this.buttonUpdateFirmware.Location = new System.Drawing.Point(388, 100);
			this.buttonUpdateFirmware.Name = "buttonUpdateFirmware";
			this.buttonUpdateFirmware.Size = new System.Drawing.Size(110, 23);
			this.buttonUpdateFirmware.TabIndex = 4;
			this.buttonUpdateFirmware.Text = "Firmware update";
			this.buttonUpdateFirmware.UseVisualStyleBackColor = true;
			this.buttonUpdateFirmware.Visible = false;
			this.buttonUpdateFirmware.Click += new System.EventHandler(this.buttonUpdateFirmware_Click);
			// 
			// groupBox6
			// 
			this.groupBox6.Controls.Add(this.buttonUpdateService);
			this.groupBox6.Controls.Add(this.label13);
			this.groupBox6.Controls.Add(this.textBoxServiceName);
			this.groupBox6.Controls.Add(this.buttonStopService);
			this.groupBox6.Controls.Add(this.buttonStartService);
			this.groupBox6.Font = new System.Drawing.Font("Microsoft Sans Serif", 8.25F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, ((byte)(0)));
			this.groupBox6.Location = new System.Drawing.Point(9, 19);
			this.groupBox6.Name = "groupBox6";
			this.groupBox6.Size = new System.Drawing.Size(483, 48);
			this.groupBox6.TabIndex = 0;
			this.groupBox6.TabStop = false;
			this.groupBox6.Text = "PCHK Service configuration";
			// 
			// buttonUpdateService
			// 
			this.buttonUpdateService.Image = global::monitor.Properties.Resources.RefreshDocViewHS;
			this.buttonUpdateService.Location = new System.Drawing.Point(217, 15);
			this.buttonUpdateService.Name = "buttonUpdateService";
			this.buttonUpdateService.Size = new System.Drawing.Size(24, 23);
			this.buttonUpdateService.TabIndex = 2;
			this.buttonUpdateService.UseVisualStyleBackColor = true;
			this.buttonUpdateService.Click += new System.EventHandler(this.buttonUpdateService_Click);
			// 
			// label13
			// 
			this.label13.AutoSize = true;
			this.label13.Font = new System.Drawing.Font("Microsoft Sans Serif", 8.25F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, ((byte)(0)));
			this.label13.Location = new System.Drawing.Point(4, 20);
			this.label13.Name = "label13";
			this.label13.Size = new System.Drawing.Size(75, 13);
			this.label13.TabIndex = 0;
			this.label13.Text = "Service name:";
			// 
			// textBoxServiceName
			// 
			this.textBoxServiceName.Font = new System.Drawing.Font("Microsoft Sans Serif", 8.25F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, ((byte)(0)));
			this.textBoxServiceName.Location = new System.Drawing.Point(85, 17);
			this.textBoxServiceName.Name = "textBoxServiceName";
			this.textBoxServiceName.ReadOnly = true;
			this.textBoxServiceName.Size = new System.Drawing.Size(126, 20);
			this.textBoxServiceName.TabIndex = 1;
			// 
			// buttonStopService
			// 
			this.buttonStopService.Enabled = false;
			this.buttonStopService.Font = new System.Drawing.Font("Microsoft Sans Serif", 8.25F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, ((byte)(0)));
			this.buttonStopService.Location = new System.Drawing.Point(361, 15);
			this.buttonStopService.Name = "buttonStopService";
			this.buttonStopService.Size = new System.Drawing.Size(116, 23);
			this.buttonStopService.TabIndex = 4;
			this.buttonStopService.Text = "Stop service";
			this.buttonStopService.UseVisualStyleBackColor = true;
			this.buttonStopService.Click += new System.EventHandler(this.buttonStopService_Click);
			// 
			// buttonStartService
			// 
			this.buttonStartService.Enabled = false;
			this.buttonStartService.Font = new System.Drawing.Font("Microsoft Sans Serif", 8.25F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, ((byte)(0)));
			this.buttonStartService.Location = new System.Drawing.Point(247, 15);
			this.buttonStartService.Name = "buttonStartService";
			this.buttonStartService.Size = new System.Drawing.Size(108, 23);
			this.buttonStartService.TabIndex = 3;
			this.buttonStartService.Text = "Start service";
			this.buttonStartService.UseVisualStyleBackColor = true;
			this.buttonStartService.Click += new System.EventHandler(this.buttonStartService_Click);
			// 
			// buttonSettings
			// 
			this.buttonSettings.Enabled = false;
			this.buttonSettings.Font = new System.Drawing.Font("Microsoft Sans Serif", 8.25F, System.Drawing.FontStyle.Bold, System.Drawing.GraphicsUnit.Point, ((byte)(0)));
			this.buttonSettings.Location = new System.Drawing.Point(388, 73);
			this.buttonSettings.Name = "buttonSettings";
			this.buttonSettings.Size = new System.Drawing.Size(110, 23);
			this.buttonSettings.TabIndex = 3;
			this.buttonSettings.Text = "Settings...";
			this.buttonSettings.UseVisualStyleBackColor = true;
			this.buttonSettings.Click += new System.EventHandler(this.buttonSettings_Click);
			// 
			// groupBox5
			// 
			this.groupBox5.Controls.Add(this.labelHostConnState);
			this.groupBox5.Controls.Add(this.textBoxHostTCPPort);
			this.groupBox5.Controls.Add(this.textBoxHostPort);
			this.groupBox5.Controls.Add(this.labelHostTCPPort);
			this.groupBox5.Font = new System.Drawing.Font("Microsoft Sans Serif", 8.25F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, ((byte)(0)));
			this.groupBox5.Location = new System.Drawing.Point(154, 73);
			this.groupBox5.Name = "groupBox5";
			this.groupBox5.Size = new System.Drawing.Size(231, 50);
			this.groupBox5.TabIndex = 2;
			this.groupBox5.TabStop = false;
			this.groupBox5.Text = "Host interface";
			// 
			// labelHostConnState
			// 
			this.labelHostConnState.AutoSize = true;
			this.labelHostConnState.Font = new System.Drawing.Font("Microsoft Sans Serif", 8.25F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, ((byte)(0)));
			this.labelHostConnState.ForeColor = System.Drawing.SystemColors.Highlight;
			this.labelHostConnState.Location = new System.Drawing.Point(55, 22);
			this.labelHostConnState.Name = "labelHostConnState";
			this.labelHostConnState.Size = new System.Drawing.Size(10, 13);
			this.labelHostConnState.TabIndex = 1;
			this.labelHostConnState.Text = "-";
			// 
			// textBoxHostTCPPort
			// 
			this.textBoxHostTCPPort.Font = new System.Drawing.Font("Microsoft Sans Serif", 8.25F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, ((byte)(0)));
			this.textBoxHostTCPPort.Location = new System.Drawing.Point(185, 18);
			this.textBoxHostTCPPort.Name = "textBoxHostTCPPort";
			this.textBoxHostTCPPort.ReadOnly = true;
			this.textBoxHostTCPPort.Size = new System.Drawing.Size(40, 20);
			this.textBoxHostTCPPort.TabIndex = 3;
			this.textBoxHostTCPPort.Text = "-";
			// 
			// textBoxHostPort
			// 
			this.textBoxHostPort.Font = new System.Drawing.Font("Microsoft Sans Serif", 8.25F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, ((byte)(0)));
			this.textBoxHostPort.Location = new System.Drawing.Point(6, 19);
			this.textBoxHostPort.Name = "textBoxHostPort";
			this.textBoxHostPort.ReadOnly = true;
			this.textBoxHostPort.Size = new System.Drawing.Size(48, 20);
			this.textBoxHostPort.TabIndex = 0;
			this.textBoxHostPort.Text = "-";
			// 
			// labelHostTCPPort
			// 
			this.labelHostTCPPort.AutoSize = true;
			this.labelHostTCPPort.Location = new System.Drawing.Point(150, 21);
			this.labelHostTCPPort.Name = "labelHostTCPPort";
			this.labelHostTCPPort.Size = new System.Drawing.Size(29, 13);
			this.labelHostTCPPort.TabIndex = 2;
			this.labelHostTCPPort.Text = "Port:";
			// 
			// groupBox4
			// 
			this.groupBox4.Controls.Add(this.textBoxComPort);
			this.groupBox4.Controls.Add(this.labelTALVEVIKConnState);
			this.groupBox4.Font = new System.Drawing.Font("Microsoft Sans Serif", 8.25F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, ((byte)(0)));
			this.groupBox4.Location = new System.Drawing.Point(9, 73);
			this.groupBox4.Name = "groupBox4";
			this.groupBox4.Size = new System.Drawing.Size(139, 50);
			this.groupBox4.TabIndex = 1;
			this.groupBox4.TabStop = false;
			this.groupBox4.Text = "Bus interface";
			// 
			// textBoxComPort
			// 
			this.textBoxComPort.Font = new System.Drawing.Font("Microsoft Sans Serif", 8.25F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, ((byte)(0)));
			this.textBoxComPort.Location = new System.Drawing.Point(6, 19);
			this.textBoxComPort.Name = "textBoxComPort";
			this.textBoxComPort.ReadOnly = true;
			this.textBoxComPort.Size = new System.Drawing.Size(42, 20);
			this.textBoxComPort.TabIndex = 0;
			this.textBoxComPort.Text = "-";
			// 
			// labelTALVEVIKConnState
			// 
			this.labelTALVEVIKConnState.AutoSize = true;
			this.labelTALVEVIKConnState.Font = new System.Drawing.Font("Microsoft Sans Serif", 8.25F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, ((byte)(0)));
			this.labelTALVEVIKConnState.ForeColor = System.Drawing.SystemColors.Highlight;
			this.labelTALVEVIKConnState.Location = new System.Drawing.Point(49, 21);
			this.labelTALVEVIKConnState.Name = "labelTALVEVIKConnState";
			this.labelTALVEVIKConnState.Size = new System.Drawing.Size(10, 13);
			this.labelTALVEVIKConnState.TabIndex = 1;
			this.labelTALVEVIKConnState.Text = "-";
			// 
			// buttonLocale
			// 
			this.buttonLocale.BackColor = System.Drawing.SystemColors.ControlLight;
			this.buttonLocale.ContextMenuStrip = this.contextMenuStripLocale;
			this.buttonLocale.FlatAppearance.BorderSize = 0;
			this.buttonLocale.FlatStyle = System.Windows.Forms.FlatStyle.Flat;
			this.buttonLocale.ImageList = this.imageListLocale;
			this.buttonLocale.Location = new System.Drawing.Point(12, 572);
			this.buttonLocale.Name = "buttonLocale";
			this.buttonLocale.Size = new System.Drawing.Size(38, 23);
			this.buttonLocale.TabIndex = 6;
			this.buttonLocale.UseVisualStyleBackColor = false;
			this.buttonLocale.Click += new System.EventHandler(this.buttonLocale_Click);
			// 
			// contextMenuStripLocale
			// 
			this.contextMenuStripLocale.Name = "contextMenuStripLocale";
			this.contextMenuStripLocale.Size = new System.Drawing.Size(61, 4);
			// 
			// imageListLocale
			// 
			this.imageListLocale.ColorDepth = System.Windows.Forms.ColorDepth.Depth8Bit;
			this.imageListLocale.ImageSize = new System.Drawing.Size(16, 16);
			this.imageListLocale.TransparentColor = System.Drawing.Color.Transparent;
			// 
			// buttonHelp
			// 
			this.buttonHelp.Location = new System.Drawing.Point(458, 551);
			this.buttonHelp.Name = "buttonHelp";
			this.buttonHelp.Size = new System.Drawing.Size(75, 23);
			this.buttonHelp.TabIndex = 5;
			this.buttonHelp.Text = "&Help";
			this.buttonHelp.UseVisualStyleBackColor = true;
            this.buttonHelp.Click += new System.EventHandler(this.buttonHelp_Click);
			// 
			// textBoxMessage
			// 
			this.textBoxMessage.Enabled = false;
			this.textBoxMessage.Location = new System.Drawing.Point(145, 553);
			this.textBoxMessage.Name = "textBoxMessage";
			this.textBoxMessage.Size = new System.Drawing.Size(221, 20);
			this.textBoxMessage.TabIndex = 3;
			this.textBoxMessage.KeyPress += new System.Windows.Forms.KeyPressEventHandler(this.textBoxMessage_KeyPress);
			// 
			// labelCopyright
			// 
			this.labelCopyright.AutoSize = true;
			this.labelCopyright.Location = new System.Drawing.Point(274, 585);
			this.labelCopyright.Name = "labelCopyright";
			this.labelCopyright.Size = new System.Drawing.Size(148, 13);
			this.labelCopyright.TabIndex = 25;
			this.labelCopyright.Text = "*** Force UTF-8 !!! üöäß !!! ***";
			// 
			// buttonSend
			// 
			this.buttonSend.Enabled = false;
			this.buttonSend.Location = new System.Drawing.Point(377, 551);
			this.buttonSend.Name = "buttonSend";
			this.buttonSend.Size = new System.Drawing.Size(75, 23);
			this.buttonSend.TabIndex = 4;
			this.buttonSend.Text = "&Send";
			this.buttonSend.UseVisualStyleBackColor = true;
			this.buttonSend.Click += new System.EventHandler(this.buttonSend_Click);
			// 
			// tabControl1
			// 
			this.tabControl1.Controls.Add(this.tabPage1);
			this.tabControl1.Controls.Add(this.tabPageStatistics);
			this.tabControl1.Location = new System.Drawing.Point(13, 271);
			this.tabControl1.Name = "tabControl1";
			this.tabControl1.SelectedIndex = 0;
			this.tabControl1.Size = new System.Drawing.Size(521, 276);
			this.tabControl1.TabIndex = 1;
			// 
			// tabPage1
			// 
			this.tabPage1.Controls.Add(this.checkBoxHaltDisplay);
			this.tabPage1.Controls.Add(this.richTextBoxMessages);
			this.tabPage1.Location = new System.Drawing.Point(4, 22);
			this.tabPage1.Name = "tabPage1";
			this.tabPage1.Padding = new System.Windows.Forms.Padding(3);
			this.tabPage1.Size = new System.Drawing.Size(513, 250);
			this.tabPage1.TabIndex = 0;
			this.tabPage1.Text = "  Messages  ";
			this.tabPage1.UseVisualStyleBackColor = true;
			// 
			// checkBoxHaltDisplay
			// 
			this.checkBoxHaltDisplay.AutoSize = true;
			this.checkBoxHaltDisplay.Location = new System.Drawing.Point(6, 227);
			this.checkBoxHaltDisplay.Name = "checkBoxHaltDisplay";
			this.checkBoxHaltDisplay.Size = new System.Drawing.Size(80, 17);
			this.checkBoxHaltDisplay.TabIndex = 1;
			this.checkBoxHaltDisplay.Text = "Halt display";
			this.checkBoxHaltDisplay.UseVisualStyleBackColor = true;
			// 
			// richTextBoxMessages
			// 
			this.richTextBoxMessages.Location = new System.Drawing.Point(6, 6);
			this.richTextBoxMessages.Name = "richTextBoxMessages";
			this.richTextBoxMessages.Size = new System.Drawing.Size(501, 215);
			this.richTextBoxMessages.TabIndex = 0;
			this.richTextBoxMessages.Text = "";
			// 
			// tabPageStatistics
			// 
			this.tabPageStatistics.Controls.Add(this.listViewStats);
			this.tabPageStatistics.Location = new System.Drawing.Point(4, 22);
			this.tabPageStatistics.Name = "tabPageStatistics";
			this.tabPageStatistics.Padding = new System.Windows.Forms.Padding(3);
			this.tabPageStatistics.Size = new System.Drawing.Size(513, 250);
			this.tabPageStatistics.TabIndex = 1;
			this.tabPageStatistics.Text = "  Statistics  ";
			this.tabPageStatistics.UseVisualStyleBackColor = true;
			// 
			// listViewStats
			// 
			this.listViewStats.Columns.AddRange(new System.Windows.Forms.ColumnHeader[] {
            this.columnHeaderName,
            this.columnHeaderType,
            this.columnHeaderValue});
			this.listViewStats.GridLines = true;
			this.listViewStats.Location = new System.Drawing.Point(6, 6);
			this.listViewStats.MultiSelect = false;
			this.listViewStats.Name = "listViewStats";
			this.listViewStats.Size = new System.Drawing.Size(501, 214);
			this.listViewStats.TabIndex = 1;
			this.listViewStats.UseCompatibleStateImageBehavior = false;
			this.listViewStats.View = System.Windows.Forms.View.Details;
			// 
			// columnHeaderName
			// 
			this.columnHeaderName.Text = "Name";
			this.columnHeaderName.Width = 150;
			// 
			// columnHeaderType
			// 
			this.columnHeaderType.Text = "Type";
			// 
			// columnHeaderValue
			// 
			this.columnHeaderValue.Text = "Value";
			this.columnHeaderValue.Width = 270;
			// 
			// label6
			// 
			this.label6.AutoSize = true;
			this.label6.Location = new System.Drawing.Point(10, 556);
			this.label6.Name = "label6";
			this.label6.Size = new System.Drawing.Size(104, 13);
			this.label6.TabIndex = 2;
			this.label6.Text = "Message to client(s):";
			// 
			// openFileDialogUpdateFirmware
			// 
			this.openFileDialogUpdateFirmware.DefaultExt = "bin";
			this.openFileDialogUpdateFirmware.Filter = "Firmware (*.bin)|*.bin|All files (*.*)|*.*";
			this.openFileDialogUpdateFirmware.Title = "Please chose the firmware update file...";
			// 
			// serviceController
			// 
			this.serviceController.ServiceName = "TALVEVIK-PCHK Service";
			//
			// labelVersion
			//
			this.labelVersion.AutoSize = true;
			this.labelVersion.Location = new System.Drawing.Point(505, 585);
			this.labelVersion.Margin = new System.Windows.Forms.Padding(4, 0, 4, 0);
			this.labelVersion.Name = "labelVersion";
			this.labelVersion.Size = new System.Drawing.Size(31, 20);
			this.labelVersion.TabIndex = 25;
			this.labelVersion.Text = "*** ";
			//
			// MainForm
			//
			this.AutoScaleDimensions = new System.Drawing.SizeF(6F, 13F);
			this.AutoScaleMode = System.Windows.Forms.AutoScaleMode.Font;
			this.AutoScroll = true;
			this.ClientSize = new System.Drawing.Size(546, 607);
			this.Controls.Add(this.labelVersion);
			this.Controls.Add(this.groupBox1);
			this.Controls.Add(this.buttonLocale);
			this.Controls.Add(this.buttonHelp);
			this.Controls.Add(this.textBoxMessage);
			this.Controls.Add(this.labelCopyright);
			this.Controls.Add(this.buttonSend);
			this.Controls.Add(this.tabControl1);
			this.Controls.Add(this.label6);
            this.FormBorderStyle = System.Windows.Forms.FormBorderStyle.FixedDialog;
			this.Margin = new System.Windows.Forms.Padding(4, 5, 4, 5);
			this.MaximizeBox = false;
			this.Name = "MainForm";
			this.StartPosition = System.Windows.Forms.FormStartPosition.CenterScreen;
			this.FormClosing += new System.Windows.Forms.FormClosingEventHandler(this.MainForm_FormClosing);
			this.Shown += new System.EventHandler(this.MainForm_Shown);
			this.groupBox1.ResumeLayout(false);
			this.groupBoxMonitorConfiguration.ResumeLayout(false);
			this.groupBoxMonitorConfiguration.PerformLayout();
			this.groupBox7.ResumeLayout(false);
			this.flowLayoutPanel2.ResumeLayout(false);
			this.flowLayoutPanel2.PerformLayout();
			this.groupBox2.ResumeLayout(false);
			this.groupBox6.ResumeLayout(false);
			this.groupBox6.PerformLayout();
			this.groupBox5.ResumeLayout(false);
			this.groupBox5.PerformLayout();
			this.groupBox4.ResumeLayout(false);
			this.groupBox4.PerformLayout();
			this.tabControl1.ResumeLayout(false);
			this.tabPage1.ResumeLayout(false);
			this.tabPage1.PerformLayout();
			this.tabPageStatistics.ResumeLayout(false);
			this.ResumeLayout(false);
			this.PerformLayout();
		}

		#endregion

		private System.Windows.Forms.GroupBox groupBox1;
		private System.Windows.Forms.RichTextBox richTextBoxMessages;
		private System.Windows.Forms.TextBox textBoxServerPort;
		private System.Windows.Forms.Label label3;
		private System.Windows.Forms.TextBox textBoxServerAddress;
		private System.Windows.Forms.Label label2;
		private System.Windows.Forms.GroupBox groupBox7;
		private System.Windows.Forms.Button buttonConnect;
		private System.Windows.Forms.GroupBox groupBox5;
		private System.Windows.Forms.Label labelHostConnState;
		private System.Windows.Forms.TextBox textBoxHostTCPPort;
		private System.Windows.Forms.TextBox textBoxHostPort;
		private System.Windows.Forms.Label labelHostTCPPort;
		private System.Windows.Forms.GroupBox groupBox4;
		private System.Windows.Forms.TextBox textBoxComPort;
		private System.Windows.Forms.Label labelTALVEVIKConnState;
		private System.Windows.Forms.Button buttonSettings;
		private System.Windows.Forms.Button buttonLocale;
		private System.Windows.Forms.Button buttonHelp;
		private System.Windows.Forms.TextBox textBoxMessage;
		private System.Windows.Forms.Label labelCopyright;
		private System.Windows.Forms.Button buttonSend;
		private System.Windows.Forms.Label labelVersion;
		private System.Windows.Forms.TabControl tabControl1;
		private System.Windows.Forms.TabPage tabPage1;
		private System.Windows.Forms.CheckBox checkBoxHaltDisplay;
		private System.Windows.Forms.TabPage tabPageStatistics;
		private System.Windows.Forms.ListView listViewStats;
		private System.Windows.Forms.ColumnHeader columnHeaderName;
		private System.Windows.Forms.ColumnHeader columnHeaderType;
		private System.Windows.Forms.ColumnHeader columnHeaderValue;
		private System.Windows.Forms.Label label6;
		private System.Windows.Forms.FlowLayoutPanel flowLayoutPanel2;
		private System.Windows.Forms.Label label7;
		private System.Windows.Forms.RadioButton radioButtonLocalMachine;
		private System.Windows.Forms.RadioButton radioButtonRemoteMachine;
		private System.Windows.Forms.GroupBox groupBox2;
		private System.Windows.Forms.GroupBox groupBox6;
		private System.Windows.Forms.Label label13;
		private System.Windows.Forms.TextBox textBoxServiceName;
		private System.Windows.Forms.Button buttonStopService;
		private System.Windows.Forms.Button buttonStartService;
		private System.Windows.Forms.GroupBox groupBoxMonitorConfiguration;
		private System.Windows.Forms.Button buttonSearchPchks;
		private System.Windows.Forms.ImageList imageListLocale;
		private System.Windows.Forms.ContextMenuStrip contextMenuStripLocale;
		private System.Windows.Forms.OpenFileDialog openFileDialogUpdateFirmware;
		private System.Windows.Forms.Button buttonUpdateFirmware;
		private System.ServiceProcess.ServiceController serviceController;
		private System.Windows.Forms.Button buttonUpdateService;
	}
}
