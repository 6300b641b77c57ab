/*
 * Declares the nested helper types ControlMain relies on: user32 imports and Win32 message and
 * modifier constants for global hot keys and window bounds, three serializable records for data
 * sets and sequence steps, two groups of integer index constants, and a settings facade.
 * SettingData holds no state of its own, because each of its properties forwards to
 * Settings.Default, so any edit it receives lands directly in the application settings. The record
 * classes expose public members that Newtonsoft.Json can read and write, which is what lets
 * ListUtil.DeepClone copy them through a JSON round trip.
 */
using System;
using System.ComponentModel;
using System.Runtime.InteropServices;
using System.Windows.Forms;
using System.Windows.Input;
using TelopAssistants.Properties;

namespace TelopAssistants
{
    public partial class ControlMain
    {
        /// <summary>
        /// P/Invoke declarations into user32 plus the numeric constants used with them; the
        /// functions return raw ints where zero signals failure, and no exception is raised.
        /// </summary>
        internal static class NativeMethods
        {
            /// <summary>
            /// Fills RECT with the window's bounding box in screen coordinates, not client
            /// coordinates.
            /// </summary>
            [DllImport("User32.Dll", EntryPoint = "GetWindowRect")]
            public static extern int GetWindowRect(IntPtr hWnd, out RECT Rectangle);

            /// <summary>
            /// Registers a system-wide hot key for window HWnd, which then receives WM_HOTKEY with
            /// ID in wParam when the combination is pressed. Mod takes MOD_* flags OR-ed together,
            /// e.g. MOD_ALT | MOD_SHIFT = 0x0005. It returns zero if the combination is already
            /// registered elsewhere.
            /// </summary>
            [DllImport("user32.dll", EntryPoint = "RegisterHotKey")]
            public static extern int RegisterHotKey(IntPtr HWnd, int ID, int Mod, Keys Key);

            /// <summary>
            /// Must be given the same HWnd and ID pair used at registration; an ID that was never
            /// registered makes it return zero.
            /// </summary>
            [DllImport("user32.dll", EntryPoint = "UnregisterHotKey")]
            public static extern int UnregisterHotKey(IntPtr HWnd, int ID);

            /// <summary>
            /// Window message identifiers with their Win32 values; WM_HOTKEY is the message a
            /// RegisterHotKey registration delivers.
            /// </summary>
            public static readonly int WM_HOTKEY = 0x0312;
            public static readonly int WM_SETTEXT = 0x000C;
            public static readonly int WM_KEYDOWN = 0x0100;
            public static readonly int WM_KEYUP = 0x0101;
            public static readonly int WM_CHAR = 0x0102;
            public static readonly int WM_PASTE = 0x0302;

            /// <summary>
            /// Bit flags for the Mod argument of RegisterHotKey, combined with OR.
            /// </summary>
            public static readonly int MOD_NONE = 0x0000;
            public static readonly int MOD_ALT = 0x0001;
            public static readonly int MOD_CONTROL = 0x0002;
            /// <summary>
            /// With MOD_NOREPEAT, holding the combination down yields one WM_HOTKEY instead of one
            /// per keyboard auto-repeat.
            /// </summary>
            public static readonly int MOD_NOREPEAT = 0x4000;
            public static readonly int MOD_SHIFT = 0x0004;
            public static readonly int MOD_WIN = 0x0008;
            /// <summary>
            /// WM_CLOSE is a window message, not a modifier flag, even though it sits in this
            /// group.
            /// </summary>
            public static readonly int WM_CLOSE = 0x0010;

            /// <summary>
            /// Sequential layout of four 32-bit ints mirrors the Win32 RECT so GetWindowRect can
            /// write into it directly; right and bottom are exclusive edges, so width is right
            /// minus left.
            /// </summary>
            [StructLayout(LayoutKind.Sequential, Pack = 4)]
            public struct RECT
            {
                public int left;
                public int top;
                public int right;
                public int bottom;
            }
        }

        [Serializable]
        public class DataSet
        {
            public bool enable { get; set; }
            public string sourceName { get; set; }
            public string fileName { get; set; }
            public bool visible { get; set; }
            public string text { get; set; }
        }

        [Serializable]
        public class SequenceSet
        {
            public bool enable { get; set; } // 有効
            public int expression_mode { get; set; }
            public string runSourceName { get; set; } // SceneName or FileName
            public string Param { get; set; } // TextData or Transition(Name)
            public TimeSpan time { get; set; }
        }

