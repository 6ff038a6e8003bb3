// Stand-in for the mail library's message classes: a .msg file read through MsgReader.
using System;
using System.Collections.Generic;
using System.IO;
using MsgReader.Outlook;
using MsgStorage = MsgReader.Outlook.Storage;

namespace Aspose.Email.Mapi
{
    public enum BodyContentType
    {
        PlainText,
        Html,
        Rtf
    }

    public enum MapiRecipientType
    {
        MAPI_ORIG,
        MAPI_TO,
        MAPI_CC,
        MAPI_BCC
    }

    public class MapiRecipient
    {
        public string DisplayName { get; internal set; }
        public string EmailAddress { get; internal set; }
        public MapiRecipientType RecipientType { get; internal set; }
    }

    public class MapiAttachment
    {
        public string FileName { get; internal set; }
        public byte[] BinaryData { get; internal set; }
    }

    public class MapiMessage
    {
        private readonly byte[] data;

        /// <summary>
        /// Only code inside this stub can build a message, and only from raw .msg bytes; Aspose's
        /// MapiMessage has public constructors and loads files itself.
        /// </summary>
        internal MapiMessage(byte[] data)
        {
            this.data = data;
            Recipients = new List<MapiRecipient>();
            Attachments = new List<MapiAttachment>();
            using (MsgStorage.Message message = Open())
            {
                MessageClass = message.GetMapiProperty("001A") as string ?? "";
                Subject = message.Subject;
                SenderName = message.Sender?.DisplayName;
                SenderEmailAddress = message.Sender?.Email;
                DeliveryTime = (message.ReceivedOn ?? message.SentOn)?.LocalDateTime ?? DateTime.MinValue;
                foreach (MsgStorage.Recipient recipient in message.Recipients)
                {
                    MapiRecipientType type = recipient.Type == RecipientType.To ? MapiRecipientType.MAPI_TO
                        : recipient.Type == RecipientType.Cc ? MapiRecipientType.MAPI_CC
                        : recipient.Type == RecipientType.Bcc ? MapiRecipientType.MAPI_BCC : MapiRecipientType.MAPI_ORIG;
                    Recipients.Add(new MapiRecipient { DisplayName = recipient.DisplayName, EmailAddress = recipient.Email, RecipientType = type });
                }
                foreach (object attachment in message.Attachments)
                {
                    MsgStorage.Attachment file = attachment as MsgStorage.Attachment;
                    if (file != null)
                        Attachments.Add(new MapiAttachment { FileName = file.FileName, BinaryData = file.Data });
                }
                // The body type is the form the message stores: HTML (PR_HTML), else RTF
                // (PR_RTF_COMPRESSED), else plain text.
                if (message.GetMapiProperty("1013") != null)
                    BodyType = BodyContentType.Html;
                else if (message.GetMapiProperty("1009") != null)
                    BodyType = BodyContentType.Rtf;
                else
                    BodyType = BodyContentType.PlainText;
                Body = message.BodyText;
                BodyHtml = message.BodyHtml;
                BodyRtf = message.BodyRtf;
            }
        }

        private MsgStorage.Message Open()
        {
            return new MsgStorage.Message(new MemoryStream(data), FileAccess.Read, false);
        }

        public string MessageClass { get; }
        public string Subject { get; }
        public string SenderName { get; }
        public string SenderEmailAddress { get; }
        public DateTime DeliveryTime { get; }
        public List<MapiRecipient> Recipients { get; }
        public List<MapiAttachment> Attachments { get; }
        public BodyContentType BodyType { get; }
        public string Body { get; }
        public string BodyHtml { get; }
        public string BodyRtf { get; }

        // The contact, appointment or task that the message holds; any other message is itself.
        public object ToMapiMessageItem()
        {
            // This gives only a contact, calendar, task or the message itself, typed as object,
            // while Aspose's method returns IMapiMessageItem and knows more item types.
            using (MsgStorage.Message message = Open())
            {
                if (message.Contact != null)
                    return new MapiContact(message.Contact);
                if (message.Appointment != null)
                    return new MapiCalendar { StartDate = Local(message.Appointment.Start), EndDate = Local(message.Appointment.End), Location = message.Appointment.Location, Subject = message.Subject };
                if (message.Task != null)
                    return new MapiTask { StartDate = Local(message.Task.StartDate), DueDate = Local(message.Task.DueDate), Subject = message.Subject };
                return this;
            }
        }

        private static DateTime Local(DateTimeOffset? value)
        {
            return value?.LocalDateTime ?? DateTime.MinValue;
        }

        public void Save(string path)
        {
            // This writes back exactly the bytes the message was read from, whereas Aspose's Save
            // writes out the message's current properties.
            File.WriteAllBytes(path, data);
        }
    }

    public class MapiCalendar
    {
        public DateTime StartDate { get; internal set; }
        public DateTime EndDate { get; internal set; }
        public string Location { get; internal set; }
        public string Subject { get; internal set; }
    }

    public class MapiTask
    {
        public DateTime StartDate { get; internal set; }
        public DateTime DueDate { get; internal set; }
        public string Subject { get; internal set; }
    }
}
