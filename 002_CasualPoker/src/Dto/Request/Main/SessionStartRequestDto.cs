/*
 * Collects device and app details for the StartSession request. The constructor fills the OS name,
 * OS version, device id, model, the device description, a fixed app version string and the
 * install-tracking values. deviceLang, deviceNotify and appsflyerUid are left unset here, so they
 * stay null unless a caller assigns them before sending.
 */
using System.Text;
using static CasualPoker.Model.CommandType;
using UnityEngine;
using NorleTia;

namespace CasualPoker.Dto.Request.Main
{
    public class SessionStartRequestDto : BaseRequestDto
    {
        public string os;
        public string deviceId;
        public string osVersion;
        public string deviceLang;
        public string deviceModel;
        public string deviceNotify;
        public string deviceParams;
        public string appVersion;
        public string appsflyerId;
        public string appsflyerUid;
        public string installReferrer;

        public SessionStartRequestDto() : base(EServerCommand.StartSession)
        {
            // The OS name is a fixed literal, not read from the device.
            os = "android";
            osVersion = SystemInfo.operatingSystem;
            deviceId = DeviceId.id;
            deviceModel = SystemInfo.deviceModel;
            deviceParams = GetDeviceParams();
            appVersion = "3.4.10";

            SetNativeData();
        }

        /// <summary>
        /// Calls into a native Android class through AndroidJavaObject to read the install
        /// referrer, and also reads the tracking id. The constructor calls it, so building this DTO
        /// depends on those native calls succeeding.
        /// </summary>
        public void SetNativeData()
        {
            appsflyerId = AppsFlyer.getAppsFlyerId();
            AndroidJavaObject receiver = new AndroidJavaObject("com.ixvevik.unity.InstallReceiver");
            installReferrer = receiver.CallStatic<string>("getInstallReferrer");
        }

        /// <summary>
        /// Builds one "name value" line per setting, with a newline after each entry except the
        /// last. Numbers use their default text form, and booleans appear as True or False.
        /// npotSupport is reduced to one boolean, true when any non-power-of-two texture support
        /// exists.
        /// </summary>
        private string GetDeviceParams()
        {
            StringBuilder sb = new StringBuilder();

            sb.Append("deviceModel ");
            sb.Append(SystemInfo.deviceModel);
            sb.AppendLine();

            sb.Append("deviceName ");
            sb.Append(SystemInfo.deviceName);
            sb.AppendLine();

            sb.Append("deviceType ");
            sb.Append(SystemInfo.deviceType);
            sb.AppendLine();

            sb.Append("graphicsDeviceName ");
            sb.Append(SystemInfo.graphicsDeviceName);
            sb.AppendLine();

            sb.Append("graphicsDeviceVendor ");
            sb.Append(SystemInfo.graphicsDeviceVendor);
            sb.AppendLine();

            sb.Append("graphicsDeviceVersion ");
            sb.Append(SystemInfo.graphicsDeviceVersion);
            sb.AppendLine();

            sb.Append("graphicsMemorySize ");
            sb.Append(SystemInfo.graphicsMemorySize);
            sb.AppendLine();

            sb.Append("operatingSystem ");
            sb.Append(SystemInfo.operatingSystem);
            sb.AppendLine();

            sb.Append("platform ");
            sb.Append(Application.platform.ToString());
            sb.AppendLine();

            sb.Append("unityVersion ");
            sb.Append(Application.unityVersion);
            sb.AppendLine();

            sb.Append("graphicsShaderLevel ");
            sb.Append(SystemInfo.graphicsShaderLevel);
            sb.AppendLine();

            sb.Append("maxTextureSize ");
            sb.Append(SystemInfo.maxTextureSize);
            sb.AppendLine();

            sb.Append("npotSupport ");
            sb.Append(SystemInfo.npotSupport != NPOTSupport.None);
            sb.AppendLine();

            sb.Append("processorCount ");
            sb.Append(SystemInfo.processorCount);
            sb.AppendLine();

            sb.Append("processorType ");
            sb.Append(SystemInfo.processorType);
            sb.AppendLine();

            sb.Append("supportedRenderTargetCount ");
            sb.Append(SystemInfo.supportedRenderTargetCount);
            sb.AppendLine();

            sb.Append("supports3DTextures ");
            sb.Append(SystemInfo.supports3DTextures);
            sb.AppendLine();

            sb.Append("systemMemorySize ");
            sb.Append(SystemInfo.systemMemorySize);
            sb.AppendLine();

            sb.Append("InternetReachability ");
            sb.Append(Application.internetReachability);

            return sb.ToString();
        }
    }
}
