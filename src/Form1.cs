/*
 * Browses an Outlook data file with the Aspose.Email library and shows its folders and messages in
 * a WinForms window. Opening a file stores its path, clears the tree, folder entries and message
 * list, and starts a BackgroundWorker that builds the folder tree. Selecting a tree node finds its
 * folder entry and either shows that folder's cached message headers or starts a worker that
 * reopens the file, extracts each message and fills the list. The selected folder and the two
 * result lists are form fields shared between the UI thread and that worker, and they are stored
 * on the folder entry when extraction ends, so later selections reuse them. The remaining helpers
 * cover tree checkbox cascading, HTML text cleanup, Base64 and MD5 string conversion.
 */
using System;
using System.IO;
using System.Text;
using System.Text.RegularExpressions;
using System.Windows.Forms;
using System.Collections.Generic;
using Aspose.Email.Storage.Pst;
using Aspose.Email.Mapi;
using Aspose.Email;
using System.ComponentModel;
using System.Security.Cryptography;

namespace OutlookRecovery
{
    public partial class Form1 : Form
    {
        /// <summary>
        /// Set by LoadFolderTree and read by GetContents, which reopens the file from this path on
        /// every uncached folder load.
        /// </summary>
        private string pstFilePath;
        private string vBWPwYXBRb;
        private string workingFolder;
        private PersonalStorage personalStorage;
        /// <summary>
        /// Folder entry for the current selection; set by TreeView_AfterSelect and read by the
        /// worker, so it must be assigned before the worker starts.
        /// </summary>
        private clsFolderList messageSource;
        /// <summary>
        /// Links each tree node to its folder entry; TreeView_AfterSelect matches entries by
        /// TreeNode reference, so it is cleared whenever the tree is rebuilt.
        /// </summary>
        private List<clsFolderList> folderLists = new List<clsFolderList>();
        /// <summary>
        /// Replaced with a new list on each selection; GetContents appends a header per extracted
        /// message and then stores the list on the folder entry as its cache.
        /// </summary>
        private List<clsMessageHeader> messageHeaders;
        private List<MapiMessage> recoveredMessages;

         /// <summary>
         /// Adds one node per path segment, reusing nodes that already exist. Node keys are the
         /// cumulative path with a trailing separator, so "Top\Inbox" with '\\' gives keys "Top\"
         /// and "Top\Inbox\". This keeps same-named folders under different parents distinct.
         /// </summary>
         [System.Runtime.CompilerServices.MethodImpl(System.Runtime.CompilerServices.MethodImplOptions.NoInlining)]
         private void SetupTreeStructure(TreeView tree, String path, char pathSeparator)
        {

            TreeNode lastNode = null;
            string pathBuilder;
            int imageKey = 0;
            pathBuilder = string.Empty;
            foreach (string pathPart in path.Split(pathSeparator))
            {
                // Append the path part to the path builder
                pathBuilder += pathPart + pathSeparator;

                // Search for the node in the tree control 
                // using the path builder, If not found then create a new node 
                // and add to it. If found set it as last node and move to the next 
                // path part
                TreeNode[] foundNodes = tree.Nodes.Find(pathBuilder, true);
                // Find searches the whole tree by key, so an existing node is reused as the parent
                // for the next segment.
                if (foundNodes.Length == 0)
                {
                    // Picks an image index by exact, case-sensitive folder name; any name not
                    // listed falls through to index 10.
                    if (pathPart == "Inbox") { imageKey = 0; }
                    else if (pathPart == "Calendar") { imageKey = 3; }
                    else if (pathPart == "Deleted Items") { imageKey = 10; }
                    else if (pathPart == "Notes") { imageKey = 9; }
                    else if (pathPart == "Journal") { imageKey = 7; }
                    else if (pathPart == "RssFeeds") { imageKey = 5; }
                    else if (pathPart == "Conflicts") { imageKey = 10; }
                    else if (pathPart == "Contacts") { imageKey = 2; }
                    else if (pathPart == "Drafts") { imageKey = 4; }
                    else if (pathPart == "Sent Items") { imageKey = 1; }
                    else if (pathPart == "Junk E-Mail") { imageKey = 10; }
                    else if (pathPart == "Sync Issues") { imageKey = 9; }
                    else if (pathPart == "Clutter") { imageKey = 9; }
                    else if (pathPart == "Favorites") { imageKey = 10; } 
                    else if (pathPart == "Outbox") { imageKey = 10; }
                    else 
                    { 
                        imageKey = 10;
                    }

                    // The first new segment with no found parent becomes a root node; later ones
                    // nest under the node from the previous segment.
                    if (lastNode == null)
                    {
                            lastNode = tree.Nodes.Add(pathBuilder, pathPart,imageKey,imageKey);
                    }
                    else
                    {
                            lastNode = lastNode.Nodes.Add(pathBuilder, pathPart,imageKey,imageKey);
                    }
                }
                else
                {
                    lastNode = foundNodes[0];
                }
            }
            lastNode = null;
        }

