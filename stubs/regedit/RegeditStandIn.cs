// STAND-IN for regedit.exe, the Windows Registry Editor (not part of ProAna3D).
// App. Settings > Save and Load (ProAna3DMainForm) start regedit.exe from the Windows folder
// with "/E file key" and "/S file". Under Mono that folder is "", so the program starts
// "\regedit.exe", which Mono runs as /regedit.exe: test.sh copies this program there.
// It exports the key (HKEY_CURRENT_USER\...) and its subkeys to a .reg file in regedit's text
// form ("Windows Registry Editor Version 5.00", UTF-16) and imports such a file back, through
// Microsoft.Win32.Registry. Values: "name"="string" and "name"=dword:xxxxxxxx, @ for the default.
using System;
using System.IO;
using System.Text;
using Microsoft.Win32;

namespace ProAna3D.Stubs
{
    /// <summary>
    /// regedit /E file key and regedit /S file for keys under HKEY_CURRENT_USER.
    /// </summary>
    internal static class RegeditStandIn
    {
        private const string Hive = "HKEY_CURRENT_USER\\";

        private static int Main(string[] args)
        {
            if (args.Length == 3 && args[0].Equals("/E", StringComparison.OrdinalIgnoreCase))
            {
                return Export(args[1], args[2]);
            }
            if (args.Length == 2 && args[0].Equals("/S", StringComparison.OrdinalIgnoreCase))
            {
                return Import(args[1]);
            }
            Console.Error.WriteLine("usage: regedit /E file key | regedit /S file");
            return 1;
        }

        /// <summary>
        /// The path below HKEY_CURRENT_USER, or null for another hive.
        /// </summary>
        private static string SubPath(string key)
        {
            return key.StartsWith(Hive, StringComparison.OrdinalIgnoreCase) ? key.Substring(Hive.Length) : null;
        }

        private static int Export(string file, string key)
        {
            string path = SubPath(key);
            RegistryKey rKey = path == null ? null : Registry.CurrentUser.OpenSubKey(path);
            if (rKey == null)
            {
                Console.Error.WriteLine("regedit: key not found: " + key);
                return 1;
            }
            StringBuilder text = new StringBuilder("Windows Registry Editor Version 5.00\r\n\r\n");
            WriteKey(text, rKey, key);
            rKey.Close();
            File.WriteAllText(file, text.ToString(), Encoding.Unicode);
            return 0;
        }

        private static void WriteKey(StringBuilder text, RegistryKey rKey, string name)
        {
            text.Append("[" + name + "]\r\n");
            foreach (string valueName in rKey.GetValueNames())
            {
                object value = rKey.GetValue(valueName);
                text.Append(valueName.Length == 0 ? "@" : Quote(valueName));
                text.Append(value is int ? "=dword:" + ((int)value).ToString("x8") : "=" + Quote(Convert.ToString(value)));
                text.Append("\r\n");
            }
            text.Append("\r\n");
            foreach (string subName in rKey.GetSubKeyNames())
            {
                RegistryKey subKey = rKey.OpenSubKey(subName);
                WriteKey(text, subKey, name + "\\" + subName);
                subKey.Close();
            }
        }

        private static int Import(string file)
        {
            RegistryKey rKey = null;
            foreach (string line in File.ReadAllLines(file))
            {
                if (line.StartsWith("[") && line.EndsWith("]"))
                {
                    if (rKey != null)
                    {
                        rKey.Close();
                    }
                    string path = SubPath(line.Substring(1, line.Length - 2));
                    rKey = path == null ? null : Registry.CurrentUser.CreateSubKey(path);
                }
                else if (rKey != null && (line.StartsWith("\"") || line.StartsWith("@=")))
                {
                    int pos = line[0] == '@' ? 1 : 0;
                    string name = line[0] == '@' ? "" : Unquote(line, ref pos);
                    string data = line.Substring(pos + 1);
                    if (data.StartsWith("\""))
                    {
                        int dataPos = 0;
                        rKey.SetValue(name, Unquote(data, ref dataPos));
                    }
                    else if (data.StartsWith("dword:"))
                    {
                        rKey.SetValue(name, unchecked((int)Convert.ToUInt32(data.Substring(6), 16)));
                    }
                }
            }
            if (rKey != null)
            {
                rKey.Close();
            }
            return 0;
        }

        private static string Quote(string s)
        {
            return "\"" + s.Replace("\\", "\\\\").Replace("\"", "\\\"") + "\"";
        }

        /// <summary>
        /// Reads the quoted string that starts at s[pos] and leaves pos after its closing quote.
        /// </summary>
        private static string Unquote(string s, ref int pos)
        {
            StringBuilder result = new StringBuilder();
            int i = pos + 1;
            for (; i < s.Length && s[i] != '"'; i++)
            {
                if (s[i] == '\\' && i + 1 < s.Length)
                {
                    i++;
                }
                result.Append(s[i]);
            }
            pos = i + 1;
            return result.ToString();
        }
    }
}
