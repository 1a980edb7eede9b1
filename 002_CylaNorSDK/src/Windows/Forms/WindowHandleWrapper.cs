using System;
using System.Windows.Forms;

namespace CylaNor.SDK.Windows.Forms
{
    /// <summary>
    /// Window handle wrapper object for a parent form
    /// </summary>
    public class WindowHandleWrapper : IWin32Window
    {
        #region Private Variables *************************************************************************

        /// <summary>
        /// Win32 pointer to Form.
        /// </summary>
        private IntPtr m_handlePointer;

        /// <summary>
        /// Value of Win32 pointer to Form
        /// </summary>
        private int m_handlePointerId;

        #endregion  ***************************************************************************************

        #region Constructor *******************************************************************************

        /// <summary>
        /// Initializes a new instance of the <see cref="CylaNor.SDK.Windows.Forms.WindowHandleWrapper"/> class.
        /// </summary>
        /// <param name="handle">The parent form's handle.</param>
        public WindowHandleWrapper(IntPtr handle)
        {
            // ToInt32 throws OverflowException on 64-bit when the handle does not fit in an int.
            m_handlePointer = handle;
            // Both forms of the handle are kept so that HandlePointerId needs no conversion later.
            m_handlePointerId = handle.ToInt32();
        }

        /// <summary>
        /// Initializes a new instance of the <see cref="CylaNor.SDK.Windows.Forms.WindowHandleWrapper"/> class.
        /// </summary>
        /// <param name="handleId">The parent form's id.</param>
        public WindowHandleWrapper(int handleId)
        {
            // On 64-bit this only covers handle values that fit in an int.
            m_handlePointer = new IntPtr( handleId );
            m_handlePointerId = handleId;
        }

        #endregion  ***************************************************************************************

        #region Properties ********************************************************************************

        /// <summary>
        /// Gets the handle as a Win32 IntPTR pointer.
        /// </summary>
        public IntPtr Handle
        {
            // This is the IWin32Window handle that Form.Show uses to pick the owner of the wait
            // dialog.
            get { return m_handlePointer; }
        }

        /// <summary>
        /// Gets the handle window Id as an int value.
        /// </summary>
        public int HandlePointerId
        {
            get { return m_handlePointerId; }
        }

        #endregion  ***************************************************************************************
    }
}
