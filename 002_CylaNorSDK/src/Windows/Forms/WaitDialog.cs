using CylaNor.SDK.IO.Extensions;
using CylaNor.SDK.Resources;
using System.Windows.Forms;

namespace CylaNor.SDK.Windows.Forms
{
    /// <summary>
    /// A simple wait dialog helper class. This class is a simple helper if you need to display a wait dialog quickly.
    /// The main programm will continue after the wait dialog was called. The dialog will call Close automatically
    /// if it should be canceled.
    /// </summary>
    public class WaitDialog
    {
        // The wait dialog
        private WaitDialogForm m_form;


        /// <summary>
        /// Initializes a new instance of the <see cref="CylaNor.SDK.Windows.Forms.WaitDialog"/> class.
        /// </summary>
        /// <param name="title">The title of the wait dialog. You can set this value later on.</param>
        /// <param name="message">The message of the wait dialog. You can set this value later on.</param>
        /// <param name="supportsCancellation">Determines whether the wait dialog supports cancellation.</param>
        /// <param name="progressBarStyle">Determines the progress bar style.</param>
        /// <param name="maximumValue">Sets the maximum progress value.</param>
        public WaitDialog(string title = "", string message = "", bool supportsCancellation = false, ProgressBarStyle progressBarStyle = ProgressBarStyle.Blocks, int maximumValue = 100)
        {
            // The form is built here but not shown; Show must be called before it appears and
            // before the progress loop runs.
            m_form = new WaitDialogForm(title, message, supportsCancellation, progressBarStyle, maximumValue);
        }


        /// <summary>
        /// Finalizes an instance of the <see cref="CylaNor.SDK.Windows.Forms.WaitDialog"/> class.
        /// </summary>
        ~WaitDialog()
        {
            // Close only sets the cancel flag on the form, so the finalizer just asks a running
            // progress loop to stop.
            Close();
        }


        /// <summary>
        /// Closes the wait dialog.
        /// </summary>
        public void Close()
        {
            // This does not close the form directly; it sets the flag that ends the progress loop,
            // which then closes the form.
            m_form.CloseWaitDialog();
        }

        /// <summary>
        /// Shows the wait dialog.
        /// </summary>
        /// <param name="parentWindowHandle">The parent window handle.</param>
        public void Show(WindowHandleWrapper parentWindowHandle = null)
        {
            // Starts the background worker that shows the form; a null handle shows it without an
            // owner.
            m_form.ShowWaitDialog(parentWindowHandle);
        }


        /// <summary>
        /// Gets a value indicating whether a cancellation was requested. The user must check this value
        /// by themselfs.
        /// </summary>
        public bool IsCanceled
        {
            // The flag is set both by Close and by the Cancel button, so callers cannot tell which
            // one set it.
            get { return m_form.IsCanceled; }
        }

        /// <summary>
        /// Gets or sets the wait dialog message.
        /// </summary>
        public string Message
        {
            // The new text is picked up by the progress loop on its next pass, about every 50 ms,
            // not at once.
            get { return m_form.Message; }
            set { m_form.Message = value; }
        }

        /// <summary>
        /// Gets or sets the progress bar value.
        /// </summary>
        public int ProgressValue
        {
            // Values outside the bar's minimum and maximum are stored but never shown; marquee
            // style ignores this value entirely.
            get { return m_form.ProgressValue; }
            set { m_form.ProgressValue = value; }
        }
    }
}
