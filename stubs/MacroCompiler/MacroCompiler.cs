// Stand-in for the runtime's separate macro compiler assembly (VulcanMacroCompiler.dll), which
// Vulcan.Runtime.State.MacroCompiler loads by name from beside VulcanRTFuncs.dll. It compiles what
// the runtime hands it and no more: literals, the language's operators, parentheses, calls of the
// runtime's functions (and of the application module's), IIF, field names of the current work area,
// alias->field and codeblock literals. The result is a small tree that is walked on evaluation;
// every operator is the runtime's own __Usual operator, so the semantics match the language.

using System;
using System.Collections.Generic;
using System.Globalization;
using System.Reflection;
using System.Runtime.ExceptionServices;
using Vulcan;
using Vulcan.Internal;
using Vulcan.Runtime;

namespace VulcanMacroCompiler
{
    /// <summary>The compiler that State.MacroCompiler finds: the first exported IMacroCompiler.</summary>
    public class MacroCompiler : IMacroCompiler
    {
        // Numbers below 2800 are errors in the expression; above 2799 unknown references (Type() gives "U").
        internal const int ErrSyntax = 2001;
        internal const int ErrNoOverload = 2002;
        internal const int ErrUnknownFunction = 2801;

        /// <summary>
        /// Compiles macro. A codeblock literal ("{|a, b| e1, e2}") sets isCodeblock and gives a block
        /// with that many parameters; any other expression gives a block with PCount -1 that
        /// evaluates the expression. Syntax errors throw MacroCompilerException here. A function that
        /// does not exist throws MacroCompilerException (ErrUnknownFunction) when it is called, not
        /// here: Evaluate turns every compile error into an argument error, and Type() answers "U"
        /// only for a MacroCompilerException raised while evaluating. voCompatibleSyntax changes
        /// nothing in this compiler.
        /// </summary>
        public ICodeblock Compile(string macro, bool voCompatibleSyntax, Module module, ref bool isCodeblock)
        {
            Parser parser = new Parser(macro ?? "", module);
            Node node = parser.ParseMacro();
            BlockNode block = node as BlockNode;
            if (block != null)
            {
                isCodeblock = true;
                return new MacroBlock(block, null, block.ParamCount);
            }
            isCodeblock = false;
            return new MacroBlock(new BlockNode(0, new Node[] { node }, macro), null, -1);
        }
    }

    /// <summary>A compiled block; the outer frame holds the parameters of enclosing blocks.</summary>
    internal sealed class MacroBlock : ICodeblock
    {
        private readonly BlockNode def;
        private readonly Frame outer;
        private readonly int pCount;

        internal MacroBlock(BlockNode def, Frame outer, int pCount)
        {
            this.def = def;
            this.outer = outer;
            this.pCount = pCount;
        }

        /// <summary>Missing arguments are NIL, extra ones are ignored; the last expression is the result.</summary>
        public object EvalBlock(params object[] args)
        {
            __Usual[] locals = new __Usual[def.ParamCount];
            for (int i = 0; i < locals.Length && args != null && i < args.Length; i++)
            {
                locals[i] = new __Usual(args[i]);
            }
            Frame frame = new Frame(locals, outer);
            __Usual result = __Usual._NIL;
            foreach (Node n in def.Body)
            {
                result = n.Eval(frame);
            }
            return __Usual.ToObject(result);
        }

        public int PCount()
        {
            return pCount;
        }
    }

    internal sealed class Frame
    {
        internal readonly __Usual[] Locals;
        internal readonly Frame Parent;

        internal Frame(__Usual[] locals, Frame parent)
        {
            Locals = locals;
            Parent = parent;
        }
    }

    #region Tree

    internal abstract class Node
    {
        internal abstract __Usual Eval(Frame frame);
    }

    internal sealed class ConstNode : Node
    {
        private readonly __Usual value;

        internal ConstNode(__Usual value)
        {
            this.value = value;
        }

        internal override __Usual Eval(Frame frame)
        {
            return value;
        }
    }

    /// <summary>A parameter of the block depth levels out from the current one.</summary>
    internal sealed class ParamNode : Node
    {
        private readonly int depth;
        private readonly int index;

