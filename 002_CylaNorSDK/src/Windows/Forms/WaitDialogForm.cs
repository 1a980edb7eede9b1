using CylaNor.SDK.IO.Extensions;
using System;
using System.ComponentModel;
using System.Data;
using System.Drawing;
using System.Text;
using System.Windows.Forms;

namespace CylaNor.SDK.Windows.Forms
{
    /// <summary>
    /// Form shown by the WaitDialog wrapper; its progress loop runs in a BackgroundWorker DoWork
    /// handler and polls the shared fields.
    /// </summary>
    internal class WaitDialogForm : Form
    {
        #region Private variables ************************************************************************

        /// <summary>
        /// Determines whether the wait dialog is canceled.
        /// </summary>
        private bool m_isCanceled;
        /// <summary>
        /// The wait dialog message.
        /// </summary>
        private string m_message;
        /// <summary>
        /// The parent window this wait dialog belongs to.
        /// </summary>
        private WindowHandleWrapper m_parentWindowHandle;
        /// <summary>
        /// The progress bar value.
        /// </summary>
        private int m_progressValue;

        /// <summary>
        /// The progress bar update background worker.
        /// </summary>
        private System.ComponentModel.BackgroundWorker m_bgwUpdateProgressBar;

        #endregion  ***************************************************************************************

        #region Constructor & Destructor ******************************************************************

        /// <summary>
        /// Initializes a new instance of the <see cref="CylaNor.SDK.Windows.Forms.WaitDialogForm"/> class.
        /// </summary>
        /// <param name="title">The dialog title.</param>
        /// <param name="message">The wait dialog message.</param>
        /// <param name="supportsCancellation">Determines whether the wait dialog supports cancellation.</param>
        /// <param name="progressBarStyle">Determines the progress bar style.</param>
        /// <param name="maximumValue">Sets the maximum progress value.</param>
        internal WaitDialogForm(string title, string message, bool supportsCancellation, ProgressBarStyle progressBarStyle, int maximumValue)
        {
            InitializeComponent();

            m_isCanceled = false;
            // An empty or null message falls back to the localized "please wait" text, so the
            // label is never blank by default.
            m_message = !string.IsNullOrEmpty(message) ? message : CylaNor.SDK.Resources.UILocalization.GetString("CylaNor_SDK_Label_PleaseWait");
            m_parentWindowHandle = null;
            m_progressValue = 0;

            // DoWork is the only handler wired up; ReportProgress and completion events are not
            // used, because the loop writes to the controls itself.
            m_bgwUpdateProgressBar = new BackgroundWorker();
            m_bgwUpdateProgressBar.WorkerReportsProgress = true;
            m_bgwUpdateProgressBar.WorkerSupportsCancellation = true;
            m_bgwUpdateProgressBar.DoWork += new DoWorkEventHandler(DoUpdateProgressBar);

            this.Icon = CylaNor.SDK.Resources.Icons.CylaNorLogo;

            // The title uses the same localized fallback as the message when it is empty or null.
            this.Text = !string.IsNullOrEmpty(title) ? title : CylaNor.SDK.Resources.UILocalization.GetString("CylaNor_SDK_Label_PleaseWait");
            this.lblMessage.Text = m_message;
            this.btnCancel.Text = CylaNor.SDK.Resources.UILocalization.GetString("CylaNor_SDK_Button_Cancel");

            // Without cancel the form is pinned to its minimum size of 600x87, which hides the
            // button row; with cancel it is pinned to the maximum of 600x115.
            if (!supportsCancellation)
            {
                this.btnCancel.Visible = false;
                this.Size = this.MinimumSize;
                this.MaximumSize = this.MinimumSize;
            }
            else
            {
                this.MinimumSize = this.MaximumSize;
            }

            // Set Maximum before Style and any Value, so that values up to maximumValue are
            // accepted by the bar.
            this.prgWaitProgress.Maximum = maximumValue;
            this.prgWaitProgress.Style = progressBarStyle;
            // The loop below also steps Value by hand when the style is marquee.
            this.prgWaitProgress.MarqueeAnimationSpeed = 30;
        }

