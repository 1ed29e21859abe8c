/*
 * Drives the camera-control window of each of the two programs through xUnit theories, one job per
 * test, against simulated cameras listed in a text file. Run builds a ProgramWindow for the
 * program with the given camera lines, or Compact and Superzoom by default, hands it to the test
 * and disposes it afterwards. Tests act through the window's controls and the open Session.
 * Because camera events arrive asynchronously, they then wait for log lines or control states
 * before asserting. The last two tests start the program on their own to check that it reports an
 * SDK start failure and closes.
 */
using System;
using System.Collections.Generic;
using System.Diagnostics;
using System.IO;
using System.Linq;
using System.Reflection;
using System.Windows.Forms;
using Xunit;

namespace Sample.Tests
{
    /// <summary>Each job of the camera-control window, run for both programs.</summary>
    public class MainFormTests
    {
        /// <summary>
        /// Each theory fed by this runs once per program name, so both programs must pass the same
        /// assertions.
        /// </summary>
        public static IEnumerable<object[]> Programs
        {
            get { return new[] { new object[] { "Sample" }, new object[] { "PSSDK_Sample" } }; }
        }

        static void Run(string program, Action<ProgramWindow> test, params string[] cameras)
        {
            ProgramWindow.OnUiThread(() =>
            {
                // An empty cameras argument falls back to the two default camera lines; the using
                // block disposes the window even when an assertion throws.
                using (var window = new ProgramWindow(program, cameras.Length > 0 ? cameras : new[] { ProgramWindow.Compact, ProgramWindow.Superzoom }))
                {
                    test(window);
                }
            });
        }

        [Theory, MemberData(nameof(Programs))]
        public void Start_logs_the_listed_cameras_and_the_unreadable_lines(string program)
        {
            // The middle line has no numeric max zoom, so it is unreadable. Waiting for both the
            // error and the last camera makes sure all three lines are logged before asserting.
            Run(program, w =>
            {
                w.WaitForLog("CameraInitializationError");
                w.WaitForLog("Superzoom");
                // Compact, the first good line, is expected to get id 1; the exact text, with CR
                // LF line ends and four-space indents, pins the log format.
                Assert.Contains("CameraListChanged event: Connected\r\n    Id: 1\r\n    Name: Compact\r\n    PSM Version: 1.0\r\n    System Id: sim-1\r\n    Serial Number: SN1\r\n", w.Log);
                Assert.Contains("Name: Superzoom\r\n    PSM Version: 1.0\r\n    System Id: sim-2\r\n    Serial Number: SN2\r\n", w.Log);
                Assert.Contains("CameraInitializationError event:\r\n   System id: sim-bad\r\n   Error: CameraInitializationFailed\r\n", w.Log);
                // Cameras exist but no session is open, so opening must be possible and shooting
                // not.
                Assert.True(w.Get<Button>("btnOpenSession").Enabled);
                Assert.False(w.Get<Button>("btnShoot").Enabled);
            }, ProgramWindow.Compact, "sim-bad;Broken;SN9;not a zoom", ProgramWindow.Superzoom);
        }

        [Theory, MemberData(nameof(Programs))]
        public void The_log_keeps_the_newest_100_messages(string program)
        {
            // 105 cameras give 105 Connected messages; keeping the newest 100 drops those for ids
            // 1 to 5, so the log must begin with id 6.
            var cameras = Enumerable.Range(1, 105).Select(i => string.Format("sim-{0};Camera {0};SN{0};8", i)).ToArray();
            Run(program, w =>
            {
                w.WaitForLog("Camera 105");
                Assert.StartsWith("CameraListChanged event: Connected\r\n    Id: 6\r\n", w.Log);
                // Splitting on the event name yields one more piece than there are occurrences,
                // hence the minus one.
                Assert.Equal(100, w.Log.Split(new[] { "CameraListChanged" }, StringSplitOptions.None).Length - 1);
            }, cameras);
        }

