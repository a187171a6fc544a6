/*
 * Translates in both directions between MagicKeyCombination values and Windows Forms Keys values
 * that carry a key code plus Shift, Control and Alt flags. The forward path uses the integer value
 * of a MagicKeyCombination as an index into keyboardInfoTable. It then adds the stored modifier
 * set to the stored key code through AppendKeyModifiers. The reverse path splits a Keys value into
 * its key code and its modifier flags, and reduces the flags to one MagicKeyModifiers value. It
 * then reads ascii2KbdMap with the key code as the row and that value as the column. Both tables
 * are static and positional, so row order, column order and the MagicKeyModifiers numbering must
 * stay in step with the lookups.
 */
using System;
using System.Windows.Forms;
using System.Diagnostics;
using TorriMex.Common.Utils;

namespace TorriMex.Studio.Utils
{
    /// <summary>
    /// Holds only static members: two lookup tables, the conversion methods and the state of the
    /// debug check. The class is not declared static, so instances can be created, but they carry
    /// no data of their own. Every caller therefore shares the same tables. The conversion methods
    /// only read the tables and never write to them, so calls do not depend on one another or on
    /// their order. The one exception is DataStructureCheck, which records in a static flag that it
    /// has run.
    /// </summary>
    public class KeyboardCodeConverter
    {
        /// <summary>
        /// Collapses the Shift, Control and Alt flags of a Keys value into one of seven cases, one
        /// for each supported modifier set. The numeric value of each member is used directly as a
        /// column index into ascii2KbdMap. The declaration order here must therefore match that
        /// table's column order: None 0, Control 1, Shift 2, Alt 3, ShiftControl 4, AltControl 5,
        /// AltShift 6. Inserting or reordering a member would shift every column lookup. No member
        /// stands for all three modifiers at once; GetMagicKeyModifiers turns that case into None.
        /// </summary>
        private enum MagicKeyModifiers : int
        {
            /// <summary>
            /// Value 0, no modifier. It selects the first (Normal) column of ascii2KbdMap.
            /// AppendKeyModifiers returns the key code unchanged for it, which is also how the
            /// Unknown rows of keyboardInfoTable produce Keys.None.
            /// </summary>
            None,
            /// <summary>
            /// Value 1, Control alone: the Ctrl column of ascii2KbdMap. AppendKeyModifiers adds
            /// Keys.Control for it.
            /// </summary>
            Control,
            /// <summary>
            /// Value 2, Shift alone: the Shift column. In ascii2KbdMap that column is Invalid for
            /// letters and digits, so Shift with a letter or digit gives no MagicKeyCombination.
            /// </summary>
            Shift,
            /// <summary>
            /// Value 3, Alt alone: the Alt column. AppendKeyModifiers adds Keys.Alt for it.
            /// </summary>
            Alt,
            /// <summary>
            /// Value 4, Shift and Control together. GetMagicKeyModifiers tests this pair before
            /// Control or Shift alone, so the pair is not mistaken for a single modifier.
            /// </summary>
            ShiftControl,
            /// <summary>
            /// Value 5, Control and Alt together. It is the first pair tested in
            /// GetMagicKeyModifiers, right after the three-flag case.
            /// </summary>
            AltControl,
            /// <summary>
            /// Value 6, Alt and Shift together. It is the last column index, so each ascii2KbdMap
            /// row needs exactly seven cells, and the index stays in range for every member.
            /// </summary>
            AltShift
        }

        /// <summary>
        /// One row of keyboardInfoTable: the MagicKeyCombination number the row stands for, the
        /// bare key code and the modifier set to add to it. It is a value type, so assigning a row
        /// to a variable copies it, and changes to the copy leave the table as it was. The foreach
        /// loop in DataStructureCheck works on such copies. GetKeyCombination reads the fields
        /// straight from the array element.
        /// </summary>
        private struct MagicKeyboardCode
        {

            /// <summary>
            /// Constructor
            /// </summary>
            /// <param name="magicKeyCombination">Magic Key Combination</param>
            /// <param name="keyCode">Win32 Virtual Key Code</param>
            /// <param name="magicKeyModifiers">Key modifiers without the key code</param>
            public MagicKeyboardCode(int magicKeyCombination, Keys keyCode, MagicKeyModifiers magicKeyModifiers)
            {
                // Stores the row's own number. In this class only DataStructureCheck reads it,
                // comparing it with the row's position. GetKeyCombination finds rows by position
                // and never looks at this field.
                MagicKeyCombination = magicKeyCombination;
                // The modifier set is kept apart from the key code. AppendKeyModifiers builds the
                // combined Keys value on demand, and the table rows themselves stay free of
                // modifier flag bits.
                MagicKeyModifiers = magicKeyModifiers;
                // Holds the bare key code, with Keys.None marking a placeholder row. Many rows
                // share one key code and differ only in their modifier set.
                KeyCode = keyCode;
            }

            /// <summary>
            /// Declared as int rather than as MagicKeyCombination, so the first column of the table
            /// is written as plain numbers. DataStructureCheck compares it with an int counter and
            /// needs no cast.
            /// </summary>
            public int MagicKeyCombination;
            /// <summary>
            /// Selects which flags AppendKeyModifiers adds to KeyCode. It stays None for rows whose
            /// key is used without a modifier and for Unknown rows.
            /// </summary>
            public MagicKeyModifiers MagicKeyModifiers;
            /// <summary>
            /// Read by GetKeyCombination as the base key to which the modifiers are then added.
            /// </summary>
            public Keys KeyCode;
        }


