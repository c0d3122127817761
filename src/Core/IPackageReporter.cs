using System.Collections.Generic;

namespace Belsavel.Core
{
    /// <summary>
    /// <para>All packages known to the IPackageManager are registered by an IPackageReporter via IPackageReporter.Packages.
    /// Typically this is done by an instance of IPackageManagerAssistant sitting atop a PackageListMessage, although
    /// most clients of IPackageManager don't need to know these details...</para>
    ///
    /// <para>The IPackageManager consults the IPackageReporter in two places.  First, it uses IPackageReporter.Packages to
    /// determine which packages are still required for the main menu (ie, the bootstrap priority packages).  After
    /// entering the main menu, it uses IPackageReporter.PackagesEligibleForDownload, which is a strict subset of
    /// IPackageReporter.Packages, to determine which packages are available for fetching.</para>
    /// </summary>
    public interface IPackageReporter
    {
        /// <summary>
        /// Returns all packages known to the IPackageReporter as an IDictionary of IPackage keyed
        /// by package names.
        /// </summary>
        IDictionary<string, IPackage> Packages { get; }

        /// <summary>
        /// Returns packages that are eligible to be downloaded based on user level as an IDictionary
        /// of IPackage keyed by package names.
        /// </summary>
        IDictionary<string, IPackage> PackagesEligibleForDownload { get; }

        /// <summary>
        /// Used by the user level change handler to inform the IPackageReporter that a given package
        /// can be downloaded.  Equivalent to adding a package to PackagesEligibleForDownload.  A no-op
        /// if the packageName is not in Packages.
        /// </summary>
        void AddPackageToEligibleDownloads(string packageName);
    }
}
