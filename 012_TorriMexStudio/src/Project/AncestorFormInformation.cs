/*
 * Keeps a map from each editable form to the ancestor form chosen for it. The key joins the
 * program, subtask and form numbers with commas, and the value joins the ancestor's subtask and
 * form numbers. SetSelectedAncestor adds, replaces or removes an entry. Serialize and DeSerialize
 * write and read the map as a count followed by string pairs. GetAncestorFormDataInfo splits an
 * entry back into two integers and raises AncestorFormInformationException when the text cannot be
 * parsed. After Cleanup the dictionary is null, so no other member may be called on the instance.
 */
using System;
using System.Collections.Generic;
using System.IO;
using TorriMex.Studio.Program.Forms;

namespace TorriMex.Studio.Project
{
	public class AncestorFormInformation
	{
		private Dictionary<string, string> ancestorFormDictionary;

		public AncestorFormInformation()
		{
			ancestorFormDictionary = new Dictionary<string, string>();
		}

		public void SetSelectedAncestor(FormData editableFormData, FormData ancestorFormData)
		{
			string key = GetKey(editableFormData);
			string value = GetValue(ancestorFormData);
			// The old entry is always removed first, and a new one is added only for a non-empty
			// value, so passing a null ancestor clears the selection instead of storing an empty
			// entry.
			if (ancestorFormDictionary.ContainsKey(key))
				ancestorFormDictionary.Remove(key);
			if (!string.IsNullOrEmpty(value))
				ancestorFormDictionary.Add(key, value);
		}

		public void Serialize(Stream stream)
		{
			BinaryWriter writer = new BinaryWriter(stream);
			// The layout is an Int32 count followed by key and value strings in turn, each
			// length-prefixed by BinaryWriter, and DeSerialize reads them back in that same order.
			writer.Write(ancestorFormDictionary.Count);

			foreach (KeyValuePair<string, string> item in ancestorFormDictionary)
			{
				writer.Write(item.Key);
				writer.Write(item.Value);
			}
			// The writer is flushed but not disposed, which leaves the caller's stream open.
			writer.Flush();
		}

		public void DeSerialize(Stream stream)
		{
			BinaryReader reader = new BinaryReader(stream);
			int itemsCount = reader.ReadInt32();
			// With a count of zero or less, the current dictionary is kept as it is; otherwise it
			// is replaced, and a key that appears twice in the stream makes Add throw.
			if (itemsCount > 0)
			{
				ancestorFormDictionary = new Dictionary<string, string>(itemsCount);
				for (int i = 0; i < itemsCount; i++)
				{
					string key = reader.ReadString();
					string value = reader.ReadString();
					ancestorFormDictionary.Add(key, value);
				}
			}
		}

		public void GetAncestorFormDataInfo(int programIsn, int taskIsn, int formIsn, out int ancestorTaskIsn, out int ancestorFormIsn)
		{
			// Uses the same format as GetKey so the lookup matches: program 3, subtask 5, form 2
			// gives "3,5,2".
			string key = string.Format("{0},{1},{2}", programIsn, taskIsn, formIsn);
			string value = null;
			// Both outputs stay 0 when there is no entry for the form.
			ancestorTaskIsn = 0;
			ancestorFormIsn = 0;
			if (ancestorFormDictionary.ContainsKey(key))
				value = ancestorFormDictionary[key];

			if (!string.IsNullOrEmpty(value))
			{
				try
				{
					// "5,2" yields task 5 and form 2; a value with no comma or with non-numeric
					// parts throws here, and the catch turns that into the corrupt-file exception.
					string[] splitedValue = value.Split(new char[] { ',' });
					ancestorTaskIsn = Int32.Parse(splitedValue[0]);
					ancestorFormIsn = Int32.Parse(splitedValue[1]);
				}
				catch
				{
					string path = Directory.GetCurrentDirectory();
					string projectName = ProjectManager.Instance.MainComponent.ApplicationPropertiesInfo.Element.GetWebProjectName;
					throw new AncestorFormInformationException(path + "\\" + projectName + ".suo file is corrupt. Please delete the file and restart the studio.");
				}
			}
		}

		public void Clear()
		{
			ancestorFormDictionary.Clear();
		}

		public void Cleanup()
		{
			Clear();
			// Unlike Clear, this also drops the dictionary itself.
			ancestorFormDictionary = null;
		}

		#region Private methods
		private string GetKey(FormData editableFormData)
		{
			return string.Format("{0},{1},{2}", editableFormData.Task.Program.Isn,
												editableFormData.Task.TaskId.subtaskIsn,
												editableFormData.Isn);
		}

		/// <summary>
		/// A null ancestor gives null, which SetSelectedAncestor treats as a removal.
		/// </summary>
		private string GetValue(FormData ancestorFormData)
		{
			if (ancestorFormData == null)
				return null;
			else
				return string.Format("{0},{1}", ancestorFormData.Task.TaskId.subtaskIsn,
												ancestorFormData.Isn);
		}
		#endregion
	}

	public class AncestorFormInformationException : Exception
	{
		public AncestorFormInformationException(string errorMessage)
			: base(errorMessage)
		{
		}
	}
}
