using System;
using System.Threading.Tasks;

namespace Components.ExceptionUtils
{
    /// <summary>
    /// Runs work that may fail without letting the failure through: it is logged, and the work gives the
    /// default instead.
    /// </summary>
    public static partial class ExceptionHelper
    {
        /// <summary>A failure also shows tip to the player.</summary>
        public static async Task<T> SafeInvokeAsync<T>(Func<Task<T>> work, string tip)
        {
            try
            {
                return await work();
            }
            catch (Exception e)
            {
                e.LogException();
                await MessageBox.ShowMessage(tip);
                return default;
            }
        }

        /// <summary>A failure gives what onError makes of it, when there is an onError.</summary>
        public static async Task<T> SafeInvokeAsync<T>(Func<Task<T>> work, Func<Exception, Task<T>> onError)
        {
            try
            {
                return await work();
            }
            catch (Exception e)
            {
                e.LogException();
                return onError == null ? default : await onError(e);
            }
        }
    }
}
