namespace GameStateManagement
{
    /// <summary>
    /// Shows the other-games image until cancel is pressed, as the how-to screen does.
    /// </summary>
    class OtherGamesScreen : HowToScreen
    {
        public OtherGamesScreen()
            : base("Backgrounds/otherGames")
        {
        }
    }
}
