using Torlara.Device;
using Torlara.Glossary;
using UnityEngine;

namespace Torlara
{
    /// <summary>
    /// The SDK's single instance behind TorlaraSDK: Create reads the device once and asks for every
    /// permission the SDK needs that the device does not hold yet.
    /// </summary>
    public class TorlaraHelper
    {
        private static TorlaraHelper sInstance;

        public static TorlaraHelper Instance
        {
            get
            {
                if (sInstance == null)
                    sInstance = new TorlaraHelper();
                return sInstance;
            }
        }

        /// <summary>
        /// Binds the device information and loads it, then checks the required permissions and
        /// requests those missing; a permission still refused is logged.
        /// </summary>
        public void Create(string gameId, int mode)
        {
            Debug.Log("Torlara: game " + gameId + ", mode " + mode);

            DeviceInfoBase.Create();
            DeviceInfoBase.binding.Setup();

            foreach (string permission in PermissionGlossary.GetRequiredPermissions())
            {
                if (DeviceInfoBase.binding.HasPermission(permission).IsFalse() && DeviceInfoBase.binding.RequestPermission(permission).IsFalse())
                    Debug.LogWarning("Torlara: " + permission + " was not granted");
            }
        }

        public void QuitGame()
        {
            Application.Quit();
        }
    }
}
