namespace monitor
{
	partial class SearchPchksForm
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
			this.listViewPchks = new System.Windows.Forms.ListView();
			this.columnHeaderAddress = new System.Windows.Forms.ColumnHeader();
			this.columnHeaderPort = new System.Windows.Forms.ColumnHeader();
			this.columnHeaderServer = new System.Windows.Forms.ColumnHeader();
			this.buttonSearch = new System.Windows.Forms.Button();
			this.buttonOK = new System.Windows.Forms.Button();
			this.buttonCancel = new System.Windows.Forms.Button();
			this.SuspendLayout();
			// 
			// listViewPchks
			// 
			this.listViewPchks.Location = new System.Drawing.Point(12, 12);
			this.listViewPchks.Name = "listViewPchks";
			this.listViewPchks.Size = new System.Drawing.Size(400, 180);
			this.listViewPchks.TabIndex = 0;
			this.listViewPchks.Columns.AddRange(new System.Windows.Forms.ColumnHeader[] {
			this.columnHeaderAddress,
			this.columnHeaderPort,
			this.columnHeaderServer});
			this.listViewPchks.FullRowSelect = true;
			this.listViewPchks.MultiSelect = false;
			this.listViewPchks.UseCompatibleStateImageBehavior = false;
			this.listViewPchks.View = System.Windows.Forms.View.Details;
			this.listViewPchks.SelectedIndexChanged += new System.EventHandler(this.listViewPchks_SelectedIndexChanged);
			this.listViewPchks.DoubleClick += new System.EventHandler(this.buttonOK_Click);
			// 
			// columnHeaderAddress
			// 
			this.columnHeaderAddress.Text = "Address";
			this.columnHeaderAddress.Width = 120;
			// 
			// columnHeaderPort
			// 
			this.columnHeaderPort.Text = "Port";
			this.columnHeaderPort.Width = 60;
			// 
			// columnHeaderServer
			// 
			this.columnHeaderServer.Text = "Server";
			this.columnHeaderServer.Width = 200;
			// 
			// buttonSearch
			// 
			this.buttonSearch.Location = new System.Drawing.Point(12, 204);
			this.buttonSearch.Name = "buttonSearch";
			this.buttonSearch.Size = new System.Drawing.Size(75, 23);
			this.buttonSearch.TabIndex = 1;
			this.buttonSearch.Text = "Search";
			this.buttonSearch.UseVisualStyleBackColor = true;
			this.buttonSearch.Click += new System.EventHandler(this.buttonSearch_Click);
			// 
			// buttonOK
			// 
			this.buttonOK.Location = new System.Drawing.Point(256, 204);
			this.buttonOK.Name = "buttonOK";
			this.buttonOK.Size = new System.Drawing.Size(75, 23);
			this.buttonOK.TabIndex = 2;
			this.buttonOK.Text = "OK";
			this.buttonOK.UseVisualStyleBackColor = true;
			this.buttonOK.Enabled = false;
			this.buttonOK.Click += new System.EventHandler(this.buttonOK_Click);
			// 
			// buttonCancel
			// 
			this.buttonCancel.Location = new System.Drawing.Point(337, 204);
			this.buttonCancel.Name = "buttonCancel";
			this.buttonCancel.Size = new System.Drawing.Size(75, 23);
			this.buttonCancel.TabIndex = 3;
			this.buttonCancel.Text = "Cancel";
			this.buttonCancel.UseVisualStyleBackColor = true;
			this.buttonCancel.DialogResult = System.Windows.Forms.DialogResult.Cancel;
			// 
			// SearchPchksForm
			// 
			this.AcceptButton = this.buttonOK;
			this.CancelButton = this.buttonCancel;
			this.Shown += new System.EventHandler(this.SearchPchksForm_Shown);
			this.FormClosed += new System.Windows.Forms.FormClosedEventHandler(this.SearchPchksForm_FormClosed);
			this.AutoScaleDimensions = new System.Drawing.SizeF(6F, 13F);
			this.AutoScaleMode = System.Windows.Forms.AutoScaleMode.Font;
			this.ClientSize = new System.Drawing.Size(424, 239);
			this.Controls.Add(this.listViewPchks);
			this.Controls.Add(this.buttonSearch);
			this.Controls.Add(this.buttonOK);
			this.Controls.Add(this.buttonCancel);
			this.FormBorderStyle = System.Windows.Forms.FormBorderStyle.FixedDialog;
			this.MaximizeBox = false;
			this.MinimizeBox = false;
			this.Name = "SearchPchksForm";
			this.StartPosition = System.Windows.Forms.FormStartPosition.CenterParent;
			this.ResumeLayout(false);
			this.PerformLayout();
		}

		#endregion

		private System.Windows.Forms.ListView listViewPchks;
		private System.Windows.Forms.ColumnHeader columnHeaderAddress;
		private System.Windows.Forms.ColumnHeader columnHeaderPort;
		private System.Windows.Forms.ColumnHeader columnHeaderServer;
		private System.Windows.Forms.Button buttonSearch;
		private System.Windows.Forms.Button buttonOK;
		private System.Windows.Forms.Button buttonCancel;
	}
}
