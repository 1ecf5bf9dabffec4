/*
 * Tests work areas on the DBF drivers: opening one table under two aliases, writing and reading
 * fields, navigating, deleting, packing, zapping, record and file locks, and error reporting. The
 * People structure is shared by every test. Fill creates a table with it using DBFNTX, opens the
 * table as alias T, and appends one record per name.
 */
using System;
using System.Threading;
using Vulcan;
using Xunit;
using F = VulcanRTFuncs.Functions;

// Work areas over the DBF drivers (stubs/VulcanRDD): tables, records, locks.
[Collection("Settings")]
public class TableTests : TableFolder
{
    /// <summary>
    /// Each row gives a field's name, type, length and decimals.
    /// </summary>
    private static readonly __Array People = Row(Row("NAME", "C", 10, 0), Row("AMOUNT", "N", 8, 2), Row("BORN", "D", 8, 0), Row("ACTIVE", "L", 1, 0));

    private void Fill(string cFile, params string[] aNames)
    {
        Assert.True(F.DBCreate(At(cFile), People, "DBFNTX"));
        Assert.True(F.DBUseArea(true, "DBFNTX", At(cFile), "T", false, false));
        foreach (string cName in aNames)
        {
            F.DBAppend();
            F.FieldPut(1, cName);
        }
    }

    [Fact]
    public void OneTableOpensInTwoAreasUnderTwoAliases()
    {
        Assert.True(F.DBCreate(At("people.dbf"), People));
        Assert.False(F.Used());
        // The fifth argument opens the table shared, which lets the same file open again in a
        // second area.
        Assert.True(F.DBUseArea(true, "DBFNTX", At("people.dbf"), "ONE", true, false));
        uint nOne = F.Select();
        Assert.True(F.DBUseArea(true, "DBFNTX", At("people.dbf"), "TWO", true, false));
        Assert.NotEqual(nOne, F.Select());
        Assert.Equal("TWO", F.Alias());
        Assert.Equal(nOne, F.Select("ONE"));
        Assert.Equal("ONE", F.Alias(nOne));
        __Array aStru = F.DBStruct();
        Assert.Equal(4, aStru.Count);
        // Elements are 0-based, so element 1 is the second field, AMOUNT.
        Assert.Equal("AMOUNT,N,8,2", Show((__Array)aStru.__GetElement(1)));
        Assert.True(F.DBSelectArea("ONE"));
        Assert.True(F.DBCloseArea());
        Assert.False(F.Used());
        Assert.Equal(0u, F.Select("ONE"));
        Assert.NotEqual(0u, F.Select("TWO"));
        F.DBCloseAll();
        Assert.Equal(0u, F.Select("TWO"));
        // After DBCloseAll the selected area is area 1.
        Assert.Equal(1u, F.Select());
    }

    [Fact]
    public void RecordsAreWrittenNavigatedAndReadBackAfterReopening()
    {
        Fill("rec.dbf", "Ann", "Bob", "Cid");
        Assert.Equal(3u, F.RecCount());
        F.DBGoTo(2);
        // FieldPut returns the value it wrote.
        Assert.Equal(-3.25, (double)F.FieldPut(2, -3.25));
        F.FieldPut(3, F.SToD("19850630"));
        F.FieldPut(4, true);
        Assert.True(F.DBCommit());
        F.DBCloseAll();

        // Reopened read-only, so nothing below can change the file.
        Assert.True(F.DBUseArea(true, "DBFNTX", At("rec.dbf"), "T", true, true));
        F.DBGoTo(2);
        // Character fields come back padded with blanks to their width of 10.
        Assert.Equal("Bob       ", (string)F.FieldGet(1));
        Assert.Equal(-3.25, (double)F.FieldGet(2));
        Assert.Equal("19850630", F.DToS((__VODate)F.FieldGet(3)));
        Assert.True((bool)F.FieldGet(4));
        Assert.False(F.EmptyField(2));
        F.DBGoTo(1);
        // A field never written reads as an empty date and as false.
        Assert.True(((__VODate)F.FieldGet(3)).IsEmpty);
        Assert.False((bool)F.FieldGet(4));

        // Skipping back from the first record stays on record 1 and sets BOF.
        Assert.True(F.DBSkip(-1));
        Assert.True(F.BOF());
        Assert.Equal(1, (int)F.RecNo());
        F.DBGoBottom();
        F.DBSkip(1);
        Assert.True(F.EOF());
        // Past the last record the record number is RecCount + 1 = 4.
        Assert.Equal(4, (int)F.RecNo());
        F.DBSkip(-1);
        Assert.Equal(3, (int)F.RecNo());
        Assert.Equal("Ann,Bob,Cid", Walk(1));
    }

