/*
 * Lists the subfolders of one MAPI folder as ExFolder wrappers and can add a contacts subfolder.
 * The constructor and Add both call initialise, which replaces the whole list, so ExFolder objects
 * taken before an Add are not in the new list. GetEnumerator returns the list's own enumerator,
 * while MoveNext, Current and Reset share one position field.
 */
using System.Collections; 
using System.Collections.Generic;
using Microsoft.Office.Interop.Outlook; 

namespace VALNEVIK.Huxley.MsOffice.Integration.ExOutlook
{
    public class ExFolders : IExFolders
    {
        private Folders _folders;
        /// <summary>
        /// A value of -1 means "before the first folder". MoveNext increments before it tests, so
        /// the first call moves to index 0. Reading Current at -1 or past the end throws from the
        /// list indexer.
        /// </summary>
        private int position = -1;
        private List<ExFolder> _folderList;
        private MAPIFolder _MAPIfolder;

        public ExFolders(MAPIFolder mapifolder)
        {
            _MAPIfolder = mapifolder;
            initialise();                      
        }

        private void initialise()
        { 
            _folders = _MAPIfolder.Folders;
            _folderList = new List<ExFolder>();
            foreach (MAPIFolder item in _folders)
            {
                _folderList.Add(new ExFolder(item));
            }
        }
              
        public IExFolder this[int index]
        {
            get { return _folderList[index]; }
        }
        
        /// <summary>
        /// Only exOlFolderContacts is handled. Any other value throws NotImplementedException
        /// before anything is added.
        /// </summary>
        public void Add(string Name, ExOlDefaultFolders Type)
        {             
            if (Type == ExOlDefaultFolders.exOlFolderContacts)
            {
                MAPIFolder folder = _folders.Add(Name, OlDefaultFolders.olFolderContacts);
                
                // An exception from Display is swallowed, so the folder stays added and the list
                // is still refreshed.
                try
                {
                    folder.Display();
                }
                catch
                {
                }

                // initialise does not reset position, so a MoveNext walk already under way
                // continues by index into the rebuilt list.
                initialise(); //calling this method to refresh the collection                
                return;
            }
            throw new System.NotImplementedException();            
        } 

        public bool MoveNext()
        {
            position++;
            return position < _folderList.Count;
        }

        public void Reset()
        {
            position = -1;
        }

        public object Current
        {
            get { return _folderList[position]; }
        }

        public IEnumerator GetEnumerator()
        {
            return _folderList.GetEnumerator(); 
        }
    }
}
