// Stand-in for the camera SDK's CameraManager, which can't be had here. The cameras are simulated:
// they are read from a text file, one camera a line "system id;name;serial number;max zoom", named
// by the environment variable PSSDK_CAMERAS (by default cameras.txt beside PSSDK.dll). The file is
// watched while the program runs: a line added connects a camera, a line removed disconnects it.
// Only one process at a time may use one camera list; a lock file beside it holds the owner's id.
using System;
using System.Collections.Generic;
using System.Diagnostics;
using System.IO;
using System.Linq;
using System.Threading;

namespace PSSDK
{
    public class CameraManager
    {
        public delegate void CameraListChangedHandle(PSCameraInfo cameraInfo, PSCameraConnectionState state);
        public delegate void CameraInitializationErrorHandle(PSResult res, string camSystemId);

        public event CameraListChangedHandle CameraListChanged;
        public event CameraInitializationErrorHandle CameraInitializationError;

        readonly CameraBus bus;
        internal readonly SynchronizationContext Context;

        public CameraManager()
        {
            // Events go to the context of the creating thread (the window's), else to one own thread.
            Context = SynchronizationContext.Current ?? EventThread.Context;
            bus = CameraBus.For(CameraBus.ListPath());
            bus.Attach(this);
        }

        public List<PSCameraInfo> CameraList
        {
            get { return bus.Cameras(); }
        }

        public Session OpenSession(int cameraId)
        {
            return bus.OpenSession(cameraId, Context);
        }

        internal void Post(Action action)
        {
            EventThread.Post(Context, action);
        }

        internal void RaiseCameraListChanged(PSCameraInfo info, PSCameraConnectionState state)
        {
            Post(() => { var handler = CameraListChanged; if (handler != null) handler(info, state); });
        }

        internal void RaiseCameraInitializationError(string systemId)
        {
            Post(() =>
            {
                var handler = CameraInitializationError;
                if (handler != null) handler(PSResult.CameraInitializationFailed, systemId);
            });
        }
    }

    /// <summary>The simulated cameras of one camera list file, shared by all CameraManagers of the process.</summary>
    internal class CameraBus
    {
        const string PsmVersion = "1.0";
        static readonly Dictionary<string, CameraBus> buses = new Dictionary<string, CameraBus>();

        readonly string path;
        readonly List<CameraManager> managers = new List<CameraManager>();
        readonly List<SimCamera> cameras = new List<SimCamera>();
        readonly List<string> badLines = new List<string>();
        readonly List<Session> sessions = new List<Session>();
        readonly Timer watcher;
        int lastId;

        public static string ListPath()
        {
            string path = Environment.GetEnvironmentVariable("PSSDK_CAMERAS");
            if (string.IsNullOrEmpty(path))
            {
                path = Path.Combine(Path.GetDirectoryName(typeof(CameraBus).Assembly.Location), "cameras.txt");
            }
            return Path.GetFullPath(path);
        }

        public static CameraBus For(string path)
        {
            lock (buses)
            {
                CameraBus bus;
                if (!buses.TryGetValue(path, out bus))
                {
                    AcquireLock(path + ".lock");
                    bus = new CameraBus(path);
                    buses.Add(path, bus);
                }
                return bus;
            }
        }

        CameraBus(string path)
        {
            this.path = path;
            Refresh();
            watcher = new Timer(state => Refresh(), null, 250, 250);
        }

        public void Attach(CameraManager manager)
        {
            lock (this)
            {
                managers.Add(manager);
                foreach (var camera in cameras)
                {
                    manager.RaiseCameraListChanged(camera.Info, PSCameraConnectionState.Connected);
                }
                foreach (var line in badLines)
                {
                    manager.RaiseCameraInitializationError(SystemIdOf(line));
                }
            }
        }

        public List<PSCameraInfo> Cameras()
        {
            lock (this)
            {
                return cameras.Select(c => c.Info).ToList();
            }
        }

        public Session OpenSession(int cameraId, SynchronizationContext context)
        {
            lock (this)
            {
                var camera = cameras.FirstOrDefault(c => c.Info.id == cameraId);
                if (camera == null) { throw new PSResultException(PSResult.CameraNotFound); }
                var session = new Session(camera, context);
                sessions.RemoveAll(s => s.IsClosed);
                sessions.Add(session);
                return session;
            }
        }

