/*
 * Registers the property strategies for a data view line in task logic, on top of the ones the
 * base task-line view model has already put into the shared strategies table. The base constructor
 * runs first, so its entries (Variable, Picture, Condition and others) stay unless a key is
 * assigned again here, as ReturnValue is. From the DataSrcDesc entry on, most strategies get the
 * line cast to DataViewHeader, so the line passed in must be a DataViewHeader or construction
 * fails with a cast exception.
 */
using TorriMex.Studio.Program.DataView.Header;
using TorriMex.Studio.Program.TaskItem;
using TorriMex.Studio.Property.PropertiesViewModels.Strategies.Tasks.DataView;
using TorriMex.Studio.Property.PropertiesViewModels.Strategies.Tasks.TaskRules;


namespace TorriMex.Studio.Property.PropertiesViewModels
{
    /// <summary>
    /// Handles the properties of DataView line in task logic
    /// </summary>
    class DataViewTaskLinePropertiesViewModel : TaskLinePropertiesViewModel
    {
        /// <summary>
        /// Constructor
        /// </summary>
        public DataViewTaskLinePropertiesViewModel(TaskLine line) : base(line)
        {
            // DataSrcNum, Direction, EvaluateLink, ReturnValue and FldNum strategies take the line
            // as a plain TaskLine; the others here need the DataViewHeader view of it.
            strategies[PropType.DataSrcNum]             = new DataViewDataSrcNumStrategy(line);
            strategies[PropType.DataSrcDesc]            = new DataViewDataSrcDescStrategy((DataViewHeader) line);
            strategies[PropType.Access]                 = new DataViewAccessStrategy((DataViewHeader) line);
            strategies[PropType.ShareMode]              = new DataViewShareModeStrategy((DataViewHeader) line);
            strategies[PropType.OpenMode]               = new DataViewOpenModeStrategy((DataViewHeader) line);
           
            strategies[PropType.Cache]                  = new DataViewCachingStrategy((DataViewHeader) line);
            strategies[PropType.IdentifyModifiedRow]    = new DataViewIdentifyModifiedRowStrategy((DataViewHeader) line);
            strategies[PropType.DataSourceName]         = new DataViewDataSourceNameStrategy((DataViewHeader) line);
            strategies[PropType.XmlSrcVariable]         = new DataViewXmlSrcVariableStrategy((DataViewHeader) line);

            //Index
            strategies[PropType.Index]                  = new DataViewKeyStrategy((DataViewHeader) line);
            
            
            strategies[PropType.Direction]              = new DataViewDirectionStrategy(line);

            strategies[PropType.EvaluateLink]           = new DataViewEvaluateLinkStrategy(line);
            // Overwrites the TaskRulesMgVarStrategy that the base constructor stored under
            // ReturnValue, so data view lines use their own return value handling.
            strategies[PropType.ReturnValue]            = new DataViewReturnValueStrategy(line);
            strategies[PropType.FldNum]                 = new DataViewFldNumStrategy(line);
            }


        }
    }