        #endregion  ***************************************************************************************

        #region Non-public Methods ************************************************************************

        /// <summary>
        /// Shows the wait dialog and starts updating the progress bar.
        /// </summary>
        /// <param name="parentWindowHandle">Instance of Win32 parent window business object for modal popup.</param>
        internal void ShowWaitDialog(WindowHandleWrapper parentWindowHandle)
        {
            m_parentWindowHandle = parentWindowHandle;
            // RunWorkerAsync throws if the worker is already running, so ShowWaitDialog must not
            // be called twice while the dialog is open.
            m_bgwUpdateProgressBar.RunWorkerAsync();
        }

        /// <summary>
        /// Forces the wait dialog to close.
        /// </summary>
        internal void CloseWaitDialog()
        {
            // The flag is polled by the loop in DoUpdateProgressBar, which closes the form on its
            // next pass.
            m_isCanceled = true;
        }

        /// <summary>
        /// Updates the progress bar.
        /// </summary>
        /// <param name="sender">Object sending the event.</param>
        /// <param name="e">"DoWork" event arguments</param>
        private void DoUpdateProgressBar(object sender, DoWorkEventArgs e)
        {
            // Now display the form
            this.Show(m_parentWindowHandle);

            // Marquee value counter; it cycles from Minimum+1 up to Maximum and then starts again.
            int marqueeProgressValue = prgWaitProgress.Minimum;

            // If the processing has NOT been cancelled, continue
            while (!m_isCanceled)
            {
                // DoEvents keeps the shown form painting and lets the Cancel click be handled
                // while this loop holds its thread.
                Application.DoEvents();
                lblMessage.Text = m_message;

                if (prgWaitProgress.Style == ProgressBarStyle.Marquee)
                {
                    // Reset before the increment, and Value is held at Maximum, so Value never goes
                    // past Maximum. Example with 0..100: after 100 the next value is 1; with 0..0 it
                    // stays 0.
                    if (marqueeProgressValue >= prgWaitProgress.Maximum)
                    {
                        marqueeProgressValue = prgWaitProgress.Minimum;
                    }

                    marqueeProgressValue++;
                    prgWaitProgress.Value = Math.Min(marqueeProgressValue, prgWaitProgress.Maximum);
                }
                else
                {
                    // Out-of-range values are skipped rather than assigned, because setting Value
                    // outside the bar's range throws.
                    if (m_progressValue >= prgWaitProgress.Minimum && m_progressValue <= prgWaitProgress.Maximum)
                    {
                        prgWaitProgress.Value = m_progressValue;
                    }
                }

                // About 20 refreshes a second; this sets the delay before message and progress
                // changes appear.
                System.Threading.Thread.Sleep(50);
            }

            // The form closes only after the loop ends, which happens when either cancel path sets
            // the flag.
            this.Close();
        }

        #endregion  ***************************************************************************************

        #region Private Methods ***************************************************************************

        /// <summary>
        /// Only sets the flag; the caller must poll IsCanceled to stop its own work.
        /// </summary>
        private void btnCancel_Click(object sender, EventArgs e)
        {
            m_isCanceled = true;
        }

        #endregion  ***************************************************************************************

        #region Properties ********************************************************************************

        /// <summary>
        /// Determines whether the wait dialog is canceled.
        /// </summary>
        internal bool IsCanceled
        {
            get { return m_isCanceled; }
        }

        /// <summary>
        /// Gets or sets the wait dialog message.
        /// </summary>
        internal string Message
        {
            get { return m_message; }
            set { m_message = value; }
        }

        /// <summary>
        /// Gets or sets the progress bar value.
        /// </summary>
        internal int ProgressValue
        {
            get { return m_progressValue; }
            set { m_progressValue = value; }
        }

