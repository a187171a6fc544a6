/*
 * A base for data view header rules that adds no checks of its own, since both Validate and
 * CheckerValidate return an empty result. Derived rules use its protected properties to find out
 * whether the header is a main source, a declare or a link. The properties also check whether the
 * referenced sources exist and reach the database definitions and file info. Every property is
 * worked out again from DataElement on each read, so nothing is cached between calls.
 */
using System.Linq;
using com.torrimex.util;
using TorriMex.Studio.DataSource;
using TorriMex.Studio.Program;
using TorriMex.Studio.Program.DataView.Header;
using TorriMex.Studio.Program.TaskItem;
using TorriMex.Studio.Project;
using TorriMex.Studio.Repositories.Tables;
using TorriMex.Studio.Utils;

namespace TorriMex.Studio.Validation.PropertiesValidation.ValidationRules.Tasks.DataView
{
  internal class DataViewHeaderCheckDataBaseValidationRuleBase : ValidationRuleBase
  {
    public override ValidationResult Validate(object value) => new ValidationResult();

    public override ValidationResult CheckerValidate() => new ValidationResult();

    /// <summary>
    /// &amp;&amp; binds tighter than ||, so this reads as (main source or declare) with an existing
    /// main source, or a link with an existing link source.
    /// </summary>
    protected bool IsValidDataViewHeader => (IsMainSource || IsDeclare) && DoesMainSourceExist || IsLink && DoesLinkSourceExist;

    protected DataSourceDBH MainDBH => Task.MainDbh();

    protected FMInfo MainFMInfo => MainDBH.FmInfo;

    /// <summary>
    /// Reads the database from the definition that the main source line references.
    /// </summary>
    protected string MainSourceDataBase => ((DataSourceDefinition)MainSourceTaskLine.DbhSource.ReferencedElement).Database;
    /// <summary>
    /// IsLink is tested first, so the cast to DataViewBeginLink only runs for link headers.
    /// IsOuterJoin below uses the same guard.
    /// </summary>
    protected bool IsInnerJoin => IsLink && ((DataViewBeginLink)DataElement).Link.Mode == LnkMode.INNER;
    protected bool IsOuterJoin => IsLink && ((DataViewBeginLink)DataElement).Link.Mode == LnkMode.OUTER;
    protected DataSourceDefinition MainSourceDefinition => (DataSourceDefinition)MainSourceTaskLine.DbhSource.ReferencedElement;
    protected bool IsDeclare => DataElement is DataViewDeclare;
    protected bool IsMainSource => DataElement is DataViewMainSource;
    protected bool IsLink => DataElement is DataViewBeginLink;
    protected Task Task => DataElement.PropertiesViewModel.Task;
    /// <summary>
    /// Finds the main source by scanning the task's data view items for the first line where
    /// IsMainSource() holds. The scan starts from the task, not from the current header.
    /// </summary>
    protected DataViewMainSource MainSourceTaskLine => (DataViewMainSource)Task.DataView.DataElementCollection.Items.Cast<TaskLine>().FirstOrDefault(x => x.IsMainSource());
    protected bool DoesMainSourceExist => MainSourceTaskLine.DbhSource.HasReferencedElement;
    protected bool DoesLinkSourceExist => ((DataViewBeginLink)DataElement).Link.dbh.HasReferencedElement;
    /// <summary>
    /// Returns null when this header's DbhSource has no referenced element. DBH and FMInfo below
    /// read through this value.
    /// </summary>
    protected DataSourceDefinition DBDefinition => ((DataViewHeader)DataElement).DbhSource.HasReferencedElement ?
                                                   (DataSourceDefinition)((DataViewHeader)DataElement).DbhSource.ReferencedElement : null;
    protected DbTab DbTab => ((DataViewHeader)DataElement).DbTab;
    protected DataSourceDBH DBH => (DataSourceDBH)DBDefinition.Dbh;
    protected FMInfo FMInfo => DBH.FmInfo;
  }
}
