/*
 * Wraps an Active Directory entry for a mail recipient and exposes its attributes as typed
 * properties, reading and writing through the entry's property cache. Each setter funnels through
 * SetValue, which writes the cache, records the attribute name as modified and raises
 * PropertyChanged. HasChanges reports whether anything was recorded since the last CommitChanges,
 * which pushes the cache to the directory and clears the record. Large-integer attributes are
 * converted between the COM high/low pair and a long.
 */
using System;
using System.ComponentModel;
using System.Collections.Generic;
using System.Linq;
using System.DirectoryServices;
using System.Security.Principal;
using System.Runtime.InteropServices;
using System.Security.AccessControl;
using System.Runtime.CompilerServices;

namespace DorneTraSnapIn
{
  public abstract class ExchangeObjectBase : INotifyPropertyChanged
  {

  #region Fields

    private DirectoryEntry _de;
    /// <summary>
    /// Names of attributes written since the last commit; a name can appear more than once, and
    /// only emptiness is checked.
    /// </summary>
    private List<string> _modifiedProperties = new List<string>();
    /// <summary>
    /// Holds the fifteen names extensionAttribute1 through extensionAttribute15, in order.
    /// </summary>
    private static readonly string[] _customAttributesArray = Enumerable.Range(1, 15).Select(i => "extensionAttribute" + i.ToString()).ToArray();
    PropertyChangedEventHandler _propertyChanged;

  #endregion

  #region Constructors

    public ExchangeObjectBase(DirectoryEntry de)
    {
      _de = de;
      // With the cache on, setters only change local values until CommitChanges writes them.
      de.UsePropertyCache = true;
    }

  #endregion

  #region INotifyPropertyChanged Implementation

    public event PropertyChangedEventHandler PropertyChanged
    {
      add { _propertyChanged += value; }
      remove { _propertyChanged -= value; }
    }

  #endregion

  #region Public Methods

    public virtual void CommitChanges()
    {
      // If the directory write throws, the list is not cleared and HasChanges stays true.
      _de.CommitChanges();
      _modifiedProperties.Clear();
    }


  #endregion

  #region Public Properties

    internal virtual bool HasChanges
    {
      get { return _modifiedProperties.Count > 0; }
    }

    public string distinguishedName
    {
      get { return GetStringValue(ExchangeAttributes.distinguishedName); }
    }
    public string CN
    {
      get { return GetStringValue(ExchangeAttributes.cn); }
    }

    public string DisplayName
    {
      get { return GetStringValue(ExchangeAttributes.displayName); }
      set { SetValue(value, ExchangeAttributes.displayName); }
    }

    public byte[] objectGUID
    {
      get { return GetValue<byte[]>(ExchangeAttributes.objectGUID); }
    }

    public string Alias
    {
      get { return GetStringValue(ExchangeAttributes.mailNickname);}
      set { SetValue(value, ExchangeAttributes.mailNickname);}
    }

    internal string AdminDescription
    {
      get { return GetStringValue(ExchangeAttributes.adminDescription); }
      set { SetValue(value, ExchangeAttributes.adminDescription); }
    }

    public string TargetAddress
    {
      // A missing value reads as an empty string, and surrounding whitespace is removed.
      get { return (GetStringValue(ExchangeAttributes.targetAddress) ?? string.Empty).Trim();}
      set { SetValue(value, ExchangeAttributes.targetAddress); }
    }

    public bool HideFromAddressLists
    {
      get { return GetBoolValue(ExchangeAttributes.msExchHideFromAddressLists); }
      set { SetValue(value, ExchangeAttributes.msExchHideFromAddressLists); }
    }

    protected long? msExchVersion
    {
      get { return GetLongValue(ExchangeAttributes.msExchVersion); }
      set { SetLongValue(value, ExchangeAttributes.msExchVersion); }
    }

    protected int? msExchRecipientDisplayType
    {
      get { return GetValue<int?>(ExchangeAttributes.msExchRecipientDisplayType); }
      set { SetValue(value, ExchangeAttributes.msExchRecipientDisplayType); }
    }
    internal string[] CustomAttributes
    {
      // Returns fifteen entries in attribute order, with null for each unset attribute.
      get { return _customAttributesArray.Select(GetStringValue).ToArray(); }
      set
      {
        // The array passed in must hold at least fifteen entries; blank or whitespace entries
        // clear the attribute.
        for (int i = 0; i < 15; i++)
        {
          _de.Properties[_customAttributesArray[i]].Value = string.IsNullOrWhiteSpace(value[i]) ? null : value[i];
        }
        // Unlike SetValue, the change is recorded and announced even when no value differs.
        _modifiedProperties.Add(ExchangeAttributes.customAttributes);
        _propertyChanged?.Invoke(this, new PropertyChangedEventArgs(ExchangeAttributes.customAttributes));
      }
    }

