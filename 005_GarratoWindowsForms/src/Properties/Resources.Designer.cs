namespace Garrato.Windows.Forms.Properties
{
    /// <summary>
    /// Strongly typed access to Resources.resx, in the form the resource designer generates.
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
                    resourceMan = new global::System.Resources.ResourceManager("Garrato.Windows.Forms.Properties.Resources", typeof(Resources).Assembly);
                }
                return resourceMan;
            }
        }

        /// <summary>
        /// The FontAwesome 4.7 TrueType font (fontawesome-webfont.ttf).
        /// </summary>
        internal static byte[] fontawesome_webfont
        {
            get
            {
                return (byte[])ResourceManager.GetObject("fontawesome_webfont");
            }
        }
    }
}
