/*
 * Loads a PST file's folder hierarchy into the form's folder tree and handles the form's menu and
 * link clicks. BuildFolderTreeDoWork runs as a background job: it opens the store with
 * Aspose.Email and adds a root node for the file path. For each top-level folder it adds a node,
 * then AddSubFolderNodes walks deeper folders recursively in the same way, and FinishFolderTree
 * runs at the end. Every node is made on the UI thread through Invoke when needed, and each folder
 * is paired with its node in folderLists, which the save dialog later receives together with the
 * count of checked leaf nodes.
 */
using System;
using System.ComponentModel;
using System.Data;
using System.Diagnostics;
using System.IO;
using System.Management;
using System.Text;
using System.Windows.Forms;

namespace OutlookRecovery
{
	public partial class Form1 : Form
	{
		/// <summary>
		/// Picks an image index by testing a fixed chain of display names and container-class
		/// substrings in order, so the first matching branch wins. A name matched early beats a
		/// container class that a later branch would match. The indices used run from 0 to 10, and
		/// anything unmatched gets 10.
		/// </summary>
		Int32 GetFolderImageIndex(string folderDisplayName, string folderContainerClass)
		{
			Int32 imageIndexNumber = 0;
			if (folderDisplayName == iPhQuUTj7cDPOfSyuS.x3ai7CK74UTwHrdDHl.GUMJjwNKZD(5590))
			{
				imageIndexNumber = 0;
			}
			else if (folderDisplayName == iPhQuUTj7cDPOfSyuS.x3ai7CK74UTwHrdDHl.GUMJjwNKZD(5288) || folderDisplayName == iPhQuUTj7cDPOfSyuS.x3ai7CK74UTwHrdDHl.GUMJjwNKZD(5654))
			{
				imageIndexNumber = 3;
			}
			else if (folderDisplayName == iPhQuUTj7cDPOfSyuS.x3ai7CK74UTwHrdDHl.GUMJjwNKZD(5302) || folderDisplayName == iPhQuUTj7cDPOfSyuS.x3ai7CK74UTwHrdDHl.GUMJjwNKZD(1882))
			{
				imageIndexNumber = 10;
			}
			else if (folderDisplayName == iPhQuUTj7cDPOfSyuS.x3ai7CK74UTwHrdDHl.GUMJjwNKZD(5314))
			{
				imageIndexNumber = 9;
			}
			else if (folderDisplayName == iPhQuUTj7cDPOfSyuS.x3ai7CK74UTwHrdDHl.GUMJjwNKZD(5358))
			{
				imageIndexNumber = 7;
			}
			else if (folderDisplayName == iPhQuUTj7cDPOfSyuS.x3ai7CK74UTwHrdDHl.GUMJjwNKZD(1852))
			{
				imageIndexNumber = 5;
			}
			else if (folderDisplayName == iPhQuUTj7cDPOfSyuS.x3ai7CK74UTwHrdDHl.GUMJjwNKZD(5378))
			{
				imageIndexNumber = 10;
			}
			else if (folderDisplayName == iPhQuUTj7cDPOfSyuS.x3ai7CK74UTwHrdDHl.GUMJjwNKZD(1906))
			{
				imageIndexNumber = 4;
			}
			else if (folderDisplayName == iPhQuUTj7cDPOfSyuS.x3ai7CK74UTwHrdDHl.GUMJjwNKZD(1814) || folderContainerClass.Contains(iPhQuUTj7cDPOfSyuS.x3ai7CK74UTwHrdDHl.GUMJjwNKZD(2176)) || folderContainerClass.Contains(iPhQuUTj7cDPOfSyuS.x3ai7CK74UTwHrdDHl.GUMJjwNKZD(4446)))
			{
				imageIndexNumber = 2;
			}
			else if (folderDisplayName == iPhQuUTj7cDPOfSyuS.x3ai7CK74UTwHrdDHl.GUMJjwNKZD(1794) || folderContainerClass.Contains(iPhQuUTj7cDPOfSyuS.x3ai7CK74UTwHrdDHl.GUMJjwNKZD(1968)) || folderContainerClass.Contains(iPhQuUTj7cDPOfSyuS.x3ai7CK74UTwHrdDHl.GUMJjwNKZD(4402)))
			{
				imageIndexNumber = 1;
			}
			else if (folderDisplayName == iPhQuUTj7cDPOfSyuS.x3ai7CK74UTwHrdDHl.GUMJjwNKZD(2100) || folderContainerClass.Contains(iPhQuUTj7cDPOfSyuS.x3ai7CK74UTwHrdDHl.GUMJjwNKZD(2126)) || folderContainerClass.Contains(iPhQuUTj7cDPOfSyuS.x3ai7CK74UTwHrdDHl.GUMJjwNKZD(4502)))
			{
				imageIndexNumber = 8;
			}
			else if (folderDisplayName == iPhQuUTj7cDPOfSyuS.x3ai7CK74UTwHrdDHl.GUMJjwNKZD(1834) || folderContainerClass.Contains(iPhQuUTj7cDPOfSyuS.x3ai7CK74UTwHrdDHl.GUMJjwNKZD(5684)) || folderContainerClass.Contains(iPhQuUTj7cDPOfSyuS.x3ai7CK74UTwHrdDHl.GUMJjwNKZD(5710)))
			{
				imageIndexNumber = 6;
			}
			else if (folderDisplayName == iPhQuUTj7cDPOfSyuS.x3ai7CK74UTwHrdDHl.GUMJjwNKZD(5400))
			{
				imageIndexNumber = 10;
			}
			else if (folderDisplayName == iPhQuUTj7cDPOfSyuS.x3ai7CK74UTwHrdDHl.GUMJjwNKZD(5426) || folderDisplayName == iPhQuUTj7cDPOfSyuS.x3ai7CK74UTwHrdDHl.GUMJjwNKZD(5410) || folderDisplayName == iPhQuUTj7cDPOfSyuS.x3ai7CK74UTwHrdDHl.GUMJjwNKZD(2068) || folderContainerClass.Contains(iPhQuUTj7cDPOfSyuS.x3ai7CK74UTwHrdDHl.GUMJjwNKZD(2080)) || folderContainerClass.Contains(iPhQuUTj7cDPOfSyuS.x3ai7CK74UTwHrdDHl.GUMJjwNKZD(4482)))
			{
				imageIndexNumber = 9;
			}
			else if (folderDisplayName == iPhQuUTj7cDPOfSyuS.x3ai7CK74UTwHrdDHl.GUMJjwNKZD(5444))
			{
				imageIndexNumber = 10;
			}
			else if (folderDisplayName == iPhQuUTj7cDPOfSyuS.x3ai7CK74UTwHrdDHl.GUMJjwNKZD(5464))
			{
				imageIndexNumber = 10;
			}
			else if (folderDisplayName == iPhQuUTj7cDPOfSyuS.x3ai7CK74UTwHrdDHl.GUMJjwNKZD(5488))
			{
				imageIndexNumber = 10;
			}
			else
		    {
				// The fallback shares index 10 with several named branches, so those names look
				// the same as unknown folders.
				imageIndexNumber = 10;
			}

			return imageIndexNumber;
		}

