using System.Collections.Generic;

namespace Belsavel.Core
{
    /// <summary>
    /// A class used to pull information out of the PackageListMessage.
    ///
    /// The PackageManager does not know about which packages are in the package list .. it only knows
    /// about the IPackage.  We use an instance of this class to process all the packages reported to the
    /// package manager from its delegate.
    /// </summary>
    public interface IPackageManagerAssistant
    {
        /// <summary>
        /// Returns an ordered list of packages that need to be downloaded, where the zeroth package has the highest
        /// priority and should be downloaded first, the last package has the lowest priority, and packages with equal
        /// priority are implicitly ordered alphabetically by name.
        /// </summary>
        /// <param name="packages">Collection of all packages the IPackageReporter knows about</param>
        /// <returns>Packages that need to be fetched (ie, a subset of the packages argument)</returns>
        IList<IPackage> PrioritizePackages(ICollection<IPackage> packages);
    }
}