        internal ParamNode(int depth, int index)
        {
            this.depth = depth;
            this.index = index;
        }

        internal override __Usual Eval(Frame frame)
        {
            for (int i = 0; i < depth; i++)
            {
                frame = frame.Parent;
            }
            return frame.Locals[index];
        }
    }

    /// <summary>A field of the current work area, or alias->field.</summary>
    internal sealed class FieldNode : Node
    {
        private readonly string alias;
        private readonly string name;

        internal FieldNode(string alias, string name)
        {
            this.alias = alias;
            this.name = name;
        }

        internal override __Usual Eval(Frame frame)
        {
            if (alias == null || string.Equals(alias, "FIELD", StringComparison.OrdinalIgnoreCase) || string.Equals(alias, "_FIELD", StringComparison.OrdinalIgnoreCase))
            {
                return VulcanRTFuncs.Functions.__FieldGet(name);
            }
            return VulcanRTFuncs.Functions.__FieldGetWa(alias, name);
        }
    }

    internal sealed class BlockNode : Node
    {
        internal readonly int ParamCount;
        internal readonly Node[] Body;
        internal readonly string Source;

        internal BlockNode(int paramCount, Node[] body, string source)
        {
            ParamCount = paramCount;
            Body = body;
            Source = source;
        }

        /// <summary>A block inside an expression becomes a runtime Codeblock closing over frame.</summary>
        internal override __Usual Eval(Frame frame)
        {
            return new _Codeblock(new MacroBlock(this, frame, ParamCount), Source);
        }
    }

    internal sealed class IifNode : Node
    {
        private readonly Node cond, whenTrue, whenFalse;

        internal IifNode(Node cond, Node whenTrue, Node whenFalse)
        {
            this.cond = cond;
            this.whenTrue = whenTrue;
            this.whenFalse = whenFalse;
        }

        internal override __Usual Eval(Frame frame)
        {
            return (bool)cond.Eval(frame) ? whenTrue.Eval(frame) : whenFalse.Eval(frame);
        }
    }

    internal sealed class UnaryNode : Node
    {
        private readonly string op;
        private readonly Node operand;

        internal UnaryNode(string op, Node operand)
        {
            this.op = op;
            this.operand = operand;
        }

        internal override __Usual Eval(Frame frame)
        {
            __Usual u = operand.Eval(frame);
            if (op == "-")
            {
                return -u;
            }
            return !u;
        }
    }

    internal sealed class BinaryNode : Node
    {
        private readonly string op;
        private readonly Node left, right;

        internal BinaryNode(string op, Node left, Node right)
        {
            this.op = op;
            this.left = left;
            this.right = right;
        }

        internal override __Usual Eval(Frame frame)
        {
            __Usual l = left.Eval(frame);
            switch (op)
            {
                case ".AND.":
                    return (bool)l && (bool)right.Eval(frame);
                case ".OR.":
                    return (bool)l || (bool)right.Eval(frame);
            }
            __Usual r = right.Eval(frame);
            switch (op)
            {
                case "+": return l + r;
                case "-": return l - r;
                case "*": return l * r;
                case "/": return l / r;
                case "%": return l % r;
                case "^": return Math.Pow((double)l, (double)r);
                case "=": return __Usual.__InexactEquals(l, r);
                case "==": return l == r;
                case "!=": return __Usual.__InexactNotEquals(l, r);
                case "<": return l < r;
                case ">": return l > r;
                case "<=": return l <= r;
                case ">=": return l >= r;
                default: return VulcanRTFuncs.Functions.At((string)l, (string)r) > 0;  // "$"
            }
        }
    }

    /// <summary>
    /// A function call. The candidates are found when compiling; the overload is picked on each
    /// call from the argument count and the values' types.
    /// </summary>
    internal sealed class CallNode : Node
    {
        private readonly string name;
        private readonly List<MethodInfo> candidates;
        private readonly Node[] args;

        internal CallNode(string name, List<MethodInfo> candidates, Node[] args)
        {
            this.name = name;
            this.candidates = candidates;
            this.args = args;
        }

