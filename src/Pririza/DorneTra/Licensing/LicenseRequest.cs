/*
 * Request body posted to the license service: lowercased tenant, product version, and user count,
 * zero on the first call.
 */
namespace Pririza.DorneTra.Licensing
{
    public class LicenseRequest
    {
        private string tenant;
        private string version;
        private int? userCount;

        public string Tenant { get => tenant; set => tenant = value; }
        public string Version { get => version; set => version = value; }
        public int? UserCount { get => userCount; set => userCount = value; }
    }
}
