// Stand-in for the snap-in types of Microsoft.ManagementConsole (the MMC 3.0 SDK, Windows only) that the
// property-sheet extensions use: their registration attributes, the data that MMC shares with them, and
// the extension base class that MMC asks for its property pages.
using System;
using System.Collections.Generic;
using System.Collections.ObjectModel;
using System.Linq;

namespace Microsoft.ManagementConsole
{
    [AttributeUsage(AttributeTargets.Class)]
    public sealed class SnapInSettingsAttribute : Attribute
    {
        public SnapInSettingsAttribute(string snapInId)
        {
            SnapInId = new Guid(snapInId);
        }

        public Guid SnapInId { get; }
        public string DisplayName { get; set; }
        public string Description { get; set; }
        public string Vendor { get; set; }
    }

    // The node type (the class of the directory object) whose property sheet an extension extends.
    [AttributeUsage(AttributeTargets.Class, AllowMultiple = true)]
    public sealed class ExtendsNodeTypeAttribute : Attribute
    {
        public ExtendsNodeTypeAttribute(string nodeType)
        {
            NodeType = new Guid(nodeType);
        }

        public Guid NodeType { get; }
    }

    // The clipboard formats an extension asks the primary snap-in for.
    public sealed class SharedData
    {
        private readonly List<SharedDataItem> items = new List<SharedDataItem>();

        public void Add(SharedDataItem item)
        {
            items.Add(item);
        }

        public SharedDataItem GetItem(string clipboardFormatId)
        {
            return items.FirstOrDefault(i => i.ClipboardFormatId == clipboardFormatId);
        }

        internal IEnumerable<SharedDataItem> Items => items;
    }

    public sealed class AsyncStatus
    {
    }

    public sealed class PropertyPageCollection : Collection<PropertyPage>
    {
    }

    public abstract class PropertySheetExtension
    {
        public SharedData SharedData { get; } = new SharedData();

        protected virtual void OnAddPropertyPages(PropertyPageCollection propertyPageCollection)
        {
        }

        protected virtual void OnShutdown(AsyncStatus status)
        {
        }

        internal void AddPropertyPages(PropertyPageCollection pages) => OnAddPropertyPages(pages);

        internal void Shutdown() => OnShutdown(new AsyncStatus());
    }
}
