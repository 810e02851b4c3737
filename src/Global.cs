/*
 * Static save settings: one shared save device plus the names of the save container and three save
 * files.
 */
namespace OCD
{
    public class Global
    {
        #region Save Variables
        public static EasyStorage.IAsyncSaveDevice SaveDevice;
        public static string fileName_options = "OCD_Options";
        public static string fileName_game = "OCD_Game";
        public static string fileName_scores = "OCD_Scores";
        public static string containerName = "OCD_Save";
        #endregion
    }
}
