using System;
using UnityEngine;

/// <summary>
/// A component which handles player input: each input action is forwarded to an adequate receiver component.
/// </summary>
public class InputComponent : MonoBehaviour, IDeactivateable
{
    /// <summary>
    /// {0} is filled with the player number plus one, so player 0 reads "P1Move", "P1Shot" and
    /// "P1Special". These axes must exist in the input settings.
    /// </summary>
    private const string moveAxisName = "P{0}Move";
    private const string shotAxisName = "P{0}Shot";
    private const string specialAxisName = "P{0}Special";

    MiniPlayerBase playerBase;

    private bool isDeactivated;

    public bool IsDeactivated
    {
        // The getter is private, so other classes can set the flag but not read it.
        private get { return isDeactivated; }
        set { isDeactivated = value; }
    }

    void Start()
    {
        // The player number is read through this every frame. MiniPlayerBase must be on the same
        // GameObject.
        playerBase = GetComponent<MiniPlayerBase>();
    }

    void Update()
    {
        if(IsDeactivated) return;
       

        var movement = GetMovementSpeed();
        // Dead zone: axis values within 0.01 of zero send no move.
        if (Math.Abs(movement) > 0.01f)
        {
            ObjectUtils.ForeachInterface<IMoveInputReceiver>(this,
                receiver => receiver.OnMove(movement));
        }

        // Fires on every frame the axis is above zero, not only on the first press.
        if (GetActionButtonState())
        {
            ObjectUtils.ForeachInterface<IActionInputReceiver>(this,
                (receiver) => receiver.OnAction());
        }

        if (GetSpecialButtonState())
        {
            ObjectUtils.ForeachInterface<ISpecialActionReceiver>(this,
                (receiver) => receiver.OnSpecialAction());
        }
    }

    /// <summary>
    /// Gets the movement speed from GetAxis.
    /// </summary>
    /// <returns>Movement speed.</returns>
    public float GetMovementSpeed()
    {
        return Input.GetAxis(ToInputName(moveAxisName));
    }

    /// <summary>
    /// Gets the state of a button which is reponsible for basic action.
    /// </summary>
    /// <returns>
    /// <b>true</b> if pressed, otherwise <b>false</b>.
    /// </returns>
    public bool GetActionButtonState()
    {
        return Input.GetAxis(ToInputName(shotAxisName)) > 0f;
    }

    /// <summary>
    /// Gets the state of a button which is responsible for special action.
    /// </summary>
    /// <returns>
    /// <b>true</b> if pressed, otherwise <b>false</b>.
    /// </returns>
    public bool GetSpecialButtonState()
    {
        return Input.GetAxis(ToInputName(specialAxisName)) > 0f;
    }

    private string ToInputName(string inputName)
    {
        PlayerNumber player = playerBase.Number;
        return String.Format(inputName, (int)player + 1);
    }
}
