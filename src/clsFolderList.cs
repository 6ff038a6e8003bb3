using System.Collections.Generic;
using System.Windows.Forms;
using Aspose.Email.Mapi;
using Aspose.Email.Storage.Pst;

namespace OutlookRecovery
{
    // A folder of the open store, its tree node, and its messages once they have been loaded.
    public class clsFolderList
    {
        public FolderInfo folderInfo;
        public TreeNode TreeNode;
        public List<MapiMessage> MessageList;
        public List<clsMessageHeader> MessageHeaderList;
    }
}
