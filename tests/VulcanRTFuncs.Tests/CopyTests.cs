/*
 * Tables are created at paths from At, filled through the runtime, and the results of copy,
 * append, sort, total and join are read back. Source creates src.dbf with five records in area S,
 * and Target creates an empty table of the same structure in area E. Rows turns the current area,
 * or a named file opened read-only in an area of its own, into a comma list, so a whole table
 * compares as one string. Several checks also confirm that each call leaves the current area
 * unchanged.
 */
using System;
using System.Collections.Generic;
using System.IO;
using Vulcan;
using Xunit;
using F = VulcanRTFuncs.Functions;

// Copy, append, sort, total and join over the DBF drivers, the SDF and DELIM text drivers, memo fields and BLOBs.
[Collection("Settings")]
public class CopyTests : TableFolder
{
    /// <summary>
    /// Every table shares these fields, NAME, CAT, AMT with two decimals, DAY and OK, so copies and
    /// appends map field by field.
    /// </summary>
    private static readonly __Array Stru = Row(Row("NAME", "C", 8, 0), Row("CAT", "C", 2, 0), Row("AMT", "N", 7, 2), Row("DAY", "D", 8, 0), Row("OK", "L", 1, 0));
    private static readonly __Usual NIL = __Usual._NIL;

    // The table src.dbf, open in area S: five records.
    private void Source()
    {
        Assert.True(F.DBCreate(At("src.dbf"), Stru, "DBFNTX"));
        Assert.True(F.DBUseArea(true, "DBFNTX", At("src.dbf"), "S", false, false));
        // Only Ann and bob get a date and OK set to true; the rest keep an empty date, which Rows
        // leaves out, and OK as .F.
        foreach (string cRow in new[] { "Ann A 10.5 20240131", "bob A 20 20231205", "Cid B 5.25", "Dan B 4.75", "Eve C 100" })
        {
            string[] c = cRow.Split(' ');
            F.DBAppend();
            F.FieldPut(1, c[0]);
            F.FieldPut(2, c[1]);
            // The invariant culture reads "10.5" the same under any system locale.
            F.FieldPut(3, double.Parse(c[2], System.Globalization.CultureInfo.InvariantCulture));
            if (c.Length > 3)
            {
                F.FieldPut(4, F.SToD(c[3]));
                F.FieldPut(5, true);
            }
        }
    }

    // An empty table of the source's structure, open in a new area.
    private void Target(string cFile)
    {
        Assert.True(F.DBCreate(At(cFile), Stru, "DBFNTX"));
        Assert.True(F.DBUseArea(true, "DBFNTX", At(cFile), "E", false, false));
    }

    private static string Cat()
    {
        // CAT is stored padded to two characters, so it is trimmed before comparing.
        return F.Trim((string)F.__FieldGet("CAT"));
    }

    // Every record of the current area: its fields trimmed (dates as DToS), the empty ones left out, joined by blanks, the records by commas.
    private static string Rows()
    {
        var list = new List<string>();
        F.DBGoTop();
        while (!F.EOF())
        {
            var cells = new List<string>();
            for (uint i = 1; i <= F.FCount(); i++)
            {
                __Usual u = F.FieldGet(i);
                // Dates go through DToS so the text does not depend on the date format setting;
                // empty dates trim to nothing and are dropped.
                string c = (u.IsDate ? F.DToS((__VODate)u) : F.AsString(u)).Trim();
                if (c.Length > 0)
                {
                    cells.Add(c);
                }
            }
            list.Add(string.Join(" ", cells));
            F.DBSkip(1);
        }
        return string.Join(",", list);
    }

    // The records of a table file.
    private string Rows(string cFile)
    {
        uint nOld = F.Select();
        // The file is opened shared and read-only in a new area under alias VIEW, then closed, and
        // the earlier area is selected again, so the caller's current area is kept.
        F.DBUseArea(true, "DBFNTX", At(cFile), "VIEW", true, true);
        string cRows = Rows();
        F.DBCloseArea();
        F.DBSelectArea(nOld);
        return cRows;
    }

