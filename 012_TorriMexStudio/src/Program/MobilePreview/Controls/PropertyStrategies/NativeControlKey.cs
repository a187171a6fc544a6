/*
 * Dictionary key pairing a control type with an OS type; two keys are equal when the hash codes of
 * their combined type-name-and-OS strings match.
 */
using System;
using com.torrimex.util;

namespace TorriMex.Studio.Program.MobilePreview.Controls.PropertyStrategies
{
	internal class NativeControlKey
	{
		private Type controltype;
		private OSType osType;

		public NativeControlKey(Type controltype, OSType osType)
		{
			this.controltype = controltype;
			this.osType = osType;
		}

		public override string ToString()
		{
			// Concatenates the type name and the OS name with no separator.
			return controltype.ToString() + osType.ToString();
		}

		public override bool Equals(object obj)
		{
			if (obj == null || !(obj is NativeControlKey))
				return false;

			return (obj.GetHashCode() == GetHashCode());
		}

		public override int GetHashCode()
		{
			return ToString().GetHashCode();
		}

    }
}
