/// <summary>
/// A panel of the game that GUICloseButton can close.
/// </summary>
public interface IBaseUI
{
    void CloseUI();
}
