namespace CALLAVIO.Forms.PDA
{
    partial class PDA_A006
    {
        private System.ComponentModel.IContainer components = null;

        protected override void Dispose(bool disposing)
        {
            if (disposing && (components != null))
            {
                components.Dispose();
            }
            base.Dispose(disposing);
        }

        #region Windows Form Designer generated code

        private void InitializeComponent()
        {
            this.btnClose = new System.Windows.Forms.Button();
            this.btnSave = new System.Windows.Forms.Button();
            this.label2 = new System.Windows.Forms.Label();
            this.txtSerial = new System.Windows.Forms.TextBox();
            this.ucBcdList = new CALLAVIO.UserControls.ucBcdList();
            this.btnInit = new System.Windows.Forms.Button();
            this.dgDN_list = new System.Windows.Forms.DataGrid();
            this.cboDnList = new System.Windows.Forms.ComboBox();
            this.SuspendLayout();
            // 
            // btnClose
            // 
            this.btnClose.BackColor = System.Drawing.SystemColors.MenuText;
            this.btnClose.ForeColor = System.Drawing.Color.White;
            this.btnClose.Location = new System.Drawing.Point(164, 243);
            this.btnClose.Name = "btnClose";
            this.btnClose.Size = new System.Drawing.Size(73, 22);
            this.btnClose.TabIndex = 17;
            this.btnClose.Tag = "CLOSE";
            this.btnClose.Text = "CLOSE";
            this.btnClose.Click += new System.EventHandler(this.btnClose_Click);
            // 
            // btnSave
            // 
            this.btnSave.BackColor = System.Drawing.SystemColors.MenuText;
            this.btnSave.ForeColor = System.Drawing.Color.White;
            this.btnSave.Location = new System.Drawing.Point(84, 243);
            this.btnSave.Name = "btnSave";
            this.btnSave.Size = new System.Drawing.Size(73, 22);
            this.btnSave.TabIndex = 16;
            this.btnSave.Tag = "SAVE";
            this.btnSave.Text = "SAVE";
            this.btnSave.Click += new System.EventHandler(this.btnSave_Click);
            // 
            // label2
            // 
            this.label2.Location = new System.Drawing.Point(3, 3);
            this.label2.Name = "label2";
            this.label2.Size = new System.Drawing.Size(60, 20);
            this.label2.Tag = "SERIAL";
            this.label2.Text = "SERIAL";
            // 
            // txtSerial
            // 
            this.txtSerial.Location = new System.Drawing.Point(62, 3);
            this.txtSerial.Name = "txtSerial";
            this.txtSerial.Size = new System.Drawing.Size(101, 21);
            this.txtSerial.TabIndex = 26;
            this.txtSerial.TextChanged += new System.EventHandler(this.txtSerial_TextChanged);
            this.txtSerial.KeyDown += new System.Windows.Forms.KeyEventHandler(this.txtSerial_KeyDown);
            // 
            // ucBcdList
            // 
            this.ucBcdList.Location = new System.Drawing.Point(3, 132);
            this.ucBcdList.Name = "ucBcdList";
            this.ucBcdList.Size = new System.Drawing.Size(234, 133);
            this.ucBcdList.TabIndex = 28;
            // 
            // btnInit
            // 
            this.btnInit.BackColor = System.Drawing.SystemColors.MenuText;
            this.btnInit.ForeColor = System.Drawing.Color.White;
            this.btnInit.Location = new System.Drawing.Point(164, 3);
            this.btnInit.Name = "btnInit";
            this.btnInit.Size = new System.Drawing.Size(73, 21);
            this.btnInit.TabIndex = 34;
            this.btnInit.Tag = "INIT";
            this.btnInit.Text = "INIT";
            this.btnInit.Click += new System.EventHandler(this.btnInit_Click);
            // 
            // dgDN_list
            // 
            this.dgDN_list.BackgroundColor = System.Drawing.Color.FromArgb(128, 128, 128);
            this.dgDN_list.Location = new System.Drawing.Point(3, 47);
            this.dgDN_list.Name = "dgDN_list";
            this.dgDN_list.Size = new System.Drawing.Size(234, 84);
            this.dgDN_list.TabIndex = 37;
            // 
            // cboDnList
            // 
            this.cboDnList.Location = new System.Drawing.Point(3, 26);
            this.cboDnList.Name = "cboDnList";
            this.cboDnList.Size = new System.Drawing.Size(234, 22);
            this.cboDnList.TabIndex = 39;
            this.cboDnList.SelectedValueChanged += new System.EventHandler(this.cboDnList_SelectedValueChanged);
            // 
            // PDA_A006
            // 
            this.AutoScaleDimensions = new System.Drawing.SizeF(96F, 96F);
            this.AutoScaleMode = System.Windows.Forms.AutoScaleMode.Dpi;
            this.AutoScroll = true;
            this.ClientSize = new System.Drawing.Size(240, 268);
            this.Controls.Add(this.cboDnList);
            this.Controls.Add(this.dgDN_list);
            this.Controls.Add(this.btnInit);
            this.Controls.Add(this.txtSerial);
            this.Controls.Add(this.btnClose);
            this.Controls.Add(this.btnSave);
            this.Controls.Add(this.label2);
            this.Controls.Add(this.ucBcdList);
            this.Name = "PDA_A006";
            this.Text = "Form1";
            this.KeyDown += new System.Windows.Forms.KeyEventHandler(this.Form_KeyDown);
            this.Load += new System.EventHandler(this.PDA_A006_Load);
            this.Closing += new System.ComponentModel.CancelEventHandler(this.PDA_A006_Closing);
            this.ResumeLayout(false);

        }

        #endregion

        private System.Windows.Forms.Button btnClose;
        private System.Windows.Forms.Button btnSave;
        private System.Windows.Forms.Label label2;
        private System.Windows.Forms.TextBox txtSerial;
        private CALLAVIO.UserControls.ucBcdList ucBcdList;
        private System.Windows.Forms.Button btnInit;
        private System.Windows.Forms.DataGrid dgDN_list;
        private System.Windows.Forms.ComboBox cboDnList;
    }
}
