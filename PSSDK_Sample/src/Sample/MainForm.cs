/*
 * Drives a camera through the PSSDK library from a WinForms window. The constructor creates one
 * CameraManager, and the open-session button binds a Session and subscribes its events;
 * CameraDisconnect reverses that and nulls the field. Session events are handled as though they
 * may run off the UI thread: ShowMsg marshals itself, and control updates go through Invoke. The
 * session field is the shared state most methods test, and RealizeButtons recomputes every enabled
 * state from it and the preview state after each change. The property combos are filled from
 * session.Property.AvailableProperty, and the value combo writes the chosen value back to the
 * selected Property.
 */
using System;
using System.Collections.Generic;
using System.Drawing;
using System.Linq;
using System.Text;
using System.Windows.Forms;
using PSSDK;

namespace Sample
{
    public partial class MainForm : Form
    {
        /// <summary>
        /// Cap on retained log entries; once the queue exceeds it, the oldest entry is dropped, so
        /// the box shows at most 100 messages.
        /// </summary>
        private const int MaxMsgsCount = 100;

        /// <summary>
        /// Backing store for tbMsgs; the text box is rebuilt from this queue on every ShowMsg call.
        /// </summary>
        private Queue<string> allMsgs = new Queue<string>();
        private CameraManager cameraManager;
        /// <summary>
        /// Null means no camera is open; RealizeButtons ties nearly every control's Enabled state
        /// to whether this is set.
        /// </summary>
        private Session session = null;

        public MainForm()
        {
            InitializeComponent();

            try
            {
                cameraManager = new CameraManager();
                cameraManager.CameraListChanged += new CameraManager.CameraListChangedHandle(cameraManager_CameraListChanged);
                cameraManager.CameraInitializationError += new CameraManager.CameraInitializationErrorHandle(cameraManager_CameraInitializationError);
                // Reading CameraList inside the try lets a PSResultException it raises reach the
                // same catch as one from the constructor.
                List<PSCameraInfo> infoList = cameraManager.CameraList;

                // With session still null, this enables only the open-session button and disables
                // the focus controls.
                RealizeButtons();
            }
            catch (PSResultException ex)
            {
                if (ex.Result == PSResult.PSM_RUNNING)
                {
                    MessageBox.Show("PS SDK Already Running");
                    // Close is deferred to the Shown event, so the form closes right after it
                    // first appears instead of during construction.
                    this.Shown += delegate
                    {
                        Close(); // main form never been shown
                    };
                }
                else
                {
                    // Any other failure leaves no CameraManager either: show it and close the same way.
                    MessageBox.Show(ex.Message);
                    this.Shown += delegate
                    {
                        Close();
                    };
                }

            }

        }

        /// <summary>
        /// Logs the connection-state change with the camera's identifying fields; no form state or
        /// session is touched here.
        /// </summary>
        private void cameraManager_CameraListChanged(PSCameraInfo cameraInfo, PSCameraConnectionState state)
        {

            ShowMsg(string.Format("CameraListChanged event: {0}\r\n    Id: {1}\r\n    Name: {2}\r\n    PSM Version: {3}\r\n    System Id: {4}\r\n    Serial Number: {5}\r\n",
                state,
                cameraInfo.id,
                cameraInfo.name,
                cameraInfo.psmVersion,
                cameraInfo.systemId,
                cameraInfo.serialNumber));
        }

        /// <summary>
        /// Undoes btnOpenSession_Click: clears the property and focus controls, detaches every
        /// handler added there, closes the session, then drops the preview image and recomputes
        /// buttons. A second call returns at once because session is already null.
        /// </summary>
        private void CameraDisconnect()
        {
            if (session == null)
                return;

            cbPropVal.Items.Clear();
            cbPropName.Items.Clear();
            tbFocus.Text = "";

            // unsubscribe events
            session.NewPreviewFrame -= new Session.NewPreviewFrameHandle(session_NewPreviewFrame);
            session.ShootCompleted -= new Session.ShootCompletedHandle(session_ShootCompleted);
            session.DownloadCompleted -= new Session.DownloadCompletedHandle(session_DownloadCompleted);
            session.PropertyListChanged -= new Session.PropertyListChangedHandle(session_PropertyListChanged);
            session.PropertyChanged -= new Session.PropertyChangedHandle(session_PropertyChanged);
            session.ZoomChanged -= new Session.ZoomChangedHandle(session_ZoomChanged);
            session.ZoomCompleted -= new Session.ZoomCompletedHandle(session_ZoomCompleted);
            session.FocusChanged -= new Session.FocusChangedHandle(session_FocusChanged);
            session.CameraError -= new Session.CameraErrorHandle(session_CameraError);

            session.Close();
            session = null;

            pbPreview.Image = null;

            RealizeButtons();
        }

