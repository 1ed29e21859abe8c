/*
 * Lists the names of the cameras connected when the dialog is built, preselects the first and
 * enables OK only if there is one. SelectedCameraId then maps the selected row back to that
 * camera's id.
 */
using System;
using System.Collections.Generic;
using System.Windows.Forms;
using PSSDK;

namespace Sample
{
    /// <summary>
    /// Lets the user choose the camera to open a session on, from the cameras connected now.
    /// </summary>
    public class OpenSessionDlg : Form
    {
        List<PSCameraInfo> cameras;

        private Label label1;
        private ListBox lbCameras;
        private Button btnOk;
        private Button btnCancel;

        public OpenSessionDlg()
        {
            InitializeComponent();

            // Get connected cameras
            cameras = new CameraManager().CameraList;
            // Rows are added in list order, so row i stands for cameras[i], which SelectedCameraId
            // relies on.
            foreach (var camera in cameras)
            {
                lbCameras.Items.Add(camera.name);
            }
            // Select first camera
            if (cameras.Count > 0)
            {
                lbCameras.SelectedIndex = 0;
            }
            // Without a camera there is nothing to open
            btnOk.Enabled = cameras.Count > 0;
        }

        /// <summary>
        /// Id of the chosen camera, for CameraManager.OpenSession.
        /// </summary>
        public int SelectedCameraId
        {
            get { return cameras[lbCameras.SelectedIndex].id; }
        }

        void InitializeComponent()
        {
            this.label1 = new System.Windows.Forms.Label();
            this.lbCameras = new System.Windows.Forms.ListBox();
            this.btnOk = new System.Windows.Forms.Button();
            this.btnCancel = new System.Windows.Forms.Button();
            this.SuspendLayout();
            // 
            // label1
            // 
            this.label1.AutoSize = true;
            this.label1.Location = new System.Drawing.Point(12, 9);
            this.label1.Name = "label1";
            this.label1.Size = new System.Drawing.Size(51, 13);
            this.label1.TabIndex = 0;
            this.label1.Text = "Cameras:";
            // 
            // lbCameras
            // 
            this.lbCameras.Location = new System.Drawing.Point(12, 28);
            this.lbCameras.Name = "lbCameras";
            this.lbCameras.Size = new System.Drawing.Size(260, 95);
            this.lbCameras.TabIndex = 1;
            // 
            // btnOk
            // 
            this.btnOk.DialogResult = System.Windows.Forms.DialogResult.OK;
            this.btnOk.Location = new System.Drawing.Point(116, 132);
            this.btnOk.Name = "btnOk";
            this.btnOk.Size = new System.Drawing.Size(75, 23);
            this.btnOk.TabIndex = 2;
            this.btnOk.Text = "OK";
            this.btnOk.UseVisualStyleBackColor = true;
            // 
            // btnCancel
            // 
            this.btnCancel.DialogResult = System.Windows.Forms.DialogResult.Cancel;
            this.btnCancel.Location = new System.Drawing.Point(197, 132);
            this.btnCancel.Name = "btnCancel";
            this.btnCancel.Size = new System.Drawing.Size(75, 23);
            this.btnCancel.TabIndex = 3;
            this.btnCancel.Text = "Cancel";
            this.btnCancel.UseVisualStyleBackColor = true;
            // 
            // OpenSessionDlg
            // 
            this.AcceptButton = this.btnOk;
            this.AutoScaleDimensions = new System.Drawing.SizeF(6F, 13F);
            this.AutoScaleMode = System.Windows.Forms.AutoScaleMode.Font;
            this.CancelButton = this.btnCancel;
            this.ClientSize = new System.Drawing.Size(284, 167);
            this.Controls.Add(this.btnCancel);
            this.Controls.Add(this.btnOk);
            this.Controls.Add(this.lbCameras);
            this.Controls.Add(this.label1);
            this.FormBorderStyle = System.Windows.Forms.FormBorderStyle.FixedDialog;
            this.MaximizeBox = false;
            this.MinimizeBox = false;
            this.Name = "OpenSessionDlg";
            this.ShowInTaskbar = false;
            this.StartPosition = System.Windows.Forms.FormStartPosition.CenterParent;
            this.Text = "Open session";
            this.ResumeLayout(false);
            this.PerformLayout();
        }
    }
}
