namespace com.torrimex.rte.gui 
{
using System;
using util;
using com.torrimex;
using com.torrimex.util;
using com.torrimex.unipaas;
using com.torrimex.unipaas.management.gui;
using com.torrimex.unipaas.management.tasks;
using com.torrimex.unipaas.gui;
using com.torrimex.unipaas.management.data;
using com.torrimex.rte.tasks;
#if PocketPC
using com.torrimex.rte.win;
#endif
	
	/// <summary> A specific progress screen to be used by batch-mode tasks
	/// 
	/// </summary>	
	class CounterProgressScreen : MgFormBase
	{
        private const int FactorX = 4;
        private const int FactorY = 8;
        private const int FontIndex = 1;

        private const com.torrimex.util.WindowType WinType = com.torrimex.util.WindowType.M2_Rezisable;
        private const WinUom UOM = WinUom.PIXEL;
        private const WindowPosition WinPosition = WindowPosition.CENTERED;

        private const int Width = 106;
        private const int Height = 38;
                                        
        private const int LabelWidth = 52;
        private const int LabelHeight = 10;
        private const int LabelX = 27;
        private const int LabelY = 14;
        private const bool ShowTitleBar = true;
        private const bool ShowSystemMenu = false; 
        private const com.torrimex.util.BorderType BorderStyle = BorderType.FIXED_DOUBLE;
		

		internal CounterProgressScreen()
		{
			NUM_TYPE n = new NUM_TYPE();
			MgControlBase mgControl;

			// caption label - label used to show progress caption

			mgControl = ConstructMgControl(com.torrimex.util.MgControlType.CTRL_TYPE_LABEL, this, -1);
            CtrlTab.addControl(mgControl);
            n.NUM_4_LONG(FactorX);
            setProp(35, n.toXMLrecord());
            n.NUM_4_LONG(FactorY);
            setProp(34, n.toXMLrecord());
            n.NUM_4_LONG(FontIndex);
            setProp(33, n.toXMLrecord());
            n.NUM_4_LONG(FontIndex);
            setProp(50, n.toXMLrecord());
            n.NUM_4_LONG((int)WinType);
            setProp(358, n.toXMLrecord());
            n.NUM_4_LONG(3);
            setProp(275, n.toXMLrecord());
        }

        /// <summary>
        /// Opens a <c>CounterProgressScreen</c> with the specified <paramref name="title"/>.
        /// </summary>
        /// <param name="parentForm">the parent form of this form</param>
        /// <param name="task">the task in whose scope we launch</param>
        /// <param name="title">the title with which we open this form</param>
        internal void Open(MgFormBase parentForm, Task task, String title)
        {
            Opened = true;
            ParentForm = parentForm;
            _task = task;

            // Note: The Width and Height are in char-cell units, there's a need to move them to UOM.

            Commands.addAsync(CommandType.OPEN, parentForm, this, ConcreteWindowType, title, false, false, task.IsBlockingBatch, false);
            Commands.addAsync(CommandType.SET_FORM_TITLE, this, 0, title, 0);
            Commands.addAsync(CommandType.SET_BORDER_STYLE, this, 0, BorderType.FIXED_DOUBLE);
            WindowPosition winPosition = GetStartupPosition();
            Commands.addAsync(CommandType.WIN_SET_ASPECT_WITH_ALIGNMENT, this, 0, winPosition);
            Commands.addAsync(CommandType.MOVE_FORM, this, 0, -999999, -999999, uom2pix(Width, true, true), uom2pix(Height, false, true), false, false);            
            Commands.addAsync(CommandType.SET_EXECUTING_STATE, this, true);
            Commands.addAsync(CommandType.SET_SYSTEM_MENU_STATE, this, false);

            String iconName = _task.IconFileName == null ? "@Mgxpa" : RTEmanager.CoreExecutor.TranslateByMLS(_task.ContextID, _task.IconFileName);
            Commands.addAsync(CommandType.SET_RES_ICON, this, 0, iconName, 0);

            MgControlBase labelControl = CtrlTab.getCtrl(0);
            Commands.addAsync(CommandType.CONSTRUCT_MG_CONTROL, this, labelControl, 0, 0, null, null, 0, false, true, 0, null, 0, null);
            Commands.addAsync(CommandType.MOVE_FORM, labelControl, 0, uom2pix(LabelX, true, true), uom2pix(LabelY, false, true), uom2pix(LabelWidth, true, true), uom2pix(LabelHeight, false, true), false, false);
            Commands.addAsync(CommandType.PROP_SET_VISIBLE, labelControl, true);
            Commands.addAsync(CommandType.SET_CTRl_ALIGNMENT, labelControl, 0, 2);
            
            startupPosition();

            Commands.addAsync(CommandType.SHOW, this, false, title);
            Commands.addAsync(CommandType.SET_STYLE_AND_SIZE, this, isDialog(), title);

            Commands.beginInvoke();
        }

        internal void Update(int counter)
        {
            Commands.addAsync(CommandType.SET_TEXT, CtrlTab.getCtrl(0), 0, counter.ToString());            
            Commands.beginInvoke();
        }

        internal void Close()
        {
            Commands.addAsync(CommandType.ACCESS_CLOSE, this);
            Commands.beginInvoke();
            Opened = false;
        }
        
        public override MgControlBase ConstructMgControl()
        {
            return new MgControl();
        }

        public override MgControlBase ConstructMgControl(MgControlType type, TaskBase task, int parentControl)
        {
            return new MgControl(type, task, parentControl);
        }

        protected override MgControlBase ConstructMgControl(com.torrimex.util.MgControlType type, MgFormBase parentMgForm, int parentControlIdx)
        {
            return new MgControl(type, parentMgForm, parentControlIdx);
        }
    }
}
