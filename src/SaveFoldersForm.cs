/*
 * Copies the messages of the folders that are checked in the tree out of a personal storage file
 * and onto disk as .msg files, one numbered file per message. The caller must hand in the store
 * path and the folder list through the setters before the user clicks Save. SaveClick then opens
 * the store again from that path and looks up each checked folder by its entry id. The result of a
 * run, or the message of any exception it throws, is shown only in the result label, which first
 * shows the checked-folder count.
 */
using System;
using System.Collections.Generic;
using System.Drawing;
using System.IO;
using System.Windows.Forms;
using Aspose.Email.Storage.Pst;

namespace OutlookRecovery
{
    // The save dialog: writes each message of the checked folders as a .msg file under the
    // destination folder, in a sub-folder that follows the folder's path in the store.
    public class SaveFoldersForm : Form
    {
        private readonly TextBox destinationBox = new TextBox { Name = "destinationBox", Location = new Point(12, 12), Width = 300 };
        private readonly Button browseButton = new Button { Name = "browseButton", Text = "Browse...", Location = new Point(320, 10) };
        private readonly Button saveButton = new Button { Name = "saveButton", Text = "Save", Location = new Point(320, 44) };
        private readonly Label resultLabel = new Label { Name = "resultLabel", Location = new Point(12, 48), Width = 300 };
        /// <summary>
        /// Both fields stay null until SetStorePath and SetFolders are called, and SaveClick reads
        /// both of them.
        /// </summary>
        private string storePath;
        private List<clsFolderList> folders;

        public SaveFoldersForm()
        {
            Text = "Save checked folders";
            ClientSize = new Size(410, 80);
            Controls.AddRange(new Control[] { destinationBox, browseButton, saveButton, resultLabel });
            browseButton.Click += new EventHandler(BrowseClick);
            saveButton.Click += new EventHandler(SaveClick);
        }

        public void SetStorePath(string value) { storePath = value; }
        public void SetFolders(List<clsFolderList> value) { folders = value; }
        /// <summary>
        /// For example, 3 shows "3 folder(s) checked."; SaveClick later replaces this text with its
        /// own result.
        /// </summary>
        public void SetCheckedCount(int value) { resultLabel.Text = value + " folder(s) checked."; }
        public void SetDestination(string value) { destinationBox.Text = value; }

        private void BrowseClick(object sender, EventArgs e)
        {
            using (FolderBrowserDialog dialog = new FolderBrowserDialog())
            {
                dialog.SelectedPath = destinationBox.Text;
                if (dialog.ShowDialog(this) == DialogResult.OK)
                    destinationBox.Text = dialog.SelectedPath;
            }
        }

        private void SaveClick(object sender, EventArgs e)
        {
            // A path of only spaces counts as empty, but the untrimmed text is what Path.Combine
            // receives below.
            if (destinationBox.Text.Trim() == "")
            {
                resultLabel.Text = "Choose a destination folder.";
                return;
            }
            try
            {
                int written = 0;
                // The using block closes the store even when a save throws partway through.
                using (PersonalStorage store = PersonalStorage.FromFile(storePath))
                {
                    foreach (clsFolderList folder in folders)
                    {
                        // The live tree node is read here, so what counts is the state of its
                        // checkbox when Save is clicked.
                        if (!folder.TreeNode.Checked)
                            continue;
                        // The folder is fetched again from this store instance by its entry id,
                        // instead of using the FolderInfo kept in the list.
                        FolderInfo folderInfo = store.GetFolderById(folder.folderInfo.EntryId);
                        // The leading backslash must go, because Path.Combine drops the
                        // destination when its second part is rooted: "\Inbox\Projects" becomes
                        // "Inbox\Projects", which gives D:\Out\Inbox\Projects.
                        string target = Path.Combine(destinationBox.Text, folderInfo.RetrieveFullPath().TrimStart('\\').Replace('\\', Path.DirectorySeparatorChar));
                        // This creates every missing parent folder and does nothing when the
                        // folder already exists.
                        Directory.CreateDirectory(target);
                        // Numbering starts again in each folder, so two folders can each hold a
                        // 1.msg.
                        int number = 0;
                        foreach (MessageInfo messageInfo in folderInfo.GetContents())
                        {
                            // The counter is raised before it is used, so the first file is 1.msg.
                            store.ExtractMessage(messageInfo).Save(Path.Combine(target, ++number + ".msg"));
                            written++;
                        }
                    }
                }
                resultLabel.Text = written + " message(s) saved.";
            }
            catch (Exception ex)
            {
                // An exception ends the whole run; files written before it stay on disk, and their
                // count is not shown.
                resultLabel.Text = ex.Message;
            }
        }
    }
}
