using System.Runtime.InteropServices;
using System.Text;
using System.Windows;

namespace CommonFrontEnd.Common
{
    /// <summary>
    /// The Window base of most views; it also holds the INI functions of kernel32 that the views read
    /// their settings with.
    /// </summary>
    public class TitleBarHelperClass : Window
    {
        [DllImport("kernel32", CharSet = CharSet.Unicode)]
        public static extern int GetPrivateProfileString(string section, string key, string def, StringBuilder retVal, int size, string filePath);

        [DllImport("kernel32", CharSet = CharSet.Unicode)]
        public static extern long WritePrivateProfileString(string section, string key, string val, string filePath);
    }
}
