using System;
using System.Collections;
using System.Reflection;
using Vulcan;
using Vulcan.Internal;
using Xunit;
using F = VulcanRTFuncs.Functions;

#pragma warning disable 618 // ErrorBlock() is marked obsolete, as callers still use it

// The error system: messages from the resources, the error block, BREAK out of a sequence,
// error texts and the error dialog.
[Collection("Settings")]
public class ErrorTests
{
    // {|e| _Break(e) }
    sealed class BreakBlock : Codeblock
    {
        public BreakBlock() : base(1)
        {
        }

        public override __Usual Eval(params __Usual[] a)
        {
            return F._Break(_BlockArg(a, 0));
        }
    }

    // BEGIN SEQUENCE body RECOVER USING value END, as compiled code runs it.
    static object Sequence(Action body)
    {
        try
        {
            CompilerServices.EnterBeginSequence();
            try
            {
                body();
            }
            finally
            {
                CompilerServices.ExitBeginSequence();
            }
        }
        catch (Exception ex)
        {
            return ex is VulcanWrappedException ? ((VulcanWrappedException)ex).value : ex;
        }
        return null;
    }

    [Fact]
    public void WrongArgumentRaisesErrorNamingFunctionAndArgument()
    {
        Error e = Assert.Throws<Error>(() => F.Len(new __Usual(5)));
        string msg = e.Message;
        Assert.Contains("VULCANRTFUNCS.FUNCTIONS:LEN", msg);
        Assert.Contains("uValue", msg);
        Assert.Contains("[" + F.ErrString(e.GenCode) + "]", msg);
        Assert.Contains("5 (LONGINT)", msg);
    }

    [Fact]
    public void ErrorBlockCatchesErrorAndBreakLeavesSequence()
    {
        Assert.Equal(42, Sequence(() => F._Break(new __Usual(42))));

        Codeblock old = F.ErrorBlock(new BreakBlock());
        object value;
        try
        {
            // With no table open, DBApp hands its error to the error block.
            value = Sequence(() => F.DBApp(new __Usual("none.dbf")));
        }
        finally
        {
            F.ErrorBlock(old);
        }
        Error e = Assert.IsType<Error>(value);
        Assert.Equal("DBAPP", e.FuncSym.ToString());
        Assert.Equal(35u, e.GenCode);

        // The default block (DefError) throws the error it is given.
        Assert.Same(e, Assert.Throws<Error>(() => F.Eval(F.ErrorBlock(), new __Usual((object)e))));
        // An append-lock error that can default sets NetErr and gives false instead.
        F.NetErr(false);
        Assert.False((bool)F.Eval(F.ErrorBlock(), new __Usual((object)new Error { GenCode = 40, CanDefault = true })));
        Assert.True(F.NetErr());
        F.NetErr(false);
    }

    [Fact]
    public void ErrStringOfKnownAndUnknownCodes()
    {
        Assert.Equal("Argument error", F.ErrString(1));
        Assert.Equal("Unknown error", F.ErrString(999));
        Assert.Equal("File not found", F.DosErrString(2));
        Assert.Equal("Unknown error", F.DosErrString(9999));
    }

    [Fact]
    public void ErrorDialogShowsTheErrorText()
    {
        // This project does not reference System.Windows.Forms: the forms are reached by reflection.
        Type dialog = typeof(F).Assembly.GetType("Vulcan.ErrorDialog");
        Type application = dialog.BaseType.Assembly.GetType("System.Windows.Forms.Application");
        string shown = null;
        // Runs in the dialog's message loop: reads the text of the open error dialog and closes it.
        EventHandler idle = (s, a) => {
            foreach (object f in new ArrayList((ICollection)application.GetProperty("OpenForms").GetValue(null, null)))
            {
                if (dialog.IsInstanceOfType(f))
                {
                    object box = dialog.GetField("ErrorText").GetValue(f);
                    shown = (string)box.GetType().GetProperty("Text").GetValue(box, null);
                    dialog.GetMethod("Close").Invoke(f, null);
                }
            }
        };
        EventInfo idleEvent = application.GetEvent("Idle");
        idleEvent.AddEventHandler(null, idle);
        try
        {
            typeof(F).GetMethod("ErrorDialog", new[] { typeof(Exception) }).Invoke(null, new object[] { Error.ArgumentError("MYFUNC", "cArg", 1, null) });
        }
        finally
        {
            idleEvent.RemoveEventHandler(null, idle);
        }
        Assert.Contains("MYFUNC", shown);
        Assert.Contains("cArg", shown);
    }
}
