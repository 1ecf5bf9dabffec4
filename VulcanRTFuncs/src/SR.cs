/*
 * Gives the runtime access to two embedded resource sets: "VulcanRT.Resources" through SR and
 * "VulcanRT.VOStringResources" through SR_VOSDK. Each class keeps one lazily created instance that
 * holds a ResourceManager. Every static GetString, GetObject and Resources call first goes through
 * GetLoader, which builds that instance once under a lock. The lock object itself is created on
 * demand with Interlocked.CompareExchange, so racing threads agree on a single object. Lookups
 * pass a null culture so ResourceManager uses the current UI culture, while the params overload of
 * GetString formats the text it finds with the current culture.
 */
using System;
using System.Text;

/// <summary>
/// Each constant holds its own identifier as text, so SR.GetString(SR.ArgIsNULL) looks up the
/// resource entry of that same name; changing a constant's value breaks the lookup unless the entry
/// is renamed too.
/// </summary>
internal sealed class SR {
    internal const string ArgCannotBeZero = "ArgCannotBeZero";
    internal const string ArgIsNULL = "ArgIsNULL";
    internal const string ArgListing = "ArgListing";
    internal const string ArgNotCodeBlock = "ArgNotCodeBlock";
    internal const string ArgNotDate = "ArgNotDate";
    internal const string ArgNotInt32 = "ArgNotInt32";
    internal const string ArgNotInteger = "ArgNotInteger";
    internal const string ArgNotNumeric = "ArgNotNumeric";
    internal const string ArgNotString = "ArgNotString";
    internal const string ArgsIncompatible = "ArgsIncompatible";
    internal const string ArgsNotSameType = "ArgsNotSameType";
    internal const string Argument = "Argument";
    internal const string ArgumentType = "ArgumentType";
    internal const string ArgumentsHeading = "ArgumentsHeading";
    internal const string ArrayBounds = "ArrayBounds";
    internal const string ATranslate1 = "ATranslate1";
    internal const string CallStack = "CallStack";
    internal const string EmptyCallStack = "EmptyCallStack";
    internal const string DatatypeError = "DatatypeError";
    internal const string Date_Add = "Date_Add";
    internal const string Date_Subtract = "Date_Subtract";
    internal const string Description = "Description";
    internal const string ErrorCode = "ErrorCode";
    internal const string ErrorSubcode = "ErrorSubcode";
    internal const string Filename = "Filename";
    internal const string Function = "Function";
    internal const string InvalidArgType = "InvalidArgType";
    internal const string InvalidArgValue = "InvalidArgValue";
    internal const string OSVersion = "OSVersion";
    internal const string RequestedType = "RequestedType";
    internal const string RuntimeError = "RuntimeError";
    internal const string StringLenNE1 = "StringLenNE1";
    internal const string Subsystem = "Subsystem";
    internal const string UnknownRDD = "UnknownRDD";
    internal const string UsualBinaryOpErr = "UsualBinaryOpErr";
    internal const string UsualUnaryOpErr = "UsualUnaryOpErr";
    internal const string Version = "Version";
    internal const string WaitDialogText = "WaitDialogText";
    internal const string WaitDialogTitle = "WaitDialogTitle";
    internal const string WaitPrompt = "WaitPrompt";
    internal const string Operation = "Operation";
    internal const string NotAVulcanLib = "NotAVulcanLib";


    #region METHODS
    
    /// <summary>
    /// Returns the shared ResourceManager, creating the singleton on first use, so callers can run
    /// their own lookups against the same resource set.
    /// </summary>
    static public System.Resources.ResourceManager Resources()
    {
        return SR.GetLoader().rm;
    }

    #endregion
    #region FIELDS
    
    /// <summary>
    /// Set once by GetLoader and shared by all static members; nothing here resets it.
    /// </summary>
    static private SR _loader;
    
    private System.Resources.ResourceManager rm;
    
    /// <summary>
    /// Created on demand by InternalSyncObject and used only as the lock target while _loader is
    /// built.
    /// </summary>
    static private System.Object _internalSyncObject;
    
    #endregion

    #region PROPERTIES
    
    static private System.Object InternalSyncObject {
        get {
            if (SR._internalSyncObject == null) {
                System.Object o = new System.Object();
                // CompareExchange stores o only while the field is still null, so when two threads
                // race here the losing thread's object is dropped and both return the same
                // instance; a plain assignment could hand them different lock objects.
                System.Threading.Interlocked.CompareExchange(ref SR._internalSyncObject, o, null);
            }
            return SR._internalSyncObject;
        }
    }

    #endregion

    #region METHODS

    static public System.Object GetObject(System.String name)
    {
        SR loader = SR.GetLoader();
        if (loader == null) {
            return null;
        }
        return loader.rm.GetObject(name, SR.Culture);
    }
    
    /// <summary>
    /// A null culture makes ResourceManager fall back to the current thread's UI culture on each
    /// lookup.
    /// </summary>
    private static System.Globalization.CultureInfo Culture { get { return null; } }
    
