/*
 * A Windows Forms window that drives a camera through the PSSDK library. The constructor creates a
 * CameraManager and logs its camera-list and initialization-error events. The open-session button
 * opens a Session for the chosen camera and subscribes to its events; CameraDisconnect
 * unsubscribes, closes it and sets the field back to null. The session field is the shared state:
 * RealizeButtons enables controls from it and from the preview state, and the property combo boxes
 * are refilled from session.Property whenever the SDK reports list or value changes. Handlers that
 * touch controls go through Invoke so they also work when raised off the UI thread.
 */
using System;
using System.Drawing;
using System.Text;
using System.IO;
using System.Linq;
using System.Collections.Generic;
using System.Windows.Forms;
using PSSDK;

namespace Sample
{
    public class MainForm : Form
    {
        /// <summary>
        /// Upper bound on log entries kept: when a 101st message arrives, the oldest one is
        /// dropped.
        /// </summary>
        const int MaxMsgsCount = 100; // max msgs count in text box

        /// <summary>
        /// Log entries, oldest first; ShowMsg rebuilds the whole text box from this queue on the UI
        /// thread.
        /// </summary>
        Queue<string> allMsgs = new Queue<string>();

        CameraManager cameraManager = null;
        /// <summary>
        /// Null whenever no camera is open; RealizeButtons and most handlers test it before
        /// touching the camera.
        /// </summary>
        Session session = null;

        System.ComponentModel.IContainer components;
        TextBox tbMsgs;
        Button btnOpenSession;
        Button btnUpdateAeAf;
        Button btnEnablePreview;
        private PictureBox pbPreview;
        private Button btnDisablePreview;
        private Button btnShoot;
        private Label label1;
        private ComboBox cbPropName;
        private Label label2;
        private ComboBox cbPropVal;
        private TrackBar tbZoom;
        private Label label3;
        private Label label4;
        private TextBox tbFocus;
        private Button btnSetFocus;
        private Button btnSetInfinityFocus;

        /// <summary>
        /// If the SDK throws while the manager is being created, cameraManager stays null and the
        /// form is closed as soon as it is shown.
        /// </summary>
        public MainForm()
        {
            InitializeComponent();

            try
            {
                // Create CameraManager object
                cameraManager = new CameraManager();
                // Add handlers from CameraManager
                cameraManager.CameraListChanged += this.cameraManager_CameraListChanged;
                cameraManager.CameraInitializationError += this.cameraManager_CameraInitializationError;

                // Get current device list
                var cameraList = cameraManager.CameraList;

                // Realize buttons
                RealizeButtons();
            }
            catch (PSSDK.PSResultException ex)
            {
                // If Result is PSResult.AlreadyRunning - other application is currently running(another exemplar of application or any other)
                if (ex.Result == PSResult.AlreadyRunning)
                {
                    MessageBox.Show("PS SDK Already Running");
                    // Close is deferred to the Shown event, so the form closes after it has been
                    // displayed rather than from inside the constructor.
                    Shown += (sender, e) =>
                    {
                        // Close the form
                        Close();
                    };

                }
                else
                {
                    // Any other failure leaves no CameraManager either: show it and close the same way
                    MessageBox.Show(ex.Message);
                    Shown += (sender, e) =>
                    {
                        Close();
                    };
                }
            }
        }

        /// <summary>
        /// Logs every connect or disconnect reported by the manager. It does not open or close a
        /// session by itself.
        /// </summary>
        private void cameraManager_CameraListChanged(PSCameraInfo cameraInfo, PSCameraConnectionState state)
        {
            // Add new msg to the text box
            ShowMsg(string.Format("CameraListChanged event: {0}\r\n    Id: {1}\r\n    Name: {2}\r\n    PSM Version: {3}\r\n    System Id: {4}\r\n    Serial Number: {5}\r\n",
                state, cameraInfo.id, cameraInfo.name, cameraInfo.psmVersion, cameraInfo.systemId, cameraInfo.serialNumber));
        }

