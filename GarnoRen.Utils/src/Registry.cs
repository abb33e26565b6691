using Microsoft.Win32;

namespace GarnoRen.Utils {
    public static class Registry {
        public static readonly RegistryKey HKLM = Microsoft.Win32.Registry.LocalMachine;

        // The value the device's registry read returns when the key or value does not exist.
        private const int ERROR_FILE_NOT_FOUND = 2;

        /// <summary>
        /// Reads a string value below root; key is written from the root, e.g. @"\System\Versions".
        /// Returns 0 and the value, as the device returns it: with a terminating '\0'. Returns
        /// non-zero and leaves value alone when the key or value is missing.
        /// </summary>
        public static int GetStringValue(RegistryKey root, string key, string valueName, ref string value) {
            using (RegistryKey subKey = root.OpenSubKey(key.TrimStart('\\'))) {
                if (subKey == null)
                    return ERROR_FILE_NOT_FOUND;
                string read = subKey.GetValue(valueName) as string;
                if (read == null)
                    return ERROR_FILE_NOT_FOUND;
                value = read + "\0";
                return 0;
            }
        }
    }
}
