using System;
using System.Diagnostics;
using System.Text;
using System.IO;
using System.Resources;
using System.Security.Permissions;
using System.Runtime.CompilerServices;
using System.Runtime.InteropServices;

namespace Vulcan
{
    using Vulcan.Internal;
    using Vulcan.Runtime;

    /// <summary>
    /// Vulcan Error object
    /// </summary>
    public class Error: Exception
    {
        /// <summary>
        /// Subcode when the error occured
        /// </summary>
        public UInt32 SubCode;
        /// <summary>
        /// Vulcan Errorcode for the error
        /// </summary>
        public UInt32 GenCode;
        /// <summary>
        /// underlying OS Code when the error occured
        /// </summary>
        public UInt32 OsCode;
        /// <summary>
        /// Severity level of the error. See <see cref="F:Vulcan.ErrorSeverityLevel.Warning"/> <see cref="F:Vulcan.ErrorSeverityLevel.Severe"/> et.al.
        /// </summary>
        public UInt32 Severity;
        /// <summary>
        /// Indicates whether the error can be handled by an error code block by supplying a default value.
        /// </summary>
        public Boolean CanDefault;
        /// <summary>
        /// Indicates whether the error can be handled by an error code block by retrying the operation.
        /// </summary>
        public Boolean CanRetry;
        /// <summary>
        /// Indicates whether the error can be handled by an error code block by supplying a substitute value.
        /// </summary>
        public Boolean CanSubstitute;
        /// <summary>
        /// Array with the arguments that were passed to the function that caused the error
        /// </summary>
        public __Array Args;
        /// <summary>
        /// Number of retries taken before the error was thrown.
        /// </summary>
        public UInt32 Tries;
        /// <summary>
        /// Name of the function or method that caused the error
        /// </summary>
        public __Symbol FuncSym;
        /// <summary>
        /// File handle associated with the operation that failed, if available
        /// </summary>
        public UInt32 FileHandle;
        /// <summary>
        /// position of the bad argument.
        /// </summary>
        public UInt32 ArgNum;
        /// <summary>
        /// Function pointer of the function that caused the error.
        /// </summary>
        public unsafe void* FuncPtr;
        /// <summary>
        /// Max size for a substitute
        /// </summary>
        public UInt32 MaxSize;
        /// <summary>
        /// Giving the type of the substitute
        /// </summary>
        public UInt32 SubstituteType;
        /// <summary>
        /// Filled by an error block
        /// </summary>
        public UInt32 Choice;
        /// <summary>
        /// If the function that caused the error called another VO callback function, this contains the Func() symbol.
        /// </summary>
        public __Symbol CallFuncSym;
        /// <summary>
        /// Type of the object when the error occured in a methodcall (late bound)
        /// </summary>
        public Object MethodSelf;
        /// <summary>
        /// Userdefined optional argument 
        /// </summary>
        public __Usual Cargo;
        /// <summary>
        /// Stores the value of <see cref="P:Vulcan.Error.ArgType"/>
        /// </summary>
        private UInt32 _ArgType;
        /// <summary>
        /// Stores the value of <see cref="P:Vulcan.Error.ArgTypeReq"/>
        /// </summary>
        private UInt32 _ArgTypeReq;
        /// <summary>
        /// Stores the .NET type of the argument in <see cref="M:Vulcan.Error.ArgTypeType"/>
        /// </summary>
        private Type _ArgTypeType;
        /// <summary>
        /// Stores the .NET equivalent of the <see cref="P:UsualType"/> that was requested.
        /// </summary>
        private Type _ArgTypeReqType;

