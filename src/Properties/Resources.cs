using System.Drawing;
using System.Globalization;
using System.Resources;

namespace AudioClipper.Properties
{
    /// <summary>
    /// The program's pictures, read from Resources.resx.
    /// </summary>
    internal class Resources
    {
        private static ResourceManager resourceMan;

        internal static ResourceManager ResourceManager
        {
            get
            {
                if (resourceMan == null)
                {
                    resourceMan = new ResourceManager("AudioClipper.Properties.Resources", typeof(Resources).Assembly);
                }
                return resourceMan;
            }
        }

        /// <summary>
        /// The note that follows the cursor while a file is dragged over the graph.
        /// </summary>
        internal static Bitmap Note
        {
            get
            {
                return (Bitmap)ResourceManager.GetObject("Note", CultureInfo.CurrentUICulture);
            }
        }
    }
}
