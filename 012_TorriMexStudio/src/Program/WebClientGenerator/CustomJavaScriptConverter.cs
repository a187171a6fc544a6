/*
 * Custom JSON mapping for ProgramInformation, used with JavaScriptSerializer. Reading copies known
 * keys from the parsed dictionary into a new ProgramInformation and converts the nested forms and
 * tasks arrays element by element, recursing through the serializer for child tasks. Writing emits
 * each public property that is not null, so an entry whose isDuplicate is null loses that key in
 * the written JSON.
 */
using System;
using System.Collections;
using System.Collections.Generic;
using System.Web.Script.Serialization;

namespace TorriMex.Studio.Program.WebClientGenerator
{
    /// <summary>
    /// CustomJavaScriptConverter to deseriaze the json file to a C# list object
    /// </summary>
    class CustomJavaScriptConverter : JavaScriptConverter
    {
        public override object Deserialize(IDictionary<string, object> dictionary, Type type, JavaScriptSerializer serializer)
        {

            // Any other requested type yields null, and SupportedTypes lists only
            // ProgramInformation.
            if (type == typeof(ProgramInformation))
            {
                ProgramInformation ps = new ProgramInformation();
                // you don't have a constructor that takes a dictionary
                foreach (var kvp in dictionary)
                {

                    // programName is tested on its own, outside the else-if chain that follows,
                    // and keys that are not recognized are ignored.
                    if (kvp.Key == "programName")
                    {
                        ps.programName = kvp.Value as string;
                    }

                    if (kvp.Key == "isDuplicate")
                    {
                        ps.isDuplicate = kvp.Value as string;
                    }
                    else
                        if (kvp.Key == "isnPrg")
                        {
                            // JavaScriptSerializer turns a JSON number that fits into a boxed int,
                            // which unboxes to int?. Any other value leaves isnPrg at 0.
                            int? temp = kvp.Value as int?;
                            if (temp.HasValue)
                                ps.isnPrg = (int)temp;
                        }
                        else
                            if (kvp.Key == "container")
                            {
                                ps.container = kvp.Value as string;
                            }
                            else
                                if (kvp.Key == "forms")
                                {
                                    List<FormInformation> forms = new List<FormInformation>();
                                    // The array is read from the dictionary rather than from
                                    // kvp.Value. The serializer gives JSON arrays as ArrayList,
                                    // and each element is converted with the default mapping for
                                    // FormInformation.
                                    var formList = dictionary["forms"] as ArrayList;
                                    foreach (var p in formList)
                                    {
                                        FormInformation f = serializer.ConvertToType<FormInformation>(p);
                                        forms.Add(f);
                                    }
                                    ps.forms = forms;
                                }
                                else
                                    if (kvp.Key == "tasks")
                                    {
                                        List<ProgramInformation> programsList = new List<ProgramInformation>();
                                        var tasksList = dictionary["tasks"] as ArrayList;
                                        foreach (var p in tasksList)
                                        {
                                            // Child tasks go back through the same serializer, so
                                            // this converter also handles each nested level.
                                            ProgramInformation task = serializer.ConvertToType<ProgramInformation>(p);
                                            programsList.Add(task);
                                        }

                                        ps.tasks = programsList;
                                    }


                }
                return ps;
            }
            return null;
        }

        public override IDictionary<string, object> Serialize(object obj, JavaScriptSerializer serializer)
        {
            var result = new Dictionary<string, object>();

            // Only properties are written, so ProgramInformation's static string constants, which
            // are fields, never appear. int properties such as isnPrg are never null and are
            // always written.
            var properties = obj.GetType().GetProperties();
            for (int i = 0; i < properties.Length; i++)
            {
                var value = properties[i].GetValue(obj);
                if (value != null)
                    result[properties[i].Name] = value;
            }

            return result;
        }

        public override IEnumerable<Type> SupportedTypes
        {
            get { return new List<Type> { typeof(ProgramInformation) }; }
        }
    }
}