        /// <summary>
        /// Pushes the new check state of a node down to all its descendants, with the tree disabled
        /// during the walk.
        /// </summary>
        [System.Runtime.CompilerServices.MethodImpl(System.Runtime.CompilerServices.MethodImplOptions.NoInlining)]
        private void TreeView_AfterCheck(object sender, TreeViewEventArgs e)
        {
           
            // Called from the tree's own event on the UI thread, so Invoke runs the delegate at
            // once.
            folderTree.Invoke((MethodInvoker)delegate { folderTree.Enabled = false; });
            
            if (e.Node.Checked)
                checkNodes(e.Node, true);
            else checkNodes(e.Node, false);

            folderTree.Invoke((MethodInvoker)delegate{ folderTree.Enabled = true;});

        }

        /// <summary>
        /// Depth-first walk that sets Checked on every descendant. Leaves return false and no path
        /// returns true, so the loop never stops early and each child subtree is visited.
        /// </summary>
        [System.Runtime.CompilerServices.MethodImpl(System.Runtime.CompilerServices.MethodImplOptions.NoInlining)]
        private bool checkNodes(TreeNode node, bool check)
        {
            if (node.Nodes.Count == 0)
                return false;
            foreach (TreeNode children in node.Nodes)
            {
                children.Checked = check;
                if(checkNodes(children, check))
                    return true;
            }
            return false;
        }
       
        /// <summary>
        /// Finds the folder entry for the selected node by reference; selecting a node with no
        /// entry leaves the list as it was.
        /// </summary>
        [System.Runtime.CompilerServices.MethodImpl(System.Runtime.CompilerServices.MethodImplOptions.NoInlining)]
        private void TreeView_AfterSelect(object sender, TreeViewEventArgs e)
        {
            try
            {
                TreeNode clickedNode = folderTree.SelectedNode; vBWPwYXBRb = "";
                messageSource = null;
                foreach (clsFolderList folderList in folderLists)
                {
                    if (folderList.TreeNode == clickedNode)
                    {
                        messageSource = folderList;
                        break;
                    }
                }

                if (messageSource != null)
                {
                    // Both result lists are replaced before any worker starts, because GetContents
                    // appends to these fields and then hands them to the folder entry.
                    messageListView.ClearObjects();
                    messageHeaders = new List<clsMessageHeader>();
                    recoveredMessages = new List<MapiMessage>();
                    // A null header list means the folder was never loaded; after one load the
                    // cached headers are shown without reopening the file.
                    if (messageSource.MessageHeaderList == null)
                    {
                        BackgroundWorker wrk = new BackgroundWorker();

                        wrk.DoWork += new DoWorkEventHandler(this.backgroundWorker1_DoWork);
                        wrk.RunWorkerAsync();
                    }
                    else
                    {
                        folderTree.Enabled = false;
                        messageListView.AddObjects(messageSource.MessageHeaderList);
                        folderTree.Enabled = true;
                    }
                }
            }
            catch (Exception ex)
            {
                MessageBox.Show(ex.Message);
            }

        }

