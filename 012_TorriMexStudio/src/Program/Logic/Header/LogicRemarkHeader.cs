/*
 * Represents a remark line in a task's logic as a header whose only content is its text, stored on
 * the Break record. It reports its header type as Remark and offers the Text, LogicUnit and
 * ExecuteOn properties. It builds its property factory once, on demand, and validates with a
 * remark-specific rule set.
 */
using System;
using System.Collections.Generic;
using TorriMex.Studio.Utils;
using TorriMex.Studio.Validation;
using TorriMex.Studio.Validation.PropertiesValidation.ValidationRules.Tasks;
using TorriMex.Studio.Property;
using TorriMex.Studio.Properties;
using com.torrimex.util;

namespace TorriMex.Studio.Program.Logic.Header
{
    public class LogicRemarkHeader : LogicTaskHeader
    {
        /// <summary>
        /// One static set is shared by every remark header and returned as is, so any change to it
        /// alters the property list of all instances.
        /// </summary>
        static private HashSet<PropType> props = new HashSet<PropType>() 
                                                     { 
                                                        PropType.Text,
                                                        PropType.LogicUnit,
                                                        PropType.ExecuteOn
                                                     };
        
                
        public LogicRemarkHeader(Task task) : base(task) { }

        public override LogicHeaderType Logic_GetLogicHeaderType
        {
            get
            {
                return LogicHeaderType.Remark;
            }
        }


        public override PropertyWithBindingFactory PropertyFactory
        {
            get
            {
                // The factory is created on the first read and kept in the inherited field, so
                // later reads return the same instance.
                if (propertyFactory == null)
                {
                    propertyFactory = new LogicRemarkHeaderPropertyFactory(this);
                }
                return propertyFactory;
            }
        }

        protected override HashSet<PropType> VirtualPropertiesPartialCollection
        {
            get
            {
                return props;
            }
        }

        [PropertyUsedInHashCode]
        public string Text
        {
            get
            {
                return Break.Text;
            }
            set
            {
                // string.Equals compares ordinally, so a change of case alone counts as a change,
                // and null and empty count as different; an equal value raises no notification.
                if (!string.Equals(Break.Text, value))
                {
                    Break.Text = value;
                    OnPropertyChanged("Text");
                }
            }
        }

        public override string ObjectType
        {
            get
            {
                return Resources.Remark_s;
            }
        }

        public override ValidationRulesSet CreateValidationRulesSet()
        {
            return new RemarkValidationRuleset(this);
        }
    }
}
