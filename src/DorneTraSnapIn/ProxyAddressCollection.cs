using System.Collections.ObjectModel;
using System.Linq;

namespace DorneTraSnapIn
{
  /// <summary>
  /// One entry of proxyAddresses, "type:address", the type in capitals for the primary address of its type.
  /// </summary>
  public class MailObjectAddress
  {
    public const string addressTypeSMTP = "SMTP";

    public string Type { get; set; }
    public string Email { get; set; }
    public bool IsPrimary { get; set; }

    internal static MailObjectAddress Parse(string proxyAddress)
    {
      int colon = proxyAddress.IndexOf(':');
      string type = colon < 0 ? addressTypeSMTP : proxyAddress.Substring(0, colon);
      return new MailObjectAddress
      {
        Type = type.ToUpperInvariant(),
        Email = proxyAddress.Substring(colon + 1),
        IsPrimary = type == type.ToUpperInvariant()
      };
    }

    public override string ToString()
    {
      return (IsPrimary ? Type.ToUpperInvariant() : Type.ToLowerInvariant()) + ":" + Email;
    }
  }

  /// <summary>
  /// The proxyAddresses of a directory object.
  /// </summary>
  public class ProxyAddressCollection : Collection<MailObjectAddress>
  {
    public ProxyAddressCollection(object proxyAddresses)
    {
      var values = proxyAddresses as object[] ?? (proxyAddresses == null ? new object[0] : new[] { proxyAddresses });
      foreach (var value in values.OfType<string>()) Add(MailObjectAddress.Parse(value));
    }

    public string[] ToArray()
    {
      return this.Select(entry => entry.ToString()).ToArray();
    }
  }
}
