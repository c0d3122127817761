namespace Belsavel.Core.Initialization
{

    public static class AppConfigDefaults
    {
        /*
         * These defaults can be overridden in Resources/App/AppConfig.cs.
         *
         * This class exists to document default field content. Each game is
         * responsible selecting its own values as these are not used at 
         * runtime. 
         */

        public const AppConfig.BuildEnvironment DEFAULT_ENVIRONMENT = AppConfig.BuildEnvironment.PROD;

        /// <summary>
        /// A const is compiled into every assembly that references it, so changing one needs those
        /// assemblies rebuilt.
        /// </summary>
        public const string DEFAULT_GAME_NAME = "bakery2";

        public const AppConfig.Brand DEFAULT_GAME_BRAND = AppConfig.Brand.BELSAVEL_STUDIOS;

        public const string DEFAULT_VERSION = "1.4.7";

        public const string DEFAULT_CONTENT_VERSION = "1.1";

        /// <summary>
        /// This path is relative to the Unity project root, under Assets/Resources.
        /// </summary>
        public const string DEFAULT_CONTENT_DIRECTORY = "Assets/Resources/Content";

        public const int DEFAULT_POINTS = 52;

        public const int DEFAULT_APP_INDEX = 42;

        public const string URL_SCHEME = "storm8studios-bakery-two";
    }
}
