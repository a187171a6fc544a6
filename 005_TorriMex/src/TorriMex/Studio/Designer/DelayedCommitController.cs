/*
 * Groups a burst of keyboard move and resize steps into one designer transaction. The first
 * SetTransaction call opens the transaction, and every call restarts a 300 ms WinForms timer. When
 * the timer finally fires, the transaction is committed and cleared, so the next burst opens a new
 * one.
 */
using System;
using System.ComponentModel.Design;
using System.Windows.Forms;

namespace TorriMex.Studio.Designer
{
    internal class DelayedCommitController : IDisposable
    {
        readonly System.Windows.Forms.Timer timer;
        DesignerTransaction designerTransaction;
        IDesignerHost designerHost;
        public DelayedCommitController(IDesignerHost designerHost)
        {
            this.designerHost = designerHost;
            timer= new System.Windows.Forms.Timer() { Interval = 300 };
            timer.Tick += Timer_Tick;
        }

        public void SetTransaction()
        {
            if (designerTransaction == null)
                designerTransaction = designerHost.CreateTransaction(@"move / resize controls by keyboard");
            else
                timer.Stop();
            timer.Start();
        }

        void Timer_Tick(object sender, EventArgs e)
        {
            timer.Stop();
            // Commit runs on the UI thread, because a WinForms timer raises Tick through the
            // message loop.
            designerTransaction.Commit();
            designerTransaction = null;
        }

        public void Dispose()
        {
            timer.Dispose();
        }
    }
}
