/*
 * Builds a horizontally scrolling palette of object buttons and keeps it in step with the
 * MTool_ObjectPutManager singleton. InitBlockItems destroys the current buttons and fills
 * _buttonInfoDic with one entry per placeable object for the chosen BlockItemType; each entry maps
 * a name to a preview offset and scale. CreateButton then makes a button for each entry: it picks
 * the button prefab from the name, loads a preview from Resources into a scaled holder, places the
 * button in a two-row grid under Content and records it in _buttonDic. SelectedButton highlights
 * one button and writes the chosen name and brush mode to the manager, and Update lets Space
 * switch between the eraser and the last drawing object. Start must build the buttons before it
 * selects one.
 */
using System.Collections.Generic;
using UnityEngine;
using UnityEngine.EventSystems;
using UnityEngine.UI;

/// <summary>
/// Unity calls Start once before the first Update, and then Update every frame while the component
/// is enabled. All state lives in the two dictionaries and the last-used name below.
/// </summary>
public class MTool_ObjectButtonController : MonoBehaviour
{
    /// <summary>
    /// Button prefab for every object name that contains none of "3x3", "5x5" or "7x7".
    /// CreateButton instantiates it, casts the copy to GameObject and reads an MTool_ObjectButton
    /// component from it. This field and the three sized variants below must therefore hold
    /// GameObject prefabs that carry that component.
    /// </summary>
    public Object Button;
    /// <summary>
    /// Chosen for any name containing "3x3". That token is tested before the 5x5 and 7x7 ones, so a
    /// name holding more than one size token gets this prefab.
    /// </summary>
    public Object Button3x3;
    /// <summary>
    /// Chosen for names that contain "5x5" but not "3x3".
    /// </summary>
    public Object Button5x5;
    /// <summary>
    /// Chosen for names that contain "7x7" but neither "3x3" nor "5x5".
    /// </summary>
    public Object Button7x7;

    /// <summary>
    /// Parent of every created button. CreateButton sets the button's local position before
    /// parenting with worldPositionStays false, so the grid coordinates end up relative to this
    /// transform.
    /// </summary>
    public Transform Content;
    /// <summary>
    /// Its active state is the inverse of SetEnable's argument: active while the palette is
    /// disabled, inactive while it is enabled.
    /// </summary>
    public GameObject Disable;

    /// <summary>
    /// Content rectangle of the scroll area, which sets how far the palette can scroll sideways.
    /// InitBlockItems resets it to 2500 by 60 for the block types and shrinks it to 600 by 60 for
    /// Figure and Mega.
    /// </summary>
    public RectTransform scrollContent;

    /// <summary>
    /// Placement of one preview. Position becomes the local position, and Scale the uniform local
    /// scale, of the holder object the loaded preview sits under inside its button. The values come
    /// from each block type's list, so the same name can have different scales: Brick_Blue is 100
    /// in the 1x1 list, 50 in 2x2 and 35 in 3x2 and 3x3.
    /// </summary>
    public class ButtonInfo
    {
        /// <summary>
        /// Local offset of the preview holder inside the button. Only x and y are given; z becomes
        /// 0 when it is assigned.
        /// </summary>
        public Vector2 Position;
        /// <summary>
        /// Uniform scale factor for the holder, applied to all three axes. The preview prefab's own
        /// scale is multiplied by it.
        /// </summary>
        public float Scale;
    }

    /// <summary>
    /// Name-to-placement table for the block type currently shown. It is cleared and rebuilt on
    /// every InitBlockItems call. Dictionary.Add throws on a repeated key, so each Create method
    /// must list every name exactly once.
    /// </summary>
    private Dictionary<string, ButtonInfo> _buttonInfoDic = new Dictionary<string, ButtonInfo>();
    
    /// <summary>
    /// Live buttons keyed by object name. CreateButton fills it and DeleteButtonList empties it.
    /// SelectedButton walks it to highlight one button and unhighlight the rest.
    /// </summary>
    private Dictionary<string, MTool_ObjectButton> _buttonDic = new Dictionary<string, MTool_ObjectButton>();

    /// <summary>
    /// Local position of grid slot 0. Every other slot is offset from it by multiples of
    /// _buttonSpace.
    /// </summary>
    private Vector2 _startPos = new Vector2(25.00f, 36.00f);
    /// <summary>
    /// Column step on x and row step on y between buttons. With the start position above, index 0
    /// sits at (25, 36), index 1 at (25, -6), index 2 at (67, 36) and index 3 at (67, -6).
    /// </summary>
    private Vector2 _buttonSpace = new Vector2(42.00f, 42.00f);

    /// <summary>
    /// Most recent object chosen while the brush is Drawing. SelectedButton stores it only in that
    /// case, so "Remove" never lands here. While it is empty, the Space shortcut in Update does
    /// nothing.
    /// </summary>
    private string _lastUseObjectName = string.Empty;

    // Use this for initialization
    void Start ()
    {
        // The buttons must exist before SelectedButton runs, because selection only touches
        // entries already in _buttonDic. The 1x1 list contains Brick_Blue, so the manager starts
        // with that name and the Drawing brush, and _lastUseObjectName becomes Brick_Blue.
        InitBlockItems(BlockItemType.OneByOne);
        SelectedButton("Brick_Blue");
        // Hides the Disable object, so the palette starts enabled.
        SetEnable(true);
    }

