using System;

namespace Components.EntityHub
{
    /// <summary>An entity of the world: its id, what it is (e.g. the hyperlink of a prop's effect), and the contexts it belongs to.</summary>
    public interface IEntity
    {
        Guid Id { get; }

        object Source { get; }

        bool ContainsContext(object context);
    }
}
