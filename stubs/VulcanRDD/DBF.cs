// Stand-in for the runtime's DBF database drivers, separate assemblies (VulcanRDD, VulcanDBFCDX,
// VulcanDBFFPT) that RegisteredRDD loads by name beside VulcanRTFuncs.dll. This file is the one table
// engine they share: dBase III .dbf files (C, N, D, L and M fields), navigation, record locks within
// the process, memo files (.dbt blocks ending in 1Ah 1Ah, or .fpt blocks with a type and a length),
// filters, scopes, orders and relations. The other driver classes only choose the memo and order
// bag formats. Storage goes through a few virtual methods, so the text drivers reuse the engine.

using System;
using System.Collections.Generic;
using System.Globalization;
using System.IO;
using System.Linq;
using System.Text;
using Vulcan.Runtime;

namespace Vulcan.RDD
{
    /// <summary>The dBase III table engine; the base of every driver in the stubs.</summary>
    public partial class DBF : RDDBase
    {
        protected DBFFIELD[] fields = new DBFFIELD[0];
        protected int[] offsets = new int[0];
        protected int recordSize = 1;
        protected int headerSize;
        protected uint recCount;
        protected string fullPath = "";
        protected bool shared;
        protected bool readOnly;
        protected uint area;
        protected string alias = "";
        protected Encoding encoding = Encoding.GetEncoding(1252);
        protected string delimiter = "";
        protected DateTime lastUpdate = DateTime.Today;
        private FileStream file;
        private IntPtr runtimeHandle = IntPtr.Zero;

        protected uint recNo = 1;
        protected byte[] buffer = new byte[1];
        protected bool bof;
        protected bool eof = true;
        protected bool found;

        private ICodeblock filterBlock;
        private string filterText = "";

        /// <summary>Memo file extension; DBT blocks unless it is .FPT.</summary>
        protected virtual string MemoExt { get { return ".DBT"; } }

        #region Storage
        /// <summary>Opens the table file, or creates it from the fields when lCreate is set.</summary>
        protected virtual void OpenStorage(bool lCreate)
        {
            if (lCreate)
            {
                file = new FileStream(fullPath, FileMode.Create, FileAccess.ReadWrite, FileShare.None);
                recCount = 0;
                WriteHeader();
                return;
            }
            file = new FileStream(fullPath, FileMode.Open, readOnly ? FileAccess.Read : FileAccess.ReadWrite, shared ? FileShare.ReadWrite : (readOnly ? FileShare.Read : FileShare.None));
            byte[] head = new byte[32];
            ReadAt(0, head);
            recCount = BitConverter.ToUInt32(head, 4);
            headerSize = BitConverter.ToUInt16(head, 8);
            lastUpdate = new DateTime(1900 + head[1], Math.Max((int)head[2], 1), Math.Max((int)head[3], 1));
            var list = new List<DBFFIELD>();
            byte[] desc = new byte[32];
            for (int pos = 32; pos + 32 < headerSize; pos += 32)
            {
                ReadAt(pos, desc);
                if (desc[0] == 0x0D)
                {
                    break;
                }
                string cName = Encoding.ASCII.GetString(desc, 0, 11).TrimEnd('\0', ' ');
                string cType = ((char)desc[11]).ToString();
                uint nLen = desc[16], nDec = desc[17];
                // C fields longer than 255 keep the high byte of the length in the decimals.
                if (cType == "C" && nDec != 0)
                {
                    nLen += nDec * 256;
                    nDec = 0;
                }
                list.Add(new DBFFIELD(cName, cType, nLen, nDec));
            }
            SetFields(list.ToArray());
        }

        /// <summary>Reads record n (1-based) into buf.</summary>
        protected virtual void ReadRecord(uint n, byte[] buf)
        {
            ReadAt(headerSize + (long)(n - 1) * recordSize, buf);
        }

        /// <summary>Writes record n; n may be one past the last record.</summary>
        protected virtual void WriteRecord(uint n, byte[] buf)
        {
            file.Position = headerSize + (long)(n - 1) * recordSize;
            file.Write(buf, 0, recordSize);
            if (n >= recCount)
            {
                file.WriteByte(0x1A);
            }
        }