        internal override __Usual Eval(Frame frame)
        {
            if (candidates == null)
            {
                throw new MacroCompilerException(MacroCompiler.ErrUnknownFunction, "Unknown function '" + name + "'");
            }
            __Usual[] values = new __Usual[args.Length];
            for (int i = 0; i < args.Length; i++)
            {
                values[i] = args[i].Eval(frame);
            }
            MethodInfo best = null;
            object[] bestArgs = null;
            int bestScore = -1;
            foreach (MethodInfo m in candidates)
            {
                object[] converted;
                int score;
                if (Binder.TryBind(m, values, out converted, out score) && score > bestScore)
                {
                    best = m;
                    bestArgs = converted;
                    bestScore = score;
                }
            }
            if (best == null)
            {
                throw new MacroCompilerException(MacroCompiler.ErrNoOverload, "No overload of function '" + name + "' takes these " + args.Length.ToString() + " argument(s)");
            }
            object result;
            try
            {
                result = best.Invoke(null, bestArgs);
            }
            catch (TargetInvocationException e)
            {
                ExceptionDispatchInfo.Capture(e.InnerException).Throw();
                throw;
            }
            if (best.ReturnType == typeof(void))
            {
                return __Usual._NIL;
            }
            return new __Usual(result, best.ReturnType);
        }
    }

    #endregion

    #region Function lookup and argument binding

    internal static class Binder
    {
        private static readonly Dictionary<Module, Dictionary<string, List<MethodInfo>>> tables = new Dictionary<Module, Dictionary<string, List<MethodInfo>>>();

        /// <summary>
        /// The public static methods named name (any case): first those of the public types of the
        /// application module, then those of VulcanRTFuncs.Functions. Null when there is none.
        /// </summary>
        internal static List<MethodInfo> Find(Module module, string name)
        {
            Dictionary<string, List<MethodInfo>> table;
            lock (tables)
            {
                Module key = module ?? typeof(VulcanRTFuncs.Functions).Module;
                if (!tables.TryGetValue(key, out table))
                {
                    table = new Dictionary<string, List<MethodInfo>>(StringComparer.OrdinalIgnoreCase);
                    if (key != typeof(VulcanRTFuncs.Functions).Module)
                    {
                        Type[] types;
                        try
                        {
                            types = key.GetTypes();
                        }
                        catch (ReflectionTypeLoadException e)
                        {
                            types = e.Types;
                        }
                        foreach (Type t in types)
                        {
                            if (t != null && t.IsVisible && !t.ContainsGenericParameters)
                            {
                                Add(table, t);
                            }
                        }
                    }
                    Add(table, typeof(VulcanRTFuncs.Functions));
                    tables.Add(key, table);
                }
            }
            List<MethodInfo> list;
            return table.TryGetValue(name, out list) ? list : null;
        }

        private static void Add(Dictionary<string, List<MethodInfo>> table, Type t)
        {
            foreach (MethodInfo m in t.GetMethods(BindingFlags.Public | BindingFlags.Static | BindingFlags.DeclaredOnly))
            {
                if (m.IsSpecialName || m.ContainsGenericParameters)
                {
                    continue;
                }
                List<MethodInfo> list;
                if (!table.TryGetValue(m.Name, out list))
                {
                    list = new List<MethodInfo>();
                    table.Add(m.Name, list);
                }
                list.Add(m);
            }
        }