        /// <summary>
        /// Indexed by the integer value of a MagicKeyCombination, so the entry at position n must
        /// carry n as its first argument; DataStructureCheck checks this. Rows come in runs of one
        /// key family with one modifier set: for example, Ctrl letters at 8 to 33, Alt letters at
        /// 34 to 59, plain F1 to F10 at 80 to 89, and Alt+Shift F1 to F12 at 365 to 376. A single
        /// key code appears under several modifier sets: Keys.F1 sits at 80, 90, 100, 110, 341, 353
        /// and 365. The last row is 380, so there are 381 rows.
        /// </summary>
        private static readonly MagicKeyboardCode[] keyboardInfoTable =
        {
                    // Offset                             // Magic Key Name Mnemonic
                    new MagicKeyboardCode(0,          Keys.None,    /* Unknown */              MagicKeyModifiers.None),
                    new MagicKeyboardCode(1,          Keys.None,    /* Unknown */              MagicKeyModifiers.None),
                    new MagicKeyboardCode(2,          Keys.None,    /* Unknown */              MagicKeyModifiers.None),
                    new MagicKeyboardCode(3,          Keys.None,    /* Unknown */              MagicKeyModifiers.None),
                    new MagicKeyboardCode(4,          Keys.None,    /* Unknown */              MagicKeyModifiers.None),
                    new MagicKeyboardCode(5,          Keys.None,    /* Unknown */              MagicKeyModifiers.None),
                    new MagicKeyboardCode(6,          Keys.None,    /* Unknown */              MagicKeyModifiers.None),
                    new MagicKeyboardCode(7,          Keys.None,    /* Unknown */              MagicKeyModifiers.None),
                    new MagicKeyboardCode(8,          Keys.A,     /* Ctrl_A */                  MagicKeyModifiers.Control),
                    new MagicKeyboardCode(9,          Keys.B,     /* Ctrl_B */                  MagicKeyModifiers.Control),
                    new MagicKeyboardCode(10,         Keys.C,     /* Ctrl_C */                  MagicKeyModifiers.Control),
                    new MagicKeyboardCode(11,         Keys.D,     /* Ctrl_D */                  MagicKeyModifiers.Control),
                    new MagicKeyboardCode(12,         Keys.E,     /* Ctrl_E */                  MagicKeyModifiers.Control),
                    new MagicKeyboardCode(13,         Keys.F,     /* Ctrl_F */                  MagicKeyModifiers.Control),
                    new MagicKeyboardCode(14,         Keys.G,     /* Ctrl_G */                  MagicKeyModifiers.Control),
                    new MagicKeyboardCode(15,         Keys.H,     /* Ctrl_H */                  MagicKeyModifiers.Control),
                    new MagicKeyboardCode(16,         Keys.I,     /* Ctrl_I */                  MagicKeyModifiers.Control),
                    new MagicKeyboardCode(17,         Keys.J,     /* Ctrl_J */                  MagicKeyModifiers.Control),
                    new MagicKeyboardCode(18,         Keys.K,     /* Ctrl_K */                  MagicKeyModifiers.Control),
                    new MagicKeyboardCode(19,         Keys.L,     /* Ctrl_L */                  MagicKeyModifiers.Control),
                    new MagicKeyboardCode(20,         Keys.M,     /* Ctrl_M */                  MagicKeyModifiers.Control),
                    new MagicKeyboardCode(21,         Keys.N,     /* Ctrl_N */                  MagicKeyModifiers.Control),
                    new MagicKeyboardCode(22,         Keys.O,     /* Ctrl_O */                  MagicKeyModifiers.Control),
                    new MagicKeyboardCode(23,         Keys.P,     /* Ctrl_P */                  MagicKeyModifiers.Control),
                    new MagicKeyboardCode(24,         Keys.Q,     /* Ctrl_Q */                  MagicKeyModifiers.Control),
                    new MagicKeyboardCode(25,         Keys.R,     /* Ctrl_R */                  MagicKeyModifiers.Control),
                    new MagicKeyboardCode(26,         Keys.S,     /* Ctrl_S */                  MagicKeyModifiers.Control),
                    new MagicKeyboardCode(27,         Keys.T,     /* Ctrl_T */                  MagicKeyModifiers.Control),
                    new MagicKeyboardCode(28,         Keys.U,     /* Ctrl_U */                  MagicKeyModifiers.Control),
                    new MagicKeyboardCode(29,         Keys.V,     /* Ctrl_V */                  MagicKeyModifiers.Control),
                    new MagicKeyboardCode(30,         Keys.W,     /* Ctrl_W */                  MagicKeyModifiers.Control),
                    new MagicKeyboardCode(31,         Keys.X,     /* Ctrl_X */                  MagicKeyModifiers.Control),
                    new MagicKeyboardCode(32,         Keys.Y,     /* Ctrl_Y */                  MagicKeyModifiers.Control),
                    new MagicKeyboardCode(33,         Keys.Z,     /* Ctrl_Z */                  MagicKeyModifiers.Control),
                    new MagicKeyboardCode(34,         Keys.A,     /* Alt_A */                   MagicKeyModifiers.Alt),
                    new MagicKeyboardCode(35,         Keys.B,     /* Alt_B */                   MagicKeyModifiers.Alt),
                    new MagicKeyboardCode(36,         Keys.C,     /* Alt_C */                   MagicKeyModifiers.Alt),
                    new MagicKeyboardCode(37,         Keys.D,     /* Alt_D */                   MagicKeyModifiers.Alt),
                    new MagicKeyboardCode(38,         Keys.E,     /* Alt_E */                   MagicKeyModifiers.Alt),
                    new MagicKeyboardCode(39,         Keys.F,     /* Alt_F */                   MagicKeyModifiers.Alt),
                    new MagicKeyboardCode(40,         Keys.G,     /* Alt_G */                   MagicKeyModifiers.Alt),
                    new MagicKeyboardCode(41,         Keys.H,     /* Alt_H */                   MagicKeyModifiers.Alt),
                    new MagicKeyboardCode(42,         Keys.I,     /* Alt_I */                   MagicKeyModifiers.Alt),
                    new MagicKeyboardCode(43,         Keys.J,     /* Alt_J */                   MagicKeyModifiers.Alt),
                    new MagicKeyboardCode(44,         Keys.K,     /* Alt_K */                   MagicKeyModifiers.Alt),
                    new MagicKeyboardCode(45,         Keys.L,     /* Alt_L */                   MagicKeyModifiers.Alt),
                    new MagicKeyboardCode(46,         Keys.M,     /* Alt_M */                   MagicKeyModifiers.Alt),
                    new MagicKeyboardCode(47,         Keys.N,     /* Alt_N */                   MagicKeyModifiers.Alt),
                    new MagicKeyboardCode(48,         Keys.O,     /* Alt_O */                   MagicKeyModifiers.Alt),
                    new MagicKeyboardCode(49,         Keys.P,     /* Alt_P */                   MagicKeyModifiers.Alt),
                    new MagicKeyboardCode(50,         Keys.Q,     /* Alt_Q */                   MagicKeyModifiers.Alt),
                    new MagicKeyboardCode(51,         Keys.R,     /* Alt_R */                   MagicKeyModifiers.Alt),
                    new MagicKeyboardCode(52,         Keys.S,     /* Alt_S */                   MagicKeyModifiers.Alt),
                    new MagicKeyboardCode(53,         Keys.T,     /* Alt_T */                   MagicKeyModifiers.Alt),
                    new MagicKeyboardCode(54,         Keys.U,     /* Alt_U */                   MagicKeyModifiers.Alt),
                    new MagicKeyboardCode(55,         Keys.V,     /* Alt_V */                   MagicKeyModifiers.Alt),
                    new MagicKeyboardCode(56,         Keys.W,     /* Alt_W */                   MagicKeyModifiers.Alt),
                    new MagicKeyboardCode(57,         Keys.X,     /* Alt_X */                   MagicKeyModifiers.Alt),
                    new MagicKeyboardCode(58,         Keys.Y,     /* Alt_Y */                   MagicKeyModifiers.Alt),
                    new MagicKeyboardCode(59,         Keys.Z,     /* Alt_Z */                   MagicKeyModifiers.Alt),
                    new MagicKeyboardCode(60,         Keys.D0,    /* Ctrl_0 */                  MagicKeyModifiers.Control),
                    new MagicKeyboardCode(61,         Keys.D1,    /* Ctrl_1 */                  MagicKeyModifiers.Control),
                    new MagicKeyboardCode(62,         Keys.D2,    /* Ctrl_2 */                  MagicKeyModifiers.Control),
                    new MagicKeyboardCode(63,         Keys.D3,    /* Ctrl_3 */                  MagicKeyModifiers.Control),
                    new MagicKeyboardCode(64,         Keys.D4,    /* Ctrl_4 */                  MagicKeyModifiers.Control),
                    new MagicKeyboardCode(65,         Keys.D5,    /* Ctrl_5 */                  MagicKeyModifiers.Control),
                    new MagicKeyboardCode(66,         Keys.D6,    /* Ctrl_6 */                  MagicKeyModifiers.Control),
                    new MagicKeyboardCode(67,         Keys.D7,    /* Ctrl_7 */                  MagicKeyModifiers.Control),
                    new MagicKeyboardCode(68,         Keys.D8,    /* Ctrl_8 */                  MagicKeyModifiers.Control),
                    new MagicKeyboardCode(69,         Keys.D9,    /* Ctrl_9 */                  MagicKeyModifiers.Control),
                    new MagicKeyboardCode(70,         Keys.D0,    /* Alt_0 */                   MagicKeyModifiers.Alt),
                    new MagicKeyboardCode(71,         Keys.D1,    /* Alt_1 */                   MagicKeyModifiers.Alt),
                    new MagicKeyboardCode(72,         Keys.D2,    /* Alt_2 */                   MagicKeyModifiers.Alt),
                    new MagicKeyboardCode(73,         Keys.D3,    /* Alt_3 */                   MagicKeyModifiers.Alt),
                    new MagicKeyboardCode(74,         Keys.D4,    /* Alt_4 */                   MagicKeyModifiers.Alt),
                    new MagicKeyboardCode(75,         Keys.D5,    /* Alt_5 */                   MagicKeyModifiers.Alt),
                    new MagicKeyboardCode(76,         Keys.D6,    /* Alt_6 */                   MagicKeyModifiers.Alt),
                    new MagicKeyboardCode(77,         Keys.D7,    /* Alt_7 */                   MagicKeyModifiers.Alt),
                    new MagicKeyboardCode(78,         Keys.D8,    /* Alt_8 */                   MagicKeyModifiers.Alt),
                    new MagicKeyboardCode(79,         Keys.D9,    /* Alt_9 */                   MagicKeyModifiers.Alt),
                    new MagicKeyboardCode(80,         Keys.F1,    /* F1 */                      MagicKeyModifiers.None),
                    new MagicKeyboardCode(81,         Keys.F2,    /* F2 */                      MagicKeyModifiers.None),
                    new MagicKeyboardCode(82,         Keys.F3,    /* F3 */                      MagicKeyModifiers.None),
                    new MagicKeyboardCode(83,         Keys.F4,    /* F4 */                      MagicKeyModifiers.None),
                    new MagicKeyboardCode(84,         Keys.F5,    /* F5 */                      MagicKeyModifiers.None),
                    new MagicKeyboardCode(85,         Keys.F6,    /* F6 */                      MagicKeyModifiers.None),
                    new MagicKeyboardCode(86,         Keys.F7,    /* F7 */                      MagicKeyModifiers.None),
                    new MagicKeyboardCode(87,         Keys.F8,    /* F8 */                      MagicKeyModifiers.None),
                    new MagicKeyboardCode(88,         Keys.F9,    /* F9 */                      MagicKeyModifiers.None),
                    new MagicKeyboardCode(89,         Keys.F10,     /* F10 */                   MagicKeyModifiers.None),
                    new MagicKeyboardCode(90,         Keys.F1,    /* Shift_F1 */                MagicKeyModifiers.Shift),
                    new MagicKeyboardCode(91,         Keys.F2,    /* Shift_F2 */                MagicKeyModifiers.Shift),
                    new MagicKeyboardCode(92,         Keys.F3,    /* Shift_F3 */                MagicKeyModifiers.Shift),
                    new MagicKeyboardCode(93,         Keys.F4,    /* Shift_F4 */                MagicKeyModifiers.Shift),
                    new MagicKeyboardCode(94,         Keys.F5,    /* Shift_F5 */                MagicKeyModifiers.Shift),
                    new MagicKeyboardCode(95,         Keys.F6,    /* Shift_F6 */                MagicKeyModifiers.Shift),
                    new MagicKeyboardCode(96,         Keys.F7,    /* Shift_F7 */                MagicKeyModifiers.Shift),
                    new MagicKeyboardCode(97,         Keys.F8,    /* Shift_F8 */                MagicKeyModifiers.Shift),
                    new MagicKeyboardCode(98,         Keys.F9,    /* Shift_F9 */                MagicKeyModifiers.Shift),
                    new MagicKeyboardCode(99,         Keys.F10,     /* Shift_F10 */               MagicKeyModifiers.Shift),
                    new MagicKeyboardCode(100,        Keys.F1,    /* Ctrl_F1 */                 MagicKeyModifiers.Control),
                    new MagicKeyboardCode(101,        Keys.F2,    /* Ctrl_F2 */                 MagicKeyModifiers.Control),
                    new MagicKeyboardCode(102,        Keys.F3,    /* Ctrl_F3 */                 MagicKeyModifiers.Control),
                    new MagicKeyboardCode(103,        Keys.F4,    /* Ctrl_F4 */                 MagicKeyModifiers.Control),
                    new MagicKeyboardCode(104,        Keys.F5,    /* Ctrl_F5 */                 MagicKeyModifiers.Control),
                    new MagicKeyboardCode(105,        Keys.F6,    /* Ctrl_F6 */                 MagicKeyModifiers.Control),
                    new MagicKeyboardCode(106,        Keys.F7,    /* Ctrl_F7 */                 MagicKeyModifiers.Control),
                    new MagicKeyboardCode(107,        Keys.F8,    /* Ctrl_F8 */                 MagicKeyModifiers.Control),
                    new MagicKeyboardCode(108,        Keys.F9,    /* Ctrl_F9 */                 MagicKeyModifiers.Control),
                    new MagicKeyboardCode(109,        Keys.F10,     /* Ctrl_F10 */                MagicKeyModifiers.Control),
                    new MagicKeyboardCode(110,        Keys.F1,    /* Alt_F1    */               MagicKeyModifiers.Alt),
                    new MagicKeyboardCode(111,        Keys.F2,    /* Alt_F2 */                  MagicKeyModifiers.Alt),
                    new MagicKeyboardCode(112,        Keys.F3,    /* Alt_F3 */                  MagicKeyModifiers.Alt),
                    new MagicKeyboardCode(113,        Keys.F4,    /* Alt_F4 */                  MagicKeyModifiers.Alt),
                    new MagicKeyboardCode(114,        Keys.F5,    /* Alt_F5 */                  MagicKeyModifiers.Alt),
                    new MagicKeyboardCode(115,        Keys.F6,    /* Alt_F6 */                  MagicKeyModifiers.Alt),
                    new MagicKeyboardCode(116,        Keys.F7,    /* Alt_F7 */                  MagicKeyModifiers.Alt),
                    new MagicKeyboardCode(117,        Keys.F8,    /* Alt_F8 */                  MagicKeyModifiers.Alt),
                    new MagicKeyboardCode(118,        Keys.F9,    /* Alt_F9 */                  MagicKeyModifiers.Alt),
                    new MagicKeyboardCode(119,        Keys.F10,     /* Alt_F10 */                 MagicKeyModifiers.Alt),
                    new MagicKeyboardCode(120,        Keys.Home,    /* Home */                    MagicKeyModifiers.None),
                    new MagicKeyboardCode(121,        Keys.End,   /* End */                       MagicKeyModifiers.None),
                    new MagicKeyboardCode(122,        Keys.Up,    /* Up */                      MagicKeyModifiers.None),
                    new MagicKeyboardCode(123,        Keys.Down,    /* Down */                  MagicKeyModifiers.None),
                    new MagicKeyboardCode(124,        Keys.Left,    /* Left */                  MagicKeyModifiers.None),
                    new MagicKeyboardCode(125,        Keys.Right,   /* Right */                 MagicKeyModifiers.None),
                    new MagicKeyboardCode(126,        Keys.Prior,    /* PgUp */                 MagicKeyModifiers.None),
                    new MagicKeyboardCode(127,        Keys.Next,   /* PgDown */                  MagicKeyModifiers.None),
                    new MagicKeyboardCode(128,        Keys.Tab,          /* Tab */              MagicKeyModifiers.None),
                    new MagicKeyboardCode(129,        Keys.Escape,       /* Esc */              MagicKeyModifiers.None),
                    new MagicKeyboardCode(130,        Keys.Home,    /* Shift_Home */              MagicKeyModifiers.Shift),
                    new MagicKeyboardCode(131,        Keys.End,   /* Shift_End */                 MagicKeyModifiers.Shift),
                    new MagicKeyboardCode(132,        Keys.Up,    /* Shift_Up */                  MagicKeyModifiers.Shift),
                    new MagicKeyboardCode(133,        Keys.Down,  /* Shift_Down */                MagicKeyModifiers.Shift),
                    new MagicKeyboardCode(134,        Keys.Left,  /* Shift_Left */                MagicKeyModifiers.Shift),
                    new MagicKeyboardCode(135,        Keys.Right, /* Shift_Right */               MagicKeyModifiers.Shift),
                    new MagicKeyboardCode(136,        Keys.Prior,  /* Shift_PgUp */               MagicKeyModifiers.Shift),
                    new MagicKeyboardCode(137,        Keys.Next, /* Shift_PgDown */                MagicKeyModifiers.Shift),
                    new MagicKeyboardCode(138,        Keys.Tab, /* Shift_Tab */                    MagicKeyModifiers.Shift),
                    new MagicKeyboardCode(139,        Keys.Escape, /* Shift_Esc */                 MagicKeyModifiers.Shift),
                    new MagicKeyboardCode(140,        Keys.Home, /* Ctrl_Home */                   MagicKeyModifiers.Control),
                    new MagicKeyboardCode(141,        Keys.End, /* Ctrl_End */                     MagicKeyModifiers.Control),
                    new MagicKeyboardCode(142,        Keys.Up, /* Ctrl_Up */                       MagicKeyModifiers.Control),
                    new MagicKeyboardCode(143,        Keys.Down, /* Ctrl_Down */                   MagicKeyModifiers.Control),
                    new MagicKeyboardCode(144,        Keys.Left, /* Ctrl_Left */                   MagicKeyModifiers.Control),
                    new MagicKeyboardCode(145,        Keys.Right, /* Ctrl_Right */                 MagicKeyModifiers.Control),
                    new MagicKeyboardCode(146,        Keys.Prior, /* Ctrl_PgUp */                  MagicKeyModifiers.Control),
                    new MagicKeyboardCode(147,        Keys.Next, /* Ctrl_PgDown */                 MagicKeyModifiers.Control),
                    new MagicKeyboardCode(148,        Keys.Tab, /* Ctrl_Tab */                     MagicKeyModifiers.Control),
                    new MagicKeyboardCode(149,        Keys.Escape, /* Ctrl_Esc */                  MagicKeyModifiers.Control),
                    new MagicKeyboardCode(150,        Keys.Home, /* Alt_Home */                    MagicKeyModifiers.Alt),
                    new MagicKeyboardCode(151,        Keys.End, /* Alt_End */                      MagicKeyModifiers.Alt),
                    new MagicKeyboardCode(152,        Keys.Up, /* Alt_Up */                        MagicKeyModifiers.Alt),
                    new MagicKeyboardCode(153,        Keys.Down, /* Alt_Down */                    MagicKeyModifiers.Alt),
                    new MagicKeyboardCode(154,        Keys.Left, /* Alt_Left */                    MagicKeyModifiers.Alt),
                    new MagicKeyboardCode(155,        Keys.Right, /* Alt_Right */                  MagicKeyModifiers.Alt),
                    new MagicKeyboardCode(156,        Keys.Prior, /* Alt_PgUp */                   MagicKeyModifiers.Alt),
                    new MagicKeyboardCode(157,        Keys.Next, /* Alt_PgDown */                  MagicKeyModifiers.Alt),
                    new MagicKeyboardCode(158,        Keys.Tab, /* Alt_Tab */                      MagicKeyModifiers.Alt),
                    new MagicKeyboardCode(159,        Keys.Escape, /* Alt_Esc */                   MagicKeyModifiers.Alt),
                    new MagicKeyboardCode(160,        Keys.Delete,    /* Del */                 MagicKeyModifiers.None),
                    new MagicKeyboardCode(161,        Keys.Back,    /* Backspace */               MagicKeyModifiers.None),
                    new MagicKeyboardCode(162,        Keys.Enter,    /* Enter */                  MagicKeyModifiers.None),
                    new MagicKeyboardCode(163,        Keys.Add,  /* Plus*/                         MagicKeyModifiers.None),
                    new MagicKeyboardCode(164,        Keys.Subtract, /* Minus*/                    MagicKeyModifiers.None),
                    new MagicKeyboardCode(165,        Keys.Space,    /* Ctrl_Space */              MagicKeyModifiers.Control),
                    new MagicKeyboardCode(166,        Keys.None,    /* Unknown */                 MagicKeyModifiers.None),
                    new MagicKeyboardCode(167,        Keys.None,    /* Unknown */                 MagicKeyModifiers.None),
                    new MagicKeyboardCode(168,        Keys.None,    /* Unknown */                 MagicKeyModifiers.None),
                    new MagicKeyboardCode(169,        Keys.None,    /* Unknown */                 MagicKeyModifiers.None),
                    new MagicKeyboardCode(170,        Keys.None,    /* Unknown */                 MagicKeyModifiers.None),
                    new MagicKeyboardCode(171,        Keys.None,    /* Unknown */                 MagicKeyModifiers.None),
                    new MagicKeyboardCode(172,        Keys.None,    /* Unknown */                 MagicKeyModifiers.None),
                    new MagicKeyboardCode(173,        Keys.None,    /* Unknown */                 MagicKeyModifiers.None),
                    new MagicKeyboardCode(174,        Keys.None,    /* Unknown */                 MagicKeyModifiers.None),
                    new MagicKeyboardCode(175,        Keys.None,    /* Unknown */                 MagicKeyModifiers.None),
                    new MagicKeyboardCode(176,        Keys.None,    /* Unknown */                 MagicKeyModifiers.None),
                    new MagicKeyboardCode(177,        Keys.None,    /* Unknown */                 MagicKeyModifiers.None),
                    new MagicKeyboardCode(178,        Keys.None,    /* Unknown */                 MagicKeyModifiers.None),
                    new MagicKeyboardCode(179,        Keys.None,    /* Unknown */                 MagicKeyModifiers.None),
                    new MagicKeyboardCode(180,        Keys.Insert,  /* Shift_Ins */                 MagicKeyModifiers.Shift),
                    new MagicKeyboardCode(181,        Keys.Insert,  /* Ctrl_Ins */                  MagicKeyModifiers.Control),
                    new MagicKeyboardCode(182,        Keys.Enter,   /* Ctrl_Enter */                MagicKeyModifiers.Control),
                    new MagicKeyboardCode(183,        Keys.Back,    /* Alt_Bckspc */                MagicKeyModifiers.Alt),
                    new MagicKeyboardCode(184,        Keys.Insert,  /* Ins */                       MagicKeyModifiers.None),
                    new MagicKeyboardCode(185,        Keys.Delete,  /* Shift_Del */                 MagicKeyModifiers.Shift),
                    new MagicKeyboardCode(186,        Keys.Tab,  /* Shift_Ctrl_Tab */               MagicKeyModifiers.ShiftControl),
                    new MagicKeyboardCode(187,        Keys.Q,       /* Alt_Ctrl_Q */              MagicKeyModifiers.AltControl),
                    new MagicKeyboardCode(188,        Keys.F11,    /* F11 */                      MagicKeyModifiers.None),
                    new MagicKeyboardCode(189,        Keys.F12,    /* F12 */                      MagicKeyModifiers.None),
                    new MagicKeyboardCode(190,        Keys.F11,    /* Shift_F11 */                MagicKeyModifiers.Shift),
                    new MagicKeyboardCode(191,        Keys.F12,    /* Shift_F12 */                MagicKeyModifiers.Shift),
                    new MagicKeyboardCode(192,        Keys.F11,    /* Ctrl_F11 */                 MagicKeyModifiers.Control),
                    new MagicKeyboardCode(193,        Keys.F12,    /* Ctrl_F12 */                 MagicKeyModifiers.Control),  
                    new MagicKeyboardCode(194,        Keys.F11,    /* Alt_F11 */                  MagicKeyModifiers.Alt),
                    new MagicKeyboardCode(195,        Keys.F12,    /* Alt_F12 */                  MagicKeyModifiers.Alt),
                    new MagicKeyboardCode(196,        Keys.Add,     /* Ctrl_Plus*/                  MagicKeyModifiers.Control),
                    new MagicKeyboardCode(197,        Keys.Subtract,  /* Ctrl_Minus*/               MagicKeyModifiers.Control),
                    new MagicKeyboardCode(198,        Keys.D0,    /* Shift_0 */                    MagicKeyModifiers.Shift),
                    new MagicKeyboardCode(199,        Keys.D1,    /* Shift_1 */                    MagicKeyModifiers.Shift),
                    new MagicKeyboardCode(200,        Keys.D2,    /* Shift_2 */                    MagicKeyModifiers.Shift),
                    new MagicKeyboardCode(201,        Keys.D3,    /* Shift_3 */                    MagicKeyModifiers.Shift),
                    new MagicKeyboardCode(202,        Keys.D4,    /* Shift_4 */                    MagicKeyModifiers.Shift),
                    new MagicKeyboardCode(203,        Keys.D5,    /* Shift_5 */                    MagicKeyModifiers.Shift),
                    new MagicKeyboardCode(204,        Keys.D6,    /* Shift_6 */                    MagicKeyModifiers.Shift),
                    new MagicKeyboardCode(205,        Keys.D7,    /* Shift_7 */                    MagicKeyModifiers.Shift),
                    new MagicKeyboardCode(206,        Keys.D8,    /* Shift_8 */                    MagicKeyModifiers.Shift),
                    new MagicKeyboardCode(207,        Keys.D9,    /* Shift_9 */                    MagicKeyModifiers.Shift),
                    new MagicKeyboardCode(208,        Keys.D0,    /* Shift_Ctrl_0 */               MagicKeyModifiers.ShiftControl),
                    new MagicKeyboardCode(209,        Keys.D1,    /* Shift_Ctrl_1 */               MagicKeyModifiers.ShiftControl),
                    new MagicKeyboardCode(210,        Keys.D2,    /* Shift_Ctrl_2 */               MagicKeyModifiers.ShiftControl),
                    new MagicKeyboardCode(211,        Keys.D3,    /* Shift_Ctrl_3 */               MagicKeyModifiers.ShiftControl),
                    new MagicKeyboardCode(212,        Keys.D4,    /* Shift_Ctrl_4 */               MagicKeyModifiers.ShiftControl),
                    new MagicKeyboardCode(213,        Keys.D5,    /* Shift_Ctrl_5 */               MagicKeyModifiers.ShiftControl),
                    new MagicKeyboardCode(214,        Keys.D6,    /* Shift_Ctrl_6 */               MagicKeyModifiers.ShiftControl),
                    new MagicKeyboardCode(215,        Keys.D7,    /* Shift_Ctrl_7 */               MagicKeyModifiers.ShiftControl),
                    new MagicKeyboardCode(216,        Keys.D8,    /* Shift_Ctrl_8 */               MagicKeyModifiers.ShiftControl),
                    new MagicKeyboardCode(217,        Keys.D9,    /* Shift_Ctrl_9 */               MagicKeyModifiers.ShiftControl),
                    new MagicKeyboardCode(218,        Keys.D0,    /* Alt_Ctrl_0 */                 MagicKeyModifiers.AltControl),
                    new MagicKeyboardCode(219,        Keys.D1,    /* Alt_Ctrl_1 */                 MagicKeyModifiers.AltControl),
                    new MagicKeyboardCode(220,        Keys.D2,    /* Alt_Ctrl_2 */                 MagicKeyModifiers.AltControl),
                    new MagicKeyboardCode(221,        Keys.D3,    /* Alt_Ctrl_3 */                 MagicKeyModifiers.AltControl),
                    new MagicKeyboardCode(222,        Keys.D4,    /* Alt_Ctrl_4 */                 MagicKeyModifiers.AltControl),
                    new MagicKeyboardCode(223,        Keys.D5,    /* Alt_Ctrl_5 */                 MagicKeyModifiers.AltControl),
                    new MagicKeyboardCode(224,        Keys.D6,    /* Alt_Ctrl_6 */                 MagicKeyModifiers.AltControl),
                    new MagicKeyboardCode(225,        Keys.D7,    /* Alt_Ctrl_7 */                 MagicKeyModifiers.AltControl),
                    new MagicKeyboardCode(226,        Keys.D8,    /* Alt_Ctrl_8 */                 MagicKeyModifiers.AltControl),
                    new MagicKeyboardCode(227,        Keys.D9,    /* Alt_Ctrl_9 */                 MagicKeyModifiers.AltControl),
                    new MagicKeyboardCode(228,        Keys.D0,    /* Alt_Shift_0 */                MagicKeyModifiers.AltShift),
                    new MagicKeyboardCode(229,        Keys.D1,    /* Alt_Shift_1 */                MagicKeyModifiers.AltShift),
                    new MagicKeyboardCode(230,        Keys.D2,    /* Alt_Shift_2 */                MagicKeyModifiers.AltShift),
                    new MagicKeyboardCode(231,        Keys.D3,    /* Alt_Shift_3 */                MagicKeyModifiers.AltShift),
                    new MagicKeyboardCode(232,        Keys.D4,    /* Alt_Shift_4 */                MagicKeyModifiers.AltShift),
                    new MagicKeyboardCode(233,        Keys.D5,    /* Alt_Shift_5 */                MagicKeyModifiers.AltShift),
                    new MagicKeyboardCode(234,        Keys.D6,    /* Alt_Shift_6 */                MagicKeyModifiers.AltShift),
                    new MagicKeyboardCode(235,        Keys.D7,    /* Alt_Shift_7 */                MagicKeyModifiers.AltShift),
                    new MagicKeyboardCode(236,        Keys.D8,    /* Alt_Shift_8 */                MagicKeyModifiers.AltShift),
                    new MagicKeyboardCode(237,        Keys.D9,    /* Alt_Shift_9 */                MagicKeyModifiers.AltShift),
                    new MagicKeyboardCode(238,        Keys.A,     /* Shift_A */                  MagicKeyModifiers.Shift),
                    new MagicKeyboardCode(239,        Keys.B,     /* Shift_B */                  MagicKeyModifiers.Shift),
                    new MagicKeyboardCode(240,        Keys.C,     /* Shift_C */                  MagicKeyModifiers.Shift),
                    new MagicKeyboardCode(241,        Keys.D,     /* Shift_D */                  MagicKeyModifiers.Shift),
                    new MagicKeyboardCode(242,        Keys.E,     /* Shift_E */                  MagicKeyModifiers.Shift),
                    new MagicKeyboardCode(243,        Keys.F,     /* Shift_F */                  MagicKeyModifiers.Shift),
                    new MagicKeyboardCode(244,        Keys.G,     /* Shift_G */                  MagicKeyModifiers.Shift),
                    new MagicKeyboardCode(245,        Keys.H,     /* Shift_H */                  MagicKeyModifiers.Shift),
                    new MagicKeyboardCode(246,        Keys.I,     /* Shift_I */                  MagicKeyModifiers.Shift),
                    new MagicKeyboardCode(247,        Keys.J,     /* Shift_J */                  MagicKeyModifiers.Shift),
                    new MagicKeyboardCode(248,        Keys.K,     /* Shift_K */                  MagicKeyModifiers.Shift),
                    new MagicKeyboardCode(249,        Keys.L,     /* Shift_L */                  MagicKeyModifiers.Shift),
                    new MagicKeyboardCode(250,        Keys.M,     /* Shift_M */                  MagicKeyModifiers.Shift),
                    new MagicKeyboardCode(251,        Keys.N,     /* Shift_N */                  MagicKeyModifiers.Shift),
                    new MagicKeyboardCode(252,        Keys.O,     /* Shift_O */                  MagicKeyModifiers.Shift),
                    new MagicKeyboardCode(253,        Keys.P,     /* Shift_P */                  MagicKeyModifiers.Shift),
                    new MagicKeyboardCode(254,        Keys.Q,     /* Shift_Q */                  MagicKeyModifiers.Shift),
                    new MagicKeyboardCode(255,        Keys.R,     /* Shift_R */                  MagicKeyModifiers.Shift),
                    new MagicKeyboardCode(256,        Keys.S,     /* Shift_S */                  MagicKeyModifiers.Shift),
                    new MagicKeyboardCode(257,        Keys.T,     /* Shift_T */                  MagicKeyModifiers.Shift),
                    new MagicKeyboardCode(258,        Keys.U,     /* Shift_U */                  MagicKeyModifiers.Shift),
                    new MagicKeyboardCode(259,        Keys.V,     /* Shift_V */                  MagicKeyModifiers.Shift),
                    new MagicKeyboardCode(260,        Keys.W,     /* Shift_W */                  MagicKeyModifiers.Shift),
                    new MagicKeyboardCode(261,        Keys.X,     /* Shift_X */                  MagicKeyModifiers.Shift),
                    new MagicKeyboardCode(262,        Keys.Y,     /* Shift_Y */                  MagicKeyModifiers.Shift),
                    new MagicKeyboardCode(263,        Keys.Z,     /* Shift_Z */                  MagicKeyModifiers.Shift),
                    new MagicKeyboardCode(264,        Keys.A,     /* Shift_Ctrl_A */             MagicKeyModifiers.ShiftControl),
                    new MagicKeyboardCode(265,        Keys.B,     /* Shift_Ctrl_B */             MagicKeyModifiers.ShiftControl),
                    new MagicKeyboardCode(266,        Keys.C,     /* Shift_Ctrl_C */             MagicKeyModifiers.ShiftControl),
                    new MagicKeyboardCode(267,        Keys.D,     /* Shift_Ctrl_D */             MagicKeyModifiers.ShiftControl),
                    new MagicKeyboardCode(268,        Keys.E,     /* Shift_Ctrl_E */             MagicKeyModifiers.ShiftControl),
                    new MagicKeyboardCode(269,        Keys.F,     /* Shift_Ctrl_F */             MagicKeyModifiers.ShiftControl),
                    new MagicKeyboardCode(270,        Keys.G,     /* Shift_Ctrl_G */             MagicKeyModifiers.ShiftControl),
                    new MagicKeyboardCode(271,        Keys.H,     /* Shift_Ctrl_H */             MagicKeyModifiers.ShiftControl),
                    new MagicKeyboardCode(272,        Keys.I,     /* Shift_Ctrl_I */             MagicKeyModifiers.ShiftControl),
                    new MagicKeyboardCode(273,        Keys.J,     /* Shift_Ctrl_J */             MagicKeyModifiers.ShiftControl),
                    new MagicKeyboardCode(274,        Keys.K,     /* Shift_Ctrl_K */             MagicKeyModifiers.ShiftControl),
                    new MagicKeyboardCode(275,        Keys.L,     /* Shift_Ctrl_L */             MagicKeyModifiers.ShiftControl),
                    new MagicKeyboardCode(276,        Keys.M,     /* Shift_Ctrl_M */             MagicKeyModifiers.ShiftControl),
                    new MagicKeyboardCode(277,        Keys.N,     /* Shift_Ctrl_N */             MagicKeyModifiers.ShiftControl),
                    new MagicKeyboardCode(278,        Keys.O,     /* Shift_Ctrl_O */             MagicKeyModifiers.ShiftControl),
                    new MagicKeyboardCode(279,        Keys.P,     /* Shift_Ctrl_P */             MagicKeyModifiers.ShiftControl),
                    new MagicKeyboardCode(280,        Keys.Q,     /* Shift_Ctrl_Q */             MagicKeyModifiers.ShiftControl),
                    new MagicKeyboardCode(281,        Keys.R,     /* Shift_Ctrl_R */             MagicKeyModifiers.ShiftControl),
                    new MagicKeyboardCode(282,        Keys.S,     /* Shift_Ctrl_S */             MagicKeyModifiers.ShiftControl),
                    new MagicKeyboardCode(283,        Keys.T,     /* Shift_Ctrl_T */             MagicKeyModifiers.ShiftControl),
                    new MagicKeyboardCode(284,        Keys.U,     /* Shift_Ctrl_U */             MagicKeyModifiers.ShiftControl),
                    new MagicKeyboardCode(285,        Keys.V,     /* Shift_Ctrl_V */             MagicKeyModifiers.ShiftControl),
                    new MagicKeyboardCode(286,        Keys.W,     /* Shift_Ctrl_W */             MagicKeyModifiers.ShiftControl),
                    new MagicKeyboardCode(287,        Keys.X,     /* Shift_Ctrl_X */             MagicKeyModifiers.ShiftControl),
                    new MagicKeyboardCode(288,        Keys.Y,     /* Shift_Ctrl_Y */             MagicKeyModifiers.ShiftControl),
                    new MagicKeyboardCode(289,        Keys.Z,     /* Shift_Ctrl_Z */             MagicKeyModifiers.ShiftControl),
                    new MagicKeyboardCode(290,        Keys.A,     /* Alt_Ctrl_A */               MagicKeyModifiers.AltControl),
                    new MagicKeyboardCode(291,        Keys.B,     /* Alt_Ctrl_B */               MagicKeyModifiers.AltControl),
                    new MagicKeyboardCode(292,        Keys.C,     /* Alt_Ctrl_C */               MagicKeyModifiers.AltControl),
                    new MagicKeyboardCode(293,        Keys.D,     /* Alt_Ctrl_D */               MagicKeyModifiers.AltControl),
                    new MagicKeyboardCode(294,        Keys.E,     /* Alt_Ctrl_E */               MagicKeyModifiers.AltControl),
                    new MagicKeyboardCode(295,        Keys.F,     /* Alt_Ctrl_F */               MagicKeyModifiers.AltControl),
                    new MagicKeyboardCode(296,        Keys.G,     /* Alt_Ctrl_G */               MagicKeyModifiers.AltControl),
                    new MagicKeyboardCode(297,        Keys.H,     /* Alt_Ctrl_H */               MagicKeyModifiers.AltControl),
                    new MagicKeyboardCode(298,        Keys.I,     /* Alt_Ctrl_I */               MagicKeyModifiers.AltControl),
                    new MagicKeyboardCode(299,        Keys.J,     /* Alt_Ctrl_J */               MagicKeyModifiers.AltControl),
                    new MagicKeyboardCode(300,        Keys.K,     /* Alt_Ctrl_K */               MagicKeyModifiers.AltControl),
                    new MagicKeyboardCode(301,        Keys.L,     /* Alt_Ctrl_L */               MagicKeyModifiers.AltControl),
                    new MagicKeyboardCode(302,        Keys.M,     /* Alt_Ctrl_M */               MagicKeyModifiers.AltControl),
                    new MagicKeyboardCode(303,        Keys.N,     /* Alt_Ctrl_N */               MagicKeyModifiers.AltControl),
                    new MagicKeyboardCode(304,        Keys.O,     /* Alt_Ctrl_O */               MagicKeyModifiers.AltControl),
                    new MagicKeyboardCode(305,        Keys.P,     /* Alt_Ctrl_P */               MagicKeyModifiers.AltControl),
                    new MagicKeyboardCode(306,        Keys.R,     /* Alt_Ctrl_R */               MagicKeyModifiers.AltControl),
                    new MagicKeyboardCode(307,        Keys.S,     /* Alt_Ctrl_S */               MagicKeyModifiers.AltControl),
                    new MagicKeyboardCode(308,        Keys.T,     /* Alt_Ctrl_T */               MagicKeyModifiers.AltControl),
                    new MagicKeyboardCode(309,        Keys.U,     /* Alt_Ctrl_U */               MagicKeyModifiers.AltControl),
                    new MagicKeyboardCode(310,        Keys.V,     /* Alt_Ctrl_V */               MagicKeyModifiers.AltControl),
                    new MagicKeyboardCode(311,        Keys.W,     /* Alt_Ctrl_W */               MagicKeyModifiers.AltControl),
                    new MagicKeyboardCode(312,        Keys.X,     /* Alt_Ctrl_X */               MagicKeyModifiers.AltControl),
                    new MagicKeyboardCode(313,        Keys.Y,     /* Alt_Ctrl_Y */               MagicKeyModifiers.AltControl),
                    new MagicKeyboardCode(314,        Keys.Z,     /* Alt_Ctrl_Z */               MagicKeyModifiers.AltControl),
                    new MagicKeyboardCode(315,        Keys.A,     /* Alt_Shift_A */              MagicKeyModifiers.AltShift),
                    new MagicKeyboardCode(316,        Keys.B,     /* Alt_Shift_B */              MagicKeyModifiers.AltShift),
                    new MagicKeyboardCode(317,        Keys.C,     /* Alt_Shift_C */              MagicKeyModifiers.AltShift),
                    new MagicKeyboardCode(318,        Keys.D,     /* Alt_Shift_D */              MagicKeyModifiers.AltShift),
                    new MagicKeyboardCode(319,        Keys.E,     /* Alt_Shift_E */              MagicKeyModifiers.AltShift),
                    new MagicKeyboardCode(320,        Keys.F,     /* Alt_Shift_F */              MagicKeyModifiers.AltShift),
                    new MagicKeyboardCode(321,        Keys.G,     /* Alt_Shift_G */              MagicKeyModifiers.AltShift),
                    new MagicKeyboardCode(322,        Keys.H,     /* Alt_Shift_H */              MagicKeyModifiers.AltShift),
                    new MagicKeyboardCode(323,        Keys.I,     /* Alt_Shift_I */              MagicKeyModifiers.AltShift),
                    new MagicKeyboardCode(324,        Keys.J,     /* Alt_Shift_J */              MagicKeyModifiers.AltShift),
                    new MagicKeyboardCode(325,        Keys.K,     /* Alt_Shift_K */              MagicKeyModifiers.AltShift),
                    new MagicKeyboardCode(326,        Keys.L,     /* Alt_Shift_L */              MagicKeyModifiers.AltShift),
                    new MagicKeyboardCode(327,        Keys.M,     /* Alt_Shift_M */              MagicKeyModifiers.AltShift),
                    new MagicKeyboardCode(328,        Keys.N,     /* Alt_Shift_N */              MagicKeyModifiers.AltShift),
                    new MagicKeyboardCode(329,        Keys.O,     /* Alt_Shift_O */              MagicKeyModifiers.AltShift),
                    new MagicKeyboardCode(330,        Keys.P,     /* Alt_Shift_P */              MagicKeyModifiers.AltShift),
                    new MagicKeyboardCode(331,        Keys.Q,     /* Alt_Shift_Q */              MagicKeyModifiers.AltShift),
                    new MagicKeyboardCode(332,        Keys.R,     /* Alt_Shift_R */              MagicKeyModifiers.AltShift),
                    new MagicKeyboardCode(333,        Keys.S,     /* Alt_Shift_S */              MagicKeyModifiers.AltShift),
                    new MagicKeyboardCode(334,        Keys.T,     /* Alt_Shift_T */              MagicKeyModifiers.AltShift),
                    new MagicKeyboardCode(335,        Keys.U,     /* Alt_Shift_U */              MagicKeyModifiers.AltShift),
                    new MagicKeyboardCode(336,        Keys.V,     /* Alt_Shift_V */              MagicKeyModifiers.AltShift),
                    new MagicKeyboardCode(337,        Keys.W,     /* Alt_Shift_W */              MagicKeyModifiers.AltShift),
                    new MagicKeyboardCode(338,        Keys.X,     /* Alt_Shift_X */              MagicKeyModifiers.AltShift),
                    new MagicKeyboardCode(339,        Keys.Y,     /* Alt_Shift_Y */              MagicKeyModifiers.AltShift),
                    new MagicKeyboardCode(340,        Keys.Z,     /* Alt_Shift_Z */              MagicKeyModifiers.AltShift),
                    new MagicKeyboardCode(341,        Keys.F1,    /* Shift_Ctrl_F1 */            MagicKeyModifiers.ShiftControl),
                    new MagicKeyboardCode(342,        Keys.F2,    /* Shift_Ctrl_F2 */            MagicKeyModifiers.ShiftControl),
                    new MagicKeyboardCode(343,        Keys.F3,    /* Shift_Ctrl_F3 */            MagicKeyModifiers.ShiftControl),
                    new MagicKeyboardCode(344,        Keys.F4,    /* Shift_Ctrl_F4 */            MagicKeyModifiers.ShiftControl),
                    new MagicKeyboardCode(345,        Keys.F5,    /* Shift_Ctrl_F5 */            MagicKeyModifiers.ShiftControl),
                    new MagicKeyboardCode(346,        Keys.F6,    /* Shift_Ctrl_F6 */            MagicKeyModifiers.ShiftControl),
                    new MagicKeyboardCode(347,        Keys.F7,    /* Shift_Ctrl_F7 */            MagicKeyModifiers.ShiftControl),
                    new MagicKeyboardCode(348,        Keys.F8,    /* Shift_Ctrl_F8 */            MagicKeyModifiers.ShiftControl),
                    new MagicKeyboardCode(349,        Keys.F9,    /* Shift_Ctrl_F9 */            MagicKeyModifiers.ShiftControl),
                    new MagicKeyboardCode(350,        Keys.F10,     /* Shift_Ctrl_F10 */           MagicKeyModifiers.ShiftControl),
                    new MagicKeyboardCode(351,        Keys.F11,     /* Shift_Ctrl_F11 */           MagicKeyModifiers.ShiftControl),
                    new MagicKeyboardCode(352,        Keys.F12,     /* Shift_Ctrl_F12 */           MagicKeyModifiers.ShiftControl),
                    new MagicKeyboardCode(353,        Keys.F1,    /* Alt_Ctrl_F1 */              MagicKeyModifiers.AltControl),
                    new MagicKeyboardCode(354,        Keys.F2,    /* Alt_Ctrl_F2 */              MagicKeyModifiers.AltControl),
                    new MagicKeyboardCode(355,        Keys.F3,    /* Alt_Ctrl_F3 */              MagicKeyModifiers.AltControl),
                    new MagicKeyboardCode(356,        Keys.F4,    /* Alt_Ctrl_F4 */              MagicKeyModifiers.AltControl),
                    new MagicKeyboardCode(357,        Keys.F5,    /* Alt_Ctrl_F5 */              MagicKeyModifiers.AltControl),
                    new MagicKeyboardCode(358,        Keys.F6,    /* Alt_Ctrl_F6 */              MagicKeyModifiers.AltControl),
                    new MagicKeyboardCode(359,        Keys.F7,    /* Alt_Ctrl_F7 */              MagicKeyModifiers.AltControl),
                    new MagicKeyboardCode(360,        Keys.F8,    /* Alt_Ctrl_F8 */              MagicKeyModifiers.AltControl),
                    new MagicKeyboardCode(361,        Keys.F9,    /* Alt_Ctrl_F9 */              MagicKeyModifiers.AltControl),
                    new MagicKeyboardCode(362,        Keys.F10,   /* Alt_Ctrl_F10 */             MagicKeyModifiers.AltControl),
                    new MagicKeyboardCode(363,        Keys.F11,   /* Alt_Ctrl_F11 */             MagicKeyModifiers.AltControl),
                    new MagicKeyboardCode(364,        Keys.F12,   /* Alt_Ctrl_F12 */             MagicKeyModifiers.AltControl),
                    new MagicKeyboardCode(365,        Keys.F1,    /* Alt_Shift_F1 */             MagicKeyModifiers.AltShift),
                    new MagicKeyboardCode(366,        Keys.F2,    /* Alt_Shift_F2 */             MagicKeyModifiers.AltShift),
                    new MagicKeyboardCode(367,        Keys.F3,    /* Alt_Shift_F3 */             MagicKeyModifiers.AltShift),
                    new MagicKeyboardCode(368,        Keys.F4,    /* Alt_Shift_F4 */             MagicKeyModifiers.AltShift),
                    new MagicKeyboardCode(369,        Keys.F5,    /* Alt_Shift_F5 */             MagicKeyModifiers.AltShift),
                    new MagicKeyboardCode(370,        Keys.F6,    /* Alt_Shift_F6 */             MagicKeyModifiers.AltShift),
                    new MagicKeyboardCode(371,        Keys.F7,    /* Alt_Shift_F7 */             MagicKeyModifiers.AltShift),
                    new MagicKeyboardCode(372,        Keys.F8,    /* Alt_Shift_F8 */             MagicKeyModifiers.AltShift),
                    new MagicKeyboardCode(373,        Keys.F9,    /* Alt_Shift_F9 */             MagicKeyModifiers.AltShift),
                    new MagicKeyboardCode(374,        Keys.F10,   /* Alt_Shift_F10 */            MagicKeyModifiers.AltShift),
                    new MagicKeyboardCode(375,        Keys.F11,   /* Alt_Shift_F11 */            MagicKeyModifiers.AltShift),
                    new MagicKeyboardCode(376,        Keys.F12,   /* Alt_Shift_F12 */            MagicKeyModifiers.AltShift),
                    new MagicKeyboardCode(377,        Keys.None,    /* Unknown */                 MagicKeyModifiers.None),
                    new MagicKeyboardCode(378,        Keys.Enter,   /* Alt_Enter */                 MagicKeyModifiers.Alt),
                    new MagicKeyboardCode(379,        Keys.Pause,   /*  Ctrl_Pause */               MagicKeyModifiers.Control),
                    new MagicKeyboardCode(380,        Keys.Space,  /* Shift_Ctrl_Space */           MagicKeyModifiers.ShiftControl)

        }; // keyboardInfoTable


