using System;
using System.Collections.Generic;
using System.Drawing;
using System.Linq;
using System.Reflection;
using System.Runtime.InteropServices;
using System.Text;
using System.Windows.Forms;
using com.torrimex.rte;
using com.torrimex.unipaas;
using com.torrimex.unipaas.gui;
using com.torrimex.unipaas.management.gui;
using com.torrimex.util;
using SharedTypes_Managed;
using Xunit;

namespace Enterprise.Tests.Rte
{
    public class EngineTests : IClassFixture<EngineFixture>
    {
        private const int TaskID = 1;
        private readonly EngineFixture _engine;

        public EngineTests(EngineFixture engine)
        {
            _engine = engine;
        }

        private void Type(string control, string text)
        {
            _engine.Form.Invoke(new Action(() => _engine.Form.Controls[control].Text = text));
        }

        private void PressTab(string control)
        {
            _engine.Form.Invoke(new Action(() =>
            {
                MgControlBase ctrl = (MgControlBase)_engine.Form.Controls[control].Tag;
                Events.OnKeyDown(ctrl.getForm(), ctrl, Modifiers.NONE, (int)Keys.Tab, null, false);
            }));
        }

        /// <summary>
        /// A key pressed in the control, as WinForms raises it.
        /// </summary>
        private void Press(string control, Keys keyData)
        {
            Raise(_engine.Form.Controls[control], "OnKeyDown", new KeyEventArgs(keyData));
        }

        /// <summary>
        /// A protected On... method of the control, as WinForms calls it.
        /// </summary>
        private static void Raise(Control control, string method, EventArgs e)
        {
            control.Invoke(new Action(() => control.GetType().GetMethod(method, BindingFlags.NonPublic | BindingFlags.Instance).Invoke(control, new object[] { e })));
        }

        private string Parked()
        {
            return _engine.Form.Invoke(new Func<string>(() => _engine.Form.ActiveControl == null ? null : _engine.Form.ActiveControl.Name)) as string;
        }

        /// <summary>
        /// Tabs through the form until the core parks on the control.
        /// </summary>
        private void ParkOn(string control)
        {
            for (string parked = Parked(); parked != control; )
            {
                PressTab(parked);
                string previous = parked;
                EngineFixture.WaitUntil(() => (parked = Parked()) != previous);
            }
        }

        /// <summary>
        /// An operand as the core passes it: its storage letter and its bytes.
        /// </summary>
        private static ManagedExpVal Operand(char attr, byte[] bytes)
        {
            IntPtr data = Marshal.AllocHGlobal(Math.Max(1, bytes.Length));
            Marshal.Copy(bytes, 0, data, bytes.Length);
            return new ManagedExpVal { attr = (sbyte)attr, len = bytes.Length, data = data };
        }

        private static ManagedExpVal Alpha(string text) { return Operand('A', Encoding.Default.GetBytes(text)); }
        private static ManagedExpVal Number(int value) { return Operand('N', Encoding.ASCII.GetBytes(value.ToString())); }

        /// <summary>
        /// Evaluates the function as the core does and gives its result's text.
        /// </summary>
        private static string Evaluate(int opcode, params ManagedExpVal[] operands)
        {
            ManagedExpVal result = Call(opcode, operands);
            byte[] bytes = new byte[result.len];
            Marshal.Copy(result.data, bytes, 0, result.len);
            return result.attr == 'B' ? (bytes[0] != 0).ToString() : Encoding.Default.GetString(bytes);
        }

        /// <summary>
        /// Evaluates a .NET function as the core does: its result is a key to the value.
        /// </summary>
        private static int EvaluateDotNet(int opcode, params ManagedExpVal[] operands)
        {
            return Marshal.ReadInt32(Call(opcode, operands).data);
        }

        private static object DotNetValue(int key)
        {
            return com.torrimex.rte.dotnet.DNMemberInfoCollection.getInstance().get(key)?.value;
        }

        private static ManagedExpVal DotNet(int key) { return Operand('E', BitConverter.GetBytes(key)); }

        private static ManagedExpVal Call(int opcode, ManagedExpVal[] operands)
        {
            int size = Marshal.SizeOf(typeof(ManagedExpVal));
            IntPtr expVals = Marshal.AllocHGlobal(size * Math.Max(1, operands.Length));
            for (int i = 0; i < operands.Length; i++)
                Marshal.StructureToPtr(operands[i], expVals + i * size, false);
            IntPtr resVal = Marshal.AllocHGlobal(size);
            Marshal.StructureToPtr(new ManagedExpVal { attr = (sbyte)(char)com.torrimex.util.StorageAttribute.NONE, len = 256, data = Marshal.AllocHGlobal(256) }, resVal, false);
            RteExecutorEndpoint.EvaluateOpcode(TaskID, opcode, expVals, operands.Length, ref resVal);
            return (ManagedExpVal)Marshal.PtrToStructure(resVal, typeof(ManagedExpVal));
        }

        [Fact]
        public void StartOpensTheTaskFormWithItsValues()
        {
            Assert.Equal("Quantity", _engine.Text("lblQuantity"));
            Assert.Equal("10", _engine.Text("Price"));
            Assert.Equal((decimal.Parse(_engine.Text("Quantity")) * 10).ToString(), _engine.Text("Total"));
        }

        [Fact]
        public void TypedValueIsComputedIntoTheShownTotal()
        {
            ParkOn("Quantity");
            Type("Quantity", "3");
            PressTab("Quantity");
            EngineFixture.WaitUntil(() => _engine.Text("Total") == "30");

            Type("Price", "abc");
            PressTab("Price");
            EngineFixture.WaitUntil(() => _engine.Text("status") == "Invalid value");
            Assert.Equal("30", _engine.Text("Total"));

            Type("Price", "10");
            PressTab("Price");
            EngineFixture.WaitUntil(() => _engine.Text("status") == "");
        }

        [Fact]
        public void MenuAcceleratorsRunTheirEntries()
        {
            ParkOn("Quantity");
            Press("Quantity", Keys.Control | Keys.N);
            EngineFixture.WaitUntil(() => Parked() == "Price");
            Press("Price", Keys.Control | Keys.P);
            EngineFixture.WaitUntil(() => Parked() == "Quantity");
            // F2's entry raises Enter
            Press("Quantity", Keys.F2);
            EngineFixture.WaitUntil(() => Parked() == "Price");
        }

