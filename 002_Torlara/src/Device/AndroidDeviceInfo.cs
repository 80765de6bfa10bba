// SKELETON: signatures only; issue 8 writes the behaviour.
namespace Torlara.Device
{
    internal class AndroidDeviceInfo : DeviceInfoBase
    {
        internal override void Init() { }
        internal override void LoadFlake() { }
        internal override void LoadPlatformVersion() { }
        internal override void LoadHardwareInfo() { }
        internal override void LoadLanguage() { }
        internal override void LoadNetworkType() { }
        internal override void LoadLocation() { }
        internal override void LoadUniqueID() { }
        internal override void LoadExternalStoragePath() { }
        internal override bool HasPermission(string permission) { return false; }
        internal override bool RequestPermission(string permission) { return false; }
    }
}
