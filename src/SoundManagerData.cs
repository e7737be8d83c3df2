/// <summary>
/// Serializable snapshot of Manager_Sound's mute flag, written and read by SaveSystem.
/// </summary>
[System.Serializable]
public class SoundManagerData
{
    public bool isMuted;
    public SoundManagerData(Manager_Sound soundManager)
    {
        isMuted = soundManager.isMuted;
    }
}