        /// <summary>Writes the header: version, date of the last update, record count, sizes, fields.</summary>
        protected virtual void WriteHeader()
        {
            lastUpdate = DateTime.Today;
            byte[] head = new byte[headerSize];
            bool lMemo = HasMemo;
            head[0] = (byte)(!lMemo ? 0x03 : MemoIsFpt ? 0xF5 : 0x83);
            head[1] = (byte)(lastUpdate.Year - 1900);
            head[2] = (byte)lastUpdate.Month;
            head[3] = (byte)lastUpdate.Day;
            BitConverter.GetBytes(recCount).CopyTo(head, 4);
            BitConverter.GetBytes((ushort)headerSize).CopyTo(head, 8);
            BitConverter.GetBytes((ushort)recordSize).CopyTo(head, 10);
            for (int i = 0; i < fields.Length; i++)
            {
                int pos = 32 + i * 32;
                Encoding.ASCII.GetBytes(fields[i].Name, 0, Math.Min(fields[i].Name.Length, 10), head, pos);
                head[pos + 11] = (byte)fields[i].Type[0];
                bool lWide = fields[i].Type == "C" && fields[i].Length > 255;
                head[pos + 16] = (byte)(fields[i].Length % 256);
                head[pos + 17] = (byte)(lWide ? fields[i].Length / 256 : fields[i].Decimals);
            }
            head[headerSize - 1] = 0x0D;
            file.Position = 0;
            file.Write(head, 0, head.Length);
            if (recCount == 0)
            {
                file.SetLength(headerSize);
                file.WriteByte(0x1A);
            }
        }

        /// <summary>Cuts the table after nCount records.</summary>
        protected virtual void Truncate(uint nCount)
        {
            recCount = nCount;
            file.SetLength(headerSize + (long)nCount * recordSize);
            file.Position = file.Length;
            file.WriteByte(0x1A);
            WriteHeader();
        }

        /// <summary>Re-reads the record count another area may have changed.</summary>
        protected virtual void RefreshCount()
        {
            if (shared && file != null)
            {
                byte[] count = new byte[4];
                ReadAt(4, count);
                recCount = BitConverter.ToUInt32(count, 0);
            }
        }

        protected virtual void FlushStorage()
        {
            file.Flush(true);
        }

        protected virtual void CloseStorage()
        {
            file.Dispose();
            file = null;
        }

        private void ReadAt(long pos, byte[] buf)
        {
            file.Position = pos;
            int n = 0, r;
            while (n < buf.Length && (r = file.Read(buf, n, buf.Length - n)) > 0)
            {
                n += r;
            }
            for (; n < buf.Length; n++)
            {
                buf[n] = (byte)' ';
            }
        }
        #endregion

        #region Open, create, close
        /// <summary>Sets the structure: names upper case, fixed lengths for D, L and M, the field offsets.</summary>
        protected void SetFields(DBFFIELD[] aFields)
        {
            fields = new DBFFIELD[aFields.Length];
            offsets = new int[aFields.Length];
            recordSize = 1;
            for (int i = 0; i < aFields.Length; i++)
            {
                string cType = aFields[i].Type.Substring(0, 1).ToUpperInvariant();
                uint nLen = cType == "D" ? 8u : cType == "L" ? 1u : cType == "M" ? 10u : aFields[i].Length;
                fields[i] = new DBFFIELD(aFields[i].Name.Trim().ToUpperInvariant(), cType, nLen, cType == "N" || cType == "F" ? aFields[i].Decimals : 0u);
                offsets[i] = recordSize;
                recordSize += (int)nLen;
            }
            headerSize = 32 + 32 * fields.Length + 1;
            buffer = Blank();
        }

        public override bool CreateFields(DBFFIELD[] aFields)
        {
            SetFields(aFields);
            return true;
        }

        public override bool Create(DBOPENINFO info)
        {
            return OpenTable(info, true);
        }

        public override bool Open(DBOPENINFO info)
        {
            return OpenTable(info, false);
        }

        private bool OpenTable(DBOPENINFO info, bool lCreate)
        {
            string cExt = info.sExt == "" ? DefaultExt : info.sExt == "." ? "" : info.sExt;
            fullPath = Path.GetFullPath(info.sName + cExt);
            shared = info.fShared;
            readOnly = info.fReadOnly;
            area = info.uiArea;
            alias = info.sAlias;
            encoding = Encoding.GetEncoding((int)State.RddCodePage);
            try
            {
                OpenStorage(lCreate);
                if (HasMemo)
                {
                    OpenMemo(lCreate);
                }
            }
            catch (Exception e)
            {
                State.NetErr = e is IOException && !(e is FileNotFoundException) && !(e is DirectoryNotFoundException);
                Dispose();
                return Fail(lCreate ? 20u : 21u, 1005, e);
            }
            GoTop();
            return true;
        }