        /// <summary>
        /// The early return makes a second call harmless. Handlers are detached before Close so the
        /// form stops receiving this session's events. The field is then set to null, which
        /// RealizeButtons reads to disable the session controls.
        /// </summary>
        private void CameraDisconnect()
        {
            if (session == null) { return; }

            cbPropVal.Items.Clear();
            cbPropName.Items.Clear();
            tbFocus.Text = "";

            session.NewPreviewFrame -= this.session_NewPreviewFrame;
            session.ShootCompleted -= this.session_ShootCompleted;
            session.DownloadCompleted -= this.session_DownloadCompleted;
            session.PropertyListChanged -= this.session_PropertyListChanged;
            session.PropertyChanged -= this.session_PropertyChanged;
            session.ZoomChanged -= this.session_ZoomChanged;
            session.ZoomCompleted -= this.session_ZoomCompleted;
            session.FocusChanged -= this.session_FocusChanged;
            session.CameraError -= this.session_CameraError;

            session.Close();
            session = null;

            pbPreview.Image = null;

            RealizeButtons();
        }

        private void cameraManager_CameraInitializationError(PSResult res, string camSystemId)
        {
            // Add new msg to the text box
            ShowMsg(string.Format("CameraInitializationError event:\r\n   System id: {0}\r\n   Error: {1}\r\n", camSystemId, res));
        }

        /// <summary>
        /// When called from another thread, it re-enters itself through Invoke, which blocks the
        /// caller until the UI thread has run it. The queue is then trimmed: with 100 stored
        /// messages, a new one makes 101 and the oldest is dequeued. Finally all entries are
        /// concatenated and the caret is moved to the end.
        /// </summary>
        private void ShowMsg(string msg)
        {
            if (this.InvokeRequired)
            {
                this.Invoke((MethodInvoker)delegate
                {
                    ShowMsg(msg);
                });
                return;
            }
            // Store msg
            allMsgs.Enqueue(msg);
            // Keeps max msgs count
            if (allMsgs.Count > MaxMsgsCount)
            {
                allMsgs.Dequeue();
            }

            // Concatenate all msgs
            tbMsgs.Text = allMsgs.Aggregate(new StringBuilder(), (a, n) => a.Append(n)).ToString();
            // Scroll text box to end

            tbMsgs.SelectionStart = tbMsgs.Text.Length;
            tbMsgs.ScrollToCaret();
        }

        /// <summary>
        /// The order matters: handlers are attached first, then controls are enabled and the name
        /// list is filled. Selecting index 0 raises cbPropName_SelectedIndexChanged, and the
        /// explicit value-list call follows.
        /// </summary>
        private void btnOpenSession_Click(object sender, EventArgs e)
        {
            OpenSessionDlg dlg = new OpenSessionDlg();
            if (dlg.ShowDialog() == DialogResult.OK)
            {
                // Open session
                session = cameraManager.OpenSession(dlg.SelectedCameraId);

                // Add Session handlers
                session.NewPreviewFrame += this.session_NewPreviewFrame;
                session.ShootCompleted += this.session_ShootCompleted;
                session.DownloadCompleted += this.session_DownloadCompleted;
                session.PropertyListChanged += this.session_PropertyListChanged;
                session.PropertyChanged += this.session_PropertyChanged;
                session.ZoomChanged += this.session_ZoomChanged;
                session.ZoomCompleted += this.session_ZoomCompleted;
                session.FocusChanged += this.session_FocusChanged;
                session.CameraError += this.session_CameraError;

                RealizeButtons();

                RealizePropertyNameList();
                // Select first item
                cbPropName.SelectedIndex = 0;

                RealizePropertyValueList();

                // Resize tbZoom
                tbZoom.Maximum = session.Property.MaxZoom;
                // One tick per tenth of the range. For example, MaxZoom 35 gives 35 / 10 = 3,
                // while MaxZoom 8 keeps a frequency of 1.
                int tickFreq = 1;
                if (tbZoom.Maximum > 10)
                {
                    tickFreq = tbZoom.Maximum / 10;
                }
                tbZoom.TickFrequency = tickFreq;

                // Show zoom val
                tbZoom.Value = session.Property.Zoom;
            }
            // Runs whether the dialog was accepted or cancelled.
            dlg.Dispose();
        }

