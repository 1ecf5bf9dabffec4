/*
 * Checks the runtime's array functions on __Array values: creating, growing and shrinking,
 * scanning, sorting, evaluating, copying, cloning and protecting. Positions passed to the F
 * functions are one-based, while __GetElement and __SetElement are zero-based, so the tests use
 * both. FuncBlock wraps a C# delegate as a Codeblock so the functions can call back into test
 * code. Show prints an array as a comma list, with NIL for unset elements.
 */
using System;
using System.Threading.Tasks;
using Vulcan;
using Xunit;
using F = VulcanRTFuncs.Functions;

public class ArrayTests
{
    private sealed class FuncBlock : Codeblock
    {
        private readonly Func<__Usual[], __Usual> body;
        public FuncBlock(int pCount, Func<__Usual[], __Usual> body) : base(pCount) { this.body = body; }
        /// <summary>
        /// The whole argument array goes to the delegate, so a test can see how many arguments the
        /// caller passed.
        /// </summary>
        public override __Usual Eval(params __Usual[] args) { return body(args); }
    }

    private static __Array Ints(params int[] values)
    {
        __Array a = new __Array();
        foreach (int v in values)
            a.Add((__Usual)v);
        return a;
    }

    private static string Show(__Array a)
    {
        string s = "";
        for (int i = 0; i < a.Count; i++)
        {
            __Usual u = a.__GetElement(i);
            s += (u.IsNil ? "NIL" : u.ToString()) + (i < a.Count - 1 ? "," : "");
        }
        return s;
    }

    [Fact]
    public void ArrayNewAndResizingFunctionsKeepOneBasedPositions()
    {
        // Each row is a separate array, and every element starts as NIL.
        __Array grid = F.ArrayNew((__Usual)2, (__Usual)3);
        Assert.Equal(2, grid.Count);
        Assert.Equal(3, ((__Array)grid.__GetElement(1)).Count);
        Assert.NotSame((__Array)grid.__GetElement(0), (__Array)grid.__GetElement(1));
        Assert.True(grid.__GetElement(1, 2).IsNil);

        __Array a = Ints(1, 2, 3);
        // AAdd grows the array in place and returns the added value.
        Assert.Equal(9, (int)F.AAdd(a, (__Usual)9));
        Assert.Equal("1,2,3,9", Show(a));
        Assert.Equal(9, (int)F.ATail(a));
        // ATail of an empty array gives NIL rather than failing.
        Assert.True(F.ATail(new __Array()).IsNil);
        // AIns keeps the length: NIL goes in at position 2 and the last value, 9, falls off; ADel
        // then shifts left and leaves NIL at the end.
        Assert.Equal("1,NIL,2,3", Show(F.AIns(a, 2)));
        Assert.Equal("1,2,3,NIL", Show(F.ADel(a, 2)));
        Assert.Equal("1,2", Show(F.ASize(a, 2)));
        // Growing with ASize pads with NIL.
        Assert.Equal("1,2,NIL", Show(F.ASize(a, 3)));
        Assert.Equal("7,7,7", Show(F.AFill((__Usual)a, (__Usual)7)));
        // Start 2 with no count fills to the end; start 2 with count 1 fills a single element.
        Assert.Equal("7,0,0", Show(F.AFill((__Usual)a, (__Usual)0, (__Usual)2)));
        Assert.Equal("7,5,0", Show(F.AFill((__Usual)a, (__Usual)5, (__Usual)2, (__Usual)1)));
    }