        /// <summary>The extension of a table named without one.</summary>
        protected virtual string DefaultExt { get { return ".dbf"; } }

        public override bool Close()
        {
            if (IsOpen)
            {
                Flush();
                Release();
                ClearRel();
                CloseOrders();
            }
            Dispose();
            return true;
        }

        public override void Dispose()
        {
            if (runtimeHandle != IntPtr.Zero)
            {
                unsafe { VulcanRTFuncs.Functions.FClose((void*)runtimeHandle); }
                runtimeHandle = IntPtr.Zero;
            }
            CloseMemo();
            if (IsOpen)
            {
                CloseStorage();
            }
        }

        protected virtual bool IsOpen { get { return file != null; } }

        public override bool SysName(ref string cName)
        {
            cName = GetType().Name;
            return true;
        }
        #endregion

        #region Errors
        /// <summary>Fills State.ErrInfo for the runtime's DoError and returns false.</summary>
        protected bool Fail(uint nGenCode, uint nSubCode, Exception e)
        {
            ErrorInfo err = State.ErrInfo;
            err.Clear();
            err.SubSystem = GetType().Name;
            err.GenCode = nGenCode;
            err.SubCode = nSubCode;
            err.Severity = 2;
            err.FileName = fullPath;
            if (e != null)
            {
                err.Description = e.Message;
                err.InnerExcept = e;
                err.OsCode = e is FileNotFoundException || e is DirectoryNotFoundException ? 2u : e is UnauthorizedAccessException ? 5u : e is IOException ? 32u : 0u;
            }
            return false;
        }
        #endregion

        #region Information
        public override bool Info(DBInfo nOrdinal, ref object oValue)
        {
            switch (nOrdinal)
            {
                case DBInfo.DBI_CANPUTREC:
                    oValue = !HasMemo;
                    break;
                case DBInfo.DBI_FCOUNT:
                    oValue = (uint)fields.Length;
                    break;
                case DBInfo.DBI_GETHEADERSIZE:
                    oValue = headerSize;
                    break;
                case DBInfo.DBI_LASTUPDATE:
                    oValue = new __VODate(lastUpdate);
                    break;
                case DBInfo.DBI_SETDELIMITER:
                    object old = delimiter;
                    if (oValue is string)
                    {
                        delimiter = (string)oValue;
                    }
                    oValue = old;
                    break;
                case DBInfo.DBI_GETRECSIZE:
                    oValue = recordSize;
                    break;
                case DBInfo.DBI_GETLOCKARRAY:
                    oValue = LockedRecords();
                    break;
                case DBInfo.DBI_LOCKCOUNT:
                    oValue = (uint)LockedRecords().Length;
                    break;
                case DBInfo.DBI_FILEHANDLE:
                    // A handle of the runtime's own file functions, which read the file as it is on disk.
                    Flush();
                    if (runtimeHandle == IntPtr.Zero)
                    {
                        unsafe { runtimeHandle = (IntPtr)VulcanRTFuncs.Functions.FOpen(fullPath, VulcanRTFuncs.Functions.FO_DENYNONE); }
                    }
                    oValue = runtimeHandle;
                    break;
                case DBInfo.DBI_FULLPATH:
                    oValue = fullPath;
                    break;
                case DBInfo.DBI_ISANSI:
                    oValue = State.RddCodePage == 1252;
                    break;
                case DBInfo.DBI_MEMOHANDLE:
                    oValue = memo == null ? null : (object)memo.Name;
                    break;
                default:
                    return MemoInfo(nOrdinal, ref oValue);
            }
            return true;
        }

