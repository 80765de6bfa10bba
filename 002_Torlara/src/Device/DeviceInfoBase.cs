/*
 * Defines the template for gathering device information on a platform. Setup runs Init first and
 * then one loader per field in a fixed order, each filling the matching protected internal field.
 * Create stores a single shared instance in binding but does not call Setup, so the fields stay
 * unset until Setup is called on that instance.
 */
using UnityEngine;

namespace Torlara.Device
{
    /// <summary>
    /// This abstract class is the template for obtaining device information
    /// from platform level code. Any platform implemented must inherit from
    /// this class.
    /// </summary>

    internal abstract class DeviceInfoBase
    {

        protected internal string[] flake;
        protected internal string platformVersion;
        protected internal string[] hardwareInfo;
        protected internal string language;
        protected internal string networkType;
        protected internal Vector2 location;
        protected internal string uniqueId;

        protected internal string externalStoragePath;

        /// <summary>
        /// Shared instance assigned by Create; it remains null until Create has run.
        /// </summary>
        internal static DeviceInfoBase binding;

        internal abstract void Init();
        internal abstract void LoadFlake();
        internal abstract void LoadPlatformVersion();
        internal abstract void LoadHardwareInfo();
        internal abstract void LoadLanguage();
        internal abstract void LoadNetworkType();
        internal abstract void LoadLocation();
        internal abstract void LoadUniqueID();

        internal abstract void LoadExternalStoragePath();

        internal abstract bool HasPermission(string permission);
        internal abstract bool RequestPermission(string permission);

        /// <summary>
        /// Init runs before every loader, so a platform can prepare its native access there and the
        /// loaders can depend on it.
        /// </summary>
        internal void Setup()
        {
            Init();
            LoadFlake();
            LoadPlatformVersion();
            LoadHardwareInfo();
            LoadLanguage();
            LoadNetworkType();
            LoadLocation();
            LoadUniqueID();
            LoadExternalStoragePath();
        }


        internal static void Create()
        {
            // This is to obtain DeviceInfo as a singleton
            binding = GetInstance();
        }

        internal static DeviceInfoBase GetInstance()
        {
            // Always returns the Android implementation, whatever platform the build targets.
            return new AndroidDeviceInfo();
        }

    }
}