		/// <summary>
		/// Runs as the background worker's job, so tree changes go through Invoke whenever the tree
		/// reports another thread. The root node is the file path, and every folder node is paired
		/// with its folder in folderLists.
		/// </summary>
		void BuildFolderTreeDoWork(object sender, DoWorkEventArgs e)
		{
			// If the file does not exist this stays null, no nodes are added, and only the
			// finishing step runs.
			TreeNode tNodepstFile = null;

			if (File.Exists(pstFilePath))
			{
				// A single local captured by every node delegate below; each delegate overwrites
				// it before using it, so no value carries between folders.
				Int32 imageIndexNumber = 10;
				System.Windows.Forms.MethodInvoker methodPstFileLoad = null;
				if (folderTree.InvokeRequired)
				{
					// Invoke blocks until the delegate has run on the UI thread, so tNodepstFile
					// is set before the loop adds children to it.
					methodPstFileLoad = () => tNodepstFile = folderTree.Nodes.Add(pstFilePath);
					folderTree.Invoke(methodPstFileLoad);
				}
				else { tNodepstFile = folderTree.Nodes.Add(pstFilePath); }

				try
				{
					// personalStorage is a form field; the using block disposes it when the walk
					// ends, so the store is open only while the tree is built.
					using (personalStorage = Aspose.Email.Storage.Pst.PersonalStorage.FromFile(pstFilePath))
					{
						Aspose.Email.Storage.Pst.FolderInfoCollection folders = personalStorage.RootFolder.GetSubFolders();
						foreach (Aspose.Email.Storage.Pst.FolderInfo folderInfo in folders)
						{
							try
							{
								TreeNode tNodefolder = null;

								// Read on the worker thread before the delegate, so the delegate
								// only touches the tree and the captured count.
								Int32 totalmessage = folderInfo.ContentCount;
								// The node gets its image, check and count on either path; from the
								// worker it is built on the UI thread through Invoke.
								System.Windows.Forms.MethodInvoker methodTreeAddNode = () =>
				                {
									imageIndexNumber = GetFolderImageIndex(folderInfo.DisplayName, folderInfo.ContainerClass);
									tNodefolder = tNodepstFile.Nodes.Add(folderInfo.DisplayName, folderInfo.DisplayName, imageIndexNumber, imageIndexNumber);
									tNodefolder.Checked = true;
									if (totalmessage != 0)
									{
										// Only the text gains the count; the node's key stays the
										// bare display name. An empty folder keeps its plain name,
										// while a folder with 12 items shows its name followed by
										// 12 between the two fetched strings.
										tNodefolder.Text = tNodefolder.Text + iPhQuUTj7cDPOfSyuS.x3ai7CK74UTwHrdDHl.GUMJjwNKZD(5736) + totalmessage.ToString() + iPhQuUTj7cDPOfSyuS.x3ai7CK74UTwHrdDHl.GUMJjwNKZD(5742);
									}
								};
								// Invoke is synchronous, so tNodefolder has been assigned by the
								// time it is stored in folderLists below.
								if (folderTree.InvokeRequired) { folderTree.Invoke(methodTreeAddNode); }
								else { methodTreeAddNode(); }

								// Entries are added parent first and then its subtree depth first,
								// so folderLists follows the tree's order.
								clsFolderList objFolderList = new clsFolderList();
								objFolderList.folderInfo = folderInfo;
								objFolderList.TreeNode = tNodefolder;
								folderLists.Add(objFolderList);

								// Any exception here or above lands in the per-folder catch, which
								// drops this folder and its subtree while its siblings continue.
								AddSubFolderNodes(personalStorage, folderInfo, tNodefolder);
							}
							catch (Exception)
							{
							}
						}
					}
				}
				catch (Exception)
				{
				}
			}
			// Does the finishing work on the UI thread; the else branch repeats the same three
			// steps inline for a direct call.
			if (folderTree.InvokeRequired) { folderTree.Invoke(new System.Windows.Forms.MethodInvoker(FinishFolderTree)); }
			else
			{
				progressBar.Value = 0;
				folderTree.ExpandAll();
				statusLabel.Text = "";
			}
		}

