/*
 * Wraps one FDI progress dialog. ShowProgress opens it and returns the Guid made in the
 * constructor, UpdateProgress and EndProgress pass their data to the opened dialog, and a cancel
 * from the frame reaches the caller's handler. ShowProgress must run before the other two, since
 * they use the _ProgressUi it sets.
 */
using System;
using Fdi.Frame;
using ralnoDex.Core.Delegates;
using ralnoDex.Core.Log;

namespace ralnoDex.Service
{
    class ProgressHelper : IDisposable
    {
        private Fdi.Frame.Ui.IProgressUi _ProgressUi;
        private CancelEventHandler _CancelCallback;
        private IFrame _Frame;
        private ralnoDex.Core.Log.ILogger _Log;

        public Guid ProgressId { get; private set; }

        public ProgressHelper(IFrame frame, ILogger log, CancelEventHandler cancelCallback)
        {
            ProgressId = Guid.NewGuid();
            _Frame = frame; 
            _Log = log;
            _CancelCallback = cancelCallback;
        }

        internal Guid ShowProgress(string message)
        {
            _Log?.Info("ProgressHelper::(+) ShowProgress", LogType.General);
            // OnProgressCancel is wrapped in the frame's own CancelEventHandler type, so a cancel
            // in the frame reaches _CancelCallback.
            _ProgressUi = _Frame.FrameUi.ShowProgress(message, new Fdi.Frame.Ui.CancelEventHandler(OnProgressCancel));
            _Log?.Info("ProgressHelper::(-) ShowProgress", LogType.General);
            return ProgressId;
        }

        internal void UpdateProgress(Fdi.ProgressInfo fdiProgressInfo)
        {
            _Log?.Info("ProgressHelper::(+) UpdateProgress", LogType.General);
            _ProgressUi.UpdateProgress(fdiProgressInfo);
            _Log?.Info("ProgressHelper::(-) UpdateProgress", LogType.General);
        }

        internal void EndProgress(Fdi.ProgressInfo fdiProgressInfo)
        {
            _Log?.Info("ProgressHelper::(+) EndProgress", LogType.General);
            _ProgressUi.EndProgress(fdiProgressInfo);
            _Log?.Info("ProgressHelper::(-) EndProgress", LogType.General);
        }

        private void OnProgressCancel()
        {
            _Log?.Info("ProgressHelper::(+) OnProgressCancel", LogType.General);
            // After Dispose nulls the callback, a late cancel from the frame does nothing here.
            _CancelCallback?.Invoke();
            _Log?.Info("ProgressHelper::(-) OnProgressCancel", LogType.General);
        }

        public void Dispose()
        {
            Dispose(true);
           
        }
        private void Dispose(bool isDispose)
        {
            if (isDispose)
            {
                _ProgressUi = null;
                _CancelCallback = null;
                _Frame = null;
                // ProgressId becomes Guid.Empty, so a disposed helper no longer reports its old
                // id.
                ProgressId = Guid.Empty;
            }
        }
    }
}
