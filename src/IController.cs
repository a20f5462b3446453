/// <summary>
/// A scene's controller. GameController calls GameUpdate on the reported controller each frame.
/// </summary>
public interface IController
{
    void GameUpdate();
}
