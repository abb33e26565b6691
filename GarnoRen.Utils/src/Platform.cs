using Microsoft.WindowsCE.Forms;

namespace GarnoRen.Utils {
    public static class Platform {
        /// <summary>
        /// "Smartphone" on a device without a touch screen, otherwise "PocketPC".
        /// </summary>
        public static string GetDeviceType() {
            return SystemSettings.Platform == WinCEPlatform.Smartphone ? "Smartphone" : "PocketPC";
        }

        /// <summary>
        /// The adaptation kit update version, from HKLM\System\Versions "Aku"; empty when it is
        /// not there.
        /// </summary>
        public static string GetAKUVersion() {
            string aku = "";
            if (Registry.GetStringValue(Registry.HKLM, @"\System\Versions", "Aku", ref aku) != 0)
                return "";
            // The registry read returns the string with its terminating NUL.
            return aku.Substring(0, aku.IndexOf('\0'));
        }
    }
}
