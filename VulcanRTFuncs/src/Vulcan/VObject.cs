/*
 * Base class with an untyped cargo slot. Its finalizer calls the virtual Destroy, so an override
 * of Destroy runs when the garbage collector finalizes the object. The base Destroy only returns
 * the object wrapped as a usual.
 */
using SysObject=System.Object;
namespace Vulcan
{
using System;
using System.Windows.Forms;
    using System.Runtime.InteropServices;
    using Vulcan;
    public class VObject
    {
        public SysObject oCargo;

        #region Constructors and Destructors
        public VObject()
        {
        }
        #endregion

        ~VObject()
        {
            // Runs on the finalizer thread, so any override of Destroy runs there as well.
            Destroy();
        }

        [Vulcan.Internal.ClipperCallingConventionAttribute(new string[] { })]
        public virtual __Usual Destroy(params __Usual[] _p)
        {
            return (__Usual)this;
        }
    }
}