        [Serializable]
        public class SequenceMainFrame
        {
            /// <summary>
            /// A public field rather than a property, and it starts at 0; Newtonsoft.Json
            /// serializes public fields too, so DeepClone copies it along with the properties.
            /// </summary>
            public int PlayPointer = 0;
            public bool enable { get; set; }
            public bool isRunning { get; set; }
            public bool loopMode { get; set; }
            public string Name { get; set; }
            public string Param { get; set; }
        }

        /// <summary>
        /// Fixed integer positions 0 to 4, read as DataSelelct.ID_*; the struct carries only
        /// constants.
        /// </summary>
        private struct DataSelelct
        {
            public const int ID_Enable = 0;
            public const int ID_Scene = 1;
            public const int ID_File = 2;
            public const int ID_Visible = 3;
            public const int ID_Value = 4;

        }
        /// <summary>
        /// A separate 0 to 4 numbering whose order (Enable, Mode, Time, Dataset, Param) differs
        /// from the member order of SequenceSet, so it cannot be swapped with DataSelelct.
        /// </summary>
        private struct SequenceSelelct
        {

            public const int ID_Enable = 0;
            public const int ID_Mode = 1;
            public const int ID_Time = 2;
            public const int ID_Dataset = 3;
            public const int ID_Param = 4;
        }
        /// <summary>
        /// Exposes the key-assignment entries of Settings.Default as attributed properties:
        /// Category groups them under KeyAssign, Description gives the bilingual label, and
        /// DefaultValue tells tools such as PropertyGrid which value counts as the default.
        /// DefaultValue sets nothing itself; the stored value always comes from Settings.Default.
        /// </summary>
        private class SettingData
        {

            /// <summary>
            /// R1C1 through R3C5 are fifteen properties with the same pattern; their defaults are
            /// Shift+Alt with E R T Y U, then D F G H J, then C V B N M, in that order.
            /// </summary>
            [Category("KeyAssign")]
            [Description("Quick Panel Shortcut Key/クイックパネルのショートカット")]
            [DefaultValue(
                Keys.E | Keys.Shift | Keys.Alt
                )]
            public Keys R1C1
            {
                get
                {
                    // Read on each access, so a change made elsewhere in Settings.Default shows up
                    // here at once.
                    return Settings.Default.R1C1;
                }
                set
                {
                    // Writes only the in-memory settings, which persist across runs once
                    // Settings.Default.Save is called.
                    Settings.Default.R1C1 = value;
                }
            }

            [Category("KeyAssign")]
            [Description("Quick Panel Shortcut Key/クイックパネルのショートカット")]
            [DefaultValue(
                Keys.R | Keys.Shift | Keys.Alt
                )]
            public Keys R1C2
            {
                get
                {
                    return Settings.Default.R1C2;
                }
                set
                {
                    Settings.Default.R1C2 = value;
                }
            }

            [Category("KeyAssign")]
            [Description("Quick Panel Shortcut Key/クイックパネルのショートカット")]
            [DefaultValue(
                Keys.T | Keys.Shift | Keys.Alt
                )]
            public Keys R1C3
            {
                get
                {
                    return Settings.Default.R1C3;
                }
                set
                {
                    Settings.Default.R1C3 = value;
                }
            }

            [Category("KeyAssign")]
            [Description("Quick Panel Shortcut Key/クイックパネルのショートカット")]
            [DefaultValue(
                Keys.Y | Keys.Shift | Keys.Alt
                )]
            public Keys R1C4
            {
                get
                {
                    return Settings.Default.R1C4;
                }
                set
                {
                    Settings.Default.R1C4 = value;
                }
            }

            [Category("KeyAssign")]
            [Description("Quick Panel Shortcut Key/クイックパネルのショートカット")]
            [DefaultValue(
                Keys.U | Keys.Shift | Keys.Alt
                )]
            public Keys R1C5
            {
                get
                {
                    return Settings.Default.R1C5;
                }
                set
                {
                    Settings.Default.R1C5 = value;
                }
            }

            [Category("KeyAssign")]
            [Description("Quick Panel Shortcut Key/クイックパネルのショートカット")]
            [DefaultValue(
                Keys.D | Keys.Shift | Keys.Alt
                )]
            public Keys R2C1
            {
                get
                {
                    return Settings.Default.R2C1;
                }
                set
                {
                    Settings.Default.R2C1 = value;
                }
            }

