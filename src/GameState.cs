namespace NinjaChop
{
    /// <summary>
    /// The pad state that Update switches on: the title (MainState), the step that marks the
    /// pad active (InputSetup), play (Game) and a disconnected pad (Disconnected).
    /// </summary>
    public enum GameState
    {
        MainState,
        InputSetup,
        Game,
        Disconnected
    }
}
