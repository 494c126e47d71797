/// <summary>
/// The game's sound player, handed to GUIButton.soundManager.
/// </summary>
public interface ISoundManager
{
    void PlaySoundForGUI(string soundName, bool loop, float delay, float volume);
}
