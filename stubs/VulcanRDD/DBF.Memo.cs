// Stand-in for the memo part of the runtime's DBF drivers (see DBF.cs): M fields hold a block number
// into the table's memo file. A .DBT file has 512-byte blocks, the next free block at offset 0 and
// each text ending in 1Ah 1Ah; a .FPT file has 64-byte blocks, the next free block (big-endian) at
// offset 0 and the block size at offset 6, and each memo starts with its type and its length. A
// memo that is written again goes into new blocks; Pack and Zap compact the file.

using System;
using System.Collections.Generic;
using System.Globalization;
using System.IO;
using System.Text;

namespace Vulcan.RDD
{
    public partial class DBF
    {
        protected FileStream memo;
        private uint exportMode;

        protected bool HasMemo
        {
            get { return Array.Exists(fields, f => f.Type == "M"); }
        }

        protected bool MemoIsFpt
        {
            get { return String.Equals(MemoExt, ".FPT", StringComparison.OrdinalIgnoreCase); }
        }

        private int BlockSize
        {
            get { return MemoIsFpt ? 64 : 512; }
        }

        /// <summary>A companion file's extension in the case of the table's own extension.</summary>
        protected string SameCase(string cExt)
        {
            string cOwn = Path.GetExtension(fullPath);
            return cOwn == cOwn.ToLowerInvariant() ? cExt.ToLowerInvariant() : cExt;
        }

        private void OpenMemo(bool lCreate)
        {
            string cPath = Path.ChangeExtension(fullPath, SameCase(MemoExt));
            if (lCreate)
            {
                memo = new FileStream(cPath, FileMode.Create, FileAccess.ReadWrite, FileShare.None);
                ResetMemo();
            }
            else
            {
                memo = new FileStream(cPath, FileMode.Open, readOnly ? FileAccess.Read : FileAccess.ReadWrite, shared ? FileShare.ReadWrite : (readOnly ? FileShare.Read : FileShare.None));
            }
        }

        private void CloseMemo()
        {
            if (memo != null)
            {
                memo.Dispose();
                memo = null;
            }
        }

        /// <summary>Empties the memo file: the header alone.</summary>
        private void ResetMemo()
        {
            memo.SetLength(0);
            memo.SetLength(512);
            WriteNextBlock(MemoIsFpt ? 512u / 64u : 1u);
        }

        private uint ReadNextBlock()
        {
            byte[] b = new byte[4];
            memo.Position = 0;
            memo.Read(b, 0, 4);
            if (MemoIsFpt)
            {
                Array.Reverse(b);
            }
            return BitConverter.ToUInt32(b, 0);
        }

        private void WriteNextBlock(uint nBlock)
        {
            byte[] b = BitConverter.GetBytes(nBlock);
            if (MemoIsFpt)
            {
                Array.Reverse(b);
            }
            memo.Position = 0;
            memo.Write(b, 0, 4);
            if (MemoIsFpt)
            {
                memo.Position = 6;
                memo.WriteByte(0);
                memo.WriteByte((byte)BlockSize);
            }
        }

        /// <summary>The bytes of the memo that starts at a block; empty for block 0.</summary>
        protected byte[] ReadBlock(uint nBlock)
        {
            if (nBlock == 0 || memo == null)
            {
                return new byte[0];
            }
            memo.Position = (long)nBlock * BlockSize;
            if (MemoIsFpt)
            {
                byte[] head = new byte[8];
                memo.Read(head, 0, 8);
                Array.Reverse(head, 4, 4);
                byte[] data = new byte[BitConverter.ToUInt32(head, 4)];
                memo.Read(data, 0, data.Length);
                return data;
            }
            var text = new List<byte>();
            int c;
            while ((c = memo.ReadByte()) >= 0 && c != 0x1A)
            {
                text.Add((byte)c);
            }
            return text.ToArray();
        }

        /// <summary>Writes a memo into new blocks at the end of the file; its first block, or 0 for no data.</summary>
        protected uint WriteBlock(byte[] data)
        {
            if (data.Length == 0)
            {
                return 0;
            }
            uint nBlock = ReadNextBlock();
            byte[] block;
            if (MemoIsFpt)
            {
                block = new byte[8 + data.Length];
                block[3] = 1;
                byte[] len = BitConverter.GetBytes((uint)data.Length);
                Array.Reverse(len);
                len.CopyTo(block, 4);
                data.CopyTo(block, 8);
            }
            else
            {
                block = new byte[data.Length + 2];
                data.CopyTo(block, 0);
                block[data.Length] = block[data.Length + 1] = 0x1A;
            }
            uint nBlocks = (uint)((block.Length + BlockSize - 1) / BlockSize);
            memo.Position = (long)nBlock * BlockSize;
            memo.Write(block, 0, block.Length);
            memo.SetLength(Math.Max(memo.Length, (long)(nBlock + nBlocks) * BlockSize));
            WriteNextBlock(nBlock + nBlocks);
            return nBlock;
        }

        private static uint BlockOf(byte[] rec, int nOffset)
        {
            uint n;
            UInt32.TryParse(Encoding.ASCII.GetString(rec, nOffset, 10).Trim(), NumberStyles.None, CultureInfo.InvariantCulture, out n);
            return n;
        }

        private byte[] ReadMemo(byte[] rec, int nOffset)
        {
            return ReadBlock(BlockOf(rec, nOffset));
        }