    protected SR()
        : base() {
        
        // GetType() on this sealed class is always SR, so the resource set is searched for in the
        // assembly that contains SR.
        this.rm = new System.Resources.ResourceManager("VulcanRT.Resources", this.GetType().Assembly);
    }
    #endregion
    #region METHODS
    
    static public System.String GetString(System.String name, params System.Object[] args)
    {
        SR loader = SR.GetLoader();
        System.String res = "";
        if (loader == null) {
            return null;
        }
        res = loader.rm.GetString(name, SR.Culture);
        if (args != null && args.Length > 0)
        {
            // Fills placeholders using the current culture: an entry such as "Argument {0} is
            // NULL" with args {"x"} gives "Argument x is NULL". If the entry is missing, res is
            // null and String.Format throws ArgumentNullException.
            return String.Format(System.Globalization.CultureInfo.CurrentCulture, res, args);
        }
        else
        {
            // With no arguments the text is returned unformatted, so any braces in it are left as
            // they are.
            return res;
        }

    }

    static public System.String GetString(System.String name)
    {
        SR loader = SR.GetLoader();
        if(loader == null) {
            return null;
        }
        return loader.rm.GetString(name, SR.Culture);
    }
    /// <summary>
    /// Uses the given culture instead of the current UI culture; passing null behaves like the
    /// other overloads.
    /// </summary>
    static public System.String GetString(System.String name, System.Globalization.CultureInfo culture)
    {
        SR loader = SR.GetLoader();
        if(loader == null) {
            return null;
        }
        return loader.rm.GetString(name, culture);
    }
    
    static private SR GetLoader()
    {
        // Double-checked locking: the unlocked test skips the lock once the instance exists, and
        // the second test inside the lock stops a thread that was waiting from creating a second
        // SR.
        if (SR._loader == null) {
            lock(SR.InternalSyncObject) {
                if (SR._loader == null) {
                    SR._loader = new SR();
                }
            }
        }
        return SR._loader;
    }
    #endregion

}
/// <summary>
/// Uses the same lazy-singleton scheme as SR, with its own loader and lock object, but is bound to
/// the VOStringResources set, so its keys and texts are separate from SR's.
/// </summary>
internal sealed class SR_VOSDK
{
    #region METHODS
    
    protected SR_VOSDK()
        : base() {
        
        // GetType() is SR_VOSDK here, so the set is loaded from the assembly that contains this
        // class.
        this.rm = new System.Resources.ResourceManager("VulcanRT.VOStringResources", this.GetType().Assembly);
    }
    #endregion
    #region FIELDS
    
    static private SR_VOSDK _loader;
    
    private System.Resources.ResourceManager rm;
    
    static private System.Object _internalSyncObject;
    
    #endregion
    #region METHODS
    
    static private SR_VOSDK GetLoader()
    {
        // Same double-checked locking as SR.GetLoader, but on this class's own sync object, so the
        // two loaders never block each other.
        if(SR_VOSDK._loader == null) {
            lock(SR_VOSDK.InternalSyncObject) {
                if (SR_VOSDK._loader == null) {
                    SR_VOSDK._loader = new SR_VOSDK();
                }
            }
        }
        return SR_VOSDK._loader;
    }

    static public System.String GetString(System.String name, params System.Object[] args)
    {
        SR_VOSDK loader = SR_VOSDK.GetLoader();
        System.String res = "";
        if (loader == null) {
            return null;
        }
        res = loader.rm.GetString(name, SR_VOSDK.Culture);
        if (args != null && args.Length > 0)
        {
            // Formats with the current culture only when arguments are passed; a missing entry
            // leaves res null, which String.Format rejects with ArgumentNullException.
            return String.Format(System.Globalization.CultureInfo.CurrentCulture, res, args);
        }
        else
        {
            return res;
        }

    }

    static public System.String GetString(System.String name)
    {
        SR_VOSDK loader = SR_VOSDK.GetLoader();
        if(loader == null) {
            return null;
        }
        return loader.rm.GetString(name, SR_VOSDK.Culture);
    }
    static public System.String GetString(System.String name, System.Globalization.CultureInfo culture)
    {
        SR_VOSDK loader = SR_VOSDK.GetLoader();
        if(loader == null) {
            return null;
        }
        return loader.rm.GetString(name, culture);
    }

    #endregion
    #region PROPERTIES
    
    static private System.Object InternalSyncObject {
        get {
            if (_internalSyncObject == null) {
                System.Object o = new System.Object();
                System.Threading.Interlocked.CompareExchange(ref _internalSyncObject, o, null);
            }
            return _internalSyncObject;
        }
    }

    #endregion
    #region METHODS
    
    static public System.Object GetObject(System.String name)
    {
        SR_VOSDK loader = SR_VOSDK.GetLoader();
        if (loader == null){ return null;}
        return loader.rm.GetObject(name, SR_VOSDK.Culture);
    }

    private static System.Globalization.CultureInfo Culture
    {
        get { return null; /* null = current */ }
    }

    #endregion

    /// <summary>
    /// Exposes the shared ResourceManager for VOStringResources, creating the singleton if this is
    /// the first call.
    /// </summary>
    static public System.Resources.ResourceManager Resources()
    {
        return SR_VOSDK.GetLoader().rm;
    }

}
