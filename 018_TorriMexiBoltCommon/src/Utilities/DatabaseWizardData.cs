/*
 * Holds the serialized history text, the SQL statement and the wizard result together, all set by
 * the constructor and still writable afterwards.
 */
namespace Torrimex.iBolt.Common.Utilities
{
    public class DatabaseWizardData
    {
        public DatabaseWizardData(string rawHistoryData, string sqlStatement, DatabaseWizardResult result)
        {
            SerializedHistoryData = rawHistoryData;
            SQLStatement = sqlStatement;
            WizardResult = result;
        }

        public string SerializedHistoryData { get; set; }
        public string SQLStatement { get; set; }
        public DatabaseWizardResult WizardResult { get; set; }
    }
}