        /// <summary>
        /// Each case pairs a camera's list position with the max zoom and zoom-bar tick frequency
        /// expected for it: position 0 (Compact) 8 and 1, position 1 (Superzoom) 35 and 3.
        /// </summary>
        [Theory]
        [InlineData("Sample", 0, 8, 1)]
        [InlineData("Sample", 1, 35, 3)]
        [InlineData("PSSDK_Sample", 0, 8, 1)]
        [InlineData("PSSDK_Sample", 1, 35, 3)]
        public void Open_session_shows_the_chosen_cameras_properties_and_zoom(string program, int camera, int maxZoom, int tickFrequency)
        {
            Run(program, w =>
            {
                // A selection of -1 is expected to open nothing and leave the Open session button
                // enabled.
                w.OpenSession(-1);
                Assert.Null(w.Session);
                Assert.True(w.Get<Button>("btnOpenSession").Enabled);

                w.OpenSession(camera);
                Assert.Equal(maxZoom, w.Session.Property.MaxZoom);
                Assert.False(w.Get<Button>("btnOpenSession").Enabled);
                foreach (var button in new[] { "btnUpdateAeAf", "btnEnablePreview", "btnShoot" })
                {
                    Assert.True(w.Get<Button>(button).Enabled, button);
                }
                var names = w.Get<ComboBox>("cbPropName");
                // The name combo must list AvailableProperty in order by display name, with the
                // first selected and its current value shown.
                Assert.Equal(w.Session.Property.AvailableProperty.Select(p => p.ToString()), names.Items.Cast<object>().Select(i => i.ToString()));
                Assert.Equal(0, names.SelectedIndex);
                Assert.Equal(w.Session.Property.AvailableProperty[0].Value.Name, w.Get<ComboBox>("cbPropVal").Text);
                var zoom = w.Get<TrackBar>("tbZoom");
                Assert.Equal(maxZoom, zoom.Maximum);
                Assert.Equal(tickFrequency, zoom.TickFrequency);
                Assert.Equal(w.Session.Property.Zoom, zoom.Value);
            });
        }

        [Theory, MemberData(nameof(Programs))]
        public void Update_AeAf_refocuses_and_the_focus_box_follows(string program)
        {
            Run(program, w =>
            {
                w.OpenSession(1);
                // Zoom is set on the session, not through the window, so the wait checks that the
                // track bar follows a change made elsewhere.
                w.Session.Property.Zoom = 4;
                ProgramWindow.WaitFor(() => w.Get<TrackBar>("tbZoom").Value == 4, "the zoom");
                int before = w.Session.Property.Focus;
                w.Click("btnUpdateAeAf");
                w.WaitForLog("FocusChanged event");
                // With the simulated session, focus starts at -1, and auto-focus at zoom 4 sets it
                // to 150 + 25 * 4 = 250, so it must differ.
                Assert.NotEqual(before, w.Session.Property.Focus);
                Assert.Equal(w.Session.Property.Focus.ToString(), w.Get<TextBox>("tbFocus").Text);
            });
        }

        [Theory, MemberData(nameof(Programs))]
        public void Preview_shows_frames_until_disabled(string program)
        {
            Run(program, w =>
            {
                w.OpenSession(0);
                var preview = w.Get<PictureBox>("pbPreview");
                w.Click("btnEnablePreview");
                ProgramWindow.WaitFor(() => preview.Image != null, "a preview frame");
                var first = preview.Image;
                // This compares references: the wait ends when a new Image object is shown,
                // whatever its pixels.
                ProgramWindow.WaitFor(() => preview.Image != first, "the next preview frame");
                Assert.Throws<ArgumentException>(() => first.Width); // disposed once replaced
                Assert.False(w.Get<Button>("btnEnablePreview").Enabled);
                Assert.True(w.Get<Button>("btnDisablePreview").Enabled);

                w.Click("btnDisablePreview");
                // Frame events queued before the switch may still be delivered; the pause lets
                // them arrive before the cleared image is checked.
                ProgramWindow.Pump(500);
                Assert.Null(preview.Image);
                Assert.True(w.Get<Button>("btnEnablePreview").Enabled);
                Assert.False(w.Get<Button>("btnDisablePreview").Enabled);
            });
        }

