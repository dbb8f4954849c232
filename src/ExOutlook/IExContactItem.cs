/*
 * Declares the contact operations the integration code uses: Save, plus a read-write property for
 * each supported Outlook contact field. The fields cover names, three address sets, phone and fax
 * numbers, three e-mail slots, user fields and flags. ExContactItem implements this interface over
 * a COM contact. It serves reads from values loaded at construction and passes writes straight to
 * the item.
 */
using System;
using VALNEVIK.Huxley.API.Entities;

namespace VALNEVIK.Huxley.MsOffice.Integration.ExOutlook
{
    public interface IExContactItem
    {   
        /// <summary>
        /// Setters change the COM item as they are called, and Save then asks Outlook to store it.
        /// </summary>
        void Save();

        /// <summary>
        /// DateTime values pass between the caller and Outlook without conversion.
        /// </summary>
        DateTime Anniversary { get; set; }
        
        DateTime Birthday { get; set; }
        
        string LastName { get; set; }
        
        string FirstName { get; set; }
        
        string Body { get; set; }
        
        string BusinessAddressStreet { get; set; }
        
        string BusinessAddressCity { get; set; }
        
        string BusinessAddressState { get; set; }
        
        string BusinessAddressPostalCode { get; set; }
        
        string BusinessAddressCountry { get; set; }
        
        string BusinessTelephoneNumber { get; set; }
        
        string Business2TelephoneNumber { get; set; }
        
        string BusinessFaxNumber { get; set; }
        
        string BusinessHomePage { get; set; }
        
        string Categories { get; set; }
        
        string CompanyMainTelephoneNumber { get; set; }
        
        string CompanyName { get; set; }
        
        string CustomerID { get; set; }
        
        string Email1Address { get; set; }
        
        string Email1DisplayName { get; set; }
        
        string Email1AddressType { get; set; }
        
        string Email2Address { get; set; }
        
        string Email2DisplayName { get; set; }
        
        string Email2AddressType { get; set; }
        
        string Email3Address { get; set; }
        
        string Email3DisplayName { get; set; }
        
        string Email3AddressType { get; set; }
        
        string FileAs { get; set; }
        
        string FullName { get; set; }

        /// <summary>
        /// Uses the application's Gender type. ExContactItem treats any Outlook value other than
        /// male or female as NotSpecified.
        /// </summary>
        Gender Gender { get; set; }
        
        string HomeAddressStreet { get; set; }
        
        string HomeAddressCity { get; set; }
        
        string HomeAddressState { get; set; }
        
        string HomeAddressPostalCode { get; set; }
        
        string HomeAddressCountry { get; set; }
        
        string HomeTelephoneNumber { get; set; }
        
        string Home2TelephoneNumber { get; set; }
        
        string HomeFaxNumber { get; set; }
        
        string Initials { get; set; }
        
        string JobTitle { get; set; }
        
        bool Journal { get; set; }
        
        string MobileTelephoneNumber { get; set; }       
        
        string PrimaryTelephoneNumber { get; set; }
        
        string OtherAddressStreet { get; set; }
        
        string OtherAddressCity { get; set; }
        
        string OtherAddressState { get; set; }
        
        string OtherAddressPostalCode { get; set; }
        
        string OtherAddressCountry { get; set; }
        
        string OtherFaxNumber { get; set; }
        
        string OtherTelephoneNumber { get; set; }
        
        string Spouse { get; set; }
        
        string Subject { get; set; }
        
        /// <summary>
        /// Free-text fields to which this interface gives no fixed meaning.
        /// </summary>
        string User1 { get; set; }
        
        string User2 { get; set; }
        
        string User3 { get; set; }
        
        string WebPage { get; set; }            
    } 
}
