// Stand-in for Cinch, which no package registry serves: only the members that the program calls.
using System;
using System.Collections.Generic;
using System.ComponentModel;
using System.ComponentModel.Composition;
using System.Linq;
using System.Linq.Expressions;
using System.Reflection;
using System.Windows;
using System.Windows.Input;

namespace Cinch {
    public abstract class ViewModelBase : INotifyPropertyChanged {
        public event PropertyChangedEventHandler PropertyChanged;
        public bool IsCloseable { get; set; }
        protected void NotifyPropertyChanged(PropertyChangedEventArgs args) {
            PropertyChanged?.Invoke(this, args);
        }
    }

    public static class ObservableHelper {
        public static PropertyChangedEventArgs CreateArgs<T>(Expression<Func<T, object>> propertyExpression) {
            return new PropertyChangedEventArgs(((MemberExpression)propertyExpression.Body).Member.Name);
        }
    }

    public enum CustomDialogIcons { Question }

    public enum CustomDialogResults { None, Yes, No }

    public interface IMessageBoxService {
        void ShowError(string message);
        void ShowInformation(string message);
        CustomDialogResults ShowYesNo(string message, CustomDialogIcons icon);
    }

    [Export(typeof(IMessageBoxService))]
    public class MessageBoxService : IMessageBoxService {
        public void ShowError(string message) {
            MessageBox.Show(message, "Error", MessageBoxButton.OK, MessageBoxImage.Error);
        }
        public void ShowInformation(string message) {
            MessageBox.Show(message, "Information", MessageBoxButton.OK, MessageBoxImage.Information);
        }
        /// <summary>
        /// The icon argument is ignored here and the question image is always shown, whereas
        /// Cinch's message box service maps the icon to the image it displays.
        /// </summary>
        public CustomDialogResults ShowYesNo(string message, CustomDialogIcons icon) {
            var result = MessageBox.Show(message, "Please confirm", MessageBoxButton.YesNo, MessageBoxImage.Question);
            return result == MessageBoxResult.Yes ? CustomDialogResults.Yes : CustomDialogResults.No;
        }
    }

    public interface IViewAwareStatus {
        event Action ViewLoaded;
        object View { get; }
    }

    public class ViewAwareStatus : IViewAwareStatus {
        public ViewAwareStatus(FrameworkElement view) {
            View = view;
            view.Loaded += (sender, e) => ViewLoaded?.Invoke();
        }
        public event Action ViewLoaded;
        public object View { get; private set; }
    }

    public class SimpleCommand<T1, T2> : ICommand {
        readonly Action<T2> executeMethod;
        public SimpleCommand(Action<T2> executeMethod) {
            this.executeMethod = executeMethod;
        }
        public event EventHandler CanExecuteChanged { add { } remove { } }
        public bool CanExecute(object parameter) {
            return true;
        }
        public void Execute(object parameter) {
            executeMethod((T2)parameter);
        }
    }

    [AttributeUsage(AttributeTargets.Method)]
    public class MediatorMessageSinkAttribute : Attribute {
        public MediatorMessageSinkAttribute(string messageKey) {
            MessageKey = messageKey;
        }
        public string MessageKey { get; private set; }
    }

    public class Mediator {
        readonly List<Tuple<string, object, MethodInfo>> sinks = new List<Tuple<string, object, MethodInfo>>();
        public static Mediator Instance { get; } = new Mediator();
        public void Register(object colleague) {
            foreach (var method in colleague.GetType().GetMethods()) {
                foreach (MediatorMessageSinkAttribute sink in method.GetCustomAttributes(typeof(MediatorMessageSinkAttribute), true)) {
                    sinks.Add(Tuple.Create(sink.MessageKey, colleague, method));
                }
            }
        }
        public void NotifyColleagues<T>(string key, T message) {
            foreach (var sink in sinks.Where(s => s.Item1 == key).ToList()) {
                sink.Item3.Invoke(sink.Item2, new object[] { message });
            }
        }
    }
}
