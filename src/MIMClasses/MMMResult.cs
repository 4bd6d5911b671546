/*
 * Turns a JSON response string into three message strings and joins them for display. The
 * constructor reads Message, InnerMessage and ItemMessage from fixed paths in the parsed object.
 * It falls back to constant texts when the response is empty, is not valid JSON, or is shaped so
 * that indexing fails.
 */
using Newtonsoft.Json;
using Newtonsoft.Json.Linq;
using System;
using System.Management.Automation;
using System.Management.Automation.Runspaces;

namespace MIMClasses
{
    class MMMResult
    {
        private string message;
        private string innerMessage;
        private string itemMessage;
        private JObject json;

        private string Message
        {
            get { return this.message; }
            set { this.message = value; }
        }
        private string InnerMessage
        {
            get { return this.innerMessage; }
            set { this.innerMessage = value; }
        }
        private string ItemMessage
        {
            get { return this.itemMessage; }
            set { this.itemMessage = value; }
        }
        public MMMResult(string response)
        {
            if (string.IsNullOrEmpty(response))
            {
                this.Message = a.hz.틝튓();
            }
            else
            {
                try
                {

                    this.json = JObject.Parse(response);
                }
                catch (Exception)
                {
                    this.Message = a.hz.틝틤();
                    // Returning here leaves InnerMessage and ItemMessage null.
                    return;
                }
                try
                {
                    // Each ?. stops the chain at a missing key, so the message becomes null
                    // instead of throwing.
                    this.Message = this.json[a.hz.틝틼()]?[a.hz.틝틀()]?.ToString();
                    this.InnerMessage = this.json[a.hz.틝틼()]?[a.hz.틝튎()]?[a.hz.틝튦()]?[a.hz.틝틀()]?.ToString();
                    this.ItemMessage = this.json[a.hz.틝틼()]?[a.hz.틝팂()]?[0]?[a.hz.틝틀()]?.ToString();
                }
                catch (Exception)
                {
                    // Messages assigned before the failing line keep their values.
                    this.ItemMessage = a.hz.틝틘();
                }
            }
        }
        public override string ToString()
        {
            // Null parts concatenate as empty strings, so both separators still appear.
            return this.Message + a.hz.틝틊() + this.InnerMessage + a.hz.틝틊() + this.ItemMessage;
        }

    }
}