        /// <summary>
        /// Reverse lookup with 128 rows and 7 columns. The row is the key code left after masking
        /// with Keys.KeyCode. For the keys listed this equals the Windows virtual-key number: for
        /// example 8 Backspace, 9 Tab, 33 PageUp, 48 to 57 the digits, 65 to 90 the letters, and
        /// 112 to 123 F1 to F12. The column is the MagicKeyModifiers value. A cell holding Invalid
        /// means that key and modifier set have no MagicKeyCombination. Letters and digits are
        /// Invalid in the Normal and Shift columns, so unmodified or Shift-only letters and digits
        /// are rejected.
        /// </summary>
        private static MagicKeyCombination[,] ascii2KbdMap =
        {
                                                                                                        // Normal   // Ctrl     // Shift    // Alt  // Shift+Ctrl //Alt+Ctrl // Alt+Shift 
                /*  0 */{ MagicKeyCombination.Invalid,       MagicKeyCombination.Invalid,       MagicKeyCombination.Invalid,       MagicKeyCombination.Invalid,       MagicKeyCombination.Invalid,       MagicKeyCombination.Invalid,       MagicKeyCombination.Invalid },
                /*  1 */{ MagicKeyCombination.Invalid,       MagicKeyCombination.Invalid,       MagicKeyCombination.Invalid,       MagicKeyCombination.Invalid,       MagicKeyCombination.Invalid,       MagicKeyCombination.Invalid,       MagicKeyCombination.Invalid },
                /*  2 */{ MagicKeyCombination.Invalid,       MagicKeyCombination.Invalid,       MagicKeyCombination.Invalid,       MagicKeyCombination.Invalid,       MagicKeyCombination.Invalid,       MagicKeyCombination.Invalid,       MagicKeyCombination.Invalid },
                /*  3 */{ MagicKeyCombination.Invalid,       MagicKeyCombination.Invalid,       MagicKeyCombination.Invalid,       MagicKeyCombination.Invalid,       MagicKeyCombination.Invalid,       MagicKeyCombination.Invalid,       MagicKeyCombination.Invalid },
                /*  4 */{ MagicKeyCombination.Invalid,       MagicKeyCombination.Invalid,       MagicKeyCombination.Invalid,       MagicKeyCombination.Invalid,       MagicKeyCombination.Invalid,       MagicKeyCombination.Invalid,       MagicKeyCombination.Invalid },
                /*  5 */{ MagicKeyCombination.Invalid,       MagicKeyCombination.Invalid,       MagicKeyCombination.Invalid,       MagicKeyCombination.Invalid,       MagicKeyCombination.Invalid,       MagicKeyCombination.Invalid,       MagicKeyCombination.Invalid },
                /*  6 */{ MagicKeyCombination.Invalid,       MagicKeyCombination.Invalid,       MagicKeyCombination.Invalid,       MagicKeyCombination.Invalid,       MagicKeyCombination.Invalid,       MagicKeyCombination.Invalid,       MagicKeyCombination.Invalid },
                /*  7 */{ MagicKeyCombination.Invalid,       MagicKeyCombination.Invalid,       MagicKeyCombination.Invalid,       MagicKeyCombination.Invalid,       MagicKeyCombination.Invalid,       MagicKeyCombination.Invalid,       MagicKeyCombination.Invalid },
                /*  8 */{ MagicKeyCombination.Backspace,     MagicKeyCombination.Invalid,       MagicKeyCombination.Invalid,       MagicKeyCombination.Alt_back,      MagicKeyCombination.Invalid,       MagicKeyCombination.Invalid,       MagicKeyCombination.Invalid },
                /*  9 */{ MagicKeyCombination.Tab,           MagicKeyCombination.Ctrl_Tab,      MagicKeyCombination.Shift_Tab,     MagicKeyCombination.Invalid,       MagicKeyCombination.Shift_Ctrl_Tab,MagicKeyCombination.Invalid,       MagicKeyCombination.Invalid },
                /* 10 */{ MagicKeyCombination.Invalid,       MagicKeyCombination.Invalid,       MagicKeyCombination.Invalid,       MagicKeyCombination.Invalid,       MagicKeyCombination.Invalid,       MagicKeyCombination.Invalid,       MagicKeyCombination.Invalid },
                /* 11 */{ MagicKeyCombination.Invalid,       MagicKeyCombination.Invalid,       MagicKeyCombination.Invalid,       MagicKeyCombination.Invalid,       MagicKeyCombination.Invalid,       MagicKeyCombination.Invalid,       MagicKeyCombination.Invalid },
                /* 12 */{ MagicKeyCombination.Invalid,       MagicKeyCombination.Invalid,       MagicKeyCombination.Invalid,       MagicKeyCombination.Invalid,       MagicKeyCombination.Invalid,       MagicKeyCombination.Invalid,       MagicKeyCombination.Invalid },
                /* 13 */{ MagicKeyCombination.Return,        MagicKeyCombination.Ctrl_Return,   MagicKeyCombination.Invalid,       MagicKeyCombination.Alt_Return,    MagicKeyCombination.Invalid,       MagicKeyCombination.Invalid,       MagicKeyCombination.Invalid },
                /* 14 */{ MagicKeyCombination.Invalid,       MagicKeyCombination.Invalid,       MagicKeyCombination.Invalid,       MagicKeyCombination.Invalid,       MagicKeyCombination.Invalid,       MagicKeyCombination.Invalid,       MagicKeyCombination.Invalid },
                /* 15 */{ MagicKeyCombination.Invalid,       MagicKeyCombination.Invalid,       MagicKeyCombination.Invalid,       MagicKeyCombination.Invalid,       MagicKeyCombination.Invalid,       MagicKeyCombination.Invalid,       MagicKeyCombination.Invalid },
                /* 16 */{ MagicKeyCombination.Invalid,       MagicKeyCombination.Invalid,       MagicKeyCombination.Invalid,       MagicKeyCombination.Invalid,       MagicKeyCombination.Invalid,       MagicKeyCombination.Invalid,       MagicKeyCombination.Invalid },
                /* 17 */{ MagicKeyCombination.Invalid,       MagicKeyCombination.Invalid,       MagicKeyCombination.Invalid,       MagicKeyCombination.Invalid,       MagicKeyCombination.Invalid,       MagicKeyCombination.Invalid,       MagicKeyCombination.Invalid },
                /* 18 */{ MagicKeyCombination.Invalid,       MagicKeyCombination.Invalid,       MagicKeyCombination.Invalid,       MagicKeyCombination.Invalid,       MagicKeyCombination.Invalid,       MagicKeyCombination.Invalid,       MagicKeyCombination.Invalid },
                /* 19 */{ MagicKeyCombination.Invalid,       MagicKeyCombination.Ctrl_Pause,    MagicKeyCombination.Invalid,       MagicKeyCombination.Invalid,       MagicKeyCombination.Invalid,       MagicKeyCombination.Invalid,       MagicKeyCombination.Invalid },
                /* 20 */{ MagicKeyCombination.Invalid,       MagicKeyCombination.Invalid,       MagicKeyCombination.Invalid,       MagicKeyCombination.Invalid,       MagicKeyCombination.Invalid,       MagicKeyCombination.Invalid,       MagicKeyCombination.Invalid },
                /* 21 */{ MagicKeyCombination.Invalid,       MagicKeyCombination.Invalid,       MagicKeyCombination.Invalid,       MagicKeyCombination.Invalid,       MagicKeyCombination.Invalid,       MagicKeyCombination.Invalid,       MagicKeyCombination.Invalid },
                /* 22 */{ MagicKeyCombination.Invalid,       MagicKeyCombination.Invalid,       MagicKeyCombination.Invalid,       MagicKeyCombination.Invalid,       MagicKeyCombination.Invalid,       MagicKeyCombination.Invalid,       MagicKeyCombination.Invalid },
                /* 23 */{ MagicKeyCombination.Invalid,       MagicKeyCombination.Invalid,       MagicKeyCombination.Invalid,       MagicKeyCombination.Invalid,       MagicKeyCombination.Invalid,       MagicKeyCombination.Invalid,       MagicKeyCombination.Invalid },
                /* 24 */{ MagicKeyCombination.Invalid,       MagicKeyCombination.Invalid,       MagicKeyCombination.Invalid,       MagicKeyCombination.Invalid,       MagicKeyCombination.Invalid,       MagicKeyCombination.Invalid,       MagicKeyCombination.Invalid },
                /* 25 */{ MagicKeyCombination.Invalid,       MagicKeyCombination.Invalid,       MagicKeyCombination.Invalid,       MagicKeyCombination.Invalid,       MagicKeyCombination.Invalid,       MagicKeyCombination.Invalid,       MagicKeyCombination.Invalid },
                /* 26 */{ MagicKeyCombination.Invalid,       MagicKeyCombination.Invalid,       MagicKeyCombination.Invalid,       MagicKeyCombination.Invalid,       MagicKeyCombination.Invalid,       MagicKeyCombination.Invalid,       MagicKeyCombination.Invalid },
                /* 27 */{ MagicKeyCombination.Esc,           MagicKeyCombination.Invalid,       MagicKeyCombination.Invalid,       MagicKeyCombination.Invalid,       MagicKeyCombination.Invalid,       MagicKeyCombination.Invalid,       MagicKeyCombination.Invalid },
                /* 28 */{ MagicKeyCombination.Invalid,       MagicKeyCombination.Invalid,       MagicKeyCombination.Invalid,       MagicKeyCombination.Invalid,       MagicKeyCombination.Invalid,       MagicKeyCombination.Invalid,       MagicKeyCombination.Invalid },
                /* 29 */{ MagicKeyCombination.Invalid,       MagicKeyCombination.Invalid,       MagicKeyCombination.Invalid,       MagicKeyCombination.Invalid,       MagicKeyCombination.Invalid,       MagicKeyCombination.Invalid,       MagicKeyCombination.Invalid },
                /* 30 */{ MagicKeyCombination.Invalid,       MagicKeyCombination.Invalid,       MagicKeyCombination.Invalid,       MagicKeyCombination.Invalid,       MagicKeyCombination.Invalid,       MagicKeyCombination.Invalid,       MagicKeyCombination.Invalid },
                /* 31 */{ MagicKeyCombination.Invalid,       MagicKeyCombination.Invalid,       MagicKeyCombination.Invalid,       MagicKeyCombination.Invalid,       MagicKeyCombination.Invalid,       MagicKeyCombination.Invalid,       MagicKeyCombination.Invalid },
                /* 32 */{ MagicKeyCombination.Invalid,       MagicKeyCombination.Ctrl_Space,    MagicKeyCombination.Invalid,       MagicKeyCombination.Invalid,       MagicKeyCombination.Shift_Ctrl_Space,MagicKeyCombination.Invalid,MagicKeyCombination.Invalid},
                /* 33 */{ MagicKeyCombination.PgUp,          MagicKeyCombination.Ctrl_PgUp,     MagicKeyCombination.Shift_PgUp,    MagicKeyCombination.Alt_PgUp,      MagicKeyCombination.Invalid,       MagicKeyCombination.Invalid,       MagicKeyCombination.Invalid },
                /* 34 */{ MagicKeyCombination.PgDown,        MagicKeyCombination.Ctrl_PgDown,   MagicKeyCombination.Shift_PgDown,  MagicKeyCombination.Alt_PgDown,    MagicKeyCombination.Invalid,       MagicKeyCombination.Invalid,       MagicKeyCombination.Invalid },
                /* 35 */{ MagicKeyCombination.End,           MagicKeyCombination.Ctrl_End,      MagicKeyCombination.Shift_End,     MagicKeyCombination.Alt_End,       MagicKeyCombination.Invalid,       MagicKeyCombination.Invalid,       MagicKeyCombination.Invalid },
                /* 36 */{ MagicKeyCombination.Home,          MagicKeyCombination.Ctrl_Home,     MagicKeyCombination.Shift_Home,    MagicKeyCombination.Alt_Home,      MagicKeyCombination.Invalid,       MagicKeyCombination.Invalid,       MagicKeyCombination.Invalid },
                /* 37 */{ MagicKeyCombination.Left,          MagicKeyCombination.Ctrl_Left,     MagicKeyCombination.Shift_Left,    MagicKeyCombination.Alt_Left,      MagicKeyCombination.Invalid,       MagicKeyCombination.Invalid,       MagicKeyCombination.Invalid },
                /* 38 */{ MagicKeyCombination.Up,            MagicKeyCombination.Ctrl_Up,       MagicKeyCombination.Shift_Up,      MagicKeyCombination.Alt_Up,        MagicKeyCombination.Invalid,       MagicKeyCombination.Invalid,       MagicKeyCombination.Invalid },
                /* 39 */{ MagicKeyCombination.Right,         MagicKeyCombination.Ctrl_Right,    MagicKeyCombination.Shift_Right,   MagicKeyCombination.Alt_Right,     MagicKeyCombination.Invalid,       MagicKeyCombination.Invalid,       MagicKeyCombination.Invalid },
                /* 40 */{ MagicKeyCombination.Down,          MagicKeyCombination.Ctrl_Down,     MagicKeyCombination.Shift_Down,    MagicKeyCombination.Alt_Down,      MagicKeyCombination.Invalid,       MagicKeyCombination.Invalid,       MagicKeyCombination.Invalid },
                /* 41 */{ MagicKeyCombination.Invalid,       MagicKeyCombination.Invalid,       MagicKeyCombination.Invalid,       MagicKeyCombination.Invalid,       MagicKeyCombination.Invalid,       MagicKeyCombination.Invalid,       MagicKeyCombination.Invalid },
                /* 42 */{ MagicKeyCombination.Invalid,       MagicKeyCombination.Invalid,       MagicKeyCombination.Invalid,       MagicKeyCombination.Invalid,       MagicKeyCombination.Invalid,       MagicKeyCombination.Invalid,       MagicKeyCombination.Invalid },
                /* 43 */{ MagicKeyCombination.Invalid,       MagicKeyCombination.Invalid,       MagicKeyCombination.Invalid,       MagicKeyCombination.Invalid,       MagicKeyCombination.Invalid,       MagicKeyCombination.Invalid,       MagicKeyCombination.Invalid },
                /* 44 */{ MagicKeyCombination.Invalid,       MagicKeyCombination.Invalid,       MagicKeyCombination.Invalid,       MagicKeyCombination.Invalid,       MagicKeyCombination.Invalid,       MagicKeyCombination.Invalid,       MagicKeyCombination.Invalid },
                /* 45 */{ MagicKeyCombination.INS,           MagicKeyCombination.Ctrl_INS,      MagicKeyCombination.Shift_INS,     MagicKeyCombination.Invalid,       MagicKeyCombination.Invalid,       MagicKeyCombination.Invalid,       MagicKeyCombination.Invalid },
                /* 46 */{ MagicKeyCombination.Del,           MagicKeyCombination.Invalid,       MagicKeyCombination.Shift_Del,     MagicKeyCombination.Invalid,       MagicKeyCombination.Invalid,       MagicKeyCombination.Invalid,       MagicKeyCombination.Invalid },
                /* 47 */{ MagicKeyCombination.Invalid,       MagicKeyCombination.Invalid,       MagicKeyCombination.Invalid,       MagicKeyCombination.Invalid,       MagicKeyCombination.Invalid,       MagicKeyCombination.Invalid,       MagicKeyCombination.Invalid },
                /* 48 */{ MagicKeyCombination.Invalid,       MagicKeyCombination.Ctrl_0,        MagicKeyCombination.Invalid,       MagicKeyCombination.Alt_0,         MagicKeyCombination.Shift_Ctrl_0,  MagicKeyCombination.Alt_Ctrl_0,    MagicKeyCombination.Alt_Shift_0 },
                /* 49 */{ MagicKeyCombination.Invalid,       MagicKeyCombination.Ctrl_1,        MagicKeyCombination.Invalid,       MagicKeyCombination.Alt_1,         MagicKeyCombination.Shift_Ctrl_1,  MagicKeyCombination.Alt_Ctrl_1,    MagicKeyCombination.Alt_Shift_1 },
                /* 50 */{ MagicKeyCombination.Invalid,       MagicKeyCombination.Ctrl_2,        MagicKeyCombination.Invalid,       MagicKeyCombination.Alt_2,         MagicKeyCombination.Shift_Ctrl_2,  MagicKeyCombination.Alt_Ctrl_2,    MagicKeyCombination.Alt_Shift_2 },
                /* 51 */{ MagicKeyCombination.Invalid,       MagicKeyCombination.Ctrl_3,        MagicKeyCombination.Invalid,       MagicKeyCombination.Alt_3,         MagicKeyCombination.Shift_Ctrl_3,  MagicKeyCombination.Alt_Ctrl_3,    MagicKeyCombination.Alt_Shift_3 },
                /* 52 */{ MagicKeyCombination.Invalid,       MagicKeyCombination.Ctrl_4,        MagicKeyCombination.Invalid,       MagicKeyCombination.Alt_4,         MagicKeyCombination.Shift_Ctrl_4,  MagicKeyCombination.Alt_Ctrl_4,    MagicKeyCombination.Alt_Shift_4 },
                /* 53 */{ MagicKeyCombination.Invalid,       MagicKeyCombination.Ctrl_5,        MagicKeyCombination.Invalid,       MagicKeyCombination.Alt_5,         MagicKeyCombination.Shift_Ctrl_5,  MagicKeyCombination.Alt_Ctrl_5,    MagicKeyCombination.Alt_Shift_5 },
                /* 54 */{ MagicKeyCombination.Invalid,       MagicKeyCombination.Ctrl_6,        MagicKeyCombination.Invalid,       MagicKeyCombination.Alt_6,         MagicKeyCombination.Shift_Ctrl_6,  MagicKeyCombination.Alt_Ctrl_6,    MagicKeyCombination.Alt_Shift_6 },
                /* 55 */{ MagicKeyCombination.Invalid,       MagicKeyCombination.Ctrl_7,        MagicKeyCombination.Invalid,       MagicKeyCombination.Alt_7,         MagicKeyCombination.Shift_Ctrl_7,  MagicKeyCombination.Alt_Ctrl_7,    MagicKeyCombination.Alt_Shift_7 },
                /* 56 */{ MagicKeyCombination.Invalid,       MagicKeyCombination.Ctrl_8,        MagicKeyCombination.Invalid,       MagicKeyCombination.Alt_8,         MagicKeyCombination.Shift_Ctrl_8,  MagicKeyCombination.Alt_Ctrl_8,    MagicKeyCombination.Alt_Shift_8 },
                /* 57 */{ MagicKeyCombination.Invalid,       MagicKeyCombination.Ctrl_9,        MagicKeyCombination.Invalid,       MagicKeyCombination.Alt_9,         MagicKeyCombination.Shift_Ctrl_9,  MagicKeyCombination.Alt_Ctrl_9,    MagicKeyCombination.Alt_Shift_9 },
                /* 58 */{ MagicKeyCombination.Invalid,       MagicKeyCombination.Invalid,       MagicKeyCombination.Invalid,       MagicKeyCombination.Invalid,       MagicKeyCombination.Invalid,       MagicKeyCombination.Invalid,       MagicKeyCombination.Invalid },
                /* 59 */{ MagicKeyCombination.Invalid,       MagicKeyCombination.Invalid,       MagicKeyCombination.Invalid,       MagicKeyCombination.Invalid,       MagicKeyCombination.Invalid,       MagicKeyCombination.Invalid,       MagicKeyCombination.Invalid },
                /* 60 */{ MagicKeyCombination.Invalid,       MagicKeyCombination.Invalid,       MagicKeyCombination.Invalid,       MagicKeyCombination.Invalid,       MagicKeyCombination.Invalid,       MagicKeyCombination.Invalid,       MagicKeyCombination.Invalid },
                /* 61 */{ MagicKeyCombination.Equal,         MagicKeyCombination.Invalid,       MagicKeyCombination.Invalid,       MagicKeyCombination.Invalid,       MagicKeyCombination.Invalid,       MagicKeyCombination.Invalid,       MagicKeyCombination.Invalid },
                /* 62 */{ MagicKeyCombination.Invalid,       MagicKeyCombination.Invalid,       MagicKeyCombination.Invalid,       MagicKeyCombination.Invalid,       MagicKeyCombination.Invalid,       MagicKeyCombination.Invalid,       MagicKeyCombination.Invalid },
                /* 63 */{ MagicKeyCombination.Invalid,       MagicKeyCombination.Invalid,       MagicKeyCombination.Invalid,       MagicKeyCombination.Invalid,       MagicKeyCombination.Invalid,       MagicKeyCombination.Invalid,       MagicKeyCombination.Invalid },
                /* 64 */{ MagicKeyCombination.Invalid,       MagicKeyCombination.Invalid,       MagicKeyCombination.Invalid,       MagicKeyCombination.Invalid,       MagicKeyCombination.Invalid,       MagicKeyCombination.Invalid,       MagicKeyCombination.Invalid },
                /* 65 */{ MagicKeyCombination.Invalid,       MagicKeyCombination.Ctrl_A,        MagicKeyCombination.Invalid,       MagicKeyCombination.Alt_A,         MagicKeyCombination.Shift_Ctrl_A,  MagicKeyCombination.Alt_Ctrl_A,    MagicKeyCombination.Alt_Shift_A },
                /* 66 */{ MagicKeyCombination.Invalid,       MagicKeyCombination.Ctrl_B,        MagicKeyCombination.Invalid,       MagicKeyCombination.Alt_B,         MagicKeyCombination.Shift_Ctrl_B,  MagicKeyCombination.Alt_Ctrl_B,    MagicKeyCombination.Alt_Shift_B },
                /* 67 */{ MagicKeyCombination.Invalid,       MagicKeyCombination.Ctrl_C,        MagicKeyCombination.Invalid,       MagicKeyCombination.Alt_C,         MagicKeyCombination.Shift_Ctrl_C,  MagicKeyCombination.Alt_Ctrl_C,    MagicKeyCombination.Alt_Shift_C },
                /* 68 */{ MagicKeyCombination.Invalid,       MagicKeyCombination.Ctrl_D,        MagicKeyCombination.Invalid,       MagicKeyCombination.Alt_D,         MagicKeyCombination.Shift_Ctrl_D,  MagicKeyCombination.Alt_Ctrl_D,    MagicKeyCombination.Alt_Shift_D },
                /* 69 */{ MagicKeyCombination.Invalid,       MagicKeyCombination.Ctrl_E,        MagicKeyCombination.Invalid,       MagicKeyCombination.Alt_E,         MagicKeyCombination.Shift_Ctrl_E,  MagicKeyCombination.Alt_Ctrl_E,    MagicKeyCombination.Alt_Shift_E },
                /* 70 */{ MagicKeyCombination.Invalid,       MagicKeyCombination.Ctrl_F,        MagicKeyCombination.Invalid,       MagicKeyCombination.Alt_F,         MagicKeyCombination.Shift_Ctrl_F,  MagicKeyCombination.Alt_Ctrl_F,    MagicKeyCombination.Alt_Shift_F },
                /* 71 */{ MagicKeyCombination.Invalid,       MagicKeyCombination.Ctrl_G,        MagicKeyCombination.Invalid,       MagicKeyCombination.Alt_G,         MagicKeyCombination.Shift_Ctrl_G,  MagicKeyCombination.Alt_Ctrl_G,    MagicKeyCombination.Alt_Shift_G },
                /* 72 */{ MagicKeyCombination.Invalid,       MagicKeyCombination.Ctrl_H,        MagicKeyCombination.Invalid,       MagicKeyCombination.Alt_H,         MagicKeyCombination.Shift_Ctrl_H,  MagicKeyCombination.Alt_Ctrl_H,    MagicKeyCombination.Alt_Shift_H },
                /* 73 */{ MagicKeyCombination.Invalid,       MagicKeyCombination.Ctrl_I,        MagicKeyCombination.Invalid,       MagicKeyCombination.Alt_I,         MagicKeyCombination.Shift_Ctrl_I,  MagicKeyCombination.Alt_Ctrl_I,    MagicKeyCombination.Alt_Shift_I },
                /* 74 */{ MagicKeyCombination.Invalid,       MagicKeyCombination.Ctrl_J,        MagicKeyCombination.Invalid,       MagicKeyCombination.Alt_J,         MagicKeyCombination.Shift_Ctrl_J,  MagicKeyCombination.Alt_Ctrl_J,    MagicKeyCombination.Alt_Shift_J },
                /* 75 */{ MagicKeyCombination.Invalid,       MagicKeyCombination.Ctrl_K,        MagicKeyCombination.Invalid,       MagicKeyCombination.Alt_K,         MagicKeyCombination.Shift_Ctrl_K,  MagicKeyCombination.Alt_Ctrl_K,    MagicKeyCombination.Alt_Shift_K },
                /* 76 */{ MagicKeyCombination.Invalid,       MagicKeyCombination.Ctrl_L,        MagicKeyCombination.Invalid,       MagicKeyCombination.Alt_L,         MagicKeyCombination.Shift_Ctrl_L,  MagicKeyCombination.Alt_Ctrl_L,    MagicKeyCombination.Alt_Shift_L },
                /* 77 */{ MagicKeyCombination.Invalid,       MagicKeyCombination.Ctrl_M,        MagicKeyCombination.Invalid,       MagicKeyCombination.Alt_M,         MagicKeyCombination.Shift_Ctrl_M,  MagicKeyCombination.Alt_Ctrl_M,    MagicKeyCombination.Alt_Shift_M },
                /* 78 */{ MagicKeyCombination.Invalid,       MagicKeyCombination.Ctrl_N,        MagicKeyCombination.Invalid,       MagicKeyCombination.Alt_N,         MagicKeyCombination.Shift_Ctrl_N,  MagicKeyCombination.Alt_Ctrl_N,    MagicKeyCombination.Alt_Shift_N },
                /* 79 */{ MagicKeyCombination.Invalid,       MagicKeyCombination.Ctrl_O,        MagicKeyCombination.Invalid,       MagicKeyCombination.Alt_O,         MagicKeyCombination.Shift_Ctrl_O,  MagicKeyCombination.Alt_Ctrl_O,    MagicKeyCombination.Alt_Shift_O },
                /* 80 */{ MagicKeyCombination.Invalid,       MagicKeyCombination.Ctrl_P,        MagicKeyCombination.Invalid,       MagicKeyCombination.Alt_P,         MagicKeyCombination.Shift_Ctrl_P,  MagicKeyCombination.Alt_Ctrl_P,    MagicKeyCombination.Alt_Shift_P },
                /* 81 */{ MagicKeyCombination.Invalid,       MagicKeyCombination.Ctrl_Q,        MagicKeyCombination.Invalid,       MagicKeyCombination.Alt_Q,         MagicKeyCombination.Shift_Ctrl_Q,  MagicKeyCombination.Alt_Ctrl_Q,    MagicKeyCombination.Alt_Shift_Q },
                /* 82 */{ MagicKeyCombination.Invalid,       MagicKeyCombination.Ctrl_R,        MagicKeyCombination.Invalid,       MagicKeyCombination.Alt_R,         MagicKeyCombination.Shift_Ctrl_R,  MagicKeyCombination.Alt_Ctrl_R,    MagicKeyCombination.Alt_Shift_R },
                /* 83 */{ MagicKeyCombination.Invalid,       MagicKeyCombination.Ctrl_S,        MagicKeyCombination.Invalid,       MagicKeyCombination.Alt_S,         MagicKeyCombination.Shift_Ctrl_S,  MagicKeyCombination.Alt_Ctrl_S,    MagicKeyCombination.Alt_Shift_S },
                /* 84 */{ MagicKeyCombination.Invalid,       MagicKeyCombination.Ctrl_T,        MagicKeyCombination.Invalid,       MagicKeyCombination.Alt_T,         MagicKeyCombination.Shift_Ctrl_T,  MagicKeyCombination.Alt_Ctrl_T,    MagicKeyCombination.Alt_Shift_T },
                /* 85 */{ MagicKeyCombination.Invalid,       MagicKeyCombination.Ctrl_U,        MagicKeyCombination.Invalid,       MagicKeyCombination.Alt_U,         MagicKeyCombination.Shift_Ctrl_U,  MagicKeyCombination.Alt_Ctrl_U,    MagicKeyCombination.Alt_Shift_U },
                /* 86 */{ MagicKeyCombination.Invalid,       MagicKeyCombination.Ctrl_V,        MagicKeyCombination.Invalid,       MagicKeyCombination.Alt_V,         MagicKeyCombination.Shift_Ctrl_V,  MagicKeyCombination.Alt_Ctrl_V,    MagicKeyCombination.Alt_Shift_V },
                /* 87 */{ MagicKeyCombination.Invalid,       MagicKeyCombination.Ctrl_W,        MagicKeyCombination.Invalid,       MagicKeyCombination.Alt_W,         MagicKeyCombination.Shift_Ctrl_W,  MagicKeyCombination.Alt_Ctrl_W,    MagicKeyCombination.Alt_Shift_W },
                /* 88 */{ MagicKeyCombination.Invalid,       MagicKeyCombination.Ctrl_X,        MagicKeyCombination.Invalid,       MagicKeyCombination.Alt_X,         MagicKeyCombination.Shift_Ctrl_X,  MagicKeyCombination.Alt_Ctrl_X,    MagicKeyCombination.Alt_Shift_X },
                /* 89 */{ MagicKeyCombination.Invalid,       MagicKeyCombination.Ctrl_Y,        MagicKeyCombination.Invalid,       MagicKeyCombination.Alt_Y,         MagicKeyCombination.Shift_Ctrl_Y,  MagicKeyCombination.Alt_Ctrl_Y,    MagicKeyCombination.Alt_Shift_Y },
                /* 90 */{ MagicKeyCombination.Invalid,       MagicKeyCombination.Ctrl_Z,        MagicKeyCombination.Invalid,       MagicKeyCombination.Alt_Z,         MagicKeyCombination.Shift_Ctrl_Z,  MagicKeyCombination.Alt_Ctrl_Z,    MagicKeyCombination.Alt_Shift_Z },
                /* 91 */{ MagicKeyCombination.Invalid,       MagicKeyCombination.Invalid,       MagicKeyCombination.Invalid,       MagicKeyCombination.Invalid,       MagicKeyCombination.Invalid,       MagicKeyCombination.Invalid,       MagicKeyCombination.Invalid },
                /* 92 */{ MagicKeyCombination.Invalid,       MagicKeyCombination.Invalid,       MagicKeyCombination.Invalid,       MagicKeyCombination.Invalid,       MagicKeyCombination.Invalid,       MagicKeyCombination.Invalid,       MagicKeyCombination.Invalid },
                /* 93 */{ MagicKeyCombination.Invalid,       MagicKeyCombination.Invalid,       MagicKeyCombination.Invalid,       MagicKeyCombination.Invalid,       MagicKeyCombination.Invalid,       MagicKeyCombination.Invalid,       MagicKeyCombination.Invalid },
                /* 94 */{ MagicKeyCombination.Invalid,       MagicKeyCombination.Invalid,       MagicKeyCombination.Invalid,       MagicKeyCombination.Invalid,       MagicKeyCombination.Invalid,       MagicKeyCombination.Invalid,       MagicKeyCombination.Invalid },
                /* 95 */{ MagicKeyCombination.Invalid,       MagicKeyCombination.Invalid,       MagicKeyCombination.Invalid,       MagicKeyCombination.Invalid,       MagicKeyCombination.Invalid,       MagicKeyCombination.Invalid,       MagicKeyCombination.Invalid },
                /* 96 */{ MagicKeyCombination.Invalid,       MagicKeyCombination.Invalid,       MagicKeyCombination.Invalid,       MagicKeyCombination.Invalid,       MagicKeyCombination.Invalid,       MagicKeyCombination.Invalid,       MagicKeyCombination.Invalid },
                /* 97 */{ MagicKeyCombination.Invalid,       MagicKeyCombination.Invalid,       MagicKeyCombination.Invalid,       MagicKeyCombination.Invalid,       MagicKeyCombination.Invalid,       MagicKeyCombination.Invalid,       MagicKeyCombination.Invalid },
                /* 98 */{ MagicKeyCombination.Invalid,       MagicKeyCombination.Invalid,       MagicKeyCombination.Invalid,       MagicKeyCombination.Invalid,       MagicKeyCombination.Invalid,       MagicKeyCombination.Invalid,       MagicKeyCombination.Invalid },
                /* 99 */{ MagicKeyCombination.Invalid,       MagicKeyCombination.Invalid,       MagicKeyCombination.Invalid,       MagicKeyCombination.Invalid,       MagicKeyCombination.Invalid,       MagicKeyCombination.Invalid,       MagicKeyCombination.Invalid },
                /*100 */{ MagicKeyCombination.Invalid,       MagicKeyCombination.Invalid,       MagicKeyCombination.Invalid,       MagicKeyCombination.Invalid,       MagicKeyCombination.Invalid,       MagicKeyCombination.Invalid,       MagicKeyCombination.Invalid },
                /*101 */{ MagicKeyCombination.Invalid,       MagicKeyCombination.Invalid,       MagicKeyCombination.Invalid,       MagicKeyCombination.Invalid,       MagicKeyCombination.Invalid,       MagicKeyCombination.Invalid,       MagicKeyCombination.Invalid },
                /*102 */{ MagicKeyCombination.Invalid,       MagicKeyCombination.Invalid,       MagicKeyCombination.Invalid,       MagicKeyCombination.Invalid,       MagicKeyCombination.Invalid,       MagicKeyCombination.Invalid,       MagicKeyCombination.Invalid },
                /*103 */{ MagicKeyCombination.Invalid,       MagicKeyCombination.Invalid,       MagicKeyCombination.Invalid,       MagicKeyCombination.Invalid,       MagicKeyCombination.Invalid,       MagicKeyCombination.Invalid,       MagicKeyCombination.Invalid },
                /*104 */{ MagicKeyCombination.Invalid,       MagicKeyCombination.Invalid,       MagicKeyCombination.Invalid,       MagicKeyCombination.Invalid,       MagicKeyCombination.Invalid,       MagicKeyCombination.Invalid,       MagicKeyCombination.Invalid },
                /*105 */{ MagicKeyCombination.Invalid,       MagicKeyCombination.Invalid,       MagicKeyCombination.Invalid,       MagicKeyCombination.Invalid,       MagicKeyCombination.Invalid,       MagicKeyCombination.Invalid,       MagicKeyCombination.Invalid },
                /*106 */{ MagicKeyCombination.Invalid,       MagicKeyCombination.Invalid,       MagicKeyCombination.Invalid,       MagicKeyCombination.Invalid,       MagicKeyCombination.Invalid,       MagicKeyCombination.Invalid,       MagicKeyCombination.Invalid },
                /*107 */{ MagicKeyCombination.Plus,          MagicKeyCombination.Ctrl_Plus,     MagicKeyCombination.Invalid,       MagicKeyCombination.Invalid,       MagicKeyCombination.Invalid,       MagicKeyCombination.Invalid,       MagicKeyCombination.Invalid },
                /*108 */{ MagicKeyCombination.Invalid,       MagicKeyCombination.Invalid,       MagicKeyCombination.Invalid,       MagicKeyCombination.Invalid,       MagicKeyCombination.Invalid,       MagicKeyCombination.Invalid,       MagicKeyCombination.Invalid },
                /*109 */{ MagicKeyCombination.Minus,         MagicKeyCombination.Ctrl_Minus,    MagicKeyCombination.Invalid,       MagicKeyCombination.Invalid,       MagicKeyCombination.Invalid,       MagicKeyCombination.Invalid,       MagicKeyCombination.Invalid },
                /*110 */{ MagicKeyCombination.Invalid,       MagicKeyCombination.Invalid,       MagicKeyCombination.Invalid,       MagicKeyCombination.Invalid,       MagicKeyCombination.Invalid,       MagicKeyCombination.Invalid,       MagicKeyCombination.Invalid },
                /*111 */{ MagicKeyCombination.Invalid,       MagicKeyCombination.Invalid,       MagicKeyCombination.Invalid,       MagicKeyCombination.Invalid,       MagicKeyCombination.Invalid,       MagicKeyCombination.Invalid,       MagicKeyCombination.Invalid },
                /*112 */{ MagicKeyCombination.F1,            MagicKeyCombination.Ctrl_F1,       MagicKeyCombination.Shift_F1,      MagicKeyCombination.Alt_F1,        MagicKeyCombination.Shift_Ctrl_F1, MagicKeyCombination.Alt_Ctrl_F1,   MagicKeyCombination.Alt_Shift_F1 },
                /*113 */{ MagicKeyCombination.F2,            MagicKeyCombination.Ctrl_F2,       MagicKeyCombination.Shift_F2,      MagicKeyCombination.Alt_F2,        MagicKeyCombination.Shift_Ctrl_F2,  MagicKeyCombination.Alt_Ctrl_F2,   MagicKeyCombination.Alt_Shift_F2 },
                /*114 */{ MagicKeyCombination.F3,            MagicKeyCombination.Ctrl_F3,       MagicKeyCombination.Shift_F3,      MagicKeyCombination.Alt_F3,        MagicKeyCombination.Shift_Ctrl_F3,  MagicKeyCombination.Alt_Ctrl_F3,   MagicKeyCombination.Alt_Shift_F3 },
                /*115 */{ MagicKeyCombination.F4,            MagicKeyCombination.Ctrl_F4,       MagicKeyCombination.Shift_F4,      MagicKeyCombination.Alt_F4,        MagicKeyCombination.Shift_Ctrl_F4,  MagicKeyCombination.Alt_Ctrl_F4,   MagicKeyCombination.Alt_Shift_F4 },
                /*116 */{ MagicKeyCombination.F5,            MagicKeyCombination.Ctrl_F5,       MagicKeyCombination.Shift_F5,      MagicKeyCombination.Alt_F5,        MagicKeyCombination.Shift_Ctrl_F5,  MagicKeyCombination.Alt_Ctrl_F5,   MagicKeyCombination.Alt_Shift_F5 },
                /*117 */{ MagicKeyCombination.F6,            MagicKeyCombination.Ctrl_F6,       MagicKeyCombination.Shift_F6,      MagicKeyCombination.Alt_F6,        MagicKeyCombination.Shift_Ctrl_F6,  MagicKeyCombination.Alt_Ctrl_F6,   MagicKeyCombination.Alt_Shift_F6 },
                /*118 */{ MagicKeyCombination.F7,            MagicKeyCombination.Ctrl_F7,       MagicKeyCombination.Shift_F7,      MagicKeyCombination.Alt_F7,        MagicKeyCombination.Shift_Ctrl_F7,  MagicKeyCombination.Alt_Ctrl_F7,   MagicKeyCombination.Alt_Shift_F7 },
                /*119 */{ MagicKeyCombination.F8,            MagicKeyCombination.Ctrl_F8,       MagicKeyCombination.Shift_F8,      MagicKeyCombination.Alt_F8,        MagicKeyCombination.Shift_Ctrl_F8,  MagicKeyCombination.Alt_Ctrl_F8,   MagicKeyCombination.Alt_Shift_F8 },
                /*120 */{ MagicKeyCombination.F9,            MagicKeyCombination.Ctrl_F9,       MagicKeyCombination.Shift_F9,      MagicKeyCombination.Alt_F9,        MagicKeyCombination.Shift_Ctrl_F9,  MagicKeyCombination.Alt_Ctrl_F9,   MagicKeyCombination.Alt_Shift_F9 },
                /*121 */{ MagicKeyCombination.F10,           MagicKeyCombination.Ctrl_F10,      MagicKeyCombination.Shift_F10,     MagicKeyCombination.Alt_F10,       MagicKeyCombination.Shift_Ctrl_F10, MagicKeyCombination.Alt_Ctrl_F10,  MagicKeyCombination.Alt_Shift_F10 },
                /*122 */{ MagicKeyCombination.F11,           MagicKeyCombination.Ctrl_F11,      MagicKeyCombination.Shift_F11,     MagicKeyCombination.Alt_F11,       MagicKeyCombination.Shift_Ctrl_F11, MagicKeyCombination.Alt_Ctrl_F11,  MagicKeyCombination.Alt_Shift_F11 },
                /*123 */{ MagicKeyCombination.F12,           MagicKeyCombination.Ctrl_F12,      MagicKeyCombination.Shift_F12,     MagicKeyCombination.Alt_F12,       MagicKeyCombination.Shift_Ctrl_F12, MagicKeyCombination.Alt_Ctrl_F12,  MagicKeyCombination.Alt_Shift_F12 },
                /*124 */{ MagicKeyCombination.Invalid,       MagicKeyCombination.Invalid,       MagicKeyCombination.Invalid,       MagicKeyCombination.Invalid,       MagicKeyCombination.Invalid,       MagicKeyCombination.Invalid,       MagicKeyCombination.Invalid },
                /*125 */{ MagicKeyCombination.Invalid,       MagicKeyCombination.Invalid,       MagicKeyCombination.Invalid,       MagicKeyCombination.Invalid,       MagicKeyCombination.Invalid,       MagicKeyCombination.Invalid,       MagicKeyCombination.Invalid },
                /*126 */{ MagicKeyCombination.Invalid,       MagicKeyCombination.Invalid,       MagicKeyCombination.Invalid,       MagicKeyCombination.Invalid,       MagicKeyCombination.Invalid,       MagicKeyCombination.Invalid,       MagicKeyCombination.Invalid },
                /*127 */{ MagicKeyCombination.Invalid,       MagicKeyCombination.Invalid,       MagicKeyCombination.Invalid,       MagicKeyCombination.Invalid,       MagicKeyCombination.Invalid,       MagicKeyCombination.Invalid,       MagicKeyCombination.Invalid }

        }; // ascii2KbdMap

