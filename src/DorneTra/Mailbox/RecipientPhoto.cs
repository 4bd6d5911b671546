/*
 * Loads a recipient's photo through UserPhoto, showing a placeholder Image until one arrives, and
 * uploads a replacement on request. InitializePhoto stores the identity that CommitChanges later
 * uses, so it must run first. Update keeps the raw bytes for upload and a decoded Image for
 * display. RecipientItem pairs a display name with its SMTP address for lists.
 */
using DorneTra.MicrosoftGraph;
using System;
using System.Drawing;
using System.IO;
using System.Threading;
using System.Threading.Tasks;

namespace DorneTra.Mailbox
{
    public class RecipientPhoto : ViewModelBase
    {
        private string OriginalIdentity { get; set; }
        public Image Image { get; private set; } = Resources.Resources.photo_placeholder;
        private string Identity { get; set; }        
        public bool Enabled { get; private set; }
        private byte[] photoAsBytes;
        public bool HasChanged { get; private set; }

        internal RecipientPhoto(string identity, SynchronizationContext context)
            : base(identity, context)
        { }

       
        internal async Task InitializePhoto(string Identity)
        {
            // An empty identity skips the fetch and leaves Enabled false, but the Enabled and
            // loaded notifications are still raised.
            if (!String.IsNullOrEmpty(Identity))
            {
                try
                {
                    this.Identity = Identity;
                    byte[] userPhotoAsBytes = await UserPhoto.GetUserPhotoAsBytes(Identity);

                    photoAsBytes = userPhotoAsBytes;

                    // When the server has no photo, the placeholder image stays.
                    if (photoAsBytes != null)
                    {
                        Image = Image.FromStream(new MemoryStream(photoAsBytes));
                        OnPropertyChanged(Properties.Image);
                    }           
                    
                    // Reached only when the fetch succeeds; after an exception Enabled stays
                    // false.
                    Enabled = true;
                    
                }
                catch (Exception ex)
                {
                    global::틳.ErrorReporter.Report(AppResources.PhotoNotFound + ex.Message, false);
                }
            }

            OnPropertyChanged(Properties.Enabled);
            OnDataLoaded();

        }


        public void Update(Stream stream)
        {
            // Needs a seekable stream; it is rewound after reading so the same stream can be
            // decoded into the Image.
            photoAsBytes = new byte[stream.Length];
            stream.Read(photoAsBytes, 0, photoAsBytes.Length);
            stream.Position = 0;
            Image = Image.FromStream(stream);
            HasChanged = true;
            OnPropertyChanged(Properties.Image);
        }

        public async Task CommitChanges()
        {
            if (HasChanged)
            {
                await UserPhoto.SetUserPhotoAsBytes(Identity, photoAsBytes);
                // Cleared only after the upload returns, so a failed upload leaves the change
                // pending.
                HasChanged = false;
            }
        }
    }

    #region MailboxPermissions

    public class RecipientItem
    {
        public string DisplayName { get; private set; }
        public string PrimarySmtpAddress { get; private set; }

        public string NameWithMail
        {
            get
            {
                // If the address differs from the name, it follows the name wrapped in the prefix
                // and suffix constants. If they are equal, as the string constructor always makes
                // them, NoMailAddress is appended instead.
                return DisplayName + (PrimarySmtpAddress != DisplayName ? Properties.MailAddressPrefix + PrimarySmtpAddress + Properties.MailAddressSuffix : Properties.NoMailAddress);
            }
        }

        public string Id { get; private set; }

        public RecipientItem(System.Management.Automation.PSObject recipient)
        {
            DisplayName = recipient.Members[Properties.DisplayName]?.Value.ToString();
            PrimarySmtpAddress = recipient.Members[Properties.PrimarySmtpAddress]?.Value.ToString();
            Id = recipient.Members[Properties.Identity]?.Value.ToString();
        }

        public RecipientItem(string recipient)
        {
            DisplayName = recipient;
            PrimarySmtpAddress = recipient;
            Id = recipient;
        }

    }

    #endregion
}
