namespace DorneTraSnapIn
{
  /// <summary>
  /// The values of a recipient as the server holds them.
  /// </summary>
  internal class EWSObject
  {
    public bool HideFromAddressLists { get; set; }
  }
}
