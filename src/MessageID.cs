/// <summary>
/// Keys used by the MessageManager Send, Subscribe and Unsubscribe calls in this document, listed
/// alphabetically and grouped by a prefix for each area. Payloads are not typed here.
/// Play_Boss_Continue goes out with a turn count from BossDataManager, Popup_Close with a
/// PopupManager.Popup, and BossStage_Loading with null, while BossStage_Reload is sent without
/// data. No member sets a value, so each is numbered by its position from zero, and inserting a
/// member shifts the numbers of every member after it.
/// </summary>
public enum MessageID
{
    Ad_End_RewardVideo, Battle_Ball_Count_Update, Battle_Ball_Create, Battle_Brick_Control_Create,
    Battle_Map_Create, Battle_Play_Ball_Bottom_Collision, Battle_Play_Ball_Top_Collision, Battle_Score_Update,
    BossStage_Loading, BossStage_Reload, Facebook_SetReward, Play_AutoShot_Stop, Play_Ball_All_Stop,
    Play_Ball_Bottom_Collision, Play_Ball_ItemDestroy_Get, Play_Ball_Item_Add, Play_Ball_Item_Create,
    Play_Ball_Item_Get, Play_Ball_Item_Move, Play_Ball_RandomDir, Play_Ball_Reset, Play_Ball_Set_Position,
    Play_Ball_Shot, Play_Ball_Shot_LastBall, Play_Ball_SpeedUp, Play_Ball_Twoshot_Enable,
    Play_Boss_BrickAllBroken, Play_Boss_Brick_ArriveOver, Play_Boss_Continue, Play_Boss_Data, Play_Boss_GameClear,
    Play_Boss_GameOver, Play_Boss_PlayTime, Play_Boss_Score, Play_Boss_ShotClearDirenction, Play_Boss_Start,
    Play_Brick_Bottom_Arrival, Play_Brick_Check_Boom, Play_Brick_Clean, Play_Brick_Destroy, Play_Brick_Ready,
    Play_Brick_Ready_ContinueAfter, Play_Brick_Remove, Play_Direction_SetPosition, Play_Direction_Show,
    Play_Effect_BackgroundEffect, Play_Effect_Bar_Item, Play_Effect_Boom, Play_Effect_BoxCol,
    Play_Effect_Collison_BallItem, Play_Effect_Collison_Brick, Play_Effect_Collison_Wall,
    Play_Effect_Horizontal_Boom, Play_Effect_PlusBall, Play_Effect_Set_CollisonEffectNumber,
    Play_Effect_Use_WallItem, Play_Effect_Vertical_Boom, Play_GameOver, Play_InputLock, Play_Item_Buy,
    Play_Item_Get, Play_Item_Use, Play_Item_Use_AutoShot, Play_Normal_Score, Play_Pause, Play_Resume,
    Play_Save_BrickInfo, Play_Score_New_Record, Play_Start, Play_Touch_Cancel, Play_Touch_Down, Play_Touch_Drag,
    Play_Touch_Drag_Battle_Control, Play_Touch_Drag_Boss_Control, Play_Touch_Drag_Euler, Play_Touch_Up,
    Play_Touch_Up_Boss_Control, Play_UI_Activity, Play_Warning, Popup_Close, Popup_Open, SetBossMapScroll,
    Shop_Buy_BallListRefrash, Shop_Buy_ItemListRefrash, Shop_Buy_PopupClose, Shop_Buy_SpecialItemListRefrash,
    User_Update_Badge, User_Update_Diamond, User_Update_Star
}
