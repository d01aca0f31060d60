// Stand-in for Microsoft.Office.Interop.Outlook (the Outlook object model; Outlook itself is not rebuilt).
// Only the members CyneNia calls. Instead of an Outlook window or mailbox, each displayed or sent mail and
// each saved contact is written as a text file under the folder named by OUTLOOK_STANDIN_DIR (default:
// "Outlook" in the current folder), in the subfolders Displayed, Sent and Contacts.
using System;
using System.IO;
using System.Text;

namespace Microsoft.Office.Interop.Outlook
{
    public enum OlItemType { olMailItem = 0, olContactItem = 2 }

    public enum OlBodyFormat { olFormatHTML = 2 }

    public enum OlDefaultFolders { olFolderContacts = 10 }

    public class Application
    {
        public NameSpace Session { get; } = new NameSpace();

        public object CreateItem(OlItemType itemType)
        {
            return itemType == OlItemType.olContactItem ? new ContactItem() : (object)new MailItem();
        }

        internal static void Write(string subfolder, string text)
        {
            string dir = Path.Combine(Environment.GetEnvironmentVariable("OUTLOOK_STANDIN_DIR") ?? "Outlook", subfolder);
            Directory.CreateDirectory(dir);
            File.WriteAllText(Path.Combine(dir, DateTime.Now.ToString("yyyyMMdd-HHmmss-") + Guid.NewGuid().ToString("N") + ".txt"), text, Encoding.UTF8);
        }
    }

    public class NameSpace
    {
        public MAPIFolder GetDefaultFolder(OlDefaultFolders folderType)
        {
            return new MAPIFolder();
        }
    }

    public class MAPIFolder
    {
        public Items Items { get; } = new Items();
    }

    public class Items
    {
        public object Add(object type)
        {
            return new Application().CreateItem((OlItemType)type);
        }
    }

    public class MailItem
    {
        public string To { get; set; }
        public string Subject { get; set; }
        public string HTMLBody { get; set; }
        public OlBodyFormat BodyFormat { get; set; }

        public void Display(object modal)
        {
            Application.Write("Displayed", ToString());
        }

        public void Send()
        {
            Application.Write("Sent", ToString());
        }

        public override string ToString()
        {
            return "To: " + To + "\r\nSubject: " + Subject + "\r\nBodyFormat: " + BodyFormat + "\r\n\r\n" + HTMLBody;
        }
    }

    public class ContactItem
    {
        public string FullName { get; set; }
        public string Email1Address { get; set; }

        public void Save()
        {
            Application.Write("Contacts", "FullName: " + FullName + "\r\nEmail1Address: " + Email1Address + "\r\n");
        }
    }
}