    /// <summary>
    /// Rebuilds the whole palette for one block type. The steps run in a fixed order: clear the
    /// info table, destroy the old buttons, fill the table through one Create method, then create a
    /// button per entry. An enum value with no case leaves both tables empty, which gives a blank
    /// palette.
    /// </summary>
    public void InitBlockItems(BlockItemType blockItemType)
    {
        // The info table must be empty before a Create method runs. Every block list starts with
        // Remove, so leftover entries would make its first Add throw.
        _buttonInfoDic.Clear();
        // Destroys the old buttons and clears _buttonDic. Without this step the new names would
        // collide with the old ones in _buttonDic.Add inside CreateButton, and the old objects
        // would stay under Content.
        DeleteButtonList();
        // Default width for the long block lists; only Figure and Mega override it below. Worked
        // example: the 1x1 list has 118 entries, so its last index, 117, falls in column 117 / 2 =
        // 58, at x = 25 + 58 × 42 = 2461, inside this width.
        scrollContent.sizeDelta = new Vector2(2500, 60);
        // The manager's block size type is switched before any button is built, so it already
        // names the new set while the buttons are being created.
        MTool_ObjectPutManager.Instance.blockSizeType = blockItemType;
        switch (blockItemType)
        {
            // 1x1
            case BlockItemType.OneByOne:
                // Each case only fills _buttonInfoDic; the buttons themselves are created in the
                // loop after the switch.
                CreateOneByOne();
                break;
            // 2x2
            case BlockItemType.TwoByTwo:
                CreateTwoByTwo();
                break;
            // 3x2
            case BlockItemType.TwoByThree:
                CreateTwoByThree();
                break;
            // 3x3
            case BlockItemType.ThreeByThree:
                CreateThreeByThree();
                break;
            case BlockItemType.Figure:
                // Narrower scroll area for the object lists. It is assigned after the 2500 default
                // above, so it wins for this case.
                scrollContent.sizeDelta = new Vector2(600, 60);
                CreateFigure();
                break;
            case BlockItemType.Mega:
                // Same narrower width for the Mega set, again overriding the default set before
                // the switch.
                scrollContent.sizeDelta = new Vector2(600, 60);
                CreateMega();
                break;
        }

        // Running grid slot. CreateButton turns it into a column (index / 2) and a row (index %
        // 2). Buttons appear in the order the dictionary enumerates its entries.
        int index = 0;
        foreach (KeyValuePair<string, ButtonInfo> info in _buttonInfoDic)
        {
            CreateButton(index, info.Key, info.Value, blockItemType);
            // Incremented after each button, so the slots run 0, 1, 2 and so on without gaps.
            ++index;
        }
    }
    // 1x1 ブロック
    private void CreateOneByOne()
    {
        // Remove comes first in each block list, so it is created at index 0 in the top-left slot.
        // SelectedButton treats this name as the eraser. Its holder has no offset and a scale of
        // 1, unlike the scaled object previews that follow.
        _buttonInfoDic.Add("Remove", new ButtonInfo() { Position = new Vector2(0, 0), Scale = 1.0f });
        // Item_Ball keeps a zero offset and scale 50 in all four block lists, while the bricks'
        // scale changes with the block size.
        _buttonInfoDic.Add("Item_Ball", new ButtonInfo() { Position = new Vector2(0, 0), Scale = 50 });
        // From here most 1x1 entries share an x offset of -13.93 and scale 100. The 2x2, 3x2 and
        // 3x3 lists repeat the same names with smaller scales and the same offset.
        _buttonInfoDic.Add("Brick_Blue", new ButtonInfo() { Position = new Vector2(-13.93f, 0), Scale = 100 });
        _buttonInfoDic.Add("Brick_Blue_NG", new ButtonInfo() { Position = new Vector2(-13.93f, 0), Scale = 100 });
        _buttonInfoDic.Add("Brick_BlueOn", new ButtonInfo() { Position = new Vector2(-13.93f, 0), Scale = 100 });
        _buttonInfoDic.Add("Brick_BlueOn_NG", new ButtonInfo() { Position = new Vector2(-13.93f, 0), Scale = 100 });
        _buttonInfoDic.Add("Brick_GreenOn", new ButtonInfo() { Position = new Vector2(-13.93f, 0), Scale = 100 });
        _buttonInfoDic.Add("Brick_GreenOn_NG", new ButtonInfo() { Position = new Vector2(-13.93f, 0), Scale = 100 });
        _buttonInfoDic.Add("Brick_Red", new ButtonInfo() { Position = new Vector2(-13.93f, 0), Scale = 100 });
        _buttonInfoDic.Add("Brick_Red_NG", new ButtonInfo() { Position = new Vector2(-13.93f, 0), Scale = 100 });
        _buttonInfoDic.Add("Brick_RedOn", new ButtonInfo() { Position = new Vector2(-13.93f, 0), Scale = 100 });
        _buttonInfoDic.Add("Brick_RedOn_NG", new ButtonInfo() { Position = new Vector2(-13.93f, 0), Scale = 100 });
        _buttonInfoDic.Add("Brick_Yellow", new ButtonInfo() { Position = new Vector2(-13.93f, 0), Scale = 100 });
        _buttonInfoDic.Add("Brick_Yellow_NG", new ButtonInfo() { Position = new Vector2(-13.93f, 0), Scale = 100 });
        _buttonInfoDic.Add("Brick_YellowOn", new ButtonInfo() { Position = new Vector2(-13.93f, 0), Scale = 100 });
        _buttonInfoDic.Add("Brick_YellowOn_NG", new ButtonInfo() { Position = new Vector2(-13.93f, 0), Scale = 100 });
        _buttonInfoDic.Add("Brick_Red_TB", new ButtonInfo() { Position = new Vector2(-13.93f, 0), Scale = 100 });
        _buttonInfoDic.Add("Brick_Red_NG_TB", new ButtonInfo() { Position = new Vector2(-13.93f, 0), Scale = 100 });
        _buttonInfoDic.Add("Brick_Red_T", new ButtonInfo() { Position = new Vector2(-13.93f, 0), Scale = 100 });
        _buttonInfoDic.Add("Brick_Red_NG_T", new ButtonInfo() { Position = new Vector2(-13.93f, 0), Scale = 100 });
        _buttonInfoDic.Add("Brick_Red_TBR", new ButtonInfo() { Position = new Vector2(-13.93f, 0), Scale = 100 });
        _buttonInfoDic.Add("Brick_Red_NG_TBR", new ButtonInfo() { Position = new Vector2(-13.93f, 0), Scale = 100 });
        _buttonInfoDic.Add("Brick_Red_TR", new ButtonInfo() { Position = new Vector2(-13.93f, 0), Scale = 100 });
        _buttonInfoDic.Add("Brick_Red_NG_TR", new ButtonInfo() { Position = new Vector2(-13.93f, 0), Scale = 100 });
        _buttonInfoDic.Add("Brick_RedOn_TB", new ButtonInfo() { Position = new Vector2(-13.93f, 0), Scale = 100 });
        _buttonInfoDic.Add("Brick_RedOn_NG_TB", new ButtonInfo() { Position = new Vector2(-13.93f, 0), Scale = 100 });
        _buttonInfoDic.Add("Brick_RedOn_T", new ButtonInfo() { Position = new Vector2(-13.93f, 0), Scale = 100 });
        _buttonInfoDic.Add("Brick_RedOn_NG_T", new ButtonInfo() { Position = new Vector2(-13.93f, 0), Scale = 100 });
        _buttonInfoDic.Add("Brick_RedOn_TBR", new ButtonInfo() { Position = new Vector2(-13.93f, 0), Scale = 100 });
        _buttonInfoDic.Add("Brick_RedOn_NG_TBR", new ButtonInfo() { Position = new Vector2(-13.93f, 0), Scale = 100 });
        _buttonInfoDic.Add("Brick_RedOn_TR", new ButtonInfo() { Position = new Vector2(-13.93f, 0), Scale = 100 });
        _buttonInfoDic.Add("Brick_RedOn_NG_TR", new ButtonInfo() { Position = new Vector2(-13.93f, 0), Scale = 100 });
        _buttonInfoDic.Add("Brick_Blue_TB", new ButtonInfo() { Position = new Vector2(-13.93f, 0), Scale = 100 });
        _buttonInfoDic.Add("Brick_Blue_NG_TB", new ButtonInfo() { Position = new Vector2(-13.93f, 0), Scale = 100 });
        _buttonInfoDic.Add("Brick_Blue_T", new ButtonInfo() { Position = new Vector2(-13.93f, 0), Scale = 100 });
        _buttonInfoDic.Add("Brick_Blue_NG_T", new ButtonInfo() { Position = new Vector2(-13.93f, 0), Scale = 100 });
        _buttonInfoDic.Add("Brick_Blue_TBR", new ButtonInfo() { Position = new Vector2(-13.93f, 0), Scale = 100 });
        _buttonInfoDic.Add("Brick_Blue_NG_TBR", new ButtonInfo() { Position = new Vector2(-13.93f, 0), Scale = 100 });
        _buttonInfoDic.Add("Brick_Blue_TR", new ButtonInfo() { Position = new Vector2(-13.93f, 0), Scale = 100 });
        _buttonInfoDic.Add("Brick_Blue_NG_TR", new ButtonInfo() { Position = new Vector2(-13.93f, 0), Scale = 100 });
        _buttonInfoDic.Add("Brick_BlueOn_TB", new ButtonInfo() { Position = new Vector2(-13.93f, 0), Scale = 100 });
        _buttonInfoDic.Add("Brick_BlueOn_NG_TB", new ButtonInfo() { Position = new Vector2(-13.93f, 0), Scale = 100 });
        _buttonInfoDic.Add("Brick_BlueOn_T", new ButtonInfo() { Position = new Vector2(-13.93f, 0), Scale = 100 });
        _buttonInfoDic.Add("Brick_BlueOn_NG_T", new ButtonInfo() { Position = new Vector2(-13.93f, 0), Scale = 100 });
        _buttonInfoDic.Add("Brick_BlueOn_TBR", new ButtonInfo() { Position = new Vector2(-13.93f, 0), Scale = 100 });
        _buttonInfoDic.Add("Brick_BlueOn_NG_TBR", new ButtonInfo() { Position = new Vector2(-13.93f, 0), Scale = 100 });
        _buttonInfoDic.Add("Brick_BlueOn_TR", new ButtonInfo() { Position = new Vector2(-13.93f, 0), Scale = 100 });
        _buttonInfoDic.Add("Brick_BlueOn_NG_TR", new ButtonInfo() { Position = new Vector2(-13.93f, 0), Scale = 100 });

        // Each of these suffix groups adds eight names. Every new name must be unique within this
        // method: Dictionary.Add throws on a duplicate, and that would stop InitBlockItems before
        // any button is created.
        _buttonInfoDic.Add("Brick_GreenOn_TB", new ButtonInfo() { Position = new Vector2(-13.93f, 0), Scale = 100 });
        _buttonInfoDic.Add("Brick_GreenOn_NG_TB", new ButtonInfo() { Position = new Vector2(-13.93f, 0), Scale = 100 });
        _buttonInfoDic.Add("Brick_GreenOn_T", new ButtonInfo() { Position = new Vector2(-13.93f, 0), Scale = 100 });
        _buttonInfoDic.Add("Brick_GreenOn_NG_T", new ButtonInfo() { Position = new Vector2(-13.93f, 0), Scale = 100 });
        _buttonInfoDic.Add("Brick_GreenOn_TBR", new ButtonInfo() { Position = new Vector2(-13.93f, 0), Scale = 100 });
        _buttonInfoDic.Add("Brick_GreenOn_NG_TBR", new ButtonInfo() { Position = new Vector2(-13.93f, 0), Scale = 100 });
        _buttonInfoDic.Add("Brick_GreenOn_TR", new ButtonInfo() { Position = new Vector2(-13.93f, 0), Scale = 100 });
        _buttonInfoDic.Add("Brick_GreenOn_NG_TR", new ButtonInfo() { Position = new Vector2(-13.93f, 0), Scale = 100 });

        _buttonInfoDic.Add("Brick_Yellow_TB", new ButtonInfo() { Position = new Vector2(-13.93f, 0), Scale = 100 });
        _buttonInfoDic.Add("Brick_Yellow_NG_TB", new ButtonInfo() { Position = new Vector2(-13.93f, 0), Scale = 100 });
        _buttonInfoDic.Add("Brick_Yellow_T", new ButtonInfo() { Position = new Vector2(-13.93f, 0), Scale = 100 });
        _buttonInfoDic.Add("Brick_Yellow_NG_T", new ButtonInfo() { Position = new Vector2(-13.93f, 0), Scale = 100 });
        _buttonInfoDic.Add("Brick_Yellow_TBR", new ButtonInfo() { Position = new Vector2(-13.93f, 0), Scale = 100 });
        _buttonInfoDic.Add("Brick_Yellow_NG_TBR", new ButtonInfo() { Position = new Vector2(-13.93f, 0), Scale = 100 });
        _buttonInfoDic.Add("Brick_Yellow_TR", new ButtonInfo() { Position = new Vector2(-13.93f, 0), Scale = 100 });
        _buttonInfoDic.Add("Brick_Yellow_NG_TR", new ButtonInfo() { Position = new Vector2(-13.93f, 0), Scale = 100 });

        _buttonInfoDic.Add("Brick_YellowOn_TB", new ButtonInfo() { Position = new Vector2(-13.93f, 0), Scale = 100 });
        _buttonInfoDic.Add("Brick_YellowOn_NG_TB", new ButtonInfo() { Position = new Vector2(-13.93f, 0), Scale = 100 });
        _buttonInfoDic.Add("Brick_YellowOn_T", new ButtonInfo() { Position = new Vector2(-13.93f, 0), Scale = 100 });
        _buttonInfoDic.Add("Brick_YellowOn_NG_T", new ButtonInfo() { Position = new Vector2(-13.93f, 0), Scale = 100 });
        _buttonInfoDic.Add("Brick_YellowOn_TBR", new ButtonInfo() { Position = new Vector2(-13.93f, 0), Scale = 100 });
        _buttonInfoDic.Add("Brick_YellowOn_NG_TBR", new ButtonInfo() { Position = new Vector2(-13.93f, 0), Scale = 100 });
        _buttonInfoDic.Add("Brick_YellowOn_TR", new ButtonInfo() { Position = new Vector2(-13.93f, 0), Scale = 100 });
        _buttonInfoDic.Add("Brick_YellowOn_NG_TR", new ButtonInfo() { Position = new Vector2(-13.93f, 0), Scale = 100 });

        // Names from here on contain 3x3, 5x5 or 7x7, so CreateButton picks Button3x3, Button5x5
        // or Button7x7 instead of the plain Button prefab. The preview offset and scale stay the
        // same as for the other bricks.
        _buttonInfoDic.Add("Brick_GageBoom3x3", new ButtonInfo() { Position = new Vector2(-13.93f, 0), Scale = 100 });
        _buttonInfoDic.Add("Brick_Boom_Red_3x3", new ButtonInfo() { Position = new Vector2(-13.93f, 0), Scale = 100 });

        _buttonInfoDic.Add("Brick_GageBoom5x5", new ButtonInfo() { Position = new Vector2(-13.93f, 0), Scale = 100 });
        _buttonInfoDic.Add("Brick_Boom_Red_5x5", new ButtonInfo() { Position = new Vector2(-13.93f, 0), Scale = 100 });

        _buttonInfoDic.Add("Brick_GageBoom7x7", new ButtonInfo() { Position = new Vector2(-13.93f, 0), Scale = 100 });
        _buttonInfoDic.Add("Brick_Boom_Red_7x7", new ButtonInfo() { Position = new Vector2(-13.93f, 0), Scale = 100 });

        // The blue pairs put the colour in the GageBoom name and leave it out of the Boom name
        // (Brick_Boom3x3). The red pairs above do the reverse. Any lookup by name must use these
        // keys exactly as written.
        _buttonInfoDic.Add("Brick_GageBoom_Blue_3x3", new ButtonInfo() { Position = new Vector2(-13.93f, 0), Scale = 100 });
        _buttonInfoDic.Add("Brick_Boom3x3", new ButtonInfo() { Position = new Vector2(-13.93f, 0), Scale = 100 });

        _buttonInfoDic.Add("Brick_GageBoom_Blue_5x5", new ButtonInfo() { Position = new Vector2(-13.93f, 0), Scale = 100 });
        _buttonInfoDic.Add("Brick_Boom5x5", new ButtonInfo() { Position = new Vector2(-13.93f, 0), Scale = 100 });

        _buttonInfoDic.Add("Brick_GageBoom_Blue_7x7", new ButtonInfo() { Position = new Vector2(-13.93f, 0), Scale = 100 });
        _buttonInfoDic.Add("Brick_Boom7x7", new ButtonInfo() { Position = new Vector2(-13.93f, 0), Scale = 100 });

        _buttonInfoDic.Add("Brick_GageBoom_Green_3x3", new ButtonInfo() { Position = new Vector2(-13.93f, 0), Scale = 100 });
        _buttonInfoDic.Add("Brick_Boom_Green_3x3", new ButtonInfo() { Position = new Vector2(-13.93f, 0), Scale = 100 });

        _buttonInfoDic.Add("Brick_GageBoom_Green_5x5", new ButtonInfo() { Position = new Vector2(-13.93f, 0), Scale = 100 });
        _buttonInfoDic.Add("Brick_Boom_Green_5x5", new ButtonInfo() { Position = new Vector2(-13.93f, 0), Scale = 100 });

        _buttonInfoDic.Add("Brick_GageBoom_Green_7x7", new ButtonInfo() { Position = new Vector2(-13.93f, 0), Scale = 100 });
        _buttonInfoDic.Add("Brick_Boom_Green_7x7", new ButtonInfo() { Position = new Vector2(-13.93f, 0), Scale = 100 });

        _buttonInfoDic.Add("Brick_GageBoom_Orange_3x3", new ButtonInfo() { Position = new Vector2(-13.93f, 0), Scale = 100 });
        _buttonInfoDic.Add("Brick_Boom_Orange_3x3", new ButtonInfo() { Position = new Vector2(-13.93f, 0), Scale = 100 });

        _buttonInfoDic.Add("Brick_GageBoom_Orange_5x5", new ButtonInfo() { Position = new Vector2(-13.93f, 0), Scale = 100 });
        _buttonInfoDic.Add("Brick_Boom_Orange_5x5", new ButtonInfo() { Position = new Vector2(-13.93f, 0), Scale = 100 });

        _buttonInfoDic.Add("Brick_GageBoom_Orange_7x7", new ButtonInfo() { Position = new Vector2(-13.93f, 0), Scale = 100 });
        _buttonInfoDic.Add("Brick_Boom_Orange_7x7", new ButtonInfo() { Position = new Vector2(-13.93f, 0), Scale = 100 });

        _buttonInfoDic.Add("Brick_GageBoom_Purple_3x3", new ButtonInfo() { Position = new Vector2(-13.93f, 0), Scale = 100 });
        _buttonInfoDic.Add("Brick_Boom_Purple_3x3", new ButtonInfo() { Position = new Vector2(-13.93f, 0), Scale = 100 });

        _buttonInfoDic.Add("Brick_GageBoom_Purple_5x5", new ButtonInfo() { Position = new Vector2(-13.93f, 0), Scale = 100 });
        _buttonInfoDic.Add("Brick_Boom_Purple_5x5", new ButtonInfo() { Position = new Vector2(-13.93f, 0), Scale = 100 });

        _buttonInfoDic.Add("Brick_GageBoom_Purple_7x7", new ButtonInfo() { Position = new Vector2(-13.93f, 0), Scale = 100 });
        _buttonInfoDic.Add("Brick_Boom_Purple_7x7", new ButtonInfo() { Position = new Vector2(-13.93f, 0), Scale = 100 });

        _buttonInfoDic.Add("Brick_GageBoom_Indigo_3x3", new ButtonInfo() { Position = new Vector2(-13.93f, 0), Scale = 100 });
        _buttonInfoDic.Add("Brick_Boom_Indigo_3x3", new ButtonInfo() { Position = new Vector2(-13.93f, 0), Scale = 100 });

        _buttonInfoDic.Add("Brick_GageBoom_Indigo_5x5", new ButtonInfo() { Position = new Vector2(-13.93f, 0), Scale = 100 });
        _buttonInfoDic.Add("Brick_Boom_Indigo_5x5", new ButtonInfo() { Position = new Vector2(-13.93f, 0), Scale = 100 });

        _buttonInfoDic.Add("Brick_GageBoom_Indigo_7x7", new ButtonInfo() { Position = new Vector2(-13.93f, 0), Scale = 100 });
        _buttonInfoDic.Add("Brick_Boom_Indigo_7x7", new ButtonInfo() { Position = new Vector2(-13.93f, 0), Scale = 100 });

        // These three entries appear only in the 1x1 list. The 2x2, 3x2 and 3x3 lists go straight
        // from the last size-tagged pair to the obstacle bricks.
        _buttonInfoDic.Add("Brick_Boom_horizontal", new ButtonInfo() { Position = new Vector2(-13.93f, 0), Scale = 100 });
        _buttonInfoDic.Add("Brick_Boom_vertical", new ButtonInfo() { Position = new Vector2(-13.93f, 0), Scale = 100 });
        _buttonInfoDic.Add("Brick_Boom_cross", new ButtonInfo() { Position = new Vector2(-13.93f, 0), Scale = 100 });

        _buttonInfoDic.Add("Obstacle_Brick1", new ButtonInfo() { Position = new Vector2(-13.93f, 0), Scale = 100 });
        // Obstacle_Brick2 and Obstacle_Brick3 have their own offset of -12.30 and scale 12, and
        // keep these values in all four block lists. The other obstacle bricks follow each list's
        // common scale.
        _buttonInfoDic.Add("Obstacle_Brick2", new ButtonInfo() { Position = new Vector2(-12.30f, 0), Scale = 12 });
        _buttonInfoDic.Add("Obstacle_Brick3", new ButtonInfo() { Position = new Vector2(-12.30f, 0), Scale = 12 });
        _buttonInfoDic.Add("Obstacle_Brick4", new ButtonInfo() { Position = new Vector2(-13.93f, 0), Scale = 100 });
        _buttonInfoDic.Add("Obstacle_Brick5", new ButtonInfo() { Position = new Vector2(-13.93f, 0), Scale = 100 });
        _buttonInfoDic.Add("Obstacle_Brick6", new ButtonInfo() { Position = new Vector2(-13.93f, 0), Scale = 100 });
        _buttonInfoDic.Add("Obstacle_Brick7", new ButtonInfo() { Position = new Vector2(-13.93f, 0), Scale = 100 });
    }

