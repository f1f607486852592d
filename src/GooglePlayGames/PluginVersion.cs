namespace GooglePlayGames
{
    /// <summary>
    /// Google play game plugin version constants.
    /// </summary>
    public class PluginVersion
    {
        /// <summary>
        /// The version key for the C++ library.
        /// </summary>
        public const string VersionKeyCPP = "00911";

        /// <summary>
        /// The version key for the Unity5 library.
        /// </summary>
        public const string VersionKeyU5 = "00915";

        /// <summary>
        /// The version key for the 27 patch.
        /// </summary>
        public const string VersionKey27Patch = "00927a";

        /// <summary>
        /// The version key for the android resolver
        /// </summary>
        public const string VersionKeyJarResolver = "00928";

        /// <summary>
        /// The version key for the import of the native CRM in the resolver
        /// </summary>
        public const string VersionKeyNativeCRM = "00930";

        /// <summary>
        /// The version key for the optimization for limited JNI crossing
        /// </summary>
        public const string VersionKeyJNIStats = "00934";

        /// <summary>
        /// The version key for the jar resolver as a dll.
        /// </summary>
        public const string VersionKeyJarResolverDLL = "00935";

        /// <summary>
        /// A numeric version number.
        /// </summary>
        public const int VersionInt = 2357;

        /// <summary>
        /// The version string is based on semver.
        /// </summary>
        public const string VersionString = "0.9.35";

        /// <summary>
        /// A String representation of the current version number.
        /// </summary>
        public const string VersionKey = "00935";

        /// <summary>
        /// The minimum version code of Google Play services
        /// required for the plugin to function.
        /// </summary>
        public const int MinGmsCoreVersionCode = 8487000;

        /// <summary>
        /// The version constraint for play services dependencies.
        /// </summary>
        public const string PlayServicesVersionConstraint = "9+";
    }
}