        public override bool FieldInfo(uint nFieldPos, DBFieldInfo nOrdinal, ref object oValue)
        {
            if (nOrdinal == DBFieldInfo.DBS_PROPERTIES)
            {
                oValue = 4;
                return true;
            }
            if (nFieldPos >= fields.Length)
            {
                return false;
            }
            DBFFIELD f = fields[nFieldPos];
            switch (nOrdinal)
            {
                case DBFieldInfo.DBS_NAME:
                    oValue = f.Name;
                    break;
                case DBFieldInfo.DBS_TYPE:
                    oValue = f.Type;
                    break;
                case DBFieldInfo.DBS_LEN:
                    oValue = (int)f.Length;
                    break;
                case DBFieldInfo.DBS_DEC:
                    oValue = (int)f.Decimals;
                    break;
                case DBFieldInfo.DBS_STRUCT:
                    oValue = new DBFFIELD(f.Name, f.Type, f.Length, f.Decimals);
                    break;
                default:
                    return false;
            }
            return true;
        }

        public override bool FieldIndex(string cFieldName, ref uint nPos)
        {
            nPos = 0;
            for (int i = 0; i < fields.Length; i++)
            {
                if (String.Equals(fields[i].Name, cFieldName.Trim(), StringComparison.OrdinalIgnoreCase))
                {
                    nPos = (uint)i + 1;
                    break;
                }
            }
            return true;
        }

        public override bool RecInfo(object oRecId, DBRecordInfo nOrdinal, ref object oValue)
        {
            uint n = oRecId == null ? 0 : Convert.ToUInt32(oRecId);
            byte[] rec = buffer;
            if (n != 0 && n != recNo && n <= recCount)
            {
                rec = new byte[recordSize];
                ReadRecord(n, rec);
            }
            switch (nOrdinal)
            {
                case DBRecordInfo.Deleted:
                    oValue = rec[0] == (byte)'*';
                    break;
                case DBRecordInfo.Locked:
                    oValue = Array.IndexOf(LockedRecords(), n == 0 ? recNo : n) >= 0 || (locks != null && locks.FileOwner == this);
                    break;
                case DBRecordInfo.RecordSize:
                    oValue = recordSize;
                    break;
                case DBRecordInfo.RecordNumber:
                    oValue = n == 0 ? recNo : n;
                    break;
                case DBRecordInfo.Updated:
                    // Always false in this stub, because PutValue, PutRec and Mark write the
                    // record to the file at once. The runtime's drivers keep changes in the record
                    // buffer until it is written, and they report true while changes are waiting
                    // there.
                    oValue = false;
                    break;
                case DBRecordInfo.Refresh:
                    Load(eof ? 0 : recNo);
                    break;
                default:
                    return false;
            }
            return true;
        }
        #endregion

        #region Fields and records
        /// <summary>A blank record: all spaces.</summary>
        protected byte[] Blank()
        {
            byte[] rec = new byte[recordSize];
            for (int i = 0; i < rec.Length; i++)
            {
                rec[i] = (byte)' ';
            }
            return rec;
        }

        public override bool GetValue(uint nFieldPos, ref object oValue)
        {
            if (nFieldPos >= fields.Length)
            {
                return Fail(1, (uint)SubCodes.EDB_FIELDINDEX, null);
            }
            oValue = Decode(fields[nFieldPos], buffer, offsets[nFieldPos]);
            return true;
        }

        /// <summary>The value of a field in a record buffer: C as string, N as DBFloat, D as DateTime, L as bool, M as the memo text.</summary>
        protected object Decode(DBFFIELD f, byte[] rec, int nOffset)
        {
            int nLen = (int)f.Length;
            switch (f.Type)
            {
                case "N":
                case "F":
                    double d;
                    string cNum = Encoding.ASCII.GetString(rec, nOffset, nLen).Trim();
                    Double.TryParse(cNum, NumberStyles.Float, CultureInfo.InvariantCulture, out d);
                    return new DBFloat(d, nLen, (int)f.Decimals);
                case "D":
                    DateTime dt;
                    string cDate = Encoding.ASCII.GetString(rec, nOffset, 8);
                    return DateTime.TryParseExact(cDate, "yyyyMMdd", CultureInfo.InvariantCulture, DateTimeStyles.None, out dt) ? dt : DateTime.MinValue;
                case "L":
                    return "TtYy".IndexOf((char)rec[nOffset]) >= 0;
                case "M":
                    byte[] data = ReadMemo(rec, nOffset);
                    return encoding.GetString(data);
                default:
                    return encoding.GetString(rec, nOffset, nLen);
            }
        }

