/*
 * Drives the recovery window end to end through its named controls. Each test writes MsgKit-built
 * messages into a temporary ZIP, which the store reader used here treats as a store, loads it
 * through the form's private loading method, and then works the folder tree, message list, preview
 * panes and save dialog, checking what they show or write. Helpers find controls anywhere under a
 * form and pump the UI message loop while waiting for work to reach the screen, for at most 30
 * seconds. The assembly attribute below turns off parallel runs; the preview tests read and write
 * files under set names in the shared temp folder.
 */
using System;
using System.Diagnostics;
using System.IO;
using System.IO.Compression;
using System.Linq;
using System.Reflection;
using System.Threading;
using System.Windows.Forms;
using MsgKit;
using MsgKit.Enums;
using OutlookRecovery;
using StringProtection;
using Welbelix;
using Xunit;

[assembly: CollectionBehavior(DisableTestParallelization = true)]

namespace OutlookRecovery.Tests
{
    public class Form1Tests
    {
        // A .msg made with MsgKit, sent by Alice; fill adds recipients, bodies and attachments.
        internal static byte[] Message(string subject, Action<Email> fill = null)
        {
            // fill runs before Save, so whatever it adds is written into the returned bytes; with
            // no fill the message carries only the sender and the subject.
            using (Email email = new Email(new Sender("alice@example.com", "Alice"), subject))
            using (MemoryStream data = new MemoryStream())
            {
                fill?.Invoke(email);
                email.Save(data);
                return data.ToArray();
            }
        }

        // A stand-in store: a ZIP whose entries are named folder/.../file.msg.
        internal static string Store(params Tuple<string, byte[]>[] entries)
        {
            // A fresh GUID-named directory per store lets every test use the same file name,
            // mail.pst, without clashing.
            string path = Path.Combine(Path.GetTempPath(), Guid.NewGuid().ToString("N"), "mail.pst");
            Directory.CreateDirectory(Path.GetDirectoryName(path));
            // Only message entries are written, never directory entries, so the reader derives
            // folders from the entry paths: "Inbox/Sub/b.msg" yields both Inbox and Inbox/Sub.
            using (ZipArchive zip = new ZipArchive(File.Create(path), ZipArchiveMode.Create))
                foreach (Tuple<string, byte[]> entry in entries)
                    using (Stream stream = zip.CreateEntry(entry.Item1).Open())
                        stream.Write(entry.Item2, 0, entry.Item2.Length);
            return path;
        }

        internal static T Find<T>(Form form, string name) where T : Control
        {
            // The true argument searches nested containers too; Single throws unless exactly one
            // control has that name.
            return (T)form.Controls.Find(name, true).Single();
        }

        internal static bool WaitFor(Func<bool> condition)
        {
            Stopwatch clock = Stopwatch.StartNew();
            // DoEvents lets queued UI messages, such as results posted back from background work,
            // run on this thread while it waits; after 30 seconds the loop stops and the last
            // check is returned, so a timeout gives false rather than throwing.
            while (!condition() && clock.Elapsed < TimeSpan.FromSeconds(30))
            {
                Application.DoEvents();
                Thread.Sleep(10);
            }
            return condition();
        }

        // Loads the file as the open button does once its file dialog has returned the path.
        internal static void Load(Form1 form, string path)
        {
            // Reflection calls the non-public method directly, skipping the file dialog; anything
            // it throws reaches the caller wrapped in a TargetInvocationException.
            typeof(Form1).GetMethod("LoadFolderTree", BindingFlags.NonPublic | BindingFlags.Instance).Invoke(form, new object[] { path });
        }

        internal static Form1 Open(string path)
        {
            Form1 form = new Form1();
            form.Show();
            Load(form, path);
            TreeView tree = Find<TreeView>(form, "folderTree");
            // The result is not asserted here, so a load that never finishes shows up later as
            // failed node lookups.
            WaitFor(() => tree.Nodes.Count == 1 && tree.Nodes[0].IsExpanded);
            return form;
        }