		/// <summary>
		/// Adds a node for each subfolder of folderInfo under tNodefolder, records the pair in
		/// folderLists, then recurses, so the recursion depth follows the folder nesting. A failing
		/// folder is skipped with its subtree; a failure listing the subfolders ends this level
		/// only.
		/// </summary>
		void AddSubFolderNodes(Aspose.Email.Storage.Pst.PersonalStorage pst, Aspose.Email.Storage.Pst.FolderInfo folderInfo, TreeNode tNodefolder)
		{
			try
			{
				Int32 imageIndexNumber = 10;
				Aspose.Email.Storage.Pst.FolderInfoCollection folders = folderInfo.GetSubFolders();
				foreach (Aspose.Email.Storage.Pst.FolderInfo folder in folders)
				{
					try
					{
						TreeNode tNode = null;
						Int32 totalmessage = folder.ContentCount;
						System.Windows.Forms.MethodInvoker methodTreeAddNode = () =>
				        {
							imageIndexNumber = GetFolderImageIndex(folder.DisplayName, folder.ContainerClass);
							tNode = tNodefolder.Nodes.Add(folder.DisplayName, folder.DisplayName, imageIndexNumber, imageIndexNumber);
							tNode.Checked = true;
							if (totalmessage != 0)
							{
								tNode.Text = tNode.Text + iPhQuUTj7cDPOfSyuS.x3ai7CK74UTwHrdDHl.GUMJjwNKZD(5736) + totalmessage.ToString() + iPhQuUTj7cDPOfSyuS.x3ai7CK74UTwHrdDHl.GUMJjwNKZD(5742);
							}
						};
						// The same synchronous Invoke pattern as the top level, so tNode is
						// assigned before it is stored and used as the parent of the recursion.
						if (folderTree.InvokeRequired) { folderTree.Invoke(methodTreeAddNode); }
						else { methodTreeAddNode(); }

						clsFolderList objFolderList = new clsFolderList();
						objFolderList.folderInfo = folder;
						objFolderList.TreeNode = tNode;
						folderLists.Add(objFolderList);

						AddSubFolderNodes(pst, folder, tNode);
					}
					catch (Exception)
					{
					}
				}
			}
			catch (Exception)
			{
			}
		}

		/// <summary>
		/// The finishing step of the tree build: resets progress, expands the tree and clears
		/// the status text.
		/// </summary>
		void FinishFolderTree()
		{
			progressBar.Value = 0;
			folderTree.ExpandAll();
			statusLabel.Text = "";
		}

