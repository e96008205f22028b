/// <summary>
/// The four screens that WelvavelGameController.GoToScreen switches between.
/// </summary>
public enum GameScreen
{
    Title,
    Intro,
    Main,
    End,
}
