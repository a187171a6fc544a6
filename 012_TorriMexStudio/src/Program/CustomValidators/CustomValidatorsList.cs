/*
 * Holds the custom validators of one task and converts them to and from CUSTOM_VALIDATORS_LIST, a
 * count plus a pointer to a run of CUSTOM_VALIDATOR_ITEM structs. Reading walks that run one
 * struct size at a time, and writing builds a managed array that MarshalObject turns into a
 * pointer. Clone gives an independent list of cloned validators that keeps the same Task, and
 * Equals compares validators position by position.
 */
using System;
using System.Collections.Generic;
using System.Runtime.InteropServices;
using TorriMex.Studio.Bridge;
using TorriMex.Studio.DataElement;
using TorriMex.Studio.Utils;

namespace TorriMex.Studio.Program.CustomValidators
{
    public class CustomValidatorsList : ICloneable, IConvertible<StudioDllWrapper.CUSTOM_VALIDATORS_LIST>
    {
        /// <summary>
        /// Computed once from the marshalled struct size and used as the step between consecutive
        /// items when reading.
        /// </summary>
        private static readonly int CUSTOM_VALIDATOR_ITEM_SIZE = Marshal.SizeOf(new StudioDllWrapper.CUSTOM_VALIDATOR_ITEM());

        private List<CustomValidator> customValidatorList;

        public Task Task { get; set; }

        public CustomValidatorsList(Task task)
        {
            this.Task = task;
            this.customValidatorList = new List<CustomValidator>();
        }

        public void Add(CustomValidator CustomValidator)
        {
            this.customValidatorList.Add(CustomValidator);
        }

        /// <summary>
        /// Returns the internal list itself, so changes made through it change this object.
        /// </summary>
        public List<CustomValidator> GetCustomValidatorsList()
        {
            return this.customValidatorList;
        }

        public int Count
        {
            get { return this.customValidatorList.Count; }
        }

        public object Clone()
        {
            // MemberwiseClone keeps the same Task reference. The list is then replaced so that
            // each validator is cloned and the two lists share no items.
            CustomValidatorsList clone = (CustomValidatorsList)this.MemberwiseClone();
            clone.customValidatorList = new List<CustomValidator>();

            foreach (CustomValidator customValidator in this.customValidatorList)
            {
                clone.customValidatorList.Add((CustomValidator)customValidator.Clone());
            }

            return clone;
        }

        public void ConvertFromDllElement(IntPtr ptr, int customValidatorCount)
        {
            // Items are appended to whatever the list already holds, and a count of 0 reads
            // nothing. After each item the pointer moves on by one CUSTOM_VALIDATOR_ITEM size, so
            // a count of 3 starts reads at ptr, ptr + size and ptr + 2 × size.
            for (int i = 0; i < customValidatorCount; i++)
            {
                CustomValidator currentCustomValidator = new CustomValidator(this.Task);
                currentCustomValidator.ConvertFromDllElement(ref ptr);
                this.customValidatorList.Add(currentCustomValidator);
                ptr = ptr + CustomValidatorsList.CUSTOM_VALIDATOR_ITEM_SIZE;
            }
        }

        public IntPtr ConvertToDllElement()
        {
            // One struct is built per validator, in list order, and the array is turned into a
            // pointer by MarshalObject.ArrayToIntPtr.
            StudioDllWrapper.CUSTOM_VALIDATOR_ITEM[] dllElementAsArray = new StudioDllWrapper.CUSTOM_VALIDATOR_ITEM[Count];
            for (int i = 0; i < Count; i++)
            {
                dllElementAsArray[i] = new StudioDllWrapper.CUSTOM_VALIDATOR_ITEM();
                this.customValidatorList[i].ConvertToDllElement(dllElementAsArray[i]);
            }

            return MarshalObject.ArrayToIntPtr(dllElementAsArray);
        }

        public void ConvertToDllElement(ref StudioDllWrapper.CUSTOM_VALIDATORS_LIST dllElement)
        {
            // Count and pointer are set together from the same list, so the stored length matches
            // the array.
            dllElement.count = Count;
            dllElement.properties = this.ConvertToDllElement();
        }

        /// <summary>
        /// Reads dllElement.count items starting at dllElement.properties through the pointer
        /// overload.
        /// </summary>
        public void ConvertFromDllElement(StudioDllWrapper.CUSTOM_VALIDATORS_LIST dllElement)
        {
            this.ConvertFromDllElement(dllElement.properties, dllElement.count);
        }

        public string CountToString()
        {
            return this.Count.ToString();
        }

        public override int GetHashCode()
        {
            return base.GetHashCode();
        }

        public override bool Equals(object obj)
        {
            CustomValidatorsList objAsCustomValidatorsList = obj as CustomValidatorsList;

            // A non-list argument, including null, counts as equal only when this list is empty,
            // so an empty list equals null. Otherwise the two lists must have the same length, and
            // each pair of validators at the same position must be Equal.
            if (objAsCustomValidatorsList == null)
            {
                //if the list is empty
                if (this.customValidatorList.Count == 0)
                {
                    return true;
                }

                return false;
            }

            if (this.customValidatorList.Count != objAsCustomValidatorsList.customValidatorList.Count)
            {
                return false;
            }

            for (int i = 0; i < this.customValidatorList.Count; i++)
            {
                CustomValidator myCustomValidator = this.customValidatorList[i];
                CustomValidator hisCustomValidator = objAsCustomValidatorsList.customValidatorList[i];

                if (!myCustomValidator.Equals(hisCustomValidator))
                {
                    return false;
                }
            }

            return true;
        }
    }
}
