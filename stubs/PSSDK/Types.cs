// Stand-in for the camera SDK (namespace PSSDK), which can't be had here: the enums, the camera
// and file descriptions and the exceptions that the program uses, for the simulated cameras of
// CameraManager.cs and Session.cs. Not the maker's code.
using System;

namespace PSSDK
{
    public enum PSResult
    {
        OK = 0,
        PSM_RUNNING,
        AlreadyRunning = PSM_RUNNING,
        InitializationFailed,
        CameraInitializationFailed,
        CameraNotFound,
        CameraDisconnected,
        PreviewDisabled,
        FileNotFound,
        FileExists,
        InvalidValue,
        ReadOnlyProperty,
    }

    public enum PSCameraConnectionState
    {
        Connected,
        Disconnected,
    }

    public enum PSPreviewState
    {
        PS_PREVIEW_OFF,
        PS_PREVIEW_ON,
        Disabled = PS_PREVIEW_OFF,
        Enabled = PS_PREVIEW_ON,
    }

    public enum PSProp
    {
        WhiteBalance,
        ExposureMode,
        ShutterSpeed,
        FocusMode,
        PS_PROP_FOCUS = FocusMode,
        BatteryLevel,
    }

    public class PSCameraInfo
    {
        public int id;
        public string name;
        public string psmVersion;
        public string systemId;
        public string serialNumber;
    }

    public class PSFileInfo
    {
        public int id;
        public string name;
        public long size;
    }

    public class PSException : Exception
    {
        public PSException(string message) : base(message) { }
    }

    public class PSResultException : PSException
    {
        public PSResultException(PSResult result) : base("PS SDK error: " + result)
        {
            Result = result;
        }

        public PSResult Result { get; private set; }
    }
}
