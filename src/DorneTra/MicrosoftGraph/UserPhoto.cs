using System.Threading.Tasks;
using Pririza.DorneTra.Office365;

namespace DorneTra.MicrosoftGraph
{
    internal static class UserPhoto
    {
        internal static async Task<byte[]> GetUserPhotoAsBytes(string identity)
        {
            return await MsGraph.GetContentAsync("users/" + identity + "/photo");
        }

        internal static async Task SetUserPhotoAsBytes(string identity, byte[] photo)
        {
            await MsGraph.SetContentAsync("users/" + identity + "/photo", photo);
        }
    }
}
