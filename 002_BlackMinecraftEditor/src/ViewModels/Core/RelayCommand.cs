/*
 * Provides a non-generic command whose action receives its parameter as object, built on
 * RelayCommand<object> by setting ExecuteAction and CanExecuteFunction. The can-execute check
 * takes no parameter.
 */
using System;

namespace Black.Minecraft.Editor.ViewModels.Core
{
    /// <summary>Check https://msdn.microsoft.com/en-us/magazine/dn237302.aspx</summary>
    public class RelayCommand : RelayCommand<object>
    {
        public RelayCommand()
        {
        }

        public RelayCommand(Action<object> executeAction)
        {
            ExecuteAction = executeAction;
        }

        public RelayCommand(Action<object> executeAction, Func<bool> canExecute)
        {
            ExecuteAction = executeAction;
            CanExecuteFunction = canExecute;
        }
    }
}