    // 2x2 ブロック
    private void CreateTwoByTwo()
    {
        // Same names in the same order as the 1x1 list, minus the three horizontal, vertical and
        // cross entries, with brick previews at scale 50 instead of 100. Remove, Item_Ball and the
        // two special obstacle bricks keep their usual values.
        _buttonInfoDic.Add("Remove", new ButtonInfo() { Position = new Vector2(0, 0), Scale = 1.0f });
        _buttonInfoDic.Add("Item_Ball", new ButtonInfo() { Position = new Vector2(0, 0), Scale = 50 });
        _buttonInfoDic.Add("Brick_Blue", new ButtonInfo() { Position = new Vector2(-13.93f, 0), Scale = 50 });
        _buttonInfoDic.Add("Brick_Blue_NG", new ButtonInfo() { Position = new Vector2(-13.93f, 0), Scale = 50 });
        _buttonInfoDic.Add("Brick_BlueOn", new ButtonInfo() { Position = new Vector2(-13.93f, 0), Scale = 50 });
        _buttonInfoDic.Add("Brick_BlueOn_NG", new ButtonInfo() { Position = new Vector2(-13.93f, 0), Scale = 50 });
        _buttonInfoDic.Add("Brick_GreenOn", new ButtonInfo() { Position = new Vector2(-13.93f, 0), Scale = 50 });
        _buttonInfoDic.Add("Brick_GreenOn_NG", new ButtonInfo() { Position = new Vector2(-13.93f, 0), Scale = 50 });
        _buttonInfoDic.Add("Brick_Red", new ButtonInfo() { Position = new Vector2(-13.93f, 0), Scale = 50 });
        _buttonInfoDic.Add("Brick_Red_NG", new ButtonInfo() { Position = new Vector2(-13.93f, 0), Scale = 50 });
        _buttonInfoDic.Add("Brick_RedOn", new ButtonInfo() { Position = new Vector2(-13.93f, 0), Scale = 50 });
        _buttonInfoDic.Add("Brick_RedOn_NG", new ButtonInfo() { Position = new Vector2(-13.93f, 0), Scale = 50 });
        _buttonInfoDic.Add("Brick_Yellow", new ButtonInfo() { Position = new Vector2(-13.93f, 0), Scale = 50 });
        _buttonInfoDic.Add("Brick_Yellow_NG", new ButtonInfo() { Position = new Vector2(-13.93f, 0), Scale = 50 });
        _buttonInfoDic.Add("Brick_YellowOn", new ButtonInfo() { Position = new Vector2(-13.93f, 0), Scale = 50 });
        _buttonInfoDic.Add("Brick_YellowOn_NG", new ButtonInfo() { Position = new Vector2(-13.93f, 0), Scale = 50 });
        _buttonInfoDic.Add("Brick_Red_TB", new ButtonInfo() { Position = new Vector2(-13.93f, 0), Scale = 50 });
        _buttonInfoDic.Add("Brick_Red_NG_TB", new ButtonInfo() { Position = new Vector2(-13.93f, 0), Scale = 50 });
        _buttonInfoDic.Add("Brick_Red_T", new ButtonInfo() { Position = new Vector2(-13.93f, 0), Scale = 50 });
        _buttonInfoDic.Add("Brick_Red_NG_T", new ButtonInfo() { Position = new Vector2(-13.93f, 0), Scale = 50 });
        _buttonInfoDic.Add("Brick_Red_TBR", new ButtonInfo() { Position = new Vector2(-13.93f, 0), Scale = 50 });
        _buttonInfoDic.Add("Brick_Red_NG_TBR", new ButtonInfo() { Position = new Vector2(-13.93f, 0), Scale = 50 });
        _buttonInfoDic.Add("Brick_Red_TR", new ButtonInfo() { Position = new Vector2(-13.93f, 0), Scale = 50 });
        _buttonInfoDic.Add("Brick_Red_NG_TR", new ButtonInfo() { Position = new Vector2(-13.93f, 0), Scale = 50 });
        _buttonInfoDic.Add("Brick_RedOn_TB", new ButtonInfo() { Position = new Vector2(-13.93f, 0), Scale = 50 });
        _buttonInfoDic.Add("Brick_RedOn_NG_TB", new ButtonInfo() { Position = new Vector2(-13.93f, 0), Scale = 50 });
        _buttonInfoDic.Add("Brick_RedOn_T", new ButtonInfo() { Position = new Vector2(-13.93f, 0), Scale = 50 });
        _buttonInfoDic.Add("Brick_RedOn_NG_T", new ButtonInfo() { Position = new Vector2(-13.93f, 0), Scale = 50 });
        _buttonInfoDic.Add("Brick_RedOn_TBR", new ButtonInfo() { Position = new Vector2(-13.93f, 0), Scale = 50 });
        _buttonInfoDic.Add("Brick_RedOn_NG_TBR", new ButtonInfo() { Position = new Vector2(-13.93f, 0), Scale = 50 });
        _buttonInfoDic.Add("Brick_RedOn_TR", new ButtonInfo() { Position = new Vector2(-13.93f, 0), Scale = 50 });
        _buttonInfoDic.Add("Brick_RedOn_NG_TR", new ButtonInfo() { Position = new Vector2(-13.93f, 0), Scale = 50 });
        _buttonInfoDic.Add("Brick_Blue_TB", new ButtonInfo() { Position = new Vector2(-13.93f, 0), Scale = 50 });
        _buttonInfoDic.Add("Brick_Blue_NG_TB", new ButtonInfo() { Position = new Vector2(-13.93f, 0), Scale = 50 });
        _buttonInfoDic.Add("Brick_Blue_T", new ButtonInfo() { Position = new Vector2(-13.93f, 0), Scale = 50 });
        _buttonInfoDic.Add("Brick_Blue_NG_T", new ButtonInfo() { Position = new Vector2(-13.93f, 0), Scale = 50 });
        _buttonInfoDic.Add("Brick_Blue_TBR", new ButtonInfo() { Position = new Vector2(-13.93f, 0), Scale = 50 });
        _buttonInfoDic.Add("Brick_Blue_NG_TBR", new ButtonInfo() { Position = new Vector2(-13.93f, 0), Scale = 50 });
        _buttonInfoDic.Add("Brick_Blue_TR", new ButtonInfo() { Position = new Vector2(-13.93f, 0), Scale = 50 });
        _buttonInfoDic.Add("Brick_Blue_NG_TR", new ButtonInfo() { Position = new Vector2(-13.93f, 0), Scale = 50 });
        _buttonInfoDic.Add("Brick_BlueOn_TB", new ButtonInfo() { Position = new Vector2(-13.93f, 0), Scale = 50 });
        _buttonInfoDic.Add("Brick_BlueOn_NG_TB", new ButtonInfo() { Position = new Vector2(-13.93f, 0), Scale = 50 });
        _buttonInfoDic.Add("Brick_BlueOn_T", new ButtonInfo() { Position = new Vector2(-13.93f, 0), Scale = 50 });
        _buttonInfoDic.Add("Brick_BlueOn_NG_T", new ButtonInfo() { Position = new Vector2(-13.93f, 0), Scale = 50 });
        _buttonInfoDic.Add("Brick_BlueOn_TBR", new ButtonInfo() { Position = new Vector2(-13.93f, 0), Scale = 50 });
        _buttonInfoDic.Add("Brick_BlueOn_NG_TBR", new ButtonInfo() { Position = new Vector2(-13.93f, 0), Scale = 50 });
        _buttonInfoDic.Add("Brick_BlueOn_TR", new ButtonInfo() { Position = new Vector2(-13.93f, 0), Scale = 50 });
        _buttonInfoDic.Add("Brick_BlueOn_NG_TR", new ButtonInfo() { Position = new Vector2(-13.93f, 0), Scale = 50 });

        _buttonInfoDic.Add("Brick_GreenOn_TB", new ButtonInfo() { Position = new Vector2(-13.93f, 0), Scale = 50 });
        _buttonInfoDic.Add("Brick_GreenOn_NG_TB", new ButtonInfo() { Position = new Vector2(-13.93f, 0), Scale = 50 });
        _buttonInfoDic.Add("Brick_GreenOn_T", new ButtonInfo() { Position = new Vector2(-13.93f, 0), Scale = 50 });
        _buttonInfoDic.Add("Brick_GreenOn_NG_T", new ButtonInfo() { Position = new Vector2(-13.93f, 0), Scale = 50 });
        _buttonInfoDic.Add("Brick_GreenOn_TBR", new ButtonInfo() { Position = new Vector2(-13.93f, 0), Scale = 50 });
        _buttonInfoDic.Add("Brick_GreenOn_NG_TBR", new ButtonInfo() { Position = new Vector2(-13.93f, 0), Scale = 50 });
        _buttonInfoDic.Add("Brick_GreenOn_TR", new ButtonInfo() { Position = new Vector2(-13.93f, 0), Scale = 50 });
        _buttonInfoDic.Add("Brick_GreenOn_NG_TR", new ButtonInfo() { Position = new Vector2(-13.93f, 0), Scale = 50 });

        _buttonInfoDic.Add("Brick_Yellow_TB", new ButtonInfo() { Position = new Vector2(-13.93f, 0), Scale = 50 });
        _buttonInfoDic.Add("Brick_Yellow_NG_TB", new ButtonInfo() { Position = new Vector2(-13.93f, 0), Scale = 50 });
        _buttonInfoDic.Add("Brick_Yellow_T", new ButtonInfo() { Position = new Vector2(-13.93f, 0), Scale = 50 });
        _buttonInfoDic.Add("Brick_Yellow_NG_T", new ButtonInfo() { Position = new Vector2(-13.93f, 0), Scale = 50 });
        _buttonInfoDic.Add("Brick_Yellow_TBR", new ButtonInfo() { Position = new Vector2(-13.93f, 0), Scale = 50 });
        _buttonInfoDic.Add("Brick_Yellow_NG_TBR", new ButtonInfo() { Position = new Vector2(-13.93f, 0), Scale = 50 });
        _buttonInfoDic.Add("Brick_Yellow_TR", new ButtonInfo() { Position = new Vector2(-13.93f, 0), Scale = 50 });
        _buttonInfoDic.Add("Brick_Yellow_NG_TR", new ButtonInfo() { Position = new Vector2(-13.93f, 0), Scale = 50 });

        _buttonInfoDic.Add("Brick_YellowOn_TB", new ButtonInfo() { Position = new Vector2(-13.93f, 0), Scale = 50 });
        _buttonInfoDic.Add("Brick_YellowOn_NG_TB", new ButtonInfo() { Position = new Vector2(-13.93f, 0), Scale = 50 });
        _buttonInfoDic.Add("Brick_YellowOn_T", new ButtonInfo() { Position = new Vector2(-13.93f, 0), Scale = 50 });
        _buttonInfoDic.Add("Brick_YellowOn_NG_T", new ButtonInfo() { Position = new Vector2(-13.93f, 0), Scale = 50 });
        _buttonInfoDic.Add("Brick_YellowOn_TBR", new ButtonInfo() { Position = new Vector2(-13.93f, 0), Scale = 50 });
        _buttonInfoDic.Add("Brick_YellowOn_NG_TBR", new ButtonInfo() { Position = new Vector2(-13.93f, 0), Scale = 50 });
        _buttonInfoDic.Add("Brick_YellowOn_TR", new ButtonInfo() { Position = new Vector2(-13.93f, 0), Scale = 50 });
        _buttonInfoDic.Add("Brick_YellowOn_NG_TR", new ButtonInfo() { Position = new Vector2(-13.93f, 0), Scale = 50 });

        // The size-tagged names again select the 3x3, 5x5 or 7x7 button prefab in CreateButton,
        // whatever block type is being shown.
        _buttonInfoDic.Add("Brick_GageBoom3x3", new ButtonInfo() { Position = new Vector2(-13.93f, 0), Scale = 50 });
        _buttonInfoDic.Add("Brick_Boom_Red_3x3", new ButtonInfo() { Position = new Vector2(-13.93f, 0), Scale = 50 });

        _buttonInfoDic.Add("Brick_GageBoom5x5", new ButtonInfo() { Position = new Vector2(-13.93f, 0), Scale = 50 });
        _buttonInfoDic.Add("Brick_Boom_Red_5x5", new ButtonInfo() { Position = new Vector2(-13.93f, 0), Scale = 50 });

        _buttonInfoDic.Add("Brick_GageBoom7x7", new ButtonInfo() { Position = new Vector2(-13.93f, 0), Scale = 50 });
        _buttonInfoDic.Add("Brick_Boom_Red_7x7", new ButtonInfo() { Position = new Vector2(-13.93f, 0), Scale = 50 });

        _buttonInfoDic.Add("Brick_GageBoom_Blue_3x3", new ButtonInfo() { Position = new Vector2(-13.93f, 0), Scale = 50 });
        _buttonInfoDic.Add("Brick_Boom3x3", new ButtonInfo() { Position = new Vector2(-13.93f, 0), Scale = 50 });

        _buttonInfoDic.Add("Brick_GageBoom_Blue_5x5", new ButtonInfo() { Position = new Vector2(-13.93f, 0), Scale = 50 });
        _buttonInfoDic.Add("Brick_Boom5x5", new ButtonInfo() { Position = new Vector2(-13.93f, 0), Scale = 50 });

        _buttonInfoDic.Add("Brick_GageBoom_Blue_7x7", new ButtonInfo() { Position = new Vector2(-13.93f, 0), Scale = 50 });
        _buttonInfoDic.Add("Brick_Boom7x7", new ButtonInfo() { Position = new Vector2(-13.93f, 0), Scale = 50 });

        _buttonInfoDic.Add("Brick_GageBoom_Green_3x3", new ButtonInfo() { Position = new Vector2(-13.93f, 0), Scale = 50 });
        _buttonInfoDic.Add("Brick_Boom_Green_3x3", new ButtonInfo() { Position = new Vector2(-13.93f, 0), Scale = 50 });

        _buttonInfoDic.Add("Brick_GageBoom_Green_5x5", new ButtonInfo() { Position = new Vector2(-13.93f, 0), Scale = 50 });
        _buttonInfoDic.Add("Brick_Boom_Green_5x5", new ButtonInfo() { Position = new Vector2(-13.93f, 0), Scale = 50 });

        _buttonInfoDic.Add("Brick_GageBoom_Green_7x7", new ButtonInfo() { Position = new Vector2(-13.93f, 0), Scale = 50 });
        _buttonInfoDic.Add("Brick_Boom_Green_7x7", new ButtonInfo() { Position = new Vector2(-13.93f, 0), Scale = 50 });

        _buttonInfoDic.Add("Brick_GageBoom_Orange_3x3", new ButtonInfo() { Position = new Vector2(-13.93f, 0), Scale = 50 });
        _buttonInfoDic.Add("Brick_Boom_Orange_3x3", new ButtonInfo() { Position = new Vector2(-13.93f, 0), Scale = 50 });

        _buttonInfoDic.Add("Brick_GageBoom_Orange_5x5", new ButtonInfo() { Position = new Vector2(-13.93f, 0), Scale = 50 });
        _buttonInfoDic.Add("Brick_Boom_Orange_5x5", new ButtonInfo() { Position = new Vector2(-13.93f, 0), Scale = 50 });

        _buttonInfoDic.Add("Brick_GageBoom_Orange_7x7", new ButtonInfo() { Position = new Vector2(-13.93f, 0), Scale = 50 });
        _buttonInfoDic.Add("Brick_Boom_Orange_7x7", new ButtonInfo() { Position = new Vector2(-13.93f, 0), Scale = 50 });

        _buttonInfoDic.Add("Brick_GageBoom_Purple_3x3", new ButtonInfo() { Position = new Vector2(-13.93f, 0), Scale = 50 });
        _buttonInfoDic.Add("Brick_Boom_Purple_3x3", new ButtonInfo() { Position = new Vector2(-13.93f, 0), Scale = 50 });

        _buttonInfoDic.Add("Brick_GageBoom_Purple_5x5", new ButtonInfo() { Position = new Vector2(-13.93f, 0), Scale = 50 });
        _buttonInfoDic.Add("Brick_Boom_Purple_5x5", new ButtonInfo() { Position = new Vector2(-13.93f, 0), Scale = 50 });

        _buttonInfoDic.Add("Brick_GageBoom_Purple_7x7", new ButtonInfo() { Position = new Vector2(-13.93f, 0), Scale = 50 });
        _buttonInfoDic.Add("Brick_Boom_Purple_7x7", new ButtonInfo() { Position = new Vector2(-13.93f, 0), Scale = 50 });

        _buttonInfoDic.Add("Brick_GageBoom_Indigo_3x3", new ButtonInfo() { Position = new Vector2(-13.93f, 0), Scale = 50 });
        _buttonInfoDic.Add("Brick_Boom_Indigo_3x3", new ButtonInfo() { Position = new Vector2(-13.93f, 0), Scale = 50 });

        _buttonInfoDic.Add("Brick_GageBoom_Indigo_5x5", new ButtonInfo() { Position = new Vector2(-13.93f, 0), Scale = 50 });
        _buttonInfoDic.Add("Brick_Boom_Indigo_5x5", new ButtonInfo() { Position = new Vector2(-13.93f, 0), Scale = 50 });

        _buttonInfoDic.Add("Brick_GageBoom_Indigo_7x7", new ButtonInfo() { Position = new Vector2(-13.93f, 0), Scale = 50 });
        _buttonInfoDic.Add("Brick_Boom_Indigo_7x7", new ButtonInfo() { Position = new Vector2(-13.93f, 0), Scale = 50 });

        // Obstacle_Brick1 and 4 to 7 take this list's scale of 50, while Brick2 and Brick3 below
        // keep -12.30 and 12.
        _buttonInfoDic.Add("Obstacle_Brick1", new ButtonInfo() { Position = new Vector2(-13.93f, 0), Scale = 50 });
        _buttonInfoDic.Add("Obstacle_Brick2", new ButtonInfo() { Position = new Vector2(-12.30f, 0), Scale = 12 });
        _buttonInfoDic.Add("Obstacle_Brick3", new ButtonInfo() { Position = new Vector2(-12.30f, 0), Scale = 12 });
        _buttonInfoDic.Add("Obstacle_Brick4", new ButtonInfo() { Position = new Vector2(-13.93f, 0), Scale = 50 });
        _buttonInfoDic.Add("Obstacle_Brick5", new ButtonInfo() { Position = new Vector2(-13.93f, 0), Scale = 50 });
        _buttonInfoDic.Add("Obstacle_Brick6", new ButtonInfo() { Position = new Vector2(-13.93f, 0), Scale = 50 });
        _buttonInfoDic.Add("Obstacle_Brick7", new ButtonInfo() { Position = new Vector2(-13.93f, 0), Scale = 50 });
    }

