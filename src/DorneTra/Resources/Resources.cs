using System.Drawing;

namespace DorneTra.Resources
{
    // The images of the mailbox view models.
    internal static class Resources
    {
        // Shown until a recipient's photo is loaded: a blank square.
        internal static Image photo_placeholder
        {
            get
            {
                Bitmap image = new Bitmap(96, 96);
                using (Graphics graphics = Graphics.FromImage(image))
                {
                    graphics.Clear(SystemColors.Control);
                }
                return image;
            }
        }
    }
}