        /// <summary>
        /// Only logs a camera that failed to initialize; no session is opened or closed.
        /// </summary>
        private void cameraManager_CameraInitializationError(PSResult res, string camSystemId)
        {
            ShowMsg(string.Format("CameraInitializationError event:\r\n   System id: {0}\r\n   Error: {1}\r\n",
                camSystemId,
                res));
        }

        /// <summary>
        /// Any thread may call this: off the UI thread it re-enters itself through Invoke and
        /// returns. Example: the 101st message is enqueued, the count becomes 101 &gt; 100, and the
        /// first message is dequeued, leaving 100.
        /// </summary>
        private void ShowMsg(string msg)
        {
            if (InvokeRequired)
            {
                this.Invoke((MethodInvoker)(() => ShowMsg(msg)));
                return;
            }

            allMsgs.Enqueue(msg);
            if (allMsgs.Count > MaxMsgsCount)
                allMsgs.Dequeue();
            // Entries are joined oldest first with no separator, since each message already ends
            // with "\r\n".
            tbMsgs.Text = allMsgs.Aggregate(new StringBuilder(), (a, n) => a.Append(n)).ToString();
            // Moving the caret to the end and scrolling to it keeps the newest message in view.
            tbMsgs.SelectionStart = tbMsgs.Text.Length;
            tbMsgs.ScrollToCaret();
        }

        /// <summary>
        /// Order matters after OpenSession: RealizePropertyNameList must fill cbPropName before
        /// index 0 is selected, and setting SelectedIndex needs at least one property in the list.
        /// </summary>
        private void btnOpenSession_Click(object sender, EventArgs e)
        {
            OpenSessionDlg dlg = new OpenSessionDlg();
            if (dlg.ShowDialog() == DialogResult.OK)
            {
                session = cameraManager.OpenSession(dlg.SelectedCameraId);
                session.NewPreviewFrame += new Session.NewPreviewFrameHandle(session_NewPreviewFrame);
                session.ShootCompleted += new Session.ShootCompletedHandle(session_ShootCompleted);
                session.DownloadCompleted += new Session.DownloadCompletedHandle(session_DownloadCompleted);
                session.PropertyListChanged += new Session.PropertyListChangedHandle(session_PropertyListChanged);
                session.PropertyChanged += new Session.PropertyChangedHandle(session_PropertyChanged);
                session.ZoomChanged += new Session.ZoomChangedHandle(session_ZoomChanged);
                session.ZoomCompleted += new Session.ZoomCompletedHandle(session_ZoomCompleted);
                session.FocusChanged += new Session.FocusChangedHandle(session_FocusChanged);
                session.CameraError += new Session.CameraErrorHandle(session_CameraError);
                RealizeButtons();
                RealizePropertyNameList();
                cbPropName.SelectedIndex = 0;
                RealizePropertyValueList();
                // Track bar runs from its default minimum 0 to MaxZoom with about ten ticks.
                // Example: MaxZoom 45 gives 45 / 10 = 4 by integer division; MaxZoom 8 keeps a
                // frequency of 1. Zoom must lie in that range for the Value assignment.
                tbZoom.Maximum = session.Property.MaxZoom;
                int tickFreq = 1;
                if (tbZoom.Maximum > 10)
                    tickFreq = tbZoom.Maximum / 10;
                tbZoom.TickFrequency = tickFreq;
                tbZoom.Value = session.Property.Zoom;
            }
            dlg.Dispose();
        }

        /// <summary>
        /// After logging, Invoke runs CameraDisconnect on the UI thread and blocks the raising
        /// thread until it finishes.
        /// </summary>
        private void session_CameraError(PSResult err)
        {
            ShowMsg(string.Format("CameraError event: {0}\r\n", err));

            this.Invoke((MethodInvoker)(() => 
            { 
                CameraDisconnect(); 
            }));
        }

        private void session_ZoomCompleted()
        {
            ShowMsg("ZoomCompleted event\r\n");
        }

        /// <summary>
        /// A Value set from code does not raise tbZoom_MouseUp, so mirroring the camera's zoom here
        /// does not send it back.
        /// </summary>
        private void session_ZoomChanged()
        {
            ShowMsg("ZoomChanged event\r\n");

            this.Invoke((MethodInvoker)(() =>
            {
                tbZoom.Value = session.Property.Zoom;
            }));
        }

        /// <summary>
        /// Refreshes the focus text box on the UI thread; ShowFocusVal reads the session, so it
        /// must still be open.
        /// </summary>
        private void session_FocusChanged()
        {

            ShowMsg("FocusChanged event\r\n");

            this.Invoke((MethodInvoker)(() =>
            {
                ShowFocusVal();
            }));

        }

