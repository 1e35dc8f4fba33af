namespace GameStateManagement
{
    // Current state of the screen
    public enum ScreenState
    {
        /// <summary>
        /// A screen moves TransitionOn to Active, then TransitionOff to Hidden.
        /// </summary>
        TransitionOn,
        Active,
        TransitionOff,
        Hidden
    }
}