		void EmptyToolStripItemClick(object sender, EventArgs e)
		{

		}



		void ExitToolStripMenuItemClick(object sender, EventArgs e)
		{
			Close();
		}

		private void EmptyControlClick(object sender, EventArgs e)
		{

		}

		/// <summary>
		/// The dialog is modal, so ResetProgressAndStatus runs only after it closes.
		/// </summary>
		private void OpenSaveDialogClick(object sender, EventArgs e)
		{
			SaveFoldersForm saveForm = null;
			if (saveForm == null)
			{
				saveForm = new SaveFoldersForm();
				saveForm.Owner = this;
				saveForm.SetStorePath(pstFilePath);
				saveForm.SetFolders(folderLists);
				// Only checked leaf nodes are counted; see CountCheckedNodes.
				saveForm.SetCheckedCount(CountCheckedNodes(folderTree.Nodes));
				saveForm.SetDestination(workingFolder);
				saveForm.StartPosition = FormStartPosition.CenterScreen;
				saveForm.FormClosed += new FormClosedEventHandler(delegate { });
				// ShowDialog is modal, so the reset below waits until the dialog closes.
				saveForm.ShowDialog();
			}
			ResetProgressAndStatus();
		}

		/// <summary>
		/// Runs once the save dialog has closed: resets the progress bar and status text.
		/// </summary>
		void ResetProgressAndStatus()
		{
			progressBar.Value = 0;
			statusLabel.Text = "";
		}

		void OpenWebsiteClick(object sender, EventArgs e)
		{
			try
			{
				// Opens the fetched target through the shell; any failure to start it is ignored.
				System.Diagnostics.Process.Start(iPhQuUTj7cDPOfSyuS.x3ai7CK74UTwHrdDHl.GUMJjwNKZD(5748));
			}
			catch (Exception) { }
		}

		void veloperToolStripMenuItem1Click(object sender, EventArgs e)
		{
			Close();
		}

		void ProductInformationToolStripMenuItem1Click(object sender, EventArgs e)
		{

		}

		private void OpenLink1Click(object sender, EventArgs e)
		{
			// Unlike OpenWebsiteClick, there is no try here, so a failure to start the target
			// reaches the WinForms exception handler.
			System.Diagnostics.Process.Start(iPhQuUTj7cDPOfSyuS.x3ai7CK74UTwHrdDHl.GUMJjwNKZD(5768));
		}

		private void OpenLink2Click(object sender, EventArgs e)
		{
			System.Diagnostics.Process.Start(iPhQuUTj7cDPOfSyuS.x3ai7CK74UTwHrdDHl.GUMJjwNKZD(5894));
		}

		/// <summary>
		/// Writes the whole array to path, creating or truncating the file. It returns true on
		/// success, and false after writing the exception to the console for any failure, such as a
		/// bad path or a null array.
		/// </summary>
		bool WriteBytesToFile(string path, byte[] BytesArry)
		{
			try
			{
				using (System.IO.FileStream stream = new System.IO.FileStream(path, System.IO.FileMode.Create, System.IO.FileAccess.Write))
				{
					stream.Write(BytesArry, 0, BytesArry.Length);

					stream.Close();
				}

				return true;
			}
			catch (Exception exp)
			{
		   Console.WriteLine(iPhQuUTj7cDPOfSyuS.x3ai7CK74UTwHrdDHl.GUMJjwNKZD(1726), exp.ToString());
			}
			return false;
		}

		/// <summary>
		/// Counts checked leaf nodes recursively; checks on parent nodes are ignored. For example,
		/// a root holding one checked leaf plus a folder with three leaves, two of them checked,
		/// gives 1 + 2 = 3. A null collection gives 0.
		/// </summary>
		Int32 CountCheckedNodes(TreeNodeCollection tnc)
		{
			int count = 0;
			if (tnc != null)
			{ 
			foreach (TreeNode tn in tnc)
			{
				if (tn.Nodes.Count == 0 && tn.Checked == true)
					count++;
				else if (tn.Nodes.Count > 0)
					count+= CountCheckedNodes(tn.Nodes);
			}
			}
			return count;
		}

		/// <summary>
		/// Passes its argument to MarkupConverter1.ConvertRtfToHtml and returns that result.
		/// </summary>
		string ConvertRtfToHtml(string htmlCode)
        {
			var strFilter = new MarkupConverter.MarkupConverter1();
			return strFilter.ConvertRtfToHtml(htmlCode);
		}

