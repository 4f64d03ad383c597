/*
 * Wraps a delegate as a WPF command: Execute casts the incoming parameter to T and calls the
 * action, while CanExecute consults an optional parameterless condition. Both delegates are
 * settable properties, so they can be supplied through a constructor or assigned later. Bound
 * controls learn that availability has changed only when RaiseCanExecute is called, since nothing
 * else raises CanExecuteChanged.
 */
using System;
using System.Windows.Input;

namespace Black.Minecraft.Editor.ViewModels.Core {
    public class RelayCommand<T> : ICommand {
        /// <summary>
        /// Occurs when changes occur that affect whether the command can execute.
        /// </summary>
        /// <remarks>
        /// This event is used to notify the command's bound UI elements that they need to update
        /// their functionality (e.g., enabling or disabling controls) in response to changes in the
        /// command's availability.
        /// </remarks>
        public event EventHandler CanExecuteChanged;

        /// <summary>
        /// Represents a delegate that determines whether a command can execute.
        /// Used by a command to enable or disable its execution based on a condition
        /// specified in the <see cref="CanExecuteFunction"/>.
        /// </summary>
        public Func<Boolean> CanExecuteFunction { get; set; }
        /// <summary>
        /// Gets or sets the delegate that defines the action to execute when the command is invoked.
        /// </summary>
        /// <remarks>
        /// This property encapsulates the logic to be performed when the associated command is executed.
        /// Use this property to set or configure the action, ensuring appropriate behavior
        /// in response to user interaction or triggering events.
        /// </remarks>
        public Action<T> ExecuteAction { get; set; }

        /// <summary>
        /// Initializes a command without an action or condition; both can be assigned afterwards
        /// through <see cref="ExecuteAction"/> and <see cref="CanExecuteFunction"/>.
        /// </summary>
        public RelayCommand() {
        }
        /// <summary>
        /// Represents a command that executes a specified action with optional parameters of a given type.
        /// This class implements the ICommand interface for binding in MVVM patterns.
        /// </summary>
        public RelayCommand(Action<T> executeAction) {
            // Leaves CanExecuteFunction null, so CanExecute always returns true.
            this.ExecuteAction = executeAction;
        }
        /// <summary>
        /// Implements a command pattern with customizable execution logic and conditional checks.
        /// Provides the ability to define both the action to execute and the condition under which
        /// it can be executed. Commonly used to bind command-driven behavior in MVVM patterns.
        /// </summary>
        public RelayCommand(Action<T> executeAction, Func<Boolean> canExecute) {
            this.ExecuteAction = executeAction;
            this.CanExecuteFunction = canExecute;
        }

        /// <summary>
        /// Determines whether the command can execute.
        /// </summary>
        public Boolean CanExecute(object parameter) {
            // The parameter is ignored. A null condition means the command is always executable;
            // otherwise the condition's current result decides, so a condition returning false
            // disables bound controls once they requery.
            return this.CanExecuteFunction == null || this.CanExecuteFunction();
        }
        /// <summary>
        /// Executes the action specified by the <see cref="RelayCommand{T}.ExecuteAction"/> delegate, if it is set, passing the provided parameter.
        /// </summary>
        /// <param name="parameter">The parameter to be passed to the <see cref="RelayCommand{T}.ExecuteAction"/> delegate. The type
        /// of the parameter must match the generic type parameter of the <see cref="RelayCommand{T}"/> instance.</param>
        public void Execute(object parameter) {
            // Execute does not check CanExecute itself, so a direct call runs the action
            // regardless. A null action makes the call do nothing.
            if (this.ExecuteAction != null) {
                // The cast throws InvalidCastException for a parameter of another type, and
                // NullReferenceException for a null parameter when T is a value type. With T as
                // object, as the base view model uses it, any value passes.
                this.ExecuteAction((T)parameter);
            }
        }

        /// <summary>
        /// Notifies the command that the availability of the associated UI element or function has changed.
        /// This method raises the CanExecuteChanged event, which informs any subscribers (such as UI components) to
        /// re-evaluate whether the command can be executed based on the current state.
        /// </summary>
        public void RaiseCanExecute() {
            // With no subscribers the event is null, so the call does nothing.
            if (this.CanExecuteChanged != null) {
                this.CanExecuteChanged(this, EventArgs.Empty);
            }
        }
    }
}