        [Fact]
        public void ClickParksOnTheControlAndACheckBoxCommitsItsValue()
        {
            ParkOn("Customer");
            Type("Customer", "Bea");
            Raise(_engine.Form.Controls["Price"], "OnMouseDown", new MouseEventArgs(MouseButtons.Left, 1, 3, 3, 0));
            // the core commits the field it leaves and parks where the user clicked
            EngineFixture.WaitUntil(() => Parked() == "Price" && _engine.Text("lblOrderOf") == "Bea");
            Type("Price", "5");
            PressTab("Price");
            decimal quantity = decimal.Parse(_engine.Text("Quantity"));
            EngineFixture.WaitUntil(() => _engine.Text("Total") == (quantity * 5).ToString());

            Control gift = _engine.Form.Controls["chkGift"];
            Raise(gift, "OnClick", EventArgs.Empty);
            EngineFixture.WaitUntil(() => _engine.Text("Total") == (quantity * 5 + 2).ToString());
            Raise(gift, "OnClick", EventArgs.Empty);
            ParkOn("Price");
            Type("Price", "10");
            PressTab("Price");
            EngineFixture.WaitUntil(() => _engine.Text("Total") == (quantity * 10).ToString());
        }

        [Fact]
        public void UserActionsRaiseTheEventsTheRuntimeHandles()
        {
            List<string> raised = new List<string>();
            Events.UndoDelegate undo = c => raised.Add("undo " + c.Name);
            Events.ClearDelegate clear = c => raised.Add("clear " + c.Name);
            Events.WideDelegate wide = c => raised.Add("wide " + c.Name);
            Events.HandleKeyUpMessageDelegate keyUp = (f, key) => raised.Add("key up " + (Keys)key);
            Events.EnableCutCopyDelegate cutCopy = (c, on) => raised.Add("cut and copy " + on);
            Events.EditNodeDelegate edit = (c, line) => raised.Add("edit " + c.Name);
            Events.EditNodeExitDelegate edited = (c, line) => raised.Add("edited " + c.Name);
            Events.MenuWindowSelectionDelegate window = entry => raised.Add("window " + entry.MgForm.Title);
            Events.DotNetDelegate dotNet = (sender, c, name, args) => raised.Add(".NET " + name);
            Events.UndoEvent += undo; Events.ClearEvent += clear; Events.WideEvent += wide; Events.HandleKeyUpMessageEvent += keyUp; Events.EnableCutCopyEvent += cutCopy;
            Events.EditNodeEvent += edit; Events.EditNodeExitEvent += edited; Events.MenuWindowSelectionEvent += window; Events.DotNetEvent += dotNet;
            try
            {
                Press("Customer", Keys.Control | Keys.Z);
                Press("Customer", Keys.Clear);
                Control customer = _engine.Form.Controls["Customer"];
                Raise(customer, "OnDoubleClick", EventArgs.Empty);
                // the stand-in opens the wide of the parked text box
                Form wideEditor = EngineFixture.WaitFor(() => (Form)_engine.Form.Invoke(new Func<Form>(() => Application.OpenForms.Cast<Form>().FirstOrDefault(f => f.Modal && f.Controls.OfType<TextBox>().Any()))));
                wideEditor.Invoke(new Action(wideEditor.Close));
                Raise(_engine.Form, "OnKeyUp", new KeyEventArgs(Keys.ControlKey));
                Type("Customer", "abc");
                customer.Invoke(new Action(() => ((TextBox)customer).SelectAll()));
                Raise(customer, "OnMouseUp", new MouseEventArgs(MouseButtons.Left, 1, 3, 3, 0));

                TreeView tree = (TreeView)_engine.Form.Controls["trCategory"];
                RteExecutorEndpoint.ShowTreeTempEditor(TaskID);
                EngineFixture.WaitUntil(() => (bool)tree.Invoke(new Func<bool>(() => tree.SelectedNode.IsEditing)));
                tree.Invoke(new Action(() => tree.SelectedNode.EndEdit(false)));

                // the window list at the end of the menu bar's pull-down
                MenuItem pulldown = _engine.Form.Menu.MenuItems[0];
                _engine.Form.Invoke(new Action(() =>
                {
                    typeof(MenuItem).GetMethod("OnPopup", BindingFlags.NonPublic | BindingFlags.Instance).Invoke(pulldown, new object[] { EventArgs.Empty });
                    pulldown.MenuItems.Cast<MenuItem>().Last().PerformClick();
                }));

                // a .NET object whose events the core asks for
                int key = com.torrimex.unipaas.dotnet.DNManager.getInstance().CreateDNObjectsCollectionEntry(0, "", "Disposed");
                System.ComponentModel.Component component = new System.ComponentModel.Component();
                com.torrimex.unipaas.dotnet.DNManager.getInstance().UpdateDNObject(key, component);
                component.Dispose();
            }
            finally
            {
                Events.UndoEvent -= undo; Events.ClearEvent -= clear; Events.WideEvent -= wide; Events.HandleKeyUpMessageEvent -= keyUp; Events.EnableCutCopyEvent -= cutCopy;
                Events.EditNodeEvent -= edit; Events.EditNodeExitEvent -= edited; Events.MenuWindowSelectionEvent -= window; Events.DotNetEvent -= dotNet;
            }
            Assert.Equal("undo Customer,clear Customer,wide Customer,key up ControlKey,cut and copy True,edit trCategory,edited trCategory,window Order,.NET Disposed", string.Join(",", raised));
        }

        [Fact]
        public void MenuQueriesAnswerFromTheMenusReloaded()
        {
            Assert.Equal(4, RteExecutorEndpoint.EvalGetMenuIdx(1, 0, "close", false));
            Assert.True(RteExecutorEndpoint.EvalMenuCheckByName(TaskID, "Commit", true));
            Assert.False(RteExecutorEndpoint.EvalMenuCheckByName(TaskID, "NoSuchEntry", true));

            string menus = Encoding.Unicode.GetString(RTEmanager.GetMainProgram(1, 0).getMenusContent());
            RteExecutorEndpoint.ReloadMenus(1, 0, "<menu name=\"Other\"><entry type=\"INTERNALEVENT\" name=\"Save\" event=\"3\"/></menu>");
            Assert.Equal(1, RteExecutorEndpoint.EvalGetMenuIdx(1, 0, "Save", false));
            Assert.Equal(0, RteExecutorEndpoint.EvalGetMenuIdx(1, 0, "Close", false));
            RteExecutorEndpoint.ReloadMenus(1, 0, menus);
            Assert.Equal(4, RteExecutorEndpoint.EvalGetMenuIdx(1, 0, "Close", false));
        }