        /// <summary>
        /// Turns a MagicKeyCombination into a Keys value in one step. Its integer value picks a
        /// keyboardInfoTable row, and that row's key code and modifier set are passed to
        /// AppendKeyModifiers. For example, the value 284 selects the row holding Keys.U with
        /// ShiftControl, so the result is Keys.U with Shift and Control added. The value 165 gives
        /// Keys.Space with Control. For an Unknown row, such as 0 to 7 or 166 to 179, the result is
        /// Keys.None.
        /// </summary>
        public static Keys GetKeyCombination(MagicKeyCombination magicKeyCombination)
        {
            // Guards the array index. Negative values and values at or past the table length (381
            // and above for this table) throw ArgumentOutOfRangeException before the array is
            // touched. The message gives the valid range as 0 to Length minus 1 and includes the
            // text of the bad value. For a number with no named enum member, that text is the
            // number itself.
            if ((int)magicKeyCombination < 0 || (int)magicKeyCombination >= keyboardInfoTable.Length)
                throw new ArgumentOutOfRangeException(String.Format("magickeyboardCode is out of range. Code should be between {0}-{1}. magicKeybaordCode=[{2}]", 0, keyboardInfoTable.Length - 1, magicKeyCombination.ToString()));

            // Reads the same row twice by index instead of copying it into a local. The key code
            // and the modifier set travel separately, so no modifier bits are present until
            // AppendKeyModifiers combines them.
            return AppendKeyModifiers(keyboardInfoTable[(int)magicKeyCombination].KeyCode, keyboardInfoTable[(int)magicKeyCombination].MagicKeyModifiers);
        }

