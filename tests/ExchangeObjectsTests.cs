using System;
using System.Collections;
using System.Linq;
using System.Management.Automation;
using DorneTra.Shared.PowershellObjects;
using Xunit;
using 틳;

namespace DorneTra.Tests
{
    // The Exchange Online objects the pages edit.
    public class ExchangeObjectsTests
    {
        private static PSObject Object(params (string Name, object Value)[] members)
        {
            var result = new PSObject();
            foreach (var (name, value) in members)
                result.Members.Add(new PSNoteProperty(name, value));
            return result;
        }

        private static PSObject List(params string[] items) => new PSObject(new ArrayList(items));

        [Fact]
        public void CalendarProcessingReadsEditsAndReportsChanges()
        {
            var read = new CalendarProcessing(Object(
                ("AddAdditionalResponse", false), ("AdditionalResponse", null), ("AllBookInPolicy", false),
                ("AllRequestInPolicy", true), ("AllowConflicts", false), ("AllowRecurringMeetings", true),
                ("BookingWindowInDays", 180), ("BookInPolicy", List()), ("EnforceCapacity", false),
                ("EnforceSchedulingHorizon", true), ("MaximumDurationInMinutes", 1440), ("OrganizerInfo", true),
                ("ProcessExternalMeetingMessages", false), ("RequestInPolicy", List("alex@contoso.com")),
                ("ScheduleOnlyDuringWorkHours", true)));

            Assert.Equal("24", read.MaximumDurationInHoursText);
            Assert.False(read.AllowOutsideWorkHours);
            Assert.Equal(DorneTra.Shared.Text.English.REQUEST_AUTO, read.BookingPerms);

            var edited = new CalendarProcessing(read);
            Assert.True(edited.Equals(read));
            edited.AllowOutsideWorkHours = true;
            edited.MaximumDurationInHoursText = "2";
            edited.BookingPerms = DorneTra.Shared.Text.English.ACCEPT_ALL_AUTOMATICALLY;

            Assert.False(read.Equals(edited));
            Assert.Equal(new[] { "ScheduleOnlyDuringWorkHours", "MaximumDurationInMinutes", "AllBookInPolicy", "AllRequestInPolicy" },
                edited._CalendarProcessingModifiedProperties);
            Assert.Equal(120, edited._CalendarProcessingObject["MaximumDurationInMinutes"]);
        }

        [Fact]
        public void AutoReplyConfigReadsEditsAndReportsChanges()
        {
            var start = new DateTime(2026, 12, 24, 8, 0, 0);
            var read = new AutoReplyConfig(Object(("AutoReplyState", "Scheduled"), ("InternalMessage", "<html><body>Away<br>\r\nBack soon</body></html>"),
                ("ExternalMessage", ""), ("ExternalAudience", "None"), ("StartTime", start), ("EndTime", start.AddDays(7))));

            Assert.True(read.AutoReplyEnabled && read.AutoReplyScheduled);
            Assert.Equal("Away\nBack soon", read.InternalMessage);
            Assert.False(read.EnableExternalMessages);

            var edited = new AutoReplyConfig(read);
            Assert.True(edited.Equals(read));
            edited.EndTime = start.AddDays(1);
            Assert.False(edited.Equals(read));
            edited.ReplyMode = "Enabled";
            Assert.True(edited.Equals(new AutoReplyConfig(read) { ReplyMode = "Enabled" }));
            Assert.Equal("<html><body><pre>Away\r\nBack soon</pre></body></html>", edited.InternalMessageToSend);
        }

        [Fact]
        public void PlaceSettingsReadEditsAndReportChanges()
        {
            var read = new PlaceSettings(Object(("AudioDeviceName", "Speaker"), ("Building", "North"), ("Capacity", 8),
                ("DisplayDeviceName", null), ("Floor", 2), ("IsWheelChairAccessible", true), ("Tags", List("Quiet", "Window")),
                ("VideoDeviceName", "Camera")));

            Assert.Equal("8", read.CapacityText);
            Assert.Equal("2", read.FloorText);
            Assert.Equal("Quiet,Window", read.TagsText);

            var edited = new PlaceSettings(read);
            Assert.True(edited.Equals(read));
            edited.CapacityText = "12";
            edited.FloorText = "None";
            edited.TagsText = "Quiet";
            edited.Building = "North";

            Assert.False(read.Equals(edited));
            Assert.Equal(new[] { "Capacity", "Floor", "Tags" }, edited.changedKeys);
            Assert.Null(edited.FloorText);
        }

        [Fact]
        public void CapacityRefusesWhatIsNotAWholeNumberInRange()
        {
            var place = new PlaceSettings(Object(("Capacity", 8)));
            using (var dialogs = new Dialogs())
            {
                Ui.Run(() => place.CapacityText = "-1");
                Assert.Single(dialogs.Shown);
            }
            Assert.Equal("8", place.CapacityText);
            Assert.Empty(place.changedKeys);
        }
    }
}