        /// <summary>
        /// Runs the folder load on a worker thread, keeping the tree disabled so no other selection
        /// can replace the shared fields mid-load.
        /// </summary>
        [System.Runtime.CompilerServices.MethodImpl(System.Runtime.CompilerServices.MethodImplOptions.NoInlining)]
        private void backgroundWorker1_DoWork(object sender, DoWorkEventArgs e)
        {


            if (folderTree.InvokeRequired)

                folderTree.Invoke((MethodInvoker)delegate { folderTree.Enabled = false; });

            else

                folderTree.Enabled = false;


            // Runs synchronously inside this worker; UI updates inside it go through Invoke.
            GetContents(messageSource);  //async


            // When the worker ran off the UI thread, the tree is enabled and the progress value and
            // status text are reset through Invoke before it returns here.
            if (folderTree.InvokeRequired)
            {
                folderTree.Invoke((MethodInvoker)delegate { folderTree.Enabled = true; progressBar.Value = 0; statusLabel.Text = ""; });
                return;
            }

            folderTree.Enabled = true;


            progressBar.Value = 0;
            statusLabel.Text = "";
        }

        /// <summary>
        /// Reopens the data file, finds the folder by its entry id and extracts every message,
        /// adding one header row per message while updating the progress bar and status text.
        /// </summary>
        [System.Runtime.CompilerServices.MethodImpl(System.Runtime.CompilerServices.MethodImplOptions.NoInlining)]
        private void GetContents(clsFolderList folderList)
        {
            try
            {
                // Instantiate existing PST file
                using (personalStorage = PersonalStorage.FromFile(pstFilePath))
                {
                    // The folder is looked up again by EntryId because the storage object from the
                    // tree build is not used here.
                    FolderInfo folderInfo = personalStorage.GetFolderById(folderList.folderInfo.EntryId);

                    if (folderInfo != null)
                    {
                        var messageInfoCollection = folderInfo.GetContents();

                        if (statusStrip.InvokeRequired)
                        {
                            statusStrip.Invoke((MethodInvoker)delegate
                            {
                                // Maximum is count + 1, so with 40 messages it is 41 and the
                                // values written, 0 through 39, always stay in range.
                                progressBar.Maximum = messageInfoCollection.Count + 1;
                                statusLabel.Text = "Recovering: Folder = " + folderInfo.RetrieveFullPath() + "...";
                            });
                        }
                        else
                        {
                            progressBar.Maximum = messageInfoCollection.Count + 1;
                            statusLabel.Text = "Recovering: Folder = " + folderInfo.RetrieveFullPath() + "...";
                        }

                        if (messageInfoCollection.Count > 0)
                        {
                            // i counts successfully extracted messages only; counter is the folder
                            // total shown in the status text.
                            int i = 0; int counter = messageInfoCollection.Count;

                            foreach (MessageInfo messageInfo in messageInfoCollection)
                            {
                                try
                                {
                                    // If extraction or header building throws, the catch skips the
                                    // message, so i does not advance and header.no is the index
                                    // among messages that succeeded.
                                    MapiMessage mapiMessage = personalStorage.ExtractMessage(messageInfo);

                                    recoveredMessages.Add(mapiMessage);

                                    clsMessageHeader header = new clsMessageHeader();


                                    if (mapiMessage.Attachments.Count > 0) { header.Att = true; } else { header.Att = false; }

                                    header.no = i;
                                    header.Date = mapiMessage.DeliveryTime.ToString();
                                    header.From = mapiMessage.SenderName;
                                    header.szTYPE = mapiMessage.MessageClass;

                                    // Appends the address in angle brackets only when it is
                                    // neither null nor empty, giving "Name <address>".
                                    if (!(mapiMessage.SenderEmailAddress == "") && mapiMessage.SenderEmailAddress != null)
                                    {
                                        header.From = header.From + " <" + mapiMessage.SenderEmailAddress + ">";
                                    }

                                    header.Subject = mapiMessage.Subject;


                                    if (messageListView.InvokeRequired)
                                    {
                                        // Invoke blocks until the UI thread has run the delegate,
                                        // so the captured i is read before the increment below.
                                        messageListView.Invoke((MethodInvoker)(() =>
                                        {
                                            progressBar.Value = i;
                                            messageListView.AddObject(header);
                                        }));
                                    }
                                    else
                                    {
                                        progressBar.Value = i;
                                        messageListView.AddObject(header);
                                    }

                                    messageHeaders.Add(header);

                                    i++;

                                 
                                    // Off the UI thread a null subject shows as empty; on the UI
                                    // thread the status text is left unchanged for a null subject.
                                    if (statusStrip.InvokeRequired)
                                        splitContainer1.Invoke((MethodInvoker)(() => statusLabel.Text = "Items:" + i +  "/" + counter + "  " + (mapiMessage.Subject==null?"":mapiMessage.Subject) + "..."));
                                        else if(mapiMessage.Subject!=null) 
                                        statusLabel.Text = "Items:" + i +  "/" + counter + "  " + (mapiMessage.Subject==null?"":mapiMessage.Subject) + "...";


                                }


                                catch
                                {
                                    continue;
                                }


                            }
                        }
                    }

                    // Stored even when the folder lookup returned null, in which case both lists
                    // are empty and later selections show an empty list.
                    folderList.MessageList = recoveredMessages;
                    folderList.MessageHeaderList = messageHeaders;
                }
            }
            catch (Exception ex)
            {
                MessageBox.Show(ex.Message);
            }
        }
      