    // 3x2 の横置き
    // 実際の大きさは3x2
    private void CreateTwoByThree()
    {
        // Same names as the 2x2 list, with brick previews at scale 35. The grid spacing does not
        // change with the block type; only the holder's scale differs between the lists.
        _buttonInfoDic.Add("Remove", new ButtonInfo() { Position = new Vector2(0, 0), Scale = 1.0f });
        _buttonInfoDic.Add("Item_Ball", new ButtonInfo() { Position = new Vector2(0, 0), Scale = 50 });
        _buttonInfoDic.Add("Brick_Blue", new ButtonInfo() { Position = new Vector2(-13.93f, 0), Scale = 35 });
        _buttonInfoDic.Add("Brick_Blue_NG", new ButtonInfo() { Position = new Vector2(-13.93f, 0), Scale = 35 });
        _buttonInfoDic.Add("Brick_BlueOn", new ButtonInfo() { Position = new Vector2(-13.93f, 0), Scale = 35 });
        _buttonInfoDic.Add("Brick_BlueOn_NG", new ButtonInfo() { Position = new Vector2(-13.93f, 0), Scale = 35 });
        _buttonInfoDic.Add("Brick_GreenOn", new ButtonInfo() { Position = new Vector2(-13.93f, 0), Scale = 35 });
        _buttonInfoDic.Add("Brick_GreenOn_NG", new ButtonInfo() { Position = new Vector2(-13.93f, 0), Scale = 35 });
        _buttonInfoDic.Add("Brick_Red", new ButtonInfo() { Position = new Vector2(-13.93f, 0), Scale = 35 });
        _buttonInfoDic.Add("Brick_Red_NG", new ButtonInfo() { Position = new Vector2(-13.93f, 0), Scale = 35 });
        _buttonInfoDic.Add("Brick_RedOn", new ButtonInfo() { Position = new Vector2(-13.93f, 0), Scale = 35 });
        _buttonInfoDic.Add("Brick_RedOn_NG", new ButtonInfo() { Position = new Vector2(-13.93f, 0), Scale = 35 });
        _buttonInfoDic.Add("Brick_Yellow", new ButtonInfo() { Position = new Vector2(-13.93f, 0), Scale = 35 });
        _buttonInfoDic.Add("Brick_Yellow_NG", new ButtonInfo() { Position = new Vector2(-13.93f, 0), Scale = 35 });
        _buttonInfoDic.Add("Brick_YellowOn", new ButtonInfo() { Position = new Vector2(-13.93f, 0), Scale = 35 });
        _buttonInfoDic.Add("Brick_YellowOn_NG", new ButtonInfo() { Position = new Vector2(-13.93f, 0), Scale = 35});
        _buttonInfoDic.Add("Brick_Red_TB", new ButtonInfo() { Position = new Vector2(-13.93f, 0), Scale = 35 });
        _buttonInfoDic.Add("Brick_Red_NG_TB", new ButtonInfo() { Position = new Vector2(-13.93f, 0), Scale = 35 });
        _buttonInfoDic.Add("Brick_Red_T", new ButtonInfo() { Position = new Vector2(-13.93f, 0), Scale = 35 });
        _buttonInfoDic.Add("Brick_Red_NG_T", new ButtonInfo() { Position = new Vector2(-13.93f, 0), Scale = 35 });
        _buttonInfoDic.Add("Brick_Red_TBR", new ButtonInfo() { Position = new Vector2(-13.93f, 0), Scale = 35 });
        _buttonInfoDic.Add("Brick_Red_NG_TBR", new ButtonInfo() { Position = new Vector2(-13.93f, 0), Scale = 35 });
        _buttonInfoDic.Add("Brick_Red_TR", new ButtonInfo() { Position = new Vector2(-13.93f, 0), Scale = 35 });
        _buttonInfoDic.Add("Brick_Red_NG_TR", new ButtonInfo() { Position = new Vector2(-13.93f, 0), Scale = 35 });
        _buttonInfoDic.Add("Brick_RedOn_TB", new ButtonInfo() { Position = new Vector2(-13.93f, 0), Scale = 35 });
        _buttonInfoDic.Add("Brick_RedOn_NG_TB", new ButtonInfo() { Position = new Vector2(-13.93f, 0), Scale = 35 });
        _buttonInfoDic.Add("Brick_RedOn_T", new ButtonInfo() { Position = new Vector2(-13.93f, 0), Scale = 35 });
        _buttonInfoDic.Add("Brick_RedOn_NG_T", new ButtonInfo() { Position = new Vector2(-13.93f, 0), Scale = 35 });
        _buttonInfoDic.Add("Brick_RedOn_TBR", new ButtonInfo() { Position = new Vector2(-13.93f, 0), Scale = 35 });
        _buttonInfoDic.Add("Brick_RedOn_NG_TBR", new ButtonInfo() { Position = new Vector2(-13.93f, 0), Scale = 35 });
        _buttonInfoDic.Add("Brick_RedOn_TR", new ButtonInfo() { Position = new Vector2(-13.93f, 0), Scale = 35 });
        _buttonInfoDic.Add("Brick_RedOn_NG_TR", new ButtonInfo() { Position = new Vector2(-13.93f, 0), Scale = 35 });
        _buttonInfoDic.Add("Brick_Blue_TB", new ButtonInfo() { Position = new Vector2(-13.93f, 0), Scale = 35 });
        _buttonInfoDic.Add("Brick_Blue_NG_TB", new ButtonInfo() { Position = new Vector2(-13.93f, 0), Scale = 35 });
        _buttonInfoDic.Add("Brick_Blue_T", new ButtonInfo() { Position = new Vector2(-13.93f, 0), Scale = 35 });
        _buttonInfoDic.Add("Brick_Blue_NG_T", new ButtonInfo() { Position = new Vector2(-13.93f, 0), Scale = 35 });
        _buttonInfoDic.Add("Brick_Blue_TBR", new ButtonInfo() { Position = new Vector2(-13.93f, 0), Scale = 35 });
        _buttonInfoDic.Add("Brick_Blue_NG_TBR", new ButtonInfo() { Position = new Vector2(-13.93f, 0), Scale = 35 });
        _buttonInfoDic.Add("Brick_Blue_TR", new ButtonInfo() { Position = new Vector2(-13.93f, 0), Scale = 35 });
        _buttonInfoDic.Add("Brick_Blue_NG_TR", new ButtonInfo() { Position = new Vector2(-13.93f, 0), Scale = 35 });
        _buttonInfoDic.Add("Brick_BlueOn_TB", new ButtonInfo() { Position = new Vector2(-13.93f, 0), Scale = 35 });
        _buttonInfoDic.Add("Brick_BlueOn_NG_TB", new ButtonInfo() { Position = new Vector2(-13.93f, 0), Scale = 35 });
        _buttonInfoDic.Add("Brick_BlueOn_T", new ButtonInfo() { Position = new Vector2(-13.93f, 0), Scale = 35 });
        _buttonInfoDic.Add("Brick_BlueOn_NG_T", new ButtonInfo() { Position = new Vector2(-13.93f, 0), Scale = 35 });
        _buttonInfoDic.Add("Brick_BlueOn_TBR", new ButtonInfo() { Position = new Vector2(-13.93f, 0), Scale = 35 });
        _buttonInfoDic.Add("Brick_BlueOn_NG_TBR", new ButtonInfo() { Position = new Vector2(-13.93f, 0), Scale = 35 });
        _buttonInfoDic.Add("Brick_BlueOn_TR", new ButtonInfo() { Position = new Vector2(-13.93f, 0), Scale = 35 });
        _buttonInfoDic.Add("Brick_BlueOn_NG_TR", new ButtonInfo() { Position = new Vector2(-13.93f, 0), Scale = 35 });

        _buttonInfoDic.Add("Brick_GreenOn_TB", new ButtonInfo() { Position = new Vector2(-13.93f, 0), Scale = 35 });
        _buttonInfoDic.Add("Brick_GreenOn_NG_TB", new ButtonInfo() { Position = new Vector2(-13.93f, 0), Scale = 35 });
        _buttonInfoDic.Add("Brick_GreenOn_T", new ButtonInfo() { Position = new Vector2(-13.93f, 0), Scale = 35 });
        _buttonInfoDic.Add("Brick_GreenOn_NG_T", new ButtonInfo() { Position = new Vector2(-13.93f, 0), Scale = 35 });
        _buttonInfoDic.Add("Brick_GreenOn_TBR", new ButtonInfo() { Position = new Vector2(-13.93f, 0), Scale = 35 });
        _buttonInfoDic.Add("Brick_GreenOn_NG_TBR", new ButtonInfo() { Position = new Vector2(-13.93f, 0), Scale = 35 });
        _buttonInfoDic.Add("Brick_GreenOn_TR", new ButtonInfo() { Position = new Vector2(-13.93f, 0), Scale = 35 });
        _buttonInfoDic.Add("Brick_GreenOn_NG_TR", new ButtonInfo() { Position = new Vector2(-13.93f, 0), Scale = 35 });

        _buttonInfoDic.Add("Brick_Yellow_TB", new ButtonInfo() { Position = new Vector2(-13.93f, 0), Scale = 35 });
        _buttonInfoDic.Add("Brick_Yellow_NG_TB", new ButtonInfo() { Position = new Vector2(-13.93f, 0), Scale = 35 });
        _buttonInfoDic.Add("Brick_Yellow_T", new ButtonInfo() { Position = new Vector2(-13.93f, 0), Scale = 35 });
        _buttonInfoDic.Add("Brick_Yellow_NG_T", new ButtonInfo() { Position = new Vector2(-13.93f, 0), Scale = 35 });
        _buttonInfoDic.Add("Brick_Yellow_TBR", new ButtonInfo() { Position = new Vector2(-13.93f, 0), Scale = 35 });
        _buttonInfoDic.Add("Brick_Yellow_NG_TBR", new ButtonInfo() { Position = new Vector2(-13.93f, 0), Scale = 35 });
        _buttonInfoDic.Add("Brick_Yellow_TR", new ButtonInfo() { Position = new Vector2(-13.93f, 0), Scale = 35 });
        _buttonInfoDic.Add("Brick_Yellow_NG_TR", new ButtonInfo() { Position = new Vector2(-13.93f, 0), Scale = 35 });

        _buttonInfoDic.Add("Brick_YellowOn_TB", new ButtonInfo() { Position = new Vector2(-13.93f, 0), Scale = 35 });
        _buttonInfoDic.Add("Brick_YellowOn_NG_TB", new ButtonInfo() { Position = new Vector2(-13.93f, 0), Scale = 35 });
        _buttonInfoDic.Add("Brick_YellowOn_T", new ButtonInfo() { Position = new Vector2(-13.93f, 0), Scale = 35 });
        _buttonInfoDic.Add("Brick_YellowOn_NG_T", new ButtonInfo() { Position = new Vector2(-13.93f, 0), Scale = 35 });
        _buttonInfoDic.Add("Brick_YellowOn_TBR", new ButtonInfo() { Position = new Vector2(-13.93f, 0), Scale = 35 });
        _buttonInfoDic.Add("Brick_YellowOn_NG_TBR", new ButtonInfo() { Position = new Vector2(-13.93f, 0), Scale = 35 });
        _buttonInfoDic.Add("Brick_YellowOn_TR", new ButtonInfo() { Position = new Vector2(-13.93f, 0), Scale = 35 });
        _buttonInfoDic.Add("Brick_YellowOn_NG_TR", new ButtonInfo() { Position = new Vector2(-13.93f, 0), Scale = 35 });

        // As in the other block lists, six colours each contribute three pairs, one per size
        // token. In this list these 36 names are the only ones that route to the sized button
        // prefabs.
        _buttonInfoDic.Add("Brick_GageBoom3x3", new ButtonInfo() { Position = new Vector2(-13.93f, 0), Scale = 35 });
        _buttonInfoDic.Add("Brick_Boom_Red_3x3", new ButtonInfo() { Position = new Vector2(-13.93f, 0), Scale = 35 });

        _buttonInfoDic.Add("Brick_GageBoom5x5", new ButtonInfo() { Position = new Vector2(-13.93f, 0), Scale = 35 });
        _buttonInfoDic.Add("Brick_Boom_Red_5x5", new ButtonInfo() { Position = new Vector2(-13.93f, 0), Scale = 35 });

        _buttonInfoDic.Add("Brick_GageBoom7x7", new ButtonInfo() { Position = new Vector2(-13.93f, 0), Scale = 35 });
        _buttonInfoDic.Add("Brick_Boom_Red_7x7", new ButtonInfo() { Position = new Vector2(-13.93f, 0), Scale = 35 });

        _buttonInfoDic.Add("Brick_GageBoom_Blue_3x3", new ButtonInfo() { Position = new Vector2(-13.93f, 0), Scale = 35 });
        _buttonInfoDic.Add("Brick_Boom3x3", new ButtonInfo() { Position = new Vector2(-13.93f, 0), Scale = 35 });

        _buttonInfoDic.Add("Brick_GageBoom_Blue_5x5", new ButtonInfo() { Position = new Vector2(-13.93f, 0), Scale = 35 });
        _buttonInfoDic.Add("Brick_Boom5x5", new ButtonInfo() { Position = new Vector2(-13.93f, 0), Scale = 35 });

        _buttonInfoDic.Add("Brick_GageBoom_Blue_7x7", new ButtonInfo() { Position = new Vector2(-13.93f, 0), Scale = 35 });
        _buttonInfoDic.Add("Brick_Boom7x7", new ButtonInfo() { Position = new Vector2(-13.93f, 0), Scale = 35 });

        _buttonInfoDic.Add("Brick_GageBoom_Green_3x3", new ButtonInfo() { Position = new Vector2(-13.93f, 0), Scale = 35 });
        _buttonInfoDic.Add("Brick_Boom_Green_3x3", new ButtonInfo() { Position = new Vector2(-13.93f, 0), Scale = 35 });

        _buttonInfoDic.Add("Brick_GageBoom_Green_5x5", new ButtonInfo() { Position = new Vector2(-13.93f, 0), Scale = 35 });
        _buttonInfoDic.Add("Brick_Boom_Green_5x5", new ButtonInfo() { Position = new Vector2(-13.93f, 0), Scale = 35 });

        _buttonInfoDic.Add("Brick_GageBoom_Green_7x7", new ButtonInfo() { Position = new Vector2(-13.93f, 0), Scale = 35 });
        _buttonInfoDic.Add("Brick_Boom_Green_7x7", new ButtonInfo() { Position = new Vector2(-13.93f, 0), Scale = 35 });

        _buttonInfoDic.Add("Brick_GageBoom_Orange_3x3", new ButtonInfo() { Position = new Vector2(-13.93f, 0), Scale = 35 });
        _buttonInfoDic.Add("Brick_Boom_Orange_3x3", new ButtonInfo() { Position = new Vector2(-13.93f, 0), Scale = 35 });

        _buttonInfoDic.Add("Brick_GageBoom_Orange_5x5", new ButtonInfo() { Position = new Vector2(-13.93f, 0), Scale = 35 });
        _buttonInfoDic.Add("Brick_Boom_Orange_5x5", new ButtonInfo() { Position = new Vector2(-13.93f, 0), Scale = 35 });

        _buttonInfoDic.Add("Brick_GageBoom_Orange_7x7", new ButtonInfo() { Position = new Vector2(-13.93f, 0), Scale = 35 });
        _buttonInfoDic.Add("Brick_Boom_Orange_7x7", new ButtonInfo() { Position = new Vector2(-13.93f, 0), Scale = 35 });

        _buttonInfoDic.Add("Brick_GageBoom_Purple_3x3", new ButtonInfo() { Position = new Vector2(-13.93f, 0), Scale = 35 });
        _buttonInfoDic.Add("Brick_Boom_Purple_3x3", new ButtonInfo() { Position = new Vector2(-13.93f, 0), Scale = 35 });

        _buttonInfoDic.Add("Brick_GageBoom_Purple_5x5", new ButtonInfo() { Position = new Vector2(-13.93f, 0), Scale = 35 });
        _buttonInfoDic.Add("Brick_Boom_Purple_5x5", new ButtonInfo() { Position = new Vector2(-13.93f, 0), Scale = 35 });

        _buttonInfoDic.Add("Brick_GageBoom_Purple_7x7", new ButtonInfo() { Position = new Vector2(-13.93f, 0), Scale = 35 });
        _buttonInfoDic.Add("Brick_Boom_Purple_7x7", new ButtonInfo() { Position = new Vector2(-13.93f, 0), Scale = 35 });

        _buttonInfoDic.Add("Brick_GageBoom_Indigo_3x3", new ButtonInfo() { Position = new Vector2(-13.93f, 0), Scale = 35 });
        _buttonInfoDic.Add("Brick_Boom_Indigo_3x3", new ButtonInfo() { Position = new Vector2(-13.93f, 0), Scale = 35 });

        _buttonInfoDic.Add("Brick_GageBoom_Indigo_5x5", new ButtonInfo() { Position = new Vector2(-13.93f, 0), Scale = 35 });
        _buttonInfoDic.Add("Brick_Boom_Indigo_5x5", new ButtonInfo() { Position = new Vector2(-13.93f, 0), Scale = 35 });

        _buttonInfoDic.Add("Brick_GageBoom_Indigo_7x7", new ButtonInfo() { Position = new Vector2(-13.93f, 0), Scale = 35 });
        _buttonInfoDic.Add("Brick_Boom_Indigo_7x7", new ButtonInfo() { Position = new Vector2(-13.93f, 0), Scale = 35 });

        // Obstacle bricks follow the list's scale of 35, except Brick2 and Brick3, which keep
        // their fixed values.
        _buttonInfoDic.Add("Obstacle_Brick1", new ButtonInfo() { Position = new Vector2(-13.93f, 0), Scale = 35 });
        _buttonInfoDic.Add("Obstacle_Brick2", new ButtonInfo() { Position = new Vector2(-12.30f, 0), Scale = 12 });
        _buttonInfoDic.Add("Obstacle_Brick3", new ButtonInfo() { Position = new Vector2(-12.30f, 0), Scale = 12 });
        _buttonInfoDic.Add("Obstacle_Brick4", new ButtonInfo() { Position = new Vector2(-13.93f, 0), Scale = 35 });
        _buttonInfoDic.Add("Obstacle_Brick5", new ButtonInfo() { Position = new Vector2(-13.93f, 0), Scale = 35 });
        _buttonInfoDic.Add("Obstacle_Brick6", new ButtonInfo() { Position = new Vector2(-13.93f, 0), Scale = 35 });
        _buttonInfoDic.Add("Obstacle_Brick7", new ButtonInfo() { Position = new Vector2(-13.93f, 0), Scale = 35 });
    }

