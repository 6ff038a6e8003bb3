using System.Drawing;
using System.Windows.Forms;

namespace OutlookRecovery
{
    // Adds the icon that the system associates with a file to the attachment list's images.
    public class AttachmentIconList
    {
        private readonly ImageList images;

        public AttachmentIconList(ImageList images)
        {
            this.images = images;
        }

        public int AddFileIcon(string path)
        {
            images.Images.Add(Icon.ExtractAssociatedIcon(path));
            return images.Images.Count - 1;
        }
    }
}
