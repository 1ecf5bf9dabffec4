// Stand-ins for the runtime's text drivers SDF and DELIM of the VulcanRDD assembly, which
// DBCopySDF, DBAppSDF, DBCopyDelim and DBAppDelim create or open by name with the structure they
// pass. Each is the table engine of DBF.cs over a text file of one record a line: the lines are
// held in memory as record buffers, read at open and written back at flush and close.

using System;
using System.Collections.Generic;
using System.IO;
using System.Text;

namespace Vulcan.RDD
{
    /// <summary>The storage of the text drivers; the line format is the subclass's.</summary>
    public abstract class TextFile : DBF
    {
        private List<byte[]> records;
        private bool changed;

        /// <summary>The record buffer of a line.</summary>
        protected abstract byte[] ToRecord(string cLine);

        /// <summary>The line of a record buffer.</summary>
        protected abstract string ToLine(byte[] rec);

        protected override string DefaultExt { get { return ".TXT"; } }

        protected override void OpenStorage(bool lCreate)
        {
            records = new List<byte[]>();
            if (lCreate)
            {
                File.WriteAllBytes(fullPath, new byte[0]);
            }
            else
            {
                foreach (string cLine in encoding.GetString(File.ReadAllBytes(fullPath)).TrimEnd('\x1A').Split('\n'))
                {
                    if (cLine.TrimEnd('\r').Length > 0)
                    {
                        records.Add(ToRecord(cLine.TrimEnd('\r')));
                    }
                }
            }
            recCount = (uint)records.Count;
        }

        protected override void ReadRecord(uint n, byte[] buf)
        {
            Array.Copy(records[(int)n - 1], buf, recordSize);
        }

        protected override void WriteRecord(uint n, byte[] buf)
        {
            if (n > records.Count)
            {
                records.Add((byte[])buf.Clone());
            }
            else
            {
                records[(int)n - 1] = (byte[])buf.Clone();
            }
            changed = true;
        }

        /// <summary>A text file has no header: the structure is the one given at open.</summary>
        protected override void WriteHeader()
        {
        }

        protected override void Truncate(uint nCount)
        {
            records.RemoveRange((int)nCount, records.Count - (int)nCount);
            recCount = nCount;
            changed = true;
        }

        /// <summary>Writes the lines, each ending in CR LF, and 1Ah after the last.</summary>
        protected override void FlushStorage()
        {
            if (changed)
            {
                var text = new StringBuilder();
                foreach (byte[] rec in records)
                {
                    text.Append(ToLine(rec)).Append("\r\n");
                }
                text.Append('\x1A');
                File.WriteAllBytes(fullPath, encoding.GetBytes(text.ToString()));
                changed = false;
            }
        }

        protected override void CloseStorage()
        {
            records = null;
        }

        protected override bool IsOpen { get { return records != null; } }
    }

    /// <summary>System Data Format: the fields of a record side by side at their full width.</summary>
    public class SDF : TextFile
    {
        protected override byte[] ToRecord(string cLine)
        {
            byte[] rec = Blank();
            byte[] line = encoding.GetBytes(cLine);
            Array.Copy(line, 0, rec, 1, Math.Min(line.Length, recordSize - 1));
            return rec;
        }

        protected override string ToLine(byte[] rec)
        {
            return encoding.GetString(rec, 1, recordSize - 1);
        }
    }

    /// <summary>
    /// Delimited text: the fields separated by the delimiter DBI_SETDELIMITER gives (a comma by
    /// default), character fields in double quotes and trimmed, logicals T or F, the others as
    /// stored (dates YYYYMMDD).
    /// </summary>
    public class DELIM : TextFile
    {
        private string Separator
        {
            get { return delimiter == "" ? "," : delimiter; }
        }

        protected override byte[] ToRecord(string cLine)
        {
            byte[] rec = Blank();
            int nPos = 0;
            for (int i = 0; i < fields.Length && nPos <= cLine.Length; i++)
            {
                string cValue;
                int nEnd;
                if (nPos < cLine.Length && cLine[nPos] == '"')
                {
                    nEnd = cLine.IndexOf('"', nPos + 1);
                    nEnd = nEnd < 0 ? cLine.Length : nEnd;
                    cValue = cLine.Substring(nPos + 1, nEnd - nPos - 1);
                    nEnd = cLine.IndexOf(Separator, nEnd, StringComparison.Ordinal);
                }
                else
                {
                    nEnd = cLine.IndexOf(Separator, nPos, StringComparison.Ordinal);
                    cValue = cLine.Substring(nPos, (nEnd < 0 ? cLine.Length : nEnd) - nPos).Trim();
                }
                int nLen = (int)fields[i].Length;
                cValue = fields[i].Type == "N" ? cValue.PadLeft(nLen) : cValue.PadRight(nLen);
                encoding.GetBytes(cValue, 0, Math.Min(cValue.Length, nLen), rec, offsets[i]);
                nPos = nEnd < 0 ? cLine.Length + 1 : nEnd + Separator.Length;
            }
            return rec;
        }

        protected override string ToLine(byte[] rec)
        {
            var values = new string[fields.Length];
            for (int i = 0; i < fields.Length; i++)
            {
                string cValue = encoding.GetString(rec, offsets[i], (int)fields[i].Length);
                if (fields[i].Type == "L")
                {
                    cValue = (bool)Decode(fields[i], rec, offsets[i]) ? "T" : "F";
                }
                values[i] = fields[i].Type == "C" ? "\"" + cValue.TrimEnd() + "\"" : cValue.Trim();
            }
            return String.Join(Separator, values);
        }
    }
}
