/*
 * A named package with its bundle names, an integer priority and a minimum level.
 */
using System.Collections.Generic;

namespace Belsavel.Core
{
    public interface IPackage
    {

        IList<string> Bundles { get; }

        string Name { get; }

        int Priority { get; }

        int MinLevel { get; }
    }
}
