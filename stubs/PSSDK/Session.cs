// Stand-in for the camera SDK's Session, which can't be had here: a session on a simulated camera.
// It holds the camera's state (properties, zoom, focus), draws preview frames and photos of a
// simulated scene, and raises its events through the context of the CameraManager that opened it.
using System;
using System.Collections.Generic;
using System.Drawing;
using System.Drawing.Imaging;
using System.IO;
using System.Threading;

namespace PSSDK
{
    public class Session
    {
        public delegate void NewPreviewFrameHandle();
        public delegate void ShootCompletedHandle(PSFileInfo fileInfo);
        public delegate void DownloadCompletedHandle(int fileId, string resPath);
        public delegate void PropertyListChangedHandle();
        public delegate void PropertyChangedHandle(PSProp prop);
        public delegate void ZoomChangedHandle();
        public delegate void ZoomCompletedHandle();
        public delegate void FocusChangedHandle();
        public delegate void CameraErrorHandle(PSResult err);

        public event NewPreviewFrameHandle NewPreviewFrame;
        public event ShootCompletedHandle ShootCompleted;
        public event DownloadCompletedHandle DownloadCompleted;
        public event PropertyListChangedHandle PropertyListChanged;
        public event PropertyChangedHandle PropertyChanged;
        public event ZoomChangedHandle ZoomChanged;
        public event ZoomCompletedHandle ZoomCompleted;
        public event FocusChangedHandle FocusChanged;
        public event CameraErrorHandle CameraError;

        const int FramesPerSecond = 5;

        internal readonly SimCamera Camera;
        readonly SynchronizationContext context;
        readonly Dictionary<int, byte[]> files = new Dictionary<int, byte[]>();
        readonly object sync = new object();
        PSPreviewState previewState = PSPreviewState.PS_PREVIEW_OFF;
        Timer previewTimer;
        int frameCount;
        int meteringCount;
        int lastFileId;

        internal Session(SimCamera camera, SynchronizationContext context)
        {
            Camera = camera;
            this.context = context;
            Property = new CameraProperties(this, camera.MaxZoom);
        }

        public CameraProperties Property { get; private set; }

        internal bool IsClosed { get; private set; }

        public PSPreviewState PreviewState
        {
            get { return previewState; }
            set
            {
                lock (sync)
                {
                    if (value == previewState || IsClosed) { return; }
                    previewState = value;
                    if (value == PSPreviewState.PS_PREVIEW_ON)
                    {
                        previewTimer = new Timer(state => NextFrame(), null, 0, 1000 / FramesPerSecond);
                    }
                    else
                    {
                        StopPreview();
                    }
                }
            }
        }

        public Image GetPreviewFrame()
        {
            if (previewState != PSPreviewState.PS_PREVIEW_ON) { throw new PSException("Preview is disabled"); }
            return Draw(640, 480, "Frame " + frameCount);
        }

        /// <summary>Meters again and, unless focus is manual, focuses on the scene at the current zoom.</summary>
        public void UpdateAEAF()
        {
            meteringCount++;
            if (Property.IsManualFocus) { return; }
            int sceneFocus = SceneDistance(Property.Zoom);
            if (Property.Focus != sceneFocus)
            {
                Property.Focus = sceneFocus;
            }
        }

        public void Shoot()
        {
            byte[] photo;
            using (var image = Draw(1280, 960, "Photo"))
            using (var stream = new MemoryStream())
            {
                image.Save(stream, ImageFormat.Jpeg);
                photo = stream.ToArray();
            }
            int id;
            lock (sync)
            {
                id = ++lastFileId;
                files[id] = photo;
            }
            var info = new PSFileInfo { id = id, name = string.Format("IMG_{0:0000}.JPG", id), size = photo.Length };
            Raise(() => { var handler = ShootCompleted; if (handler != null) handler(info); });
        }

        public void DownloadFileTo(int fileId, string path, bool overwrite)
        {
            byte[] photo;
            lock (sync)
            {
                if (!files.TryGetValue(fileId, out photo)) { throw new PSResultException(PSResult.FileNotFound); }
            }
            if (!overwrite && File.Exists(path)) { throw new PSResultException(PSResult.FileExists); }
            File.WriteAllBytes(path, photo);
            Raise(() => { var handler = DownloadCompleted; if (handler != null) handler(fileId, path); });
        }

        public void Close()
        {
            lock (sync)
            {
                IsClosed = true;
                StopPreview();
            }
        }

        /// <summary>The camera left the list while this session was open.</summary>
        internal void Lost()
        {
            Raise(() => { var handler = CameraError; if (handler != null) handler(PSResult.CameraDisconnected); });
        }

        internal void RaisePropertyChanged(PSProp prop, bool listChanged)
        {
            Raise(() => { var handler = PropertyChanged; if (handler != null) handler(prop); });
            if (listChanged)
            {
                Raise(() => { var handler = PropertyListChanged; if (handler != null) handler(); });
            }
        }

        internal void RaiseZoomChanged()
        {
            Raise(() => { var handler = ZoomChanged; if (handler != null) handler(); });
            Raise(() => { var handler = ZoomCompleted; if (handler != null) handler(); });
        }

        internal void RaiseFocusChanged()
        {
            Raise(() => { var handler = FocusChanged; if (handler != null) handler(); });
        }

        /// <summary>The distance that the simulated scene is in focus at, for a zoom position.</summary>
        internal static int SceneDistance(int zoom)
        {
            return 150 + 25 * zoom;
        }

