namespace WebAPITestApp
{
    partial class MainFormWebAPI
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

        private void InitializeComponent()
        {
            this.buttonSelectFile = new System.Windows.Forms.Button();
            this.label2 = new System.Windows.Forms.Label();
            this.textBoxDocFilePath = new System.Windows.Forms.TextBox();
            this.label1 = new System.Windows.Forms.Label();
            this.textBoxTemplateName = new System.Windows.Forms.TextBox();
            this.buttonTestConversion = new System.Windows.Forms.Button();
            this.openFileDialog = new System.Windows.Forms.OpenFileDialog();
            this.label3 = new System.Windows.Forms.Label();
            this.textBoxSaveFilePathAndName = new System.Windows.Forms.TextBox();
            this.checkBoxReturnHTML = new System.Windows.Forms.CheckBox();
            this.label4 = new System.Windows.Forms.Label();
            this.txtPassword = new System.Windows.Forms.TextBox();
            this.label5 = new System.Windows.Forms.Label();
            this.txtLoginEmail = new System.Windows.Forms.TextBox();
            this.buttonLogin = new System.Windows.Forms.Button();
            this.cbkReturnUrlToData = new System.Windows.Forms.CheckBox();
            this.buttonSelectFolder = new System.Windows.Forms.Button();
            this.label6 = new System.Windows.Forms.Label();
            this.textBoxFilesFolder = new System.Windows.Forms.TextBox();
            this.buttonConvertFiles = new System.Windows.Forms.Button();
            this.folderBrowserDialog = new System.Windows.Forms.FolderBrowserDialog();
            this.buttonConvertAllFiles = new System.Windows.Forms.Button();
            this.label7 = new System.Windows.Forms.Label();
            this.textBoxPostBackUrl = new System.Windows.Forms.TextBox();
            this.buttonConvertFolderAllThreaded = new System.Windows.Forms.Button();
            this.textBoxLog = new System.Windows.Forms.TextBox();
            this.cboAPIUrls = new System.Windows.Forms.ComboBox();
            this.groupBox1 = new System.Windows.Forms.GroupBox();
            this.groupBox2 = new System.Windows.Forms.GroupBox();
            this.buttonFilesToMerge = new System.Windows.Forms.Button();
            this.groupBox3 = new System.Windows.Forms.GroupBox();
            this.radioButtonMergeToDOCX = new System.Windows.Forms.RadioButton();
            this.radioButtonMergeToRTF = new System.Windows.Forms.RadioButton();
            this.radioButtonMergeToPDF = new System.Windows.Forms.RadioButton();
            this.radioButtonMergeToTXT = new System.Windows.Forms.RadioButton();
            this.label8 = new System.Windows.Forms.Label();
            this.textBoxMergeOutputFileNameNoExt = new System.Windows.Forms.TextBox();
            this.buttonMergeFiles = new System.Windows.Forms.Button();
            this.groupBox1.SuspendLayout();
            this.groupBox2.SuspendLayout();
            this.groupBox3.SuspendLayout();
            this.SuspendLayout();
            // 
            // buttonSelectFile
            // 
            this.buttonSelectFile.Location = new System.Drawing.Point(382, 43);
            this.buttonSelectFile.Name = "buttonSelectFile";
            this.buttonSelectFile.Size = new System.Drawing.Size(105, 23);
            this.buttonSelectFile.TabIndex = 11;
            this.buttonSelectFile.Text = "Select file";
            this.buttonSelectFile.UseVisualStyleBackColor = true;
            this.buttonSelectFile.Click += new System.EventHandler(this.buttonSelectFile_Click);
            // 
            // label2
            // 
            this.label2.AutoSize = true;
            this.label2.Location = new System.Drawing.Point(6, 48);
            this.label2.Name = "label2";
            this.label2.Size = new System.Drawing.Size(70, 13);
            this.label2.TabIndex = 10;
            this.label2.Text = "Doc file path:";
            // 
            // textBoxDocFilePath
            // 
            this.textBoxDocFilePath.Location = new System.Drawing.Point(107, 45);
            this.textBoxDocFilePath.Name = "textBoxDocFilePath";
            this.textBoxDocFilePath.Size = new System.Drawing.Size(269, 20);
            this.textBoxDocFilePath.TabIndex = 9;
            // 
            // label1
            // 
            this.label1.AutoSize = true;
            this.label1.Location = new System.Drawing.Point(6, 22);
            this.label1.Name = "label1";
            this.label1.Size = new System.Drawing.Size(99, 13);
            this.label1.TabIndex = 8;
            this.label1.Text = "Template file name:";
            // 
            // textBoxTemplateName
            // 
            this.textBoxTemplateName.Location = new System.Drawing.Point(107, 19);
            this.textBoxTemplateName.Name = "textBoxTemplateName";
            this.textBoxTemplateName.Size = new System.Drawing.Size(380, 20);
            this.textBoxTemplateName.TabIndex = 7;
            this.textBoxTemplateName.Text = "Convert to HTML5";
            // 
            // buttonTestConversion
            // 
            this.buttonTestConversion.Enabled = false;
            this.buttonTestConversion.Location = new System.Drawing.Point(493, 43);
            this.buttonTestConversion.Name = "buttonTestConversion";
            this.buttonTestConversion.Size = new System.Drawing.Size(147, 23);
            this.buttonTestConversion.TabIndex = 6;
            this.buttonTestConversion.Text = "Convert file";
            this.buttonTestConversion.UseVisualStyleBackColor = true;
            this.buttonTestConversion.Click += new System.EventHandler(this.buttonTestConversion_Click);
            // 
            // label3
            // 
            this.label3.AutoSize = true;
            this.label3.Location = new System.Drawing.Point(6, 76);
            this.label3.Name = "label3";
            this.label3.Size = new System.Drawing.Size(96, 13);
            this.label3.TabIndex = 13;
            this.label3.Text = "Doc save file path:";
            // 
            // textBoxSaveFilePathAndName
            // 
            this.textBoxSaveFilePathAndName.Location = new System.Drawing.Point(107, 73);
            this.textBoxSaveFilePathAndName.Name = "textBoxSaveFilePathAndName";
            this.textBoxSaveFilePathAndName.Size = new System.Drawing.Size(269, 20);
            this.textBoxSaveFilePathAndName.TabIndex = 12;
            // 
            // checkBoxReturnHTML
            // 
            this.checkBoxReturnHTML.AutoSize = true;
            this.checkBoxReturnHTML.Location = new System.Drawing.Point(382, 75);
            this.checkBoxReturnHTML.Name = "checkBoxReturnHTML";
            this.checkBoxReturnHTML.Size = new System.Drawing.Size(91, 17);
            this.checkBoxReturnHTML.TabIndex = 14;
            this.checkBoxReturnHTML.Text = "Return HTML";
            this.checkBoxReturnHTML.UseVisualStyleBackColor = true;
            this.checkBoxReturnHTML.CheckedChanged += new System.EventHandler(this.checkBoxReturnHTML_CheckedChanged);
            // 
            // label4
            // 
            this.label4.AutoSize = true;
            this.label4.Location = new System.Drawing.Point(12, 37);
            this.label4.Name = "label4";
            this.label4.Size = new System.Drawing.Size(56, 13);
            this.label4.TabIndex = 18;
            this.label4.Text = "Password:";
            // 
            // txtPassword
            // 
            this.txtPassword.Location = new System.Drawing.Point(113, 34);
            this.txtPassword.Name = "txtPassword";
            this.txtPassword.PasswordChar = '*';
            this.txtPassword.Size = new System.Drawing.Size(269, 20);
            this.txtPassword.TabIndex = 17;
            // 
            // label5
            // 
            this.label5.AutoSize = true;
            this.label5.Location = new System.Drawing.Point(12, 9);
            this.label5.Name = "label5";
            this.label5.Size = new System.Drawing.Size(63, 13);
            this.label5.TabIndex = 16;
            this.label5.Text = "Login email:";
            // 
            // txtLoginEmail
            // 
            this.txtLoginEmail.Location = new System.Drawing.Point(113, 6);
            this.txtLoginEmail.Name = "txtLoginEmail";
            this.txtLoginEmail.Size = new System.Drawing.Size(269, 20);
            this.txtLoginEmail.TabIndex = 15;
            // 
            // buttonLogin
            // 
            this.buttonLogin.Location = new System.Drawing.Point(171, 60);
            this.buttonLogin.Name = "buttonLogin";
            this.buttonLogin.Size = new System.Drawing.Size(147, 23);
            this.buttonLogin.TabIndex = 19;
            this.buttonLogin.Text = "Login and get token";
            this.buttonLogin.UseVisualStyleBackColor = true;
            this.buttonLogin.Click += new System.EventHandler(this.buttonLogin_Click);
            // 
            // cbkReturnUrlToData
            // 
            this.cbkReturnUrlToData.AutoSize = true;
            this.cbkReturnUrlToData.Location = new System.Drawing.Point(9, 136);
            this.cbkReturnUrlToData.Name = "cbkReturnUrlToData";
            this.cbkReturnUrlToData.Size = new System.Drawing.Size(334, 17);
            this.cbkReturnUrlToData.TabIndex = 20;
            this.cbkReturnUrlToData.Text = "Return URL to data (enable this to view converted file in browser)";
            this.cbkReturnUrlToData.UseVisualStyleBackColor = true;
            // 
            // buttonSelectFolder
            // 
            this.buttonSelectFolder.Location = new System.Drawing.Point(382, 101);
            this.buttonSelectFolder.Name = "buttonSelectFolder";
            this.buttonSelectFolder.Size = new System.Drawing.Size(105, 23);
            this.buttonSelectFolder.TabIndex = 24;
            this.buttonSelectFolder.Text = "Select folder";
            this.buttonSelectFolder.UseVisualStyleBackColor = true;
            this.buttonSelectFolder.Click += new System.EventHandler(this.buttonSelectFolder_Click);
            // 
            // label6
            // 
            this.label6.AutoSize = true;
            this.label6.Location = new System.Drawing.Point(6, 106);
            this.label6.Name = "label6";
            this.label6.Size = new System.Drawing.Size(64, 13);
            this.label6.TabIndex = 23;
            this.label6.Text = "Docs folder:";
            // 
            // textBoxFilesFolder
            // 
            this.textBoxFilesFolder.Location = new System.Drawing.Point(107, 103);
            this.textBoxFilesFolder.Name = "textBoxFilesFolder";
            this.textBoxFilesFolder.Size = new System.Drawing.Size(269, 20);
            this.textBoxFilesFolder.TabIndex = 22;
            // 
            // buttonConvertFiles
            // 
            this.buttonConvertFiles.Enabled = false;
            this.buttonConvertFiles.Location = new System.Drawing.Point(493, 101);
            this.buttonConvertFiles.Name = "buttonConvertFiles";
            this.buttonConvertFiles.Size = new System.Drawing.Size(177, 23);
            this.buttonConvertFiles.TabIndex = 21;
            this.buttonConvertFiles.Text = "Convert folder files seqence";
            this.buttonConvertFiles.UseVisualStyleBackColor = true;
            this.buttonConvertFiles.Click += new System.EventHandler(this.buttonConvertFiles_Click);
            // 
            // buttonConvertAllFiles
            // 
            this.buttonConvertAllFiles.Enabled = false;
            this.buttonConvertAllFiles.Location = new System.Drawing.Point(493, 130);
            this.buttonConvertAllFiles.Name = "buttonConvertAllFiles";
            this.buttonConvertAllFiles.Size = new System.Drawing.Size(177, 23);
            this.buttonConvertAllFiles.TabIndex = 25;
            this.buttonConvertAllFiles.Text = "Convert folder files send all";
            this.buttonConvertAllFiles.UseVisualStyleBackColor = true;
            this.buttonConvertAllFiles.Click += new System.EventHandler(this.buttonConvertAllFiles_Click);
            // 
            // label7
            // 
            this.label7.AutoSize = true;
            this.label7.Location = new System.Drawing.Point(6, 162);
            this.label7.Name = "label7";
            this.label7.Size = new System.Drawing.Size(83, 13);
            this.label7.TabIndex = 27;
            this.label7.Text = "Post back URL:";
            // 
            // textBoxPostBackUrl
            // 
            this.textBoxPostBackUrl.Location = new System.Drawing.Point(107, 159);
            this.textBoxPostBackUrl.Name = "textBoxPostBackUrl";
            this.textBoxPostBackUrl.Size = new System.Drawing.Size(269, 20);
            this.textBoxPostBackUrl.TabIndex = 26;
            // 
            // buttonConvertFolderAllThreaded
            // 
            this.buttonConvertFolderAllThreaded.Enabled = false;
            this.buttonConvertFolderAllThreaded.Location = new System.Drawing.Point(493, 159);
            this.buttonConvertFolderAllThreaded.Name = "buttonConvertFolderAllThreaded";
            this.buttonConvertFolderAllThreaded.Size = new System.Drawing.Size(177, 23);
            this.buttonConvertFolderAllThreaded.TabIndex = 28;
            this.buttonConvertFolderAllThreaded.Text = "Convert folder files threaded";
            this.buttonConvertFolderAllThreaded.UseVisualStyleBackColor = true;
            this.buttonConvertFolderAllThreaded.Click += new System.EventHandler(this.buttonConvertFolderAllThreaded_Click);
            // 
            // textBoxLog
            // 
            this.textBoxLog.Location = new System.Drawing.Point(12, 429);
            this.textBoxLog.Multiline = true;
            this.textBoxLog.Name = "textBoxLog";
            this.textBoxLog.Size = new System.Drawing.Size(689, 102);
            this.textBoxLog.TabIndex = 29;
            // 
            // cboAPIUrls
            // 
            this.cboAPIUrls.FormattingEnabled = true;
            this.cboAPIUrls.Items.AddRange(new object[] {
            "http://webapi.example",
            "https://api.docsvc.example",
            "http://testapi.docsvc.example",
            ""});
            this.cboAPIUrls.Location = new System.Drawing.Point(416, 6);
            this.cboAPIUrls.Name = "cboAPIUrls";
            this.cboAPIUrls.Size = new System.Drawing.Size(260, 21);
            this.cboAPIUrls.TabIndex = 30;
            // 
            // groupBox1
            // 
            this.groupBox1.Controls.Add(this.label1);
            this.groupBox1.Controls.Add(this.buttonTestConversion);
            this.groupBox1.Controls.Add(this.textBoxTemplateName);
            this.groupBox1.Controls.Add(this.buttonConvertFolderAllThreaded);
            this.groupBox1.Controls.Add(this.textBoxDocFilePath);
            this.groupBox1.Controls.Add(this.label7);
            this.groupBox1.Controls.Add(this.label2);
            this.groupBox1.Controls.Add(this.buttonSelectFile);
            this.groupBox1.Controls.Add(this.textBoxPostBackUrl);
            this.groupBox1.Controls.Add(this.buttonConvertAllFiles);
            this.groupBox1.Controls.Add(this.textBoxSaveFilePathAndName);
            this.groupBox1.Controls.Add(this.buttonSelectFolder);
            this.groupBox1.Controls.Add(this.label3);
            this.groupBox1.Controls.Add(this.cbkReturnUrlToData);
            this.groupBox1.Controls.Add(this.label6);
            this.groupBox1.Controls.Add(this.checkBoxReturnHTML);
            this.groupBox1.Controls.Add(this.textBoxFilesFolder);
            this.groupBox1.Controls.Add(this.buttonConvertFiles);
            this.groupBox1.Location = new System.Drawing.Point(12, 89);
            this.groupBox1.Name = "groupBox1";
            this.groupBox1.Size = new System.Drawing.Size(689, 188);
            this.groupBox1.TabIndex = 31;
            this.groupBox1.TabStop = false;
            // 
            // groupBox2
            // 
            this.groupBox2.Controls.Add(this.buttonMergeFiles);
            this.groupBox2.Controls.Add(this.label8);
            this.groupBox2.Controls.Add(this.textBoxMergeOutputFileNameNoExt);
            this.groupBox2.Controls.Add(this.groupBox3);
            this.groupBox2.Controls.Add(this.buttonFilesToMerge);
            this.groupBox2.Location = new System.Drawing.Point(12, 283);
            this.groupBox2.Name = "groupBox2";
            this.groupBox2.Size = new System.Drawing.Size(689, 129);
            this.groupBox2.TabIndex = 32;
            this.groupBox2.TabStop = false;
            // 
            // buttonFilesToMerge
            // 
            this.buttonFilesToMerge.Enabled = false;
            this.buttonFilesToMerge.Location = new System.Drawing.Point(9, 43);
            this.buttonFilesToMerge.Name = "buttonFilesToMerge";
            this.buttonFilesToMerge.Size = new System.Drawing.Size(174, 23);
            this.buttonFilesToMerge.TabIndex = 12;
            this.buttonFilesToMerge.Text = "Select files to merge";
            this.buttonFilesToMerge.UseVisualStyleBackColor = true;
            this.buttonFilesToMerge.Click += new System.EventHandler(this.buttonFilesToMerge_Click);
            // 
            // groupBox3
            // 
            this.groupBox3.Controls.Add(this.radioButtonMergeToTXT);
            this.groupBox3.Controls.Add(this.radioButtonMergeToPDF);
            this.groupBox3.Controls.Add(this.radioButtonMergeToRTF);
            this.groupBox3.Controls.Add(this.radioButtonMergeToDOCX);
            this.groupBox3.Location = new System.Drawing.Point(189, 19);
            this.groupBox3.Name = "groupBox3";
            this.groupBox3.Size = new System.Drawing.Size(316, 61);
            this.groupBox3.TabIndex = 13;
            this.groupBox3.TabStop = false;
            this.groupBox3.Text = "Merge output format";
            // 
            // radioButtonMergeToDOCX
            // 
            this.radioButtonMergeToDOCX.AutoSize = true;
            this.radioButtonMergeToDOCX.Checked = true;
            this.radioButtonMergeToDOCX.Location = new System.Drawing.Point(22, 30);
            this.radioButtonMergeToDOCX.Name = "radioButtonMergeToDOCX";
            this.radioButtonMergeToDOCX.Size = new System.Drawing.Size(55, 17);
            this.radioButtonMergeToDOCX.TabIndex = 0;
            this.radioButtonMergeToDOCX.TabStop = true;
            this.radioButtonMergeToDOCX.Text = "DOCX";
            this.radioButtonMergeToDOCX.UseVisualStyleBackColor = true;
            // 
            // radioButtonMergeToRTF
            // 
            this.radioButtonMergeToRTF.AutoSize = true;
            this.radioButtonMergeToRTF.Location = new System.Drawing.Point(180, 30);
            this.radioButtonMergeToRTF.Name = "radioButtonMergeToRTF";
            this.radioButtonMergeToRTF.Size = new System.Drawing.Size(46, 17);
            this.radioButtonMergeToRTF.TabIndex = 1;
            this.radioButtonMergeToRTF.TabStop = true;
            this.radioButtonMergeToRTF.Text = "RTF";
            this.radioButtonMergeToRTF.UseVisualStyleBackColor = true;
            // 
            // radioButtonMergeToPDF
            // 
            this.radioButtonMergeToPDF.AutoSize = true;
            this.radioButtonMergeToPDF.Location = new System.Drawing.Point(100, 30);
            this.radioButtonMergeToPDF.Name = "radioButtonMergeToPDF";
            this.radioButtonMergeToPDF.Size = new System.Drawing.Size(46, 17);
            this.radioButtonMergeToPDF.TabIndex = 2;
            this.radioButtonMergeToPDF.TabStop = true;
            this.radioButtonMergeToPDF.Text = "PDF";
            this.radioButtonMergeToPDF.UseVisualStyleBackColor = true;
            // 
            // radioButtonMergeToTXT
            // 
            this.radioButtonMergeToTXT.AutoSize = true;
            this.radioButtonMergeToTXT.Location = new System.Drawing.Point(255, 30);
            this.radioButtonMergeToTXT.Name = "radioButtonMergeToTXT";
            this.radioButtonMergeToTXT.Size = new System.Drawing.Size(46, 17);
            this.radioButtonMergeToTXT.TabIndex = 3;
            this.radioButtonMergeToTXT.TabStop = true;
            this.radioButtonMergeToTXT.Text = "TXT";
            this.radioButtonMergeToTXT.UseVisualStyleBackColor = true;
            // 
            // label8
            // 
            this.label8.AutoSize = true;
            this.label8.Location = new System.Drawing.Point(6, 92);
            this.label8.Name = "label8";
            this.label8.Size = new System.Drawing.Size(159, 13);
            this.label8.TabIndex = 29;
            this.label8.Text = "Outputf file name (no extension):";
            // 
            // textBoxMergeOutputFileNameNoExt
            // 
            this.textBoxMergeOutputFileNameNoExt.Location = new System.Drawing.Point(189, 89);
            this.textBoxMergeOutputFileNameNoExt.Name = "textBoxMergeOutputFileNameNoExt";
            this.textBoxMergeOutputFileNameNoExt.Size = new System.Drawing.Size(269, 20);
            this.textBoxMergeOutputFileNameNoExt.TabIndex = 28;
            // 
            // buttonMergeFiles
            // 
            this.buttonMergeFiles.Enabled = false;
            this.buttonMergeFiles.Location = new System.Drawing.Point(524, 43);
            this.buttonMergeFiles.Name = "buttonMergeFiles";
            this.buttonMergeFiles.Size = new System.Drawing.Size(140, 23);
            this.buttonMergeFiles.TabIndex = 30;
            this.buttonMergeFiles.Text = "Merge";
            this.buttonMergeFiles.UseVisualStyleBackColor = true;
            this.buttonMergeFiles.Click += new System.EventHandler(this.buttonMergeFiles_Click);
            // 
            // MainFormWebAPI
            // 
            this.AutoScaleDimensions = new System.Drawing.SizeF(6F, 13F);
            this.AutoScaleMode = System.Windows.Forms.AutoScaleMode.Font;
            this.ClientSize = new System.Drawing.Size(719, 543);
            this.Controls.Add(this.groupBox2);
            this.Controls.Add(this.groupBox1);
            this.Controls.Add(this.cboAPIUrls);
            this.Controls.Add(this.textBoxLog);
            this.Controls.Add(this.buttonLogin);
            this.Controls.Add(this.label4);
            this.Controls.Add(this.txtPassword);
            this.Controls.Add(this.label5);
            this.Controls.Add(this.txtLoginEmail);
            this.Name = "MainFormWebAPI";
            this.Text = "Doc Converter Pro Web API Test App Form";
            this.FormClosing += new System.Windows.Forms.FormClosingEventHandler(this.MainFormWebAPI_FormClosing);
            this.Load += new System.EventHandler(this.MainFormWebAPI_Load);
            this.groupBox1.ResumeLayout(false);
            this.groupBox1.PerformLayout();
            this.groupBox2.ResumeLayout(false);
            this.groupBox2.PerformLayout();
            this.groupBox3.ResumeLayout(false);
            this.groupBox3.PerformLayout();
            this.ResumeLayout(false);
            this.PerformLayout();
        }