        private void WriteMemo(byte[] rec, int nOffset, byte[] data)
        {
            uint n = WriteBlock(data);
            Encoding.ASCII.GetBytes(n == 0 ? new string(' ', 10) : n.ToString(CultureInfo.InvariantCulture).PadLeft(10), 0, 10, rec, nOffset);
        }

        /// <summary>Rewrites the memo file with the memos of the records kept, and points their fields at the new blocks.</summary>
        private void PackMemo(List<byte[]> kept)
        {
            if (memo == null)
            {
                return;
            }
            var memos = new List<byte[]>();
            foreach (byte[] rec in kept)
            {
                for (int i = 0; i < fields.Length; i++)
                {
                    if (fields[i].Type == "M")
                    {
                        memos.Add(ReadMemo(rec, offsets[i]));
                    }
                }
            }
            ResetMemo();
            int m = 0;
            foreach (byte[] rec in kept)
            {
                for (int i = 0; i < fields.Length; i++)
                {
                    if (fields[i].Type == "M")
                    {
                        WriteMemo(rec, offsets[i], memos[m++]);
                    }
                }
            }
        }

        /// <summary>Writes the memo of a field into a file; BLOB export mode 1 appends to it.</summary>
        public override bool GetValueFile(uint nFieldPos, string cFile)
        {
            return nFieldPos < fields.Length && fields[nFieldPos].Type == "M" && Export(BlockOf(buffer, offsets[nFieldPos]), cFile, exportMode);
        }

        /// <summary>Puts the contents of a file into a memo field.</summary>
        public override bool PutValueFile(uint nFieldPos, string cFile)
        {
            if (nFieldPos >= fields.Length || fields[nFieldPos].Type != "M" || readOnly || eof)
            {
                return Fail(39, (uint)SubCodes.EDB_PUTVALUE, null);
            }
            try
            {
                WriteMemo(buffer, offsets[nFieldPos], File.ReadAllBytes(cFile));
            }
            catch (IOException e)
            {
                return Fail(21, (uint)SubCodes.EDB_PUTVALUE, e);
            }
            WriteRecord(recNo, buffer);
            RecordChanged();
            return true;
        }

        private bool Export(uint nBlock, string cFile, uint nMode)
        {
            try
            {
                byte[] data = ReadBlock(nBlock);
                using (var f = new FileStream(cFile, nMode == 1 ? FileMode.Append : FileMode.Create))
                {
                    f.Write(data, 0, data.Length);
                }
                return true;
            }
            catch (IOException e)
            {
                return Fail(20, 0, e);
            }
        }

        /// <summary>
        /// The memo and BLOB ordinals, as far as a memo file serves them: BLOB pointers are block
        /// numbers, the root is never set.
        /// </summary>
        private bool MemoInfo(DBInfo nOrdinal, ref object oValue)
        {
            object[] args = oValue as object[] ?? new object[] { oValue, null, null };
            Array.Resize(ref args, 3);
            switch (nOrdinal)
            {
                case DBInfo.DBI_MEMOFIELD:
                    uint nPos = Convert.ToUInt32(args[0]);
                    oValue = nPos >= 1 && nPos <= fields.Length && fields[nPos - 1].Type == "M" ? (object)BlockOf(buffer, offsets[nPos - 1]) : null;
                    return oValue != null;
                case DBInfo.DBI_BLOB_GET:
                    uint nField = Convert.ToUInt32(args[0]);
                    if (nField < 1 || nField > fields.Length || fields[nField - 1].Type != "M")
                    {
                        return false;
                    }
                    oValue = Part(BlockOf(buffer, offsets[nField - 1]), args[1], args[2]);
                    return true;
                case DBInfo.DBI_BLOB_DIRECT_LIST:
                    oValue = Part(Convert.ToUInt32(args[0]), args[1], args[2]);
                    return true;
                case DBInfo.DBI_BLOB_DIRECT_PUT:
                    oValue = WriteBlock(encoding.GetBytes(args[1] as string ?? ""));
                    return true;
                case DBInfo.DBI_BLOB_DIRECT_EXPORT:
                    oValue = Export(Convert.ToUInt32(args[0]), (string)args[1], args[2] == null ? 0 : Convert.ToUInt32(args[2]));
                    return true;
                case DBInfo.DBI_BLOB_DIRECT_IMPORT:
                    oValue = WriteBlock(File.ReadAllBytes((string)args[1]));
                    return true;
                case DBInfo.DBI_BLOB_EXPORT_MODE:
                    object old = exportMode;
                    exportMode = args[0] == null ? 0 : Convert.ToUInt32(args[0]);
                    oValue = old;
                    return true;
                case DBInfo.DBI_BLOB_ROOT_GET:
                    oValue = null;
                    return memo != null;
                case DBInfo.DBI_BLOB_ROOT_LOCK:
                case DBInfo.DBI_BLOB_ROOT_UNLOCK:
                    oValue = memo != null;
                    return memo != null;
                default:
                    return false;
            }
        }

        /// <summary>Part of a BLOB: from nStart (1-based, default 1), nCount characters (default the rest).</summary>
        private string Part(uint nBlock, object nStart, object nCount)
        {
            string c = encoding.GetString(ReadBlock(nBlock));
            int nFrom = Math.Min(nStart == null ? 0 : Math.Max(Convert.ToInt32(nStart) - 1, 0), c.Length);
            int nLen = nCount == null ? c.Length - nFrom : Math.Min(Convert.ToInt32(nCount), c.Length - nFrom);
            return c.Substring(nFrom, nLen);
        }
    }
}