        public override bool PutValue(uint nFieldPos, object oValue)
        {
            if (nFieldPos >= fields.Length)
            {
                return Fail(1, (uint)SubCodes.EDB_FIELDINDEX, null);
            }
            if (readOnly || eof)
            {
                return Fail(39, (uint)SubCodes.EDB_PUTVALUE, null);
            }
            if (!Encode(fields[nFieldPos], buffer, offsets[nFieldPos], oValue))
            {
                return Fail(33, (uint)SubCodes.EDB_PUTVALUE, null);
            }
            WriteRecord(recNo, buffer);
            RecordChanged();
            return true;
        }

        /// <summary>Writes a value into a record buffer; false when its type does not fit the field.</summary>
        protected bool Encode(DBFFIELD f, byte[] rec, int nOffset, object oValue)
        {
            int nLen = (int)f.Length;
            string cText;
            if (oValue is DBFloat)
            {
                oValue = ((DBFloat)oValue).Value;
            }
            TypeCode code = oValue == null ? TypeCode.Empty : Type.GetTypeCode(oValue.GetType());
            switch (f.Type)
            {
                case "N":
                case "F":
                    if (oValue == null)
                    {
                        cText = "";
                    }
                    else if (oValue is __VOFloat || (code >= TypeCode.SByte && code <= TypeCode.Decimal))
                    {
                        double d = Math.Round(Convert.ToDouble(oValue, CultureInfo.InvariantCulture), (int)f.Decimals, MidpointRounding.AwayFromZero);
                        cText = d.ToString("F" + f.Decimals, CultureInfo.InvariantCulture);
                        if (cText.Length > nLen)
                        {
                            cText = new string('*', nLen);
                        }
                    }
                    else
                    {
                        return false;
                    }
                    cText = cText.PadLeft(nLen);
                    break;
                case "D":
                    if (oValue != null && !(oValue is __VODate) && !(oValue is DateTime))
                    {
                        return false;
                    }
                    DateTime dt = oValue == null ? DateTime.MinValue : Convert.ToDateTime(oValue, CultureInfo.InvariantCulture);
                    cText = dt == DateTime.MinValue ? "        " : dt.ToString("yyyyMMdd", CultureInfo.InvariantCulture);
                    break;
                case "L":
                    if (oValue != null && !(oValue is bool))
                    {
                        return false;
                    }
                    cText = oValue != null && (bool)oValue ? "T" : "F";
                    break;
                case "M":
                    if (oValue != null && !(oValue is string))
                    {
                        return false;
                    }
                    WriteMemo(rec, nOffset, encoding.GetBytes((string)oValue ?? ""));
                    return true;
                default:
                    if (oValue != null && !(oValue is string))
                    {
                        return false;
                    }
                    cText = (string)oValue ?? "";
                    cText = cText.Length > nLen ? cText.Substring(0, nLen) : cText.PadRight(nLen);
                    break;
            }
            encoding.GetBytes(cText, 0, nLen, rec, nOffset);
            return true;
        }

        public override bool GetRec(ref byte[] aRecord)
        {
            aRecord = (byte[])buffer.Clone();
            return true;
        }

        public override bool PutRec(byte[] aRecord)
        {
            if (readOnly || eof)
            {
                return Fail(39, (uint)SubCodes.EDB_PUTVALUE, null);
            }
            Array.Copy(aRecord, buffer, Math.Min(aRecord.Length, recordSize));
            WriteRecord(recNo, buffer);
            RecordChanged();
            return true;
        }

        public override bool Append(bool lReleaseLocks)
        {
            if (readOnly)
            {
                return Fail(39, (uint)SubCodes.EDB_PUTVALUE, null);
            }
            if (lReleaseLocks)
            {
                Release();
            }
            RefreshCount();
            uint n = recCount + 1;
            if (shared && !LockRecord(n))
            {
                return Fail(40, 0, null);
            }
            buffer = Blank();
            WriteRecord(n, buffer);
            recCount = n;
            WriteHeader();
            recNo = n;
            bof = eof = found = false;
            RecordChanged();
            return true;
        }

        public override bool DeleteRecord()
        {
            return Mark((byte)'*');
        }

        public override bool Recall()
        {
            return Mark((byte)' ');
        }