        /// <summary>
        /// Reverse of GetKeyCombination. It splits the Keys value into a key code and modifier
        /// flags, reduces the flags to a column and reads ascii2KbdMap. Every failure ends in
        /// MagicKeyCombination.Invalid rather than an exception. For example, Keys.S with Shift and
        /// Control gives key code 83 and column ShiftControl (4), and ascii2KbdMap[83, 4] is
        /// Shift_Ctrl_S. Keys.F5 with Alt gives row 116 and column 3, which is Alt_F5.
        /// </summary>
        public static MagicKeyCombination GetMagicKeyCombination(Keys keyCombination)
        {
            // Keys.None has neither a key code nor flags. Returning early skips the masking and
            // the lookup; the range test below would also refuse a code of 0.
            if (keyCombination == Keys.None)
                return MagicKeyCombination.Invalid;

            // Invalid is the default result. It is replaced only when the key code falls inside
            // the table's rows.
            MagicKeyCombination mkyComb = MagicKeyCombination.Invalid;

            // Strips the Shift, Control and Alt flags so that the remaining number can be used as
            // a row index.
            Keys key = GetUnmodifiedKey(keyCombination);
            // Accepts key codes 1 to 127, because GetLength(0) is the 128 rows of ascii2KbdMap. A
            // modifier pressed without a key, such as Keys.Control alone, masks to 0 and is
            // refused here. A code such as Keys.OemPeriod (190) lies past the last row and is
            // refused without looking at the modifiers.
            if ((int)key > (int)Keys.None && (int)key < ascii2KbdMap.GetLength(0))
            {
                // Modifiers are worked out only once the row is known to exist. The result, 0 to
                // 6, is always a valid column index because every path in GetMagicKeyModifiers
                // returns one of the seven members.
                MagicKeyModifiers modifiers = GetMagicKeyModifiers(keyCombination);
                // A row that exists can still hold Invalid in the chosen column, so Invalid can
                // come from here as well. Plain Keys.A (row 65, column 0) and Keys.Del with
                // Control (row 46, column 1) both give Invalid.
                mkyComb = ascii2KbdMap[(int)key, (int)modifiers];
            }

            // The result does not show whether the key code was out of range or the cell was
            // empty. Both cases come back as Invalid.
            return mkyComb;
        }

