using System;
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
            _engine.Form.Invoke(new Action(() => typeof(Control).GetMethod("OnKeyDown", BindingFlags.NonPublic | BindingFlags.Instance)
                .Invoke(_engine.Form.Controls[control], new object[] { new KeyEventArgs(keyData) })));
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
        public void TreeNodesAreFoundUnderTheirParent()
        {
            int first = RteExecutorEndpoint.AddTreeNode(TaskID, 0, 0, false);
            int second = RteExecutorEndpoint.AddTreeNode(TaskID, 0, first, false);
            int child = RteExecutorEndpoint.AddTreeNode(TaskID, first, 0, false);
            Assert.Equal(first, RteExecutorEndpoint.GetTreeNodeFirstChild(TaskID, 0));
            Assert.Equal(second, RteExecutorEndpoint.GetTreeNodeNextSibling(TaskID, first));
            Assert.Equal(child, RteExecutorEndpoint.GetTreeNodeFirstChild(TaskID, first));
            Assert.Equal(0, RteExecutorEndpoint.GetTreeNodeNextSibling(TaskID, second));
            RteExecutorEndpoint.CleanTree(TaskID);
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
                _engine.Form.Invoke(new Action(() => typeof(Control).GetMethod("OnMouseUp", BindingFlags.NonPublic | BindingFlags.Instance)
                    .Invoke(_engine.Form.Controls["Price"], new object[] { new MouseEventArgs(MouseButtons.Right, 1, 5, 5, 0) })));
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

            IntPtr resVal = Marshal.AllocHGlobal(Marshal.SizeOf(typeof(ManagedExpVal)));
            Marshal.StructureToPtr(new ManagedExpVal { attr = (sbyte)(char)com.torrimex.util.StorageAttribute.NONE, len = 16, data = Marshal.AllocHGlobal(16) }, resVal, false);
            RteExecutorEndpoint.EvaluateOpcode(TaskID, OpCode.OP_EDITGET, IntPtr.Zero, 0, ref resVal);

            ManagedExpVal result = (ManagedExpVal)Marshal.PtrToStructure(resVal, typeof(ManagedExpVal));
            byte[] bytes = new byte[result.len];
            Marshal.Copy(result.data, bytes, 0, result.len);
            Assert.Equal("12", Encoding.Default.GetString(bytes));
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
