/// <summary>
/// Values the game computes from the player's progress.
/// </summary>
public static class Values
{
    /// <summary>
    /// The car's size while boosting; it grows with the star.
    /// </summary>
    public static int GetCharGiantScale(int star)
    {
        return star;
    }
}