        /// <summary>
        /// Yes/no form of GetMagicKeyCombination, for callers that only need to know whether a Keys
        /// value maps to a MagicKeyCombination. It follows the same path, so Keys.None,
        /// modifier-only values, key codes of 128 or more and empty cells all report false.
        /// </summary>
        public static bool IsValidMagicKeyCombination(Keys keyCombination)
        {
            // Compares only against Invalid, so any filled cell of ascii2KbdMap counts as valid
            // whatever its value.
            return GetMagicKeyCombination(keyCombination) != MagicKeyCombination.Invalid;
        }


        // Appends the Shift and the Control key to the keyCode if there requested
        private static Keys AppendKeyModifiers(Keys keyCode, MagicKeyModifiers modifiers)
        {
            // Starts from the bare key code. With MagicKeyModifiers.None nothing is added, and
            // this value is returned as it is.
            Keys keyCombination = keyCode;
            // Each modifier set maps to a fixed group of Keys flags. There is a case for every one
            // of the seven members and no default branch, so a value outside them leaves the key
            // code unchanged.
            switch (modifiers)
            {
                // Control alone adds a single flag. The pair cases below add two.
                case MagicKeyModifiers.Control:
                    // Add is an extension on Keys. Because Keys is a value type, its result has to
                    // be assigned back to keyCombination to take effect.
                    keyCombination = keyCombination.Add(Keys.Control);
                    break;
                // Alt alone; the row's key code gets the Alt flag.
                case MagicKeyModifiers.Alt:
                    // Same assign-back pattern as the Control case.
                    keyCombination = keyCombination.Add(Keys.Alt);
                    break;
                // Shift alone.
                case MagicKeyModifiers.Shift:
                    // Same assign-back pattern, with Keys.Shift.
                    keyCombination = keyCombination.Add(Keys.Shift);
                    break;
                // Control and Alt are added together.
                case MagicKeyModifiers.AltControl:
                    // The two flags are joined with bitwise OR, so a single Add call receives
                    // both.
                    keyCombination = keyCombination.Add(Keys.Control | Keys.Alt);
                    break;
                // Shift and Alt together.
                case MagicKeyModifiers.AltShift:
                    // OR-combined flags passed in one Add call.
                    keyCombination = keyCombination.Add(Keys.Shift | Keys.Alt);
                    break;
                // Shift and Control together.
                case MagicKeyModifiers.ShiftControl:
                    // OR-combined flags passed in one Add call.
                    keyCombination = keyCombination.Add(Keys.Shift | Keys.Control);
                    break;
                // No flags to add. The break leaves keyCombination equal to keyCode, which is why
                // Unknown rows (Keys.None, None) come back as Keys.None.
                case MagicKeyModifiers.None:
                    break;
            }

            // The returned value holds the original key code plus whatever Add produced for the
            // chosen modifier set.
            return keyCombination;
        }