        /// <summary>
        /// Converts Base64 text to UTF-8 text; Convert.FromBase64String throws FormatException on
        /// malformed input.
        /// </summary>
        [System.Runtime.CompilerServices.MethodImpl(System.Runtime.CompilerServices.MethodImplOptions.NoInlining)]
       private string Base64Decode(string base64EncodedData)
        {
            var base64EncodedBytes = System.Convert.FromBase64String(base64EncodedData);
            return System.Text.Encoding.UTF8.GetString(base64EncodedBytes);
        }

       [System.Runtime.CompilerServices.MethodImpl(System.Runtime.CompilerServices.MethodImplOptions.NoInlining)]
       private string ReadingEmap(string htmlBody)
        {
            string read_html = "";
            return read_html;
        }

       /// <summary>
       /// Returns "(null)" for null, otherwise the text of the first element; input that is not an
       /// object array throws InvalidCastException, and an empty array throws
       /// IndexOutOfRangeException.
       /// </summary>
       [System.Runtime.CompilerServices.MethodImpl(System.Runtime.CompilerServices.MethodImplOptions.NoInlining)]
       private static string GetType(object o)
       {
           if (o == null)
               return "(null)";
           object[] arr = (object[])o;
           return arr[0].ToString();
       }

        [System.Runtime.CompilerServices.MethodImpl(System.Runtime.CompilerServices.MethodImplOptions.NoInlining)]
        private void Form1_Load(object sender, EventArgs e)
        {
            // The system temp folder, stored with a trailing separator by Path.GetTempPath.
            workingFolder = Path.GetTempPath();
            lvAttachments.Items.Clear();
        }