        /// <summary>
        /// Helper method to create an Argument Error with a detailed error message 
        /// </summary>
        /// <param name="cFuncName">Name of the function/method where the error occured</param>
        /// <param name="cArgName">Name of the argument where the error occured</param>
        /// <param name="iArgNum">Sequence number of the argument where the error occured</param>
        /// <param name="aArgs">Array with the arguments that were passed to the function</param>
        /// <returns></returns>
        public static Error ArgumentError(String cFuncName, String cArgName, UInt32 iArgNum, __Array aArgs)
        {
            // Uses the standard text for Base_Argument as the description.
            return ArgumentError(cFuncName, cArgName, iArgNum, VulcanRTFuncs.Functions.ErrString(ErrorCode.Base_Argument), aArgs);
        }
        /// <summary>
        /// Helper method to create an Argument Error with a custom message
        /// </summary>
        /// <param name="cFuncName">Name of the function/method where the error occured</param>
        /// <param name="cArgName">Name of the argument where the error occured</param>
        /// <param name="iArgNum">Sequence number of the argument where the error occured</param>
        /// <param name="cDescription">String with additional information about the error</param>
        /// <param name="aArgs">Array with the arguments that were passed to the function</param>
        /// <returns></returns>
        public static Error ArgumentError(String cFuncName, String cArgName, UInt32 iArgNum, String cDescription, __Array aArgs)
        {
            // The fresh ArgumentException becomes InnerException. The constructor fills
            // Description and FuncSym from it, and both are overwritten below.
            Error theError = new Error(new ArgumentException());
            theError.Severity = ErrorSeverityLevel.Severe;
            theError.GenCode = ErrorCode.Base_Argument;
            theError.SubSystem = "BASE";
            theError.FuncSym = (__Symbol)cFuncName;
            theError.Arg = cArgName;
            theError.ArgNum = iArgNum;
            theError.Description = cDescription;
            theError.Args = aArgs;
            return theError;
        }
        /// <summary>
        /// Return the message for the exception.
        /// </summary>
        /// <remarks>Returns the message built by <see cref="P:Vulcan.Error.Message"/></remarks>
        /// <returns>
        /// A <see cref="T:System.String"/> containing a fully qualified type name.
        /// </returns>
        public override String ToString()
        {
            // Returns the full diagnostic report instead of the type name.
            return Message;
        }
        /// <summary>
        /// Helper method to wrap another Exception inside a Vulcan error
        /// </summary>
        /// <param name="ex">Exception to wrap</param>
        /// <returns>Vulcan Error object that wraps the exception</returns>
        public static Error _WrapRawException(Exception ex)
        {
            Error theError = new Error(ex);
            theError.GenCode = ErrorCode._RawException;
            // Replaces the ex.ToString() description set by the constructor with the generic text;
            // the original exception stays reachable as InnerException.
            theError.Description = VulcanRTFuncs.Functions.ErrString(ErrorCode._RawException);
            theError.Severity = ErrorSeverityLevel.Severe;
            return theError;
        }
        /// <summary>
        /// Helper method to create an Error object for an index out of range error with a detailed error message 
        /// </summary>
        /// <param name="cFuncName">Name of the function/method where the error occured</param>
        /// <param name="cArgName">Name of the argument where the error occured</param>
        /// <param name="iArgNum">Sequence number of the argument where the error occured</param>
        /// <param name="aArgs">Array with the arguments that were passed to the function that caused the error</param>
        /// <returns></returns>
        public static Error BoundError(String cFuncName, String cArgName, UInt32 iArgNum, __Array aArgs)
        {
            Error theError = new Error(new ArgumentException());
            theError.Severity = ErrorSeverityLevel.Severe;
            theError.GenCode = ErrorCode.Base_IndexOutOfRange;
            theError.SubSystem = "BASE";
            theError.FuncSym = (__Symbol)cFuncName;
            theError.Arg = cArgName;
            theError.ArgNum = iArgNum;
            theError.Description = VulcanRTFuncs.Functions.ErrString(ErrorCode.Base_IndexOutOfRange);
            theError.Args = aArgs;
            return theError;
        }

