// Stand-in for the mail library's contact item, filled from MsgReader's contact.
using MsgStorage = MsgReader.Outlook.Storage;

namespace Aspose.Email.Mapi
{
    public class MapiContact
    {
        public MapiContact()
        {
        }

        /// <summary>
        /// This constructor exists only in this stub, not in Aspose, and it fills the contact from
        /// MsgReader's contact.
        /// </summary>
        internal MapiContact(MsgStorage.Contact contact)
        {
            NameInfo.DisplayName = contact.DisplayName;
            NameInfo.Initials = contact.Initials;
            ProfessionalInfo.CompanyName = contact.Company;
            ProfessionalInfo.DepartmentName = contact.Department;
            ProfessionalInfo.Profession = contact.Profession;
            ProfessionalInfo.Title = contact.Function;
            ProfessionalInfo.Assistant = contact.AssistantName;
            PersonalInfo.PersonalHomePage = contact.Html;
            PersonalInfo.BusinessHomePage = contact.BusinessHomePage;
            PersonalInfo.SpouseName = contact.SpouseName;
            PhysicalAddresses.HomeAddress = new MapiContactPhysicalAddress(contact.HomeAddress, contact.HomeAddressStreet, contact.HomeAddressCity, contact.HomeAddressState, contact.HomeAddressPostalCode, contact.HomeAddressCountry);
            PhysicalAddresses.WorkAddress = new MapiContactPhysicalAddress(contact.WorkAddress, contact.BusinessAddressStreet, contact.BusinessAddressCity, contact.BusinessAddressState, contact.BusinessAddressPostalCode, contact.BusinessAddressCountry);
            PhysicalAddresses.OtherAddress = new MapiContactPhysicalAddress(contact.OtherAddress, contact.OtherAddressStreet, contact.OtherAddressCity, contact.OtherAddressState, contact.OtherAddressPostalCode, contact.OtherAddressCountry);
            ElectronicAddresses.Email1 = new MapiContactElectronicAddress { DisplayName = contact.Email1DisplayName, EmailAddress = contact.Email1EmailAddress };
            ElectronicAddresses.Email2 = new MapiContactElectronicAddress { DisplayName = contact.Email2DisplayName, EmailAddress = contact.Email2EmailAddress };
            ElectronicAddresses.Email3 = new MapiContactElectronicAddress { DisplayName = contact.Email3DisplayName, EmailAddress = contact.Email3EmailAddress };
            ElectronicAddresses.HomeFax = new MapiContactElectronicAddress { FaxNumber = contact.HomeFaxNumber };
            ElectronicAddresses.BusinessFax = new MapiContactElectronicAddress { FaxNumber = contact.BusinessFaxNumber };
            Telephones.AssistantTelephoneNumber = contact.AssistantTelephoneNumber;
            Telephones.BusinessTelephoneNumber = contact.BusinessTelephoneNumber;
            Telephones.Business2TelephoneNumber = contact.BusinessTelephoneNumber2;
            Telephones.CallbackTelephoneNumber = contact.CallbackTelephoneNumber;
            Telephones.CarTelephoneNumber = contact.CarTelephoneNumber;
            Telephones.CompanyMainTelephoneNumber = contact.CompanyMainTelephoneNumber;
            Telephones.HomeTelephoneNumber = contact.HomeTelephoneNumber;
            Telephones.Home2TelephoneNumber = contact.HomeTelephoneNumber2;
            Telephones.IsdnNumber = contact.ISDNNumber;
            Telephones.MobileTelephoneNumber = contact.CellularTelephoneNumber;
            Telephones.OtherTelephoneNumber = contact.OtherTelephoneNumber;
            Telephones.PagerTelephoneNumber = contact.BeeperTelephoneNumber;
            Telephones.PrimaryTelephoneNumber = contact.PrimaryTelephoneNumber;
            Telephones.RadioTelephoneNumber = contact.RadioTelephoneNumber;
            Telephones.TelexNumber = contact.TelexNumber;
            Telephones.TtyTddPhoneNumber = contact.TextTelephone;
        }

        public MapiContactNameInfo NameInfo { get; } = new MapiContactNameInfo();
        public MapiContactProfessionalInfo ProfessionalInfo { get; } = new MapiContactProfessionalInfo();
        public MapiContactPersonalInfo PersonalInfo { get; } = new MapiContactPersonalInfo();
        public MapiContactPhysicalAddresses PhysicalAddresses { get; } = new MapiContactPhysicalAddresses();
        public MapiContactElectronicAddresses ElectronicAddresses { get; } = new MapiContactElectronicAddresses();
        public MapiContactTelephones Telephones { get; } = new MapiContactTelephones();
    }