    // 3x3
    private void CreateThreeByThree()
    {
        // Names, order and values match the 3x2 list entry for entry, with brick previews at 35.
        // The two palettes therefore look identical. They differ only in the BlockItemType handed
        // to the manager and to the resource path lookup in CreateButton.
        _buttonInfoDic.Add("Remove", new ButtonInfo() { Position = new Vector2(0, 0), Scale = 1.0f });
        _buttonInfoDic.Add("Item_Ball", new ButtonInfo() { Position = new Vector2(0, 0), Scale = 50 });
        _buttonInfoDic.Add("Brick_Blue", new ButtonInfo() { Position = new Vector2(-13.93f, 0), Scale = 35 });
        _buttonInfoDic.Add("Brick_Blue_NG", new ButtonInfo() { Position = new Vector2(-13.93f, 0), Scale = 35 });
        _buttonInfoDic.Add("Brick_BlueOn", new ButtonInfo() { Position = new Vector2(-13.93f, 0), Scale = 35 });
        _buttonInfoDic.Add("Brick_BlueOn_NG", new ButtonInfo() { Position = new Vector2(-13.93f, 0), Scale = 35 });
        _buttonInfoDic.Add("Brick_GreenOn", new ButtonInfo() { Position = new Vector2(-13.93f, 0), Scale = 35 });
        _buttonInfoDic.Add("Brick_GreenOn_NG", new ButtonInfo() { Position = new Vector2(-13.93f, 0), Scale = 35 });
        _buttonInfoDic.Add("Brick_Red", new ButtonInfo() { Position = new Vector2(-13.93f, 0), Scale = 35 });
        _buttonInfoDic.Add("Brick_Red_NG", new ButtonInfo() { Position = new Vector2(-13.93f, 0), Scale = 35 });
        _buttonInfoDic.Add("Brick_RedOn", new ButtonInfo() { Position = new Vector2(-13.93f, 0), Scale = 35 });
        _buttonInfoDic.Add("Brick_RedOn_NG", new ButtonInfo() { Position = new Vector2(-13.93f, 0), Scale = 35 });
        _buttonInfoDic.Add("Brick_Yellow", new ButtonInfo() { Position = new Vector2(-13.93f, 0), Scale = 35 });
        _buttonInfoDic.Add("Brick_Yellow_NG", new ButtonInfo() { Position = new Vector2(-13.93f, 0), Scale = 35 });
        _buttonInfoDic.Add("Brick_YellowOn", new ButtonInfo() { Position = new Vector2(-13.93f, 0), Scale = 35 });
        _buttonInfoDic.Add("Brick_YellowOn_NG", new ButtonInfo() { Position = new Vector2(-13.93f, 0), Scale = 35 });
        _buttonInfoDic.Add("Brick_Red_TB", new ButtonInfo() { Position = new Vector2(-13.93f, 0), Scale = 35 });
        _buttonInfoDic.Add("Brick_Red_NG_TB", new ButtonInfo() { Position = new Vector2(-13.93f, 0), Scale = 35 });
        _buttonInfoDic.Add("Brick_Red_T", new ButtonInfo() { Position = new Vector2(-13.93f, 0), Scale = 35 });
        _buttonInfoDic.Add("Brick_Red_NG_T", new ButtonInfo() { Position = new Vector2(-13.93f, 0), Scale = 35 });
        _buttonInfoDic.Add("Brick_Red_TBR", new ButtonInfo() { Position = new Vector2(-13.93f, 0), Scale = 35 });
        _buttonInfoDic.Add("Brick_Red_NG_TBR", new ButtonInfo() { Position = new Vector2(-13.93f, 0), Scale = 35 });
        _buttonInfoDic.Add("Brick_Red_TR", new ButtonInfo() { Position = new Vector2(-13.93f, 0), Scale = 35 });
        _buttonInfoDic.Add("Brick_Red_NG_TR", new ButtonInfo() { Position = new Vector2(-13.93f, 0), Scale = 35 });
        _buttonInfoDic.Add("Brick_RedOn_TB", new ButtonInfo() { Position = new Vector2(-13.93f, 0), Scale = 35 });
        _buttonInfoDic.Add("Brick_RedOn_NG_TB", new ButtonInfo() { Position = new Vector2(-13.93f, 0), Scale = 35 });
        _buttonInfoDic.Add("Brick_RedOn_T", new ButtonInfo() { Position = new Vector2(-13.93f, 0), Scale = 35 });
        _buttonInfoDic.Add("Brick_RedOn_NG_T", new ButtonInfo() { Position = new Vector2(-13.93f, 0), Scale = 35 });
        _buttonInfoDic.Add("Brick_RedOn_TBR", new ButtonInfo() { Position = new Vector2(-13.93f, 0), Scale = 35 });
        _buttonInfoDic.Add("Brick_RedOn_NG_TBR", new ButtonInfo() { Position = new Vector2(-13.93f, 0), Scale = 35 });
        _buttonInfoDic.Add("Brick_RedOn_TR", new ButtonInfo() { Position = new Vector2(-13.93f, 0), Scale = 35 });
        _buttonInfoDic.Add("Brick_RedOn_NG_TR", new ButtonInfo() { Position = new Vector2(-13.93f, 0), Scale = 35 });
        _buttonInfoDic.Add("Brick_Blue_TB", new ButtonInfo() { Position = new Vector2(-13.93f, 0), Scale = 35 });
        _buttonInfoDic.Add("Brick_Blue_NG_TB", new ButtonInfo() { Position = new Vector2(-13.93f, 0), Scale = 35 });
        _buttonInfoDic.Add("Brick_Blue_T", new ButtonInfo() { Position = new Vector2(-13.93f, 0), Scale = 35 });
        _buttonInfoDic.Add("Brick_Blue_NG_T", new ButtonInfo() { Position = new Vector2(-13.93f, 0), Scale = 35 });
        _buttonInfoDic.Add("Brick_Blue_TBR", new ButtonInfo() { Position = new Vector2(-13.93f, 0), Scale = 35 });
        _buttonInfoDic.Add("Brick_Blue_NG_TBR", new ButtonInfo() { Position = new Vector2(-13.93f, 0), Scale = 35 });
        _buttonInfoDic.Add("Brick_Blue_TR", new ButtonInfo() { Position = new Vector2(-13.93f, 0), Scale = 35 });
        _buttonInfoDic.Add("Brick_Blue_NG_TR", new ButtonInfo() { Position = new Vector2(-13.93f, 0), Scale = 35 });
        _buttonInfoDic.Add("Brick_BlueOn_TB", new ButtonInfo() { Position = new Vector2(-13.93f, 0), Scale = 35 });
        _buttonInfoDic.Add("Brick_BlueOn_NG_TB", new ButtonInfo() { Position = new Vector2(-13.93f, 0), Scale = 35 });
        _buttonInfoDic.Add("Brick_BlueOn_T", new ButtonInfo() { Position = new Vector2(-13.93f, 0), Scale = 35 });
        _buttonInfoDic.Add("Brick_BlueOn_NG_T", new ButtonInfo() { Position = new Vector2(-13.93f, 0), Scale = 35 });
        _buttonInfoDic.Add("Brick_BlueOn_TBR", new ButtonInfo() { Position = new Vector2(-13.93f, 0), Scale = 35 });
        _buttonInfoDic.Add("Brick_BlueOn_NG_TBR", new ButtonInfo() { Position = new Vector2(-13.93f, 0), Scale = 35 });
        _buttonInfoDic.Add("Brick_BlueOn_TR", new ButtonInfo() { Position = new Vector2(-13.93f, 0), Scale = 35 });
        _buttonInfoDic.Add("Brick_BlueOn_NG_TR", new ButtonInfo() { Position = new Vector2(-13.93f, 0), Scale = 35 });

        _buttonInfoDic.Add("Brick_GreenOn_TB", new ButtonInfo() { Position = new Vector2(-13.93f, 0), Scale = 35 });
        _buttonInfoDic.Add("Brick_GreenOn_NG_TB", new ButtonInfo() { Position = new Vector2(-13.93f, 0), Scale = 35 });
        _buttonInfoDic.Add("Brick_GreenOn_T", new ButtonInfo() { Position = new Vector2(-13.93f, 0), Scale = 35 });
        _buttonInfoDic.Add("Brick_GreenOn_NG_T", new ButtonInfo() { Position = new Vector2(-13.93f, 0), Scale = 35 });
        _buttonInfoDic.Add("Brick_GreenOn_TBR", new ButtonInfo() { Position = new Vector2(-13.93f, 0), Scale = 35 });
        _buttonInfoDic.Add("Brick_GreenOn_NG_TBR", new ButtonInfo() { Position = new Vector2(-13.93f, 0), Scale = 35 });
        _buttonInfoDic.Add("Brick_GreenOn_TR", new ButtonInfo() { Position = new Vector2(-13.93f, 0), Scale = 35 });
        _buttonInfoDic.Add("Brick_GreenOn_NG_TR", new ButtonInfo() { Position = new Vector2(-13.93f, 0), Scale = 35 });

        _buttonInfoDic.Add("Brick_Yellow_TB", new ButtonInfo() { Position = new Vector2(-13.93f, 0), Scale = 35 });
        _buttonInfoDic.Add("Brick_Yellow_NG_TB", new ButtonInfo() { Position = new Vector2(-13.93f, 0), Scale = 35 });
        _buttonInfoDic.Add("Brick_Yellow_T", new ButtonInfo() { Position = new Vector2(-13.93f, 0), Scale = 35 });
        _buttonInfoDic.Add("Brick_Yellow_NG_T", new ButtonInfo() { Position = new Vector2(-13.93f, 0), Scale = 35 });
        _buttonInfoDic.Add("Brick_Yellow_TBR", new ButtonInfo() { Position = new Vector2(-13.93f, 0), Scale = 35 });
        _buttonInfoDic.Add("Brick_Yellow_NG_TBR", new ButtonInfo() { Position = new Vector2(-13.93f, 0), Scale = 35 });
        _buttonInfoDic.Add("Brick_Yellow_TR", new ButtonInfo() { Position = new Vector2(-13.93f, 0), Scale = 35 });
        _buttonInfoDic.Add("Brick_Yellow_NG_TR", new ButtonInfo() { Position = new Vector2(-13.93f, 0), Scale = 35 });

        _buttonInfoDic.Add("Brick_YellowOn_TB", new ButtonInfo() { Position = new Vector2(-13.93f, 0), Scale = 35 });
        _buttonInfoDic.Add("Brick_YellowOn_NG_TB", new ButtonInfo() { Position = new Vector2(-13.93f, 0), Scale = 35 });
        _buttonInfoDic.Add("Brick_YellowOn_T", new ButtonInfo() { Position = new Vector2(-13.93f, 0), Scale = 35 });
        _buttonInfoDic.Add("Brick_YellowOn_NG_T", new ButtonInfo() { Position = new Vector2(-13.93f, 0), Scale = 35 });
        _buttonInfoDic.Add("Brick_YellowOn_TBR", new ButtonInfo() { Position = new Vector2(-13.93f, 0), Scale = 35 });
        _buttonInfoDic.Add("Brick_YellowOn_NG_TBR", new ButtonInfo() { Position = new Vector2(-13.93f, 0), Scale = 35 });
        _buttonInfoDic.Add("Brick_YellowOn_TR", new ButtonInfo() { Position = new Vector2(-13.93f, 0), Scale = 35 });
        _buttonInfoDic.Add("Brick_YellowOn_NG_TR", new ButtonInfo() { Position = new Vector2(-13.93f, 0), Scale = 35 });

        _buttonInfoDic.Add("Brick_GageBoom3x3", new ButtonInfo() { Position = new Vector2(-13.93f, 0), Scale = 35 });
        _buttonInfoDic.Add("Brick_Boom_Red_3x3", new ButtonInfo() { Position = new Vector2(-13.93f, 0), Scale = 35 });

        _buttonInfoDic.Add("Brick_GageBoom5x5", new ButtonInfo() { Position = new Vector2(-13.93f, 0), Scale = 35 });
        _buttonInfoDic.Add("Brick_Boom_Red_5x5", new ButtonInfo() { Position = new Vector2(-13.93f, 0), Scale = 35 });

        _buttonInfoDic.Add("Brick_GageBoom7x7", new ButtonInfo() { Position = new Vector2(-13.93f, 0), Scale = 35 });
        _buttonInfoDic.Add("Brick_Boom_Red_7x7", new ButtonInfo() { Position = new Vector2(-13.93f, 0), Scale = 35 });

        _buttonInfoDic.Add("Brick_GageBoom_Blue_3x3", new ButtonInfo() { Position = new Vector2(-13.93f, 0), Scale = 35 });
        _buttonInfoDic.Add("Brick_Boom3x3", new ButtonInfo() { Position = new Vector2(-13.93f, 0), Scale = 35 });

        _buttonInfoDic.Add("Brick_GageBoom_Blue_5x5", new ButtonInfo() { Position = new Vector2(-13.93f, 0), Scale = 35 });
        _buttonInfoDic.Add("Brick_Boom5x5", new ButtonInfo() { Position = new Vector2(-13.93f, 0), Scale = 35 });

        _buttonInfoDic.Add("Brick_GageBoom_Blue_7x7", new ButtonInfo() { Position = new Vector2(-13.93f, 0), Scale = 35 });
        _buttonInfoDic.Add("Brick_Boom7x7", new ButtonInfo() { Position = new Vector2(-13.93f, 0), Scale = 35 });

        _buttonInfoDic.Add("Brick_GageBoom_Green_3x3", new ButtonInfo() { Position = new Vector2(-13.93f, 0), Scale = 35 });
        _buttonInfoDic.Add("Brick_Boom_Green_3x3", new ButtonInfo() { Position = new Vector2(-13.93f, 0), Scale = 35 });

        _buttonInfoDic.Add("Brick_GageBoom_Green_5x5", new ButtonInfo() { Position = new Vector2(-13.93f, 0), Scale = 35 });
        _buttonInfoDic.Add("Brick_Boom_Green_5x5", new ButtonInfo() { Position = new Vector2(-13.93f, 0), Scale = 35 });

        _buttonInfoDic.Add("Brick_GageBoom_Green_7x7", new ButtonInfo() { Position = new Vector2(-13.93f, 0), Scale = 35 });
        _buttonInfoDic.Add("Brick_Boom_Green_7x7", new ButtonInfo() { Position = new Vector2(-13.93f, 0), Scale = 35 });

        _buttonInfoDic.Add("Brick_GageBoom_Orange_3x3", new ButtonInfo() { Position = new Vector2(-13.93f, 0), Scale = 35 });
        _buttonInfoDic.Add("Brick_Boom_Orange_3x3", new ButtonInfo() { Position = new Vector2(-13.93f, 0), Scale = 35 });

        _buttonInfoDic.Add("Brick_GageBoom_Orange_5x5", new ButtonInfo() { Position = new Vector2(-13.93f, 0), Scale = 35 });
        _buttonInfoDic.Add("Brick_Boom_Orange_5x5", new ButtonInfo() { Position = new Vector2(-13.93f, 0), Scale = 35 });

        _buttonInfoDic.Add("Brick_GageBoom_Orange_7x7", new ButtonInfo() { Position = new Vector2(-13.93f, 0), Scale = 35 });
        _buttonInfoDic.Add("Brick_Boom_Orange_7x7", new ButtonInfo() { Position = new Vector2(-13.93f, 0), Scale = 35 });

        _buttonInfoDic.Add("Brick_GageBoom_Purple_3x3", new ButtonInfo() { Position = new Vector2(-13.93f, 0), Scale = 35 });
        _buttonInfoDic.Add("Brick_Boom_Purple_3x3", new ButtonInfo() { Position = new Vector2(-13.93f, 0), Scale = 35 });

        _buttonInfoDic.Add("Brick_GageBoom_Purple_5x5", new ButtonInfo() { Position = new Vector2(-13.93f, 0), Scale = 35 });
        _buttonInfoDic.Add("Brick_Boom_Purple_5x5", new ButtonInfo() { Position = new Vector2(-13.93f, 0), Scale = 35 });

        _buttonInfoDic.Add("Brick_GageBoom_Purple_7x7", new ButtonInfo() { Position = new Vector2(-13.93f, 0), Scale = 35 });
        _buttonInfoDic.Add("Brick_Boom_Purple_7x7", new ButtonInfo() { Position = new Vector2(-13.93f, 0), Scale = 35 });

        _buttonInfoDic.Add("Brick_GageBoom_Indigo_3x3", new ButtonInfo() { Position = new Vector2(-13.93f, 0), Scale = 35 });
        _buttonInfoDic.Add("Brick_Boom_Indigo_3x3", new ButtonInfo() { Position = new Vector2(-13.93f, 0), Scale = 35 });

        _buttonInfoDic.Add("Brick_GageBoom_Indigo_5x5", new ButtonInfo() { Position = new Vector2(-13.93f, 0), Scale = 35 });
        _buttonInfoDic.Add("Brick_Boom_Indigo_5x5", new ButtonInfo() { Position = new Vector2(-13.93f, 0), Scale = 35 });

        _buttonInfoDic.Add("Brick_GageBoom_Indigo_7x7", new ButtonInfo() { Position = new Vector2(-13.93f, 0), Scale = 35 });
        _buttonInfoDic.Add("Brick_Boom_Indigo_7x7", new ButtonInfo() { Position = new Vector2(-13.93f, 0), Scale = 35 });

        // The same obstacle layout as in the other block lists closes the 3x3 set.
        _buttonInfoDic.Add("Obstacle_Brick1", new ButtonInfo() { Position = new Vector2(-13.93f, 0), Scale = 35 });
        _buttonInfoDic.Add("Obstacle_Brick2", new ButtonInfo() { Position = new Vector2(-12.30f, 0), Scale = 12 });
        _buttonInfoDic.Add("Obstacle_Brick3", new ButtonInfo() { Position = new Vector2(-12.30f, 0), Scale = 12 });
        _buttonInfoDic.Add("Obstacle_Brick4", new ButtonInfo() { Position = new Vector2(-13.93f, 0), Scale = 35 });
        _buttonInfoDic.Add("Obstacle_Brick5", new ButtonInfo() { Position = new Vector2(-13.93f, 0), Scale = 35 });
        _buttonInfoDic.Add("Obstacle_Brick6", new ButtonInfo() { Position = new Vector2(-13.93f, 0), Scale = 35 });
        _buttonInfoDic.Add("Obstacle_Brick7", new ButtonInfo() { Position = new Vector2(-13.93f, 0), Scale = 35 });
    }

