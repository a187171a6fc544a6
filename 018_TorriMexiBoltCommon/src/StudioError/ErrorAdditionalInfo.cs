/*
 * Holds optional string details about a studio error, each set independently, plus a copy
 * constructor that duplicates all of them from another instance.
 */
namespace Torrimex.iBolt.Common.StudioError
{
  public class ErrorAdditionalInfo
  {
    #region Properties
    public string ObjectName { get; set; }
    public string DisplayFieldName { get; set; }
    public string FieldValue { get; set; }
    public string DAM_Method { get; set; }
    public string DAMParameter { get; set; }
    public string SchemaName { get; set; }
    public string NodePath { get; set; }
    public string Expression { get; set; }
    #endregion

    #region Constructors
    public ErrorAdditionalInfo()
    {

    }
    /// <summary>
    /// Copies all eight properties one by one, so a new property also needs its line here; a null
    /// source leaves every property null, as the parameterless constructor does.
    /// </summary>
    public ErrorAdditionalInfo(ErrorAdditionalInfo cloned)
    {
      if (cloned != null)
      {
        ObjectName = cloned.ObjectName;
        DisplayFieldName = cloned.DisplayFieldName;
        FieldValue = cloned.FieldValue;
        DAM_Method = cloned.DAM_Method;
        DAMParameter = cloned.DAMParameter;
        SchemaName = cloned.SchemaName;
        NodePath = cloned.NodePath;
        Expression = cloned.Expression;
      }
    }
    #endregion
  }
}