        /// <summary>
        /// Converts the arguments for m. A params __Usual[] method (clipper calling convention)
        /// takes them packed and scores lowest; otherwise each argument must convert to its
        /// parameter (those past the fixed ones to the element type of a params array), missing
        /// trailing ones must be optional or USUAL (NIL), and the score sums how well each value fits.
        /// </summary>
        internal static bool TryBind(MethodInfo m, __Usual[] values, out object[] converted, out int score)
        {
            ParameterInfo[] ps = m.GetParameters();
            converted = null;
            score = 0;
            bool hasParams = ps.Length > 0 && ps[ps.Length - 1].IsDefined(typeof(ParamArrayAttribute), false);
            if (ps.Length == 1 && ps[0].ParameterType == typeof(__Usual[]) && (hasParams || m.IsDefined(typeof(ClipperCallingConventionAttribute), false)))
            {
                converted = new object[] { values.Clone() };
                score = 1;
                return true;
            }
            int fixedCount = hasParams ? ps.Length - 1 : ps.Length;
            if (!hasParams && values.Length > ps.Length)
            {
                return false;
            }
            object[] result = new object[ps.Length];
            int total = hasParams ? 5 : 10;
            int s;
            for (int i = 0; i < fixedCount; i++)
            {
                Type pt = ps[i].ParameterType;
                if (pt.IsByRef)
                {
                    pt = pt.GetElementType();
                }
                if (i < values.Length)
                {
                    if (!TryConvert(values[i], pt, out result[i], out s))
                    {
                        return false;
                    }
                    total += s;
                }
                else if (ps[i].IsOptional)
                {
                    result[i] = ps[i].HasDefaultValue ? ps[i].DefaultValue : Type.Missing;
                }
                else if (pt == typeof(__Usual))
                {
                    result[i] = __Usual._NIL;
                }
                else
                {
                    return false;
                }
            }
            if (hasParams)
            {
                Type et = ps[fixedCount].ParameterType.GetElementType();
                Array rest = Array.CreateInstance(et, Math.Max(0, values.Length - fixedCount));
                for (int j = 0; j < rest.Length; j++)
                {
                    object v;
                    if (!TryConvert(values[fixedCount + j], et, out v, out s))
                    {
                        return false;
                    }
                    rest.SetValue(v, j);
                }
                result[fixedCount] = rest;
            }
            converted = result;
            score = total;
            return true;
        }

        /// <summary>Converts u to t through the runtime's own __Usual conversions; score 3 exact, 2 converted, 0 from NIL.</summary>
        private static unsafe bool TryConvert(__Usual u, Type t, out object value, out int score)
        {
            value = null;
            score = 2;
            if (t == typeof(__Usual))
            {
                value = u;
                return true;
            }
            object raw = __Usual.ToObject(u);
            if (t == typeof(object))
            {
                value = raw;
                score = 1;
                return true;
            }
            if (raw != null && t.IsInstanceOfType(raw))
            {
                value = raw;
                score = 3;
                return true;
            }
            bool nil = u.IsNil;
            if (nil)
            {
                score = 0;
            }
            if (t.IsEnum)
            {
                if (!u.IsInteger)
                {
                    return false;
                }
                value = Enum.ToObject(t, (long)u);
                return true;
            }
            if (u.IsNumeric || nil)
            {
                switch (Type.GetTypeCode(t))
                {
                    case TypeCode.Int32: value = (int)u; return true;
                    case TypeCode.UInt32: value = (uint)u; return true;
                    case TypeCode.Int16: value = (short)u; return true;
                    case TypeCode.UInt16: value = (ushort)u; return true;
                    case TypeCode.Byte: value = unchecked((byte)(long)u); return true;
                    case TypeCode.SByte: value = unchecked((sbyte)(long)u); return true;
                    case TypeCode.Int64: value = (long)u; return true;
                    case TypeCode.UInt64: value = unchecked((ulong)(long)u); return true;
                    case TypeCode.Double: value = (double)u; return true;
                    case TypeCode.Single: value = (float)(double)u; return true;
                    case TypeCode.Decimal: value = (decimal)(double)u; return true;
                }
                if (t == typeof(__VOFloat))
                {
                    value = (__VOFloat)u;
                    return true;
                }
            }
            bool text = u.IsString || u.UsualType == UsualType.PSZ;
            if (t == typeof(string) && (text || u.IsSymbol || nil))
            {
                value = (string)u;
                return true;
            }
            if (t == typeof(__Symbol) && (text || nil))
            {
                value = (__Symbol)u;
                return true;
            }
            if (t == typeof(PszString) && (text || u.IsPtr || nil))
            {
                value = (PszString)u;
                return true;
            }
            if ((t == typeof(IntPtr) || t.IsPointer) && (u.IsPtr || u.UsualType == UsualType.PSZ || u.IsInteger || nil))
            {
                IntPtr p = (IntPtr)u;
                value = t.IsPointer ? Pointer.Box((void*)p, t) : (object)p;
                return true;
            }
            if (nil)
            {
                if (t == typeof(bool))
                {
                    value = false;
                    return true;
                }
                if (t == typeof(__VODate))
                {
                    value = (__VODate)u;
                    return true;
                }
                if (!t.IsValueType)
                {
                    return true;
                }
            }
            return false;
        }
    }