        [Theory, MemberData(nameof(Programs))]
        public void Shoot_saves_the_photo_where_the_user_chooses(string program)
        {
            Run(program, w =>
            {
                w.OpenSession(0);
                string path = Path.Combine(w.Folder, "photo.jpg");
                // The handler is registered before clicking Shoot because the save dialog opens
                // from that click. The dialog is matched by the name DialogForm.
                ProgramWindow.Answer("DialogForm", save =>
                {
                    var all = new List<Control>();
                    Action<Control> walk = null;
                    // The file-name box and Save button may sit below other controls, so all
                    // descendants are gathered; walk is declared first so the lambda can call
                    // itself.
                    walk = c => { foreach (Control child in c.Controls) { all.Add(child); walk(child); } };
                    walk(save);
                    // The proposed name IMG_0001.JPG matches the first shot's file name; replacing
                    // it with a full path saves into the test folder.
                    all.OfType<ComboBox>().Single(c => c.Text == "IMG_0001.JPG").Text = path;
                    all.OfType<Button>().Single(b => b.Text == "Save").PerformClick();
                });
                w.Click("btnShoot");
                w.WaitForLog("DownloadCompleted event:\r\n    Id: 1\r\n    Path: " + path + "\r\n");
                var photo = File.ReadAllBytes(path);
                // JPEG data starts with the bytes FF D8 (start of image), so this checks that a
                // JPEG was written.
                Assert.Equal(new byte[] { 0xFF, 0xD8 }, photo.Take(2));
                // The size logged when the shot completed must equal the length of the downloaded
                // file.
                Assert.Contains("ShootCompleted event:\r\n    Id: 1\r\n    Name: IMG_0001.JPG\r\n    Size: " + photo.Length + "\r\n", w.Log);
            });
        }

        [Theory, MemberData(nameof(Programs))]
        public void Properties_are_set_from_the_value_list(string program)
        {
            Run(program, w =>
            {
                w.OpenSession(0);
                var names = w.Get<ComboBox>("cbPropName");
                var values = w.Get<ComboBox>("cbPropVal");

                // The name box starts on White balance, so this value sets that property.
                w.Choose("cbPropVal", "Cloudy");
                w.WaitForLog("PropertyChanged event:\r\n   Property: WhiteBalance\r\n");
                Assert.Equal("Cloudy", w.Session.Property.AvailableProperty[0].Value.Name);

                w.Choose("cbPropName", "Battery level");
                // Battery level is read-only, so its value box is expected to be disabled.
                Assert.False(values.Enabled);

                w.Choose("cbPropName", "Exposure mode");
                Assert.True(values.Enabled);
                int count = names.Items.Count;
                // Manual exposure makes the simulated camera also offer Shutter speed, so the list
                // grows by one. After refreshing, the window must keep Exposure mode and Manual
                // selected.
                w.Choose("cbPropVal", "Manual");
                w.WaitForLog("PropertyListChanged event");
                ProgramWindow.WaitFor(() => names.Items.Count == count + 1, "the new property list");
                Assert.Equal("Exposure mode", names.SelectedItem.ToString());
                Assert.Equal("Manual", values.Text);
            });
        }

        [Theory, MemberData(nameof(Programs))]
        public void Releasing_the_zoom_bar_zooms_the_camera(string program)
        {
            Run(program, w =>
            {
                w.OpenSession(1);
                var zoom = w.Get<TrackBar>("tbZoom");
                // Setting Value only moves the bar. The protected OnMouseUp is invoked by name to
                // act as the user releasing it, after which the camera zoom must already be 20.
                zoom.Value = 20;
                ProgramWindow.Raise(zoom, "OnMouseUp", new MouseEventArgs(MouseButtons.Left, 1, 0, 0, 0));
                Assert.Equal(20, w.Session.Property.Zoom);
                // 20 lies within Superzoom's range of 0 to 35, so the simulated camera does not
                // clamp it, and the bar must still read 20 after both events.
                w.WaitForLog("ZoomChanged event\r\nZoomCompleted event\r\n");
                Assert.Equal(20, zoom.Value);
            });
        }