        private bool Mark(byte flag)
        {
            if (readOnly || eof)
            {
                return !eof && Fail(39, (uint)SubCodes.EDB_PUTVALUE, null);
            }
            buffer[0] = flag;
            WriteRecord(recNo, buffer);
            RecordChanged();
            return true;
        }

        public override bool Deleted(ref bool lDeleted)
        {
            lDeleted = buffer[0] == (byte)'*';
            return true;
        }

        /// <summary>Removes the deleted records; the memo file keeps only the memos of the records left.</summary>
        public override bool Pack()
        {
            if (readOnly)
            {
                return Fail(39, 0, null);
            }
            RefreshCount();
            var kept = new List<byte[]>();
            for (uint n = 1; n <= recCount; n++)
            {
                byte[] rec = new byte[recordSize];
                ReadRecord(n, rec);
                if (rec[0] != (byte)'*')
                {
                    kept.Add(rec);
                }
            }
            PackMemo(kept);
            for (int i = 0; i < kept.Count; i++)
            {
                WriteRecord((uint)i + 1, kept[i]);
            }
            Truncate((uint)kept.Count);
            RebuildOrders();
            return GoTop();
        }

        public override bool Zap()
        {
            if (readOnly)
            {
                return Fail(39, 0, null);
            }
            PackMemo(new List<byte[]>());
            Truncate(0);
            RebuildOrders();
            return GoTop();
        }

        public override bool Flush()
        {
            if (IsOpen && !readOnly)
            {
                FlushStorage();
                if (memo != null)
                {
                    memo.Flush(true);
                }
            }
            return true;
        }
        #endregion

        #region Navigation
        /// <summary>Makes record n current; 0 or past the end is the blank record after the last (EOF).</summary>
        protected void Load(uint n)
        {
            found = false;
            if (n == 0 || n > recCount)
            {
                recNo = recCount + 1;
                buffer = Blank();
                eof = true;
            }
            else
            {
                recNo = n;
                ReadRecord(n, buffer);
                eof = false;
            }
        }

        /// <summary>False for a record that SetDeleted, the filter or the scope hides.</summary>
        protected virtual bool Visible()
        {
            if (State.Deleted && buffer[0] == (byte)'*')
            {
                return false;
            }
            return filterBlock == null || IsTrue(Eval(filterBlock));
        }

        /// <summary>From record n on, in direction nDir, the first record shown; 0 when there is none.</summary>
        private uint FirstVisible(uint n, int nDir)
        {
            for (; n != 0; n = Next(n, nDir))
            {
                Load(n);
                if (Visible())
                {
                    return n;
                }
            }
            return 0;
        }

        public override bool GoTop()
        {
            RefreshCount();
            uint n = FirstVisible(Next(0, 1), 1);
            Load(n);
            bof = n == 0;
            Moved();
            return true;
        }

        public override bool GoBottom()
        {
            RefreshCount();
            uint n = FirstVisible(Next(0, -1), -1);
            Load(n);
            bof = n == 0;
            Moved();
            return true;
        }

        public override bool GoTo(uint nRecno)
        {
            RefreshCount();
            Load(nRecno);
            bof = false;
            Moved();
            return true;
        }

        public override bool GoToId(object oRecId)
        {
            return oRecId is IConvertible && !(oRecId is string) && GoTo(Convert.ToUInt32(oRecId));
        }

        public override bool Skip(int nRecords)
        {
            RefreshCount();
            if (nRecords == 0)
            {
                Load(eof ? 0 : recNo);
            }
            bof = false;
            for (; nRecords > 0 && !eof; nRecords--)
            {
                uint n = FirstVisible(Next(recNo, 1), 1);
                Load(n);
            }
            for (; nRecords < 0; nRecords++)
            {
                uint n = FirstVisible(eof ? Next(0, -1) : Next(recNo, -1), -1);
                if (n == 0)
                {
                    // Before the first record: BOF on the first record shown.
                    Load(FirstVisible(Next(0, 1), 1));
                    bof = true;
                    break;
                }
                Load(n);
            }
            Moved();
            return true;
        }

        public override bool Bof(ref bool lBof)
        {
            lBof = bof;
            return true;
        }

        public override bool Eof(ref bool lEof)
        {
            lEof = eof;
            return true;
        }

        public override bool Found(ref bool lFound)
        {
            lFound = found;
            return true;
        }

