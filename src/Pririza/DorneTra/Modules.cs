using System.Collections;

namespace Pririza.DorneTra
{
    /// <summary>
    /// A licence of the user, as the services tree shows it, with its plans.
    /// </summary>
    internal interface IModule : IEnumerable
    {
        string GetName();

        string GetDisplayName();

        int GetAvailableUnits();

        string GetStatus();

        bool IsEnabled();

        bool IsBlocked();

        void SetEnabled(bool enabled);
    }

    /// <summary>
    /// A service plan of a licence.
    /// </summary>
    internal interface IModuleFeature
    {
        string Name { get; }

        string Status { get; }

        bool Active { get; }

        bool Enabled { get; set; }

        string GetDisplayName();
    }
}
