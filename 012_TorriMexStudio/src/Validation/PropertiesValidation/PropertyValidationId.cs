/*
 * Identifies a property validation by its PropType and by whether it targets the property's
 * expression rather than its value. It can serve as a dictionary key, since equality and hashing
 * use exactly these two members. A new id starts with PropType None and IsForExpression false.
 */
using TorriMex.Studio.Bridge;
using TorriMex.Studio.DataElement;
using TorriMex.Studio.DataSource;
using TorriMex.Studio.Property;
using TorriMex.Studio.Repositories;
using TorriMex.Studio.Utils;

namespace TorriMex.Studio.Validation.PropertiesValidation
{
    public class PropertyValidationId : IValidationId
    {
        public PropType PropType { get; set; }
        public bool IsForExpression { get; set; }

        public PropertyValidationId()
        {
            PropType = PropType.None;
        }

        /// <summary>
        /// Combines both members with the usual prime multipliers. For example, a PropType with
        /// value 5 and IsForExpression true gives (23*37+5)*37+1 = 31673.
        /// </summary>
        public override int GetHashCode()
        {
            int hash = 23;
            int intIsForExpression = IsForExpression ? 1 : 0;
            return (hash * 37 + (int)PropType) * 37 + intIsForExpression;
        }

        /// <summary>
        /// Ids are equal only when both members match. Null or any other type compares unequal.
        /// </summary>
        public override bool Equals(object obj)
        {
            var id = obj as PropertyValidationId;
            if (id == null)
            {
                return false;
            }
            return this.IsForExpression == id.IsForExpression && this.PropType == id.PropType;
        }

        public override string ToString()
        {
            // Produces, for example, "{PropertyValidationId: Font (for expression)}", with the
            // suffix only when IsForExpression is set.
            return string.Format("{{{0}: {1}{2}}}", this.GetType().Name, this.PropType, this.IsForExpression ? " (for expression)" : "");
        }
    }
}
