/*
 * Builds a list of ExContactItem wrappers for the contacts in an Outlook Items collection and can
 * add a new contact. Count, the indexer and both forms of enumeration read that list, not the live
 * collection. The list changes only when initialise runs again.
 */
using System.Collections;
using System.Collections.Generic;
using System.Linq; 
using Microsoft.Office.Interop.Outlook; 

namespace VALNEVIK.Huxley.MsOffice.Integration.ExOutlook
{
    public class ExItems: IExItems
    {
        private readonly Items _items;
        private List<IExContactItem> _excontactItem; 
        /// <summary>
        /// Cursor for MoveNext and Current. It starts at -1 and is shared across callers, so the
        /// first MoveNext lands on index 0.
        /// </summary>
        private int position = -1;
         
        public ExItems(Items items)
        {
            _items = items;
            initialise();   
        }

        private void initialise()
        { 
            // OfType keeps only ContactItem objects, so a collection holding 3 contacts and 1 item
            // of another type gives Count 3. A COMException while wrapping any single contact
            // aborts the whole list.
            _excontactItem = _items.OfType<ContactItem>().Select(t => new ExContactItem(t)).Cast<IExContactItem>().ToList(); 
        }

        public int Count
        {
            get { return _excontactItem.Count; }
        }

        public IExContactItem this[int index]
        {
            get { return _excontactItem[index]; }
        }
     
        public bool MoveNext()
        {
            position++;
            return position < _excontactItem.Count;
        }

        public void Reset()
        {
            position = -1;
        }

        public object Current
        {
            get { return _excontactItem[position]; }
        }

        /// <summary>
        /// Only olContactItem is supported. The list is rebuilt after adding, and the returned
        /// wrapper is a separate ExContactItem from any entry in that list.
        /// </summary>
        public object Add(ExOlItemType Type)
        {
            if (Type == ExOlItemType.olContactItem)
            {
                ContactItem item = (ContactItem)_items.Add(OlItemType.olContactItem);
                initialise();
                return new ExContactItem(item);
            }
            throw new System.NotImplementedException();
        }

        public IEnumerator GetEnumerator()
        {
            return _excontactItem.GetEnumerator();
        } 
    }
}