        [Theory, MemberData(nameof(Programs))]
        public void Manual_focus_is_set_from_the_focus_box(string program)
        {
            Run(program, w =>
            {
                w.OpenSession(0);
                var focus = w.Get<TextBox>("tbFocus");
                Assert.False(focus.Enabled);
                w.Choose("cbPropName", "Manual focus");
                w.Choose("cbPropVal", "On");
                Assert.True(focus.Enabled && w.Get<Button>("btnSetFocus").Enabled && w.Get<Button>("btnSetInfinityFocus").Enabled);

                // The focus box is expected to accept digits and reject other keys: an unhandled
                // KeyPress lets the character through, while a handled one drops it.
                var digit = new KeyPressEventArgs('7');
                ProgramWindow.Raise(focus, "OnKeyPress", digit);
                Assert.False(digit.Handled);
                var letter = new KeyPressEventArgs('x');
                ProgramWindow.Raise(focus, "OnKeyPress", letter);
                Assert.True(letter.Handled);

                focus.Text = "420";
                w.Click("btnSetFocus");
                Assert.Equal(420, w.Session.Property.Focus);
                w.WaitForLog("FocusChanged event");

                // Infinity is focus -1, shown as Inf in the box.
                w.Click("btnSetInfinityFocus");
                Assert.Equal(-1, w.Session.Property.Focus);
                Assert.Equal("Inf", focus.Text);

                // An empty box must leave the focus unchanged at -1.
                focus.Text = "";
                w.Click("btnSetFocus");
                Assert.Equal(-1, w.Session.Property.Focus);

                // Turning manual focus off is expected to disable the box and both focus buttons
                // again.
                w.Choose("cbPropVal", "Off");
                Assert.False(focus.Enabled || w.Get<Button>("btnSetFocus").Enabled || w.Get<Button>("btnSetInfinityFocus").Enabled);
            });
        }

        [Theory, MemberData(nameof(Programs))]
        public void Losing_the_camera_closes_the_session(string program)
        {
            Run(program, w =>
            {
                w.OpenSession(0);
                // Rewriting the list without Compact disconnects camera 1. The simulated bus
                // rereads the file every 250 ms and reports CameraDisconnected to the open
                // session.
                File.WriteAllLines(w.CameraList, new[] { ProgramWindow.Superzoom });
                w.WaitForLog("CameraError event: CameraDisconnected");
                Assert.Contains("CameraListChanged event: Disconnected\r\n    Id: 1\r\n", w.Log);
                // The window is expected to drop the session and return to its no-session state,
                // with an empty property list.
                Assert.Null(w.Session);
                Assert.True(w.Get<Button>("btnOpenSession").Enabled);
                Assert.False(w.Get<Button>("btnShoot").Enabled);
                Assert.Empty(w.Get<ComboBox>("cbPropName").Items);
            });
        }

        [Theory, MemberData(nameof(Programs))]
        public void The_window_closes_when_another_program_holds_the_SDK(string program)
        {
            // Another copy of Sample runs under mono on the same camera list. Once it holds the
            // lock, the program tested here must show the already-running message and close.
            string list = ProgramWindow.WriteCameraList(ProgramWindow.Compact);
            var other = new ProcessStartInfo("mono", '"' + new Uri(Assembly.Load("Sample").CodeBase).LocalPath + '"') { UseShellExecute = false };
            other.EnvironmentVariables["PSSDK_CAMERAS"] = list;
            using (var process = Process.Start(other))
            {
                try
                {
                    // Checking the lock file's content, not just its existence, makes sure the
                    // other process owns it rather than a leftover file.
                    ProgramWindow.WaitFor(() => File.Exists(list + ".lock") && File.ReadAllText(list + ".lock") == process.Id.ToString(), "the other program");
                    ProgramWindow.OnUiThread(() => Assert.Equal("PS SDK Already Running", ProgramWindow.StartAndClose(program, list)));
                }
                finally
                {
                    // Killing skips the other process's exit handler, so its lock file remains;
                    // deleting the list's folder removes it along with the list.
                    process.Kill();
                    process.WaitForExit();
                    Directory.Delete(Path.GetDirectoryName(list), true);
                }
            }
        }

        [Theory, MemberData(nameof(Programs))]
        public void The_window_shows_the_error_and_closes_when_the_SDK_cannot_start(string program)
        {
            // The list lies in a folder that is never created, so the lock file beside it cannot
            // be made. The simulated SDK then fails with InitializationFailed, and the window must
            // show that message.
            string list = Path.Combine(Path.GetTempPath(), "pssdk-test-" + Guid.NewGuid().ToString("N"), "cameras.txt");
            ProgramWindow.OnUiThread(() => Assert.Equal("PS SDK error: InitializationFailed", ProgramWindow.StartAndClose(program, list)));
        }
    }
}