        /// <summary>
        /// The error is logged from this thread; the disconnect itself runs on the UI thread
        /// because it changes controls.
        /// </summary>
        private void session_CameraError(PSResult err)
        {
            // Show event
            ShowMsg(string.Format("CameraError event: {0}\r\n", err));

            this.Invoke((MethodInvoker)delegate
            {
                // Close Session
                CameraDisconnect();
            });

        }

        private void session_ZoomCompleted()
        {
            // Show event
            ShowMsg(string.Format("ZoomCompleted event\r\n"));
        }

        /// <summary>
        /// Keeps the slider in step with zoom changes from the camera.
        /// </summary>
        private void session_ZoomChanged()
        {
            // Show event
            ShowMsg(string.Format("ZoomChanged event\r\n"));

            this.Invoke((MethodInvoker)delegate
            {
                // Show zoom val
                tbZoom.Value = session.Property.Zoom;
            });
        }

        private void session_FocusChanged()
        {
            // Show event
            ShowMsg(string.Format("FocusChanged event\r\n"));

            this.Invoke((MethodInvoker)delegate
            {
                ShowFocusVal();
            });
        }

        /// <summary>
        /// The value list is rebuilt only when the changed property is the one currently selected
        /// in cbPropName.
        /// </summary>
        private void session_PropertyChanged(PSProp prop)
        {
            // Show event
            ShowMsg(string.Format("PropertyChanged event:\r\n   Property: {0}\r\n", prop));

            this.Invoke((MethodInvoker)delegate
            {
                var curSelProp = cbPropName.SelectedItem as Property;
                if (curSelProp != null && curSelProp.Prop == prop)
                {
                    RealizePropertyValueList();
                }
            });
        }

        /// <summary>
        /// With nothing selected, the list is left as it is. Otherwise the previous selection is
        /// re-applied to the new list. If the new list has no item equal to it, the first item is
        /// chosen instead.
        /// </summary>
        private void session_PropertyListChanged()
        {
            // Show event
            ShowMsg(string.Format("PropertyListChanged event\r\n"));

            // Actual properties will be get in main thread
            this.Invoke((MethodInvoker)delegate
            {
                // Save selected item
                var selItem = cbPropName.SelectedItem;
                if (selItem == null) { return; }
                RealizePropertyNameList();
                cbPropName.SelectedItem = selItem;
                if (cbPropName.SelectedItem == null)
                {
                    cbPropName.SelectedIndex = 0;
                }
                RealizePropertyValueList();
            });
        }

        /// <summary>
        /// The fetch happens on the UI thread. The session check covers frames that arrive after
        /// CameraDisconnect has run.
        /// </summary>
        private void session_NewPreviewFrame()
        {
            this.Invoke((MethodInvoker)delegate
            {
                try
                {
                    if (session != null)
                    {
                        // Show new preview frame, and dispose the one it replaces
                        var oldFrame = pbPreview.Image;
                        pbPreview.Image = session.GetPreviewFrame();
                        // The previous bitmap is disposed only after the new one is assigned, so
                        // the picture box never holds a disposed image.
                        if (oldFrame != null) { oldFrame.Dispose(); }
                    }

                }
                catch (PSException)
                {


                }

            });
        }

        /// <summary>
        /// Asks for a target path, proposing the camera's file name. The outcome of the download is
        /// logged later by session_DownloadCompleted.
        /// </summary>
        private void session_ShootCompleted(PSFileInfo fileInfo)
        {
            // Show download completed event
            ShowMsg(string.Format("ShootCompleted event:\r\n    Id: {0}\r\n    Name: {1}\r\n    Size: {2}\r\n",
                fileInfo.id, fileInfo.name, fileInfo.size));

            this.Invoke((MethodInvoker)delegate
            {
                // Ask user to save resulted file
                SaveFileDialog dlg = new SaveFileDialog();
                dlg.FileName = fileInfo.name;
                dlg.Filter = "jpg files (*.jpg)|*.jpg|All files (*.*)|*.*";
                dlg.RestoreDirectory = true;
                // A camera error while the dialog is open may have closed the session
                if (dlg.ShowDialog() == DialogResult.OK && session != null)
                {
                    // Save resulted file
                    session.DownloadFileTo(fileInfo.id, dlg.FileName, true);
                }
            });
        }

