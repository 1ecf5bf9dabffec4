using System;

namespace Vulcan {
    public partial class OleAutoObjectFromFile {
        /// <summary>
        /// Wraps the object the file stands for, as the file's moniker gives it (a document opened
        /// by its server). When it cannot be had, the object is not OK, as with OleAutoObject.
        /// </summary>
        public OleAutoObjectFromFile(string cFileName) : base(OleGetObjectFromFile(cFileName)) {
            _cFileName = cFileName;
        }
        /// <summary>
        /// Any failure to bind to the file is swallowed and gives null.
        /// </summary>
        private static object OleGetObjectFromFile(string cFileName) {
            object result = null;
            try {
                result = System.Runtime.InteropServices.Marshal.BindToMoniker(cFileName);
            } catch (Exception) {
            }
            return result;
        }
    }
}
