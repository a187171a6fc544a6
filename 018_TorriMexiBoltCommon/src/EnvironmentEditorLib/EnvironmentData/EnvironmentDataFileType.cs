/*
 * Kinds of environment data files, each numbered explicitly from zero to five.
 */
namespace EnvironmentEditorLib.EnvironmentData
{
    public enum EnvironmentDataFileType
    {
        Resources = 0,
        Services = 1,
        MagicIni = 2,
        Ifs = 3,
        Custom = 4,
        Calendar = 5
    }
}
