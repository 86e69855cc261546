using System;
namespace CALLAVIO.Forms.PDA
{
    partial class PDA_D004
    {
        /// <summary>
        /// 필수 디자이너 변수입니다.
        /// </summary>
        private System.ComponentModel.IContainer components = null;
        private System.Windows.Forms.Button btnClose;
        private System.Windows.Forms.Label label2;
        private System.Windows.Forms.TextBox txtPlt;
        private System.Windows.Forms.Label lblInfo;
        private System.Windows.Forms.Button btnINIT;
        private System.Windows.Forms.Label label4;
        private System.Windows.Forms.NumericUpDown numQty;
        private System.Windows.Forms.Button btnSave;

        /// <summary>
        /// 사용 중인 모든 리소스를 정리합니다.
        /// </summary>
        /// <param name="disposing">관리되는 리소스를 삭제해야 하면 true이고, 그렇지 않으면 false입니다.</param>
        protected override void Dispose(bool disposing)
        {
            if (disposing && (components != null))
            {
                components.Dispose();
            }
            base.Dispose(disposing);
        }

        #region Windows Form 디자이너에서 생성한 코드

        /// <summary>
        /// 디자이너 지원에 필요한 메서드입니다.
        /// 이 메서드의 내용을 코드 편집기로 수정하지 마세요.
        /// </summary>
        private void InitializeComponent()
        {
            this.btnClose = new System.Windows.Forms.Button();
            this.label2 = new System.Windows.Forms.Label();
            this.txtPlt = new System.Windows.Forms.TextBox();
            this.lblInfo = new System.Windows.Forms.Label();
            this.btnINIT = new System.Windows.Forms.Button();
            this.label4 = new System.Windows.Forms.Label();
            this.numQty = new System.Windows.Forms.NumericUpDown();
            this.btnSave = new System.Windows.Forms.Button();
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
            // label2
            // 
            this.label2.Location = new System.Drawing.Point(3, 5);
            this.label2.Name = "label2";
            this.label2.Size = new System.Drawing.Size(56, 20);
            this.label2.Tag = "PALLET";
            this.label2.Text = "S/N";
            // 
            // txtPlt
            // 
            this.txtPlt.Location = new System.Drawing.Point(59, 3);
            this.txtPlt.Name = "txtPlt";
            this.txtPlt.Size = new System.Drawing.Size(104, 21);
            this.txtPlt.TabIndex = 26;
            this.txtPlt.TextChanged += new System.EventHandler(this.txtPlt_TextChanged);
            this.txtPlt.KeyDown += new System.Windows.Forms.KeyEventHandler(this.txtPlt_KeyDown);
            // 
            // lblInfo
            // 
            this.lblInfo.BackColor = System.Drawing.Color.FromArgb(((int)(((byte)(255)))), ((int)(((byte)(255)))), ((int)(((byte)(192)))));
            this.lblInfo.Location = new System.Drawing.Point(3, 25);
            this.lblInfo.Name = "lblInfo";
            this.lblInfo.Size = new System.Drawing.Size(234, 169);
            this.lblInfo.Tag = "";
            this.lblInfo.Text = "S/N : QR*20180111010000069NAK\r\nPART NO : F22S(97250-H8220)\r\nQTY : 6EA\r\nCAR TYP" +
                "E : YB";
            // 
            // btnINIT
            // 
            this.btnINIT.BackColor = System.Drawing.SystemColors.MenuText;
            this.btnINIT.ForeColor = System.Drawing.Color.White;
            this.btnINIT.Location = new System.Drawing.Point(164, 3);
            this.btnINIT.Name = "btnINIT";
            this.btnINIT.Size = new System.Drawing.Size(73, 22);
            this.btnINIT.TabIndex = 31;
            this.btnINIT.Tag = "INIT";
            this.btnINIT.Text = "INIT";
            this.btnINIT.Click += new System.EventHandler(this.btnINIT_Click);
            // 
            // label4
            // 
            this.label4.Location = new System.Drawing.Point(3, 210);
            this.label4.Name = "label4";
            this.label4.Size = new System.Drawing.Size(76, 17);
            this.label4.Text = "ADJ QTY";
            // 
            // numQty
            // 
            this.numQty.BackColor = System.Drawing.Color.FromArgb(((int)(((byte)(255)))), ((int)(((byte)(255)))), ((int)(((byte)(128)))));
            this.numQty.Font = new System.Drawing.Font("Tahoma", 20F, System.Drawing.FontStyle.Regular);
            this.numQty.Increment = new decimal(new int[] {
            10,
            0,
            0,
            0});
            this.numQty.Location = new System.Drawing.Point(85, 197);
            this.numQty.Maximum = new decimal(new int[] {
            9999,
            0,
            0,
            0});
            this.numQty.Name = "numQty";
            this.numQty.Size = new System.Drawing.Size(152, 40);
            this.numQty.TabIndex = 40;
            // 
            // btnSave
            // 
            this.btnSave.BackColor = System.Drawing.SystemColors.MenuText;
            this.btnSave.ForeColor = System.Drawing.Color.White;
            this.btnSave.Location = new System.Drawing.Point(85, 243);
            this.btnSave.Name = "btnSave";
            this.btnSave.Size = new System.Drawing.Size(73, 22);
            this.btnSave.TabIndex = 41;
            this.btnSave.Tag = "SAVE";
            this.btnSave.Text = "SAVE";
            this.btnSave.Click += new System.EventHandler(this.btnSave_Click);
            // 
            // PDA_D004
            // 
            this.AutoScaleDimensions = new System.Drawing.SizeF(96F, 96F);
            this.AutoScaleMode = System.Windows.Forms.AutoScaleMode.Dpi;
            this.AutoScroll = true;
            this.ClientSize = new System.Drawing.Size(240, 268);
            this.Controls.Add(this.btnSave);
            this.Controls.Add(this.numQty);
            this.Controls.Add(this.label4);
            this.Controls.Add(this.btnINIT);
            this.Controls.Add(this.lblInfo);
            this.Controls.Add(this.txtPlt);
            this.Controls.Add(this.btnClose);
            this.Controls.Add(this.label2);
            this.Name = "PDA_D004";
            this.Text = "Form1";
            this.Load += new System.EventHandler(this.PDA_D004_Load);
            this.Closing += new System.ComponentModel.CancelEventHandler(this.PDA_D004_Closing);
            this.ResumeLayout(false);
        }

        #endregion
    }
}