        /// <summary>
        /// Generic Vulcan Error Factory Method
        /// </summary>
        /// <param name="dwGenCode">Generic Errorcode</param>
        /// <param name="cFuncName">Name of the function/method that triggered the error.</param>
        /// <param name="cArgName">Name of the argument that caused the error.</param>
        /// <param name="iArgNum">Sequence number of the bad argument.</param>
        /// <param name="aArgs">__Array containing the arguments that were passed to the function that instigated the error.</param>
        /// <returns>Vulcan Error object</returns>
        public static Error VOError(UInt32 dwGenCode, String cFuncName, String cArgName, UInt32 iArgNum, __Array aArgs)
        {
            return VOError(dwGenCode, cFuncName, cArgName, iArgNum, aArgs, null);
        }
        /// <summary>
        /// Generic Vulcan Error Factory Method
        /// </summary>
        /// <param name="dwGenCode">Generic Errorcode</param>
        /// <param name="cFuncName">Name of the function/method that triggered the error.</param>
        /// <param name="cArgName">Name of the argument that caused the error.</param>
        /// <param name="iArgNum">Sequence number of the bad argument.</param>
        /// <param name="aArgs">__Array containing the arguments that were passed to the function that instigated the error.</param>
        /// <param name="ex">.NET Exception that's the reason</param>
        /// <returns>Vulcan Error object that wraps the exception</returns>
        public static Error VOError(UInt32 dwGenCode, String cFuncName, String cArgName, UInt32 iArgNum, __Array aArgs, Exception ex)
        {
            Error theError;
            // With a null ex the error has no inner exception.
            if (ex != null)
            {
                theError = new Error(ex);
            }
            else
            {
                theError = new Error();
            }
            theError.Severity = ErrorSeverityLevel.Severe;
            theError.GenCode = dwGenCode;
            theError.SubSystem = "BASE";
            theError.FuncSym = (__Symbol)cFuncName;
            theError.Arg = cArgName;
            theError.ArgNum = iArgNum;
            theError.Description = VulcanRTFuncs.Functions.ErrString(dwGenCode);
            theError.Args = aArgs;
            return theError;
        }
        /// <summary>
        /// Build a conversion error caused by a failing cast for late bound access when a mismatch in datatype detected.
        /// </summary>
        /// <param name="cFuncName">Name of the function/method where the error occured</param>
        /// <param name="ex">Exception thrown by the runtime system</param>
        /// <param name="argType">.NET type of the argument that failed the cast/conversion</param>
        /// <param name="requestedType">.NET type into which the cast/conversion failed</param>
        /// <returns>Vulcan Error object </returns>
        public static Error LateBoundConversionError(String cFuncName, InvalidCastException ex, Type argType, Type requestedType)
        {
            Error theError = new Error(ex);
            theError.Severity = ErrorSeverityLevel.Severe;
            theError.GenCode = ErrorCode.Conversion_Error;
            theError.SubSystem = "BASE";
            theError.FuncSym = (__Symbol)cFuncName;
            theError.Description = StringResources.GetString("DatatypeError");
            // These setters also fill ArgType and ArgTypeReq through the type mapping.
            theError.ArgTypeType = argType;
            theError.ArgTypeReqType = requestedType;
            return theError;
        }
        /// <summary>
        /// Create an Error object that reports an error when trying to perform a binary operator with two Usual operands.
        /// </summary>
        /// <param name="cOpName">Name of the operator (e.g. "+")</param>
        /// <param name="bLeftOperand">True/False indicating whether the operand is the left or the right operand</param>
        /// <param name="cDescription">Additional information about the error</param>
        /// <param name="arg1">First operand</param>
        /// <param name="arg2">Second operand</param>
        /// <returns>Vulcan Error object</returns>
        public static Error UsualBinaryOpError(String cOpName, Boolean bLeftOperand, String cDescription, __Usual arg1, __Usual arg2)
        {
            Error theError = new Error(new ArgumentException());
            theError.Severity = ErrorSeverityLevel.Severe;
            theError.GenCode = ErrorCode.Base_Argument;
            theError.SubSystem = "BASE";
            theError.FuncSym = (__Symbol)cOpName;
            theError.Arg = bLeftOperand ? "left operand" : "right operand";
            // The left operand is argument 1 and the right operand is argument 2.
            theError.ArgNum = bLeftOperand ? (UInt32)1 : (UInt32)2;
            theError.Description = cDescription;
            // Args holds both operands, left first.
            theError.Args = new __Array(new __Usual[] { arg1, arg2 });
            return theError;
        }
        /// <summary>
        /// Create an Error object that reports an error when passing null to a function or method where null is not allowed.
        /// </summary>
        /// <param name="cFuncName">Name of the function/method where the error occured</param>
        /// <param name="cArgName">Name of the argument where the error occured</param>
        /// <param name="iArgNum">Sequence number of the argument where the error occured</param>
        /// <returns></returns>
        public static Error NullArgumentError(String cFuncName, String cArgName, UInt32 iArgNum)
        {
            Error theError = new Error(new ArgumentNullException());
            theError.Severity = ErrorSeverityLevel.Severe;
            theError.GenCode = ErrorCode.Base_Argument;
            theError.SubSystem = "BASE";
            theError.FuncSym = (__Symbol)cFuncName;
            theError.Arg = cArgName;
            theError.ArgNum = iArgNum;
            theError.Description = StringResources.GetString("ArgIsNULL");
            return theError;

        }
        /// <summary>
        /// Create an Error object for the database subsystem.
        /// </summary>
        /// <param name="dwGenCode">Generic Errorcode</param>
        /// <param name="dwSubCode">Subcode of the error</param>
        /// <param name="cFuncName">Name of the function/method that triggered the error.</param>
        /// <returns>Vulcan Error object</returns>
        public static Error VODBError(UInt32 dwGenCode, UInt32 dwSubCode, String cFuncName)
        {
            Error theError = new Error();
            theError.Severity = ErrorSeverityLevel.Severe;
            theError.GenCode = dwGenCode;
            theError.SubCode = dwSubCode;
            theError.SubSystem = "DBCMD";
            theError.FuncSym = (__Symbol)cFuncName;
            theError.Description = VulcanRTFuncs.Functions.ErrString(dwGenCode);
            return theError;
        }
        /// <summary>
        /// Create an Error object for the database subsystem.
        /// </summary>
        /// <param name="dwGenCode">Generic Errorcode</param>
        /// <param name="dwSubCode">Subcode of the error</param>
        /// <param name="aArgs">__Array containing the arguments that were passed to the function that instigated the error.</param>
        /// <returns>Vulcan Error object</returns>
        public static Error VODBError(UInt32 dwGenCode, UInt32 dwSubCode, __Array aArgs)
        {
            Error theError = new Error();
            theError.Severity = ErrorSeverityLevel.Severe;
            theError.GenCode = dwGenCode;
            theError.SubCode = dwSubCode;
            theError.SubSystem = "DBCMD";
            theError.Description = VulcanRTFuncs.Functions.ErrString(dwGenCode);
            theError.Args = aArgs;
            return theError;
        }
        /// <summary>
        /// Create an Error object for the database subsystem.
        /// </summary>
        /// <param name="dwGenCode">Generic Errorcode</param>
        /// <param name="dwSubCode">Subcode of the error</param>
        /// <param name="cFuncName">Name of the function/method that triggered the error.</param>
        /// <param name="cArgName">Name of the argument that caused the error.</param>
        /// <param name="iArgNum">Sequence number of the bad argument.</param>
        /// <param name="aArgs">__Array containing the arguments that were passed to the function that instigated the error.</param>
        /// <returns>Vulcan Error object</returns>
        public static Error VODBError(UInt32 dwGenCode, UInt32 dwSubCode, String cFuncName, String cArgName, UInt32 iArgNum, __Array aArgs)
        {
            Error theError = new Error();
            theError.Severity = ErrorSeverityLevel.Severe;
            theError.GenCode = dwGenCode;
            theError.SubCode = dwSubCode;
            theError.SubSystem = "DBCMD";
            theError.FuncSym = (__Symbol)cFuncName;
            theError.Arg = cArgName;
            theError.ArgNum = iArgNum;
            theError.Description = VulcanRTFuncs.Functions.ErrString(dwGenCode);
            theError.Args = aArgs;
            return theError;
        }

