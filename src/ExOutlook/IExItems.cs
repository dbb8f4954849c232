/*
 * Contract for a folder's items: enumerable, with a count and an Add by item kind.
 */
using System.Collections;

namespace VALNEVIK.Huxley.MsOffice.Integration.ExOutlook
{
    public interface IExItems : IEnumerable
    {
        int Count { get; }
        object Add(ExOlItemType Type);    
    }   
}