        [Fact]
        public void DisabledMenuEntryLeavesItsKeyToTheTask()
        {
            ParkOn("Quantity");
            Assert.True(RteExecutorEndpoint.EvalMenuEnableByName(TaskID, "NextField", false));
            Press("Quantity", Keys.Control | Keys.N);
            System.Threading.Thread.Sleep(300);
            Assert.Equal("Quantity", Parked());
            Assert.True(RteExecutorEndpoint.EvalMenuEnableByName(TaskID, "NextField", true));
            Press("Quantity", Keys.Control | Keys.N);
            EngineFixture.WaitUntil(() => Parked() == "Price");
        }

        [Fact]
        public void MenuBarEntryRunsItsActionWhenClicked()
        {
            ParkOn("Quantity");
            _engine.Form.Invoke(new Action(() => _engine.Form.Menu.MenuItems[0].MenuItems.Cast<MenuItem>().First(item => item.Text == "Next field").PerformClick()));
            EngineFixture.WaitUntil(() => Parked() == "Price");
            Assert.Equal("NextField", RteExecutorEndpoint.EvalGetMenuPath(1, 0, TaskID));
        }

        [Fact]
        public void MenusAreAddedAtAPathRemovedFromItAndReset()
        {
            Func<int> treeNextIdx = () => RteExecutorEndpoint.EvalGetMenuIdx(1, 0, "TreeNext", false);
            Assert.True(RteExecutorEndpoint.EvalMenuAdd(1, 0, TaskID, 2, "NextField"));
            Assert.Equal(2, treeNextIdx());
            Assert.False(RteExecutorEndpoint.EvalMenuAdd(1, 0, TaskID, 3, ""));
            Assert.False(RteExecutorEndpoint.EvalMenuRemove(1, 0, TaskID, 2, ""));
            Assert.True(RteExecutorEndpoint.EvalMenuRemove(1, 0, TaskID, 2, "NextField"));
            Assert.Equal(0, treeNextIdx());

            Assert.True(RteExecutorEndpoint.EvalMenuAdd(1, 0, TaskID, 2, ""));
            Assert.Equal(5, treeNextIdx());
            Assert.True(RteExecutorEndpoint.EvalMenuReset(1, 0, TaskID));
            Assert.Equal(0, treeNextIdx());
        }

        [Fact]
        public void RightClickShowsTheContextMenuTheControlNames()
        {
            ParkOn("Quantity");
            TreeView tree = (TreeView)_engine.Form.Controls["trCategory"];
            Raise(tree, "OnMouseUp", new MouseEventArgs(MouseButtons.Right, 1, 5, 5, 0));
            ContextMenuStrip menu = EngineFixture.WaitFor(() => (ContextMenuStrip)tree.Invoke(new Func<ContextMenuStrip>(() => tree.ContextMenuStrip)));
            Assert.Equal("Next field,Previous field", string.Join(",", menu.Items.Cast<ToolStripItem>().Select(item => item.Text)));
            tree.Invoke(new Action(() => menu.Items[0].PerformClick()));
            EngineFixture.WaitUntil(() => Parked() == "Price");
            tree.Invoke(new Action(menu.Close));

            // a text box that names none keeps its own menu
            Assert.Null(_engine.Form.Invoke(new Func<object>(() => _engine.Form.Controls["Customer"].ContextMenu)));
        }

        [Fact]
        public void MnemonicClicksTheButtonItsKeyMarks()
        {
            ParkOn("Quantity");
            Press("Quantity", Keys.Alt | Keys.N);
            EngineFixture.WaitUntil(() => Parked() == "Price");
        }

        // One text field and a table whose column shows it through an editor.
        private const string ItemField = "<fldh name=\"Item\" attr=\"A\" size=\"10\"/>";
        private const string ItemTable = "<control type=\"A\" name=\"tbl\" width=\"180\" height=\"80\"/>"
            + "<control type=\"O\" name=\"col\" text=\"Item\" parent=\"0\" width=\"150\"/><control type=\"E\" name=\"item\" field=\"0\" parent=\"1\"/>";

        /// <summary>
        /// Opens a task's form as the core does, with the task's fields and the form's controls.
        /// </summary>
        private static Form OpenForm(int taskID, int parentTaskID, string title, WindowType type, string fields = "", string controls = "")
        {
            RteExecutorEndpoint.OpenTask(1, string.Format("<xml><task id=\"{0}\" ctl_idx=\"0\" main_prg=\"N\">{3}<form name=\"{1}\" title=\"{1}\" width=\"200\" "
                + "height=\"160\" window_type=\"{2}\">{4}</form></task></xml>", taskID, title, (int)type, fields, controls), parentTaskID, 0);
            RteExecutorEndpoint.OpenForm(taskID, 0, 0);
            return EngineFixture.WaitFor(() => ((MgFormBase)RTEmanager.TasksManager.GetTaskByID(taskID).getForm()).MapObject as Form is Form form && form.IsHandleCreated ? form : null);
        }

        [Fact]
        public void FormsOpenAsTheirWindowTypeAndAreListedWhileOpen()
        {
            int listed = RteExecutorEndpoint.GetWindowListCount();
            Form frame = OpenForm(60, 0, "Frame", WindowType.MDI), child = OpenForm(61, 60, "Child", WindowType.MDIChild);
            Form dialog = OpenForm(62, 61, "Dialog", WindowType.MODAL);
            Assert.True((bool)frame.Invoke(new Func<bool>(() => frame.IsMdiContainer && child.MdiParent == frame)));
            Assert.Equal(1, Commands.GetMDIChildCount());
            // a form's title, as its text property sends it, is its window's
            Commands.addAsync(CommandType.SET_FORM_TITLE, child.Tag, 0, "Renamed", 0);
            Commands.beginInvoke();
            EngineFixture.WaitUntil(() => (string)child.Invoke(new Func<string>(() => child.Text)) == "Renamed");
            EngineFixture.WaitUntil(() => (bool)frame.Invoke(new Func<bool>(() => dialog.Modal && dialog.Visible)));
            // the MDI frame and the modal form are not in the window list
            Assert.Equal(listed + 1, RteExecutorEndpoint.GetWindowListCount());

            foreach (int taskID in new[] { 62, 61, 60 })
                CloseForm(taskID);
            EngineFixture.WaitUntil(() => dialog.IsDisposed && frame.IsDisposed);
            Assert.Equal(listed, RteExecutorEndpoint.GetWindowListCount());
        }

        [Fact]
        public void DesignerGivesTheControlsThePlacesTheUserChose()
        {
            Assert.True(RteExecutorEndpoint.OpenFormDesigner(TaskID, false));
            Form designer = EngineFixture.WaitFor(() => (Form)_engine.Form.Invoke(new Func<Form>(() => _engine.Form.OwnedForms.FirstOrDefault())));
            Control price = _engine.Form.Controls["Price"];
            _engine.Form.Invoke(new Action(() =>
            {
                designer.Controls.Find("Price", true).Single().Left = 250;
                designer.Close();
                Assert.Equal(250, price.Left);
                Assert.Equal(250, ((MgFormBase)_engine.Form.Tag).DesignerInfoDictionary[(MgControlBase)price.Tag]["Left"]);
                price.Left = 110;
            }));
        }

