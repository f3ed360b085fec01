namespace dallenia.Properties
{
    /// <summary>
    /// Strongly typed access to the pictures in Resources.resx.
    /// </summary>
    internal class Resources
    {
        private static global::System.Resources.ResourceManager resourceMan;

        internal static global::System.Resources.ResourceManager ResourceManager
        {
            get
            {
                if (resourceMan == null)
                {
                    resourceMan = new global::System.Resources.ResourceManager("dallenia.Properties.Resources", typeof(Resources).Assembly);
                }
                return resourceMan;
            }
        }

        /// <summary>
        /// The background picture of frmAbout, a blank placeholder.
        /// </summary>
        internal static global::System.Drawing.Bitmap hypespace03
        {
            get { return (global::System.Drawing.Bitmap)ResourceManager.GetObject("hypespace03"); }
        }
    }
}