        /// <summary>
        /// Applies a fixed chain of literal and regex replacements to HTML text; order matters
        /// because later steps see earlier output. Lazy ".*?" patterns run without Singleline, so
        /// they match only within one line.
        /// </summary>
        [System.Runtime.CompilerServices.MethodImpl(System.Runtime.CompilerServices.MethodImplOptions.NoInlining)]
        private string replacement_words1(string strToClean)
        {
            try
            {
               
                string strFinal = strToClean.Replace("</p>", "<br></p>");
                strFinal = strFinal.Replace("</P>", "<br></p>");
                strFinal = strFinal.Replace("</P><br>", string.Empty);

                strFinal = Regex.Replace(strFinal, "</?xml.*?>", "<br>");
                strFinal = Regex.Replace(strFinal, "<\\?XML.*?>", "<br>", RegexOptions.IgnoreCase);
                // The star applies only to the semicolon, so "&nbsp", "&nbsp;" and "&nbsp;;" are
                // all removed.
                strFinal = Regex.Replace(strFinal, "&nbsp;*", "", RegexOptions.IgnoreCase);
                strFinal = Regex.Replace(strFinal, "<font.*?>", string.Empty, RegexOptions.IgnoreCase);
                strFinal = Regex.Replace(strFinal, "id=\"wbid\".*?com", "", RegexOptions.IgnoreCase);
                strFinal = Regex.Replace(strFinal, "id=[\\d]{1,8}", "", RegexOptions.IgnoreCase);
                strFinal = Regex.Replace(strFinal, "<HTML>.*?<BODY>", "", RegexOptions.IgnoreCase);
                // Removes from "From:" to the nearest "com" on the same line, wherever it falls.
                strFinal = Regex.Replace(strFinal, "From:.*?com", "", RegexOptions.IgnoreCase);
                strFinal = Regex.Replace(strFinal, "To:.*?com", "", RegexOptions.IgnoreCase);
                strFinal = Regex.Replace(strFinal, "Sent:.*?[\\d]{4}", "", RegexOptions.IgnoreCase);
                // With IgnoreCase this stops at the first m or M, so "Date: Monday" loses only
                // "Date: M".
                strFinal = Regex.Replace(strFinal, "Date:.*?M", "", RegexOptions.IgnoreCase);
                strFinal = Regex.Replace(strFinal, "<td.*?>", "<td>", RegexOptions.IgnoreCase);
                strFinal = Regex.Replace(strFinal, "\r\n\r\n", "", RegexOptions.IgnoreCase);
                strFinal = Regex.Replace(strFinal, "<table.*?>", "<table>", RegexOptions.IgnoreCase);
                // Every asterisk in the text, markup included, becomes a hyphen.
                strFinal = Regex.Replace(strFinal, "\\*", "-", RegexOptions.IgnoreCase);
                strFinal = Regex.Replace(strFinal, "&#61472;", "-", RegexOptions.IgnoreCase);
                strFinal = Regex.Replace(strFinal, "&quot;", string.Empty, RegexOptions.IgnoreCase);
                strFinal = Regex.Replace(strFinal, "<br></p>", "<br></p>", RegexOptions.IgnoreCase);
                strFinal = Regex.Replace(strFinal, "&#8211", "-", RegexOptions.IgnoreCase);
                // "&amp;" is decoded before "&lt;" and "&gt;", so "&amp;lt;" becomes "&lt;" and
                // then "<".
                strFinal = Regex.Replace(strFinal, "&amp;", "&", RegexOptions.IgnoreCase);
                strFinal = Regex.Replace(strFinal, "&#39;", "'", RegexOptions.IgnoreCase);
                strFinal = Regex.Replace(strFinal, "&#8203;", "-", RegexOptions.IgnoreCase);
                strFinal = Regex.Replace(strFinal, "&#160", " ", RegexOptions.IgnoreCase);
                strFinal = Regex.Replace(strFinal, "&lt;", "<", RegexOptions.IgnoreCase);
                strFinal = Regex.Replace(strFinal, "&gt;", ">", RegexOptions.IgnoreCase);
                strFinal = Regex.Replace(strFinal, "&raquo;", "", RegexOptions.IgnoreCase);
                strFinal = Regex.Replace(strFinal, "&lsquo;", "", RegexOptions.IgnoreCase);
                strFinal = Regex.Replace(strFinal, "&quot;", "", RegexOptions.IgnoreCase);
                strFinal = strFinal.Replace("</P>", "</p>");
                strFinal = Regex.Replace(strFinal, "&middot;", "", RegexOptions.IgnoreCase);
                strFinal = Regex.Replace(strFinal, "&copy;", "", RegexOptions.IgnoreCase);
                strFinal = Regex.Replace(strFinal, "&rsquo;", "", RegexOptions.IgnoreCase);
                strFinal = Regex.Replace(strFinal, "&laquo;", "", RegexOptions.IgnoreCase);
                strFinal = Regex.Replace(strFinal, "&hellip;", "", RegexOptions.IgnoreCase);
                strFinal = Regex.Replace(strFinal, "&mdash;", "", RegexOptions.IgnoreCase);

                // Literal markers; each is matched alone and then with a growing run of "&quot;"
                // suffixes.
                string check = "&kWRJe=jjFaN7NgUBD4&";
                string check1 = "&kWRJe=jjFaN7NgUBD4&amp;";

                // Each pass grows both markers by one "&quot;" suffix and replaces them with a
                // double quote, so it catches the marker followed by up to about the string's
                // length in suffixes. The loop limit is read again on each pass as the string
                // shrinks.
                for (int i = 0; i < strFinal.Length; i++)
                {
                    strFinal = strFinal.Replace(check, "\"");
                    strFinal = strFinal.Replace(check1, "\"");
                    check = check + "&quot;";
                    check1 = check1 + "&quot;";
                }


                return strFinal;
            }
            catch
            {
                // On any exception an empty message box is shown and the input is returned
                // unchanged.
                MessageBox.Show("");
                return strToClean;
            }

           
        }