        /// <summary>
        /// Only the currently displayed property gets its value list rebuilt; changes to other
        /// properties are just logged.
        /// </summary>
        private void session_PropertyChanged(PSProp prop)
        {
            ShowMsg(string.Format("PropertyChanged event:\r\n   Property: {0}\r\n", prop));

            this.Invoke((MethodInvoker)delegate
            {
                Property p = cbPropName.SelectedItem as Property;
                if (p != null && p.Prop == prop)
                    RealizePropertyValueList();
            });
        }

        /// <summary>
        /// Rebuilds the name list but tries to keep the user's choice. With nothing selected there
        /// is nothing to restore, so it returns. If no rebuilt entry matches the old item,
        /// SelectedItem stays null and the first property is chosen.
        /// </summary>
        private void session_PropertyListChanged()
        {
            ShowMsg("PropertyListChanged event\r\n");


            this.Invoke((MethodInvoker)(() =>
            {
                object selItem = cbPropName.SelectedItem;
                if (selItem == null)
                    return;
                
                RealizePropertyNameList();
                cbPropName.SelectedItem = selItem;
                if (cbPropName.SelectedItem == null)
                    cbPropName.SelectedIndex = 0;

                RealizePropertyValueList();
            }));
        }

        private void session_NewPreviewFrame()
        {
            this.Invoke((MethodInvoker)(() =>
            {
                try
                {
                    // The session can be closed between the event and this delegate running on the
                    // UI thread. A frame that fails to arrive is dropped; the frame replaced is disposed.
                    if (session != null)
                    {
                        // The new frame is assigned before the old one is disposed, so the
                        // PictureBox never holds a disposed Image.
                        Image previousFrame = pbPreview.Image;
                        pbPreview.Image = session.GetPreviewFrame();
                        if (previousFrame != null)
                            previousFrame.Dispose();
                    }
                }
                catch (PSException) { }
            }));

        }

        /// <summary>
        /// Invoke is synchronous, so the event thread waits while the modal save dialog is open.
        /// Completion of the download is logged by session_DownloadCompleted.
        /// </summary>
        private void session_ShootCompleted(PSFileInfo fileInfo)
        {
            ShowMsg(string.Format("ShootCompleted event:\r\n    Id: {0}\r\n    Name: {1}\r\n    Size: {2}\r\n",
                fileInfo.id,
                fileInfo.name,
                fileInfo.size));

            this.Invoke((MethodInvoker)(() =>
            {
                SaveFileDialog saveFileDlg = new SaveFileDialog();
                saveFileDlg.FileName = fileInfo.name;
                saveFileDlg.Filter = "jpg files (*.jpg)|*.jpg|All files (*.*)|*.*";
                saveFileDlg.RestoreDirectory = true;

                // A camera error while the dialog is open may have closed the session.
                if (saveFileDlg.ShowDialog() == DialogResult.OK && session != null)
                {
                    session.DownloadFileTo(fileInfo.id, saveFileDlg.FileName, true);
                }
            }));
        }

        private void session_DownloadCompleted(int fileId, string resPath)
        {
            ShowMsg(string.Format("DownloadCompleted event:\r\n    Id: {0}\r\n    Path: {1}\r\n",
                fileId,
                resPath));
        }



        /// <summary>
        /// Call after any change to session or preview state. The two preview buttons are enabled
        /// by opposite PreviewState values, and cbPropVal is enabled here, then narrowed to
        /// writable properties by RealizePropertyValueList_Enabled.
        /// </summary>
        private void RealizeButtons()
        {
            btnOpenSession.Enabled = session == null;
            btnUpdateAeAf.Enabled = session != null;
            btnEnablePreview.Enabled = (session != null) && (session.PreviewState == PSPreviewState.PS_PREVIEW_OFF);
            btnDisablePreview.Enabled = (session != null) && (session.PreviewState == PSPreviewState.PS_PREVIEW_ON);
            btnShoot.Enabled = session != null;
            cbPropName.Enabled = session != null;
            cbPropVal.Enabled = session != null;
            tbZoom.Enabled = session != null;

            RealizePropertyValueList_Enabled();

            RealizeFocusControls();
        }

        /// <summary>
        /// Focus controls are enabled only when PS_PROP_FOCUS is present and its current value is
        /// named "On". If it exists with another value, the controls stay disabled but the text box
        /// still shows the camera's focus.
        /// </summary>
        private void RealizeFocusControls()
        {
            bool enabled = false;
            bool focusExists = false;
            if (session != null)
            {
                foreach (Property prop in session.Property.AvailableProperty)
                {
                    if (prop.Prop == PSProp.PS_PROP_FOCUS)
                    {
                        enabled = prop.Value.Name == "On";
                        focusExists = true;
                        break;
                    }
                }
            }

            tbFocus.Enabled = enabled;
            btnSetFocus.Enabled = enabled;
            btnSetInfinityFocus.Enabled = enabled;

            if (focusExists)
                ShowFocusVal();
        }