        private void session_DownloadCompleted(int fileId, string resPath)
        {
            // Show download completed event
            ShowMsg(string.Format("DownloadCompleted event:\r\n    Id: {0}\r\n    Path: {1}\r\n",
                fileId, resPath));

        }

        /// <summary>
        /// The preview buttons are mutually exclusive: Enabled state leaves only Disable available,
        /// and Disabled state leaves only Enable.
        /// </summary>
        private void RealizeButtons()
        {
            btnOpenSession.Enabled = session == null;
            btnUpdateAeAf.Enabled = session != null;
            btnEnablePreview.Enabled = session != null && session.PreviewState == PSPreviewState.Disabled;
            btnDisablePreview.Enabled = session != null && session.PreviewState == PSPreviewState.Enabled;
            btnShoot.Enabled = session != null;

            cbPropName.Enabled = session != null;
            cbPropVal.Enabled = session != null;
            tbZoom.Enabled = session != null;

            RealizePropertyValueList_Enabled();
            RealizeFocusControls();
        }

        /// <summary>
        /// Scans the available properties for FocusMode. Manual focus counts as on only when that
        /// property's value name is "On". When FocusMode is missing, the focus controls stay
        /// disabled and the box is not refreshed.
        /// </summary>
        private void RealizeFocusControls()
        {
            // Realize focus controls
            bool isManualFocus = false;
            bool focusExists = false;
            if (session != null)
            {
                // Check if manual mode is set
                foreach (var prop in session.Property.AvailableProperty)
                {
                    if (prop.Prop == PSProp.FocusMode)
                    {
                        isManualFocus = prop.Value.Name == "On";
                        focusExists = true;
                        break;
                    }
                }
            }

            // Allow manual focus if needed
            tbFocus.Enabled = isManualFocus;
            btnSetFocus.Enabled = isManualFocus;
            btnSetInfinityFocus.Enabled = isManualFocus;
            // Show focus val
            if (focusExists)
            {
                ShowFocusVal();
            }
        }

        /// <summary>
        /// Reads the focus straight from the camera, so the box shows what the camera applied
        /// rather than what was typed.
        /// </summary>
        private void ShowFocusVal()
        {
            // Show focus val
            var focusVal = session.Property.Focus;
            tbFocus.Text = focusVal != -1 ? focusVal.ToString() : "Inf"; // -1 - is infinity focus
        }

        /// <summary>
        /// "Inf" maps back to -1. Text that is not a number, such as an empty box, fails TryParse
        /// and nothing is sent.
        /// </summary>
        private void btnSetFocus_Click(object sender, EventArgs e)
        {
            if (session == null) { return; }
            // Set focus
            if (tbFocus.Text == "Inf")
            {
                session.Property.Focus = -1; // -1 - is infinity focus
            }
            else
            {
                int focusVal;
                if (!int.TryParse(tbFocus.Text, out focusVal)) { return; }
                session.Property.Focus = focusVal;
            }
            ShowFocusVal();
        }

        /// <summary>
        /// Same as typing "Inf" and pressing Set, but does not read the text box.
        /// </summary>
        private void btnSetInfinityFocus_Click(object sender, EventArgs e)
        {
            // Set infinity focus
            session.Property.Focus = -1;
            ShowFocusVal();
        }

        private void btnUpdateAeAf_Click(object sender, EventArgs e)
        {
            // Update AE and AF
            session.UpdateAEAF();
        }

        private void btnEnablePreview_Click(object sender, EventArgs e)
        {
            // Enable preview
            session.PreviewState = PSPreviewState.Enabled;

            RealizeButtons();
        }

        private void btnDisablePreview_Click(object sender, EventArgs e)
        {
            DisablePreview();
        }

        /// <summary>
        /// Clears the picture so no stale frame stays on screen after preview stops.
        /// </summary>
        private void DisablePreview()
        {
            // Disable preview
            session.PreviewState = PSPreviewState.Disabled;
            pbPreview.Image = null;

            RealizeButtons();
        }