        [Fact]
        public void StatusBarShowsTheTextInThePaneAsked()
        {
            RteExecutorEndpoint.UpdateStatusBar(1, TaskID, 2, "pane two", true, false);
            EngineFixture.WaitUntil(() => (string)_engine.Form.Invoke(new Func<string>(() => _engine.Form.Controls["status"].Controls["status2"]?.Text)) == "pane two");
        }

        [Fact]
        public void GuiWindowIsCreatedInItsParentAndDestroyed()
        {
            IntPtr parent = (IntPtr)_engine.Form.Invoke(new Func<IntPtr>(() => _engine.Form.Handle));
            IntPtr window = RteExecutorEndpoint.CreateGuiWindow(0, "STATIC", "Note", 0, 5, 6, 70, 20, parent, IntPtr.Zero, IntPtr.Zero, IntPtr.Zero);
            Control note = (Control)_engine.Form.Invoke(new Func<Control>(() => Control.FromHandle(window)));
            Assert.Equal("Note", note.Text);
            Assert.Same(_engine.Form, note.Parent);
            RteExecutorEndpoint.DestroyGuiWindow(window);
            Assert.True(note.IsDisposed);
        }

        [Fact]
        public void TreeShowsTheNodesTheCoreAddsAndTellsItTheSelectedOne()
        {
            TreeView tree = (TreeView)_engine.Form.Controls["trCategory"];
            Func<string> drawn = () => (string)tree.Invoke(new Func<string>(() => string.Join(" ", tree.Nodes.Cast<TreeNode>()
                .Select(node => node.Text + "(" + string.Join(",", node.Nodes.Cast<TreeNode>().Select(child => child.Text)) + ")"))));
            EngineFixture.WaitUntil(() => drawn() == "Office(Pens,Paper) Print(Ink)");

            Func<TreeNode, int> id = node => int.Parse(node.Name);
            TreeNode office = tree.Nodes[0], paper = office.Nodes[1];
            Assert.Equal(id(office.Nodes[0]), RteExecutorEndpoint.GetTreeNodeFirstChild(TaskID, id(office)));
            Assert.Equal(id(paper), RteExecutorEndpoint.GetTreeNodeNextSibling(TaskID, id(office.Nodes[0])));
            Assert.Equal(id(tree.Nodes[1]), RteExecutorEndpoint.GetTreeNodeNextSibling(TaskID, id(office)));

            // the user selects Paper: the runtime makes it the current node
            tree.Invoke(new Action(() => tree.SelectedNode = paper));
            EngineFixture.WaitUntil(() => RteExecutorEndpoint.GetSelectedTreeNode(TaskID) == id(paper));
        }

        [Fact]
        public void RightClickAndClipboardKeysReachTheRuntime()
        {
            GuiMgControl menuFor = null, cut = null, pasted = null;
            Events.OnOpenContextMenuDelegate onMenu = (ctrl, form, left, top, line) => menuFor = ctrl;
            Events.CutDelegate onCut = ctrl => cut = ctrl;
            Events.PasteDelegate onPaste = ctrl => pasted = ctrl;
            Events.OnOpenContextMenuEvent += onMenu;
            Events.CutEvent += onCut;
            Events.PasteEvent += onPaste;
            try
            {
                Raise(_engine.Form.Controls["Price"], "OnMouseUp", new MouseEventArgs(MouseButtons.Right, 1, 5, 5, 0));
                Press("Customer", Keys.Control | Keys.X);
                Press("Quantity", Keys.Shift | Keys.Insert);
            }
            finally
            {
                Events.OnOpenContextMenuEvent -= onMenu;
                Events.CutEvent -= onCut;
                Events.PasteEvent -= onPaste;
            }
            Assert.Equal("Price", menuFor.Name);
            Assert.Equal("Customer", cut.Name);
            Assert.Equal("Quantity", pasted.Name);
        }

        [Fact]
        public void PropertyExpressionShowsTheFieldItIsComputedBy()
        {
            ParkOn("Customer");
            Type("Customer", "Acme");
            PressTab("Customer");
            EngineFixture.WaitUntil(() => _engine.Text("lblOrderOf") == "Acme");
        }

        [Fact]
        public void EnterPressesTheDefaultButtonButNotOnAButton()
        {
            ParkOn("Quantity");
            Func<string> acceptButton = () => (string)_engine.Form.Invoke(new Func<string>(() => ((Control)_engine.Form.AcceptButton)?.Name));
            EngineFixture.WaitUntil(() => acceptButton() == "btnNext");
            _engine.Form.Invoke(new Action(() => _engine.Form.AcceptButton.PerformClick()));
            EngineFixture.WaitUntil(() => Parked() == "Price");

            RteExecutorEndpoint.SetFocus(TaskID, 9, 0, 0, true);
            EngineFixture.WaitUntil(() => acceptButton() == null);
        }

        [Fact]
        public void StatusBarKeepsItsScreenLocaterPane()
        {
            MgFormBase form = (MgFormBase)_engine.Form.Tag;
            Assert.Equal(MgControlType.CTRL_TYPE_STATUSBAR_SCREEN_LOCATER, form.GetStatusBar(true).getPane(6).Type);
        }

        [Fact]
        public void FormKeepsTheSizeTheUserGaveIt()
        {
            MgFormBase form = (MgFormBase)_engine.Form.Tag;
            _engine.Form.Invoke(new Action(() => _engine.Form.ClientSize = new Size(333, 222)));
            form.SaveUserState();
            Assert.Equal("333,222", FormUserState.GetInstance().Get("Order"));
        }

        [Fact]
        public void CoreEvaluatesEditGetOnTheGuiSide()
        {
            // the core asks for the text typed in the control it parked on
            string parked = null;
            EngineFixture.WaitUntil(() => (parked = Parked()) != null);
            Type(parked, "12");
            Assert.Equal("12", Evaluate(OpCode.OP_EDITGET));
        }

        [Fact]
        public void ClipboardFunctionsUseTheSystemClipboard()
        {
            Assert.True(RteExecutorEndpoint.EvalClipWrite(TaskID, "from the core"));
            Assert.Equal("from the core", _engine.Form.Invoke(new Func<string>(Clipboard.GetText)));
            _engine.Form.Invoke(new Action(() => Clipboard.SetText("from elsewhere")));
            Assert.Equal("from elsewhere", RteExecutorEndpoint.EvalClipRead());
        }