    /// <summary>
    /// Fills the Figure palette with obstacle objects. Most have a zero preview offset, and the
    /// scales are chosen per shape: 35, 13, 6, 9 or 23. None of these names contains a size token,
    /// so every button uses the plain Button prefab. This list has no Remove entry.
    /// </summary>
    private void CreateFigure()
    {
        // Obstacle_Triangle comes first, so it takes index 0, the top-left slot that Remove holds
        // in the block palettes.
        _buttonInfoDic.Add("Obstacle_Triangle", new ButtonInfo() { Position = new Vector2(0, 0), Scale = 35 });
        _buttonInfoDic.Add("Obstacle_WallMove1", new ButtonInfo() { Position = new Vector2(0, 0), Scale = 13 });
        _buttonInfoDic.Add("Obstacle_WallMove2", new ButtonInfo() { Position = new Vector2(0, 0), Scale = 13 });
        // WallSpin1 and WallSpin2 use scale 6, while WallSpin3 to WallSpin8 use 9. Each value is
        // applied to the holder around that object's preview.
        _buttonInfoDic.Add("Obstacle_WallSpin1", new ButtonInfo() { Position = new Vector2(0, 0), Scale = 6 });
        _buttonInfoDic.Add("Obstacle_WallSpin2", new ButtonInfo() { Position = new Vector2(0, 0), Scale = 6 });
        _buttonInfoDic.Add("Obstacle_WallSpin3", new ButtonInfo() { Position = new Vector2(0, 0), Scale = 9 });
        _buttonInfoDic.Add("Obstacle_WallSpin4", new ButtonInfo() { Position = new Vector2(0, 0), Scale = 9 });
        _buttonInfoDic.Add("Obstacle_WallSpin5", new ButtonInfo() { Position = new Vector2(0, 0), Scale = 9 });
        _buttonInfoDic.Add("Obstacle_WallSpin6", new ButtonInfo() { Position = new Vector2(0, 0), Scale = 9 });
        _buttonInfoDic.Add("Obstacle_WallSpin7", new ButtonInfo() { Position = new Vector2(0, 0), Scale = 9 });
        _buttonInfoDic.Add("Obstacle_WallSpin8", new ButtonInfo() { Position = new Vector2(0, 0), Scale = 9 });
        // Obstacle_Object01 to Obstacle_Object16 share scale 23. Objects 17 to 20 below drop to 9.
        _buttonInfoDic.Add("Obstacle_Object01", new ButtonInfo() { Position = new Vector2(0, 0), Scale = 23 });
        _buttonInfoDic.Add("Obstacle_Object02", new ButtonInfo() { Position = new Vector2(0, 0), Scale = 23 });
        _buttonInfoDic.Add("Obstacle_Object03", new ButtonInfo() { Position = new Vector2(0, 0), Scale = 23 });
        _buttonInfoDic.Add("Obstacle_Object04", new ButtonInfo() { Position = new Vector2(0, 0), Scale = 23 });
        _buttonInfoDic.Add("Obstacle_Object05", new ButtonInfo() { Position = new Vector2(0, 0), Scale = 23 });
        _buttonInfoDic.Add("Obstacle_Object06", new ButtonInfo() { Position = new Vector2(0, 0), Scale = 23 });
        _buttonInfoDic.Add("Obstacle_Object07", new ButtonInfo() { Position = new Vector2(0, 0), Scale = 23 });
        _buttonInfoDic.Add("Obstacle_Object08", new ButtonInfo() { Position = new Vector2(0, 0), Scale = 23 });
        _buttonInfoDic.Add("Obstacle_Object09", new ButtonInfo() { Position = new Vector2(0, 0), Scale = 23 });
        _buttonInfoDic.Add("Obstacle_Object10", new ButtonInfo() { Position = new Vector2(0, 0), Scale = 23 });
        _buttonInfoDic.Add("Obstacle_Object11", new ButtonInfo() { Position = new Vector2(0, 0), Scale = 23 });
        _buttonInfoDic.Add("Obstacle_Object12", new ButtonInfo() { Position = new Vector2(0, 0), Scale = 23 });
        _buttonInfoDic.Add("Obstacle_Object13", new ButtonInfo() { Position = new Vector2(0, 0), Scale = 23 });
        _buttonInfoDic.Add("Obstacle_Object14", new ButtonInfo() { Position = new Vector2(0, 0), Scale = 23 });
        _buttonInfoDic.Add("Obstacle_Object15", new ButtonInfo() { Position = new Vector2(0, 0), Scale = 23 });
        _buttonInfoDic.Add("Obstacle_Object16", new ButtonInfo() { Position = new Vector2(0, 0), Scale = 23 });
        _buttonInfoDic.Add("Obstacle_Object17", new ButtonInfo() { Position = new Vector2(0, 0), Scale = 9 });
        _buttonInfoDic.Add("Obstacle_Object18", new ButtonInfo() { Position = new Vector2(0, 0), Scale = 9 });
        _buttonInfoDic.Add("Obstacle_Object19", new ButtonInfo() { Position = new Vector2(0, 0), Scale = 9 });
        _buttonInfoDic.Add("Obstacle_Object20", new ButtonInfo() { Position = new Vector2(0, 0), Scale = 9 });
        // The twelve numbered wall objects share scale 13, the same as the two WallMove entries
        // above.
        _buttonInfoDic.Add("Obstacle_Object_Wall01", new ButtonInfo() { Position = new Vector2(0, 0), Scale = 13 });
        _buttonInfoDic.Add("Obstacle_Object_Wall02", new ButtonInfo() { Position = new Vector2(0, 0), Scale = 13 });
        _buttonInfoDic.Add("Obstacle_Object_Wall03", new ButtonInfo() { Position = new Vector2(0, 0), Scale = 13 });
        _buttonInfoDic.Add("Obstacle_Object_Wall04", new ButtonInfo() { Position = new Vector2(0, 0), Scale = 13 });
        _buttonInfoDic.Add("Obstacle_Object_Wall05", new ButtonInfo() { Position = new Vector2(0, 0), Scale = 13 });
        _buttonInfoDic.Add("Obstacle_Object_Wall06", new ButtonInfo() { Position = new Vector2(0, 0), Scale = 13 });
        _buttonInfoDic.Add("Obstacle_Object_Wall07", new ButtonInfo() { Position = new Vector2(0, 0), Scale = 13 });
        _buttonInfoDic.Add("Obstacle_Object_Wall08", new ButtonInfo() { Position = new Vector2(0, 0), Scale = 13 });
        _buttonInfoDic.Add("Obstacle_Object_Wall09", new ButtonInfo() { Position = new Vector2(0, 0), Scale = 13 });
        _buttonInfoDic.Add("Obstacle_Object_Wall10", new ButtonInfo() { Position = new Vector2(0, 0), Scale = 13 });
        _buttonInfoDic.Add("Obstacle_Object_Wall11", new ButtonInfo() { Position = new Vector2(0, 0), Scale = 13 });
        _buttonInfoDic.Add("Obstacle_Object_Wall12", new ButtonInfo() { Position = new Vector2(0, 0), Scale = 13 });
        // The two plain walls reuse the -12.30 offset and scale 12 that Obstacle_Brick2 and 3 have
        // in the block lists.
        _buttonInfoDic.Add("Obstacle_Wall1", new ButtonInfo() { Position = new Vector2(-12.30f, 0), Scale = 12 });
        _buttonInfoDic.Add("Obstacle_Wall2", new ButtonInfo() { Position = new Vector2(-12.30f, 0), Scale = 12 });
    }