        internal static TreeNode Node(Form1 form, params string[] path)
        {
            // Path parts are matched against TreeNode.Name, the bare folder name, not Text, which
            // also carries the count; Single throws if a name is missing or repeated among
            // siblings.
            TreeNode node = Find<TreeView>(form, "folderTree").Nodes[0];
            foreach (string name in path)
                node = node.Nodes.Cast<TreeNode>().Single(n => n.Name == name);
            return node;
        }

        // Selects a folder in the tree and waits for its messages to be listed.
        internal static ObjectListView SelectFolder(Form1 form, TreeNode node, int count)
        {
            Find<TreeView>(form, "folderTree").SelectedNode = node;
            ObjectListView list = Find<ObjectListView>(form, "messageListView");
            // Returns only once the item count matches and the tree is enabled; if that does not
            // happen within the wait limit the assertion fails the test.
            Assert.True(WaitFor(() => list.Items.Count == count && Find<TreeView>(form, "folderTree").Enabled));
            return list;
        }

        [Fact]
        public void OpeningAStoreShowsItsFoldersNestedUnderTheFilePath()
        {
            // Two top-level folders and one nested folder, each holding one message; the root
            // node's text must be the store's full path.
            string path = Store(Tuple.Create("Inbox/a.msg", Message("A")), Tuple.Create("Inbox/Sub/b.msg", Message("B")), Tuple.Create("Sent/c.msg", Message("C")));
            using (Form1 form = Open(path))
            {
                TreeNode root = Find<TreeView>(form, "folderTree").Nodes[0];
                Assert.Equal(path, root.Text);
                // Top-level order follows the order the reader meets the folders in the archive:
                // Inbox, then Sent.
                Assert.Equal(new[] { "Inbox", "Sent" }, root.Nodes.Cast<TreeNode>().Select(n => n.Name));
                Assert.Equal("Sub", Node(form, "Inbox").Nodes.Cast<TreeNode>().Single().Name);
                Assert.Empty(Node(form, "Inbox", "Sub").Nodes);
                // Folders and subfolders alike start checked, with their image and message count.
                foreach (TreeNode folder in new[] { Node(form, "Inbox"), Node(form, "Inbox", "Sub") })
                {
                    Assert.True(folder.Checked);
                    Assert.Equal(10, folder.ImageIndex);
                    // The count is 1 for Inbox as well as Sub, since Inbox counts only its own
                    // message and not Sub's; the decoded strings go on either side of it.
                    Assert.Equal(folder.Name + StringDecoder.Decode(5736) + "1" + StringDecoder.Decode(5742), folder.Text);
                }
            }
        }

        [Fact]
        public void OpeningAMissingFileBuildsNoTree()
        {
            using (Form1 form = new Form1())
            {
                form.Show();
                // The reader cannot open a file that does not exist; with no condition to wait on,
                // the test pumps messages for about half a second (50 passes of 10 ms) and then
                // expects an empty tree.
                Load(form, "/nonexistent/mail.pst");
                for (int i = 0; i < 50; i++)
                {
                    Application.DoEvents();
                    Thread.Sleep(10);
                }
                Assert.Empty(Find<TreeView>(form, "folderTree").Nodes);
            }
        }

        [Fact]
        public void CheckingAFolderChecksItsSubFolders()
        {
            // Inbox nests two levels, with only the deepest holding a message; Sent is a sibling
            // that must stay untouched.
            using (Form1 form = Open(Store(Tuple.Create("Inbox/Sub/Deeper/a.msg", Message("A")), Tuple.Create("Sent/b.msg", Message("B")))))
            {
                Node(form, "Inbox").Checked = false;
                Assert.False(Node(form, "Inbox", "Sub").Checked);
                Assert.False(Node(form, "Inbox", "Sub", "Deeper").Checked);
                Assert.True(Node(form, "Sent").Checked);
                // Checking again has to reach the node two levels below Inbox, not only its direct
                // child.
                Node(form, "Inbox").Checked = true;
                Assert.True(Node(form, "Inbox", "Sub", "Deeper").Checked);
            }
        }