        [Fact]
        public void ColorSetAndFontSetChangeTheirTablesEntries()
        {
            Assert.Equal("True", Evaluate(OpCode.OP_COLOR_SET, Number(40), Number(255), Number(0)));
            Assert.Equal("255,0", Manager.GetColorsTable().getEntry(40));
            Assert.Equal("False", Evaluate(OpCode.OP_COLOR_SET, Number(0), Number(255), Number(0)));

            ManagedExpVal yes = Operand('B', new byte[] { 1 }), no = Operand('B', new byte[] { 0 });
            Assert.Equal("True", Evaluate(OpCode.OP_FONT_SET, Number(12), Alpha("Arial   "), Number(9), Number(0), Number(0), yes, no, no, no));
            Assert.Equal("Arial,9,0,0,1,0,0,0", Manager.GetFontsTable().getEntry(12));
        }

        [Fact]
        public void DraggedDataIsReadWhereItIsDropped()
        {
            // the core sets the data of a drag from Customer, and an expression adds a user format
            Type("Customer", "Smith");
            MgControlBase customer = (MgControlBase)_engine.Form.Invoke(new Func<object>(() => _engine.Form.Controls["Customer"].Tag));
            RteExecutorEndpoint.DragSetData(TaskID, customer.getDitIdx() + 1, 0);
            Assert.Equal("True", Evaluate(OpCode.OP_DRAG_SET_DATA, Alpha("C-17"), Number(0), Alpha("CustomerId")));

            // dropped on Price: the drop functions read its formats, data and point, and the core
            // handles the drop, which puts the dropped text in the control
            Type("Price", "");
            _engine.Form.Invoke(new Action(() =>
            {
                Control price = _engine.Form.Controls["Price"];
                Point screen = price.PointToScreen(new Point(5, 7));
                typeof(Control).GetMethod("OnDragDrop", System.Reflection.BindingFlags.NonPublic | System.Reflection.BindingFlags.Instance)
                    .Invoke(price, new object[] { new DragEventArgs(Manager.DragData, 0, screen.X, screen.Y, DragDropEffects.Copy, DragDropEffects.Copy) });
            }));
            Assert.Equal("Smith", Evaluate(OpCode.OP_DROP_GET_DATA, Number(1)));
            Assert.Equal("C-17", Evaluate(OpCode.OP_DROP_GET_DATA, Number(0), Alpha("CustomerId")));
            Assert.Equal("False", Evaluate(OpCode.OP_DROP_FORMAT, Number(3)));
            Assert.Equal("5", Evaluate(OpCode.OP_DROP_MOUSE_X));
            Assert.Equal("7", Evaluate(OpCode.OP_DROP_MOUSE_Y));
            EngineFixture.WaitUntil(() => _engine.Text("Price") == "Smith");
            Type("Price", "10");
        }

        private static void CloseForm(int taskID)
        {
            RteExecutorEndpoint.CloseForm(taskID);
            RteExecutorEndpoint.CloseTask(taskID, false, 0, false, false);
            RteExecutorEndpoint.SetFocus(TaskID, 0, 0, -1, true);
        }

        [Fact]
        public void TableTellsItsRowsInPageScrollsAndMarksItsRows()
        {
            Form form = OpenForm(70, 0, "Lines", WindowType.MDIChild, ItemField, ItemTable);
            TableView table = (TableView)form.Invoke(new Func<Control>(() => form.Controls["tbl"]));
            form.Invoke(new Action(() => table.Height = 2 + table.TitleHeight + 6 * table.RowHeight));
            EngineFixture.WaitUntil(() => RteExecutorEndpoint.GetNumberOfRowsInTable(70) == 6);

            // ten rows: the current one is scrolled into sight, the thumb scrolls them
            RteExecutorEndpoint.SetMaxVScrollValue(70, 10);
            RteExecutorEndpoint.SelectRow(70, 8);
            RteExecutorEndpoint.SetMultiMarkState(70, 2, true);
            RteExecutorEndpoint.SendChar(70, 3, 1, 'x');
            RteExecutorEndpoint.InvokeGuiCommangs();
            EngineFixture.WaitUntil(() => (bool)form.Invoke(new Func<bool>(() => table.CurrentRow == 8 && table.TopRow == 3)));
            Assert.True((bool)form.Invoke(new Func<bool>(() => table.MarkedRows.Single() == table.Rows[2] && table.GetText(1, 0) == "x")));
            RteExecutorEndpoint.SetVScrollThumbPos(70, 1);
            RteExecutorEndpoint.SetColumnSortMark(70, 3, 2);
            RteExecutorEndpoint.InvokeGuiCommangs();
            EngineFixture.WaitUntil(() => (bool)form.Invoke(new Func<bool>(() => table.TopRow == 1 && table.SortMarks.Values.Single() == 2)));

            // the user's scrolling reaches the runtime, counted from the top row (Mono's arrows
            // give -1 as the old value)
            int scrolled = 0, clickedLine = -1;
            GuiMgControl clicked = null;
            Events.ScrollTableDelegate onScroll = (ctrl, line, rows, page, whole, wheel, ctxMenu) => { scrolled = rows; return true; };
            Events.FocusDelegate onClick = (ctrl, line, produceClick, multiMark) => { if (produceClick) { clicked = ctrl; clickedLine = line; } };
            Events.ScrollTableEvent += onScroll;
            Events.FocusEvent += onClick;
            ScrollBar bar = (ScrollBar)typeof(com.torrimex.controls.TableControl).GetField("vScrollBar", BindingFlags.NonPublic | BindingFlags.Instance).GetValue(table);
            Raise(bar, "OnScroll", new ScrollEventArgs(ScrollEventType.LargeIncrement, 1, 4));
            Assert.Equal(3, scrolled);
            Assert.Equal(4, table.TopRow);
            Raise(bar, "OnScroll", new ScrollEventArgs(ScrollEventType.SmallDecrement, -1, 3));
            Assert.Equal(-1, scrolled);

            // a click on the second row drawn chooses the column's control at that row's line
            Raise(table, "OnMouseDown", new MouseEventArgs(MouseButtons.Left, 1, 20, table.GetHeaderRectangle().Bottom + table.RowHeight + 2, 0));
            Events.ScrollTableEvent -= onScroll;
            Events.FocusEvent -= onClick;
            Assert.Equal("item", clicked.Name);
            Assert.Equal(4, clickedLine);

            // a cell's text is read at the control's line
            ((MgFormBase)form.Tag).DisplayLine = 1;
            Assert.Equal("x", Commands.GetText(((MgFormBase)form.Tag).getCtrl("item")));

            // the table is in multimark while rows are marked; cleared, it keeps only the empty
            // rows of a page, none hidden or marked
            Assert.True(Commands.IsTableInMultimark(((MgFormBase)form.Tag).getTableCtrl()));
            form.Invoke(new Action(() => table.SetRowVisible(7, false)));
            ((com.torrimex.rte.gui.MgForm)form.Tag).InsertRows(0, 10, false);
            RteExecutorEndpoint.ClearTable(70);
            RteExecutorEndpoint.InvokeGuiCommangs();
            EngineFixture.WaitUntil(() => (bool)form.Invoke(new Func<bool>(() => table.Rows.Count == 6 && table.Rows.All(row => row.All(text => text == ""))
                && table.HiddenRows.Count == 0 && table.MarkedRows.Count == 0)));
            CloseForm(70);
        }