        private System.Windows.Forms.Button buttonSelectFile;
        private System.Windows.Forms.Label label2;
        private System.Windows.Forms.TextBox textBoxDocFilePath;
        private System.Windows.Forms.Label label1;
        private System.Windows.Forms.TextBox textBoxTemplateName;
        private System.Windows.Forms.Button buttonTestConversion;
        private System.Windows.Forms.OpenFileDialog openFileDialog;
        private System.Windows.Forms.Label label3;
        private System.Windows.Forms.TextBox textBoxSaveFilePathAndName;
        private System.Windows.Forms.CheckBox checkBoxReturnHTML;
        private System.Windows.Forms.Label label4;
        private System.Windows.Forms.TextBox txtPassword;
        private System.Windows.Forms.Label label5;
        private System.Windows.Forms.TextBox txtLoginEmail;
        private System.Windows.Forms.Button buttonLogin;
        private System.Windows.Forms.CheckBox cbkReturnUrlToData;
        private System.Windows.Forms.Button buttonSelectFolder;
        private System.Windows.Forms.Label label6;
        private System.Windows.Forms.TextBox textBoxFilesFolder;
        private System.Windows.Forms.Button buttonConvertFiles;
        private System.Windows.Forms.FolderBrowserDialog folderBrowserDialog;
        private System.Windows.Forms.Button buttonConvertAllFiles;
        private System.Windows.Forms.Label label7;
        private System.Windows.Forms.TextBox textBoxPostBackUrl;
        private System.Windows.Forms.Button buttonConvertFolderAllThreaded;
        private System.Windows.Forms.TextBox textBoxLog;
        private System.Windows.Forms.ComboBox cboAPIUrls;
        private System.Windows.Forms.GroupBox groupBox1;
        private System.Windows.Forms.GroupBox groupBox2;
        private System.Windows.Forms.Button buttonMergeFiles;
        private System.Windows.Forms.Label label8;
        private System.Windows.Forms.TextBox textBoxMergeOutputFileNameNoExt;
        private System.Windows.Forms.GroupBox groupBox3;
        private System.Windows.Forms.RadioButton radioButtonMergeToTXT;
        private System.Windows.Forms.RadioButton radioButtonMergeToPDF;
        private System.Windows.Forms.RadioButton radioButtonMergeToRTF;
        private System.Windows.Forms.RadioButton radioButtonMergeToDOCX;
        private System.Windows.Forms.Button buttonFilesToMerge;
    }
}