        /// <summary>Reads the list again and reports the cameras that came and went.</summary>
        void Refresh()
        {
            string[] lines;
            try
            {
                lines = File.Exists(path) ? File.ReadAllLines(path) : new string[0];
            }
            catch (IOException)
            {
                return; // being written: read it at the next tick
            }
            lock (this)
            {
                var seen = new List<SimCamera>();
                var bad = new List<string>();
                foreach (var raw in lines)
                {
                    string line = raw.Trim();
                    if (line.Length == 0 || line.StartsWith("#")) { continue; }
                    string[] fields = line.Split(';').Select(f => f.Trim()).ToArray();
                    int maxZoom;
                    if (fields.Length != 4 || fields[0].Length == 0 || !int.TryParse(fields[3], out maxZoom) || maxZoom < 0)
                    {
                        bad.Add(line);
                        continue;
                    }
                    var camera = cameras.FirstOrDefault(c => c.Info.systemId == fields[0]);
                    if (camera == null)
                    {
                        camera = new SimCamera(new PSCameraInfo
                        {
                            id = ++lastId,
                            name = fields[1],
                            psmVersion = PsmVersion,
                            systemId = fields[0],
                            serialNumber = fields[2],
                        }, maxZoom);
                        cameras.Add(camera);
                        foreach (var manager in managers)
                        {
                            manager.RaiseCameraListChanged(camera.Info, PSCameraConnectionState.Connected);
                        }
                    }
                    seen.Add(camera);
                }
                foreach (var camera in cameras.Except(seen).ToList())
                {
                    cameras.Remove(camera);
                    foreach (var manager in managers)
                    {
                        manager.RaiseCameraListChanged(camera.Info, PSCameraConnectionState.Disconnected);
                    }
                    foreach (var session in sessions.Where(s => s.Camera == camera).ToList())
                    {
                        sessions.Remove(session);
                        session.Lost();
                    }
                }
                foreach (var line in bad.Except(badLines))
                {
                    foreach (var manager in managers)
                    {
                        manager.RaiseCameraInitializationError(SystemIdOf(line));
                    }
                }
                badLines.Clear();
                badLines.AddRange(bad);
            }
        }

        static string SystemIdOf(string line)
        {
            return line.Split(';')[0].Trim();
        }

        /// <summary>
        /// Takes the lock file for this process, or throws PSM_RUNNING while another live process
        /// holds it, and InitializationFailed where the lock file's folder doesn't exist. Mono
        /// enforces neither FileShare nor named mutexes across processes, hence the file.
        /// </summary>
        static void AcquireLock(string lockPath)
        {
            int self = Process.GetCurrentProcess().Id;
            for (int attempt = 0; attempt < 3; attempt++)
            {
                try
                {
                    using (var writer = new StreamWriter(new FileStream(lockPath, FileMode.CreateNew, FileAccess.Write)))
                    {
                        writer.Write(self);
                    }
                    AppDomain.CurrentDomain.ProcessExit += (sender, e) =>
                    {
                        if (OwnerOf(lockPath) == self) { File.Delete(lockPath); }
                    };
                    return;
                }
                catch (DirectoryNotFoundException)
                {
                    throw new PSResultException(PSResult.InitializationFailed); // the camera list's folder is missing
                }
                catch (IOException) when (File.Exists(lockPath))
                {
                    int owner = OwnerOf(lockPath);
                    if (owner != self && IsAlive(owner))
                    {
                        throw new PSResultException(PSResult.PSM_RUNNING);
                    }
                    File.Delete(lockPath); // left by a process that has ended
                }
            }
            throw new PSResultException(PSResult.PSM_RUNNING);
        }

        static int OwnerOf(string lockPath)
        {
            int owner;
            try
            {
                return int.TryParse(File.ReadAllText(lockPath).Trim(), out owner) ? owner : 0;
            }
            catch (IOException)
            {
                return 0;
            }
        }

        static bool IsAlive(int processId)
        {
            if (processId <= 0) { return false; }
            try
            {
                using (var process = Process.GetProcessById(processId))
                {
                    return !process.HasExited;
                }
            }
            catch (ArgumentException)
            {
                return false;
            }
            catch (InvalidOperationException)
            {
                return false;
            }
        }
    }

    internal class SimCamera
    {
        public readonly PSCameraInfo Info;
        public readonly int MaxZoom;

        public SimCamera(PSCameraInfo info, int maxZoom)
        {
            Info = info;
            MaxZoom = maxZoom;
        }
    }

    /// <summary>Delivers events to a context, or in order on one own thread where there is none.</summary>
    internal static class EventThread
    {
        static readonly Queue<Action> queue = new Queue<Action>();
        static SynchronizationContext context;

        public static SynchronizationContext Context
        {
            get
            {
                lock (queue)
                {
                    if (context == null)
                    {
                        context = new OwnThreadContext();
                        new Thread(Loop) { IsBackground = true, Name = "PSSDK events" }.Start();
                    }
                    return context;
                }
            }
        }

        public static void Post(SynchronizationContext target, Action action)
        {
            try
            {
                target.Post(state => action(), null);
            }
            catch (InvalidOperationException) { } // the window's loop has ended: nobody listens
        }

        static void Loop()
        {
            while (true)
            {
                Action action;
                lock (queue)
                {
                    while (queue.Count == 0) { Monitor.Wait(queue); }
                    action = queue.Dequeue();
                }
                action();
            }
        }

        class OwnThreadContext : SynchronizationContext
        {
            public override void Post(SendOrPostCallback d, object state)
            {
                lock (queue)
                {
                    queue.Enqueue(() => d(state));
                    Monitor.Pulse(queue);
                }
            }
        }
    }
}
