/*
 * Row type for one template tag in a task table, exposing Name and RepeatIndex as columns whose
 * headers come from resource keys. Data is filled from the DLL struct: ConvertFromDllElement
 * copies the isn, turns the native name into a managed string through MarshalObject, and copies
 * the repeat index into the backing fields.
 */
using static TorriMex.Studio.Bridge.StudioDllWrapper;
using TorriMex.Studio.DataElement;
using TorriMex.Studio.Utils;
using TorriMex.Studio.Builders;
using TorriMex.Studio.Navigation;

namespace TorriMex.Studio.Program.Forms
{
	class TemplateTag : TaskTableDataElementBase<TEMPLATE_TAG_ITEM>, IItemName
	{
		private string name;
		private int repeatIndex;

		public TemplateTag(Task task) : base(task){}

		[ColumnProperties(HeaderResourceKey="Name_s")]
        public string Name
        {
            get { return name; }
            set
            {
            }
        }

		[ColumnProperties(HeaderResourceKey="ReapeatIndex_s")]
        public int RepeatIndex
        {
            get { return repeatIndex; }
            set
            {
            }
        }

        /// <summary>
        /// Isn and HeaderIsn are auto-properties overriding the base; only Isn is assigned in this
        /// class, during conversion from the DLL element.
        /// </summary>
        public override int Isn
        {
            get;
            set;
        }

        public override int HeaderIsn
        {
            get;
            set;
        }

		protected override void ConvertFromDllElement(TEMPLATE_TAG_ITEM dllElement)
		{
			this.Isn = dllElement.isn;
			name = MarshalObject.UnmarshalAndFreeUnicode(dllElement.name);
			repeatIndex = dllElement.repeatIndex;
		}

		protected override void ConvertToDllElement(TEMPLATE_TAG_ITEM dllElement)
		{
		}
	}
}
