using System;
using System.Collections.Generic;
using System.IO;
using Vulcan;
using F = VulcanRTFuncs.Functions;

// A temp folder for the tables of one test class; every area is closed and the folder removed after each test.
public abstract class TableFolder : IDisposable
{
    protected readonly string Dir = Path.Combine(Path.GetTempPath(), "dbf-" + Guid.NewGuid().ToString("N"));

    protected TableFolder()
    {
        Directory.CreateDirectory(Dir);
        F.RDDSetDefault("DBFNTX");
        F.SetDeleted(false);
    }

    public void Dispose()
    {
        F.DBCloseAll();
        F.SetDeleted(false);
        Directory.Delete(Dir, true);
    }

    protected string At(string cName)
    {
        return Path.Combine(Dir, cName);
    }

    // A codeblock over a C# function, as compiled code passes one.
    protected sealed class Block : Codeblock
    {
        private readonly Func<__Usual> body;
        public Block(Func<__Usual> body) : base(0) { this.body = body; }
        public override __Usual Eval(params __Usual[] args) { return body(); }
    }

    protected static __Array Row(params __Usual[] values)
    {
        return new __Array(values);
    }

    // The elements of an array, comma-separated.
    protected static string Show(__Array a)
    {
        var list = new List<string>();
        for (int i = 0; i < a.Count; i++)
        {
            list.Add(a.__GetElement(i).ToString().Trim());
        }
        return string.Join(",", list);
    }

    // The value of field nField (0: the record number) of each record from DBGoTop to EOF, trimmed, comma-separated.
    protected static string Walk(uint nField = 0)
    {
        var list = new List<string>();
        F.DBGoTop();
        while (!F.EOF())
        {
            __Usual u = nField == 0 ? F.RecNo() : F.FieldGet(nField);
            list.Add(u.IsString ? ((string)u).Trim() : u.ToString().Trim());
            F.DBSkip(1);
        }
        return string.Join(",", list);
    }
}
