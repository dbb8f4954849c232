/*
 * Contract for a folder's subfolders: enumerable, with a MoveNext and Current cursor, and an Add
 * that creates a subfolder by kind.
 */
using System.Collections;

namespace VALNEVIK.Huxley.MsOffice.Integration.ExOutlook
{
    public interface IExFolders : IEnumerable
    { 
        void Add(string Name, ExOlDefaultFolders Type);       
        bool MoveNext();
        object Current { get; }        
    }   
}
