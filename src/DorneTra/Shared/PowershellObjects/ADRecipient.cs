namespace DorneTra.Shared.PowershellObjects
{
    // A recipient that Exchange Online names in a room's booking policy.
    public class ADRecipient
    {
    }
}