    [Fact]
    public void DBCopyCopiesTheRecordsOfAScope()
    {
        Source();
        Assert.True(F.DBCopy(At("all.dbf")));
        // Only NAME and AMT are copied, and only for records whose AMT is over 10.
        Assert.True(F.DBCopy(At("for.dbf"), Row("NAME", "AMT"), new Block(() => (double)F.__FieldGet("AMT") > 10)));
        F.DBGoTo(2);
        // From record 2, the while condition stops at Eve, the first C record.
        Assert.True(F.DBCopy(At("while.dbf"), NIL, NIL, new Block(() => Cat() != "C")));
        F.DBGoTo(4);
        // A next count of 1 from record 4 copies Dan only.
        Assert.True(F.DBCopy(At("next.dbf"), NIL, NIL, NIL, 1));
        // The raw file copy reads back the same records as the full copy.
        Assert.True(F.DBFileCopy(F.DBInfo(23), At("raw.dbf"), F.DBInfo(24)));
        Assert.Equal("S", F.Alias());
        string cAll = "Ann A 10.50 20240131 .T.,bob A 20.00 20231205 .T.,Cid B 5.25 .F.,Dan B 4.75 .F.,Eve C 100.00 .F.";
        Assert.Equal(cAll, Rows("all.dbf"));
        Assert.Equal(cAll, Rows("raw.dbf"));
        Assert.Equal("Ann 10.50,bob 20.00,Eve 100.00", Rows("for.dbf"));
        Assert.Equal("bob A 20.00 20231205 .T.,Cid B 5.25 .F.,Dan B 4.75 .F.", Rows("while.dbf"));
        Assert.Equal("Dan B 4.75 .F.", Rows("next.dbf"));
    }

    [Fact]
    public void DBAppAppendsTheRecordsOfAScopeFromAFile()
    {
        Source();
        // S is closed first so DBApp can open src.dbf itself.
        F.DBCloseArea();
        Target("into.dbf");
        // Only NAME and CAT are taken from the file, so Cid and Dan get AMT 0.00 and an empty
        // date.
        Assert.True(F.DBApp(At("src.dbf"), Row("NAME", "CAT"), new Block(() => Cat() == "B")));
        Assert.True(F.DBApp(At("src.dbf"), NIL, NIL, new Block(() => Cat() == "A")));
        // Next 1 appends the first source record, Ann, a second time.
        Assert.True(F.DBApp(At("src.dbf"), NIL, NIL, NIL, 1));
        Assert.Equal("E", F.Alias());
        Assert.Equal("Cid B 0.00 .F.,Dan B 0.00 .F.,Ann A 10.50 20240131 .T.,bob A 20.00 20231205 .T.,Ann A 10.50 20240131 .T.", Rows());
    }

    [Fact]
    public void SdfFileWrittenByDBCopySDFGivesItsRecordsBack()
    {
        Source();
        Assert.True(F.DBCopySDF(At("out.sdf"), NIL, new Block(() => Cat() == "A")));
        // The lines are fixed-width: NAME 8, CAT 2, AMT 7 with two decimals, the date as YYYYMMDD
        // and OK as T. Each line ends in CR LF, and a 0x1A byte closes the file.
        Assert.Equal("Ann     A   10.5020240131T\r\nbob     A   20.0020231205T\r\n\x1A", File.ReadAllText(At("out.sdf")));
        Target("back.dbf");
        Assert.True(F.DBAppSDF(At("out.sdf")));
        Assert.Equal("Ann A 10.50 20240131 .T.,bob A 20.00 20231205 .T.", Rows());
        // DBCommitAll writes the lines of a text area that is not the current one.
        F.DBCreate(new __Usual[] { At("all.sdf"), Stru, "SDF", true, "ALL" });
        F.DBAppend();
        F.FieldPut(1, "Zed");
        F.DBSelectArea("E");
        Assert.True(F.DBCommitAll());
        Assert.StartsWith("Zed ", File.ReadAllText(At("all.sdf")));
    }