            [Category("KeyAssign")]
            [Description("Quick Panel Shortcut Key/クイックパネルのショートカット")]
            [DefaultValue(
                Keys.F | Keys.Shift | Keys.Alt
                )]
            public Keys R2C2
            {
                get
                {
                    return Settings.Default.R2C2;
                }
                set
                {
                    Settings.Default.R2C2 = value;
                }
            }

            [Category("KeyAssign")]
            [Description("Quick Panel Shortcut Key/クイックパネルのショートカット")]
            [DefaultValue(
                Keys.G | Keys.Shift | Keys.Alt
                )]
            public Keys R2C3
            {
                get
                {
                    return Settings.Default.R2C3;
                }
                set
                {
                    Settings.Default.R2C3 = value;
                }
            }

            [Category("KeyAssign")]
            [Description("Quick Panel Shortcut Key/クイックパネルのショートカット")]
            [DefaultValue(
                Keys.H | Keys.Shift | Keys.Alt
                )]
            public Keys R2C4
            {
                get
                {
                    return Settings.Default.R2C4;
                }
                set
                {
                    Settings.Default.R2C4 = value;
                }
            }

            [Category("KeyAssign")]
            [Description("Quick Panel Shortcut Key/クイックパネルのショートカット")]
            [DefaultValue(
                Keys.J | Keys.Shift | Keys.Alt
                )]
            public Keys R2C5
            {
                get
                {
                    return Settings.Default.R2C5;
                }
                set
                {
                    Settings.Default.R2C5 = value;
                }
            }

            [Category("KeyAssign")]
            [Description("Quick Panel Shortcut Key/クイックパネルのショートカット")]
            [DefaultValue(
                Keys.C | Keys.Shift | Keys.Alt
                )]
            public Keys R3C1
            {
                get
                {
                    return Settings.Default.R3C1;
                }
                set
                {
                    Settings.Default.R3C1 = value;
                }
            }

            [Category("KeyAssign")]
            [Description("Quick Panel Shortcut Key/クイックパネルのショートカット")]
            [DefaultValue(
                Keys.V | Keys.Shift | Keys.Alt
                )]
            public Keys R3C2
            {
                get
                {
                    return Settings.Default.R3C2;
                }
                set
                {
                    Settings.Default.R3C2 = value;
                }
            }

            [Category("KeyAssign")]
            [Description("Quick Panel Shortcut Key/クイックパネルのショートカット")]
            [DefaultValue(
                Keys.B | Keys.Shift | Keys.Alt
                )]
            public Keys R3C3
            {
                get
                {
                    return Settings.Default.R3C3;
                }
                set
                {
                    Settings.Default.R3C3 = value;
                }
            }

            [Category("KeyAssign")]
            [Description("Quick Panel Shortcut Key/クイックパネルのショートカット")]
            [DefaultValue(
                Keys.N | Keys.Shift | Keys.Alt
                )]
            public Keys R3C4
            {
                get
                {
                    return Settings.Default.R3C4;
                }
                set
                {
                    Settings.Default.R3C4 = value;
                }
            }

            [Category("KeyAssign")]
            [Description("Quick Panel Shortcut Key/クイックパネルのショートカット")]
            [DefaultValue(
                Keys.M | Keys.Shift | Keys.Alt
                )]
            public Keys R3C5
            {
                get
                {
                    return Settings.Default.R3C5;
                }
                set
                {
                    Settings.Default.R3C5 = value;
                }
            }

            /// <summary>
            /// A Keys value carries modifiers in its high bits, so Shift|Alt|OemPeriod holds the
            /// whole combination in one value; Reverse pairs with this on Shift+Alt+comma.
            /// </summary>
            [Category("KeyAssign")]
            [Description("Foward Shortcut Key/データセットを進めるショートカット")]
            [DefaultValue(
                Keys.OemPeriod | Keys.Shift | Keys.Alt
                )]
            public Keys Foward
            {
                get
                {
                    return Settings.Default.Foward;
                }
                set
                {
                    Settings.Default.Foward = value;
                }
            }

            [Category("KeyAssign")]
            [Description("Reverse Shortcut Key/データセットを戻すショートカット")]
            [DefaultValue(
                Keys.Oemcomma | Keys.Shift | Keys.Alt
                )]
            public Keys Reverse
            {
                get
                {
                    return Settings.Default.Reverse;
                }
                set
                {
                    Settings.Default.Reverse = value;
                }
            }
        }
    }
}
