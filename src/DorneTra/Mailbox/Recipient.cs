/*
 * Holds a recipient's properties in a dictionary keyed by property name, and accessors pass their
 * own name as the key. Setters store a value only when it differs, record the key as a change, and
 * post PropertyChanged through the synchronization context kept by ViewModelBase, so handlers run
 * on that context's thread. UpdateProperties loads server values straight into the dictionary,
 * leaving changes and notifications untouched.
 */
using System;
using System.Collections.Generic;
using System.ComponentModel;
using System.Linq;
using System.Management.Automation;
using System.Threading;
using System.Threading.Tasks;
using System.Windows.Forms;
using DorneTra.MicrosoftGraph;

namespace DorneTra.Mailbox
{
    #region Recipient
    public class Recipient : ViewModelBase
    {
        protected Dictionary<string, object> data = new Dictionary<string, object>();
        /// <summary>
        /// The same key may be added several times; only whether the list is empty is used.
        /// </summary>
        protected List<string> changes = new List<string>();

        internal Recipient(string identity, SynchronizationContext context)
            : base(identity, context) { }

        #region Properties

        public string RecipientTypeDetails
        {
            get
            {
                return Property<string>();
            }
            set
            {
                Property(value);
            }
        }

        #endregion
       
        
        public bool HasChanged
        {
            get
            {
                return (changes.Count > 0);
            }
        }

        internal virtual async Task UpdateProperties(PSObject recipient)
        {                
            // Writing directly into the dictionary means a freshly loaded value does not count as
            // a change.
            data[nameof(RecipientTypeDetails)] = recipient.Members[nameof(RecipientTypeDetails)].Value;
        }

        #region Helper methods

        /// <summary>
        /// An unknown or null key gives default(T), and a stored value of another type makes the
        /// cast throw.
        /// </summary>
        internal T Property<T>([System.Runtime.CompilerServices.CallerMemberName] string propertyName = null)
        {
            if(propertyName != null && data.ContainsKey(propertyName))
                return (T)data[propertyName];
            return default(T);
        }

        internal string[] ArrayListToStringArray(object arrayList)
        {
            // Expects a PSObject wrapping an ArrayList and converts each element to its string
            // form.
            return (from object a in ((System.Collections.ArrayList)((PSObject)arrayList).BaseObject).ToArray() select a.ToString()).ToArray();
        }

        #endregion

        #region Setters

        internal void Property(object newData, bool differenceCheck = true, [System.Runtime.CompilerServices.CallerMemberName]string key = null)
        {
            // With differenceCheck false, an equal value is still stored, recorded and announced.
            if (key != null && (!differenceCheck || ValuesAreDifferent(Property<object>(key), newData)))
            {
                data[key] = newData;
                changes.Add(key);

                OnPropertyChanged(key);

                // UserMailboxOption also feeds the two derived mailbox flags, so listeners are
                // told to re-read those too.
                if(key == Properties.UserMailboxOption)
                {
                    OnPropertyChanged(Properties.HasExchangeMailbox);
                    OnPropertyChanged(Properties.HasMergedMailbox);
                }
            }
        }

        /// <summary>
        /// Checks run in order: two nulls are equal and a single null differs. The typed checks
        /// then cast newValue to oldValue's type, so an old bool paired with a new string throws.
        /// Any type not listed, such as a boxed int, falls through to reference comparison, where
        /// two separately boxed 5s count as different.
        /// </summary>
        private bool ValuesAreDifferent(object oldValue, object newValue)
        {
            if (oldValue == null && newValue == null)
                return false;
            if (oldValue == null || newValue == null)
                return true;
            if (oldValue is float?)
                return !((float?)oldValue == (float?)newValue);
            if (oldValue is bool)
                return !((bool)oldValue == (bool)newValue);
            if (oldValue is string)
                return !((string)oldValue == (string)newValue);
            if (oldValue is string[])
                return !(((string[])oldValue).SequenceEqual((string[])newValue));
            if (oldValue is ThreeStates || oldValue is MailboxForwardingState || oldValue is MailboxProtocolState)
                return !oldValue.Equals(newValue);

            return !(oldValue == newValue);
        }

        #endregion
    }
    #endregion

    #region ViewModelBase
    public abstract class ViewModelBase : INotifyPropertyChanged
    {
        internal string RecipientIdentity { get; private set; }
        protected SynchronizationContext context { get; private set; }

        public event PropertyChangedEventHandler PropertyChanged;
        public event System.EventHandler DataLoading;
        public event EventHandler DataLoaded;

        private bool isLoaded;
        public bool IsLoaded
        {
            get { return isLoaded; }
            private set { isLoaded = value; }
        }

        protected ViewModelBase() { }

        internal ViewModelBase(string identity, SynchronizationContext syncContext)
        {
            RecipientIdentity = identity;
            context = syncContext;
        }
        
        /// <summary>
        /// Posts rather than sends, so the event is raised later on the context's thread, after
        /// this call has returned.
        /// </summary>
        protected void OnPropertyChanged(string propertyName)
        {
            context.Post(delegate          
            {
                this.PropertyChanged?.Invoke(this, new PropertyChangedEventArgs(propertyName));
            }, null);
        }

        protected virtual void OnDataLoading()
        {
            // IsLoaded changes at once, while its notification and DataLoading are queued on the
            // context in that order.
            IsLoaded = false;
            OnPropertyChanged(Properties.IsLoaded);
            context.Post(NotifyDataLoading, null);
        }

        protected virtual void OnDataLoaded()
        {
            IsLoaded = true;
            OnPropertyChanged(Properties.IsLoaded);
            context.Post(NotifyDataLoaded, null);
        }

        private void NotifyDataLoading(object state)
        {
            DataLoading?.Invoke(this, EventArgs.Empty);
        }

        private void NotifyDataLoaded(object state)
        {
            DataLoaded?.Invoke(this, EventArgs.Empty);
        }
    }
    #endregion
}
