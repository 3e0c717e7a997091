using UnityEngine;

public static class Logic
{
    public static bool isSetupButton;

    /// <summary>
    /// A new player starts in the story.
    /// </summary>
    public static bool isStory = true;

    public static void UNPAUSE()
    {
        Time.timeScale = 1;
    }
}