        [Fact]
        public void ScrollingDownByRowsKeepsTheTablesRowCount()
        {
            Form form = OpenForm(75, 0, "Scrolled", WindowType.MDIChild, ItemField, ItemTable);
            var mgForm = (com.torrimex.rte.gui.MgForm)form.Tag;
            try
            {
                mgForm.InsertRows(0, 6, false);
                int rows = mgForm.Rows.Count;
                RteExecutorEndpoint.ScrollTable(75, 0, 2, false, false);
                Assert.Equal(rows, mgForm.Rows.Count);
            }
            finally
            {
                CloseForm(75);
            }
        }

        [Fact]
        public void RowsInsertedPastTheEndFillTheGapBefore()
        {
            Form form = OpenForm(76, 0, "Appended", WindowType.MDIChild, ItemField, ItemTable);
            var mgForm = (com.torrimex.rte.gui.MgForm)form.Tag;
            try
            {
                int end = mgForm.Rows.Count;
                mgForm.InsertRows(end + 2, 1, false);
                Assert.Equal(end + 3, mgForm.Rows.Count);
            }
            finally
            {
                CloseForm(76);
            }
        }

        [Fact]
        public void ColumnsEditorIsReadAtItsLineAndLeavesItsTextInTheCell()
        {
            Form form = OpenForm(74, 0, "Stock", WindowType.MDIChild, ItemField, ItemTable);
            TableView table = (TableView)form.Invoke(new Func<Control>(() => form.Controls["tbl"]));
            MgFormBase mgForm = (MgFormBase)form.Tag;
            MgControlBase item = mgForm.getCtrl("item");
            TableView.Cell cell = (TableView.Cell)item.MapObject;
            form.Invoke(new Action(() => table.SetText(0, 0, "a")));

            // parked on the second line, the editor holds that cell's text (the field's value the
            // park shows there) and is read there only
            RteExecutorEndpoint.SelectRow(74, 1);
            RteExecutorEndpoint.SetFocus(74, 3, 1, 0, true);
            RteExecutorEndpoint.InvokeGuiCommangs();
            EngineFixture.WaitUntil(() => (bool)form.Invoke(new Func<bool>(() => cell.Line == 1 && cell.Editor.Visible && cell.Editor.Text == table.GetText(1, 0))));
            // a character the core sends to that line goes into the editor
            form.Invoke(new Action(() => { cell.Editor.Text = "b"; ((TextBox)cell.Editor).SelectionStart = 1; }));
            RteExecutorEndpoint.SendChar(74, 3, 1, 'c');
            Assert.Equal("bc", Commands.GetText(item));
            mgForm.DisplayLine = 0;
            Assert.Equal("a", Commands.GetText(item));

            // left, it puts its text back in the cell and is hidden
            Raise(cell.Editor, "OnLeave", EventArgs.Empty);
            Assert.True((bool)form.Invoke(new Func<bool>(() => cell.Line == -1 && !cell.Editor.Visible && table.GetText(1, 0) == "bc")));
            CloseForm(74);
        }

        [Fact]
        public void ChoiceControlsShowAndAnswerTheirDataControlsValues()
        {
            Form form = OpenForm(71, 0, "Colours", WindowType.MDIChild, "<fldh name=\"Colour\" attr=\"A\" size=\"1\"/>",
                "<control type=\"M\" name=\"cmb\" field=\"0\" width=\"90\" height=\"20\"/><control type=\"I\" name=\"lst\" y=\"30\" width=\"90\" height=\"60\"/>");
            RteExecutorEndpoint.PushDcValues(71, 1, 'A', 0, "Red,Green,Blue", "R,G,B", "000");
            RteExecutorEndpoint.SetDCValIdOnControl(71, 1, 1, false);
            RteExecutorEndpoint.SetDCValIdOnControl(71, 2, 1, false);
            RteExecutorEndpoint.SetSuggestedValueOfChoiceCtrl(71, 1, "G");
            RteExecutorEndpoint.SetSuggestedValueOfChoiceCtrl(71, 2, "B");
            Assert.Equal(3, RteExecutorEndpoint.GetChoiceCount(71, 1));
            Assert.Equal("1", RteExecutorEndpoint.GetCurrentChoiceIndex(71, 1));
            Assert.Equal("2", RteExecutorEndpoint.GetSelectedIndices(71, 2));
            Assert.Equal("Green", form.Invoke(new Func<string>(() => form.Controls["cmb"].Text)));
            Assert.Equal("B", RteExecutorEndpoint.GetLinkValueFromLayer(71, 1, "2"));

            // a choice is modified when its link value is not the control's value; it drags its text
            MgControlBase cmb = ((MgFormBase)form.Tag).getCtrl("cmb");
            cmb.SetAndRefreshDisplayValue("G", false, false);
            Assert.False(RteExecutorEndpoint.WasControlModifiedByUser(71, 1));
            Manager.DragSetData(cmb, 0);
            Assert.Equal("Green", Manager.DragData.GetData(DataFormats.Text));
            form.Invoke(new Action(() => ((ComboBox)form.Controls["cmb"]).SelectedIndex = 0));
            Assert.True(RteExecutorEndpoint.WasControlModifiedByUser(71, 1));

            ComboBox combo = (ComboBox)form.Invoke(new Func<Control>(() => form.Controls["cmb"]));
            RteExecutorEndpoint.EnterControlModifyHandler(71, 1);
            EngineFixture.WaitUntil(() => (bool)form.Invoke(new Func<bool>(() => combo.AutoCompleteMode == AutoCompleteMode.SuggestAppend)));
            RteExecutorEndpoint.LeaveControlModifyHandler(71, 1);
            RteExecutorEndpoint.ProcessComboDroppingDown(71, 1, -1);
            EngineFixture.WaitUntil(() => Commands.IsComboBoxInDroppedDownState(combo.Tag as GuiMgControl, 0) && combo.AutoCompleteMode == AutoCompleteMode.None);
            form.Invoke(new Action(() => combo.DroppedDown = false));
            CloseForm(71);
        }

