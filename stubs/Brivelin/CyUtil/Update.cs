// Plain stand-in for Brivelin.CyUtil.Update (not rebuilt): there is no update server, so no
// update or news is ever found and the program is never asked to shut down. Written for this
// project from the callers in Brivelin.CyApp.
namespace Brivelin.CyUtil.Update
{
    public class UpdateOptions
    {
        public bool ShouldCheckForUpdates { get; set; }

        public bool ShouldShowNews { get; set; }
    }

    public static class UpdateManager
    {
        private static readonly UpdateOptions options = new UpdateOptions();

        public static bool IsInitialized { get; private set; }

        /// <summary>
        /// Whether an update server can be reached: never.
        /// </summary>
        public static bool IsAvailable
        {
            get { return false; }
        }

        /// <summary>
        /// Whether an update asks the program to stop: never.
        /// </summary>
        public static bool ShutDownApp
        {
            get { return false; }
        }

        /// <summary>
        /// Whether news is waiting: never.
        /// </summary>
        public static bool NewsAvailable
        {
            get { return false; }
        }

        public static UpdateOptions Options
        {
            get { return options; }
        }

        public static void Initialize()
        {
            IsInitialized = true;
        }

        /// <summary>
        /// Finds nothing: there is no update server.
        /// </summary>
        public static void CheckForUpdates(bool showProgress)
        {
        }

        /// <summary>
        /// Finds nothing: no update was downloaded.
        /// </summary>
        public static void CheckLocally(bool showProgress)
        {
        }

        /// <summary>
        /// Finds nothing: there is no news server.
        /// </summary>
        public static void CheckForNews(bool showProgress)
        {
        }
    }
}
