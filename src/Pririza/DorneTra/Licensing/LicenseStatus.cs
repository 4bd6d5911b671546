namespace Pririza.DorneTra.Licensing
{
    internal enum LicenseStatus
    {
        Valid,
        Expired,
        TenantNotFound,
        GracePeriodInvalid,
        Error
    }
}
