/*
 * Contract for moving cards between the application and Outlook contact folders. It covers finding
 * and creating folders, finding, adding and updating the contact for a card, and detecting
 * conflicts. It also maps between CardType and Outlook text and builds log lines. Payroll, tag and
 * classification services arrive through write-only properties, and implementations are
 * disposable.
 */
using System;
using VALNEVIK.Huxley.API.Entities;
using VALNEVIK.Huxley.API.Services.Entities;
using VALNEVIK.Huxley.API.Services.PayrollAU;
using VALNEVIK.Huxley.MsOffice.Integration.ExOutlook;

namespace VALNEVIK.Huxley.MsOffice.Integration.OutlookSync
{
    public interface ISynchroniseCards : IDisposable
    {
        IExFolder GetOutlookFolder(string folderName);

        void CreateOutlookFolder(string _folderName);

        bool ItemExists(ICard card, string  folderName);

        IExContactItem GetContactItem(ICard card, string folderName);

        bool FolderExists(string _folderName);
      
        IExItems GetContactsFromOutlook(string _folderName);
        
        void UpdateRecordIdToContact(IExContactItem contact, ICard card);
 
        bool IsConflict(ICard _card, IExContactItem _cItem);

        void AddCardToOutlook(ICard card, string folderName);

        void UpdateCardToOutlook(ICard _card, string _folderName);

        /// <summary>
        /// GetOutlookCardType and GetCardType convert in opposite directions between CardType and a
        /// string.
        /// </summary>
        string GetOutlookCardType(CardType _ctype);

        CardType GetCardType(string outlookType);

        string categories(ICard _card);

        string DefaultCardIdentifier { get; set; }
        
        void setCustomisedUserProperty(IUserProperty userSetting1, IUserProperty userSetting2, IUserProperty userSetting3, IUserProperty userSetting4);
      
        IIntEmployeePayrollDetailsService IntEmployeePayrollDetailsService { set; }

        ITagService IntTagService { set; }

        IIntEmploymentClassificationService IntEmploymentClassificationService { set; }

        /// <summary>
        /// Two overloads build a log string, one from a card and one from an Outlook contact.
        /// </summary>
        string GenLogString(ICard card);
      
        string GenLogString(IExContactItem contact);
    }
}