    #endregion

    #region Parser

    internal enum TokenKind
    {
        End,
        Number,
        String,
        Ident,
        Logic,
        Op
    }

    internal sealed class Token
    {
        internal TokenKind Kind;
        internal string Text;     // operator or identifier text; the string's contents
        internal __Usual Value;   // Number and Logic
        internal int Pos;         // 1-based position in the macro
    }

    /// <summary>
    /// Recursive descent over the language's precedence, lowest first: .OR., .AND., .NOT. / !,
    /// comparisons (= == != &lt;&gt; # &lt; &gt; &lt;= &gt;= $), + -, * / %, ^ **, unary minus.
    /// </summary>
    internal sealed class Parser
    {
        private readonly string src;
        private readonly Module module;
        private readonly List<Token> tokens;
        private int next;
        // Parameter names of the enclosing codeblocks, innermost last.
        private readonly List<string[]> scopes = new List<string[]>();

        internal Parser(string src, Module module)
        {
            this.src = src;
            this.module = module;
            this.tokens = Lex(src);
        }

        private static MacroCompilerException SyntaxError(string message, int pos)
        {
            return new MacroCompilerException(MacroCompiler.ErrSyntax, "Macro syntax error at position " + pos.ToString() + ": " + message);
        }

        #region Lexer

        private static List<Token> Lex(string s)
        {
            List<Token> list = new List<Token>();
            int i = 0;
            while (true)
            {
                while (i < s.Length && char.IsWhiteSpace(s[i]))
                {
                    i++;
                }
                Token tok = new Token();
                tok.Pos = i + 1;
                list.Add(tok);
                if (i >= s.Length)
                {
                    tok.Kind = TokenKind.End;
                    tok.Text = "end of text";
                    return list;
                }
                char c = s[i];
                if (char.IsDigit(c) || (c == '.' && i + 1 < s.Length && char.IsDigit(s[i + 1])))
                {
                    int start = i;
                    while (i < s.Length && char.IsDigit(s[i]))
                    {
                        i++;
                    }
                    int decimals = -1;
                    if (i + 1 < s.Length && s[i] == '.' && char.IsDigit(s[i + 1]))
                    {
                        i++;
                        int fracStart = i;
                        while (i < s.Length && char.IsDigit(s[i]))
                        {
                            i++;
                        }
                        decimals = i - fracStart;
                    }
                    string text = s.Substring(start, i - start);
                    tok.Kind = TokenKind.Number;
                    tok.Text = text;
                    long l;
                    if (decimals < 0 && long.TryParse(text, NumberStyles.None, CultureInfo.InvariantCulture, out l))
                    {
                        tok.Value = (l <= int.MaxValue) ? (__Usual)(int)l : (__Usual)l;
                    }
                    else
                    {
                        tok.Value = new __VOFloat(double.Parse(text, NumberStyles.AllowDecimalPoint, CultureInfo.InvariantCulture), decimals < 0 ? 0 : decimals);
                    }
                }
                else if (c == '"' || c == '\'')
                {
                    int end = s.IndexOf(c, i + 1);
                    if (end < 0)
                    {
                        throw SyntaxError("unterminated string", i + 1);
                    }
                    tok.Kind = TokenKind.String;
                    tok.Text = s.Substring(i + 1, end - i - 1);
                    i = end + 1;
                }
                else if (char.IsLetter(c) || c == '_')
                {
                    int start = i;
                    while (i < s.Length && (char.IsLetterOrDigit(s[i]) || s[i] == '_'))
                    {
                        i++;
                    }
                    tok.Kind = TokenKind.Ident;
                    tok.Text = s.Substring(start, i - start);
                }
                else if (c == '.')
                {
                    // .T. .F. .Y. .N. .AND. .OR. .NOT.
                    int end = s.IndexOf('.', i + 1);
                    string word = end < 0 ? "" : s.Substring(i + 1, end - i - 1).ToUpperInvariant();
                    switch (word)
                    {
                        case "T":
                        case "Y":
                            tok.Kind = TokenKind.Logic;
                            tok.Value = true;
                            break;
                        case "F":
                        case "N":
                            tok.Kind = TokenKind.Logic;
                            tok.Value = false;
                            break;
                        case "AND":
                        case "OR":
                        case "NOT":
                            tok.Kind = TokenKind.Op;
                            break;
                        default:
                            throw SyntaxError("unexpected '.'", i + 1);
                    }
                    tok.Text = "." + word + ".";
                    i = end + 1;
                }
                else
                {
                    string two = i + 1 < s.Length ? s.Substring(i, 2) : "";
                    tok.Kind = TokenKind.Op;
                    switch (two)
                    {
                        case "**":
                        case "->":
                        case "==":
                        case "!=":
                        case "<>":
                        case "<=":
                        case ">=":
                            tok.Text = two;
                            i += 2;
                            continue;
                    }
                    // ':' is not in this list, so an assignment such as "x := 1" fails here with a
                    // syntax error, while the library's macro compiler compiles assignments.
                    if ("+-*/%^=#<>$!(),{}|".IndexOf(c) < 0)
                    {
                        throw SyntaxError("unexpected character '" + c.ToString() + "'", i + 1);
                    }
                    tok.Text = c.ToString();
                    i++;
                }
            }
        }

