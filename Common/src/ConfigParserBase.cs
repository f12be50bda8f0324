/*
 * Reads tab-separated text config lines and lets a subclass consume each line's fields in order.
 * OnLoad reads Reader line by line and skips empty lines, lines containing "//" and lines with no
 * fields. For every other line it fills StringList and calls ReadOneLine, which pulls values
 * through the Read methods; each of those parses and removes the first field. When a line throws,
 * only the file name and line number are printed and loading goes on. Reader is closed at the end.
 */
using System;
using System.Collections.Generic;
using System.IO;

namespace Common
{
    public abstract class ConfigParserBase
    {
        public String szFileName = "";
        public TextReader Reader;

        List<string> StringList = new List<string>();
        /// <summary>
        /// One-based count of physical lines, skipped ones included, used in error messages; it is
        /// never reset.
        /// </summary>
        Int32 iLine = 1;

        public abstract void ReadOneLine();

        public virtual void OnReset()
        {
        }
        public virtual void OnCheck()
        {
        }

        public void OnLoad()
        {
            if(Reader == null)
            {
                return;
            }

            String szLine;
            while ((szLine = Reader.ReadLine()) != null)
            {
                if (szLine == "")
                {
                    iLine++;
                    continue;
                }

                // A "//" anywhere on the line, not only at its start, makes the whole line be
                // skipped.
                Int32 iIndex = szLine.IndexOf("//");
                if (iIndex != -1)
                {
                    iLine++;
                    continue;
                }
                    
                StringList.Clear();
                char[] delimiters = new char[] { '\t' };
                // Example: "1\t\tabc" gives ["1", "abc"] because empty entries between repeated
                // tabs are dropped, and a line of only tabs gives no fields.
                String[] words = szLine.Split(delimiters, StringSplitOptions.RemoveEmptyEntries);
                StringList.AddRange(words);
                if(StringList.Count == 0)
                {
                    iLine++;
                    continue;
                }

                try
                {
                    ReadOneLine();
                }
                catch (Exception)
                {
                    Console.WriteLine(szFileName + ": " + iLine.ToString());
                }
                iLine++;
            }
            Reader.Close();
        }

        /// <summary>
        /// Each Read call consumes one field, so the order of calls in ReadOneLine must match the
        /// column order; reading past the last field, or a field that fails to parse, throws, and
        /// OnLoad reports it.
        /// </summary>
        public Byte ReadByte()
        {
            byte a = Byte.Parse(StringList[0]);
            StringList.RemoveAt(0);
            return a;
        }

        public double ReadDouble()
        {
            double a = Double.Parse(StringList[0]);
            StringList.RemoveAt(0);
            return a;
        }

        public float ReadFloat()
        {
            var result = Single.Parse(StringList[0]);
            StringList.RemoveAt(0);
            return result;
        }

        public Int32 ReadNumber()
        {
            var result = Int32.Parse(StringList[0]);
            StringList.RemoveAt(0);
            return result;
        }

        public UInt32 ReadUNumber()
        {
            var result = UInt32.Parse(StringList[0]);
            StringList.RemoveAt(0);
            return result;
        }

        public String ReadString()
        {
            var result = StringList[0];
            StringList.RemoveAt(0);
            return result;
        }
    }
}
