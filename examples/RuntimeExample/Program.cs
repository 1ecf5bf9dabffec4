// RuntimeExample: a short program that uses the runtime (VulcanRTFuncs.dll) as a caller does:
// string functions, a date under SetDateFormat, an array sorted with a codeblock, a macro, and a
// table created, filled and listed through the work-area functions.
using System;
using System.IO;
using System.Linq;
using Vulcan;
using static VulcanRTFuncs.Functions;

internal static class Program
{
    // {|a, b| Len(a) < Len(b)}: the shorter name first.
    private sealed class ShorterFirst : Codeblock
    {
        /// <summary>
        /// The 2 matches the two arguments that Eval reads.
        /// </summary>
        public ShorterFirst() : base(2) { }
        public override __Usual Eval(params __Usual[] args) => ((string)args[0]).Length < ((string)args[1]).Length;
    }

    private static void Main()
    {
        string name = "  ada lovelace  ";
        Console.WriteLine("AllTrim: [{0}]  Proper: [{1}]  Upper: [{2}]", AllTrim(name), Proper(AllTrim(name)), Upper(AllTrim(name)));
        // At searches the untrimmed name, so the two leading spaces count toward the position it
        // reports.
        Console.WriteLine("PadL: [{0}]  PadR: [{1}]  StrTran: [{2}]  At: {3}", PadL("42", 6, "0"), PadR("left", 8, "."), StrTran(AllTrim(name), "a", "4"), At("love", name));

        SetDateFormat("dd.mm.yyyy");
        __VODate d = ConDate(2024, 2, 28);
        // 2024 is a leap year, so 28 February plus 2 days gives 1 March. The date goes through
        // __Usual to be added to and is cast back for DToC.
        Console.WriteLine("Date: {0}  plus 2 days: {1}  {2} {3}  DToS: {4}", DToC(d), DToC((__VODate)((__Usual)d + 2)), CDoW(d), CMonth(d), DToS(d));

        __Array names = new __Array(new __Usual[] { "Grace", "Ada", "Barbara", "Alan" });
        // With "Grace", "Ada", "Barbara" and "Alan" of lengths 5, 3, 7 and 4, the codeblock order
        // yields Ada, Alan, Grace, Barbara.
        ASort(names, __Usual._NIL, __Usual._NIL, new ShorterFirst());
        Console.WriteLine("Sorted by length: {0}", string.Join(", ", Enumerable.Range(0, (int)ALen(names)).Select(i => (string)names.__GetElement(i))));

        Console.WriteLine("Macro: {0}  MExec: {1}", Evaluate("Upper('vulcan') + Str(6 * 7, 3)"), MExec(MCompile("SubStr('runtime', 1, 3) + '!'")));

        string table = Path.Combine(Path.GetTempPath(), "RuntimeExample.dbf");
        __Array structure = new __Array(new __Usual[] {
            new __Array(new __Usual[] { "NAME", "C", 10, 0 }),
            new __Array(new __Usual[] { "BORN", "N", 4, 0 }) });
        // The default driver is set before DBCreate and DBUseArea, which name none.
        RDDSetDefault("DBFNTX");
        DBCreate(table, structure);
        DBUseArea(true, __Usual._NIL, table, "PEOPLE");
        foreach (__Usual[] row in new[] { new __Usual[] { "Ada", 1815 }, new __Usual[] { "Grace", 1906 }, new __Usual[] { "Alan", 1912 } })
        {
            // DBAppend makes the new blank record current, so the FieldPut calls that follow fill
            // it by position: 1 is NAME and 2 is BORN.
            DBAppend();
            FieldPut(1, row[0]);
            FieldPut(2, row[1]);
        }
        DBGoTop();
        while (!EOF())
        {
            Console.WriteLine("Record: {0} {1}", FieldGet(1), FieldGet(2));
            DBSkip();
        }
        // The area is closed first so that the table file is no longer held open when FErase
        // deletes it.
        DBCloseArea();
        FErase(table);
    }
}
