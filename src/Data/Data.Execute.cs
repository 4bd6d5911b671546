using System;
using System.Collections.ObjectModel;
using System.Threading.Tasks;
using System.Management.Automation.Runspaces;
using System.Management.Automation;
using 틳;

namespace Data
{
    //--------------------------------------------------------------------------------------------------
    //
    //  Data.Data - command execution
    //
    //--------------------------------------------------------------------------------------------------      
    public abstract partial class Data<T>
    {
        private bool IsOpen => (_noas != null) && (_noas.RunspaceStateInfo.State == RunspaceState.Opened);

        private async Task<Collection<PSObject>> Execute(Command command, bool ignoreError = false)
        {
            //
            //  Open the runspace on first use, or again after it has been released or broken.
            //

            if (!IsOpen)
            {
                lock (this)
                {
                    if (!IsOpen)
                    {
                        _noas?.Dispose();
                        _noas = null;

                        if (!Connect().Result)
                        {
                            return null;
                        }
                    }
                }
            }

            //
            //  Run one command at a time on the runspace.
            //

            await _sem.WaitAsync();

            try
            {
                using (Pipeline pipeline = _noas.CreatePipeline())
                {
                    pipeline.Commands.Add(command);

                    return pipeline.Invoke();
                }
            }
            catch (Exception exception)
            {
                ErrorReporter.LogMessage("Command '" + command.CommandText + "' failed: " + exception.Message);

                if (!ignoreError)
                {
                    throw;
                }

                return null;
            }
            finally
            {
                _sem.Release();
            }
        }
    }
}
