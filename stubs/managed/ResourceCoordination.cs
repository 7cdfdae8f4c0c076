// Stand-in for Symbol.ResourceCoordination, the handheld's scan trigger API. The desktop has no scan
// triggers: the keys F1, F2 and F3 pressed in any window of the program raise Stage2Notify with
// TRIGGER1 to TRIGGER3 in the state STAGE2 (fully pressed).
using System;
using System.Collections;
using System.Windows.Forms;

namespace Symbol.ResourceCoordination
{
    public enum TriggerID { TRIGGER_BARCODE_ALL, TRIGGER1, TRIGGER2, TRIGGER3 }

    public enum TriggerState { RELEASED, STAGE1, STAGE2 }

    public class TriggerDevice
    {
        public TriggerDevice(TriggerID id, ArrayList list) { ID = id; }
        public TriggerID ID { get; private set; }
    }

    public class TriggerEventArgs : EventArgs
    {
        public TriggerEventArgs(TriggerID id, TriggerState state) { TriggerID = id; NewState = state; }
        public TriggerID TriggerID { get; private set; }
        public TriggerState NewState { get; private set; }
    }

    public class Trigger : IMessageFilter
    {
        public delegate void TriggerEventHandler(object sender, TriggerEventArgs e);
        public event TriggerEventHandler Stage2Notify;

        public Trigger(TriggerDevice device) { Application.AddMessageFilter(this); }

        public bool PreFilterMessage(ref Message m)
        {
            const int WM_KEYDOWN = 0x100;
            int key = m.WParam.ToInt32() - (int)Keys.F1;
            if (m.Msg != WM_KEYDOWN || key < 0 || key > 2) return false;
            Stage2Notify?.Invoke(this, new TriggerEventArgs(TriggerID.TRIGGER1 + key, TriggerState.STAGE2));
            return true;
        }
    }
}
