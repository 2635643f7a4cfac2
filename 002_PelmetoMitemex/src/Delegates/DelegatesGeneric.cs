/*
 * Delegate signature for handlers that receive an updated list of items.
 */
using System.Collections.Generic;

namespace Pelmeto.Mitemex.Delegates
{
    public delegate void ListItemsUpdatedDelegate(IEnumerable<object> items);
}
