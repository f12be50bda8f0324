/*
 * Registers parsers with their readers and file names. LoadAllFiles then runs three full passes in
 * order: every OnReset, then every OnLoad, then every OnCheck. This lets each check see the data
 * from all loaded files.
 */
using System.Collections.Generic;
using System.IO;

namespace Common
{
    public static class ConfigParserManager
    {
        public static List<ConfigParserBase> Files = new List<ConfigParserBase>();

        public static void Push(ConfigParserBase baseFile, TextReader sr, string szFileName)
        {
            baseFile.szFileName = szFileName;
            baseFile.Reader = sr;
            Files.Add(baseFile);
        }

        public static void LoadAllFiles()
        {
            foreach (var file in Files)
            {
                file.OnReset();
            }
            foreach (var file in Files)
            {
                file.OnLoad();
            }
            foreach (var file in Files)
            {
                file.OnCheck();
            }
        }
    }
}
