/// <summary>
/// The game's start: registers its scenes and prefabs with the engine, as a build's scene list and
/// Resources folder would.
/// </summary>
public static class GameStart
{
    public const string FirstScene = "MainMenu";

    public static void Register()
    {
        UnityEngine.Engine.RegisterScene(FirstScene, MainMenuScene.Build);
        UnityEngine.Engine.RegisterScene(GameScene.Name, GameScene.Build);
        Prefabs.Register();
    }
}
