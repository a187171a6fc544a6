using System;
using System.Linq;
using System.Runtime.InteropServices;
using System.Text;
using System.Windows.Forms;
using com.torrimex.rte;
using com.torrimex.unipaas;
using com.torrimex.unipaas.management.gui;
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