    [Fact]
    public void DeletedRecordsAreSkippedRecalledPackedAndZapped()
    {
        Fill("del.dbf", "Ann", "Bob", "Cid");
        F.DBGoTo(2);
        Assert.True(F.DBDelete());
        Assert.True(F.Deleted());
        // A deleted record still walks while SetDeleted is off.
        Assert.Equal("1,2,3", Walk());
        F.SetDeleted(true);
        Assert.Equal("1,3", Walk());
        F.DBGoTo(2);
        Assert.True(F.DBRecall());
        Assert.Equal("1,2,3", Walk());
        F.DBGoTo(1);
        F.DBDelete();
        Assert.True(F.DBPack());
        // Pack removed Ann, the only record deleted at that point.
        Assert.Equal("Bob,Cid", Walk(1));
        Assert.True(F.DBZap());
        Assert.Equal(0u, F.RecCount());
        Assert.True(F.EOF() && F.BOF());
    }

    [Fact]
    public void RecordLocksOfOneAreaKeepOtherAreasOut()
    {
        Fill("lock.dbf", "Ann", "Bob", "Cid");
        F.DBCloseAll();
        F.DBUseArea(true, "DBFNTX", At("lock.dbf"), "A", true, false);
        F.DBUseArea(true, "DBFNTX", At("lock.dbf"), "B", true, false);
        // The lock is taken in B, the area opened last and still selected.
        Assert.True(F.FLock());
        F.DBSelectArea("A");
        // A cannot lock a record while B holds the file lock on the same table.
        Assert.False(F.DBRLock(1));
        F.DBSelectArea("B");
        Assert.True(F.DBUnlock());
        F.DBSelectArea("A");
        Assert.True(F.DBRLock(1));
        Assert.True(F.DBRLock(3));
        Assert.Equal("1,3", Show(F.DBRLockList()));
        F.DBSelectArea("B");
        // B can neither lock record 3 nor lock the file while A holds record locks.
        Assert.False(F.DBRLock(3));
        Assert.False(F.FLock());
        F.DBSelectArea("A");
        Assert.True(F.DBRUnlock(1));
        Assert.Equal("3", Show(F.DBRLockList()));
        Assert.True(F.DBUnlock());
        Assert.Equal("", Show(F.DBRLockList()));
    }

    [Fact]
    public void FirstAreaFailedCreateAndStructureOpen()
    {
        // A new thread starts with the runtime's initial selection: its first DBCreate must work.
        bool lCreated = false;
        // Runs on a new thread, which starts with the runtime's initial selection.
        var t = new Thread(() => lCreated = F.DBCreate(At("first.dbf"), People, "DBFNTX"));
        t.Start();
        t.Join();
        Assert.True(lCreated);
        // A create that fails leaves no area behind.
        Assert.Throws<Error>(() => F.DBCreate(At("nodir/x.dbf"), People, "DBFNTX", true, "BAD"));
        Assert.Equal(0u, F.Select("BAD"));
        // DBUseArea with a structure goes through DBCreate with the driver's name.
        Assert.True(F.DBUseArea(true, "DBFNTX", At("first.dbf"), "S", false, false, People));
        Assert.Equal(4u, F.FCount());
    }

    [Fact]
    public void FieldGetWithoutATableRaisesTheRuntimesError()
    {
        F.DBCloseAll();
        Error e = Assert.Throws<Error>(() => F.FieldGet(1));
        // The error's FuncSym names the runtime function that raised it; DBClearIndex reports
        // ORDLISTCLEAR.
        Assert.Equal("FIELDGET", e.FuncSym.ToString());
        Assert.Equal("ORDLISTCLEAR", Assert.Throws<Error>(() => F.DBClearIndex()).FuncSym.ToString());
    }
}