    [Fact]
    public void AScanFindsValuesAndBlockMatchesOrReturnsZero()
    {
        __Usual a = (__Usual)Ints(3, 2, 3, 8);
        // AScan returns a one-based position, or 0 when nothing matches.
        Assert.Equal(1u, F.AScan(a, (__Usual)3));
        Assert.Equal(3u, F.AScan(a, (__Usual)3, (__Usual)2));
        // Start 1 and count 3 cover 3,2,3, so the 8 at position 4 is never looked at.
        Assert.Equal(0u, F.AScan(a, (__Usual)8, (__Usual)1, (__Usual)3));
        // With no start and a count of -2, the scan runs backwards over the last two elements, 8
        // and then 3, and finds position 3.
        Assert.Equal(3u, F.AScan(a, (__Usual)3, __Usual._NIL, (__Usual)(-2)));
        Assert.Equal(0u, F.AScan(a, (__Usual)7));
        // A start past the end gives 0.
        Assert.Equal(0u, F.AScan(a, (__Usual)3, (__Usual)5));

        // Given a block instead of a value, AScan calls it with each element and matches the first
        // one for which it returns true.
        __Usual bigger = (__Usual)new FuncBlock(1, x => (__Usual)((int)x[0] > 2));
        Assert.Equal(1u, F.AScan(a, bigger));
        Assert.Equal(3u, F.AScan(a, bigger, (__Usual)2));
        Assert.Equal(0u, F.AScan(a, (__Usual)new FuncBlock(1, x => (__Usual)false)));
    }

    [Fact]
    public void ASortAndAEvalRunOverTheGivenRange()
    {
        // NIL sorts before the numbers.
        Assert.Equal("NIL,1,2,3", Show(F.ASort((__Usual)new __Array((__Usual)3, __Usual._NIL, (__Usual)1, (__Usual)2))));
        Assert.Equal("9,6,7,8,5", Show(F.ASort((__Usual)Ints(9, 8, 7, 6, 5), (__Usual)2, (__Usual)3)));
        __Usual descending = (__Usual)new FuncBlock(2, x => (__Usual)((int)x[0] > (int)x[1]));
        // The block says whether x[0] goes before x[1], so > sorts in descending order and the two
        // 1s end up together.
        Assert.Equal("4,3,1,1", Show(F.ASort((__Usual)Ints(1, 4, 1, 3), __Usual._NIL, __Usual._NIL, descending)));

        int sum = 0;
        int args = 0;
        Codeblock add = new FuncBlock(1, x => { sum += (int)x[0]; args = x.Length; return __Usual._NIL; });
        // AEval calls the block once per element and passes that one element.
        F.AEval(Ints(1, 2, 3), add);
        Assert.Equal(6, sum);
        Assert.Equal(1, args);
        sum = 0;
        // Start 2 and count 1 visit only the value 2.
        F.AEval(Ints(1, 2, 3), add, (__Usual)2, (__Usual)1);
        Assert.Equal(2, sum);
    }

    [Fact]
    public void ACopyACloneAndArrayProtect()
    {
        // ACopy copies as many elements as the source has, so the target's fourth element stays 0.
        Assert.Equal("1,2,3,0", Show(F.ACopy((__Usual)Ints(1, 2, 3), (__Usual)Ints(0, 0, 0, 0))));
        // Source start 2, count 1 and target position 4 put the value 2 in the last slot.
        Assert.Equal("0,0,0,2", Show(F.ACopy((__Usual)Ints(1, 2, 3), (__Usual)Ints(0, 0, 0, 0), (__Usual)2, (__Usual)1, (__Usual)4)));
        // An array added to itself doubles once.
        __Array twice = Ints(1, 2);
        // The add runs on a task with a timeout, so if appending an array to itself never ended,
        // the test would fail instead of hanging.
        Assert.True(Task.Run(() => twice.Add(twice)).Wait(5000));
        Assert.Equal("1,2,1,2", Show(twice));

        __Array inner = Ints(1, 2);
        // AClone copies nested arrays too, so changing inner afterwards leaves the clone's copy
        // unchanged.
        __Array clone = F.AClone(new __Array((__Usual)inner, (__Usual)3));
        inner.__SetElement((__Usual)99, 0);
        Assert.Equal("1,2", Show((__Array)clone.__GetElement(0)));

        __Array locked = F.ArrayProtect(Ints(1));
        // A protected array refuses both growth and element writes with Vulcan.Error until
        // ArrayDeprotect lifts the protection.
        Assert.Throws<Vulcan.Error>(() => F.AAdd(locked, (__Usual)2));
        Assert.Throws<Vulcan.Error>(() => locked.__SetElement((__Usual)2, 0));
        F.ArrayDeprotect(locked);
        F.AAdd(locked, (__Usual)2);
        Assert.Equal("1,2", Show(locked));
    }
}
