using System;
using System.Collections.Generic;
using System.Drawing;
using System.IO;
using System.Net;
using System.Net.NetworkInformation;
using System.Security.Cryptography;
using System.Text;

namespace GarnoRen.Utils {
    public static class Utilities {
        /// <summary>
        /// The figures GlobalMemoryStatusWinCE fills, in bytes.
        /// </summary>
        public class MemoryStatus {
            public ulong ullTotalPhys;
            public ulong ullAvailPhys;
            public ulong ullTotalPageFile;
            public ulong ullAvailPageFile;
            public ulong ullTotalVirtual;
            public ulong ullAvailVirtual;
        }

        /// <summary>
        /// The program's folder, without a trailing separator, so callers append "\name".
        /// </summary>
        public static string AppPath() {
            return AppDomain.CurrentDomain.BaseDirectory.TrimEnd(Path.DirectorySeparatorChar, Path.AltDirectorySeparatorChar);
        }

        /// <summary>
        /// Decodes HTML character entities (named and numeric) and drops CR, LF and tab. Tags and
        /// runs of spaces stay as they are.
        /// </summary>
        public static string ClearText(string text) {
            return WebUtility.HtmlDecode(text).Replace("\r", "").Replace("\n", "").Replace("\t", "");
        }

        /// <summary>
        /// Returns a new font, in f's face and style, sized so that s fits layoutSize, but never
        /// smaller than minFontSize or larger than maxFontSize. extent is the size of s in that
        /// font. When the two limits are equal the font takes that size. The caller disposes the
        /// font.
        /// </summary>
        public static Font AppropriateFont(Graphics g, float minFontSize, float maxFontSize, Size layoutSize, string s, Font f, out SizeF extent) {
            if (maxFontSize <= minFontSize) {
                Font fixedFont = new Font(f.Name, maxFontSize == minFontSize ? minFontSize : f.Size, f.Style);
                extent = g.MeasureString(s, fixedFont);
                return fixedFont;
            }

            extent = g.MeasureString(s, f);

            // The smaller of the two ratios makes the text fit both ways; the ratio scales the
            // current point size.
            float hRatio = layoutSize.Height / extent.Height;
            float wRatio = layoutSize.Width / extent.Width;
            float ratio = (hRatio < wRatio) ? hRatio : wRatio;

            float newSize = f.Size * ratio;

            if (newSize < minFontSize)
                newSize = minFontSize;
            else if (newSize > maxFontSize)
                newSize = maxFontSize;

            Font fitted = new Font(f.Name, newSize, f.Style);
            // Measured again, as MeasureString does not scale exactly with the point size.
            extent = g.MeasureString(s, fitted);
            return fitted;
        }

        /// <summary>
        /// True when a network interface other than loopback is up.
        /// </summary>
        public static bool Connected() {
            foreach (NetworkInterface ni in NetworkInterface.GetAllNetworkInterfaces()) {
                if (ni.NetworkInterfaceType != NetworkInterfaceType.Loopback && ni.OperationalStatus == OperationalStatus.Up)
                    return true;
            }
            return false;
        }

        /// <summary>
        /// A stable identifier of this machine: the SHA-1 of /etc/machine-id, or of the machine
        /// name where that file does not exist, as 40 hex digits.
        /// </summary>
        public static string GetDeviceID() {
            string source = File.Exists("/etc/machine-id") ? File.ReadAllText("/etc/machine-id").Trim() : Environment.MachineName;
            using (SHA1 sha = SHA1.Create()) {
                byte[] hash = sha.ComputeHash(Encoding.UTF8.GetBytes(source));
                StringBuilder sb = new StringBuilder(hash.Length * 2);
                foreach (byte b in hash)
                    sb.Append(b.ToString("X2"));
                return sb.ToString();
            }
        }

        /// <summary>
        /// Fills status from /proc/meminfo: physical memory (MemTotal, MemAvailable), virtual
        /// memory as the system commit limit (CommitLimit, less Committed_AS), and the page file
        /// as swap (SwapTotal, SwapFree). Returns true only when all figures were found; it never
        /// throws, as it runs in the crash handler.
        /// </summary>
        public static bool GlobalMemoryStatusWinCE(MemoryStatus status) {
            try {
                Dictionary<string, ulong> info = new Dictionary<string, ulong>();
                foreach (string line in File.ReadAllLines("/proc/meminfo")) {
                    // Lines read "MemTotal:       16314516 kB".
                    string[] parts = line.Split(new char[] { ':', ' ' }, StringSplitOptions.RemoveEmptyEntries);
                    ulong kb;
                    if (parts.Length >= 2 && ulong.TryParse(parts[1], out kb))
                        info[parts[0]] = kb * 1024;
                }
                string[] needed = { "MemTotal", "MemAvailable", "CommitLimit", "Committed_AS", "SwapTotal", "SwapFree" };
                foreach (string name in needed) {
                    if (!info.ContainsKey(name))
                        return false;
                }
                status.ullTotalPhys = info["MemTotal"];
                status.ullAvailPhys = info["MemAvailable"];
                status.ullTotalVirtual = info["CommitLimit"];
                status.ullAvailVirtual = info["CommitLimit"] > info["Committed_AS"] ? info["CommitLimit"] - info["Committed_AS"] : 0;
                status.ullTotalPageFile = info["SwapTotal"];
                status.ullAvailPageFile = info["SwapFree"];
                return true;
            } catch {
                return false;
            }
        }
    }
}