        void NextFrame()
        {
            Interlocked.Increment(ref frameCount);
            Raise(() =>
            {
                var handler = NewPreviewFrame;
                if (handler != null && previewState == PSPreviewState.PS_PREVIEW_ON) handler();
            });
        }

        void StopPreview()
        {
            previewState = PSPreviewState.PS_PREVIEW_OFF;
            if (previewTimer != null)
            {
                previewTimer.Dispose();
                previewTimer = null;
            }
        }

        /// <summary>Delivers an event unless the session has been closed by the time it arrives.</summary>
        void Raise(Action action)
        {
            if (IsClosed) { return; }
            EventThread.Post(context, () => { if (!IsClosed) action(); });
        }

        /// <summary>Draws the simulated scene as the camera sees it now.</summary>
        Bitmap Draw(int width, int height, string caption)
        {
            int zoom = Property.Zoom;
            int focus = Property.Focus;
            var bitmap = new Bitmap(width, height);
            using (var g = Graphics.FromImage(bitmap))
            using (var font = new Font(FontFamily.GenericSansSerif, height / 24f))
            {
                g.Clear(Color.SkyBlue);
                g.FillRectangle(Brushes.ForestGreen, 0, height * 2 / 3, width, height / 3);
                // The subject grows with the zoom and is sharp only when focused at its distance.
                float size = height / 4f * (1 + zoom / (float)Math.Max(1, Camera.MaxZoom) * 2);
                var subject = new RectangleF((width - size) / 2, (height - size) / 2, size, size);
                using (var brush = new SolidBrush(focus == SceneDistance(zoom) ? Color.OrangeRed : Color.FromArgb(128, Color.OrangeRed)))
                {
                    g.FillEllipse(brush, subject);
                }
                string text = string.Format("{0}\nZoom {1}/{2}\nFocus {3}\n{4}, AE/AF {5}",
                    Camera.Info.name, zoom, Camera.MaxZoom, focus == -1 ? "Inf" : focus.ToString(), caption, meteringCount);
                g.DrawString(text, font, Brushes.Black, 8, 8);
            }
            return bitmap;
        }
    }

    /// <summary>The camera's state within a session: zoom, focus and the list of properties.</summary>
    public class CameraProperties
    {
        readonly Session session;
        readonly Property whiteBalance, exposureMode, shutterSpeed, focusMode, batteryLevel;
        int zoom;
        int focus = -1;

        internal CameraProperties(Session session, int maxZoom)
        {
            this.session = session;
            MaxZoom = maxZoom;
            whiteBalance = new Property(this, PSProp.WhiteBalance, "White balance", true, "Auto", "Daylight", "Cloudy", "Tungsten");
            exposureMode = new Property(this, PSProp.ExposureMode, "Exposure mode", true, "Auto", "Manual");
            shutterSpeed = new Property(this, PSProp.ShutterSpeed, "Shutter speed", true, "1/60", "1/125", "1/250", "1/500");
            focusMode = new Property(this, PSProp.FocusMode, "Manual focus", true, "Off", "On");
            batteryLevel = new Property(this, PSProp.BatteryLevel, "Battery level", false, "Full", "Half", "Low");
        }

        public int MaxZoom { get; private set; }

        public int Zoom
        {
            get { return zoom; }
            set
            {
                zoom = Math.Max(0, Math.Min(MaxZoom, value));
                session.RaiseZoomChanged();
            }
        }

        /// <summary>The focus distance; -1 is infinity.</summary>
        public int Focus
        {
            get { return focus; }
            set
            {
                focus = value;
                session.RaiseFocusChanged();
            }
        }

        /// <summary>The properties the camera offers now; the shutter speed only in manual exposure.</summary>
        public List<Property> AvailableProperty
        {
            get
            {
                var list = new List<Property> { whiteBalance, exposureMode };
                if (exposureMode.Value.Name == "Manual") { list.Add(shutterSpeed); }
                list.Add(focusMode);
                list.Add(batteryLevel);
                return list;
            }
        }

        internal bool IsManualFocus
        {
            get { return focusMode.Value.Name == "On"; }
        }

        internal void OnValueChanged(Property property)
        {
            session.RaisePropertyChanged(property.Prop, property == exposureMode);
        }
    }

    public class Property
    {
        readonly CameraProperties owner;
        readonly string name;
        readonly List<ProperyValue> values = new List<ProperyValue>();
        int index;

        internal Property(CameraProperties owner, PSProp prop, string name, bool isRW, params string[] valueNames)
        {
            this.owner = owner;
            this.name = name;
            Prop = prop;
            this.isRW = isRW;
            foreach (var valueName in valueNames)
            {
                values.Add(new ProperyValue(valueName));
            }
        }

        public PSProp Prop { get; private set; }

        public bool isRW { get; private set; }

        public List<ProperyValue> AvailableValues
        {
            get { return new List<ProperyValue>(values); }
        }

        /// <summary>The current value, one of the instances in AvailableValues.</summary>
        public ProperyValue Value
        {
            get { return values[index]; }
            set
            {
                if (!isRW) { throw new PSResultException(PSResult.ReadOnlyProperty); }
                int newIndex = values.IndexOf(value);
                if (newIndex < 0) { throw new PSResultException(PSResult.InvalidValue); }
                if (newIndex == index) { return; }
                index = newIndex;
                owner.OnValueChanged(this);
            }
        }

        public override string ToString()
        {
            return name;
        }
    }

    public class ProperyValue
    {
        internal ProperyValue(string name)
        {
            Name = name;
        }

        public string Name { get; private set; }

        public override string ToString()
        {
            return Name;
        }
    }
}