        [Fact]
        public void DesignerOpensATableAndTheControlsKeepTheirNewPlaces()
        {
            Form form = OpenForm(73, 0, "Designed", WindowType.MDIChild, "", "<control type=\"A\" name=\"tbl\" width=\"120\" height=\"60\"/>"
                + "<control type=\"L\" width=\"50\" height=\"20\"/><control type=\"L\" width=\"50\" height=\"20\"/>");
            Assert.True(RteExecutorEndpoint.OpenFormDesigner(73, false));
            Form designer = EngineFixture.WaitFor(() => (Form)form.Invoke(new Func<Form>(() => form.OwnedForms.FirstOrDefault())));
            form.Invoke(new Action(() =>
            {
                designer.Controls.Find("tbl", true).Single().Left = 40;
                designer.Close();
            }));
            MgControlBase tbl = ((MgFormBase)form.Tag).getCtrl("tbl");
            Assert.Equal(40, tbl.X);
            Assert.Equal(40, form.Invoke(new Func<int>(() => form.Controls["tbl"].Left)));
            CloseForm(73);
        }

        [Fact]
        public void WinBoxOfABlankSideAndAnErasedClickAnswerNothing()
        {
            // WinBox with a blank side, the last click in the control erased
            Assert.Equal("0", Evaluate(OpCode.OP_WIN_BOX, Alpha("Order"), Alpha(" ")));
            Raise(_engine.Form.Controls["Price"], "OnMouseDown", new MouseEventArgs(MouseButtons.Right, 1, 5, 7, 0));
            RteExecutorEndpoint.EraseLastControlInfo(1);
            Assert.Equal("0", Evaluate(192));
        }

        [Fact]
        public void DataViewControlHoldsTheFieldsValuesInItsRows()
        {
            Form form = OpenForm(72, 0, "View", WindowType.MDIChild, "<fldh name=\"Customer\" attr=\"A\" size=\"30\"/>",
                "<control type=\"L\" name=\"dv\" width=\"150\" height=\"80\"><prop id=\"72\" val=\"1\"/></control>");
            RteExecutorEndpoint.InitiateLoadingDataTable(72);
            Assert.Equal(0, RteExecutorEndpoint.InsertRowInDataViewControl(72));
            RteExecutorEndpoint.ComputeAndRefreshDataViewColumnValue(72, 1);
            RteExecutorEndpoint.TerminateLoadingDataTable(72);

            string value;
            bool isNull;
            com.torrimex.rte.core.RuntimeCore.Instance.GetFieldValue(1, 72, 1, out value, out isNull);
            Assert.Equal(value, ((MgFormBase)form.Tag).DVControlManager.DVDataTableObj.DataTable.Rows[0]["Customer"]);

            // the grid shows the table; a value the user changes goes to the runtime
            DataGridView grid = (DataGridView)form.Invoke(new Func<Control>(() => form.Controls["dv"]));
            int changedColumn = -1;
            Events.DVControlColumnValueChangedDelegate onChange = (table, column, dnKey) => changedColumn = column;
            Events.DVControlColumnValueChangedEvent += onChange;
            form.Invoke(new Action(() => grid[0, 0].Value = "Zed"));
            Events.DVControlColumnValueChangedEvent -= onChange;
            Assert.Equal(0, changedColumn);
            CloseForm(72);
        }

        [Fact]
        public void GuiFunctionsAnswerFromTheFormsControlsAndTextBoxesTheyName()
        {
            ParkOn("Customer");
            Type("Customer", "abcde");
            Assert.Equal("True", Evaluate(OpCode.OP_TEXT_MARKED, Number(2), Number(3)));
            Assert.Equal("bcd", Evaluate(OpCode.OP_TEXT_MARKED_GET));
            Assert.Equal("True", Evaluate(OpCode.OP_TEXT_MARKED_SET, Alpha("X")));
            Assert.Equal("aXe", _engine.Text("Customer"));
            Assert.Equal("3", Evaluate(OpCode.OP_CARET_POS_GET));
            Assert.Equal("aXe", Evaluate(OpCode.OP_ZIME_READ));

            Func<Control, string> handle = c => ((int)_engine.Form.Invoke(new Func<int>(() => c.Handle.ToInt32()))).ToString();
            Assert.Equal(handle(_engine.Form), Evaluate(OpCode.OP_FORMHANDLE, Alpha("Order")));
            Assert.Equal(handle(_engine.Form.Controls["Price"]), Evaluate(OpCode.OP_GET_CTRLHANDLE, Alpha("Price")));
            Assert.Equal(_engine.Form.Width.ToString(), Evaluate(OpCode.OP_WIN_BOX, Alpha("Order"), Alpha("W")));
            Assert.Equal("True", Evaluate(OpCode.OP_SET_WINDOW_FOCUS, Alpha("Order")));
            Assert.Equal("False", Evaluate(OpCode.OP_SET_WINDOW_FOCUS, Alpha("Nowhere")));
            Assert.Equal("True", Evaluate(OpCode.OP_SET_CRSR, Number(2)));
            Assert.Equal(Cursors.WaitCursor, _engine.Form.Invoke(new Func<Cursor>(() => _engine.Form.Cursor)));
            Evaluate(OpCode.OP_SET_CRSR, Number(1));
            Assert.Equal("True", Evaluate(195));
            Assert.Equal("False", Evaluate(OpCode.OP_IMAGE, Alpha("/no/such/image.png")));

            // the last click, in the form and in the control
            Raise(_engine.Form.Controls["Price"], "OnMouseDown", new MouseEventArgs(MouseButtons.Left, 1, 5, 7, 0));
            Assert.Equal((_engine.Form.Controls["Price"].Left + 5).ToString(), Evaluate(189));
            Assert.Equal("7", Evaluate(192));

            // the size kept for the form, the places the designer kept for a control
            ((MgFormBase)_engine.Form.Tag).SaveUserState();
            Assert.Equal("True", Evaluate(OpCode.OP_FORM_STATE_CLEAR, Alpha("Order")));
            Assert.Equal("False", Evaluate(OpCode.OP_FORM_STATE_CLEAR, Alpha("Order")));
            RteExecutorEndpoint.OpenFormDesigner(TaskID, false);
            Form designer = EngineFixture.WaitFor(() => (Form)_engine.Form.Invoke(new Func<Form>(() => _engine.Form.OwnedForms.FirstOrDefault())));
            _engine.Form.Invoke(new Action(designer.Close));
            Assert.Equal("True", Evaluate(OpCode.OP_CTRLS_RETAIN_CLEAR, Alpha("Order"), Alpha("Price")));
            Assert.Equal("False", Evaluate(OpCode.OP_CTRLS_RETAIN_CLEAR, Alpha("Order"), Alpha("Price")));
        }