        /// <summary>
        /// Keys.KeyCode is the mask for the low 16 bits. ANDing with it clears the Shift, Control
        /// and Alt flags, which sit above that range. For example, Keys.S with Control keeps only
        /// 83, and Keys.F12 with Alt and Shift keeps only 123.
        /// </summary>
        private static Keys GetUnmodifiedKey(Keys keyCombination)
        {
            // A value holding only modifier flags comes out as 0, which GetMagicKeyCombination
            // then refuses.
            return (keyCombination & Keys.KeyCode);
        }

        /// <summary>
        /// Reduces the Shift, Control and Alt flags of a Keys value to one MagicKeyModifiers
        /// member. HasFlag is true only when every bit of its argument is set, so the tests run
        /// from the widest set down: all three, then each pair, then each single flag. If Control
        /// were tested first, Shift+Control would stop there and return Control. The key code bits
        /// do not affect any test, so the full Keys value can be passed in.
        /// </summary>
        private static MagicKeyModifiers GetMagicKeyModifiers(Keys keyModifiers)
        {
            // All three modifiers at once has no column of its own in ascii2KbdMap.
            if (keyModifiers.HasFlag(Keys.Shift | Keys.Control | Keys.Alt))
            {
                // We shouldn't really reach this point
                Debug.WriteLine("GetMagicKeyModifiers got keyModifiers with Alt, Control and Shift. This should not happen!");
                // Returning None makes the lookup use the Normal column for that key, so the three
                // modifiers are treated as if none were pressed. Debug.WriteLine itself has effect
                // only in builds with DEBUG defined.
                return MagicKeyModifiers.None;
            }

            // Control and Alt are both set. Shift cannot also be set here, because that case has
            // already returned.
            if (keyModifiers.HasFlag(Keys.Control | Keys.Alt))
            {
                // Column 5 in ascii2KbdMap: for example, Keys.D3 with Control and Alt reads [51,
                // 5], which is Alt_Ctrl_3.
                return MagicKeyModifiers.AltControl;
            }

            // Shift and Alt, with Control ruled out by the earlier tests.
            if (keyModifiers.HasFlag(Keys.Shift | Keys.Alt))
            {
                // Column 6: for example, Keys.F2 with Shift and Alt reads [113, 6], which is
                // Alt_Shift_F2.
                return MagicKeyModifiers.AltShift;
            }

            // Shift and Control, the last pair. Alt is ruled out by the earlier tests.
            if (keyModifiers.HasFlag(Keys.Shift | Keys.Control))
            {
                // Column 4: for example, Keys.Tab with Shift and Control reads [9, 4], which is
                // Shift_Ctrl_Tab.
                return MagicKeyModifiers.ShiftControl;
            }

            // From here on at most one of the three flags is set, because every pair has already
            // been handled. The order of the single tests therefore does not change the result.
            if (keyModifiers.HasFlag(Keys.Control))
            {
                // Column 1: for example, Keys.Space with Control reads [32, 1], which is
                // Ctrl_Space.
                return MagicKeyModifiers.Control;
            }

            // Alt alone.
            if (keyModifiers.HasFlag(Keys.Alt))
            {
                // Column 3: for example, Keys.Back with Alt reads [8, 3], which is Alt_back.
                return MagicKeyModifiers.Alt;
            }

            // Shift alone.
            if (keyModifiers.HasFlag(Keys.Shift))
            {
                // Column 2: for example, Keys.Home with Shift reads [36, 2], which is Shift_Home.
                return MagicKeyModifiers.Shift;
            }


            // No modifier flag is set, so the Normal column is used. For example, Keys.Escape
            // reads [27, 0], which is Esc.
            return MagicKeyModifiers.None;
        }