        #endregion

        private Token Peek
        {
            get { return tokens[next]; }
        }

        private bool IsOp(string op)
        {
            return Peek.Kind == TokenKind.Op && Peek.Text == op;
        }

        private bool Accept(string op)
        {
            if (IsOp(op))
            {
                next++;
                return true;
            }
            return false;
        }

        private void Expect(string op)
        {
            if (!Accept(op))
            {
                throw Unexpected("'" + op + "' expected");
            }
        }

        private MacroCompilerException Unexpected(string what)
        {
            Token t = Peek;
            string found = t.Kind == TokenKind.End ? t.Text : t.Kind == TokenKind.String ? "string" : "'" + t.Text + "'";
            return SyntaxError(what + ", found " + found, t.Pos);
        }

        /// <summary>The whole macro: one expression (a codeblock literal comes back as a BlockNode).</summary>
        internal Node ParseMacro()
        {
            Node node = ParseOr();
            if (Peek.Kind != TokenKind.End)
            {
                throw Unexpected("end of expression expected");
            }
            return node;
        }

        private Node ParseOr()
        {
            Node left = ParseAnd();
            while (Accept(".OR."))
            {
                left = new BinaryNode(".OR.", left, ParseAnd());
            }
            return left;
        }

        private Node ParseAnd()
        {
            Node left = ParseNot();
            while (Accept(".AND."))
            {
                left = new BinaryNode(".AND.", left, ParseNot());
            }
            return left;
        }

        private Node ParseNot()
        {
            if (Accept(".NOT.") || Accept("!"))
            {
                return new UnaryNode("!", ParseNot());
            }
            return ParseRelation();
        }

        private Node ParseRelation()
        {
            Node left = ParseAdditive();
            while (true)
            {
                string op;
                if (Accept("=")) op = "=";
                else if (Accept("==")) op = "==";
                else if (Accept("!=") || Accept("<>") || Accept("#")) op = "!=";
                else if (Accept("<")) op = "<";
                else if (Accept(">")) op = ">";
                else if (Accept("<=")) op = "<=";
                else if (Accept(">=")) op = ">=";
                else if (Accept("$")) op = "$";
                else return left;
                left = new BinaryNode(op, left, ParseAdditive());
            }
        }