    public class MapiContactNameInfo
    {
        /// <summary>
        /// The setters are internal in this stub, so outside code can only read these values; in
        /// Aspose they are public.
        /// </summary>
        public string DisplayName { get; internal set; }
        public string Initials { get; internal set; }
        /// <summary>
        /// Nickname, ManagerName and OfficeLocation are never filled here, so they stay null even
        /// when the stored contact has them, unlike Aspose, which reads them from the message.
        /// </summary>
        public string Nickname { get; internal set; }
    }

    public class MapiContactProfessionalInfo
    {
        public string CompanyName { get; internal set; }
        public string DepartmentName { get; internal set; }
        public string ManagerName { get; internal set; }
        public string OfficeLocation { get; internal set; }
        public string Profession { get; internal set; }
        public string Title { get; internal set; }
        public string Assistant { get; internal set; }
    }

    public class MapiContactPersonalInfo
    {
        public string PersonalHomePage { get; internal set; }
        public string BusinessHomePage { get; internal set; }
        public string SpouseName { get; internal set; }
    }

    public class MapiContactPhysicalAddresses
    {
        public MapiContactPhysicalAddress HomeAddress { get; internal set; } = new MapiContactPhysicalAddress();
        public MapiContactPhysicalAddress WorkAddress { get; internal set; } = new MapiContactPhysicalAddress();
        public MapiContactPhysicalAddress OtherAddress { get; internal set; } = new MapiContactPhysicalAddress();
    }

    public class MapiContactPhysicalAddress
    {
        /// <summary>
        /// Both constructors are internal and every property is read-only, unlike Aspose, where
        /// code can create an address and set its fields; CountryCode and PostOfficeBox are never
        /// filled and stay null.
        /// </summary>
        internal MapiContactPhysicalAddress()
        {
        }

        internal MapiContactPhysicalAddress(string address, string street, string city, string stateOrProvince, string postalCode, string country)
        {
            Address = address;
            Street = street;
            City = city;
            StateOrProvince = stateOrProvince;
            PostalCode = postalCode;
            Country = country;
        }

        public string Address { get; }
        public string Street { get; }
        public string City { get; }
        public string StateOrProvince { get; }
        public string PostalCode { get; }
        public string Country { get; }
        public string CountryCode { get; }
        public string PostOfficeBox { get; }
    }

    public class MapiContactElectronicAddresses
    {
        public MapiContactElectronicAddress Email1 { get; internal set; } = new MapiContactElectronicAddress();
        public MapiContactElectronicAddress Email2 { get; internal set; } = new MapiContactElectronicAddress();
        public MapiContactElectronicAddress Email3 { get; internal set; } = new MapiContactElectronicAddress();
        public MapiContactElectronicAddress HomeFax { get; internal set; } = new MapiContactElectronicAddress();
        public MapiContactElectronicAddress BusinessFax { get; internal set; } = new MapiContactElectronicAddress();
    }

    public class MapiContactElectronicAddress
    {
        public string DisplayName { get; internal set; }
        public string EmailAddress { get; internal set; }
        public string FaxNumber { get; internal set; }
    }

    public class MapiContactTelephones
    {
        public string AssistantTelephoneNumber { get; internal set; }
        public string BusinessTelephoneNumber { get; internal set; }
        public string Business2TelephoneNumber { get; internal set; }
        public string CallbackTelephoneNumber { get; internal set; }
        public string CarTelephoneNumber { get; internal set; }
        public string CompanyMainTelephoneNumber { get; internal set; }
        public string HomeTelephoneNumber { get; internal set; }
        public string Home2TelephoneNumber { get; internal set; }
        public string IsdnNumber { get; internal set; }
        public string MobileTelephoneNumber { get; internal set; }
        public string OtherTelephoneNumber { get; internal set; }
        public string PagerTelephoneNumber { get; internal set; }
        public string PrimaryTelephoneNumber { get; internal set; }
        public string RadioTelephoneNumber { get; internal set; }
        public string TelexNumber { get; internal set; }
        public string TtyTddPhoneNumber { get; internal set; }
    }
}
