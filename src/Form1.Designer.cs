namespace OutlookRecovery
{
    partial class Form1
    {
        private System.ComponentModel.IContainer components = null;

        public Form1()
        {
            InitializeComponent();
            ApplyEmailLicense();
        }

        protected override void Dispose(bool disposing)
        {
            if (disposing && (components != null))
            {
                components.Dispose();
            }
            base.Dispose(disposing);
        }

        private void InitializeComponent()
        {
            this.components = new System.ComponentModel.Container();
            this.menuStrip1 = new System.Windows.Forms.MenuStrip();
            this.fileToolStripMenuItem = new System.Windows.Forms.ToolStripMenuItem();
            this.saveToolStripMenuItem = new System.Windows.Forms.ToolStripMenuItem();
            this.exitToolStripMenuItem = new System.Windows.Forms.ToolStripMenuItem();
            this.helpToolStripMenuItem = new System.Windows.Forms.ToolStripMenuItem();
            this.websiteToolStripMenuItem = new System.Windows.Forms.ToolStripMenuItem();
            this.link1ToolStripMenuItem = new System.Windows.Forms.ToolStripMenuItem();
            this.link2ToolStripMenuItem = new System.Windows.Forms.ToolStripMenuItem();
            this.veloperToolStripMenuItem1 = new System.Windows.Forms.ToolStripMenuItem();
            this.panel1 = new System.Windows.Forms.Panel();
            this.button4 = new System.Windows.Forms.Button();
            this.button3 = new System.Windows.Forms.Button();
            this.splitContainer1 = new System.Windows.Forms.SplitContainer();
            this.folderTree = new System.Windows.Forms.TreeView();
            this.splitContainer2 = new System.Windows.Forms.SplitContainer();
            this.messageListView = new Welbelix.ObjectListView();
            this.olvColumnFrom = new Welbelix.OLVColumn();
            this.olvColumnSubject = new Welbelix.OLVColumn();
            this.olvColumnDate = new Welbelix.OLVColumn();
            this.olvColumnAtt = new Welbelix.OLVColumn();
            this.previewLayout = new System.Windows.Forms.TableLayoutPanel();
            this.labelFrom = new System.Windows.Forms.Label();
            this.txtFrom = new System.Windows.Forms.TextBox();
            this.labelTo = new System.Windows.Forms.Label();
            this.txtTo = new System.Windows.Forms.TextBox();
            this.labelCc = new System.Windows.Forms.Label();
            this.txtCc = new System.Windows.Forms.TextBox();
            this.labelSubject = new System.Windows.Forms.Label();
            this.txtSubject = new System.Windows.Forms.TextBox();
            this.labelDate = new System.Windows.Forms.Label();
            this.txtDate = new System.Windows.Forms.TextBox();
            this.labelAttachments = new System.Windows.Forms.Label();
            this.lvAttachments = new System.Windows.Forms.ListView();
            this.attachmentImages = new System.Windows.Forms.ImageList(this.components);
            this.webBrowserPreview = new System.Windows.Forms.WebBrowser();
            this.statusStrip = new System.Windows.Forms.StatusStrip();
            this.progressBar = new System.Windows.Forms.ToolStripProgressBar();
            this.statusLabel = new System.Windows.Forms.ToolStripStatusLabel();
            this.attachmentIcons = new AttachmentIconList(this.attachmentImages);
            this.SuspendLayout();
            // 
            // menuStrip1
            // 
            this.menuStrip1.Items.AddRange(new System.Windows.Forms.ToolStripItem[] { this.fileToolStripMenuItem, this.helpToolStripMenuItem });
            this.menuStrip1.Name = "menuStrip1";
            this.fileToolStripMenuItem.DropDownItems.AddRange(new System.Windows.Forms.ToolStripItem[] { this.saveToolStripMenuItem, this.exitToolStripMenuItem });
            this.fileToolStripMenuItem.Name = "fileToolStripMenuItem";
            this.fileToolStripMenuItem.Text = "&File";
            this.saveToolStripMenuItem.Name = "saveToolStripMenuItem";
            this.saveToolStripMenuItem.Text = "&Save checked folders...";
            this.saveToolStripMenuItem.Click += new System.EventHandler(this.OpenSaveDialogClick);
            this.exitToolStripMenuItem.Name = "exitToolStripMenuItem";
            this.exitToolStripMenuItem.Text = "E&xit";
            this.exitToolStripMenuItem.Click += new System.EventHandler(this.ExitToolStripMenuItemClick);
            this.helpToolStripMenuItem.DropDownItems.AddRange(new System.Windows.Forms.ToolStripItem[] { this.websiteToolStripMenuItem, this.link1ToolStripMenuItem, this.link2ToolStripMenuItem, this.veloperToolStripMenuItem1 });
            this.helpToolStripMenuItem.Name = "helpToolStripMenuItem";
            this.helpToolStripMenuItem.Text = "&Help";
            this.websiteToolStripMenuItem.Name = "websiteToolStripMenuItem";
            this.websiteToolStripMenuItem.Text = "Website";
            this.websiteToolStripMenuItem.Click += new System.EventHandler(this.OpenWebsiteClick);
            this.link1ToolStripMenuItem.Name = "link1ToolStripMenuItem";
            this.link1ToolStripMenuItem.Text = "Link 1";
            this.link1ToolStripMenuItem.Click += new System.EventHandler(this.OpenLink1Click);
            this.link2ToolStripMenuItem.Name = "link2ToolStripMenuItem";
            this.link2ToolStripMenuItem.Text = "Link 2";
            this.link2ToolStripMenuItem.Click += new System.EventHandler(this.OpenLink2Click);
            this.veloperToolStripMenuItem1.Name = "veloperToolStripMenuItem1";
            this.veloperToolStripMenuItem1.Text = "Close";
            this.veloperToolStripMenuItem1.Click += new System.EventHandler(this.veloperToolStripMenuItem1Click);
            // 
            // panel1: the open and close buttons
            // 
            this.panel1.Controls.Add(this.button3);
            this.panel1.Controls.Add(this.button4);
            this.panel1.Dock = System.Windows.Forms.DockStyle.Top;
            this.panel1.Height = 36;
            this.panel1.Name = "panel1";
            this.button4.Location = new System.Drawing.Point(6, 6);
            this.button4.Name = "button4";
            this.button4.Size = new System.Drawing.Size(100, 24);
            this.button4.Text = "Open...";
            this.button4.Click += new System.EventHandler(this.button4_Click);
            this.button3.Location = new System.Drawing.Point(112, 6);
            this.button3.Name = "button3";
            this.button3.Size = new System.Drawing.Size(100, 24);
            this.button3.Text = "Close";
            this.button3.Click += new System.EventHandler(this.button3_Click);
            // 
            // splitContainer1: the folder tree beside the message list and preview
            // 
            this.splitContainer1.Dock = System.Windows.Forms.DockStyle.Fill;
            this.splitContainer1.Name = "splitContainer1";
            this.splitContainer1.Panel1.Controls.Add(this.folderTree);
            this.splitContainer1.Panel2.Controls.Add(this.splitContainer2);
            this.splitContainer1.Size = new System.Drawing.Size(1000, 600);
            this.splitContainer1.SplitterDistance = 240;
            this.folderTree.CheckBoxes = true;
            this.folderTree.Dock = System.Windows.Forms.DockStyle.Fill;
            this.folderTree.HideSelection = false;
            this.folderTree.Name = "folderTree";
            this.folderTree.AfterCheck += new System.Windows.Forms.TreeViewEventHandler(this.TreeView_AfterCheck);
            this.folderTree.AfterSelect += new System.Windows.Forms.TreeViewEventHandler(this.TreeView_AfterSelect);
            this.splitContainer2.Dock = System.Windows.Forms.DockStyle.Fill;
            this.splitContainer2.Name = "splitContainer2";
            this.splitContainer2.Orientation = System.Windows.Forms.Orientation.Horizontal;
            this.splitContainer2.Panel1.Controls.Add(this.messageListView);
            this.splitContainer2.Panel2.Controls.Add(this.previewLayout);
            this.splitContainer2.Size = new System.Drawing.Size(756, 600);
            this.splitContainer2.SplitterDistance = 220;
            // 
            // messageListView
            // 
            this.olvColumnFrom.AspectName = "From";
            this.olvColumnFrom.Text = "From";
            this.olvColumnFrom.Width = 200;
            this.olvColumnSubject.AspectName = "Subject";
            this.olvColumnSubject.Text = "Subject";
            this.olvColumnSubject.Width = 260;
            this.olvColumnDate.AspectName = "Date";
            this.olvColumnDate.Text = "Date";
            this.olvColumnDate.Width = 140;
            this.olvColumnAtt.AspectName = "Att";
            this.olvColumnAtt.Text = "Attachment";
            this.messageListView.Columns.AddRange(new System.Windows.Forms.ColumnHeader[] { this.olvColumnFrom, this.olvColumnSubject, this.olvColumnDate, this.olvColumnAtt });
            this.messageListView.Dock = System.Windows.Forms.DockStyle.Fill;
            this.messageListView.HideSelection = false;
            this.messageListView.Name = "messageListView";
            this.messageListView.SelectedIndexChanged += new System.EventHandler(this.MessageList_SelectionChanged);
            // 
            // previewLayout: headers, recipients and attachments above the body
            // 
            this.previewLayout.ColumnCount = 2;
            this.previewLayout.ColumnStyles.Add(new System.Windows.Forms.ColumnStyle(System.Windows.Forms.SizeType.AutoSize));
            this.previewLayout.ColumnStyles.Add(new System.Windows.Forms.ColumnStyle(System.Windows.Forms.SizeType.Percent, 100F));
            this.previewLayout.Controls.Add(this.labelFrom, 0, 0);
            this.previewLayout.Controls.Add(this.txtFrom, 1, 0);
            this.previewLayout.Controls.Add(this.labelTo, 0, 1);
            this.previewLayout.Controls.Add(this.txtTo, 1, 1);
            this.previewLayout.Controls.Add(this.labelCc, 0, 2);
            this.previewLayout.Controls.Add(this.txtCc, 1, 2);
            this.previewLayout.Controls.Add(this.labelSubject, 0, 3);
            this.previewLayout.Controls.Add(this.txtSubject, 1, 3);
            this.previewLayout.Controls.Add(this.labelDate, 0, 4);
            this.previewLayout.Controls.Add(this.txtDate, 1, 4);
            this.previewLayout.Controls.Add(this.labelAttachments, 0, 5);
            this.previewLayout.Controls.Add(this.lvAttachments, 1, 5);
            this.previewLayout.Controls.Add(this.webBrowserPreview, 0, 6);
            this.previewLayout.SetColumnSpan(this.webBrowserPreview, 2);
            this.previewLayout.Dock = System.Windows.Forms.DockStyle.Fill;
            this.previewLayout.Name = "previewLayout";
            this.previewLayout.RowCount = 7;
            for (int row = 0; row < 6; row++)
            {
                this.previewLayout.RowStyles.Add(new System.Windows.Forms.RowStyle(System.Windows.Forms.SizeType.AutoSize));
            }
            this.previewLayout.RowStyles.Add(new System.Windows.Forms.RowStyle(System.Windows.Forms.SizeType.Percent, 100F));
            this.labelFrom.AutoSize = true;
            this.labelFrom.Text = "From:";
            this.labelTo.AutoSize = true;
            this.labelTo.Text = "To:";
            this.labelCc.AutoSize = true;
            this.labelCc.Text = "Cc:";
            this.labelSubject.AutoSize = true;
            this.labelSubject.Text = "Subject:";
            this.labelDate.AutoSize = true;
            this.labelDate.Text = "Date:";
            this.labelAttachments.AutoSize = true;
            this.labelAttachments.Text = "Attachments:";
            this.txtFrom.Dock = System.Windows.Forms.DockStyle.Fill;
            this.txtFrom.Name = "txtFrom";
            this.txtFrom.ReadOnly = true;
            this.txtTo.Dock = System.Windows.Forms.DockStyle.Fill;
            this.txtTo.Name = "txtTo";
            this.txtTo.ReadOnly = true;
            this.txtCc.Dock = System.Windows.Forms.DockStyle.Fill;
            this.txtCc.Name = "txtCc";
            this.txtCc.ReadOnly = true;
            this.txtSubject.Dock = System.Windows.Forms.DockStyle.Fill;
            this.txtSubject.Name = "txtSubject";
            this.txtSubject.ReadOnly = true;
            this.txtDate.Dock = System.Windows.Forms.DockStyle.Fill;
            this.txtDate.Name = "txtDate";
            this.txtDate.ReadOnly = true;
            this.attachmentImages.ColorDepth = System.Windows.Forms.ColorDepth.Depth32Bit;
            this.attachmentImages.ImageSize = new System.Drawing.Size(16, 16);
            this.lvAttachments.Dock = System.Windows.Forms.DockStyle.Fill;
            this.lvAttachments.Height = 48;
            this.lvAttachments.Name = "lvAttachments";
            this.lvAttachments.SmallImageList = this.attachmentImages;
            this.lvAttachments.View = System.Windows.Forms.View.List;
            this.webBrowserPreview.Dock = System.Windows.Forms.DockStyle.Fill;
            this.webBrowserPreview.Name = "webBrowserPreview";
            // 
            // statusStrip: progress and status
            // 
            this.statusStrip.Items.AddRange(new System.Windows.Forms.ToolStripItem[] { this.progressBar, this.statusLabel });
            this.statusStrip.Name = "statusStrip";
            this.progressBar.Name = "progressBar";
            this.progressBar.Size = new System.Drawing.Size(200, 16);
            this.statusLabel.Name = "statusLabel";
            // 
            // Form1
            // 
            this.ClientSize = new System.Drawing.Size(1000, 680);
            this.Controls.Add(this.splitContainer1);
            this.Controls.Add(this.panel1);
            this.Controls.Add(this.statusStrip);
            this.Controls.Add(this.menuStrip1);
            this.MainMenuStrip = this.menuStrip1;
            this.Name = "Form1";
            this.Text = "Outlook Recovery";
            this.Load += new System.EventHandler(this.Form1_Load);
            this.ResumeLayout(false);
            this.PerformLayout();
        }

        private System.Windows.Forms.MenuStrip menuStrip1;
        private System.Windows.Forms.ToolStripMenuItem fileToolStripMenuItem;
        private System.Windows.Forms.ToolStripMenuItem saveToolStripMenuItem;
        private System.Windows.Forms.ToolStripMenuItem exitToolStripMenuItem;
        private System.Windows.Forms.ToolStripMenuItem helpToolStripMenuItem;
        private System.Windows.Forms.ToolStripMenuItem websiteToolStripMenuItem;
        private System.Windows.Forms.ToolStripMenuItem link1ToolStripMenuItem;
        private System.Windows.Forms.ToolStripMenuItem link2ToolStripMenuItem;
        private System.Windows.Forms.ToolStripMenuItem veloperToolStripMenuItem1;
        private System.Windows.Forms.Panel panel1;
        private System.Windows.Forms.Button button4;
        private System.Windows.Forms.Button button3;
        private System.Windows.Forms.SplitContainer splitContainer1;
        private System.Windows.Forms.TreeView folderTree;
        private System.Windows.Forms.SplitContainer splitContainer2;
        private Welbelix.ObjectListView messageListView;
        private Welbelix.OLVColumn olvColumnFrom;
        private Welbelix.OLVColumn olvColumnSubject;
        private Welbelix.OLVColumn olvColumnDate;
        private Welbelix.OLVColumn olvColumnAtt;
        private System.Windows.Forms.TableLayoutPanel previewLayout;
        private System.Windows.Forms.Label labelFrom;
        private System.Windows.Forms.TextBox txtFrom;
        private System.Windows.Forms.Label labelTo;
        private System.Windows.Forms.TextBox txtTo;
        private System.Windows.Forms.Label labelCc;
        private System.Windows.Forms.TextBox txtCc;
        private System.Windows.Forms.Label labelSubject;
        private System.Windows.Forms.TextBox txtSubject;
        private System.Windows.Forms.Label labelDate;
        private System.Windows.Forms.TextBox txtDate;
        private System.Windows.Forms.Label labelAttachments;
        private System.Windows.Forms.ListView lvAttachments;
        private System.Windows.Forms.ImageList attachmentImages;
        private System.Windows.Forms.WebBrowser webBrowserPreview;
        private System.Windows.Forms.StatusStrip statusStrip;
        private System.Windows.Forms.ToolStripProgressBar progressBar;
        private System.Windows.Forms.ToolStripStatusLabel statusLabel;
        private AttachmentIconList attachmentIcons;
    }
}
