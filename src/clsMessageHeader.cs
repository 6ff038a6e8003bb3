namespace OutlookRecovery
{
    // One row of the message list; no is the message's index in its folder's message list.
    public class clsMessageHeader
    {
        public int no { get; set; }
        public string Date { get; set; }
        public string From { get; set; }
        public string Subject { get; set; }
        public string szTYPE { get; set; }
        public bool Att { get; set; }
    }
}
