/// <summary>
/// Marks a popup that lists itself in GameData.popupUIList while it is shown.
/// </summary>
public interface IPopupUI
{
}
