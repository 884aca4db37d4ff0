/*
 * Holds the song titles by ID and loads matching clips. The ID is the index in SongList, and the
 * clip is read from the Resources path "Songs/s" plus that ID.
 */
using UnityEngine;

public class SongLib
{
    /// <summary>
    /// Index is the song ID used everywhere. Quizzes compare these strings exactly, so spacing is
    /// significant.
    /// </summary>
    public static string[] SongList = {
        "Tomorrow", "Spine Breaker", "Move", "Miss Right", "I Need You",
        "Hold Me Tight", "Fun Boys", "Dope", "Converse High", "Run",
        "Butterfly", "War Of Hormone", "Embarrassed", "Danger", "Boy In Luv",
        "No More Dream ", "N.O", "Just One Day", "If I Ruled The World", "Coffee",
        "Whalien 52", "We On", "Wake Up", "So 4 More (2nd Grade)", "Parrotbill",
        "Ma City", "Jump", "I Like It", "Dead Leaf", "Fire",
        "We Are Bulletproof", "The Rise Of Bangtan", "Sick", "Save Me", "Road",
        "Rain", "Like", "Let Me Know", "House Of Cards", "Hiphop Lover",
        "Can You Turn Off Your Phone", "Born Singer", "Blanket Kick", "Beautiful", "Autumn Leaves",
        "Adult Child", "21st Century Girl", "Am I Wrong", "Awake", "Begin",
        "Blood Sweat n Tears", "First Love", "Stigma", "Reflection", "MAMA",
        "Lost", "Lie", "Spring Day", "Not Today", "You Never Walk Alone",
        "2! 3!", "Come Back Home", "Best Of Me", "DNA", "Go Go",
        "Illegal", "Serendipity", "MIC Drop", "Her", "Pied Piper",
        "Sea", "Singularity", "134340", "The Truth Untold", "Airplane pt.2",
        "Anpanman", "Fake Love", "Love Maze", "Magic Shop", "Tear", "Paradise", "So What"
    };

    /// <summary>
    /// Returns null when no clip exists at the path, because Resources.Load gives null and the as
    /// cast keeps it null.
    /// </summary>
    public static AudioClip ASongFromResource(int theID)
    {
        string conPathName = "Songs/s" + theID;
        return Resources.Load(conPathName) as AudioClip;
    }

}
