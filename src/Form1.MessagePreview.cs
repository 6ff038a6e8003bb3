/*
 * Handles a change of selection in the message list. It looks up the selected MAPI message, either
 * in the loaded source list or in the recovered list, and fills the From, Subject, Date, To and Cc
 * boxes. It writes each attachment to the temp folder to list it with an icon, and writes the body
 * to a temp file. If the lowercased message class matches one of three decoded markers, the
 * message is converted to a contact, calendar or task item. Its non-empty fields are then written
 * as a fragment file in workingFolder, and a wrapper page that combines the fragment with the body
 * file is shown in webBrowserPreview. Any other message shows the body file directly. The body and
 * the wrapper files have fixed names, so each selection overwrites the files of the one before.
 */
using Microsoft.Win32;
using System;
using System.ComponentModel;
using System.Drawing.Imaging;
using System.IO;
using System.Linq;
using System.Runtime.CompilerServices;
using System.Text;
using System.Windows.Forms;
using Aspose.Email.Mapi;
using StringProtection;

namespace OutlookRecovery
{
    public partial class Form1 : Form
    {
        /// <summary>
        /// The attribute stops the JIT from inlining this event handler. The handler does all of
        /// its work on the UI thread that raised the selection event.
        /// </summary>
        [MethodImpl(MethodImplOptions.NoInlining)]
        private void MessageList_SelectionChanged(object sender, EventArgs e)
        {
            // When nothing is selected, the handler returns at once. The text boxes, the
            // attachment list and the browser keep showing the previously selected message.
            object selectedObject = messageListView.SelectedObject;
            if (selectedObject == null)
            {
                return;
            }
            // This cast sits outside the try below. A selected object of any other type throws
            // from the handler instead of being swallowed by the catch at the end.
            var messageHeader = (clsMessageHeader)selectedObject;
            if (messageHeader != null)
            {
                try
                {
                    // The header's no field indexes whichever message list is active. For example,
                    // a header with no = 3 previews element 3 of that list.
                    var index = messageHeader.no;
                    // The loaded source list wins whenever it is non-null, and recoveredMessages
                    // is used only when it is null. An index out of range for the chosen list
                    // throws, and the outer catch swallows it before any box is changed.
                    MapiMessage mapiMessage = messageSource.MessageList != null ? messageSource.MessageList[index] : recoveredMessages[index];
                    // The three accumulators start empty, so a message with no recipients of a
                    // type leaves the matching box blank.
                    var toList = "";
                    var ccList = "";
                    var bccList = "";
                    // If reading the recipient table fails, the catch keeps whatever entries were
                    // built so far. The header boxes are still filled after that.
                    try
                    {
                        // Each recipient is checked against the TO, CC and BCC types in turn. A
                        // recipient of any other type adds nothing.
                        foreach (MapiRecipient mapiRecipient in mapiMessage.Recipients)
                        {
                            if (mapiRecipient.RecipientType == MapiRecipientType.MAPI_TO)
                            {
                                // Each entry is the display name, the string from
                                // StringDecoder.Decode(2236), the address, then the string from
                                // StringDecoder.Decode(11464). For two TO recipients A and B, the
                                // text is entry A followed directly by entry B, in table order.
                                toList = toList + mapiRecipient.DisplayName + StringDecoder.Decode(2236) +
                                        mapiRecipient.EmailAddress + StringDecoder.Decode(11464);
                            }

                            // CC entries use the same separator and terminator as TO entries.
                            if (mapiRecipient.RecipientType == MapiRecipientType.MAPI_CC)
                            {
                                ccList = ccList + mapiRecipient.DisplayName + StringDecoder.Decode(2236) +
                                        mapiRecipient.EmailAddress + StringDecoder.Decode(11464);
                            }

                            // The test is inverted here: every non-BCC recipient skips to the next
                            // one, so only BCC recipients reach the append below.
                            if (mapiRecipient.RecipientType != MapiRecipientType.MAPI_BCC)
                            {
                                continue;
                            }

                            // BCC entries are built in the same display-name, separator, address,
                            // terminator form.
                            bccList = bccList + mapiRecipient.DisplayName + StringDecoder.Decode(2236) +
                                    mapiRecipient.EmailAddress + StringDecoder.Decode(11464);
                        }
                    }
                    catch
                    {
                    }

                    // From, Subject and Date come from the list's header object, not from the MAPI
                    // message. To and Cc come from the message's own recipient table.
                    txtFrom.Text = messageHeader.From;
                    txtSubject.Text = messageHeader.Subject;
                    txtDate.Text = messageHeader.Date;
                    txtTo.Text = toList;
                    txtCc.Text = ccList;
                    // The list is cleared before adding, so entries from the previous selection
                    // never stay mixed with the new message's attachments.
                    lvAttachments.Items.Clear();
                    if (mapiMessage.Attachments.Count > 0)
                    {
                        // Each attachment has its own try. If one attachment fails to write or to
                        // get an icon, that one is left out and the loop goes on with the rest.
                        foreach (MapiAttachment mapiAttachment in mapiMessage.Attachments) {
                            try
                            {
                                // Path.GetFileName removes any directory part of the stored name,
                                // so the file goes straight into the temp folder. Two attachments
                                // with the same name write to the same temp file, and the later
                                // one wins, though both still get list entries.
                                var attachmentPath = Path.GetTempPath() + Path.GetFileName(mapiAttachment.FileName);
                                // The bytes are written first because the icon call below is given
                                // the path of the file just written.
                                WriteBytesToFile(attachmentPath, mapiAttachment.BinaryData);
                                // The item's text is the attachment's stored FileName as it is.
                                // Its image comes from what attachmentIcons.AddFileIcon returns
                                // for the written file.
                                lvAttachments.Items.Add(mapiAttachment.FileName, attachmentIcons.AddFileIcon(attachmentPath));
                            }
                            catch
                            {
                            }
                        }
                    }

                    // The body file goes in the temp folder. Its name is added below from a
                    // decoded string chosen by body type. These writes are outside any inner try,
                    // so a failure here jumps to the outer catch, after the header boxes and
                    // attachments are already set.
                    var bodyPath = Path.GetTempPath();
                    // HTML bodies are written unchanged.
                    if (mapiMessage.BodyType == BodyContentType.Html)
                    {
                        bodyPath += StringDecoder.Decode(11472);
                        File.WriteAllText(bodyPath, mapiMessage.BodyHtml);
                    }
                    else if (mapiMessage.BodyType == BodyContentType.PlainText)
                    {
                        // Plain-text bodies are written under a separate decoded file name.
                        bodyPath += StringDecoder.Decode(11494);
                        File.WriteAllText(bodyPath, mapiMessage.Body);
                    }
                    else
                    {
                        // Every other body type is passed through ConvertRtfToHtml and written
                        // under the same file name as the HTML case. Either way, the browser gets
                        // a file it can render.
                        bodyPath += StringDecoder.Decode(11472);
                        File.WriteAllText(bodyPath, ConvertRtfToHtml(mapiMessage.BodyRtf));
                    }

                    // The class test lowercases MessageClass first. The branches are checked in
                    // order (contact, then calendar, then task), so only the first marker found
                    // decides the branch. A null MessageClass throws into the outer catch.
                    if (mapiMessage.MessageClass.ToLower().Contains(StringDecoder.Decode(1426)))
                    {
                        // The fragment is built by appending, for each non-empty field, a
                        // field-specific decoded label, the value, and the shared closing string
                        // from StringDecoder.Decode(11560).
                        var contactHtml = "";
                        // ToMapiMessageItem converts the message, and the result is cast to
                        // MapiContact. If the conversion gives another type, the cast throws into
                        // the outer catch and the browser is not updated.
                        var mapiContact = (MapiContact)mapiMessage.ToMapiMessageItem();
                        // An empty or null field is skipped completely, label included. For
                        // example, a contact with only a display name and a mobile number yields
                        // exactly two label-value pairs.
                        var field = mapiContact.NameInfo.DisplayName;
                        if (!string.IsNullOrEmpty(field))
                        {
                            contactHtml += StringDecoder.Decode(11514) + field +
                                     StringDecoder.Decode(11560);
                        }

                        // The professional fields follow the display name in a fixed order:
                        // company, department, manager, office location, profession, title and
                        // assistant.
                        field = mapiContact.ProfessionalInfo.CompanyName;
                        if (!string.IsNullOrEmpty(field))
                        {
                            contactHtml += StringDecoder.Decode(11572) + field +
                                     StringDecoder.Decode(11560);
                        }

                        field = mapiContact.ProfessionalInfo.DepartmentName;
                        if (!string.IsNullOrEmpty(field))
                        {
                            contactHtml += StringDecoder.Decode(11618) + field +
                                     StringDecoder.Decode(11560);
                        }

                        field = mapiContact.ProfessionalInfo.ManagerName;
                        if (!string.IsNullOrEmpty(field))
                        {
                            contactHtml += StringDecoder.Decode(11670) + field +
                                     StringDecoder.Decode(11560);
                        }

                        field = mapiContact.ProfessionalInfo.OfficeLocation;
                        if (!string.IsNullOrEmpty(field))
                        {
                            contactHtml += StringDecoder.Decode(11716) + field +
                                     StringDecoder.Decode(11560);
                        }

                        field = mapiContact.ProfessionalInfo.Profession;
                        if (!string.IsNullOrEmpty(field))
                        {
                            contactHtml += StringDecoder.Decode(11768) + field +
                                     StringDecoder.Decode(11560);
                        }

                        field = mapiContact.ProfessionalInfo.Title;
                        if (!string.IsNullOrEmpty(field))
                        {
                            contactHtml += StringDecoder.Decode(11812) + field +
                                     StringDecoder.Decode(11560);
                        }

                        field = mapiContact.ProfessionalInfo.Assistant;
                        if (!string.IsNullOrEmpty(field))
                        {
                            contactHtml += StringDecoder.Decode(11846) + field +
                                     StringDecoder.Decode(11560);
                        }

                        // The personal home page, the business home page and the spouse name come
                        // next, taken from PersonalInfo.
                        field = mapiContact.PersonalInfo.PersonalHomePage;
                        if (!string.IsNullOrEmpty(field))
                        {
                            contactHtml += StringDecoder.Decode(11888) + field +
                                     StringDecoder.Decode(11560);
                        }

                        field = mapiContact.PersonalInfo.BusinessHomePage;
                        if (!string.IsNullOrEmpty(field))
                        {
                            contactHtml += StringDecoder.Decode(11944) + field +
                                     StringDecoder.Decode(11560);
                        }

                        field = mapiContact.PersonalInfo.SpouseName;
                        if (!string.IsNullOrEmpty(field))
                        {
                            contactHtml += StringDecoder.Decode(12000) + field +
                                     StringDecoder.Decode(11560);
                        }

                        // The home, work and other addresses each add the same seven parts in the
                        // same order: address, city, country, country code, postal code, PO box,
                        // state and street. Each part of each address has its own label string.
                        field = mapiContact.PhysicalAddresses.HomeAddress.Address;
                        if (!string.IsNullOrEmpty(field))
                        {
                            contactHtml += StringDecoder.Decode(12044) + field +
                                     StringDecoder.Decode(11560);
                        }

                        field = mapiContact.PhysicalAddresses.HomeAddress.City;
                        if (!string.IsNullOrEmpty(field))
                        {
                            contactHtml += StringDecoder.Decode(12106) + field +
                                     StringDecoder.Decode(11560);
                        }

                        field = mapiContact.PhysicalAddresses.HomeAddress.Country;
                        if (!string.IsNullOrEmpty(field))
                        {
                            contactHtml += StringDecoder.Decode(12162) + field +
                                     StringDecoder.Decode(11560);
                        }

                        field = mapiContact.PhysicalAddresses.HomeAddress.CountryCode;
                        if (!string.IsNullOrEmpty(field))
                        {
                            contactHtml += StringDecoder.Decode(12224) + field +
                                     StringDecoder.Decode(11560);
                        }

                        field = mapiContact.PhysicalAddresses.HomeAddress.PostalCode;
                        if (!string.IsNullOrEmpty(field))
                        {
                            contactHtml += StringDecoder.Decode(12294) + field +
                                     StringDecoder.Decode(11560);
                        }

                        field = mapiContact.PhysicalAddresses.HomeAddress.PostOfficeBox;
                        if (!string.IsNullOrEmpty(field))
                        {
                            contactHtml += StringDecoder.Decode(12362) + field +
                                     StringDecoder.Decode(11560);
                        }

                        field = mapiContact.PhysicalAddresses.HomeAddress.StateOrProvince;
                        if (!string.IsNullOrEmpty(field))
                        {
                            contactHtml += StringDecoder.Decode(12436) + field +
                                     StringDecoder.Decode(11560);
                        }

                        field = mapiContact.PhysicalAddresses.HomeAddress.Street;
                        if (!string.IsNullOrEmpty(field))
                        {
                            contactHtml += StringDecoder.Decode(12514) + field +
                                     StringDecoder.Decode(11560);
                        }

                        // The work address parts follow the home address parts and use their own
                        // labels.
                        field = mapiContact.PhysicalAddresses.WorkAddress.Address;
                        if (!string.IsNullOrEmpty(field))
                        {
                            contactHtml += StringDecoder.Decode(12574) + field +
                                     StringDecoder.Decode(11560);
                        }

                        field = mapiContact.PhysicalAddresses.WorkAddress.City;
                        if (!string.IsNullOrEmpty(field))
                        {
                            contactHtml += StringDecoder.Decode(12636) + field +
                                     StringDecoder.Decode(11560);
                        }

                        field = mapiContact.PhysicalAddresses.WorkAddress.Country;
                        if (!string.IsNullOrEmpty(field))
                        {
                            contactHtml += StringDecoder.Decode(12692) + field +
                                     StringDecoder.Decode(11560);
                        }

                        field = mapiContact.PhysicalAddresses.WorkAddress.CountryCode;
                        if (!string.IsNullOrEmpty(field))
                        {
                            contactHtml += StringDecoder.Decode(12754) + field +
                                     StringDecoder.Decode(11560);
                        }

                        field = mapiContact.PhysicalAddresses.WorkAddress.PostalCode;
                        if (!string.IsNullOrEmpty(field))
                        {
                            contactHtml += StringDecoder.Decode(12824) + field +
                                     StringDecoder.Decode(11560);
                        }

                        field = mapiContact.PhysicalAddresses.WorkAddress.PostOfficeBox;
                        if (!string.IsNullOrEmpty(field))
                        {
                            contactHtml += StringDecoder.Decode(12892) + field +
                                     StringDecoder.Decode(11560);
                        }

                        field = mapiContact.PhysicalAddresses.WorkAddress.StateOrProvince;
                        if (!string.IsNullOrEmpty(field))
                        {
                            contactHtml += StringDecoder.Decode(12966) + field +
                                     StringDecoder.Decode(11560);
                        }

                        field = mapiContact.PhysicalAddresses.WorkAddress.Street;
                        if (!string.IsNullOrEmpty(field))
                        {
                            contactHtml += StringDecoder.Decode(13044) + field +
                                     StringDecoder.Decode(11560);
                        }

                        // The other address parts come last of the three addresses and also have
                        // distinct labels.
                        field = mapiContact.PhysicalAddresses.OtherAddress.Address;
                        if (!string.IsNullOrEmpty(field))
                        {
                            contactHtml += StringDecoder.Decode(13104) + field +
                                     StringDecoder.Decode(11560);
                        }

                        field = mapiContact.PhysicalAddresses.OtherAddress.City;
                        if (!string.IsNullOrEmpty(field))
                        {
                            contactHtml += StringDecoder.Decode(13168) + field +
                                     StringDecoder.Decode(11560);
                        }

                        field = mapiContact.PhysicalAddresses.OtherAddress.Country;
                        if (!string.IsNullOrEmpty(field))
                        {
                            contactHtml += StringDecoder.Decode(13226) + field +
                                     StringDecoder.Decode(11560);
                        }

                        field = mapiContact.PhysicalAddresses.OtherAddress.CountryCode;
                        if (!string.IsNullOrEmpty(field))
                        {
                            contactHtml += StringDecoder.Decode(13290) + field +
                                     StringDecoder.Decode(11560);
                        }

                        field = mapiContact.PhysicalAddresses.OtherAddress.PostalCode;
                        if (!string.IsNullOrEmpty(field))
                        {
                            contactHtml += StringDecoder.Decode(13362) + field +
                                     StringDecoder.Decode(11560);
                        }

                        field = mapiContact.PhysicalAddresses.OtherAddress.PostOfficeBox;
                        if (!string.IsNullOrEmpty(field))
                        {
                            contactHtml += StringDecoder.Decode(13432) + field +
                                     StringDecoder.Decode(11560);
                        }

                        field = mapiContact.PhysicalAddresses.OtherAddress.StateOrProvince;
                        if (!string.IsNullOrEmpty(field))
                        {
                            contactHtml += StringDecoder.Decode(13508) + field +
                                     StringDecoder.Decode(11560);
                        }

                        field = mapiContact.PhysicalAddresses.OtherAddress.Street;
                        if (!string.IsNullOrEmpty(field))
                        {
                            contactHtml += StringDecoder.Decode(13588) + field +
                                     StringDecoder.Decode(11560);
                        }

                        // There are three e-mail slots. Each adds its display name and then its
                        // address, under labels that differ per slot.
                        field = mapiContact.ElectronicAddresses.Email1.DisplayName;
                        if (!string.IsNullOrEmpty(field))
                        {
                            contactHtml += StringDecoder.Decode(13650) + field +
                                     StringDecoder.Decode(11560);
                        }

                        field = mapiContact.ElectronicAddresses.Email1.EmailAddress;
                        if (!string.IsNullOrEmpty(field))
                        {
                            contactHtml += StringDecoder.Decode(13710) + field +
                                     StringDecoder.Decode(11560);
                        }

                        field = mapiContact.ElectronicAddresses.Email2.DisplayName;
                        if (!string.IsNullOrEmpty(field))
                        {
                            contactHtml += StringDecoder.Decode(13772) + field +
                                     StringDecoder.Decode(11560);
                        }

                        field = mapiContact.ElectronicAddresses.Email2.EmailAddress;
                        if (!string.IsNullOrEmpty(field))
                        {
                            contactHtml += StringDecoder.Decode(13832) + field +
                                     StringDecoder.Decode(11560);
                        }

                        field = mapiContact.ElectronicAddresses.Email3.DisplayName;
                        if (!string.IsNullOrEmpty(field))
                        {
                            contactHtml += StringDecoder.Decode(13894) + field +
                                     StringDecoder.Decode(11560);
                        }

                        field = mapiContact.ElectronicAddresses.Email3.EmailAddress;
                        if (!string.IsNullOrEmpty(field))
                        {
                            contactHtml += StringDecoder.Decode(13954) + field +
                                     StringDecoder.Decode(11560);
                        }

                        // Telephone numbers come from Telephones. The two fax numbers come from
                        // ElectronicAddresses and are placed between the callback and car numbers.
                        field = mapiContact.Telephones.AssistantTelephoneNumber;
                        if (!string.IsNullOrEmpty(field))
                        {
                            contactHtml += StringDecoder.Decode(14016) + field +
                                     StringDecoder.Decode(11560);
                        }

                        field = mapiContact.Telephones.Business2TelephoneNumber;
                        if (!string.IsNullOrEmpty(field))
                        {
                            contactHtml += StringDecoder.Decode(14088) + field +
                                     StringDecoder.Decode(11560);
                        }

                        field = mapiContact.Telephones.BusinessTelephoneNumber;
                        if (!string.IsNullOrEmpty(field))
                        {
                            contactHtml += StringDecoder.Decode(14160) + field +
                                     StringDecoder.Decode(11560);
                        }

                        field = mapiContact.Telephones.CallbackTelephoneNumber;
                        if (!string.IsNullOrEmpty(field))
                        {
                            contactHtml += StringDecoder.Decode(14230) + field +
                                     StringDecoder.Decode(11560);
                        }

                        // Home fax and business fax are read from the fax entries, not from the
                        // telephone list.
                        field = mapiContact.ElectronicAddresses.HomeFax.FaxNumber;
                        if (!string.IsNullOrEmpty(field))
                        {
                            contactHtml += StringDecoder.Decode(14300) + field +
                                     StringDecoder.Decode(11560);
                        }

                        field = mapiContact.ElectronicAddresses.BusinessFax.FaxNumber;
                        if (!string.IsNullOrEmpty(field))
                        {
                            contactHtml += StringDecoder.Decode(14358) + field +
                                     StringDecoder.Decode(11560);
                        }

                        field = mapiContact.Telephones.CarTelephoneNumber;
                        if (!string.IsNullOrEmpty(field))
                        {
                            contactHtml += StringDecoder.Decode(14424) + field +
                                     StringDecoder.Decode(11560);
                        }

                        field = mapiContact.Telephones.CompanyMainTelephoneNumber;
                        if (!string.IsNullOrEmpty(field))
                        {
                            contactHtml += StringDecoder.Decode(14484) + field +
                                     StringDecoder.Decode(11560);
                        }

                        field = mapiContact.Telephones.Home2TelephoneNumber;
                        if (!string.IsNullOrEmpty(field))
                        {
                            contactHtml += StringDecoder.Decode(14560) + field +
                                     StringDecoder.Decode(11560);
                        }

                        field = mapiContact.Telephones.HomeTelephoneNumber;
                        if (!string.IsNullOrEmpty(field))
                        {
                            contactHtml += StringDecoder.Decode(14624) + field +
                                     StringDecoder.Decode(11560);
                        }

                        field = mapiContact.Telephones.IsdnNumber;
                        if (!string.IsNullOrEmpty(field))
                        {
                            contactHtml += StringDecoder.Decode(14686) + field +
                                     StringDecoder.Decode(11560);
                        }

                        field = mapiContact.Telephones.MobileTelephoneNumber;
                        if (!string.IsNullOrEmpty(field))
                        {
                            contactHtml += StringDecoder.Decode(14730) + field +
                                     StringDecoder.Decode(11560);
                        }

                        field = mapiContact.Telephones.OtherTelephoneNumber;
                        if (!string.IsNullOrEmpty(field))
                        {
                            contactHtml += StringDecoder.Decode(14796) + field +
                                     StringDecoder.Decode(11560);
                        }

                        field = mapiContact.Telephones.PagerTelephoneNumber;
                        if (!string.IsNullOrEmpty(field))
                        {
                            contactHtml += StringDecoder.Decode(14860) + field +
                                     StringDecoder.Decode(11560);
                        }

                        field = mapiContact.Telephones.PrimaryTelephoneNumber;
                        if (!string.IsNullOrEmpty(field))
                        {
                            contactHtml += StringDecoder.Decode(14924) + field +
                                     StringDecoder.Decode(11560);
                        }

                        field = mapiContact.Telephones.RadioTelephoneNumber;
                        if (!string.IsNullOrEmpty(field))
                        {
                            contactHtml += StringDecoder.Decode(14992) + field +
                                     StringDecoder.Decode(11560);
                        }

                        field = mapiContact.Telephones.TelexNumber;
                        if (!string.IsNullOrEmpty(field))
                        {
                            contactHtml += StringDecoder.Decode(15056) + field +
                                     StringDecoder.Decode(11560);
                        }

                        field = mapiContact.Telephones.TtyTddPhoneNumber;
                        if (!string.IsNullOrEmpty(field))
                        {
                            contactHtml += StringDecoder.Decode(15102) + field +
                                     StringDecoder.Decode(11560);
                        }

                        // Initials and nickname belong to NameInfo but are added last, after every
                        // phone number.
                        field = mapiContact.NameInfo.Initials;
                        if (!string.IsNullOrEmpty(field))
                        {
                            contactHtml += StringDecoder.Decode(15160) + field +
                                     StringDecoder.Decode(11560);
                        }

                        field = mapiContact.NameInfo.Nickname;
                        if (!string.IsNullOrEmpty(field))
                        {
                            contactHtml += StringDecoder.Decode(15200) + field +
                                     StringDecoder.Decode(11560);
                        }

                        // The fragment file name inside workingFolder is fixed and shared by the
                        // contact, calendar and task branches. Any old file is deleted, then
                        // written again for the current selection.
                        string detailsPath = workingFolder + StringDecoder.Decode(15240);
                        if (File.Exists(detailsPath))
                        {
                            File.Delete(detailsPath);
                        }

                        // The fragment is written as UTF-8 with append off. This write is not in
                        // an inner try, so a failure skips the wrapper page and leaves the browser
                        // unchanged.
                        using (var detailsWriter =
                               new StreamWriter(detailsPath, false, Encoding.UTF8))
                        {
                            detailsWriter.Write(contactHtml);
                            detailsWriter.Close();
                        }

                        // pagePath stays empty until the inner try assigns it. That lets the check
                        // before navigation tell a failed wrapper write from a finished one.
                        var pagePath = "";
                        // The wrapper page is an opening string, then the fragment path and the
                        // body path, each between the prefix from Decode(15312) and the suffix
                        // from Decode(15340), then a closing string. The fragment comes before the
                        // body.
                        var pageHtml = StringDecoder.Decode(15262);
                        pageHtml += StringDecoder.Decode(15312) + detailsPath + StringDecoder.Decode(15340);
                        pageHtml += StringDecoder.Decode(15312) + bodyPath + StringDecoder.Decode(15340);
                        pageHtml += StringDecoder.Decode(15348);
                        // A failure while writing the wrapper page is swallowed. Navigation is
                        // then skipped by the pagePath and File.Exists check below.
                        try
                        {
                            // The wrapper page also has a fixed name in workingFolder, so it is
                            // replaced on every contact, calendar or task selection.
                            pagePath = workingFolder + StringDecoder.Decode(15374);
                            if (File.Exists(pagePath))
                            {
                                File.Delete(pagePath);
                            }

                            using (var pageWriter =
                                   new StreamWriter(pagePath, false, Encoding.UTF8))
                            {
                                pageWriter.Write(pageHtml);
                                pageWriter.Close();
                            }
                        }
                        catch
                        {
                        }

                        // The browser is pointed at the page only if the path was assigned and the
                        // file is actually on disk. A delete that succeeded but a write that
                        // failed therefore leaves the browser unchanged.
                        if (pagePath != "" && File.Exists(pagePath))
                        {
                            webBrowserPreview.Url = new Uri(pagePath);
                        }
                    }
                    else if (mapiMessage.MessageClass.ToLower().Contains(StringDecoder.Decode(1480)))
                    {
                        // The calendar branch builds the same kind of fragment from the start
                        // date, end date, location and subject, in that order.
                        var calendarHtml = "";
                        // A conversion that does not give a MapiCalendar throws at this cast and
                        // is swallowed by the outer catch.
                        var mapiCalendar = (MapiCalendar)mapiMessage.ToMapiMessageItem();
                        // The dates are added as their ToString text, under labels from
                        // Decode(15396) and Decode(15438), using the same closing string as the
                        // contact fields.
                        var startText = mapiCalendar.StartDate.ToString();
                        if (!string.IsNullOrEmpty(startText))
                        {
                            calendarHtml += StringDecoder.Decode(15396) + startText +
                                      StringDecoder.Decode(11560);
                        }

                        var endText = mapiCalendar.EndDate.ToString();
                        if (!string.IsNullOrEmpty(endText))
                        {
                            calendarHtml += StringDecoder.Decode(15438) + endText +
                                      StringDecoder.Decode(11560);
                        }

                        // Location and subject are checked for null first, then for empty. Only
                        // non-empty text adds a pair.
                        if (mapiCalendar.Location != null)
                        {
                            var location = mapiCalendar.Location;
                            if (!string.IsNullOrEmpty(location))
                            {
                                calendarHtml += StringDecoder.Decode(15476) + location +
                                          StringDecoder.Decode(11560);
                            }
                        }

                        if (mapiCalendar.Subject != null)
                        {
                            var subject = mapiCalendar.Subject;
                            if (!string.IsNullOrEmpty(subject))
                            {
                                // The subject label from Decode(15516) is also used by the task
                                // branch.
                                calendarHtml += StringDecoder.Decode(15516) + subject +
                                          StringDecoder.Decode(11560);
                            }
                        }

                        // The calendar fragment uses the same fixed file name as the contact
                        // fragment, so it replaces any fragment written for an earlier selection.
                        string detailsPath = workingFolder + StringDecoder.Decode(15240);
                        if (File.Exists(detailsPath))
                        {
                            File.Delete(detailsPath);
                        }

                        // The calendar fragment is written with the same UTF-8, non-appending
                        // writer as the contact fragment, and with no inner try.
                        using (var detailsWriter =
                               new StreamWriter(detailsPath, false, Encoding.UTF8))
                        {
                            detailsWriter.Write(calendarHtml);
                            detailsWriter.Close();
                        }

                        // The wrapper page is put together exactly as in the contact branch:
                        // fragment first, then the body file saved earlier.
                        var pagePath = "";
                        var pageHtml = StringDecoder.Decode(15262);
                        pageHtml += StringDecoder.Decode(15312) + detailsPath + StringDecoder.Decode(15340);
                        pageHtml += StringDecoder.Decode(15312) + bodyPath + StringDecoder.Decode(15340);
                        pageHtml += StringDecoder.Decode(15348);
                        // Wrapper write failures are swallowed here too, and navigation then
                        // depends on the check below.
                        try
                        {
                            pagePath = workingFolder + StringDecoder.Decode(15374);
                            if (File.Exists(pagePath))
                            {
                                File.Delete(pagePath);
                            }

                            using (var pageWriter =
                                   new StreamWriter(pagePath, false, Encoding.UTF8))
                            {
                                pageWriter.Write(pageHtml);
                                pageWriter.Close();
                            }
                        }
                        catch
                        {
                        }

                        // Navigation happens only when the wrapper page was assigned a path and
                        // exists on disk.
                        if (pagePath != "" && File.Exists(pagePath))
                        {
                            webBrowserPreview.Url = new Uri(pagePath);
                        }
                    }
                    else if (mapiMessage.MessageClass.ToLower().Contains(StringDecoder.Decode(1444)))
                    {
                        // The task branch adds start date, due date and subject. Its start and
                        // subject labels are the same ones the calendar branch uses.
                        var taskHtml = "";
                        // The converted item is cast to MapiTask. A different result type throws
                        // into the outer catch.
                        var mapiTask = (MapiTask)mapiMessage.ToMapiMessageItem();
                        var startText = mapiTask.StartDate.ToString();
                        if (!string.IsNullOrEmpty(startText))
                        {
                            taskHtml += StringDecoder.Decode(15396) + startText +
                                      StringDecoder.Decode(11560);
                        }

                        // The due date gets its own label from Decode(15554) and is added after
                        // the start date.
                        var dueText = mapiTask.DueDate.ToString();
                        if (!string.IsNullOrEmpty(dueText))
                        {
                            taskHtml += StringDecoder.Decode(15554) + dueText +
                                      StringDecoder.Decode(11560);
                        }

                        // The subject is added only when it is neither null nor empty.
                        if (mapiTask.Subject != null)
                        {
                            var subject = mapiTask.Subject;
                            if (!string.IsNullOrEmpty(subject))
                            {
                                taskHtml += StringDecoder.Decode(15516) + subject +
                                          StringDecoder.Decode(11560);
                            }
                        }

                        // The task fragment overwrites the same shared fragment file in
                        // workingFolder.
                        string detailsPath = workingFolder + StringDecoder.Decode(15240);
                        if (File.Exists(detailsPath))
                        {
                            File.Delete(detailsPath);
                        }

                        using (var detailsWriter =
                               new StreamWriter(detailsPath, false, Encoding.UTF8))
                        {
                            detailsWriter.Write(taskHtml);
                            detailsWriter.Close();
                        }

                        // The wrapper page again lists the fragment first and then the body file,
                        // using the shared prefix and suffix strings.
                        var pagePath = "";
                        var pageHtml = StringDecoder.Decode(15262);
                        pageHtml += StringDecoder.Decode(15312) + detailsPath + StringDecoder.Decode(15340);
                        pageHtml += StringDecoder.Decode(15312) + bodyPath + StringDecoder.Decode(15340);
                        pageHtml += StringDecoder.Decode(15348);
                        // A failure while writing the task wrapper is swallowed, and the pagePath
                        // check below then decides whether to navigate.
                        try
                        {
                            pagePath = workingFolder + StringDecoder.Decode(15374);
                            if (File.Exists(pagePath))
                            {
                                File.Delete(pagePath);
                            }

                            using (var pageWriter =
                                   new StreamWriter(pagePath, false, Encoding.UTF8))
                            {
                                pageWriter.Write(pageHtml);
                                pageWriter.Close();
                            }
                        }
                        catch
                        {
                        }

                        // The browser shows the task wrapper page only when it was written to
                        // disk.
                        if (pagePath != "" && File.Exists(pagePath))
                        {
                            webBrowserPreview.Url = new Uri(pagePath);
                        }
                    }
                    else if (bodyPath != "" && File.Exists(bodyPath))
                    {
                        // When no marker matches, the browser opens the body file written earlier
                        // by its local path. This needs that file to exist, which fails only if
                        // the body write threw before this point.
                        webBrowserPreview.Url = new Uri(bodyPath);
                    }
                }
                catch
                {
                }
            }
        }
    }
}
