namespace Pririza.DorneTra.Office365
{
    public enum UpdateSetting
    {
        Enabled,
        Tomorrow,
        OneWeek,
        OneMonth,
        DisabledThisUpdate,
        DisabledAnyUpdate
    }
}