        [Fact]
        public void TreeNodeIsEditedInPlaceAndKeysOverwriteWhenInsertIsOff()
        {
            TreeView tree = (TreeView)_engine.Form.Controls["trCategory"];
            RteExecutorEndpoint.ShowTreeTempEditor(TaskID);
            EngineFixture.WaitUntil(() => (bool)tree.Invoke(new Func<bool>(() => tree.LabelEdit && tree.SelectedNode.IsEditing)));
            tree.Invoke(new Action(() => tree.SelectedNode.EndEdit(true)));

            ParkOn("Customer");
            Type("Customer", "abc");
            RteExecutorEndpoint.ToggleInsertMode();
            TextBox customer = (TextBox)_engine.Form.Controls["Customer"];
            _engine.Form.Invoke(new Action(() => customer.Select(1, 0)));
            Raise(customer, "OnKeyPress", new KeyPressEventArgs('z'));
            RteExecutorEndpoint.ToggleInsertMode();
            Assert.Equal(1, _engine.Form.Invoke(new Func<int>(() => customer.SelectionLength)));
        }

        [Fact]
        public void DotNetFunctionsReachTheLoadedAssemblies()
        {
            int builder = EvaluateDotNet(OpCode.OP_DNCTOR, Number(0), Alpha("System.Text.StringBuilder"), Alpha("ab"));
            EvaluateDotNet(OpCode.OP_DNMETHOD, DotNet(builder), Alpha("Append"), Alpha("cd"));
            Assert.Equal("abcd", DotNetValue(builder).ToString());
            Assert.Equal(4, DotNetValue(EvaluateDotNet(OpCode.OP_DNMEMBER, DotNet(builder), Alpha("Length"), Number(0))));
            Assert.Equal(System.IO.Path.Combine("a", "b"), DotNetValue(EvaluateDotNet(OpCode.OP_DN_STATIC_METHOD, Number(0), Alpha("System.IO.Path"), Alpha("Combine"), Alpha("a"), Alpha("b"))));
            Assert.Equal(DayOfWeek.Friday, DotNetValue(EvaluateDotNet(OpCode.OP_DN_ENUM, Alpha("System.DayOfWeek"), Alpha("friday"))));
            Assert.Equal("False", Evaluate(OpCode.OP_DN_EXCEPTION_OCCURED));

            // a failing call leaves a null result and its exception for DNException()
            Assert.Null(DotNetValue(EvaluateDotNet(OpCode.OP_DN_STATIC_METHOD, Number(0), Alpha("System.IO.File"), Alpha("ReadAllText"), Alpha("/no/such/file"))));
            Assert.Equal("True", Evaluate(OpCode.OP_DN_EXCEPTION_OCCURED));
            Assert.IsAssignableFrom<System.IO.IOException>(DotNetValue(EvaluateDotNet(OpCode.OP_DN_EXCEPTION)));
        }

        [Fact]
        public void GatewayTurnsAReadRequestIntoAProxyCallAndItsReply()
        {
            const string request = "<Requests><Read><Database>Shop</Database><Datasource>Orders</Datasource>"
                + "<Columns><string>Id</string><string>Qty</string></Columns>"
                + "<Ranges><Qty><Min>2</Min><Max>4</Max></Qty></Ranges></Read></Requests>";

            string reply = RteExecutorEndpoint.ExecuteWSGatewayRequest(0, typeof(OrdersClient).FullName, "Read", "", request, "", "", "");
            Assert.Contains("<Count>3</Count>", reply);
            Assert.Contains("<Source>Shop.Orders:Id,Qty</Source>", reply);

            string error = RteExecutorEndpoint.ExecuteWSGatewayRequest(0, "Enterprise.Tests.Rte.NoSuchClient", "Read", "", request, "", "", "");
            Assert.Contains("<errorCode>55</errorCode>", error);
            Assert.Contains("NoSuchClient", error);
        }

        [Fact]
        public void GatewayReplacesAProxyFaultedByATimeout()
        {
            const string request = "<Requests><Read><Database>Shop</Database><Datasource>Orders</Datasource>"
                + "<Columns><string>Id</string></Columns><Ranges><Qty><Min>2</Min><Max>4</Max></Qty></Ranges></Read></Requests>";

            string proxy = typeof(TimingOutOrdersClient).FullName;
            Assert.Contains("<errorCode>55</errorCode>", RteExecutorEndpoint.ExecuteWSGatewayRequest(0, proxy, "Read", "", request, "", "", ""));
            Assert.Contains("<Count>1</Count>", RteExecutorEndpoint.ExecuteWSGatewayRequest(0, proxy, "Read", "", request, "", "", ""));
        }

        [Fact]
        public void TimerGoesOffUntilStopped()
        {
            int ticks = 0;
            Events.TimerDelegate count = timer => { if (((com.torrimex.rte.tasks.RTETimer)timer).TimerHandle == 7) ticks++; };
            Events.TimerEvent += count;
            RteExecutorEndpoint.StartTimer(1, 7, 20);
            EngineFixture.WaitUntil(() => ticks > 1);
            RteExecutorEndpoint.StopTimer(1, 7);
            System.Threading.Thread.Sleep(100);
            int stoppedAt = ticks;
            System.Threading.Thread.Sleep(200);
            Events.TimerEvent -= count;
            Assert.Equal(stoppedAt, ticks);
        }

        [Fact]
        public void ProgressWindowShowsTheCounterUntilClosed()
        {
            int screen = RteExecutorEndpoint.OpenCounterProgressScreen(1, TaskID, "Copying");
            // the open forms are read on the GUI thread, which adds the new one
            Form progress = EngineFixture.WaitFor(() => (Form)_engine.Form.Invoke(new Func<Form>(
                () => Application.OpenForms.Cast<Form>().FirstOrDefault(f => f.Text == "Copying"))));
            RteExecutorEndpoint.UpdateCounterProgressScreen(screen, 5);
            EngineFixture.WaitUntil(() => (bool)progress.Invoke(new Func<bool>(() => progress.Controls.Cast<Control>().Any(c => c.Text == "5"))));
            RteExecutorEndpoint.CloseCounterProgressScreen(screen);
            EngineFixture.WaitUntil(() => progress.IsDisposed);
        }
    }
}