        #endregion  ***************************************************************************************

        #region Designer Code *****************************************************************************

        #region Variables *********************************************************************************

        /// <summary>
        /// Designer component container.
        /// </summary>
        private System.ComponentModel.IContainer components = null;
        private Label lblMessage;
        private Button btnCancel;
        /// <summary>
        /// ColoredProgressBar is used with the ForeColor set in InitializeComponent.
        /// </summary>
        private ColoredProgressBar prgWaitProgress; 

        #endregion  ***************************************************************************************


        /// <summary>
        /// Clean up any resources being used.
        /// </summary>
        /// <param name="disposing">true if managed resources should be disposed; otherwise, false</param>
        protected override void Dispose(bool disposing)
        {
            // Only the designer container is disposed here; the background worker is not added to
            // it.
            if (disposing && (components != null))
            {
                components.Dispose();
            }
            base.Dispose(disposing);
        }


        /// <summary>
        /// Initializes the component.
        /// </summary>
        private void InitializeComponent()
        {
            this.lblMessage = new System.Windows.Forms.Label();
            this.btnCancel = new System.Windows.Forms.Button();
            this.prgWaitProgress = new ColoredProgressBar();
            this.SuspendLayout();
            // 
            // lblMessage
            // 
            this.lblMessage.AutoSize = true;
            this.lblMessage.Location = new System.Drawing.Point(12, 9);
            this.lblMessage.Name = "lblMessage";
            this.lblMessage.Size = new System.Drawing.Size(35, 13);
            this.lblMessage.TabIndex = 0;
            this.lblMessage.Text = "label1";
            // 
            // btnCancel
            // 
            this.btnCancel.Anchor = ((System.Windows.Forms.AnchorStyles)((System.Windows.Forms.AnchorStyles.Bottom | System.Windows.Forms.AnchorStyles.Right)));
            this.btnCancel.Location = new System.Drawing.Point(483, 48);
            this.btnCancel.Name = "btnCancel";
            this.btnCancel.Size = new System.Drawing.Size(75, 23);
            this.btnCancel.TabIndex = 2;
            this.btnCancel.Text = "Cancel";
            this.btnCancel.UseVisualStyleBackColor = true;
            this.btnCancel.Click += new System.EventHandler(this.btnCancel_Click);
            // 
            // prgWaitProgress
            // 
            this.prgWaitProgress.Anchor = ((System.Windows.Forms.AnchorStyles)(((System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Left) 
            | System.Windows.Forms.AnchorStyles.Right)));
            this.prgWaitProgress.Location = new System.Drawing.Point(12, 25);
            this.prgWaitProgress.Name = "prgWaitProgress";
            this.prgWaitProgress.ForeColor = CylaNor.SDK.Drawing.CylaNor_Color.Red;
            this.prgWaitProgress.Size = new System.Drawing.Size(546, 21);
            this.prgWaitProgress.TabIndex = 1;
            // 
            // WaitDialogForm
            // 
            this.AutoScaleDimensions = new System.Drawing.SizeF(6F, 13F);
            this.AutoScaleMode = System.Windows.Forms.AutoScaleMode.Font;
            this.ClientSize = new System.Drawing.Size(584, 81);
            this.ControlBox = false;
            this.Controls.Add(this.btnCancel);
            this.Controls.Add(this.prgWaitProgress);
            this.Controls.Add(this.lblMessage);
            this.FormBorderStyle = System.Windows.Forms.FormBorderStyle.FixedToolWindow;
            this.MaximumSize = new System.Drawing.Size(600, 115);
            this.MinimumSize = new System.Drawing.Size(600, 87);
            this.Name = "WaitDialogForm";
            this.StartPosition = System.Windows.Forms.FormStartPosition.CenterParent;
            this.Text = "WaitDialog";
            this.ResumeLayout(false);
            this.PerformLayout();

        }

        #endregion  ***************************************************************************************
    }
}
