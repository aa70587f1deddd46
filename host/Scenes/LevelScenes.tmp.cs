// Temporary: replaced by the level scenes (host/Scenes/Level*.cs).
public static class LevelScenes
{
    public static void Register() { }
}
