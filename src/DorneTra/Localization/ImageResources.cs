using System.Drawing;

namespace DorneTra.Localization
{
    // Images of the dialogs.
    internal static class ImageResources
    {
        internal static Bitmap PromptIcon() { return SystemIcons.Question.ToBitmap(); }
    }
}
