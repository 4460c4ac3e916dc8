using Core.Utils;
using UnityEngine.UI;

/// <summary>
/// A cell with a button: a click on the cell's Button (on the cell or below it) goes to
/// OnButtonClick. While the click is handled the cell is PressedCell, so whoever the cell hands
/// the click to can reach it.
/// </summary>
public class VariableKittyCell : BaseBehaviour
{
    private static VariableKittyCell s_pressedCell;

    /// <summary>
    /// The cell whose click is being handled, or null outside a click.
    /// </summary>
    public static VariableKittyCell PressedCell
    {
        get { return s_pressedCell; }
    }

    protected override void Awake()
    {
        base.Awake();

        // A clone of a cell already carries the listener, bound to itself; removing it first
        // keeps one listener, so a click is handled once.
        Button button = GetComponentInChildren<Button>(true);
        button.onClick.RemoveListener(HandleButtonClicked);
        button.onClick.AddListener(HandleButtonClicked);
    }

    protected virtual void OnButtonClick()
    {
    }

    private void HandleButtonClicked()
    {
        s_pressedCell = this;
        OnButtonClick();
        s_pressedCell = null;
    }
}
