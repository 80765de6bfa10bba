using UnityEngine;
using UnityEngine.Android;

namespace Torlara.Device
{
    /// <summary>
    /// Reads the device information on Android through the engine.
    /// </summary>
    internal class AndroidDeviceInfo : DeviceInfoBase
    {
        /// <summary>
        /// Starts the location service, so LoadLocation can read a fix once it is running.
        /// </summary>
        internal override void Init()
        {
            Input.location.Start();
        }

        /// <summary>
        /// The app as the device knows it: package name, version and platform.
        /// </summary>
        internal override void LoadFlake()
        {
            flake = new string[] { Application.bundleIdentifier, Application.version, Application.platform.ToString() };
        }

        internal override void LoadPlatformVersion()
        {
            platformVersion = SystemInfo.operatingSystem;
        }

        /// <summary>
        /// Processor count, then system and graphics memory in megabytes.
        /// </summary>
        internal override void LoadHardwareInfo()
        {
            hardwareInfo = new string[] { SystemInfo.processorCount.ToString(), SystemInfo.systemMemorySize.ToString(), SystemInfo.graphicsMemorySize.ToString() };
        }

        internal override void LoadLanguage()
        {
            language = Application.systemLanguage.ToString();
        }

        internal override void LoadNetworkType()
        {
            networkType = Application.internetReachability.ToString();
        }

        /// <summary>
        /// Latitude and longitude of the last fix; left at zero while the location service is not running.
        /// </summary>
        internal override void LoadLocation()
        {
            if (Input.location.status == LocationServiceStatus.Running)
                location = new Vector2(Input.location.lastData.latitude, Input.location.lastData.longitude);
        }

        internal override void LoadUniqueID()
        {
            uniqueId = SystemInfo.deviceUniqueIdentifier;
        }

        internal override void LoadExternalStoragePath()
        {
            externalStoragePath = Application.persistentDataPath;
        }

        internal override bool HasPermission(string permission)
        {
            return Permission.HasUserAuthorizedPermission(permission);
        }

        /// <summary>
        /// Asks the user for the permission and tells whether it is held now.
        /// </summary>
        internal override bool RequestPermission(string permission)
        {
            Permission.RequestUserPermission(permission);
            return Permission.HasUserAuthorizedPermission(permission);
        }
    }
}