    private string PrimaryEmailAddress
    {
      get
      {
        // Takes the first primary entry of any address type.
        foreach (var entry in EmailAddresses)
        {
          if (entry.IsPrimary) return entry.Email;
        }
        return null;
      }
    }

    internal string PrimarySmtpAddress
    {
      get
      {
        // Matches the type without regard to case, so "SMTP" and "smtp" both qualify.
        var primaries = EmailAddresses.Where(entry => entry.IsPrimary && entry.Type.ToLower() == "smtp");
        if (primaries == null) return null;
        return primaries.FirstOrDefault()?.Email;
      }
    }

    internal ProxyAddressCollection EmailAddresses
    {
      // Builds a new collection from the current value on each read, so editing it has no effect
      // until it is assigned back.
      get { return new ProxyAddressCollection(GetValue(ExchangeAttributes.proxyAddresses)); }
      set { SetValue(value.ToArray(), ExchangeAttributes.proxyAddresses); }
    }

    #endregion

    #region Private Methods

    internal void UpdateFromServer(EWSObject data)
    {
      // Only when this flag was changed locally is the value taken from the server data.
      if (_modifiedProperties.Contains(ExchangeAttributes.msExchHideFromAddressLists))
      {
        HideFromAddressLists = data.HideFromAddressLists;
      }
    }


    private string GetStringValue(string propertyName)
    {
      return GetValue<string>(propertyName);
    }

    private bool GetBoolValue(string propertyName)
    {
      return GetValue<bool>(propertyName);
    }

    public long? GetLongValue([CallerMemberName]string propertyName = null)
    {
      var value = GetValue(propertyName);
      if (value == null) return null;
      var largeint = (IADsLargeInteger)value;
      // LowPart goes through uint so a negative low word is not sign-extended; HighPart 1 and
      // LowPart -1 give 4294967295 + 4294967296 = 8589934591.
      return (uint)largeint.LowPart + ((long)largeint.HighPart << 32);
    }
    public void SetLongValue(long? value, [CallerMemberName]string propertyName = null)
    {
      if (value != null)
      {
        // Creates a COM object from the fixed CLSID to hold the two 32-bit halves.
        var newvalue = (IADsLargeInteger)Activator.CreateInstance(Type.GetTypeFromCLSID(new Guid("927971f5-0939-11d1-8be1-00c04fd8d503")));
        newvalue.HighPart = (int)(value >> 32);
        // For 8589934591 this gives HighPart 1 and LowPart 0xFFFFFFFF, which wraps to -1 as an
        // int.
        newvalue.LowPart = (int)(value & 0xffffffff);
        // A value equal to the stored one is not written, so it neither records a change nor
        // raises an event.
        if (value != GetLongValue(propertyName)) SetValue(newvalue, propertyName);
      }
      else SetValue(null, propertyName);

    }

    protected T GetValue<T>([CallerMemberName]string propertyName = null)
    {
      var value = GetValue(propertyName);
      // A missing attribute yields default(T), such as false for bool or null for int?.
      return value == null ? default(T) : (T)value;
    }

    protected string[] GetStringArrayValue([CallerMemberName]string propertyName = null)
    {
      var value = GetValue(propertyName);
      // A single-valued attribute comes back as a plain string, so it is wrapped into a
      // one-element array.
      if (value?.GetType().Name.ToString().ToLower() == "string") value = new string[] { value.ToString() };
      // Null elements are dropped, and a missing attribute gives an empty array.
      return value == null ? new string[0] : (((object[])value).Where(v=> v != null).Select(v => v.ToString())).ToArray();
    }

    private object GetValue(string name)
    {
      return _de.Properties[name]?.Value;
    }

    protected void SetValue(object data, [CallerMemberName]string propertyName = null)
    {
      if (propertyName != null)
      {
        PropertyValueCollection entry = _de.Properties[propertyName];
        // Empty or whitespace strings are stored as null, which clears the attribute.
        data = data is string && string.IsNullOrWhiteSpace((string)data) ? null : data;
        // A null write always counts as a change even if the attribute was already empty.
        if (data == null || !data.Equals(entry.Value))
        {
          entry.Value = data;
          _modifiedProperties.Add(propertyName);
          OnPropertyChanged(propertyName);
        }
      }
    }

    protected string GetStringSid(string propertyName)
    {
      return 틳.SystemHelper.GetSidString(GetValue<byte[]>(propertyName));
    }

    protected virtual void OnPropertyChanged(string propertyName)
    {
      OnPropertyChanged(this, new PropertyChangedEventArgs(propertyName));
    }

    protected virtual void OnPropertyChanged(object sender, PropertyChangedEventArgs e)
    {
      _propertyChanged?.Invoke(sender, e);
    }
    #endregion
  }
}
