using System.Collections.Generic;
using System.Windows.Forms;
using OutlookRecovery;

namespace QZqNjsiBisHgwoBp2n
{
    // The save dialog: writes the messages of the checked folders as .msg files.
    public class DsoKIfNFZkCS6ncWKd : Form
    {
        private string storePath;
        private List<clsFolderList> folders;
        private int checkedCount;
        private string destination;

        public void AbwNFk0u4Z(string value) { storePath = value; }
        public void iplNlofKZe(List<clsFolderList> value) { folders = value; }
        public void MNGNDmoSAQ(int value) { checkedCount = value; }
        public void wlMNuI0OW6(string value) { destination = value; }
    }
}
