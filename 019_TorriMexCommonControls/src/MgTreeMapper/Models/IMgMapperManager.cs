/*
 * Holds the source and destination schema collections and the connections between their items.
 * Most changes come paired with a check that returns an IMgMapperActionResult, so a caller can ask
 * first and then act: CanAddSchema before AddSchema, CanConnect before Connect,
 * CanDeleteConnection before DeleteConnection. DeleteSchema and ChangeSchemaIndex have no check.
 * Dragging has only checks, with no matching action here.
 */
using System.Collections.Generic;
using System.Collections.ObjectModel;

namespace TorriMex.Common.Controls.MgTreeMapper.Models
{
    public interface IMgMapperManager
    {
        /// <summary>
        /// The tree argument selects source or destination, and the element is an untyped object
        /// until it is added.
        /// </summary>
        IMgMapperActionResult CanAddSchema(MgMapperTreeLocation tree, object element);
        void AddSchema(MgMapperTreeLocation tree, object element, int index);
        void DeleteSchema(MgMapperTreeLocation tree, IMgMapperItem element);

        ObservableCollection<IMgMapperItem> SourceSchemaCollection { get; }
        ObservableCollection<IMgMapperItem> DestinationSchemaCollection { get; }
        void ChangeSchemaIndex(MgMapperTreeLocation tree, IMgMapperItem schema, int newIndex);

        IMgMapperActionResult CanDrag(IMgMapperItem source);
        IMgMapperActionResult CanDragAll(IMgMapperItem source);

        ObservableCollection<IMgMapperConnection> Connections { get; }
        List<IMgMapperConnection> GetConnections(IMgMapperItem mapperItem);
        int GetConnectionCount(IMgMapperItem mapperItem);
        IMgMapperActionResult CanConnect(IMgMapperItem source, IMgMapperItem destination);
        /// <summary>
        /// The All variants mirror the single-item calls, taking the same source and destination
        /// pair.
        /// </summary>
        IMgMapperActionResult CanConnectAll(IMgMapperItem source, IMgMapperItem destination);
        void Connect(IMgMapperItem source, IMgMapperItem destination);
        void ConnectAll(IMgMapperItem source, IMgMapperItem destination);

        IMgMapperActionResult CanDeleteConnection(IMgMapperConnection connection);
        void DeleteConnection(IMgMapperConnection connection);
        IMgMapperActionResult CanDeleteConnections(IList<IMgMapperConnection> connections);
        void DeleteConnections(IList<IMgMapperConnection> connections);
    }
}
