/*
 * Tests orders, seeks, filters, LOCATE, DbEval and relations on tables built by Fill with the
 * DBFNTX and DBFCDX drivers. Fill creates NAME, CITY and AGE fields, opens the table under alias T
 * and appends one record per row string. Reopen closes every area, so the table comes back with no
 * order open until DBSetIndex. Walk, At, Row and Show are inherited from TableFolder.
 */
using System;
using Vulcan;
using Xunit;
using F = VulcanRTFuncs.Functions;

// Orders, seeks, filters, LOCATE, DbEval and relations over the DBF drivers.
[Collection("Settings")]
public class OrderTests : TableFolder
{
    private void Fill(string cFile, string cDriver, params string[] aRows)
    {
        F.DBCreate(At(cFile), Row(Row("NAME", "C", 10, 0), Row("CITY", "C", 10, 0), Row("AGE", "N", 3, 0)), cDriver);
        F.DBUseArea(true, cDriver, At(cFile), "T", false, false);
        foreach (string cRow in aRows)
        {
            string[] c = cRow.Split(' ');
            F.DBAppend();
            F.FieldPut(1, c[0]);
            F.FieldPut(2, c[1]);
            F.FieldPut(3, int.Parse(c[2]));
        }
    }

    private void Reopen(string cFile, string cDriver)
    {
        F.DBCloseAll();
        F.DBUseArea(true, cDriver, At(cFile), "T", false, false);
    }

    [Fact]
    public void OrdersAreKeptInTheirBagsSeekedAndFollowAppends()
    {
        Fill("p.dbf", "DBFNTX", "Smith Paris 40", "Adams Rome 25", "Jones Oslo 33");
        Assert.True(F.DBCreateIndex(At("byname.ntx"), "NAME"));
        Assert.True(F.DBCreateIndex(At("bycity.ntx"), "CITY"));
        // The order created last, CITY, is in control: Oslo (3), Paris (1), Rome (2).
        Assert.Equal("3,1,2", Walk());
        Reopen("p.dbf", "DBFNTX");
        // Brown is appended while no order is open.
        F.DBAppend();
        F.FieldPut(1, "Brown");
        F.FieldPut(2, "Bonn");
        Assert.True(F.DBSetIndex(At("byname.ntx")) && F.DBSetIndex(At("bycity.ntx")));
        Assert.Equal(2u, F.IndexCount());
        // The first order set is in control, and it includes the appended record: Adams 2, Brown
        // 4, Jones 3, Smith 1.
        Assert.Equal("2,4,3,1", Walk());
        Assert.True(F.DBReindex());
        Assert.Equal("2,4,3,1", Walk());
        // OrdSetFocus returns the name of the order that had focus before.
        Assert.Equal("BYNAME", F.OrdSetFocus("BYCITY"));
        Assert.Equal("Bonn,Oslo,Paris,Rome", Walk(2));

        F.DBSetOrder(1);
        Assert.True(F.DBSeek("Jones"));
        Assert.Equal(3, (int)F.RecNo());
        // Jones is the third key in name order, after Adams and Brown.
        Assert.Equal(3u, F.OrdKeyNo());
        // "Bro" matches as a prefix of Brown.
        Assert.True(F.DBSeek("Bro"));
        Assert.False(F.DBSeek("Zed", false));
        Assert.True(F.EOF());
        // A soft seek that finds nothing stops on the next greater key, Jones in record 3, and
        // still returns false.
        Assert.False(F.DBSeek("C", true));
        Assert.Equal(3, (int)F.RecNo());
        F.DBAppend();
        F.FieldPut(1, "Carter");
        Assert.True(F.DBSeek("Carter"));
        Assert.Equal(5, F.OrdKeyCount());
    }