        private Node ParseAdditive()
        {
            Node left = ParseMultiplicative();
            while (true)
            {
                string op;
                if (Accept("+")) op = "+";
                else if (Accept("-")) op = "-";
                else return left;
                left = new BinaryNode(op, left, ParseMultiplicative());
            }
        }

        private Node ParseMultiplicative()
        {
            Node left = ParsePower();
            while (true)
            {
                string op;
                if (Accept("*")) op = "*";
                else if (Accept("/")) op = "/";
                else if (Accept("%")) op = "%";
                else return left;
                left = new BinaryNode(op, left, ParsePower());
            }
        }

        private Node ParsePower()
        {
            Node left = ParseUnary();
            while (Accept("^") || Accept("**"))
            {
                left = new BinaryNode("^", left, ParseUnary());
            }
            return left;
        }

        private Node ParseUnary()
        {
            if (Accept("-"))
            {
                return new UnaryNode("-", ParseUnary());
            }
            return ParsePrimary();
        }

        private Node ParsePrimary()
        {
            Token t = Peek;
            switch (t.Kind)
            {
                case TokenKind.Number:
                case TokenKind.Logic:
                    next++;
                    return new ConstNode(t.Value);
                case TokenKind.String:
                    next++;
                    return new ConstNode(t.Text);
                case TokenKind.Ident:
                    next++;
                    return ParseName(t);
            }
            if (Accept("("))
            {
                Node inner = ParseOr();
                Expect(")");
                return inner;
            }
            if (IsOp("{"))
            {
                return ParseBlock();
            }
            throw Unexpected("expression expected");
        }

        /// <summary>NIL, a call, alias->field, a block parameter or a field of the current work area.</summary>
        private Node ParseName(Token t)
        {
            string name = t.Text;
            if (Accept("("))
            {
                List<Node> args = new List<Node>();
                if (!Accept(")"))
                {
                    do
                    {
                        args.Add(ParseOr());
                    } while (Accept(","));
                    Expect(")");
                }
                if (string.Equals(name, "IIF", StringComparison.OrdinalIgnoreCase))
                {
                    if (args.Count != 3)
                    {
                        throw SyntaxError("IIF needs 3 arguments", t.Pos);
                    }
                    return new IifNode(args[0], args[1], args[2]);
                }
                return new CallNode(name.ToUpperInvariant(), Binder.Find(module, name), args.ToArray());
            }
            if (Accept("->"))
            {
                Token field = Peek;
                if (field.Kind != TokenKind.Ident)
                {
                    throw Unexpected("field name expected after '->'");
                }
                next++;
                return new FieldNode(name, field.Text);
            }
            if (string.Equals(name, "NIL", StringComparison.OrdinalIgnoreCase))
            {
                return new ConstNode(__Usual._NIL);
            }
            for (int depth = 0; depth < scopes.Count; depth++)
            {
                string[] names = scopes[scopes.Count - 1 - depth];
                for (int i = 0; i < names.Length; i++)
                {
                    if (string.Equals(names[i], name, StringComparison.OrdinalIgnoreCase))
                    {
                        return new ParamNode(depth, i);
                    }
                }
            }
            return new FieldNode(null, name);
        }

        /// <summary>{|a, b| e1, e2}: the block's value is the last expression (NIL when there is none).</summary>
        private Node ParseBlock()
        {
            int start = Peek.Pos - 1;
            Expect("{");
            Expect("|");
            List<string> names = new List<string>();
            if (!Accept("|"))
            {
                do
                {
                    Token p = Peek;
                    if (p.Kind != TokenKind.Ident)
                    {
                        throw Unexpected("parameter name expected");
                    }
                    next++;
                    names.Add(p.Text);
                } while (Accept(","));
                Expect("|");
            }
            scopes.Add(names.ToArray());
            List<Node> body = new List<Node>();
            if (!IsOp("}"))
            {
                do
                {
                    body.Add(ParseOr());
                } while (Accept(","));
            }
            scopes.RemoveAt(scopes.Count - 1);
            int end = Peek.Pos;
            Expect("}");
            return new BlockNode(names.Count, body.ToArray(), src.Substring(start, end - start));
        }
    }

    #endregion
}
