// Stands in for the Windows CE device's Microsoft.WindowsCE.Forms.SystemSettings and
// WinCEPlatform. The desktop passes for a touch-screen device.
namespace Microsoft.WindowsCE.Forms {
    public enum WinCEPlatform {
        PocketPC,
        Smartphone
    }

    public static class SystemSettings {
        public static WinCEPlatform Platform {
            get { return WinCEPlatform.PocketPC; }
        }
    }
}
