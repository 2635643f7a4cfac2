/*
 * Contract for a reloadable list exposing untyped items, a loaded flag and an update event.
 */
using Pelmeto.Mitemex.Delegates;
using System.Collections.Generic;

namespace Pelmeto.Mitemex.Interfaces
{
    public interface ISelectionListController
    {
        bool ListLoaded { get; }
        void ReloadList();

        event ListItemsUpdatedDelegate ListItemsUpdatedEvent;
        IEnumerable<object> ListItems { get; }
    }
}