        /// <summary>
        /// The camera reports infinity as -1, shown as "Inf"; btnSetFocus_Click maps "Inf" back to
        /// -1. Requires an open session.
        /// </summary>
        private void ShowFocusVal()
        {
            int value = session.Property.Focus;
            tbFocus.Text = value != -1 ? value.ToString() : "Inf";
        }

        /// <summary>
        /// Text that is neither "Inf" nor a parseable int (empty, or too large for int) leaves
        /// focus unchanged, and ShowFocusVal then overwrites the box with the camera's value.
        /// </summary>
        private void btnSetFocus_Click(object sender, EventArgs e)
        {
            if (session == null)
                return;

            int focus;
            if (tbFocus.Text == "Inf")
                session.Property.Focus = -1;
            else if (int.TryParse(tbFocus.Text, out focus))
                session.Property.Focus = focus;
            ShowFocusVal();
        }

        /// <summary>
        /// Uses the same -1-for-infinity convention as ShowFocusVal.
        /// </summary>
        private void btnSetInfinityFocus_Click(object sender, EventArgs e)
        {
            session.Property.Focus = -1;
            ShowFocusVal();
        }

        private void btnUpdateAeAf_Click(object sender, EventArgs e)
        {
            session.UpdateAEAF();
        }

        /// <summary>
        /// RealizeButtons then disables this button and enables the disable-preview button.
        /// </summary>
        private void btnEnablePreview_Click(object sender, EventArgs e)
        {
            session.PreviewState = PSPreviewState.PS_PREVIEW_ON;
            RealizeButtons();
        }

        private void btnDisablePreview_Click(object sender, EventArgs e)
        {
            DisablePreview();
        }

        /// <summary>
        /// Clearing the picture keeps the last frame from lingering once preview is off.
        /// </summary>
        private void DisablePreview()
        {
            session.PreviewState = PSPreviewState.PS_PREVIEW_OFF;
            pbPreview.Image = null;

            RealizeButtons();
        }

        private void btnShoot_Click(object sender, EventArgs e)
        {
            session.Shoot();

        }

        /// <summary>
        /// Items are added in AvailableProperty order and shown through each Property's ToString,
        /// since no DisplayMember is set.
        /// </summary>
        private void RealizePropertyNameList()
        {
            if (session == null)
                return;

            cbPropName.Items.Clear();

            foreach (Property prop in session.Property.AvailableProperty)
                cbPropName.Items.Add(prop);
        }

        /// <summary>
        /// Expects a property selected in cbPropName. Selecting p.Value after filling raises
        /// cbPropVal_SelectedIndexChanged, which writes that same value back for a writable
        /// property.
        /// </summary>
        private void RealizePropertyValueList()
        {
            if (session == null)
                return;

            cbPropVal.Items.Clear();
            Property p = cbPropName.SelectedItem as Property;
            foreach (ProperyValue val in p.AvailableValues)
            {
                cbPropVal.Items.Add(val);
            }

            cbPropVal.SelectedItem = p.Value;
            RealizePropertyValueList_Enabled();
        }

        /// <summary>
        /// Read-only properties disable the value combo; with no selection, the state
        /// RealizeButtons set stays.
        /// </summary>
        private void RealizePropertyValueList_Enabled()
        {
            if (session == null)
                return;

            Property p = cbPropName.SelectedItem as Property;
            if (p != null)
                cbPropVal.Enabled = p.isRW;
        }

        private void cbPropName_SelectedIndexChanged(object sender, EventArgs e)
        {
            RealizePropertyValueList();
        }

        /// <summary>
        /// RealizeButtons afterwards re-evaluates dependent controls; for example, changing the
        /// focus property's value to or from "On" toggles the focus controls.
        /// </summary>
        private void cbPropVal_SelectedIndexChanged(object sender, EventArgs e)
        {
            if (session == null)
                return;

            Property p = cbPropName.SelectedItem as Property;
            if (!p.isRW)
                return;

            p.Value = cbPropVal.SelectedItem as ProperyValue;

            RealizeButtons();
        }

        /// <summary>
        /// Zoom is sent only on mouse release, so intermediate drag positions and keyboard changes
        /// to the track bar are not sent.
        /// </summary>
        private void tbZoom_MouseUp(object sender, MouseEventArgs e)
        {
            session.Property.Zoom = tbZoom.Value;
        }

        /// <summary>
        /// Digits and control keys such as backspace pass; every other character is rejected before
        /// it reaches the text box.
        /// </summary>
        private void tbFocus_KeyPress(object sender, KeyPressEventArgs e)
        {
            e.Handled = !(char.IsDigit(e.KeyChar) || char.IsControl(e.KeyChar));
        }

    }
}
