/*
 * Wraps one Outlook MAPI folder. Name passes straight through to the COM folder on each read and
 * write, with no cache. Each read of ExItems builds a new ExItems snapshot of the folder's
 * contacts inside an OutlookWindowActivator scope.
 */
using System.Threading;
using Microsoft.Office.Interop.Outlook; 

namespace VALNEVIK.Huxley.MsOffice.Integration.ExOutlook
{
    public class ExFolder : IExFolder
    {
        private readonly MAPIFolder _folder;

        public ExFolder(MAPIFolder folder)
        {
            _folder = folder;
        }

        public string Name
        {
            set
            {
                _folder.Name = value;
            }
            get
            {
                return _folder.Name;
            }
        }

        public ExItems ExItems
        {
            get { 
                // The activator is created from the folder's Application. It is disposed only
                // after the ExItems constructor has wrapped every contact, so the whole snapshot
                // is built inside its scope.
                using (new OutlookWindowActivator(_folder.Application, 5000, Timeout.Infinite))
                {          
                    return new ExItems(_folder.Items);
                }
            }
        }        
    }
}