		/// <summary>
		/// Applies the Aspose.Email licence. A fetched ciphertext is decrypted into a file name,
		/// that file beside the program is read, and its text is handed to License.SetLicense. Any
		/// failure is swallowed, leaving the library without this licence.
		/// </summary>
		void ApplyEmailLicense()
		{
			try
			{
				try
				{
					string LicenseFileName = iPhQuUTj7cDPOfSyuS.x3ai7CK74UTwHrdDHl.GUMJjwNKZD(5978);
					System.IO.FileInfo mfilePath = new System.IO.FileInfo(Application.StartupPath + iPhQuUTj7cDPOfSyuS.x3ai7CK74UTwHrdDHl.GUMJjwNKZD(11358));
					string lastwritetime = mfilePath.LastWriteTimeUtc.Year.ToString() +
							   mfilePath.LastWriteTimeUtc.Month.ToString() + mfilePath.LastWriteTimeUtc.Day.ToString() + mfilePath.LastWriteTimeUtc.Hour.ToString() + mfilePath.LastWriteTimeUtc.Minute.ToString() + mfilePath.LastWriteTimeUtc.Second.ToString();
					lastwritetime = lastwritetime.Replace(iPhQuUTj7cDPOfSyuS.x3ai7CK74UTwHrdDHl.GUMJjwNKZD(1396), "");
					lastwritetime = lastwritetime.Replace(iPhQuUTj7cDPOfSyuS.x3ai7CK74UTwHrdDHl.GUMJjwNKZD(1402), "");
					lastwritetime = lastwritetime.Replace(iPhQuUTj7cDPOfSyuS.x3ai7CK74UTwHrdDHl.GUMJjwNKZD(11396), "");
					Aspose.Email.License license = new Aspose.Email.License();

					// The fetched string is ciphertext; its decrypted form is the licence file
					// name that GrObcLwQIB reads.
					LicenseFileName = DecryptLicenseText(LicenseFileName);

					string textResult = GrObcLwQIB(LicenseFileName);



					// The licence text is re-encoded as UTF-8 into a stream positioned at its
					// start, which SetLicense reads.
					Stream s = new MemoryStream(Encoding.UTF8.GetBytes(textResult));
					s.Seek(0, SeekOrigin.Begin);
					license.SetLicense(s);
					s.Close();

				}
				catch { }
			}
			catch (Exception)
			{
			}
		}

		/// <summary>
		/// Reads the licence text from the named file beside the program.
		/// </summary>
		string GrObcLwQIB(string fileName)
		{
			return File.ReadAllText(Path.Combine(Application.StartupPath, fileName));
		}

		/// <summary>
		/// Swaps one fetched substring for another, base64-decodes the result, then AES-decrypts it
		/// with a key and IV derived from a passphrase by Rfc2898DeriveBytes. A bad base64 string,
		/// passphrase or padding throws, and ApplyEmailLicense catches that.
		/// </summary>
		private static string DecryptLicenseText(string text) {
			string PassPhrase = iPhQuUTj7cDPOfSyuS.x3ai7CK74UTwHrdDHl.GUMJjwNKZD(11402);
			text = text.Replace(iPhQuUTj7cDPOfSyuS.x3ai7CK74UTwHrdDHl.GUMJjwNKZD(1402), iPhQuUTj7cDPOfSyuS.x3ai7CK74UTwHrdDHl.GUMJjwNKZD(11458));
			byte[] encryptedb = Convert.FromBase64String(text);
			using (var Aes = System.Security.Cryptography.Aes.Create())
			{
				var keyGenerator = new System.Security.Cryptography.Rfc2898DeriveBytes(PassPhrase, Encoding.ASCII.GetBytes("SALT_PLACEHOLDER"));
				// The key takes the first 32 derived bytes and the IV the next 16, so these two
				// calls must stay in this order.
				Aes.Key = keyGenerator.GetBytes(32);
				Aes.IV = keyGenerator.GetBytes(16);
				using (MemoryStream sm = new MemoryStream())
				{
					using (var cryptoStream = new System.Security.Cryptography.CryptoStream(sm, Aes.CreateDecryptor(), System.Security.Cryptography.CryptoStreamMode.Write))
					{
						cryptoStream.Write(encryptedb, 0, encryptedb.Length);
						// Closing the CryptoStream flushes the final padded block into sm, so
						// ToArray below sees the complete plaintext.
						cryptoStream.Close();
					}
					// The plaintext bytes are read as UTF-16 (Encoding.Unicode), not UTF-8.
					text = Encoding.Unicode.GetString(sm.ToArray());
				}
			}

			return text;
		}
	}
}