    /// <summary>
    /// Fills the Mega palette with sixteen entries, all at scale 8. The last index, 15, falls in
    /// column 7 at x = 25 + 7 × 42 = 319, inside the 600-wide scroll area set for this type. Like
    /// Figure, this list has no Remove entry.
    /// </summary>
    private void CreateMega()
    {
        _buttonInfoDic.Add("Mega_Stick_01", new ButtonInfo() { Position = new Vector2(0, 0), Scale = 8 });
        _buttonInfoDic.Add("Mega_Stick_02", new ButtonInfo() { Position = new Vector2(0, 0), Scale = 8 });
        _buttonInfoDic.Add("Mega_Square_01", new ButtonInfo() { Position = new Vector2(0, 0), Scale = 8 });
        _buttonInfoDic.Add("Mega_Square_02", new ButtonInfo() { Position = new Vector2(0, 0), Scale = 8 });
        _buttonInfoDic.Add("Mega_7Piece_CenterGem_RCW", new ButtonInfo() { Position = new Vector2(0, 0), Scale = 8 });
        _buttonInfoDic.Add("Mega_CenterGem_White_RCW", new ButtonInfo() { Position = new Vector2(0, 0), Scale = 8 });
        _buttonInfoDic.Add("Mega_CenterGem_Orange_RCW", new ButtonInfo() { Position = new Vector2(0, 0), Scale = 8 });
        // A few Mega entries raise the preview by one unit on y; the rest keep a zero offset.
        _buttonInfoDic.Add("Mega_7Piece_Concentric_CW", new ButtonInfo() { Position = new Vector2(0, 1), Scale = 8 });
        _buttonInfoDic.Add("Mega_7Piece_Concentric_RCW", new ButtonInfo() { Position = new Vector2(0, 1), Scale = 8 });
        _buttonInfoDic.Add("Mega_Triangle_Center_Stop", new ButtonInfo() { Position = new Vector2(0, 0), Scale = 8 });
        _buttonInfoDic.Add("Mega_Triangle_Side_Stop", new ButtonInfo() { Position = new Vector2(0, 0), Scale = 8 });
        _buttonInfoDic.Add("Mega_Triangle_Side_Triangle", new ButtonInfo() { Position = new Vector2(0, 0), Scale = 8 });
        _buttonInfoDic.Add("Mega_Stove_Side_Stop", new ButtonInfo() { Position = new Vector2(0, 0), Scale = 8 });
        _buttonInfoDic.Add("Mega_Stove_Side_Fan90", new ButtonInfo() { Position = new Vector2(0, 1), Scale = 8 });
        _buttonInfoDic.Add("Mega_Stove_Side_Fan180", new ButtonInfo() { Position = new Vector2(0, 1), Scale = 8 });
        _buttonInfoDic.Add("Mega_Stove_Side_Fan270", new ButtonInfo() { Position = new Vector2(0, 0), Scale = 8 });
    }

