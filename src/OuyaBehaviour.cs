/*
 * Routes Ouya controller presses to game and menu actions according to the static State field,
 * which this class only reads. Awake registers the pause and resume listeners and the button
 * handler, and OnDestroy removes all three. Only player one's key-down presses have any effect. In
 * GAME the shoulder buttons and the U and O buttons each click one rail by index, and A fires a
 * ready bonus item. The menu states map O, plus the D-pad in mode select, to the matching screen
 * call.
 */
using Norvitia;
using UnityEngine;

public class OuyaBehaviour : MonoBehaviour, OuyaSDK.IPauseListener, OuyaSDK.IResumeListener {
    public enum STATE
    {
        NONE,
        TITLESCREEN,
		SELECT_MODE,
        PLAYSCREEN,
        CREDITS,
        HELP,
        STORE_ITEMS,
        STORE_COINS,
        EQUIP_ITEM,
        GAME
    }

    /// <summary>
    /// Public and static; while it is NONE every button is ignored.
    /// </summary>
    public static OuyaBehaviour.STATE State = STATE.NONE;
    private const OuyaSDK.OuyaPlayer player = OuyaSDK.OuyaPlayer.player1;
    
    void Awake()
    {
        OuyaSDK.registerPauseListener( this );
        OuyaSDK.registerResumeListener( this );
        OuyaInputManager.OuyaButtonEvent.addButtonEventListener( HandleButtonEvents );
    }

    void OnDestroy()
    {
        OuyaSDK.unregisterPauseListener( this );
        OuyaSDK.unregisterResumeListener( this );
        OuyaInputManager.OuyaButtonEvent.removeButtonEventListener( HandleButtonEvents );
    }

    /// <summary>
    /// The listener interfaces require the pause and resume callbacks, but both do nothing.
    /// </summary>
    public void OuyaOnPause() {
    }

    public void OuyaOnResume() {
    }

    void HandleButtonEvents( OuyaSDK.OuyaPlayer p, OuyaSDK.KeyEnum b, OuyaSDK.InputAction bs )
    {
        // Input from any controller other than player one is dropped.
        if (!OuyaSDK.OuyaPlayer.player1.Equals(p))
        {
            return;
        }
        Debug.Log (Time.time + " - " + b.ToString () + " - " + State.ToString() );

        switch (State)
        {
            case STATE.NONE:
                break;
            case STATE.GAME:
                // LB, RB, U and O map to rails 2, 3, 0 and 1; railBehaviors needs at least four
                // slots for these indexes.
                if (b.Equals(OuyaSDK.KeyEnum.BUTTON_LB) && bs.Equals(OuyaSDK.InputAction.KeyDown))
                {
                    if (Globals.sp.adminBehavior.railBehaviors != null && Globals.sp.adminBehavior.railBehaviors[2] != null)
                    {
                        Globals.sp.adminBehavior.railBehaviors[2].MouseClickedRail(Vector2.zero);
                    }
                }
                if (b.Equals(OuyaSDK.KeyEnum.BUTTON_RB) && bs.Equals(OuyaSDK.InputAction.KeyDown))
                {
                    if (Globals.sp.adminBehavior.railBehaviors != null && Globals.sp.adminBehavior.railBehaviors[3] != null)
                    {
                        Globals.sp.adminBehavior.railBehaviors[3].MouseClickedRail(Vector2.zero);
                    }
                }
                if (b.Equals(OuyaSDK.KeyEnum.BUTTON_U) && bs.Equals(OuyaSDK.InputAction.KeyDown))
                {
                    if (Globals.sp.adminBehavior.railBehaviors != null && Globals.sp.adminBehavior.railBehaviors[0] != null)
                    {
                        Globals.sp.adminBehavior.railBehaviors[0].MouseClickedRail(Vector2.zero);
                    }
                }
                if (b.Equals(OuyaSDK.KeyEnum.BUTTON_O) && bs.Equals(OuyaSDK.InputAction.KeyDown))
                {
                    if (Globals.sp.adminBehavior.railBehaviors != null && Globals.sp.adminBehavior.railBehaviors[1] != null)
                    {
                        Globals.sp.adminBehavior.railBehaviors[1].MouseClickedRail(Vector2.zero);
                    }
                }
                if (b.Equals(OuyaSDK.KeyEnum.BUTTON_A) && bs.Equals(OuyaSDK.InputAction.KeyDown))
                {
                    // The bonus item is used only in its WaitingForClick state, so presses at
                    // other times do nothing.
                    if (Globals.sp.adminBehavior.ReadyBonusItem != null && Globals.sp.adminBehavior.ReadyBonusItem.state == BonusItemBehavior.BonusState.WaitingForClick)
                    {
                        Globals.sp.adminBehavior.ReadyBonusItem.UseBonusItem();
                    }
                }
                break;
            case STATE.TITLESCREEN:
                if (b.Equals(OuyaSDK.KeyEnum.BUTTON_O) && bs.Equals(OuyaSDK.InputAction.KeyDown))
                {
                    Globals.sp.menuAdminBehavior.ClickedPlay();
                }
                break;
			case STATE.SELECT_MODE:
				// The D-pad and O are ignored unless the mode select screen reports itself active.
				if (Globals.sp.modeSelectScreen.isActive)
				{
					if (b.Equals(OuyaSDK.KeyEnum.BUTTON_DPAD_LEFT) && bs.Equals(OuyaSDK.InputAction.KeyDown))
					{
						Globals.sp.modeSelectScreen.PreviousMode();
					}
					if (b.Equals(OuyaSDK.KeyEnum.BUTTON_DPAD_RIGHT) && bs.Equals(OuyaSDK.InputAction.KeyDown))
					{
						Globals.sp.modeSelectScreen.NextMode();
					}
					if (b.Equals(OuyaSDK.KeyEnum.BUTTON_O) && bs.Equals(OuyaSDK.InputAction.KeyDown))
					{
						Globals.sp.modeSelectScreen.Clicked();
					}
				}
				break;
            case STATE.PLAYSCREEN:
                if (b.Equals(OuyaSDK.KeyEnum.BUTTON_O) && bs.Equals(OuyaSDK.InputAction.KeyDown))
                {
                    Globals.sp.playScreenBehavior.ButtonClickPlayGame();
                }
                break;
        }
    }

}
