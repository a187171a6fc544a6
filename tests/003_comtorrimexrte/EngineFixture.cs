using System;
using System.Linq;
using System.Reflection;
using System.Threading;
using System.Windows.Forms;
using com.torrimex.rte;

namespace Enterprise.Tests.Rte
{
    /// <summary>
    /// Starts the engine as its Main does (GUI thread, worker thread, stand-in core) on the order
    /// task, and closes it at the end.
    /// </summary>
    public class EngineFixture : IDisposable
    {
        private readonly Thread _guiThread;

        public EngineFixture()
        {
            MethodInfo run = typeof(RteExecutor).Assembly.GetType("com.torrimex.rte.RTEmanager")
                .GetMethod("ExecuteMainThread", BindingFlags.NonPublic | BindingFlags.Static);
            _guiThread = new Thread(() => run.Invoke(null, new object[] { "" }));
            _guiThread.SetApartmentState(ApartmentState.STA);
            _guiThread.IsBackground = true;
            _guiThread.Start();
            Form = WaitFor(() => Application.OpenForms.Cast<Form>().FirstOrDefault(f => f.Text == "Order"));
        }

        public Form Form { get; private set; }

        /// <summary>
        /// The text of a control of the order form, read on the GUI thread.
        /// </summary>
        public string Text(string name)
        {
            return (string)Form.Invoke(new Func<string>(() => Form.Controls[name].Text));
        }

        public static T WaitFor<T>(Func<T> probe) where T : class
        {
            for (int i = 0; i < 200; i++)
            {
                T value = probe();
                if (value != null)
                    return value;
                Thread.Sleep(50);
            }
            throw new TimeoutException();
        }

        public static void WaitUntil(Func<bool> condition)
        {
            WaitFor(() => condition() ? "" : null);
        }

        public void Dispose()
        {
            // closing the window asks the core to end, which stops the engine
            Form.BeginInvoke(new Action(Form.Close));
            if (!_guiThread.Join(30000))
                throw new TimeoutException("the engine did not end when its form closed");
        }
    }
}
