namespace com.torrimex.controls.utils.enums
{
   /// <summary>
   /// Virtual key codes of the keys sent with Utils.SendKey.
   /// </summary>
   public enum VirtualKeyShort : short
   {
      KEY_LEFT = 0x25,
      KEY_UP = 0x26,
      KEY_RIGHT = 0x27,
      KEY_DOWN = 0x28
   }
}
