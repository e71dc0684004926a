namespace G2RuntimeSetup.Properties
{
    using System.Drawing;
    using System.Resources;

    /// <summary>
    ///  Strongly-typed resource class, for looking up the images of Resources.resx.
    /// </summary>
    internal class Resources
    {
        private static ResourceManager resourceMan;

        internal static ResourceManager ResourceManager
        {
            get
            {
                if (resourceMan == null)
                    resourceMan = new ResourceManager("G2RuntimeSetup.Properties.Resources", typeof(Resources).Assembly);
                return resourceMan;
            }
        }

        internal static Bitmap g2_setup_multires
        {
            get
            {
                return (Bitmap)ResourceManager.GetObject("g2_setup_multires");
            }
        }

        internal static Bitmap g2_thin_splash
        {
            get
            {
                return (Bitmap)ResourceManager.GetObject("g2_thin_splash");
            }
        }
    }
}
