// Stand-in for Outlook's object model (Microsoft.Office.Interop.Outlook). Display() does not
// open a window: it writes the message as a text file, with copies of its attachments, into the
// folder named by OUTLOOK_OUTBOX (default: <temp>/OutlookOutbox).
using System;
using System.Collections.Generic;
using System.IO;
using System.Runtime.InteropServices;

namespace Microsoft.Office.Interop.Outlook
{
    public enum OlItemType
    {
        olMailItem = 0
    }

    public enum OlAttachmentType
    {
        olByValue = 1
    }

    [ProgId("Outlook.Application")]
    public class Application
    {
        public Application()
        {
        }

        /// <summary>
        /// Returns a new MailItem for olMailItem.
        /// </summary>
        public object CreateItem(OlItemType ItemType)
        {
            if (ItemType != OlItemType.olMailItem) throw new NotSupportedException(ItemType.ToString());
            return new MailItem();
        }
    }

    public class MailItem
    {
        public string Subject { get; set; } = "";
        public string Body { get; set; } = "";
        public Recipients Recipients { get; } = new Recipients();
        public Attachments Attachments { get; } = new Attachments();

        /// <summary>
        /// Hands the message over: writes &lt;outbox&gt;/Mail_&lt;time&gt;.txt and copies the
        /// attachments into the outbox under their display names.
        /// </summary>
        public void Display(bool Modal)
        {
            string sOutbox = Environment.GetEnvironmentVariable("OUTLOOK_OUTBOX");
            if (string.IsNullOrEmpty(sOutbox)) sOutbox = Path.GetTempPath() + "OutlookOutbox";
            Directory.CreateDirectory(sOutbox);

            foreach (KeyValuePair<string, string> kvFile in Attachments.Files)
            {
                File.Copy(kvFile.Key, Path.Combine(sOutbox, kvFile.Value), true);
            }
            string sText = "To: " + string.Join("; ", Recipients.Names) + Environment.NewLine
                + "Subject: " + Subject + Environment.NewLine
                + "Attachments: " + string.Join("; ", Attachments.Files.ConvertAll(kv => kv.Value)) + Environment.NewLine
                + Environment.NewLine + Body + Environment.NewLine;
            File.WriteAllText(Path.Combine(sOutbox, "Mail_" + DateTime.Now.ToString("yyyyMMdd_HHmmss_fff") + ".txt"), sText);
        }
    }

    public class Recipients
    {
        internal readonly List<string> Names = new List<string>();

        public void Add(string Name)
        {
            Names.Add(Name);
        }
    }

    public class Attachments
    {
        /// <summary>
        /// Source path and display name of each attachment.
        /// </summary>
        internal readonly List<KeyValuePair<string, string>> Files = new List<KeyValuePair<string, string>>();

        public void Add(object Source, object Type, object Position, object DisplayName)
        {
            string sSource = Source.ToString();
            Files.Add(new KeyValuePair<string, string>(sSource, DisplayName != null ? DisplayName.ToString() : Path.GetFileName(sSource)));
        }
    }
}
