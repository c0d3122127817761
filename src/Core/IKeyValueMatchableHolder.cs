/*
 * A matchable object that holds a list of KeyValueMatchable entries.
 */
using System.Collections.Generic;

namespace Belsavel.Core
{
    public interface IKeyValueMatchableHolder : IMatchable
    {
        List<KeyValueMatchable> Matchables { get; }
    }
}