        [Fact]
        public void SelectingAFolderListsItsOwnMessages()
        {
            // Inbox holds a and b itself and Sub holds c, so Inbox lists 2 messages, not 3.
            using (Form1 form = Open(Store(Tuple.Create("Inbox/a.msg", Message("First")), Tuple.Create("Inbox/b.msg", Message("Second")), Tuple.Create("Inbox/Sub/c.msg", Message("Third")))))
            {
                ObjectListView list = SelectFolder(form, Node(form, "Inbox"), 2);
                Assert.Equal(new[] { "First", "Second" }, list.Items.Cast<ListViewItem>().Select(i => ((clsMessageHeader)i.Tag).Subject));
                // The first column shows the sender as the display name followed by the address in
                // angle brackets.
                Assert.Equal("Alice <alice@example.com>", list.Items[0].Text);
                SelectFolder(form, Node(form, "Inbox", "Sub"), 1);
                Assert.Equal("Third", ((clsMessageHeader)list.Items[0].Tag).Subject);
                // Selecting a folder again shows its cached list.
                SelectFolder(form, Node(form, "Inbox"), 2);
            }
        }

        [Fact]
        public void SelectingAMessagePreviewsItsHeadersAttachmentsAndBody()
        {
            // One message per body kind: HTML with To, Cc and an attachment, plain text, and RTF.
            string path = Store(
                Tuple.Create("Inbox/1.msg", Message("Html", e =>
                {
                    e.Recipients.AddTo("bob@example.com", "Bob");
                    e.Recipients.AddCc("carol@example.com", "Carol");
                    e.BodyHtml = "<html><body><p>Hello Bob</p></body></html>";
                    e.Attachments.Add(new MemoryStream(new byte[] { 1, 2, 3 }), "report.txt");
                })),
                Tuple.Create("Inbox/2.msg", Message("Plain", e => e.BodyText = "Just text")),
                Tuple.Create("Inbox/3.msg", Message("Rtf", e => e.BodyRtf = @"{\rtf1\ansi{\fonttbl{\f0 Arial;}}\f0 Rich \b bold\b0 text\par}")));
            using (Form1 form = Open(path))
            {
                ObjectListView list = SelectFolder(form, Node(form, "Inbox"), 3);
                // The preview's body files are read back from the temp folder under names obtained
                // from StringDecoder, one for the HTML view and one for the text view.
                string htmlFile = Path.GetTempPath() + StringDecoder.Decode(11472);
                string textFile = Path.GetTempPath() + StringDecoder.Decode(11494);

                list.Items[0].Selected = true;
                Assert.Equal("Alice <alice@example.com>", Find<TextBox>(form, "txtFrom").Text);
                Assert.Equal("Html", Find<TextBox>(form, "txtSubject").Text);
                Assert.Contains("Bob", Find<TextBox>(form, "txtTo").Text);
                Assert.Contains("bob@example.com", Find<TextBox>(form, "txtTo").Text);
                Assert.Contains("carol@example.com", Find<TextBox>(form, "txtCc").Text);
                // Cc recipients must appear only in the Cc box, not in To.
                Assert.DoesNotContain("carol", Find<TextBox>(form, "txtTo").Text);
                Assert.Equal("report.txt", Find<ListView>(form, "lvAttachments").Items.Cast<ListViewItem>().Single().Text);
                // The attachment is written to the temp folder under its own name, with its three
                // bytes unchanged.
                Assert.Equal(new byte[] { 1, 2, 3 }, File.ReadAllBytes(Path.GetTempPath() + "report.txt"));
                Assert.Contains("<p>Hello Bob</p>", File.ReadAllText(htmlFile));

                list.Items[1].Selected = true;
                // Selecting the plain message must clear the attachment left listed by the
                // previous one.
                Assert.Empty(Find<ListView>(form, "lvAttachments").Items);
                Assert.Contains("Just text", File.ReadAllText(textFile));

                list.Items[2].Selected = true;
                // The RTF body is expected as HTML in the same file the HTML message used,
                // replacing it, with bold turned into strong and no raw RTF control words left.
                string converted = File.ReadAllText(htmlFile);
                Assert.Contains("<strong>bold</strong>", converted);
                Assert.DoesNotContain(@"\rtf1", converted);
            }
        }

