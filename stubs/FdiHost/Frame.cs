// Stands in for the FDI host's frame (Fdi.Frame.IFrame): opening and closing UIs, progress dialogs, message boxes and
// the audit trail. A headless host: it keeps what it was shown, and a message box takes its default answer.
using System;
using System.Collections.Generic;
using System.Runtime.CompilerServices;
using System.Threading;
using Fdi;
using Fdi.Frame;
using Fdi.Frame.AuditTrail;
using Fdi.Frame.Ui;

namespace FdiHost
{
    public class Frame : IFrame, IAuditTrailService
    {
        IFrameUserInterface _FrameUi;

        /// <summary>Audit-trail entries as the host would log them.</summary>
        public List<string> AuditTrailEntries { get; } = new List<string>();

        /// <summary>Created on first use: with message boxes where WPF loads; Mono cannot load their class.</summary>
        public IFrameUserInterface FrameUi => _FrameUi ?? (_FrameUi = CreateFrameUi());

        public IAuditTrailService AuditTrail => this;

        static IFrameUserInterface CreateFrameUi() =>
            Type.GetType("System.Windows.MessageBox, PresentationFramework, Version=4.0.0.0, Culture=neutral, PublicKeyToken=31bf3856ad364e35") != null
                ? CreateMessageBoxFrameUi() : new FrameUserInterface();

        [MethodImpl(MethodImplOptions.NoInlining)]
        static IFrameUserInterface CreateMessageBoxFrameUi() => new MessageBoxFrameUserInterface();

        public void Notify(FdiList<AuditTrailNotification> notifications, string additionalDescription, bool isOnlineNotification)
        {
            lock (AuditTrailEntries)
            {
                notifications?.ForEach(n => AuditTrailEntries.Add(string.Format("{0}{1} ({2})", n.Text,
                    string.IsNullOrEmpty(additionalDescription) ? string.Empty : ": " + additionalDescription, isOnlineNotification ? "online" : "offline")));
            }
        }
    }

    /// <summary>The frame's UI services.</summary>
    public class FrameUserInterface : IFrameUserInterface
    {
        class Completed : IAsyncResult
        {
            public InvokeId Id;
            public object AsyncState { get; set; }
            public WaitHandle AsyncWaitHandle { get; } = new ManualResetEvent(true);
            public bool CompletedSynchronously => true;
            public bool IsCompleted => true;
        }

        /// <summary>A progress dialog: its message, last percentage and whether it ended.</summary>
        public class Progress : IProgressUi
        {
            public string Message;
            public int PercentComplete;
            public bool Ended;
            public CancelEventHandler Cancel;

            public void UpdateProgress(ProgressInfo progressInfo) => PercentComplete = progressInfo.PercentComplete;

            public void EndProgress(ProgressInfo progressInfo)
            {
                PercentComplete = progressInfo.PercentComplete;
                Ended = true;
            }
        }

        public Dictionary<InvokeId, Guid> OpenUis { get; } = new Dictionary<InvokeId, Guid>();
        public List<Progress> Progresses { get; } = new List<Progress>();
        public List<string> Messages { get; } = new List<string>();

        static IAsyncResult Complete(InvokeId id, AsyncCallback callback, object state)
        {
            Completed result = new Completed { Id = id, AsyncState = state };
            callback?.Invoke(result);
            return result;
        }

        /// <summary>
        /// No UI opens: the function id is only recorded in OpenUis under a new InvokeId, and the
        /// callback runs before this returns.
        /// </summary>
        public IAsyncResult BeginOpenDtmUi(Guid functionId, AsyncCallback asyncCallback, object asyncState)
        {
            InvokeId id = new InvokeId();
            lock (OpenUis) OpenUis.Add(id, functionId);
            return Complete(id, asyncCallback, asyncState);
        }

        public InvokeId EndOpenDtmUi(IAsyncResult asyncResult) => ((Completed)asyncResult).Id;

        public IAsyncResult BeginCloseDtmUi(InvokeId invokeId, AsyncCallback asyncCallback, object asyncState)
        {
            lock (OpenUis) OpenUis.Remove(invokeId);
            return Complete(invokeId, asyncCallback, asyncState);
        }

        public void EndCloseDtmUi(IAsyncResult asyncResult) { }

        /// <summary>
        /// No dialog appears, and the cancel callback is stored but never called, so a caller's
        /// cancel path is never reached here.
        /// </summary>
        public IProgressUi ShowProgress(string message, CancelEventHandler cancelCallback)
        {
            Progress progress = new Progress { Message = message, Cancel = cancelCallback };
            lock (Progresses) Progresses.Add(progress);
            return progress;
        }
    }

    /// <summary>The frame's UI services with the message boxes (WPF types).</summary>
    public class MessageBoxFrameUserInterface : FrameUserInterface, IMessageBoxUi
    {
        public System.Windows.MessageBoxResult ShowMessageBox(string messageBoxText) =>
            ShowMessageBox(messageBoxText, null, System.Windows.MessageBoxButton.OK, System.Windows.MessageBoxImage.None, System.Windows.MessageBoxResult.OK);

        public System.Windows.MessageBoxResult ShowMessageBox(string messageBoxText, string caption) =>
            ShowMessageBox(messageBoxText, caption, System.Windows.MessageBoxButton.OK, System.Windows.MessageBoxImage.None, System.Windows.MessageBoxResult.OK);

        public System.Windows.MessageBoxResult ShowMessageBox(string messageBoxText, string caption, System.Windows.MessageBoxButton button) =>
            ShowMessageBox(messageBoxText, caption, button, System.Windows.MessageBoxImage.None, System.Windows.MessageBoxResult.OK);

        public System.Windows.MessageBoxResult ShowMessageBox(string messageBoxText, string caption, System.Windows.MessageBoxButton button, System.Windows.MessageBoxImage icon) =>
            ShowMessageBox(messageBoxText, caption, button, icon, System.Windows.MessageBoxResult.OK);

        /// <summary>
        /// Records the text and returns defaultResult at once, where WPF's MessageBox.Show waits
        /// for the user's choice.
        /// </summary>
        public System.Windows.MessageBoxResult ShowMessageBox(string messageBoxText, string caption, System.Windows.MessageBoxButton button, System.Windows.MessageBoxImage icon, System.Windows.MessageBoxResult defaultResult)
        {
            lock (Messages) Messages.Add(string.IsNullOrEmpty(caption) ? messageBoxText : caption + ": " + messageBoxText);
            return defaultResult;
        }
    }
}