        /// <summary>
        /// Static and shared by every caller. It becomes true only after a complete successful
        /// pass, so once set, the walk of the table is skipped for the rest of the process.
        /// </summary>
        private static bool isDataStructureTested = false;

        /// <summary>
        /// Lock object shared by all callers of DataStructureCheck and used for nothing else in
        /// this class.
        /// </summary>
        static object dataStructureTestedSync = new Object(); // Avoid multi thread issues

        /// <summary>
        /// Walks keyboardInfoTable once and throws ApplicationException at the first row whose
        /// stored number differs from its position, because GetKeyCombination relies on position n
        /// holding the row for value n. ConditionalAttribute keeps calls to this method only where
        /// the calling code is built with DEBUG defined. For example, if the row numbered 12
        /// appeared twice, the second copy would sit at position 13 and the check would throw
        /// there.
        /// </summary>
        [Conditional("DEBUG")]
        private static void DataStructureCheck()
        {
            // Fast exit without taking the lock once an earlier call has completed the check.
            if (isDataStructureTested)
                return;

            // Lets only one thread at a time run the walk over the table.
            lock (dataStructureTestedSync)
            {
                // Tested again inside the lock: another thread may have completed the check while
                // this one was waiting, and then the walk is skipped.
                if (!isDataStructureTested)
                {
                    // Position counter, starting at 0, the number the first row must carry.
                    int expectedMagicKeyCombination = 0;
                    // foreach visits the rows in array order, so the counter stays equal to the
                    // index of the current row.
                    foreach (MagicKeyboardCode magicKeyboardInfo in keyboardInfoTable)
                    {
                        // Any mismatch means the row for some value is not where GetKeyCombination
                        // will look for it.
                        if (magicKeyboardInfo.MagicKeyCombination != expectedMagicKeyCombination)
                        {
                            // The exception leaves isDataStructureTested false, so a later call
                            // runs the whole check again and fails again at the same row.
                            throw new ApplicationException(String.Format(
                                                                "keyboardInfoTable data integrity failure. tableItemNumber=[{0}]. Expected_MagicKeyCombination=[{1}] Actual_MagicKeyCombination=[{2}]",
                                                                expectedMagicKeyCombination,
                                                                expectedMagicKeyCombination,
                                                                magicKeyboardInfo.MagicKeyCombination));
                        }

                        // Moves on to the next expected number only after the current row matched.
                        expectedMagicKeyCombination++;
                    }

                    // Set only after every row has matched. From then on, both the early exit and
                    // the test inside the lock skip the walk.
                    isDataStructureTested = true;
                }
            }
        }
    }
}
