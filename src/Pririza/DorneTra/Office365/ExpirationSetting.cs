namespace Pririza.DorneTra.Office365
{
    public enum ExpirationSetting
    {
        Enabled,
        Disabled,
        Tomorrow,
        OneWeek
    }
}