    [Fact]
    public void DelimitedFileWrittenByDBCopyDelimGivesItsRecordsBack()
    {
        Source();
        Assert.True(F.DBCopyDelim(At("out.csv"), ";", NIL, new Block(() => Cat() != "B")));
        // Character fields are quoted and fields are split by the given ";". Eve's empty date
        // stays blank between delimiters, and logicals are written as T or F. Lines end in CR LF,
        // and a 0x1A byte closes the file.
        Assert.Equal("\"Ann\";\"A\";10.50;20240131;T\r\n\"bob\";\"A\";20.00;20231205;T\r\n\"Eve\";\"C\";100.00;;F\r\n\x1A", File.ReadAllText(At("out.csv")));
        Target("back.dbf");
        Assert.True(F.DBAppDelim(At("out.csv"), ";"));
        Assert.Equal("Ann A 10.50 20240131 .T.,bob A 20.00 20231205 .T.,Eve C 100.00 .F.", Rows());
    }

    [Fact]
    public void DBSortOrdersByKeysDescendingAndIgnoringCase()
    {
        Source();
        // /D sorts CAT descending, with ties taken by AMT ascending: Eve, then Dan 4.75 before Cid
        // 5.25, then Ann 10.50 before bob 20.00.
        Assert.True(F.DBSort(At("desc.dbf"), Row("CAT/D", "AMT")));
        // /C ignores case, so bob sorts between Ann and Cid; Eve is filtered out.
        Assert.True(F.DBSort(At("case.dbf"), Row("NAME/C"), new Block(() => Cat() != "C")));
        Assert.Equal("S", F.Alias());
        // VODBSort into an area of another structure fails.
        Assert.True(F.DBCreate(At("other.dbf"), Row(Row("X", "N", 5, 0)), "DBFNTX", true, "O"));
        // Select, called right after DBCreate opened the new area O, gives O's number, which
        // VODBSort then takes as its target.
        uint nOther = F.Select();
        F.DBSelectArea("S");
        Assert.False(F.VODBSort(nOther, new _FIELDNAMES(F.DBStruct(), true), NIL, NIL, NIL, NIL, false, new _FIELDNAMES(Row("NAME"), false)));
        Assert.Equal("Eve,Dan,Cid,Ann,bob", string.Join(",", Array.ConvertAll(Rows("desc.dbf").Split(','), r => r.Split(' ')[0])));
        Assert.Equal("Ann,bob,Cid,Dan", string.Join(",", Array.ConvertAll(Rows("case.dbf").Split(','), r => r.Split(' ')[0])));
    }

    [Fact]
    public void DBTotalSumsEachRunOfAKey()
    {
        Source();
        // The key of the blank record at EOF, "", matches "C" inexactly: the loop must still end there.
        int nKeys = 0;
        // Should the loop not stop at EOF, the counter turns the key into "end" after 100 calls,
        // which matches nothing, and the assertion below fails instead of the test hanging.
        Assert.True(F.DBTotal(At("total.dbf"), new Block(() => ++nKeys > 100 ? "end" : Cat()), Row("AMT")));
        Assert.True(nKeys < 100);
        F.DBGoTop();
        // From the top with a next count of 3, only Ann, bob and Cid are read: A totals 30.50 and
        // B holds Cid alone.
        Assert.True(F.DBTotal(At("next.dbf"), new Block(() => F.__FieldGet("CAT")), Row("AMT"), NIL, NIL, 3));
        // Each run keeps its first record's other fields with the summed AMT: 10.50 + 20.00 =
        // 30.50 for A, and 5.25 + 4.75 = 10.00 for B.
        Assert.Equal("Ann A 30.50 20240131 .T.,Cid B 10.00 .F.,Eve C 100.00 .F.", Rows("total.dbf"));
        Assert.Equal("Ann A 30.50 20240131 .T.,Cid B 5.25 .F.", Rows("next.dbf"));
    }