        /// <summary>
        /// String with the name of the subsystem where the error occured
        /// </summary>
        public String SubSystem = "";
        /// <summary>
        /// String that indicates the operation
        /// </summary>
        public String Operation = "";
        /// <summary>
        /// Detailed information about the error.
        /// </summary>
        public String Description = "";
        /// <summary>
        /// name of the file where the erorr occured. 
        /// </summary>
        public String FileName = "";
        /// <summary>
        /// Textual representation of the Vulcan subcode.
        /// </summary>
        public String SubCodeText = "";
        /// <summary>
        /// Name of argument that triggered the error
        /// </summary>
        public String Arg = "";

        /// <summary>
        /// Initializes a new instance of the <see cref="Error"/> class.
        /// </summary>
        public Error() : base() { }
        /// <summary>
        /// Initializes a new instance of the <see cref="Error"/> class from an error information structure.
        /// </summary>
        /// <param name="pErrInfo"><see cref="Vulcan.Runtime.ErrorInfo"/> structure with information about where the error happened and why</param>
        public unsafe Error(Vulcan.Runtime.ErrorInfo pErrInfo) : base(null, pErrInfo.InnerExcept)
        {
            // Null strings are stored as "" so the empty checks in Message treat them the same as
            // blanks.
            SubSystem = (pErrInfo.SubSystem != null) ? pErrInfo.SubSystem : "";
            SubCode = pErrInfo.SubCode;
            GenCode = pErrInfo.GenCode;
            OsCode = pErrInfo.OsCode;
            Severity = pErrInfo.Severity;
            CanDefault = pErrInfo.CanDefault;
            CanRetry = pErrInfo.CanRetry;
            CanSubstitute = pErrInfo.CanSubstitute;
            Operation = (pErrInfo.Operation != null) ? pErrInfo.Operation : "";
            Description = (pErrInfo.Description != null) ? pErrInfo.Description : "";
            // Falls back to the inner exception's message only when no description was supplied.
            if (String.IsNullOrEmpty(Description) && pErrInfo.InnerExcept != null)
            {
                Description = pErrInfo.InnerExcept.Message;
            }
            FileName = (pErrInfo.FileName != null) ? pErrInfo.FileName : "";
            Tries = pErrInfo.Tries;
            FuncSym = (__Symbol)((pErrInfo.FuncSym != null) ? pErrInfo.FuncSym : "");
            FileHandle = pErrInfo.FileHandle;
            ArgNum = pErrInfo.ArgNum;
            FuncPtr = (void*)pErrInfo.FuncPtr;
            SubCodeText = (pErrInfo.SubCodeText != null) ? pErrInfo.SubCodeText : "";
            Arg = (pErrInfo.Arg != null) ? pErrInfo.Arg : "";
            ArgType = pErrInfo.ArgType;
            ArgTypeReq = pErrInfo.ArgTypeReq;
            MaxSize = pErrInfo.MaxSize;
            SubstituteType = pErrInfo.SubstituteType;
            Choice = pErrInfo.Choice;
            if ((object[])pErrInfo.Args != null)
            {
                // Args is sized to the incoming count and filled at 0-based positions, matching
                // the 0-based index of __SetElement.
                Args = VulcanRTFuncs.Functions.ArrayNew(new __Usual[] { (__Usual)((object[])pErrInfo.Args).Length });
                for (Int32 i = 1; i <= ((object[])pErrInfo.Args).Length; i++)
                {
                    Args.__SetElement(__Usual.op_Implicit(((object[])pErrInfo.Args)[i - 1]), i - 1);
                }
            }
        }
        /// <summary>
        /// Initializes a new instance of the <see cref="Error"/> class.
        /// </summary>
        /// <param name="ex">The Exception to wrap inside a Vulcan Error object</param>
        public Error(Exception ex) : base(ex.Message, ex)
        {
            // Description gets the whole ex.ToString(); the factory methods overwrite it
            // afterwards.
            this.GenCode = 0;
            this.SubSystem = "BASE";
            this.FuncSym = (__Symbol)VulcanRTFuncs.Functions.ProcName(1);
            Description = ex.ToString();
            this.Severity = ErrorSeverityLevel.Severe;
        }
        /// <summary>
        /// Initializes a new instance of the <see cref="Error"/> class with a specific error code
        /// </summary>
        /// <param name="gcode">Vulcan Errorcode</param>
        public Error(UInt32 gcode)
        {
            this.GenCode = gcode;
            this.SubSystem = "BASE";
            this.FuncSym = (__Symbol)VulcanRTFuncs.Functions.ProcName(1);
            this.Severity = ErrorSeverityLevel.Severe;
        }
        /// <summary>
        /// Initializes a new instance of the <see cref="Error"/> class with a specific error code and a string argument that caused the error
        /// </summary>
        /// <param name="gcode">Vulcan Errorcode</param>
        /// <param name="a">Argument that triggered the error.</param>
        public Error(UInt32 gcode, String a)
        {
            this.GenCode = gcode;
            this.SubSystem = "BASE";
            this.FuncSym = (__Symbol)VulcanRTFuncs.Functions.ProcName(1);
            this.Arg = a;
            this.Severity = ErrorSeverityLevel.Severe;
        }
        /// <summary>
        /// Initializes a new instance of the <see cref="Error"/> class with a specific error code, a string argument that caused the error and a description.
        /// </summary>
        /// <param name="gcode">Vulcan Errorcode</param>
        /// <param name="a">Argument that triggered the error.</param>
        /// <param name="d">Additional information about the error.</param>
        public Error(UInt32 gcode, String a, String d)
        {
            this.GenCode = gcode;
            this.SubSystem = "BASE";
            this.FuncSym = (__Symbol)VulcanRTFuncs.Functions.ProcName(1);
            this.Arg = a;
            this.Description = d;
            this.Severity = ErrorSeverityLevel.Severe;
        }
        /// <summary>
        /// .NET Type of the argument that caused the error. Used with late bound access to determine if an incorrect argument was passed to a function.
        /// </summary>
        public Type ArgTypeType
        {
            get
            {
                return _ArgTypeType;
            }
            set
            {
                // Keeps the numeric ArgType in step. The backing field is written directly so the
                // two setters do not call each other.
                _ArgTypeType = value;
                _ArgType = TypeToUsualType(value);
            }
        }
        /// <summary>
        /// Throws this error object.
        /// </summary>
        /// <param name="a">not used</param>
        /// <returns>Never returns; the error is always thrown.</returns>
        [ClipperCallingConvention(new string[] { })]
        public virtual __Usual Throw(params __Usual[] a)
        {
            // Always throws this same instance. The __Usual return type lets the call appear
            // inside expressions.
            throw this;
        }
        /// <summary>
        /// Helper method to create an Argument Error for a unary operator applied to an invalid Usual operand
        /// </summary>
        /// <param name="cOpName">Name of the operator</param>
        /// <param name="arg">Argument that the runtime system rejects.</param>
        /// <returns>A complete argument error with all information</returns>
        public static Error UsualUnaryOpError(String cOpName, __Usual arg)
        {
            Error theError = new Error(new ArgumentException());
            theError.Severity = ErrorSeverityLevel.Severe;
            theError.GenCode = ErrorCode.Base_Argument;
            theError.SubSystem = "BASE";
            theError.FuncSym = (__Symbol)cOpName;
            theError.Arg = "operand";
            theError.ArgNum = 1;
            theError.Description = StringResources.GetString("InvalidArgType");
            theError.Args = new __Array(new __Usual[] { arg });
            return theError;
        }
        /// <summary>
        /// Create an Error object that reports an error when a no suitable conversion could be performed between two Usual operands.
        /// </summary>
        /// <param name="cRequestedType">Name of the requested type.</param>
        /// <param name="requestedType">.Net Type of the requested type.</param>
        /// <param name="arg">Non convertible Usual</param>
        /// <returns></returns>
        public static Error UsualConversionError(String cRequestedType, Type requestedType, __Usual arg)
        {
            Error theError = new Error(new System.InvalidCastException());
            theError.Severity = ErrorSeverityLevel.Severe;
            theError.GenCode = ErrorCode.Conversion_Error;
            theError.SubSystem = "BASE";
            theError.FuncSym = (__Symbol)("USUAL => " + cRequestedType);
            theError.Arg = "USUAL";
            theError.ArgNum = 1;
            theError.ArgTypeType = arg.SystemType;
            theError.ArgTypeReqType = requestedType;
            theError.Description = VulcanRTFuncs.Functions.ErrString(ErrorCode.Conversion_Error);
            theError.Args = new __Array(new __Usual[] { arg });
            return theError;
        }
        /// <summary>
        /// Create an Error object that reports an a datatype mismatch during late bound access on a incorrect argument.
        /// </summary>
        /// <param name="cFuncName">Name of the function that had the mismatch</param>
        /// <param name="cArgName">Name of the argument with the wrong type.</param>
        /// <param name="iArgNum">index in the argument list for the bad argument.</param>
        /// <param name="aArgs">Array with all the arguments provided.</param>
        /// <returns>Vulcan Error object</returns>
        public static Error DataTypeError(String cFuncName, String cArgName, UInt32 iArgNum, __Array aArgs)
        {
            Error theError = new Error(new ArgumentException());
            theError.Severity = ErrorSeverityLevel.Severe;
            theError.GenCode = ErrorCode.Conversion_Error;
            theError.SubSystem = "BASE";
            theError.FuncSym = (__Symbol)cFuncName;
            theError.Arg = cArgName;
            theError.ArgNum = iArgNum;
            theError.Description = StringResources.GetString("DatatypeError");
            theError.Args = aArgs;
            return theError;
        }
        /// <summary>
        /// Gets a message that describes the current exception.
        /// </summary>
        /// <value></value>
        /// <returns>The error message that explains the reason for the exception, or an empty string("").</returns>
        public override string Message
        {
            get
            {
                String cText;


                // The text is rebuilt on every read. Optional sections appear only when their
                // field is non-empty or non-zero.
                StringBuilder msg = new StringBuilder();
                msg.Append(Environment.NewLine);
                msg.Append(StringResources.GetString("RuntimeError"));
                msg.Append(Environment.NewLine);
                msg.Append(Environment.NewLine);
                msg.Append(StringResources.GetString("ErrorCode"));
                msg.Append(GenCode);
                cText = VulcanRTFuncs.Functions.ErrString(GenCode);
                if (!String.IsNullOrEmpty(cText))
                {
                    msg.AppendFormat(" [{0}]", cText);
                }
                msg.Append(Environment.NewLine);
                if (SubCode != 0)
                {
                    msg.Append(StringResources.GetString("ErrorSubcode"));
                    msg.Append(SubCode);
                    // SubCode is turned into a SubCodes name, and that name is used as the
                    // resource key.
                    cText = StringResources.GetString(((SubCodes)Enum.ToObject(typeof(SubCodes), SubCode)).ToString());
                    if (!String.IsNullOrEmpty(cText))
                    {
                        msg.AppendFormat(" [{0}]", cText);
                    }
                    msg.Append(Environment.NewLine);
                }
                if (!String.IsNullOrEmpty(this.FileName))
                {
                    msg.AppendFormat("{0}\"{1}\"{2}", StringResources.GetString("Filename"), this.FileName, Environment.NewLine);
                }
                msg.Append(StringResources.GetString("Subsystem"));
                msg.Append(SubSystem);
                msg.Append(Environment.NewLine);
                if (!String.IsNullOrEmpty(this.Description))
                {
                    msg.Append(StringResources.GetString("Description"));
                    msg.Append(Description);
                    msg.Append(Environment.NewLine);
                }
                if (!String.IsNullOrEmpty(this.Operation))
                {
                    msg.Append(StringResources.GetString("Operation"));
                    msg.Append(Operation);
                    msg.Append(Environment.NewLine);
                }
                if (!FuncSym.IsEmpty)
                {
                    msg.Append(StringResources.GetString("Function"));
                    msg.Append(FuncSym.ToString());
                    msg.Append(Environment.NewLine);
                }
                if (!String.IsNullOrEmpty(this.Arg))
                {
                    msg.Append(StringResources.GetString("Argument"));
                    if (this.ArgNum != 0)
                    {
                        msg.Append(" ");
                        msg.Append(this.ArgNum);
                    }
                    msg.Append(": ");
                    msg.Append(Arg);
                    msg.Append(Environment.NewLine);
                }
                if ((this.Args != null) && (this.Args.Count > 0))
                {
                    msg.Append(StringResources.GetString("ArgumentsHeading"));
                    msg.Append(Environment.NewLine);
                    // The listing numbers arguments from 1 while reading them at 0-based
                    // positions.
                    for (Int32 i = 1; i <= Args.Count; i++)
                    {
                        msg.AppendFormat(StringResources.GetString("ArgListing"), i, __Usual.ToObject(VulcanRTFuncs.Functions.FormatLiteral(__Usual.ToObject(Args.__GetElement(i - 1)))),
                                                    Args.__GetElement(i - 1).TypeString, Environment.NewLine);
                    }
                }
                if (this.ArgTypeType != null)
                {
                    msg.Append(StringResources.GetString("ArgumentType"));
                    msg.Append(ArgTypeType.FullName);
                    msg.Append(Environment.NewLine);
                }
                if (this.ArgTypeReqType != null)
                {
                    msg.Append(StringResources.GetString("RequestedType"));
                    msg.Append(ArgTypeReqType.FullName);
                    msg.Append(Environment.NewLine);
                }
                msg.Append(StringResources.GetString("CallStack"));
                // StackTrace is empty until the error has been thrown, so a placeholder text is
                // printed instead.
                cText = StackTrace;
                msg.Append(Environment.NewLine);
                msg.Append(!String.IsNullOrEmpty(cText) ? cText : StringResources.GetString("EmptyCallStack"));
                msg.Append(Environment.NewLine);
                if (this.InnerException != null)
                {
                    msg.Append(Environment.NewLine);
                    msg.Append(this.InnerException.ToString());
                }
                return msg.ToString();
            }
        }
        /// <summary>
        /// Gets or sets the type of the requested.
        /// </summary>
        /// <value>The type of the requested.</value>
        public UInt32 ArgTypeReq
        {
            get
            {
                return _ArgTypeReq;
            }
            set
            {
                _ArgTypeReq = value;
                // Keeps the Type form in step; the field is written directly so the setters do not
                // recurse.
                _ArgTypeReqType = UsualTypeToType(value);
            }
        }
        /// <summary>
        /// Maps a usual type code to its .NET type.
        /// </summary>
        /// <param name="nType">The usual type code.</param>
        /// <returns></returns>
        private Type UsualTypeToType(UInt32 nType)
        {
            // Code 0 maps to null and unknown codes map to Object. The mapping is not a full
            // inverse of TypeToUsualType: Char becomes WORD, which maps back to UInt16.
            switch (nType)
            {
                case (UInt32)UsualType.ARRAY:
                    return typeof(__Array);
                case (UInt32)UsualType.BYTE:
                    return typeof(Byte);
                case (UInt32)UsualType.CODEBLOCK:
                    return typeof(Codeblock);
                case (UInt32)UsualType.DATE:
                    return typeof(__VODate);
                case (UInt32)UsualType.DWORD:
                    return typeof(UInt32);
                case (UInt32)UsualType.FLOAT:
                    return typeof(__VOFloat);
                case (UInt32)UsualType.SHORTINT:
                    return typeof(Int16);
                case (UInt32)UsualType.INT:
                    return typeof(Int32);
                case (UInt32)UsualType.INT64:
                    return typeof(Int64);
                case (UInt32)UsualType.UINT64:
                    return typeof(UInt64);
                case (UInt32)UsualType.LOGIC:
                    return typeof(Boolean);
                case (UInt32)UsualType.OBJECT:
                    return typeof(Object);
                case (UInt32)UsualType.PSZ:
                    return typeof(PszString);
                case (UInt32)UsualType.PTR:
                    return typeof(IntPtr);
                case (UInt32)UsualType.REAL4:
                    return typeof(Single);
                case (UInt32)UsualType.REAL8:
                    return typeof(Double);
                case (UInt32)UsualType.STRING:
                    return typeof(String);
                case (UInt32)UsualType.SYMBOL:
                    return typeof(__Symbol);
                case (UInt32)UsualType.USUAL:
                    return typeof(__Usual);
                case (UInt32)UsualType.WORD:
                    return typeof(UInt16);
                case (UInt32)UsualType.NIL:
                    return null;
            }
            return typeof(Object);
        }
        /// <summary>
        /// Maps a .NET type to its usual type code.
        /// </summary>
        /// <param name="oType">The .NET type.</param>
        /// <returns></returns>
        private UInt32 TypeToUsualType(Type oType)
        {
            // A null type gives TypeCode.Empty and therefore 0. Reference types fall through to
            // the identity checks below.
            switch (Type.GetTypeCode(oType))
            {
                case TypeCode.Boolean:
                    return (UInt32)UsualType.LOGIC;
                case TypeCode.Byte:
                    return (UInt32)UsualType.BYTE;
                case TypeCode.Char:
                    return (UInt32)UsualType.WORD;
                // DateTime, DBNull and Decimal have no own code and share the Object code 6.
                case TypeCode.DateTime:
                    return (UInt32)UsualType.OBJECT;
                case TypeCode.DBNull:
                    return (UInt32)UsualType.OBJECT;
                case TypeCode.Decimal:
                    return (UInt32)UsualType.OBJECT;
                case TypeCode.Double:
                    return (UInt32)UsualType.REAL8;
                case TypeCode.Empty:
                    return (UInt32)UsualType.NIL;
                case TypeCode.Int16:
                    return (UInt32)UsualType.SHORTINT;
                case TypeCode.Int32:
                    return (UInt32)UsualType.INT;
                case TypeCode.Int64:
                    return (UInt32)UsualType.INT64;
                case TypeCode.SByte:
                    return (UInt32)UsualType.BYTE;
                case TypeCode.Single:
                    return (UInt32)UsualType.REAL4;
                case TypeCode.String:
                    return (UInt32)UsualType.STRING;
                case TypeCode.UInt16:
                    return (UInt32)UsualType.WORD; 
                case TypeCode.UInt32:
                    return (UInt32)UsualType.DWORD;
                case TypeCode.UInt64:
                    return (UInt32)UsualType.UINT64;
            }
            if (oType == typeof(__Array)) return (UInt32)UsualType.ARRAY;
            if (oType == typeof(Codeblock)) return (UInt32)UsualType.CODEBLOCK;
            if (oType == typeof(__VODate)) return (UInt32)UsualType.DATE; 
            if (oType == typeof(__VOFloat)) return (UInt32)UsualType.FLOAT;
            if (oType == typeof(PszString)) return (UInt32)UsualType.PSZ;
            // Every pointer type maps to the same code as IntPtr.
            if (oType == typeof(IntPtr) || oType.IsPointer) return (UInt32)UsualType.PTR;
            if (oType == typeof(__Symbol)) return (UInt32)UsualType.SYMBOL;
            if (oType == typeof(__Usual)) return (UInt32)UsualType.USUAL;
            if (oType == typeof(void)) return (UInt32)UsualType.NIL;
            // Any type not listed above is reported as Object.
            return (UInt32)UsualType.OBJECT;
        }
        /// <summary>
        /// Gets or sets the type of the argument.
        /// </summary>
        /// <value>The type of the argument.</value>
        public UInt32 ArgType
        {
            get
            {
                return _ArgType;
            }
            set
            {
                _ArgType = value;
                // Writes the field directly, not through ArgTypeType, so setting one does not call
                // back into the other.
                _ArgTypeType = UsualTypeToType(value);
            }
        }
        /// <summary>
        /// Creates an Usual Error object with an Overflow error in a conversion.
        /// </summary>
        /// <param name="ex">OverflowException thrown by te runtime</param>
        /// <param name="crequestedType">Requested vo type as a string</param>
        /// <param name="requestedType">Requested type</param>
        /// <param name="arg">The incorrect Usual</param>
        /// <returns>And usual that wraps the Vulcan error</returns>
        public static __Usual UsualOverflowError(OverflowException ex, String crequestedType, Type requestedType, __Usual arg)
        {
            Error theError = new Error(ex);
            theError.Severity = ErrorSeverityLevel.Severe;
            theError.GenCode = ErrorCode.Overflow_Error;
            theError.SubSystem = "BASE";
            theError.FuncSym = (__Symbol)("USUAL => " + crequestedType);
            theError.Arg = "USUAL";
            theError.ArgNum = 1;
            theError.ArgTypeType = arg.SystemType;
            theError.ArgTypeReqType = requestedType;
            theError.Description = VulcanRTFuncs.Functions.ErrString(ErrorCode.Overflow_Error);
            theError.Args = new __Array(new __Usual[] { arg });
            // The error is returned wrapped in a __Usual and is not thrown.
            return __Usual.op_Implicit(theError);
        }
        /// <summary>
        /// Gets or sets the type of the requested.
        /// </summary>
        /// <value>The type of the requested.</value>
        public Type ArgTypeReqType
        {
            get
            {
                return _ArgTypeReqType;
            }
            set
            {
                _ArgTypeReqType = value;
                // Keeps the numeric ArgTypeReq in step; a null value gives 0.
                _ArgTypeReq = TypeToUsualType(value);
            }
        }
    }

    
}
