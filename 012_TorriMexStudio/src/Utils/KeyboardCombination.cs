/*
 * Builds a key combination as a WinForms Keys bit mask, one key at a time, from WPF Key values.
 * Modifier keys become the Control, Shift or Alt flags. Other keys become virtual-key codes. Each
 * is ORed into one field until Clear or Remove changes it. The status and validity properties read
 * that field, and validity also asks KeyboardCodeConverter.
 */
using System;
using System.Windows.Input;
using System.Windows.Forms;
using System.Windows.Threading;
using TorriMex.Common.Utils;

namespace TorriMex.Studio.Utils
{
	public class KeyboardCombination
	{
		Keys keyboardCombination;

		public KeyboardCombination()
			: this(Keys.None)
		{
		}

		public KeyboardCombination(Keys keys)
		{
			this.keyboardCombination = keys;
		}

		public KeyboardCombinationStatus KeyCombinationStatus
		{
			get
			{
				if (this.keyboardCombination == Keys.None)
				{
					return KeyboardCombinationStatus.Empty;
				}
				// Keys.KeyCode keeps only the key-code bits, so Control|Shift is Incomplete while
				// Control|A is Complete.
				if ((this.keyboardCombination & Keys.KeyCode) != Keys.None)
				{
					return KeyboardCombinationStatus.Complete;
				}
				else
				{
					return KeyboardCombinationStatus.Incomplete;
				}
			}
		}

		public bool IsValidCombination
		{
			get
			{
				// Only complete combinations reach the converter check.
				if (this.KeyCombinationStatus != KeyboardCombinationStatus.Complete)
				{
					return false;
				}
				return KeyboardCodeConverter.IsValidMagicKeyCombination(this.KeyCombination);
			}
		}

		public Keys KeyCombination
		{
			get
			{
				return this.keyboardCombination;
			}
		}

		public void AddKey(Key key)
		{
			ModifierKeys mods = Keyboard.Modifiers;
			Keys modifierKey;
			if (IsModifierKey(key, out modifierKey))
			{
				// For LWin or RWin, modifierKey stays None, so nothing is added.
				Add(modifierKey);
			}
			else
			{
				Add((Keys)KeyInterop.VirtualKeyFromKey(key));
			}
		}

		[Obsolete("Use the other AddKey() method with the Key type as input paramter. This method was not tested.")]
		public void AddKey(Keys key)
		{
			Keys modifierKey;
			if (IsModifierKey(key, out modifierKey))
			{
				Add(modifierKey);
			}
			else
			{
				Add(key);
			}
		}

		void Add(Keys key)
		{
			// ORing makes a repeated add of the same key leave the mask unchanged.
			this.keyboardCombination = this.keyboardCombination | key;
			Console.WriteLine("Key=[{0}] combination=[{1}]", key.ToString(), this.KeyCombination.ToString());
		}

		public void Clear()
		{
			this.keyboardCombination = Keys.None;
		}

		public bool Remove(Keys key)
		{
			// The mask changes and true is returned only when ContainsKey finds the key.
			if (ContainsKey(key))
			{
				this.keyboardCombination = this.keyboardCombination.Remove(key);
				return true;
			}
			return false;
		}

		static bool IsModifierKey(Key key)
		{
			Keys modifierKey;
			return KeyboardCombination.IsModifierKey(key, out modifierKey);
		}

		static bool IsModifierKey(Key key, out Keys modifier)
		{
			modifier = Keys.None;
			// Windows keys report true but leave modifier as None, so callers add no flag for
			// them.
			if (key == Key.LWin || key == Key.RWin)
			{
				return true;
			}

			switch (key)
			{
				case Key.LeftCtrl:
				case Key.RightCtrl:
					modifier = Keys.Control;
					break;
				case Key.LeftShift:
				case Key.RightShift:
					modifier = Keys.Shift;
					break;
				case Key.LeftAlt:
				case Key.RightAlt:
					modifier = Keys.Alt;
					break;
				default:
					modifier = Keys.None;
					break;
			}
			return modifier != Keys.None;
		}

		bool IsModifierKey(Keys key, out Keys modifier)
		{
			modifier = Keys.None;
			if (key == Keys.LWin || key == Keys.RWin)
			{
				return true;
			}

			// Generic, left and right variants map to one flag, and Menu stands for Alt.
			switch (key)
			{
				case Keys.ControlKey:
				case Keys.LControlKey:
				case Keys.RControlKey:
					modifier = Keys.Control;
					break;
				case Keys.ShiftKey:
				case Keys.LShiftKey:
				case Keys.RShiftKey:
					modifier = Keys.Shift;
					break;
				case Keys.Menu:
				case Keys.LMenu:
				case Keys.RMenu:
					modifier = Keys.Alt;
					break;
				default:
					modifier = Keys.None;
					break;
			}
			return modifier != Keys.None;
		}

		bool ContainsKey(Keys key)
		{
			return this.keyboardCombination.Has(key);
		}
	}
}