        [System.Runtime.CompilerServices.MethodImpl(System.Runtime.CompilerServices.MethodImplOptions.NoInlining)]
        private void button3_Click(object sender, EventArgs e)
        {
            this.Close();
        }

        /// <summary>
        /// Hashes the text with MD5 and returns 32 lowercase hex characters, two per hash byte.
        /// Encoding.Default depends on the runtime and system, so the same text can hash
        /// differently across machines.
        /// </summary>
        [System.Runtime.CompilerServices.MethodImpl(System.Runtime.CompilerServices.MethodImplOptions.NoInlining)]
        private string GetMd5Hash(string input)
        {
            MD5 MyMD5 = MD5.Create();
            byte[] hash = MyMD5.ComputeHash(System.Text.Encoding.Default.GetBytes(input));
            StringBuilder stringBuilder = new StringBuilder();

            for (int a = 0; a < hash.Length; a++)
            {
                stringBuilder.Append(hash[a].ToString("x2"));
            }
            return stringBuilder.ToString();

        }

        [System.Runtime.CompilerServices.MethodImpl(System.Runtime.CompilerServices.MethodImplOptions.NoInlining)]
        private void panel2_Paint(object sender, EventArgs e)
        {

        }

        /// <summary>
        /// Forwards to the open-file handler; it ignores both arguments, so nulls are passed.
        /// </summary>
        [System.Runtime.CompilerServices.MethodImpl(System.Runtime.CompilerServices.MethodImplOptions.NoInlining)]
        private void button4_Click(object sender, EventArgs e)
        {
            OpenDataFileClick(null, null);
        }

        private void OpenDataFileClick(object sender, EventArgs e)
        {
            using (OpenFileDialog dialog = new OpenFileDialog())
            {
                // Lists .pst and .ost files by default, with an all-files option.
                dialog.Filter = "Outlook data files (*.pst;*.ost)|*.pst;*.ost|All files (*.*)|*.*";
                // Cancelling the dialog leaves the loaded file and tree unchanged.
                if (dialog.ShowDialog(this) == DialogResult.OK)
                    LoadFolderTree(dialog.FileName);
            }
        }

        // Replaces the tree with the folders of the given file, built on a background worker.
        private void LoadFolderTree(string path)
        {
            // Stored before the worker starts so later folder loads reopen this file.
            pstFilePath = path;
            folderTree.Nodes.Clear();
            folderLists.Clear();
            messageListView.ClearObjects();
            // A new worker per load; its DoWork handler runs off the UI thread.
            BackgroundWorker worker = new BackgroundWorker();
            worker.DoWork += new DoWorkEventHandler(this.BuildFolderTreeDoWork);
            worker.RunWorkerAsync();
        }

        [System.Runtime.CompilerServices.MethodImpl(System.Runtime.CompilerServices.MethodImplOptions.NoInlining)]
        private void label6_Click(object sender, EventArgs e)
        {
          
        }

    }
}
