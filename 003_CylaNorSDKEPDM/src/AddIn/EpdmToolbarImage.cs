namespace CylaNor.SDK.EPDM.AddIn
{
    /// <summary>
    /// Represents a toolbar image.
    /// </summary>
    internal struct EpdmToolbarImage
    {
        /// <summary>
        /// Creates a new <see cref="EpdmToolbarImage"/>.
        /// </summary>
        /// <param name="id">ID number that SOLIDWORKS PDM Professional assigns to this image.</param>
        /// <param name="buttonCount">Number of toolbar button of the image.</param>
        /// <param name="buttonState">State of the toolbar button of the image. For more information, please see the enumeration <see cref="EdmLib.EdmButtonState"/>.</param>
        /// <param name="isIcon">Specfify whether the button image is an icon file (<b>true</b>) or bitmap (<b>false</b>).</param>
        /// <param name="isHandle">Specify whether the button is a handle.</param>
        /// <param name="backgroundColorRGB">RGB value of the background color that is converted to the bitmap toolbar color mask.</param>
        /// <param name="imageId">ID number of the button image.</param>
        public EpdmToolbarImage(
            int id, 
            int buttonCount, 
            EdmLib.EdmButtonState buttonState,
            bool isIcon = false,
            bool isHandle = false,
            int backgroundColorRGB = 0xC0C0C0,
            int imageId = 0)
        {
            // Fields are copied as given; nothing here checks that the id or button count is
            // positive.
            m_id = id;
            m_buttonCount = buttonCount;
            m_buttonState = buttonState;
            m_isIcon = isIcon;
            m_isHandle = isHandle;
            // The default 0xC0C0C0 is light grey, so bitmap pixels of that colour are masked out
            // unless another colour is passed.
            m_backgroundColorRGB = backgroundColorRGB;
            // Keep zero unless this image belongs to a menu command, in which case it must equal
            // that command's toolbar image id.
            m_imageId = imageId;
        }


        /// <summary>
        /// ID number that SOLIDWORKS PDM Professional assigns to this image.
        /// </summary>
        public int ID { get { return m_id; } }
        /// <summary>
        /// Number of toolbar button of the image.
        /// </summary>
        public int ButtonCount { get { return m_buttonCount; } }
        /// <summary>
        /// State of the toolbar button of the image. For more information, please see the enumeration <see cref="EdmLib.EdmButtonState"/>.
        /// </summary>
        public EdmLib.EdmButtonState ButtonState { get { return m_buttonState; } }
        /// <summary>
        /// Specfify whether the button image is an icon file (<b>true</b>) or bitmap (<b>false</b>).
        /// </summary>
        public bool IsIcon { get { return m_isIcon; } }
        /// <summary>
        /// Specify whether the button is a handle.
        /// </summary>
        public bool IsHandle { get { return m_isHandle; } }
        /// <summary>
        /// RGB value of the background color that is converted to the bitmap toolbar color mask.
        /// </summary>
        public int BackgroundColorRGB { get { return m_backgroundColorRGB; } }
        /// <summary>
        /// <para>ID number of the button image. This ID must match the one in <see cref="EpdmMenuCommand.ToolbarImageId"/>, 
        /// if you are adding a command. For any other usage, set the value <b>0</b>.</para>
        /// </summary>
        public int ImageId { get { return m_imageId; } }

        /// <summary>
        /// Like the command struct, these values are only set by the constructor, so a copy of the
        /// struct cannot drift from the original.
        /// </summary>
        private int m_id;
        private int m_buttonCount;
        private EdmLib.EdmButtonState m_buttonState;
        private bool m_isIcon;
        private bool m_isHandle;
        private int m_backgroundColorRGB;
        private int m_imageId;
    }
}
