// Stands in for the FDI host's frame message boxes (namespace Fdi.Frame). They name WPF types, which Mono cannot load,
// so they are an interface of their own: a frame UI without them still loads there (progress, open/close). The
// ShowMessageBox calls on IFrameUserInterface reach the frame UI's IMessageBoxUi.
namespace Fdi.Frame
{
    public interface IMessageBoxUi
    {
        System.Windows.MessageBoxResult ShowMessageBox(string messageBoxText);
        System.Windows.MessageBoxResult ShowMessageBox(string messageBoxText, string caption);
        System.Windows.MessageBoxResult ShowMessageBox(string messageBoxText, string caption, System.Windows.MessageBoxButton button);
        System.Windows.MessageBoxResult ShowMessageBox(string messageBoxText, string caption, System.Windows.MessageBoxButton button, System.Windows.MessageBoxImage icon);
        System.Windows.MessageBoxResult ShowMessageBox(string messageBoxText, string caption, System.Windows.MessageBoxButton button, System.Windows.MessageBoxImage icon, System.Windows.MessageBoxResult defaultResult);
    }

    public static class FrameUserInterfaceMessageBoxes
    {
        public static System.Windows.MessageBoxResult ShowMessageBox(this IFrameUserInterface frameUi, string messageBoxText)
            => ((IMessageBoxUi)frameUi).ShowMessageBox(messageBoxText);

        public static System.Windows.MessageBoxResult ShowMessageBox(this IFrameUserInterface frameUi, string messageBoxText, string caption)
            => ((IMessageBoxUi)frameUi).ShowMessageBox(messageBoxText, caption);

        public static System.Windows.MessageBoxResult ShowMessageBox(this IFrameUserInterface frameUi, string messageBoxText, string caption, System.Windows.MessageBoxButton button)
            => ((IMessageBoxUi)frameUi).ShowMessageBox(messageBoxText, caption, button);

        public static System.Windows.MessageBoxResult ShowMessageBox(this IFrameUserInterface frameUi, string messageBoxText, string caption, System.Windows.MessageBoxButton button, System.Windows.MessageBoxImage icon)
            => ((IMessageBoxUi)frameUi).ShowMessageBox(messageBoxText, caption, button, icon);

        public static System.Windows.MessageBoxResult ShowMessageBox(this IFrameUserInterface frameUi, string messageBoxText, string caption, System.Windows.MessageBoxButton button, System.Windows.MessageBoxImage icon, System.Windows.MessageBoxResult defaultResult)
            => ((IMessageBoxUi)frameUi).ShowMessageBox(messageBoxText, caption, button, icon, defaultResult);
    }
}
