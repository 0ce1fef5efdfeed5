namespace monitor
{
	partial class ConfigForm
	{
		private System.ComponentModel.IContainer components = null;

		#region Windows Form Designer generated code

		protected override void Dispose( bool disposing )
		{
			if( disposing && (components != null) )
				components.Dispose();
			base.Dispose( disposing );
		}

		private void InitializeComponent()
		{
			this.groupBoxBus = new System.Windows.Forms.GroupBox();
			this.labelComPort = new System.Windows.Forms.Label();
			this.textBoxComPort = new System.Windows.Forms.TextBox();
			this.groupBoxHost = new System.Windows.Forms.GroupBox();
			this.labelHostPort = new System.Windows.Forms.Label();
			this.comboBoxHostPort = new System.Windows.Forms.ComboBox();
			this.labelHostTCPPort = new System.Windows.Forms.Label();
			this.textBoxHostTCPPort = new System.Windows.Forms.TextBox();
			this.labelHostId = new System.Windows.Forms.Label();
			this.textBoxHostId = new System.Windows.Forms.TextBox();
			this.labelInactivityTimeout = new System.Windows.Forms.Label();
			this.textBoxInactivityTimeout = new System.Windows.Forms.TextBox();
			this.groupBoxRtcSync = new System.Windows.Forms.GroupBox();
			this.labelRtcSyncType = new System.Windows.Forms.Label();
			this.comboBoxRtcSyncType = new System.Windows.Forms.ComboBox();
			this.labelNtpAddress = new System.Windows.Forms.Label();
			this.textBoxNtpAddress = new System.Windows.Forms.TextBox();
			this.groupBoxUser = new System.Windows.Forms.GroupBox();
			this.labelUser = new System.Windows.Forms.Label();
			this.textBoxUser = new System.Windows.Forms.TextBox();
			this.labelPassword = new System.Windows.Forms.Label();
			this.textBoxPassword = new System.Windows.Forms.TextBox();
			this.groupBoxSystem = new System.Windows.Forms.GroupBox();
			this.labelOs = new System.Windows.Forms.Label();
			this.labelOsValue = new System.Windows.Forms.Label();
			this.labelServerString = new System.Windows.Forms.Label();
			this.labelServerStringValue = new System.Windows.Forms.Label();
			this.groupBoxLicense = new System.Windows.Forms.GroupBox();
			this.labelLicensee = new System.Windows.Forms.Label();
			this.labelLicenseeValue = new System.Windows.Forms.Label();
			this.labelLicenseType = new System.Windows.Forms.Label();
			this.labelLicenseTypeValue = new System.Windows.Forms.Label();
			this.labelConnections = new System.Windows.Forms.Label();
			this.labelConnectionsValue = new System.Windows.Forms.Label();
			this.buttonProductKey = new System.Windows.Forms.Button();
			this.buttonUpgradeKey = new System.Windows.Forms.Button();
			this.buttonOK = new System.Windows.Forms.Button();
			this.buttonCancel = new System.Windows.Forms.Button();
			this.groupBoxBus.SuspendLayout();
			this.groupBoxHost.SuspendLayout();
			this.groupBoxRtcSync.SuspendLayout();
			this.groupBoxUser.SuspendLayout();
			this.groupBoxSystem.SuspendLayout();
			this.groupBoxLicense.SuspendLayout();
			this.SuspendLayout();
			// 
			// groupBoxBus
			// 
			this.groupBoxBus.Controls.Add(this.labelComPort);
			this.groupBoxBus.Controls.Add(this.textBoxComPort);
			this.groupBoxBus.Location = new System.Drawing.Point(12, 12);
			this.groupBoxBus.Name = "groupBoxBus";
			this.groupBoxBus.Size = new System.Drawing.Size(300, 50);
			this.groupBoxBus.TabIndex = 0;
			this.groupBoxBus.TabStop = false;
			this.groupBoxBus.Text = "Bus interface";
			// 
			// labelComPort
			// 
			this.labelComPort.AutoSize = true;
			this.labelComPort.Location = new System.Drawing.Point(6, 22);
			this.labelComPort.Name = "labelComPort";
			this.labelComPort.TabIndex = 0;
			this.labelComPort.Text = "COM port:";
			// 
			// textBoxComPort
			// 
			this.textBoxComPort.Location = new System.Drawing.Point(150, 19);
			this.textBoxComPort.Name = "textBoxComPort";
			this.textBoxComPort.Size = new System.Drawing.Size(140, 20);
			this.textBoxComPort.TabIndex = 1;
			// 
			// groupBoxHost
			// 
			this.groupBoxHost.Controls.Add(this.labelHostPort);
			this.groupBoxHost.Controls.Add(this.comboBoxHostPort);
			this.groupBoxHost.Controls.Add(this.labelHostTCPPort);
			this.groupBoxHost.Controls.Add(this.textBoxHostTCPPort);
			this.groupBoxHost.Controls.Add(this.labelHostId);
			this.groupBoxHost.Controls.Add(this.textBoxHostId);
			this.groupBoxHost.Controls.Add(this.labelInactivityTimeout);
			this.groupBoxHost.Controls.Add(this.textBoxInactivityTimeout);
			this.groupBoxHost.Location = new System.Drawing.Point(12, 68);
			this.groupBoxHost.Name = "groupBoxHost";
			this.groupBoxHost.Size = new System.Drawing.Size(300, 128);
			this.groupBoxHost.TabIndex = 1;
			this.groupBoxHost.TabStop = false;
			this.groupBoxHost.Text = "Host interface";
			// 
			// labelHostPort
			// 
			this.labelHostPort.AutoSize = true;
			this.labelHostPort.Location = new System.Drawing.Point(6, 22);
			this.labelHostPort.Name = "labelHostPort";
			this.labelHostPort.TabIndex = 0;
			this.labelHostPort.Text = "Host port:";
			// 
			// comboBoxHostPort
			// 
			this.comboBoxHostPort.Location = new System.Drawing.Point(150, 19);
			this.comboBoxHostPort.Name = "comboBoxHostPort";
			this.comboBoxHostPort.Size = new System.Drawing.Size(140, 20);
			this.comboBoxHostPort.TabIndex = 1;
			this.comboBoxHostPort.Items.AddRange(new object[] {"TCP/IP", "COM1", "COM2", "COM3", "COM4"});
			// 
			// labelHostTCPPort
			// 
			this.labelHostTCPPort.AutoSize = true;
			this.labelHostTCPPort.Location = new System.Drawing.Point(6, 48);
			this.labelHostTCPPort.Name = "labelHostTCPPort";
			this.labelHostTCPPort.TabIndex = 2;
			this.labelHostTCPPort.Text = "TCP port:";
			// 
			// textBoxHostTCPPort
			// 
			this.textBoxHostTCPPort.Location = new System.Drawing.Point(150, 45);
			this.textBoxHostTCPPort.Name = "textBoxHostTCPPort";
			this.textBoxHostTCPPort.Size = new System.Drawing.Size(140, 20);
			this.textBoxHostTCPPort.TabIndex = 3;
			// 
			// labelHostId
			// 
			this.labelHostId.AutoSize = true;
			this.labelHostId.Location = new System.Drawing.Point(6, 74);
			this.labelHostId.Name = "labelHostId";
			this.labelHostId.TabIndex = 4;
			this.labelHostId.Text = "Host ID:";
			// 
			// textBoxHostId
			// 
			this.textBoxHostId.Location = new System.Drawing.Point(150, 71);
			this.textBoxHostId.Name = "textBoxHostId";
			this.textBoxHostId.Size = new System.Drawing.Size(140, 20);
			this.textBoxHostId.TabIndex = 5;
			// 
			// labelInactivityTimeout
			// 
			this.labelInactivityTimeout.AutoSize = true;
			this.labelInactivityTimeout.Location = new System.Drawing.Point(6, 100);
			this.labelInactivityTimeout.Name = "labelInactivityTimeout";
			this.labelInactivityTimeout.TabIndex = 6;
			this.labelInactivityTimeout.Text = "Inactivity timeout (s):";
			// 
			// textBoxInactivityTimeout
			// 
			this.textBoxInactivityTimeout.Location = new System.Drawing.Point(150, 97);
			this.textBoxInactivityTimeout.Name = "textBoxInactivityTimeout";
			this.textBoxInactivityTimeout.Size = new System.Drawing.Size(140, 20);
			this.textBoxInactivityTimeout.TabIndex = 7;
			// 
			// groupBoxRtcSync
			// 
			this.groupBoxRtcSync.Controls.Add(this.labelRtcSyncType);
			this.groupBoxRtcSync.Controls.Add(this.comboBoxRtcSyncType);
			this.groupBoxRtcSync.Controls.Add(this.labelNtpAddress);
			this.groupBoxRtcSync.Controls.Add(this.textBoxNtpAddress);
			this.groupBoxRtcSync.Location = new System.Drawing.Point(12, 202);
			this.groupBoxRtcSync.Name = "groupBoxRtcSync";
			this.groupBoxRtcSync.Size = new System.Drawing.Size(300, 76);
			this.groupBoxRtcSync.TabIndex = 2;
			this.groupBoxRtcSync.TabStop = false;
			this.groupBoxRtcSync.Text = "RTC-Sync";
			// 
			// labelRtcSyncType
			// 
			this.labelRtcSyncType.AutoSize = true;
			this.labelRtcSyncType.Location = new System.Drawing.Point(6, 22);
			this.labelRtcSyncType.Name = "labelRtcSyncType";
			this.labelRtcSyncType.TabIndex = 0;
			this.labelRtcSyncType.Text = "Synchronization:";
			// 
			// comboBoxRtcSyncType
			// 
			this.comboBoxRtcSyncType.Location = new System.Drawing.Point(150, 19);
			this.comboBoxRtcSyncType.Name = "comboBoxRtcSyncType";
			this.comboBoxRtcSyncType.Size = new System.Drawing.Size(140, 20);
			this.comboBoxRtcSyncType.TabIndex = 1;
			this.comboBoxRtcSyncType.DropDownStyle = System.Windows.Forms.ComboBoxStyle.DropDownList;
			// 
			// labelNtpAddress
			// 
			this.labelNtpAddress.AutoSize = true;
			this.labelNtpAddress.Location = new System.Drawing.Point(6, 48);
			this.labelNtpAddress.Name = "labelNtpAddress";
			this.labelNtpAddress.TabIndex = 2;
			this.labelNtpAddress.Text = "NTP address:";
			// 
			// textBoxNtpAddress
			// 
			this.textBoxNtpAddress.Location = new System.Drawing.Point(150, 45);
			this.textBoxNtpAddress.Name = "textBoxNtpAddress";
			this.textBoxNtpAddress.Size = new System.Drawing.Size(140, 20);
			this.textBoxNtpAddress.TabIndex = 3;
			// 
			// groupBoxUser
			// 
			this.groupBoxUser.Controls.Add(this.labelUser);
			this.groupBoxUser.Controls.Add(this.textBoxUser);
			this.groupBoxUser.Controls.Add(this.labelPassword);
			this.groupBoxUser.Controls.Add(this.textBoxPassword);
			this.groupBoxUser.Location = new System.Drawing.Point(12, 284);
			this.groupBoxUser.Name = "groupBoxUser";
			this.groupBoxUser.Size = new System.Drawing.Size(300, 76);
			this.groupBoxUser.TabIndex = 3;
			this.groupBoxUser.TabStop = false;
			this.groupBoxUser.Text = "New user";
			// 
			// labelUser
			// 
			this.labelUser.AutoSize = true;
			this.labelUser.Location = new System.Drawing.Point(6, 22);
			this.labelUser.Name = "labelUser";
			this.labelUser.TabIndex = 0;
			this.labelUser.Text = "User name:";
			// 
			// textBoxUser
			// 
			this.textBoxUser.Location = new System.Drawing.Point(150, 19);
			this.textBoxUser.Name = "textBoxUser";
			this.textBoxUser.Size = new System.Drawing.Size(140, 20);
			this.textBoxUser.TabIndex = 1;
			// 
			// labelPassword
			// 
			this.labelPassword.AutoSize = true;
			this.labelPassword.Location = new System.Drawing.Point(6, 48);
			this.labelPassword.Name = "labelPassword";
			this.labelPassword.TabIndex = 2;
			this.labelPassword.Text = "Password:";
			// 
			// textBoxPassword
			// 
			this.textBoxPassword.Location = new System.Drawing.Point(150, 45);
			this.textBoxPassword.Name = "textBoxPassword";
			this.textBoxPassword.Size = new System.Drawing.Size(140, 20);
			this.textBoxPassword.TabIndex = 3;
			this.textBoxPassword.PasswordChar = '*';
			// 
			// groupBoxSystem
			// 
			this.groupBoxSystem.Controls.Add(this.labelOs);
			this.groupBoxSystem.Controls.Add(this.labelOsValue);
			this.groupBoxSystem.Controls.Add(this.labelServerString);
			this.groupBoxSystem.Controls.Add(this.labelServerStringValue);
			this.groupBoxSystem.Location = new System.Drawing.Point(318, 12);
			this.groupBoxSystem.Name = "groupBoxSystem";
			this.groupBoxSystem.Size = new System.Drawing.Size(260, 76);
			this.groupBoxSystem.TabIndex = 4;
			this.groupBoxSystem.TabStop = false;
			this.groupBoxSystem.Text = "PCHK";
			// 
			// labelOs
			// 
			this.labelOs.AutoSize = true;
			this.labelOs.Location = new System.Drawing.Point(6, 22);
			this.labelOs.Name = "labelOs";
			this.labelOs.TabIndex = 0;
			this.labelOs.Text = "OS:";
			// 
			// labelOsValue
			// 
			this.labelOsValue.AutoSize = true;
			this.labelOsValue.Location = new System.Drawing.Point(90, 22);
			this.labelOsValue.Name = "labelOsValue";
			this.labelOsValue.TabIndex = 1;
			this.labelOsValue.Text = "-";
			// 
			// labelServerString
			// 
			this.labelServerString.AutoSize = true;
			this.labelServerString.Location = new System.Drawing.Point(6, 48);
			this.labelServerString.Name = "labelServerString";
			this.labelServerString.TabIndex = 2;
			this.labelServerString.Text = "Server:";
			// 
			// labelServerStringValue
			// 
			this.labelServerStringValue.AutoSize = true;
			this.labelServerStringValue.Location = new System.Drawing.Point(90, 48);
			this.labelServerStringValue.Name = "labelServerStringValue";
			this.labelServerStringValue.TabIndex = 3;
			this.labelServerStringValue.Text = "-";
			// 
			// groupBoxLicense
			// 
			this.groupBoxLicense.Controls.Add(this.labelLicensee);
			this.groupBoxLicense.Controls.Add(this.labelLicenseeValue);
			this.groupBoxLicense.Controls.Add(this.labelLicenseType);
			this.groupBoxLicense.Controls.Add(this.labelLicenseTypeValue);
			this.groupBoxLicense.Controls.Add(this.labelConnections);
			this.groupBoxLicense.Controls.Add(this.labelConnectionsValue);
			this.groupBoxLicense.Controls.Add(this.buttonProductKey);
			this.groupBoxLicense.Controls.Add(this.buttonUpgradeKey);
			this.groupBoxLicense.Location = new System.Drawing.Point(318, 94);
			this.groupBoxLicense.Name = "groupBoxLicense";
			this.groupBoxLicense.Size = new System.Drawing.Size(260, 136);
			this.groupBoxLicense.TabIndex = 5;
			this.groupBoxLicense.TabStop = false;
			this.groupBoxLicense.Text = "License";
			// 
			// labelLicensee
			// 
			this.labelLicensee.AutoSize = true;
			this.labelLicensee.Location = new System.Drawing.Point(6, 22);
			this.labelLicensee.Name = "labelLicensee";
			this.labelLicensee.TabIndex = 0;
			this.labelLicensee.Text = "Licensee:";
			// 
			// labelLicenseeValue
			// 
			this.labelLicenseeValue.AutoSize = true;
			this.labelLicenseeValue.Location = new System.Drawing.Point(110, 22);
			this.labelLicenseeValue.Name = "labelLicenseeValue";
			this.labelLicenseeValue.TabIndex = 1;
			this.labelLicenseeValue.Text = "-";
			// 
			// labelLicenseType
			// 
			this.labelLicenseType.AutoSize = true;
			this.labelLicenseType.Location = new System.Drawing.Point(6, 46);
			this.labelLicenseType.Name = "labelLicenseType";
			this.labelLicenseType.TabIndex = 2;
			this.labelLicenseType.Text = "License type:";
			// 
			// labelLicenseTypeValue
			// 
			this.labelLicenseTypeValue.AutoSize = true;
			this.labelLicenseTypeValue.Location = new System.Drawing.Point(110, 46);
			this.labelLicenseTypeValue.Name = "labelLicenseTypeValue";
			this.labelLicenseTypeValue.TabIndex = 3;
			this.labelLicenseTypeValue.Text = "-";
			// 
			// labelConnections
			// 
			this.labelConnections.AutoSize = true;
			this.labelConnections.Location = new System.Drawing.Point(6, 70);
			this.labelConnections.Name = "labelConnections";
			this.labelConnections.TabIndex = 4;
			this.labelConnections.Text = "Connections:";
			// 
			// labelConnectionsValue
			// 
			this.labelConnectionsValue.AutoSize = true;
			this.labelConnectionsValue.Location = new System.Drawing.Point(110, 70);
			this.labelConnectionsValue.Name = "labelConnectionsValue";
			this.labelConnectionsValue.TabIndex = 5;
			this.labelConnectionsValue.Text = "-";
			// 
			// buttonProductKey
			// 
			this.buttonProductKey.Location = new System.Drawing.Point(6, 100);
			this.buttonProductKey.Name = "buttonProductKey";
			this.buttonProductKey.Size = new System.Drawing.Size(120, 23);
			this.buttonProductKey.TabIndex = 6;
			this.buttonProductKey.Text = "Product key...";
			this.buttonProductKey.UseVisualStyleBackColor = true;
			this.buttonProductKey.Click += new System.EventHandler(this.buttonProductKey_Click);
			// 
			// buttonUpgradeKey
			// 
			this.buttonUpgradeKey.Location = new System.Drawing.Point(132, 100);
			this.buttonUpgradeKey.Name = "buttonUpgradeKey";
			this.buttonUpgradeKey.Size = new System.Drawing.Size(120, 23);
			this.buttonUpgradeKey.TabIndex = 7;
			this.buttonUpgradeKey.Text = "Upgrade key...";
			this.buttonUpgradeKey.UseVisualStyleBackColor = true;
			this.buttonUpgradeKey.Click += new System.EventHandler(this.buttonUpgradeKey_Click);
			// 
			// buttonOK
			// 
			this.buttonOK.Location = new System.Drawing.Point(422, 337);
			this.buttonOK.Name = "buttonOK";
			this.buttonOK.Size = new System.Drawing.Size(75, 23);
			this.buttonOK.TabIndex = 6;
			this.buttonOK.Text = "OK";
			this.buttonOK.UseVisualStyleBackColor = true;
			this.buttonOK.Click += new System.EventHandler(this.buttonOK_Click);
			// 
			// buttonCancel
			// 
			this.buttonCancel.Location = new System.Drawing.Point(503, 337);
			this.buttonCancel.Name = "buttonCancel";
			this.buttonCancel.Size = new System.Drawing.Size(75, 23);
			this.buttonCancel.TabIndex = 7;
			this.buttonCancel.Text = "Cancel";
			this.buttonCancel.UseVisualStyleBackColor = true;
			this.buttonCancel.DialogResult = System.Windows.Forms.DialogResult.Cancel;
			// 
			// ConfigForm
			// 
			this.AcceptButton = this.buttonOK;
			this.CancelButton = this.buttonCancel;
			this.AutoScaleDimensions = new System.Drawing.SizeF(6F, 13F);
			this.AutoScaleMode = System.Windows.Forms.AutoScaleMode.Font;
			this.ClientSize = new System.Drawing.Size(590, 372);
			this.Controls.Add(this.groupBoxBus);
			this.Controls.Add(this.groupBoxHost);
			this.Controls.Add(this.groupBoxRtcSync);
			this.Controls.Add(this.groupBoxUser);
			this.Controls.Add(this.groupBoxSystem);
			this.Controls.Add(this.groupBoxLicense);
			this.Controls.Add(this.buttonOK);
			this.Controls.Add(this.buttonCancel);
			this.FormBorderStyle = System.Windows.Forms.FormBorderStyle.FixedDialog;
			this.MaximizeBox = false;
			this.MinimizeBox = false;
			this.Name = "ConfigForm";
			this.StartPosition = System.Windows.Forms.FormStartPosition.CenterParent;
			this.groupBoxBus.ResumeLayout(false);
			this.groupBoxBus.PerformLayout();
			this.groupBoxHost.ResumeLayout(false);
			this.groupBoxHost.PerformLayout();
			this.groupBoxRtcSync.ResumeLayout(false);
			this.groupBoxRtcSync.PerformLayout();
			this.groupBoxUser.ResumeLayout(false);
			this.groupBoxUser.PerformLayout();
			this.groupBoxSystem.ResumeLayout(false);
			this.groupBoxSystem.PerformLayout();
			this.groupBoxLicense.ResumeLayout(false);
			this.groupBoxLicense.PerformLayout();
			this.ResumeLayout(false);
			this.PerformLayout();
		}

		#endregion

		private System.Windows.Forms.GroupBox groupBoxBus;
		private System.Windows.Forms.Label labelComPort;
		private System.Windows.Forms.TextBox textBoxComPort;
		private System.Windows.Forms.GroupBox groupBoxHost;
		private System.Windows.Forms.Label labelHostPort;
		private System.Windows.Forms.ComboBox comboBoxHostPort;
		private System.Windows.Forms.Label labelHostTCPPort;
		private System.Windows.Forms.TextBox textBoxHostTCPPort;
		private System.Windows.Forms.Label labelHostId;
		private System.Windows.Forms.TextBox textBoxHostId;
		private System.Windows.Forms.Label labelInactivityTimeout;
		private System.Windows.Forms.TextBox textBoxInactivityTimeout;
		private System.Windows.Forms.GroupBox groupBoxRtcSync;
		private System.Windows.Forms.Label labelRtcSyncType;
		private System.Windows.Forms.ComboBox comboBoxRtcSyncType;
		private System.Windows.Forms.Label labelNtpAddress;
		private System.Windows.Forms.TextBox textBoxNtpAddress;
		private System.Windows.Forms.GroupBox groupBoxUser;
		private System.Windows.Forms.Label labelUser;
		private System.Windows.Forms.TextBox textBoxUser;
		private System.Windows.Forms.Label labelPassword;
		private System.Windows.Forms.TextBox textBoxPassword;
		private System.Windows.Forms.GroupBox groupBoxSystem;
		private System.Windows.Forms.Label labelOs;
		private System.Windows.Forms.Label labelOsValue;
		private System.Windows.Forms.Label labelServerString;
		private System.Windows.Forms.Label labelServerStringValue;
		private System.Windows.Forms.GroupBox groupBoxLicense;
		private System.Windows.Forms.Label labelLicensee;
		private System.Windows.Forms.Label labelLicenseeValue;
		private System.Windows.Forms.Label labelLicenseType;
		private System.Windows.Forms.Label labelLicenseTypeValue;
		private System.Windows.Forms.Label labelConnections;
		private System.Windows.Forms.Label labelConnectionsValue;
		private System.Windows.Forms.Button buttonProductKey;
		private System.Windows.Forms.Button buttonUpgradeKey;
		private System.Windows.Forms.Button buttonOK;
		private System.Windows.Forms.Button buttonCancel;
	}
}
