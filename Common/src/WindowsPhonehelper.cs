namespace Common
{
    /// <summary>
    /// A class used for opening, editing, and reading files to and from the filesystem 
    /// of Microsoft Windows Phone devices.
    /// </summary>
    public class WindowsPhoneHelper
    {
        /// <summary>
        /// Shared by all callers; ReadFile places its result here rather than returning it, so each
        /// call replaces the last.
        /// </summary>
        public static string ReadFileStr = "";
        /// <summary>
        /// A getter only property that returns "Not Windows Phone" on this platform.
        /// </summary>
        public static string GetDeviceName
        {
            get
            {
                return "Not Windows Phone";
            }
        }
        /// <summary>
        /// A getter only property that returns "No Path" on this platform.
        /// </summary>
        public static string GetPath
        {
            get
            {
                // A fixed marker string, not a usable directory.
                return "No Path";
            }
        }
        /// <summary>
        /// Does nothing on this platform.
        /// </summary>
        public static void WriteFile(string PathFileName, byte[] data)
        {

        }
        /// <summary>
        /// Sets 'ReadFileStr' to an empty string on this platform.
        /// </summary>
        public static void ReadFile(string PathFileName)
        {
            // Clears any value a caller stored in ReadFileStr earlier, so after every read the
            // result is empty text, whatever path is passed.
            ReadFileStr = "";
        }
    }
}