        // Chooses Save from the menu, and once the dialog is up, saves to the destination given.
        internal static string SaveThroughDialog(Form1 form, string destination)
        {
            string result = null;
            using (System.Windows.Forms.Timer timer = new System.Windows.Forms.Timer { Interval = 50 })
            {
                // Ticks come every 50 ms on the UI thread; until a SaveFoldersForm is open each
                // tick does nothing, then the timer stops so the dialog is filled in only once.
                timer.Tick += (sender, e) =>
                {
                    Form dialog = Application.OpenForms.OfType<SaveFoldersForm>().FirstOrDefault();
                    if (dialog == null)
                        return;
                    timer.Stop();
                    Find<TextBox>(dialog, "destinationBox").Text = destination;
                    Find<Button>(dialog, "saveButton").PerformClick();
                    // The label is read after the click, so it holds the outcome of that save,
                    // such as the prompt for an empty destination or the count saved.
                    result = Find<Label>(dialog, "resultLabel").Text;
                    dialog.Close();
                };
                // Started before the menu click so that its ticks, which run on the UI thread, can
                // reach the dialog while it is open.
                timer.Start();
                MenuStrip menu = Find<MenuStrip>(form, "menuStrip1");
                ((ToolStripMenuItem)menu.Items["fileToolStripMenuItem"]).DropDownItems["saveToolStripMenuItem"].PerformClick();
            }
            return result;
        }

        [Fact]
        public void SavingWritesTheMessagesOfTheCheckedFoldersOnly()
        {
            string destination = Path.Combine(Path.GetTempPath(), Guid.NewGuid().ToString("N"));
            Directory.CreateDirectory(destination);
            using (Form1 form = Open(Store(Tuple.Create("Inbox/a.msg", Message("A")), Tuple.Create("Inbox/b.msg", Message("B")), Tuple.Create("Sent/c.msg", Message("C")))))
            {
                // Unchecking Sent leaves only Inbox's two messages, a and b, to be saved.
                Node(form, "Sent").Checked = false;
                // An empty destination gives a prompt, and the destination folder must stay empty.
                Assert.Equal("Choose a destination folder.", SaveThroughDialog(form, ""));
                Assert.Empty(Directory.GetFileSystemEntries(destination));

                Assert.Equal("2 message(s) saved.", SaveThroughDialog(form, destination));
                // Only an Inbox folder is created; Sent's message c is left out.
                Assert.Equal(new[] { "Inbox" }, Directory.GetDirectories(destination).Select(Path.GetFileName));
                string[] subjects = Directory.GetFiles(Path.Combine(destination, "Inbox")).Select(file =>
                {
                    // Each saved file is read back with MsgReader; the subjects are sorted because
                    // Directory.GetFiles gives no set order.
                    using (MsgReader.Outlook.Storage.Message message = new MsgReader.Outlook.Storage.Message(file))
                        return message.Subject;
                }).OrderBy(subject => subject).ToArray();
                Assert.Equal(new[] { "A", "B" }, subjects);
            }
        }

        [Fact]
        public void TheWindowOpensAndItsCloseButtonClosesIt()
        {
            // The licence that the start applies is refused by the library, and that stays silent.
            Form1 form = new Form1();
            form.Show();
            Assert.True(form.Visible);
            // Calling Close on a form shown without a modal loop disposes it, so IsDisposed shows
            // that the button closed the window.
            Find<Button>(form, "button3").PerformClick();
            Assert.True(WaitFor(() => form.IsDisposed));
        }
    }
}
