using System.Drawing;

namespace Pririza.DorneTra.Properties
{
    // The snap-in's texts and symbols. The symbols are blank placeholders.
    internal class Resources
    {
        internal static Bitmap Placeholder()
        {
            return new Bitmap(16, 16);
        }
    }
}