        private void btnShoot_Click(object sender, EventArgs e)
        {
            // Shoot
            session.Shoot();
        }

        /// <summary>
        /// Clearing the items also clears the selection, so callers re-select afterwards.
        /// </summary>
        private void RealizePropertyNameList()
        {
            if (session == null) { return; }
            cbPropName.Items.Clear();
            foreach (var prop in session.Property.AvailableProperty)
            {
                cbPropName.Items.Add(prop);
            }
        }

        /// <summary>
        /// Lists every value allowed for the selected property and selects its current value. That
        /// assignment can raise cbPropVal_SelectedIndexChanged, which writes the selected value
        /// back to a read-write property.
        /// </summary>
        private void RealizePropertyValueList()
        {
            if (session == null) { return; }
            cbPropVal.Items.Clear();
            var prop = cbPropName.SelectedItem as Property; // Get selected item
            if (prop == null) { return; }
            foreach (var val in prop.AvailableValues)
            {
                cbPropVal.Items.Add(val);
            }
            // Select current value of the property
            cbPropVal.SelectedItem = prop.Value;

            RealizePropertyValueList_Enabled();
        }

        /// <summary>
        /// Read-only properties lock the value box. With no selected property, the Enabled state
        /// set by RealizeButtons stays as it is.
        /// </summary>
        private void RealizePropertyValueList_Enabled()
        {
            if (session == null) { return; }
            var prop = cbPropName.SelectedItem as Property; // Get selected item
            if (prop != null)
            {
                cbPropVal.Enabled = prop.isRW;
            }
        }

        private void cbPropName_SelectedIndexChanged(object sender, EventArgs e)
        {
            // Show current value for selected property
            RealizePropertyValueList();
        }

        /// <summary>
        /// Writes the chosen value to the camera. RealizeButtons runs afterwards because a change
        /// such as FocusMode alters which focus controls apply.
        /// </summary>
        private void cbPropVal_SelectedIndexChanged(object sender, EventArgs e)
        {
            if (session == null) { return; }

            var prop = cbPropName.SelectedItem as Property; // Get selected item
            if (!prop.isRW) { return; }
            prop.Value = cbPropVal.SelectedItem as ProperyValue;

            RealizeButtons();
        }


        /// <summary>
        /// Zoom is sent only when the mouse is released, not on every step of a drag.
        /// </summary>
        private void tbZoom_MouseUp(object sender, MouseEventArgs e)
        {
            session.Property.Zoom = tbZoom.Value;
        }

        /// <summary>
        /// Only digits and control keys such as Backspace reach the box. "Inf" gets in only when
        /// ShowFocusVal sets the text.
        /// </summary>
        private void tbFocus_KeyPress(object sender, KeyPressEventArgs e)
        {
            e.Handled = !char.IsDigit(e.KeyChar) && !char.IsControl(e.KeyChar);
        }


        /// <summary>
        /// Releases the designer container's components before the base form cleanup.
        /// </summary>
        protected override void Dispose(bool disposing)
        {
            if (disposing && (components != null))
            {
                components.Dispose();
            }
            base.Dispose(disposing);
        }

