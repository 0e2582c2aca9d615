/*
 * Rewired identifiers for actions, layouts, categories and players, so code can use named
 * constants instead of raw ids. The constants carry Rewired attributes with category and friendly
 * names, and their values must match the ids set up in the Rewired input data. A few static
 * readonly names are read from ReInput.mapping when their class is first initialized, so Rewired
 * must be running before they are read.
 */
using Rewired;
using Rewired.Dev;

namespace RewiredConsts
{
    public static class ReConsts
    {
        public static class Action
        {
            /// <summary>
            /// Gameplay actions in the Default category take ids 0 to 3; the UI category goes on
            /// from 4 to 9.
            /// </summary>
            [ActionIdFieldInfo(categoryName = "Default", friendlyName = "Action")]
            public const int ACTION = 0;
            [ActionIdFieldInfo(categoryName = "Default", friendlyName = "Jump")]
            public const int JUMP = 1;
            [ActionIdFieldInfo(categoryName = "Default", friendlyName = "Move")]
            public const int MOVE = 2;
            [ActionIdFieldInfo(categoryName = "Default", friendlyName = "Pause")]
            public const int PAUSE = 3;

            //UI
            [ActionIdFieldInfo(categoryName = "UI", friendlyName = "Horizontal")]
            public const int UIHORIZONTAL = 4;
            [ActionIdFieldInfo(categoryName = "UI", friendlyName = "Vertical")]
            public const int UIVERTICAL = 5;
            [ActionIdFieldInfo(categoryName = "UI", friendlyName = "Submit")]
            public const int UISUBMIT = 6;
            [ActionIdFieldInfo(categoryName = "UI", friendlyName = "Cancel")]
            public const int UICANCEL = 7;
            [ActionIdFieldInfo(categoryName = "UI", friendlyName = "DeleteFile1")]
            public const int DELETEFILE1 = 8;
            [ActionIdFieldInfo(categoryName = "UI", friendlyName = "DeleteFile2")]
            public const int DELETEFILE2 = 9;

            /// <summary>
            /// Static readonly, not const, because the name comes from Rewired's live mapping;
            /// reading either name before Rewired starts would fail.
            /// </summary>
            public static readonly string JUMP_NAME = ReInput.mapping.GetAction(JUMP).name;
            public static readonly string ACTION_NAME = ReInput.mapping.GetAction(ACTION).name;
        }

        public static class Layout
        {
            /// <summary>
            /// Looks up the name of joystick layout 0, the joystick Default layout, from the live
            /// mapping when Layout is first initialized.
            /// </summary>
            public static readonly string DEFAULT_NAME = ReInput.mapping.GetJoystickLayout(Joystick.DEFAULT).name;

            public static class CustomController
            {
                public const int DEFAULT = 0;
            }

            public static class Joystick
            {
                /// <summary>
                /// Joystick and Keyboard each have layout 0 for Default and 1 for UI;
                /// CustomController and Mouse only have Default.
                /// </summary>
                public const int DEFAULT = 0;
                //UI
                public const int UI = 1;
            }

            public static class Keyboard
            {
                public const int DEFAULT = 0;
                //UI
                public const int UI = 1;
            }

            public static class Mouse
            {
                public const int DEFAULT = 0;
            }
        }

        public static class Category
        {
            /// <summary>
            /// Category 0 is the Default category used by the gameplay actions.
            /// </summary>
            public const int DEFAULT = 0;
        }

        public static class Player
        {
            /// <summary>
            /// The System player has its own id, well apart from PLAYER, which is 0.
            /// </summary>
            [PlayerIdFieldInfo(friendlyName = "System")]
            public const int SYSTEM = 9999999;
            [PlayerIdFieldInfo(friendlyName = "Player")]
            public const int PLAYER = 0;
        }
    }
}
