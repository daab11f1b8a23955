/*
 * Passes each window message to the shared editor form, which decides filtering.
 */
using System.Windows.Forms;

internal class EditorMessageFilter : IMessageFilter
{
    public virtual bool PreFilterMessage(ref Message m)
    {
        return CIdleHandler.s_pForm.OnNotifyWindowsMessage(ref m);
    }
};