    [Fact]
    public void DescendingUniqueAndDestroyedOrders()
    {
        Fill("u.dbf", "DBFCDX", "Smith Paris 40", "Adams Rome 25", "Adams Lima 19");
        // Only the eleventh argument is set, and it makes the next created order descending.
        F.OrdCondSet(__Usual._NIL, __Usual._NIL, __Usual._NIL, __Usual._NIL, __Usual._NIL, __Usual._NIL, __Usual._NIL, __Usual._NIL, __Usual._NIL, __Usual._NIL, true);
        Assert.True(F.OrdCreate(At("tags.cdx"), "TAGE", "AGE"));
        Assert.True(F.OrdDescend());
        Assert.Equal("40,25,19", Walk(3));
        Assert.True(F.DBSeek(25));
        Assert.Equal(2, (int)F.RecNo());
        // With the unique flag the two Adams keys collapse into one, kept for record 2.
        Assert.True(F.OrdCreate(At("tags.cdx"), "TNAME", "NAME", __Usual._NIL, true));
        Assert.True(F.OrdIsUnique());
        Assert.Equal("2,1", Walk());
        Assert.True(F.OrdDestroy("TNAME"));
        Assert.Equal(1u, F.IndexCount());
        Reopen("u.dbf", "DBFCDX");
        F.DBSetIndex(At("tags.cdx"));
        // The destroyed tag is also gone from tags.cdx after the table is reopened.
        Assert.Equal(1u, F.IndexCount());
        Assert.Equal("AGE", F.OrdKey());
    }

    [Fact]
    public void FiltersLocateAndDbEvalKeepToTheirScope()
    {
        Fill("f.dbf", "DBFNTX", "Anna A 10", "Bert B 25", "Carl C 5", "Dora D 40", "Eve E 15");
        F.DBGoTo(2);
        F.DBDelete();
        // The block decides which records pass, and the text is what DBFilter reports.
        Assert.True(F.DBSetFilter(new Block(() => (double)F.__FieldGet("AGE") > 12), "AGE > 12"));
        // Bert, Dora and Eve pass AGE > 12; record 2 still shows because it is deleted only.
        Assert.Equal("2,4,5", Walk());
        F.SetDeleted(true);
        Assert.Equal("4,5", Walk());
        Assert.Equal("AGE > 12", F.DBFilter());
        F.DBClearFilter();
        Assert.Equal("1,3,4,5", Walk());

        Assert.True(F.DBLocate(new Block(() => (double)F.__FieldGet("AGE") > 12)));
        Assert.Equal(4, (int)F.RecNo());
        Assert.True(F.DBContinue() && F.Found());
        Assert.Equal(5, (int)F.RecNo());
        F.DBContinue();
        Assert.True(!F.Found() && F.EOF());
        F.DBGoTop();
        // The while block stops the scan at Dora (age 40, not below 12) before any record passes
        // AGE > 12, so nothing is found and the scan rests on record 4.
        Assert.False(F.DBLocate(new Block(() => (double)F.__FieldGet("AGE") > 12), new Block(() => (double)F.__FieldGet("AGE") < 12)));
        Assert.Equal(4, (int)F.RecNo());

        string cSeen = "";
        F.DBGoTo(3);
        // The count 2 evaluates records 3 and 4 only, starting at the current record.
        Assert.True(F.VODBEval(new Block(() => cSeen += F.RecNo().ToString()), __Usual._NIL, __Usual._NIL, 2, __Usual._NIL, false));
        Assert.Equal("34", cSeen);
    }

    [Fact]
    public void TheChildOfARelationFollowsItsParent()
    {
        Fill("child.dbf", "DBFNTX", "P2 bolt 0", "P1 nail 0", "P3 gear 0");
        F.DBCreateIndex(At("child.ntx"), "NAME");
        F.DBCreate(At("parent.dbf"), Row(Row("ID", "C", 3, 0)), "DBFNTX");
        F.DBUseArea(true, "DBFNTX", At("parent.dbf"), "P", false, false);
        foreach (string cId in new[] { "P1", "P3", "P9" })
        {
            F.DBAppend();
            F.FieldPut(1, cId);
        }
        // Each parent move seeks the parent's ID in the child's NAME order.
        Assert.True(F.DBSetRelation("T", new Block(() => F.__FieldGet("ID")), "ID"));
        Assert.Equal(F.Select("T"), F.DBRSelect(1));
        string cChild = "";
        F.DBGoTop();
        while (!F.EOF())
        {
            cChild += F.__FieldGetWa("T", "CITY").ToString().Trim() + ",";
            F.DBSkip(1);
        }
        // P1 finds nail and P3 finds gear; P9 has no match, so the child is at EOF and its CITY is
        // blank.
        Assert.Equal("nail,gear,,", cChild);
        F.DBGoTo(2);
        Assert.True(F.DBClearRelation());
        F.DBGoTo(1);
        // Once the relation is cleared, moving the parent no longer moves the child, which stays
        // on gear.
        Assert.Equal("gear", F.__FieldGetWa("T", "CITY").ToString().Trim());
        Assert.Equal(0u, F.DBRSelect(1));
    }
}