    [Fact]
    public void DBJoinWritesThePairsTheConditionAccepts()
    {
        Assert.True(F.DBCreate(At("labels.dbf"), Row(Row("CAT", "C", 2, 0), Row("LABEL", "C", 10, 0)), "DBFNTX"));
        Assert.True(F.DBUseArea(true, "DBFNTX", At("labels.dbf"), "L", false, false));
        foreach (string cRow in new[] { "A Alpha", "B Beta", "D Delta" })
        {
            F.DBAppend();
            F.FieldPut(1, cRow.Substring(0, 1));
            F.FieldPut(2, cRow.Substring(2));
        }
        Source();
        // For each record of the current area S, the block compares S's CAT with L's CAT through
        // __FieldGetWa, and L->LABEL takes the label from area L.
        Assert.True(F.DBJoin("L", At("join.dbf"), Row("NAME", "L->LABEL", "AMT"), new Block(() => Cat() == F.Trim((string)F.__FieldGetWa("L", "CAT")))));
        Assert.Equal("S", F.Alias());
        // Eve finds no C label and Delta has no source record, so neither appears.
        Assert.Equal("Ann Alpha 10.50,bob Alpha 20.00,Cid Beta 5.25,Dan Beta 4.75", Rows("join.dbf"));
    }

    [Fact]
    public void MemoTextsAreKeptThroughReopenPackAndZap()
    {
        // Over 700 characters with an embedded CR LF, to check that long memos and their line
        // breaks survive.
        string cLong = new string('x', 700) + "\r\nend";
        Assert.True(F.DBCreate(At("memo.dbf"), Row(Row("ID", "N", 3, 0), Row("NOTES", "M", 10, 0)), "DBFNTX"));
        // Creating an M field under DBFNTX also creates the .dbt memo file.
        Assert.True(File.Exists(At("memo.dbt")));
        Assert.True(F.DBUseArea(true, "DBFNTX", At("memo.dbf"), "M", false, false));
        F.DBAppend();
        F.FieldPut(2, "first");
        F.DBAppend();
        F.FieldPut(2, cLong);
        F.DBCloseArea();
        Assert.True(F.DBUseArea(true, "DBFNTX", At("memo.dbf"), "M", false, false));
        Assert.Equal("first," + cLong, Walk(2));
        F.DBGoTop();
        F.DBDelete();
        // Packing removes the deleted first record and keeps the second record's memo text.
        Assert.True(F.DBPack());
        Assert.Equal(cLong, Walk(2));
        Assert.True(F.DBZap());
        F.DBCloseArea();
        // DBZap also truncates the memo file, leaving 512 bytes.
        Assert.Equal(512, new FileInfo(At("memo.dbt")).Length);
    }

    [Fact]
    public void BlobImportAndExportMoveAMemoThroughAFile()
    {
        File.WriteAllText(At("in.txt"), "imported text\r\n");
        Assert.True(F.DBCreate(At("blob.dbf"), Row(Row("ID", "N", 3, 0), Row("NOTES", "M", 10, 0)), "DBFCDX"));
        Assert.True(F.DBUseArea(true, "DBFCDX", At("blob.dbf"), "B", false, false));
        // Under DBFCDX the memo file is .fpt rather than .dbt.
        Assert.True(File.Exists(At("blob.fpt")));
        F.DBAppend();
        // BLOBImport fills field 2 of the appended record with the file's exact text, trailing
        // line break included.
        Assert.True((bool)F.BLOBImport(2, At("in.txt")));
        Assert.Equal("imported text\r\n", (string)F.FieldGet(2));
        Assert.True(F.BLOBExport(2, At("out.txt")));
        Assert.Equal("imported text\r\n", File.ReadAllText(At("out.txt")));
    }
}
