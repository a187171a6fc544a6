/*
 * Chooses a service for a call operation in task logic. The container must be a
 * LogicCallOperation, since the constructor casts it. Whether a listed service is selectable
 * depends on the operation's call mode. SOAP mode accepts only servers named "SOAP", and SOAP Lite
 * mode accepts only "SOAP LITE".
 */
using System;
using TorriMex.Studio.DataElement;
using TorriMex.Studio.Environment;
using TorriMex.Studio.Program.Logic.Operation;
using TorriMex.Studio.Property.PropertiesPresenters;
using TorriMex.Studio.Program.Logic;
using TorriMex.Common.Forms;
using com.torrimex.util;

namespace TorriMex.Studio.Property.PropertiesViewModels.UIEditors
{
    class SelectServiceUIEditor : UIEditorDialog
    {
        private LogicCallOperation logicOperation;

        public SelectServiceUIEditor(IPropertyListContainer container, Object propType)
            : base(container, propType)
        {
            // The cast ties this editor to call operations; any other container throws here.
            logicOperation = (LogicCallOperation)container;
        }

        public override ISelectionDialog CreateSelectionDialog(System.ComponentModel.ITypeDescriptorContext context,
                                                   IServiceProvider provider,
                                                   object value)
        {
            // The current value, the operation and the selectability check go to the dialog, which
            // uses them to offer only matching services.
            SelectServiceDialog selectServiceDialog = new SelectServiceDialog(value, logicOperation, IsElementSelectable);
          
            return selectServiceDialog;
        }

        protected override bool IsElementSelectable (object element)
        {
            // Elements must be ServiceItem or the cast throws, and the server names are compared
            // exactly and case-sensitively. For example, mode CALLCLASS_WITH_SOAP with server
            // "SOAP LITE" gives false, and any other call mode gives false for all services.
            if ((logicOperation.CallOperationMode == CallOperationMode.CALLCLASS_WITH_SOAP
                                                    &&  ((ServiceItem)element).Server == "SOAP")
                || (logicOperation.CallOperationMode == CallOperationMode.CALLCLASS_WITH_SOAPLite
                                                    &&  ((ServiceItem)element).Server == "SOAP LITE")
                )
                return true; 

            return false;
        }
    }
}
