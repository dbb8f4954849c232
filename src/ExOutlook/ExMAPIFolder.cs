/*
 * Gives access to the subfolders and contact items of one Outlook MAPI folder. The folder is
 * either passed in or is the default contacts folder of a newly created application object. Both
 * properties build fresh wrappers on each read.
 */
using System;
using System.Runtime.InteropServices; 
using System.Threading;
using Microsoft.Office.Interop.Outlook;

namespace VALNEVIK.Huxley.MsOffice.Integration.ExOutlook
{ 
    public class ExMAPIFolder : IExMAPIFolder
    {
        private readonly MAPIFolder _mapiFolder;

        public ExMAPIFolder(MAPIFolder mapiFolder)
        {
            _mapiFolder = mapiFolder; 
        }

        public ExMAPIFolder()
        {
            // The created object is cast to the Outlook Application interface. Any failure in
            // creating it or in the cast reaches the caller unwrapped.
            Type t = Type.GetTypeFromCLSID(new Guid("0006F03A-0000-0000-C000-000000000046")); 
            _NameSpace mapiNamespace = ((Application)Activator.CreateInstance(t)).GetNamespace("MAPI");
            _mapiFolder = mapiNamespace.GetDefaultFolder(OlDefaultFolders.olFolderContacts);
        }
         
        public ExFolders ExFolders
        {
            get
            {
                return new ExFolders(_mapiFolder);
            }
        }
        
        public ExItems ExItems
        {                     
            get
            {
                // The same activator scope as ExFolder.ExItems, held while the contact snapshot is
                // built.
                using (new OutlookWindowActivator(_mapiFolder.Application, 5000, Timeout.Infinite))
                {                    
                    return new ExItems(_mapiFolder.Items);
                }                
            }
        }
    }
}
