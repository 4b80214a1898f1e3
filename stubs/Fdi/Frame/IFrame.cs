// Stands in for the FDI host's frame interfaces (namespaces Fdi.Frame, Fdi.Frame.Ui, Fdi.Frame.AuditTrail): opening
// and closing UIs, message boxes, progress dialogs and the audit trail, as ralnoDex.Service calls them.
using System;

namespace Fdi.Frame
{
    public interface IFrame
    {
        IFrameUserInterface FrameUi { get; }
        IAuditTrailService AuditTrail { get; }
    }

    public interface IFrameUserInterface
    {
        IAsyncResult BeginOpenDtmUi(Guid functionId, AsyncCallback asyncCallback, object asyncState);
        InvokeId EndOpenDtmUi(IAsyncResult asyncResult);
        IAsyncResult BeginCloseDtmUi(InvokeId invokeId, AsyncCallback asyncCallback, object asyncState);
        void EndCloseDtmUi(IAsyncResult asyncResult);

        // The message boxes (WPF types) are in IMessageBoxUi, MessageBoxes.cs.

        Ui.IProgressUi ShowProgress(string message, Ui.CancelEventHandler cancelCallback);
    }

    public interface IAuditTrailService
    {
        void Notify(FdiList<AuditTrail.AuditTrailNotification> notifications, string additionalDescription, bool isOnlineNotification);
    }
}

namespace Fdi.Frame.Ui
{
    public delegate void CancelEventHandler();

    public interface IProgressUi
    {
        void UpdateProgress(ProgressInfo progressInfo);
        void EndProgress(ProgressInfo progressInfo);
    }
}

namespace Fdi.Frame.AuditTrail
{
    public class AuditTrailNotification
    {
        public AuditTrailNotification(string text) { Text = text; }
        public string Text { get; }
    }
}