        /// <summary>
        /// Builds and places every control and wires each control event to its handler. Side
        /// controls are anchored top-right so they follow the right edge, the log is anchored to
        /// the bottom, and the preview stretches with the window.
        /// </summary>
        void InitializeComponent()
        {
            this.tbMsgs = new System.Windows.Forms.TextBox();
            this.btnOpenSession = new System.Windows.Forms.Button();
            this.btnUpdateAeAf = new System.Windows.Forms.Button();
            this.btnEnablePreview = new System.Windows.Forms.Button();
            this.pbPreview = new System.Windows.Forms.PictureBox();
            this.btnDisablePreview = new System.Windows.Forms.Button();
            this.btnShoot = new System.Windows.Forms.Button();
            this.label1 = new System.Windows.Forms.Label();
            this.cbPropName = new System.Windows.Forms.ComboBox();
            this.label2 = new System.Windows.Forms.Label();
            this.cbPropVal = new System.Windows.Forms.ComboBox();
            this.tbZoom = new System.Windows.Forms.TrackBar();
            this.label3 = new System.Windows.Forms.Label();
            this.label4 = new System.Windows.Forms.Label();
            this.tbFocus = new System.Windows.Forms.TextBox();
            this.btnSetFocus = new System.Windows.Forms.Button();
            this.btnSetInfinityFocus = new System.Windows.Forms.Button();
            ((System.ComponentModel.ISupportInitialize)(this.pbPreview)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this.tbZoom)).BeginInit();
            this.SuspendLayout();
            // 
            // tbMsgs
            // 
            this.tbMsgs.Anchor = ((System.Windows.Forms.AnchorStyles)(((System.Windows.Forms.AnchorStyles.Bottom | System.Windows.Forms.AnchorStyles.Left)
                        | System.Windows.Forms.AnchorStyles.Right)));
            this.tbMsgs.Location = new System.Drawing.Point(12, 426);
            this.tbMsgs.Multiline = true;
            this.tbMsgs.Name = "tbMsgs";
            this.tbMsgs.ReadOnly = true;
            this.tbMsgs.ScrollBars = System.Windows.Forms.ScrollBars.Both;
            this.tbMsgs.Size = new System.Drawing.Size(683, 190);
            this.tbMsgs.TabIndex = 5;
            // 
            // btnOpenSession
            // 
            this.btnOpenSession.Anchor = ((System.Windows.Forms.AnchorStyles)((System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Right)));
            this.btnOpenSession.Location = new System.Drawing.Point(562, 12);
            this.btnOpenSession.Name = "btnOpenSession";
            this.btnOpenSession.Size = new System.Drawing.Size(132, 28);
            this.btnOpenSession.TabIndex = 0;
            this.btnOpenSession.Text = "Open session...";
            this.btnOpenSession.UseVisualStyleBackColor = true;
            this.btnOpenSession.Click += new System.EventHandler(this.btnOpenSession_Click);
            // 
            // btnUpdateAeAf
            // 
            this.btnUpdateAeAf.Anchor = ((System.Windows.Forms.AnchorStyles)((System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Right)));
            this.btnUpdateAeAf.Location = new System.Drawing.Point(563, 46);
            this.btnUpdateAeAf.Name = "btnUpdateAeAf";
            this.btnUpdateAeAf.Size = new System.Drawing.Size(132, 28);
            this.btnUpdateAeAf.TabIndex = 1;
            this.btnUpdateAeAf.Text = "Update AeAf";
            this.btnUpdateAeAf.UseVisualStyleBackColor = true;
            this.btnUpdateAeAf.Click += new System.EventHandler(this.btnUpdateAeAf_Click);
            // 
            // btnEnablePreview
            // 
            this.btnEnablePreview.Anchor = ((System.Windows.Forms.AnchorStyles)((System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Right)));
            this.btnEnablePreview.Location = new System.Drawing.Point(562, 80);
            this.btnEnablePreview.Name = "btnEnablePreview";
            this.btnEnablePreview.Size = new System.Drawing.Size(132, 28);
            this.btnEnablePreview.TabIndex = 2;
            this.btnEnablePreview.Text = "Enable preview";
            this.btnEnablePreview.UseVisualStyleBackColor = true;
            this.btnEnablePreview.Click += new System.EventHandler(this.btnEnablePreview_Click);
            // 
            // pbPreview
            // 
            this.pbPreview.Anchor = ((System.Windows.Forms.AnchorStyles)((((System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Bottom) 
            | System.Windows.Forms.AnchorStyles.Left) 
            | System.Windows.Forms.AnchorStyles.Right)));
            this.pbPreview.BorderStyle = System.Windows.Forms.BorderStyle.FixedSingle;
            this.pbPreview.Location = new System.Drawing.Point(12, 12);
            this.pbPreview.Name = "pbPreview";
            this.pbPreview.Size = new System.Drawing.Size(544, 395);
            this.pbPreview.SizeMode = System.Windows.Forms.PictureBoxSizeMode.Zoom;
            this.pbPreview.TabIndex = 2;
            this.pbPreview.TabStop = false;
            // 
            // btnDisablePreview
            // 
            this.btnDisablePreview.Anchor = ((System.Windows.Forms.AnchorStyles)((System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Right)));
            this.btnDisablePreview.Location = new System.Drawing.Point(562, 114);
            this.btnDisablePreview.Name = "btnDisablePreview";
            this.btnDisablePreview.Size = new System.Drawing.Size(132, 28);
            this.btnDisablePreview.TabIndex = 3;
            this.btnDisablePreview.Text = "Disable preview";
            this.btnDisablePreview.UseVisualStyleBackColor = true;
            this.btnDisablePreview.Click += new System.EventHandler(this.btnDisablePreview_Click);
            // 
            // btnShoot
            // 
            this.btnShoot.Anchor = ((System.Windows.Forms.AnchorStyles)((System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Right)));
            this.btnShoot.Location = new System.Drawing.Point(562, 148);
            this.btnShoot.Name = "btnShoot";
            this.btnShoot.Size = new System.Drawing.Size(132, 28);
            this.btnShoot.TabIndex = 4;
            this.btnShoot.Text = "Shoot";
            this.btnShoot.UseVisualStyleBackColor = true;
            this.btnShoot.Click += new System.EventHandler(this.btnShoot_Click);
            // 
            // label1
            // 
            this.label1.Anchor = ((System.Windows.Forms.AnchorStyles)((System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Right)));
            this.label1.AutoSize = true;
            this.label1.Location = new System.Drawing.Point(559, 190);
            this.label1.Name = "label1";
            this.label1.Size = new System.Drawing.Size(78, 13);
            this.label1.TabIndex = 6;
            this.label1.Text = "Property name:";
            // 
            // cbPropName
            // 
            this.cbPropName.Anchor = ((System.Windows.Forms.AnchorStyles)((System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Right)));
            this.cbPropName.DropDownStyle = System.Windows.Forms.ComboBoxStyle.DropDownList;
            this.cbPropName.FormattingEnabled = true;
            this.cbPropName.Location = new System.Drawing.Point(562, 209);
            this.cbPropName.Name = "cbPropName";
            this.cbPropName.Size = new System.Drawing.Size(132, 21);
            this.cbPropName.TabIndex = 7;
            this.cbPropName.SelectedIndexChanged += new System.EventHandler(this.cbPropName_SelectedIndexChanged);
            // 
            // label2
            // 
            this.label2.Anchor = ((System.Windows.Forms.AnchorStyles)((System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Right)));
            this.label2.AutoSize = true;
            this.label2.Location = new System.Drawing.Point(559, 236);
            this.label2.Name = "label2";
            this.label2.Size = new System.Drawing.Size(78, 13);
            this.label2.TabIndex = 6;
            this.label2.Text = "Property value:";
            // 
            // cbPropVal
            // 
            this.cbPropVal.Anchor = ((System.Windows.Forms.AnchorStyles)((System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Right)));
            this.cbPropVal.DropDownStyle = System.Windows.Forms.ComboBoxStyle.DropDownList;
            this.cbPropVal.FormattingEnabled = true;
            this.cbPropVal.Location = new System.Drawing.Point(562, 255);
            this.cbPropVal.Name = "cbPropVal";
            this.cbPropVal.Size = new System.Drawing.Size(132, 21);
            this.cbPropVal.TabIndex = 7;
            this.cbPropVal.SelectedIndexChanged += new System.EventHandler(this.cbPropVal_SelectedIndexChanged);
            // 
            // tbZoom
            // 
            this.tbZoom.Anchor = ((System.Windows.Forms.AnchorStyles)((System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Right)));
            this.tbZoom.Location = new System.Drawing.Point(562, 301);
            this.tbZoom.Name = "tbZoom";
            this.tbZoom.Size = new System.Drawing.Size(129, 45);
            this.tbZoom.TabIndex = 8;
            this.tbZoom.MouseUp += new System.Windows.Forms.MouseEventHandler(this.tbZoom_MouseUp);
            // 
            // label3
            // 
            this.label3.Anchor = ((System.Windows.Forms.AnchorStyles)((System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Right)));
            this.label3.AutoSize = true;
            this.label3.Location = new System.Drawing.Point(559, 283);
            this.label3.Name = "label3";
            this.label3.Size = new System.Drawing.Size(37, 13);
            this.label3.TabIndex = 6;
            this.label3.Text = "Zoom:";
            // 
            // label4
            // 
            this.label4.Anchor = ((System.Windows.Forms.AnchorStyles)((System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Right)));
            this.label4.AutoSize = true;
            this.label4.Location = new System.Drawing.Point(562, 334);
            this.label4.Name = "label4";
            this.label4.Size = new System.Drawing.Size(39, 13);
            this.label4.TabIndex = 10;
            this.label4.Text = "Focus:";
            // 
            // tbFocus
            // 
            this.tbFocus.Location = new System.Drawing.Point(562, 356);
            this.tbFocus.Name = "tbFocus";
            this.tbFocus.Size = new System.Drawing.Size(75, 20);
            this.tbFocus.TabIndex = 11;
            this.tbFocus.TextAlign = System.Windows.Forms.HorizontalAlignment.Right;
            this.tbFocus.KeyPress += new System.Windows.Forms.KeyPressEventHandler(this.tbFocus_KeyPress);
            // 
            // btnSetFocus
            // 
            this.btnSetFocus.Anchor = ((System.Windows.Forms.AnchorStyles)((System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Right)));
            this.btnSetFocus.Location = new System.Drawing.Point(643, 356);
            this.btnSetFocus.Name = "btnSetFocus";
            this.btnSetFocus.Size = new System.Drawing.Size(54, 20);
            this.btnSetFocus.TabIndex = 12;
            this.btnSetFocus.Text = "Set";
            this.btnSetFocus.UseVisualStyleBackColor = true;
            this.btnSetFocus.Click += new System.EventHandler(this.btnSetFocus_Click);
            // 
            // btnSetInfinityFocus
            // 
            this.btnSetInfinityFocus.Anchor = ((System.Windows.Forms.AnchorStyles)((System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Right)));
            this.btnSetInfinityFocus.Location = new System.Drawing.Point(562, 382);
            this.btnSetInfinityFocus.Name = "btnSetInfinityFocus";
            this.btnSetInfinityFocus.Size = new System.Drawing.Size(129, 25);
            this.btnSetInfinityFocus.TabIndex = 13;
            this.btnSetInfinityFocus.Text = "Set Infinity";
            this.btnSetInfinityFocus.UseVisualStyleBackColor = true;
            this.btnSetInfinityFocus.Click += new System.EventHandler(this.btnSetInfinityFocus_Click);
            // 
            // MainForm
            // 
            this.AutoScaleDimensions = new System.Drawing.SizeF(6F, 13F);
            this.AutoScaleMode = System.Windows.Forms.AutoScaleMode.Font;
            this.ClientSize = new System.Drawing.Size(707, 628);
            this.Controls.Add(this.btnSetInfinityFocus);
            this.Controls.Add(this.btnSetFocus);
            this.Controls.Add(this.tbFocus);
            this.Controls.Add(this.label4);
            this.Controls.Add(this.tbZoom);
            this.Controls.Add(this.cbPropVal);
            this.Controls.Add(this.cbPropName);
            this.Controls.Add(this.label3);
            this.Controls.Add(this.label2);
            this.Controls.Add(this.label1);
            this.Controls.Add(this.pbPreview);
            this.Controls.Add(this.btnShoot);
            this.Controls.Add(this.btnDisablePreview);
            this.Controls.Add(this.btnEnablePreview);
            this.Controls.Add(this.btnUpdateAeAf);
            this.Controls.Add(this.btnOpenSession);
            this.Controls.Add(this.tbMsgs);
            this.MinimumSize = new System.Drawing.Size(568, 538);
            this.Name = "MainForm";
            this.Text = "PS SDK C# Sample";
            ((System.ComponentModel.ISupportInitialize)(this.pbPreview)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this.tbZoom)).EndInit();
            this.ResumeLayout(false);
            this.PerformLayout();
        }
    }
}