        public override bool SetFound(bool lFound)
        {
            found = lFound;
            return true;
        }

        public override bool Recno(ref object oRecno)
        {
            oRecno = recNo;
            return true;
        }

        public override bool Reccount(ref uint nCount)
        {
            RefreshCount();
            nCount = recCount;
            return true;
        }
        #endregion

        #region Locks
        /// <summary>The locks of one file, shared by every area that has it open in this process.</summary>
        private sealed class LockTable
        {
            internal DBF FileOwner;
            internal readonly Dictionary<uint, DBF> Records = new Dictionary<uint, DBF>();
        }

        private static readonly Dictionary<string, LockTable> lockTables = new Dictionary<string, LockTable>();
        private LockTable locks;

        private LockTable Locks
        {
            get
            {
                if (locks == null)
                {
                    lock (lockTables)
                    {
                        if (!lockTables.TryGetValue(fullPath, out locks))
                        {
                            lockTables[fullPath] = locks = new LockTable();
                        }
                    }
                }
                return locks;
            }
        }

        private bool LockRecord(uint n)
        {
            LockTable t = Locks;
            lock (t)
            {
                DBF owner;
                if ((t.FileOwner != null && t.FileOwner != this) || (t.Records.TryGetValue(n, out owner) && owner != this))
                {
                    return false;
                }
                t.Records[n] = this;
                return true;
            }
        }

        /// <summary>Releases every lock of this area, the file lock too.</summary>
        private void Release()
        {
            LockTable t = Locks;
            lock (t)
            {
                if (t.FileOwner == this)
                {
                    t.FileOwner = null;
                }
                foreach (uint n in LockedRecords())
                {
                    t.Records.Remove(n);
                }
            }
        }

        private uint[] LockedRecords()
        {
            var list = new List<uint>();
            LockTable t = Locks;
            lock (t)
            {
                foreach (KeyValuePair<uint, DBF> pair in t.Records)
                {
                    if (pair.Value == this)
                    {
                        list.Add(pair.Key);
                    }
                }
            }
            list.Sort();
            return list.ToArray();
        }

        public override bool Lock(ref DBLOCKINFO info)
        {
            LockTable t = Locks;
            switch (info.uiMethod)
            {
                case DBLOCKINFO.LockMethod.File:
                    lock (t)
                    {
                        info.fResult = t.FileOwner == this || (t.FileOwner == null && t.Records.Values.All(o => o == this));
                        if (info.fResult)
                        {
                            t.FileOwner = this;
                        }
                    }
                    break;
                case DBLOCKINFO.LockMethod.Exclusive:
                    Release();
                    info.fResult = LockRecord(info.itmRecID == null ? recNo : Convert.ToUInt32(info.itmRecID));
                    break;
                default:
                    info.fResult = LockRecord(info.itmRecID == null ? recNo : Convert.ToUInt32(info.itmRecID));
                    break;
            }
            return true;
        }

        /// <summary>Releases the lock of one record; null or 0 releases every lock of this area.</summary>
        public override bool Unlock(object oRecId)
        {
            uint n = oRecId == null ? 0 : Convert.ToUInt32(oRecId);
            if (n == 0)
            {
                Release();
            }
            else
            {
                LockTable t = Locks;
                lock (t)
                {
                    DBF owner;
                    if (t.Records.TryGetValue(n, out owner) && owner == this)
                    {
                        t.Records.Remove(n);
                    }
                }
            }
            return true;
        }
        #endregion

        #region Filter
        public override bool SetFilter(DBFILTERINFO info)
        {
            filterBlock = info.itmCobExpr;
            filterText = info.abFilterText ?? "";
            return true;
        }

        public override bool ClearFilter()
        {
            filterBlock = null;
            filterText = "";
            return true;
        }

        public override bool FilterText(ref string cFilter)
        {
            cFilter = filterText;
            return true;
        }

        /// <summary>Evaluates a block with this area selected, as the blocks' field references expect.</summary>
        protected object Eval(ICodeblock oBlock)
        {
            State.PushCurrentWorkarea(area);
            try
            {
                return oBlock.EvalBlock();
            }
            finally
            {
                State.PopCurrentWorkarea();
            }
        }

        protected static bool IsTrue(object o)
        {
            return o is bool && (bool)o;
        }
        #endregion
    }
}
