using System;
using System.Collections.Generic;
using System.ComponentModel;
using System.Linq;
using System.Runtime.CompilerServices;
using System.Threading;

namespace 틳
{
    // Mono's Windows Forms bindings refresh a control when the data source raises "<Property>Changed", not on
    // INotifyPropertyChanged.PropertyChanged. This describes each property of a registered type with such an
    // event, raised from PropertyChanged, so that the pages follow their data sources as on .NET; a change raised
    // on another thread reaches the binding on the thread that bound it.
    internal class PropertyChangedEvents : TypeDescriptionProvider
    {
        private PropertyChangedEvents(TypeDescriptionProvider parent) : base(parent)
        {
        }

        internal static void Register(params Type[] types)
        {
            foreach (Type type in types)
            {
                TypeDescriptor.AddProvider(new PropertyChangedEvents(TypeDescriptor.GetProvider(type)), type);
            }
        }

        public override ICustomTypeDescriptor GetTypeDescriptor(Type objectType, object instance)
        {
            return new Descriptor(base.GetTypeDescriptor(objectType, instance), objectType);
        }

        private class Descriptor : CustomTypeDescriptor
        {
            private readonly Type type;

            internal Descriptor(ICustomTypeDescriptor parent, Type type) : base(parent)
            {
                this.type = type;
            }

            public override EventDescriptorCollection GetEvents()
            {
                return WithChangedEvents(base.GetEvents());
            }

            public override EventDescriptorCollection GetEvents(Attribute[] attributes)
            {
                return WithChangedEvents(base.GetEvents(attributes));
            }

            private EventDescriptorCollection WithChangedEvents(EventDescriptorCollection events)
            {
                List<EventDescriptor> result = events.Cast<EventDescriptor>().ToList();
                foreach (PropertyDescriptor property in GetProperties())
                {
                    if (events.Find(property.Name + "Changed", false) == null)
                    {
                        result.Add(new ChangedEvent(type, property.Name));
                    }
                }
                return new EventDescriptorCollection(result.ToArray());
            }
        }

        private class ChangedEvent : EventDescriptor
        {
            private static readonly ConditionalWeakTable<object, Dictionary<Delegate, PropertyChangedEventHandler>> subscriptions = new ConditionalWeakTable<object, Dictionary<Delegate, PropertyChangedEventHandler>>();
            private readonly Type componentType;
            private readonly string propertyName;

            internal ChangedEvent(Type componentType, string propertyName) : base(propertyName + "Changed", null)
            {
                this.componentType = componentType;
                this.propertyName = propertyName;
            }

            public override Type ComponentType => componentType;

            public override Type EventType => typeof(EventHandler);

            public override bool IsMulticast => true;

            public override void AddEventHandler(object component, Delegate value)
            {
                EventHandler handler = (EventHandler)value;
                SynchronizationContext context = SynchronizationContext.Current;
                Thread thread = Thread.CurrentThread;
                PropertyChangedEventHandler forward = (sender, e) =>
                {
                    if (string.IsNullOrEmpty(e.PropertyName) || e.PropertyName == propertyName)
                    {
                        if (context == null || Thread.CurrentThread == thread)
                            handler(component, EventArgs.Empty);
                        else
                            context.Post(state => handler(component, EventArgs.Empty), null);
                    }
                };
                subscriptions.GetOrCreateValue(component)[value] = forward;
                ((INotifyPropertyChanged)component).PropertyChanged += forward;
            }

            public override void RemoveEventHandler(object component, Delegate value)
            {
                if (subscriptions.TryGetValue(component, out Dictionary<Delegate, PropertyChangedEventHandler> forwards) && forwards.TryGetValue(value, out PropertyChangedEventHandler forward))
                {
                    ((INotifyPropertyChanged)component).PropertyChanged -= forward;
                    forwards.Remove(value);
                }
            }
        }
    }
}
