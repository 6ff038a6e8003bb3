// Stand-in for the mail library's store reader. It reads a stand-in store: a ZIP archive whose
// directories are the folders and whose .msg entries are the messages.
using System;
using System.Collections.Generic;
using System.IO;
using System.IO.Compression;
using Aspose.Email.Mapi;

namespace Aspose.Email.Storage.Pst
{
    public class PersonalStorage : IDisposable
    {
        private readonly ZipArchive archive;

        private PersonalStorage(string path)
        {
            archive = new ZipArchive(File.OpenRead(path), ZipArchiveMode.Read);
            RootFolder = new FolderInfo(this, "");
        }

        public static PersonalStorage FromFile(string path)
        {
            return new PersonalStorage(path);
        }

        public FolderInfo RootFolder { get; }

        public FolderInfo GetFolderById(string entryId)
        {
            return FolderPaths().Contains(entryId) ? new FolderInfo(this, entryId) : null;
        }

        public MapiMessage ExtractMessage(MessageInfo messageInfo)
        {
            using (Stream entry = archive.GetEntry(messageInfo.EntryId).Open())
            using (MemoryStream data = new MemoryStream())
            {
                entry.CopyTo(data);
                return new MapiMessage(data.ToArray());
            }
        }

        internal static string ParentOf(string path)
        {
            int slash = path.LastIndexOf('/');
            return slash < 0 ? "" : path.Substring(0, slash);
        }

        internal IEnumerable<ZipArchiveEntry> Entries
        {
            get { return archive.Entries; }
        }

        // Every folder in the archive, in the order met: directory entries and the directories
        // that hold messages, with all their parents.
        internal List<string> FolderPaths()
        {
            List<string> paths = new List<string>();
            foreach (ZipArchiveEntry entry in archive.Entries)
            {
                string folder = entry.FullName.EndsWith("/") ? entry.FullName.TrimEnd('/') : ParentOf(entry.FullName);
                List<string> chain = new List<string>();
                for (; folder != "" && !paths.Contains(folder); folder = ParentOf(folder))
                    chain.Insert(0, folder);
                paths.AddRange(chain);
            }
            return paths;
        }

        public void Dispose()
        {
            archive.Dispose();
        }
    }

    public class FolderInfo
    {
        private readonly PersonalStorage store;

        internal FolderInfo(PersonalStorage store, string entryId)
        {
            this.store = store;
            EntryId = entryId;
        }

        public string EntryId { get; }

        public string DisplayName
        {
            get { return EntryId.Substring(EntryId.LastIndexOf('/') + 1); }
        }

        // The stand-in store keeps no folder class, so every folder is a mail folder.
        public string ContainerClass
        {
            get { return "IPF.Note"; }
        }

        public int ContentCount
        {
            get { return GetContents().Count; }
        }

        public FolderInfoCollection GetSubFolders()
        {
            FolderInfoCollection folders = new FolderInfoCollection();
            foreach (string path in store.FolderPaths())
                if (PersonalStorage.ParentOf(path) == EntryId)
                    folders.Add(new FolderInfo(store, path));
            return folders;
        }

        public MessageInfoCollection GetContents()
        {
            MessageInfoCollection messages = new MessageInfoCollection();
            foreach (ZipArchiveEntry entry in store.Entries)
                if (entry.FullName.EndsWith(".msg", StringComparison.OrdinalIgnoreCase) && PersonalStorage.ParentOf(entry.FullName) == EntryId)
                    messages.Add(new MessageInfo(entry.FullName));
            return messages;
        }

        public string RetrieveFullPath()
        {
            return "\\" + EntryId.Replace('/', '\\');
        }
    }

    public class FolderInfoCollection : List<FolderInfo>
    {
    }

    public class MessageInfo
    {
        internal MessageInfo(string entryId)
        {
            EntryId = entryId;
        }

        public string EntryId { get; }
    }

    public class MessageInfoCollection : List<MessageInfo>
    {
    }
}
