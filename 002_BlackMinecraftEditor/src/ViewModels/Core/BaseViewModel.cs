/*
 * Base for view models: it holds a loading flag that raises a change notification only when its
 * value actually changes, and it exposes a load command that forwards to an overridable hook. The
 * constructor builds the command first and then calls the command-setup hook, so derived overrides
 * run before their own class's constructor body. Subclasses report changes to their other
 * properties through the shared notification helper.
 */
using System;
using System.ComponentModel;
using System.Runtime.CompilerServices;
using System.Windows.Input;

namespace Black.Minecraft.Editor.ViewModels.Core {
    /// <summary>
    /// Provides a basic implementation of a view model that includes property change notification
    /// and supports asynchronous loading behavior. This class is intended to be used as a
    /// base for view models in applications that require dynamic data binding and representation
    /// of UI state. It includes properties for tracking loading status and manages the execution
    /// of a loading command.
    /// </summary>
    public abstract class BaseViewModel : INotifyPropertyChanged {
        private bool _isLoading;
        /// <summary>
        /// Only the constructor assigns this, so the command instance the view binds to stays the
        /// same for the object's whole life.
        /// </summary>
        private RelayCommand<object> _loadedCommand;

        /// <summary>
        /// Represents the base view model class that implements the INotifyPropertyChanged interface.
        /// This class serves as the foundation for view models, enabling data binding and property change notifications in the MVVM pattern.
        /// </summary>
        public BaseViewModel() {
            // Assigned to the field, not the property, so no PropertyChanged is raised during
            // construction.
            _isLoading = false;
            // The delegate targets a virtual method, so executing the command runs the most
            // derived override. No condition is supplied, so CanExecute always returns true.
            _loadedCommand = new RelayCommand<object>(OnLoadedCommandExecute);
            // Runs after the load command exists, so overrides may use LoadedCommand, but derived
            // constructor bodies have not run yet and fields they set are still at their defaults.
            this.OnInitializeCommand();
        }

        /// <summary>
        /// Occurs when a property value changes.
        /// </summary>
        public event PropertyChangedEventHandler PropertyChanged;
        /// <summary>
        /// Gets or sets a value indicating whether the object is currently in a loading state.
        /// This property typically reflects the status of asynchronous operations or data fetching processes.
        /// </summary>
        /// <remarks>
        /// The value of this property should be updated appropriately to provide real-time feedback
        /// regarding loading operations in the application's UI.
        /// </remarks>
        public Boolean IsLoading {
            get {
                return this._isLoading;
            }
            set {
                // Prevents repeated notifications: setting true twice in a row raises
                // PropertyChanged once.
                if (this._isLoading != value) {
                    this._isLoading = value;
                    this.OnPropertyChanged(nameof(IsLoading));
                }
            }
        }
        /// <summary>
        /// Gets the command that is executed when the associated view is fully loaded.
        /// This command is typically utilized to perform any post-loading operations, such as
        /// fetching data or initializing resources required by the view model.
        /// </summary>
        /// <remarks>
        /// This property exposes an ICommand instance that can be bound to the "Loaded" event of the
        /// view. The command can be connected to view-specific logic in a view model without
        /// having to use code-behind, adhering to the MVVM (Model-View-ViewModel) pattern.
        /// </remarks>
        public ICommand LoadedCommand {
            get {
                return this._loadedCommand;
            }
        }
        /// <summary>
        /// Reloads the current state of the object. This method does nothing by default and
        /// can be overridden in derived classes to define custom reloading behavior.
        /// </summary>
        public virtual void Reload() {
        }

        /// <summary>
        /// Provides an extensibility point to execute custom initialization logic specific to command-related setup
        /// within a view model. Intended to be overridden by derived classes to perform initialization tasks
        /// required for command handling or interaction within the application context.
        /// </summary>
        protected virtual void OnInitializeCommand() {
        }
        /// <summary>
        /// Executes logic associated with the Loaded command after a component or view has been fully initialized or displayed.
        /// This can be overridden in derived classes to perform initialization tasks after the UI has loaded.
        /// </summary>
        /// <param name="parameter">An optional parameter passed to the command, typically data provided during the Loaded event.</param>
        protected virtual void OnLoadedCommandExecute(object parameter) {
        }

        /// <summary>
        /// Triggers the PropertyChanged event for the specified property.
        /// </summary>
        protected void OnPropertyChanged([CallerMemberName] string name = null) {
            // With no subscribers the event is null and nothing happens. When a property setter
            // calls this with no argument, CallerMemberName supplies that property's name.
            if (this.PropertyChanged != null) {
                this.PropertyChanged(this, new PropertyChangedEventArgs(name));
            }
        }
    }
}