    /// <summary>
    /// Destroys every current button and empties the lookup. DestroyImmediate removes the objects
    /// at once rather than at the end of the frame. As a result, the new buttons InitBlockItems
    /// creates right afterwards do not share Content with the old ones during that frame.
    /// </summary>
    private void DeleteButtonList()
    {
        foreach (KeyValuePair<string, MTool_ObjectButton> obj in _buttonDic)
        {
            // Destroying the button's GameObject also destroys its holder and preview children,
            // because CreateButton parented them under it.
            DestroyImmediate(obj.Value.gameObject);
        }

        // The dictionary is cleared after the loop, not inside it, because a Dictionary cannot be
        // modified while it is being enumerated.
        _buttonDic.Clear();
    }


    /// <summary>
    /// Space shortcut that switches between erasing and the last drawing object. It does nothing
    /// while the manager's input type is ObjectModify, and nothing before any drawing object has
    /// been selected.
    /// </summary>
    void Update()
    {
        // Input.GetKeyDown is true only in the frame the key goes down, so holding Space switches
        // once per press.
        if (MTool_ObjectPutManager.Instance.InputType != MTool_ObjectPutManager.Input.ObjectModify && Input.GetKeyDown(KeyCode.Space)
            && !string.IsNullOrEmpty(_lastUseObjectName))
        {
            // While drawing, Space selects Remove, which SelectedButton turns into the Erase
            // brush. Otherwise it reselects _lastUseObjectName. Because that name is never Remove,
            // repeated presses alternate between the two. If the needed name is not in the current
            // palette, SelectedButton unselects every button and leaves the brush as it was.
            if (MTool_ObjectPutManager.Instance.BrushType == MTool_ObjectPutManager.Brush.Drawing)
            {
                SelectedButton("Remove");
            }
            else
            {
                SelectedButton(_lastUseObjectName);
            }
        }
    }

    /// <summary>
    /// Shows the Disable object when enable is false and hides it when enable is true. Nothing else
    /// in this class reads that state.
    /// </summary>
    public void SetEnable(bool enable)
    {
        Disable.SetActive(!enable);
    }

    /// <summary>
    /// Creates one palette button for objName at grid slot index. It instantiates the button prefab
    /// that matches the name's size token and adds an empty holder child, positioned and scaled
    /// from buttonInfo. It then loads the preview for the name under the holder, places the button,
    /// attaches it to Content and registers it. Adding to _buttonDic throws if objName is already
    /// present.
    /// </summary>
    private void CreateButton(int index, string objName, ButtonInfo buttonInfo, BlockItemType blockItemType)
    {
        GameObject obj;
        // The tokens are tested with Contains in the order 3x3, 5x5, 7x7, so the first matching
        // token decides. A name with none of them gets the default Button.
        if (objName.Contains("3x3"))
        {
            // Instantiate returns an Object. The as cast yields a GameObject only when the field
            // holds a GameObject prefab.
            obj = Instantiate(Button3x3) as GameObject;
        }
        else if(objName.Contains("5x5"))
        {
            obj = Instantiate(Button5x5) as GameObject;
        }
        else if (objName.Contains("7x7"))
        {
            obj = Instantiate(Button7x7) as GameObject;
        }
        else
        {
            obj = Instantiate(Button) as GameObject;
        }
        // Empty holder between the button and the preview. Setting Position and Scale on it moves
        // and sizes the preview without touching the button or the preview prefab's own transform.
        GameObject subParent = new GameObject();
        subParent.transform.SetParent(obj.transform, false);
        // Position is a Vector2; converting it to a Vector3 sets z to 0, so the holder sits in the
        // button's plane.
        subParent.transform.localPosition = buttonInfo.Position;
        // Uniform scale on all three axes. For example, a Scale of 100 makes the preview 100 times
        // larger in the button's local space.
        subParent.transform.localScale = new Vector3(buttonInfo.Scale, buttonInfo.Scale, buttonInfo.Scale);
        // The folder comes from MTool_BoardController for this block type and name. The returned
        // string is joined directly with objName, and no separator is added here.
        string loadPath = MTool_BoardController.GetStageObjectsPath(blockItemType, objName);
        Object buttonPrefab = Resources.Load(loadPath + objName);

        // Resources.Load returns null when nothing exists at the path. In that case the button is
        // still created and registered, with an empty holder and no preview.
        if (null != buttonPrefab)
        {
            // The preview is parented with worldPositionStays false, so it keeps the prefab's own
            // local transform inside the holder and takes the holder's offset and scale on top of
            // it.
            GameObject itemObj = Instantiate(buttonPrefab) as GameObject;
            itemObj.transform.SetParent(subParent.transform, false);
        }

        // Grid slot from index: integer division index / 2 gives the column, and index % 2 gives
        // the row. For index 5 that is column 2 and row 1, so x = 25 + 2 × 42 = 109 and y = 36 −
        // 42 = -6, with z fixed at -3. SetParent(Content, false) then keeps these values as local
        // coordinates under Content.
        obj.transform.localPosition = new Vector3(
            _startPos.x + (index / 2) * _buttonSpace.x,
            _startPos.y - (index % 2) * _buttonSpace.y,
            -3.0f);
        obj.transform.SetParent(Content, false);

        // The button prefab must carry MTool_ObjectButton. ButtonName is the value SelectedButton
        // compares against, and the button also receives a reference to this controller.
        MTool_ObjectButton btn = obj.GetComponent<MTool_ObjectButton>();
        btn.ButtonName = objName;
        btn.ObjectButtonController = this;
        // Registering under objName is what lets DeleteButtonList and SelectedButton find this
        // button later.
        _buttonDic.Add(objName, btn);
    }


    /// <summary>
    /// Highlights the button whose ButtonName equals objName and unhighlights all the others in one
    /// pass. The comparison is ordinal and case-sensitive. ButtonName comes from unique dictionary
    /// keys, so at most one button matches. If none matches, every button is unselected and the
    /// manager is left unchanged.
    /// </summary>
    public void SelectedButton(string objName)
    {
        foreach (KeyValuePair<string, MTool_ObjectButton> obj in _buttonDic)
        {
            if (obj.Value.ButtonName.Equals(objName))
            {
                obj.Value.Select();
                // Manager state is written only on a match, so an unknown name changes nothing but
                // the highlights.
                MTool_ObjectPutManager.Instance.SelectedObjectName = objName;
                // The brush is derived from the name alone. Remove is the only name that gives
                // Erase; every other matched name gives Drawing.
                MTool_ObjectPutManager.Instance.BrushType = objName.Equals("Remove") ? MTool_ObjectPutManager.Brush.Erase : MTool_ObjectPutManager.Brush.Drawing;
                // Only drawing selections are remembered. This keeps Remove out of
                // _lastUseObjectName, so Update's toggle can return from erasing to an object.
                if (MTool_ObjectPutManager.Instance.BrushType == MTool_ObjectPutManager.Brush.Drawing)
                {
                    _lastUseObjectName = objName;
                }
            }
            else
            {
                // Every other button is explicitly unselected, which clears the previous highlight
                // without tracking it separately.
                obj.Value.Unselect();
            }
        }
    }
}
